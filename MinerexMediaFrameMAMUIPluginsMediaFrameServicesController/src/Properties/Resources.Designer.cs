namespace Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]    
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.Properties.Resource" +
                            "s", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Error_FailedToSubscribe {
            get {
                return ResourceManager.GetString("Error_FailedToSubscribe", resourceCulture);
            }
        }
        
        internal static string Error_FailedToUnsubscribe {
            get {
                return ResourceManager.GetString("Error_FailedToUnsubscribe", resourceCulture);
            }
        }
        
        internal static string Error_Text_Communicating_With_ASK {
            get {
                return ResourceManager.GetString("Error_Text_Communicating_With_ASK", resourceCulture);
            }
        }
        
        internal static string Error_Text_Contacting_License_Manager {
            get {
                return ResourceManager.GetString("Error_Text_Contacting_License_Manager", resourceCulture);
            }
        }
        
        internal static string Error_Text_Contacting_License_Manager_Title {
            get {
                return ResourceManager.GetString("Error_Text_Contacting_License_Manager_Title", resourceCulture);
            }
        }
        
        internal static string Error_Text_Initialization_Failed {
            get {
                return ResourceManager.GetString("Error_Text_Initialization_Failed", resourceCulture);
            }
        }
        
        internal static string Error_Text_NoServiceInstance {
            get {
                return ResourceManager.GetString("Error_Text_NoServiceInstance", resourceCulture);
            }
        }
        
        internal static string Init_Text_Connecting_To_ASK {
            get {
                return ResourceManager.GetString("Init_Text_Connecting_To_ASK", resourceCulture);
            }
        }
        
        internal static string Init_Text_Initializing_Services {
            get {
                return ResourceManager.GetString("Init_Text_Initializing_Services", resourceCulture);
            }
        }
        
        internal static string Init_Text_License_Manager {
            get {
                return ResourceManager.GetString("Init_Text_License_Manager", resourceCulture);
            }
        }
        
        internal static string Init_Text_Service_Init_Complete {
            get {
                return ResourceManager.GetString("Init_Text_Service_Init_Complete", resourceCulture);
            }
        }
        
        internal static string Init_Text_Waiting_For_Services {
            get {
                return ResourceManager.GetString("Init_Text_Waiting_For_Services", resourceCulture);
            }
        }
        
        internal static string Service_Text_ASK {
            get {
                return ResourceManager.GetString("Service_Text_ASK", resourceCulture);
            }
        }
        
        internal static string Service_Text_Asset_Manager {
            get {
                return ResourceManager.GetString("Service_Text_Asset_Manager", resourceCulture);
            }
        }
        
        internal static string Service_Text_License_Manager {
            get {
                return ResourceManager.GetString("Service_Text_License_Manager", resourceCulture);
            }
        }
        
        internal static string Service_Text_Metadata {
            get {
                return ResourceManager.GetString("Service_Text_Metadata", resourceCulture);
            }
        }
        
        internal static string Service_Text_Proxy_Manager {
            get {
                return ResourceManager.GetString("Service_Text_Proxy_Manager", resourceCulture);
            }
        }
        
        internal static string Service_Text_Resolver {
            get {
                return ResourceManager.GetString("Service_Text_Resolver", resourceCulture);
            }
        }
        
        internal static string Service_Text_Settings {
            get {
                return ResourceManager.GetString("Service_Text_Settings", resourceCulture);
            }
        }
        
        internal static string Service_Text_Subscription {
            get {
                return ResourceManager.GetString("Service_Text_Subscription", resourceCulture);
            }
        }
        
        internal static string Service_Text_Transfer {
            get {
                return ResourceManager.GetString("Service_Text_Transfer", resourceCulture);
            }
        }
    }
}
