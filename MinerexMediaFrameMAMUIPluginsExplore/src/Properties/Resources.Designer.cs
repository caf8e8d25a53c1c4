namespace Minerex.MediaFrame.MAMUIPlugins.Explore.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Minerex.MediaFrame.MAMUIPlugins.Explore.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Caption of the location tree.
        /// </summary>
        internal static string Caption_Text_All_Locations {
            get {
                return ResourceManager.GetString("Caption_Text_All_Locations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Caption of the favourites list.
        /// </summary>
        internal static string Caption_Text_Favorite_Locations {
            get {
                return ResourceManager.GetString("Caption_Text_Favorite_Locations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Menu text of the action that removes the selected favourite location.
        /// </summary>
        internal static string Menu_Text_Remove_Favorite {
            get {
                return ResourceManager.GetString("Menu_Text_Remove_Favorite", resourceCulture);
            }
        }
    }
}
