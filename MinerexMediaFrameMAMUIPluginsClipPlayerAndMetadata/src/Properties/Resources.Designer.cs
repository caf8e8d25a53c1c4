namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no proxy material to take a thumbnail from..
        /// </summary>
        internal static string Error_Text_No_Proxy_Material {
            get {
                return ResourceManager.GetString("Error_Text_No_Proxy_Material", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The thumbnail could not be created..
        /// </summary>
        internal static string Error_Text_Failed_To_Create_Thumbnail {
            get {
                return ResourceManager.GetString("Error_Text_Failed_To_Create_Thumbnail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Thumbnail.
        /// </summary>
        internal static string Error_Text_Failed_To_Create_Thumbnail_Title {
            get {
                return ResourceManager.GetString("Error_Text_Failed_To_Create_Thumbnail_Title", resourceCulture);
            }
        }
    }
}
