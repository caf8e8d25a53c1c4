using System;

using Minerex.MediaFrame.Ingest;
using Minerex.MediaFrame.ASK;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.Proxy;
using Minerex.MediaFrame.Resolver;

namespace Minerex.MediaFrame.Definition 
{
    /// <summary>
    /// This class defines the default service types supported by the architecture.
    /// </summary>
    public class Services
    {
        // Service Types
        /// <summary>
        /// Type descriptor for the ASK service and its associated interface.
        /// </summary>
        public static readonly System.Type ASKService               = typeof( Minerex.MediaFrame.ASK.IASKService );
        /// <summary>
        /// Type descriptor for the ASK response service and its associated interface
        /// </summary>
        public static readonly System.Type ASKResponseService       = typeof( Minerex.MediaFrame.ASK.IASKResponseHandler );
        /// <summary>
        /// This definition defines the type (and interface which defines the service)
        /// for the Asset Service.
        /// </summary>
        public static readonly System.Type AssetService             = typeof( Minerex.MediaFrame.Asset.IAssetService );
        /// <summary>
        /// This definition defines the type (and interface which defines the service)
        /// for the Asset Response Service.
        /// </summary>
        public static readonly System.Type AssetResponseService     = typeof( Minerex.MediaFrame.Asset.IAssetResponseHandler );
        /// <summary>
        /// This definition defines the type (and interface which defines the service)
        /// for the Ingest Service.
        /// </summary>
        public static readonly System.Type IngestService            = typeof( Minerex.MediaFrame.Ingest.IIngest );
        /// <summary>
        /// Type descriptor for the Resolver service and the interface that defines it. Unlike the
        /// entries above, it has no documentation comment.
        /// </summary>
        public static readonly System.Type ResolverService			= typeof( Minerex.MediaFrame.Resolver.IResolverService);

        /// <summary>
        /// This definition defines the type (and interface which defines the service)
        /// for the Transfer Service.
        /// </summary>
        public static readonly System.Type TransferService         = typeof( Minerex.MediaFrame.Transfer.ITransferService );			
        /// <summary>
        /// This definition defines the type (and interface which defines the service)
        /// for the Transfer Response Service.
        /// </summary>
        public static readonly System.Type TransferResponseService = typeof( Minerex.MediaFrame.Transfer.ITransferResponseHandler );

        /// <summary>
        /// Type descriptors for the NTFS and proxy asset notification contracts. The field names
        /// keep the interfaces' spelling, "Notificiation", so a rename must change both together.
        /// </summary>
        public static readonly System.Type NTFSAssetNotificiationService = typeof(INTFSAssetNotificiation);
        public static readonly System.Type ProxyAssetNotificiationService = typeof(IProxyAssetNotificiation);

        /// <summary>
        /// This descriptor names IStoryboardManager and not a type with "Proxy" in its name. Code
        /// that resolves the proxy manager through this field receives the storyboard manager
        /// contract.
        /// </summary>
        public static readonly System.Type ProxyManager = typeof(IStoryboardManager);
    }

    /// <summary>
    /// This class defines the default services provided by the architecture.  These services
    /// are hosted by default and provide the architectural support needed to manage the
    /// results of this architecture.
    /// </summary>
    public class CoreServices
    {
        /// <summary>
        /// ASK is a supported core architectural service.  This class defines how the default ASK service can 
        /// be managed.
        /// </summary>
        public class Ask
        {	
            /// <summary>
            /// The name of the default ASK service.
            /// </summary>
            public const string Name = "AskService";
            /// <summary>
            /// The URI under which the ASK service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri	      = "AskService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the ASK service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType	      = "tcp";

            /// <summary>
            /// Provides the URL for the ASK Service.
            /// </summary>
            /// <param name="host">The host of the ASK server.</param>
            /// <param name="port">The port on which the ASK service is listening.</param>
            /// <returns>the URL of the hosted ASK service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.Ask.ChannelType,
                    host,
                    port,
                    CoreServices.Ask.Name );
            }
			
            /// <summary>
            /// Builds the ASK URL from the host and port in the local configuration file. Each call
            /// constructs a MediaFrameConfig, which can create the configuration folder and a
            /// default file on disk. The constructor rethrows any failure as a plain Exception.
            /// </summary>
            public static string GetHostedURL()
            {
                Minerex.MediaFrame.Configuration.MediaFrameConfig cfg = new Minerex.MediaFrame.Configuration.MediaFrameConfig();
                return cfg.GetAskURL();
            }
        
            /// <summary>
            /// The type descriptor for the ASK service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.AskRegisteredType;
        }

        /// <summary>
        /// Connection details for the Resolver service. URLs are built the same way as for Ask,
        /// with the path taken from Name.
        /// </summary>
        public class Resolver
        {	
            /// <summary>
            /// The name of the default Resolver service.
            /// </summary>
            public const string Name = "ResolverService";
            /// <summary>
            /// The URI under which the Resolver service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri	      = "ResolverService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the Resolver service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType	      = "tcp";

            /// <summary>
            /// Provides the URL for the Resolver Service.
            /// </summary>
            /// <param name="host">The host of the Resolver server.</param>
            /// <param name="port">The port on which the Resolver service is listening.</param>
            /// <returns>the URL of the hosted Resolver service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.Resolver.ChannelType,
                    host,
                    port,
                    CoreServices.Resolver.Name );
            }
        
            /// <summary>
            /// The type descriptor for the Resolver service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.ResolverRegisteredType;
        }

        /// <summary>
        /// Connection details for the Metadata service. The URL path comes from Name, which equals
        /// HostedUri.
        /// </summary>
        public class Metadata
        {	
            /// <summary>
            /// The name of the default Metadata service.
            /// </summary>
            public const string Name = "MetadataService";
            /// <summary>
            /// The URI under which the Metadata service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri	      = "MetadataService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the Metadata service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType	      = "tcp";

            /// <summary>
            /// Provides the URL for the Metadata Service.
            /// </summary>
            /// <param name="host">The host of the Metadata server.</param>
            /// <param name="port">The port on which the Metadata service is listening.</param>
            /// <returns>the URL of the hosted Metadata service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.Metadata.ChannelType,
                    host,
                    port,
                    CoreServices.Metadata.Name );
            }
        
            /// <summary>
            /// The type descriptor for the Metadata service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.MetadataRegisteredType;
        }

        /// <summary>
        /// Connection details for the Rules Wizard service. The URL path comes from Name, which
        /// equals HostedUri.
        /// </summary>
        public class RulesWizard
        {	
            /// <summary>
            /// The name of the default Rules Wizard service.
            /// </summary>
            public const string Name = "RulesWizardService";
            /// <summary>
            /// The URI under which the Rules Wizard service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri	      = "RulesWizardService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the Rules Wizard service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType	      = "tcp";

            /// <summary>
            /// Provides the URL for the Rules Wizard Service.
            /// </summary>
            /// <param name="host">The host of the Rules Wizard server.</param>
            /// <param name="port">The port on which the Rules Wizard service is listening.</param>
            /// <returns>the URL of the hosted Rules Wizard service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.RulesWizard.ChannelType,
                    host,
                    port,
                    CoreServices.RulesWizard.Name );
            }
        
            /// <summary>
            /// The type descriptor for the Rules Wizard service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.RulesWizardRegisteredType;
        }

        /// <summary>
        /// Connection details for the AssetManager service. Here HostedUri is spelled
        /// "AssetMangerService" and differs from Name.
        /// </summary>
        public class AssetManager
        {	
            /// <summary>
            /// The name of the default AssetManager service.
            /// </summary>
            public const string Name = "AssetManagerService";
            /// <summary>
            /// The URI under which the AssetManager service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri	      = "AssetMangerService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the AssetManager service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType	      = "tcp";

            /// <summary>
            /// Provides the URL for the AssetManager Service.
            /// </summary>
            /// <param name="host">The host of the AssetManager server.</param>
            /// <param name="port">The port on which the AssetManager service is listening.</param>
            /// <returns>the URL of the hosted AssetManager service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.AssetManager.ChannelType,
                    host,
                    port,
                    AssetManager.HostedUri );
            }
        
            /// <summary>
            /// The type descriptor for the AssetManager service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.AssetManagerRegisteredType;
        }

        /// <summary>
        /// Connection details for the TransferManager service. The URL path comes from Name, which
        /// equals HostedUri.
        /// </summary>
        public class TransferManager
        {	
            /// <summary>
            /// The name of the default TransferManager service.
            /// </summary>
            public const string Name = "TransferManagerService";
            /// <summary>
            /// The URI under which the TransferManager service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri	      = "TransferManagerService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the TransferManager service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType	      = "tcp";

            /// <summary>
            /// Provides the URL for the TransferManager Service.
            /// </summary>
            /// <param name="host">The host of the TransferManager server.</param>
            /// <param name="port">The port on which the TransferManager service is listening.</param>
            /// <returns>the URL of the hosted TransferManager service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.TransferManager.ChannelType,
                    host,
                    port,
                    CoreServices.TransferManager.Name );
            }
        
            /// <summary>
            /// The type descriptor for the TransferManager service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.TransferManagerRegisteredType;
        }

        /// <summary>
        /// Connection details for the ProxyManager service. The URL path comes from Name, which
        /// equals HostedUri.
        /// </summary>
        public class ProxyManager
        {	
            /// <summary>
            /// The name of the default ProxyManager service.
            /// </summary>
            public const string Name = "ProxyManagerService";
            /// <summary>
            /// The URI under which the ProxyManager service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri = "ProxyManagerService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the ProxyManager service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType = "tcp";

            /// <summary>
            /// Provides the URL for the ProxyManager Service.
            /// </summary>
            /// <param name="host">The host of the ProxyManager server.</param>
            /// <param name="port">The port on which the ProxyManager service is listening.</param>
            /// <returns>the URL of the hosted ProxyManager service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.ProxyManager.ChannelType,
                    host,
                    port,
                    CoreServices.ProxyManager.Name );
            }

            /// <summary>
            /// The type descriptor for the ProxyManager service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.ProxyManagerRegisteredType;
        }

        /// <summary>
        /// Connection details for the IngestManager service. The URL path comes from Name, which
        /// equals HostedUri.
        /// </summary>
        public class IngestManager
        {	
            /// <summary>
            /// The name of the default IngestManager service.
            /// </summary>
            public const string Name = "IngestManagerService";
            /// <summary>
            /// The URI under which the IngestManager service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri = "IngestManagerService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the IngestManager service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType = "tcp";

            /// <summary>
            /// Provides the URL for the IngestManager Service.
            /// </summary>
            /// <param name="host">The host of the IngestManager server.</param>
            /// <param name="port">The port on which the IngestManager service is listening.</param>
            /// <returns>the URL of the hosted IngestManager service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.IngestManager.ChannelType,
                    host,
                    port,
                    CoreServices.IngestManager.Name );
            }

            /// <summary>
            /// The type descriptor for the IngestManager service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.IngestManagerRegisteredType;
        }

        /// <summary>
        /// Connection details for the SubscriptionManager service. The URL path comes from Name,
        /// which equals HostedUri.
        /// </summary>
        public class SubscriptionManager
        {	
            /// <summary>
            /// The name of the default SubscriptionManager service.
            /// </summary>
            public const string Name = "SubscriptionManagerService";
            /// <summary>
            /// The URI under which the SubscriptionManager service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri = "SubscriptionManagerService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the SubscriptionManager service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType = "tcp";

            /// <summary>
            /// Provides the URL for the SubscriptionManager Service.
            /// </summary>
            /// <param name="host">The host of the SubscriptionManager server.</param>
            /// <param name="port">The port on which the SubscriptionManager service is listening.</param>
            /// <returns>the URL of the hosted SubscriptionManager service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.SubscriptionManager.ChannelType,
                    host,
                    port,
                    CoreServices.SubscriptionManager.Name );
            }
        
            /// <summary>
            /// The type descriptor for the SubscriptionManager service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.SubscriptionManagerRegisteredType;
        }
            
        /// <summary>
        /// Connection details for the LicenseManager service. The URL path comes from Name, which
        /// equals HostedUri.
        /// </summary>
        public class LicenseManager
        {	
            /// <summary>
            /// The name of the default LicenseManager service.
            /// </summary>
            public const string Name = "LicenseManagerService";
            /// <summary>
            /// The URI under which the LicenseManager service is hosted.
            /// <seealso cref="GetHostedURL"/>
            /// </summary>
            public const string HostedUri = "LicenseManagerService";
            /// <summary>
            /// What protocol/channel type is to be used for connected (hosted) to the LicenseManager service.
            /// Currently the only supported channel type is TCP.
            /// </summary>
            public const string ChannelType = "tcp";

            /// <summary>
            /// Provides the URL for the LicenseManager Service.
            /// </summary>
            /// <param name="host">The host of the LicenseManager server.</param>
            /// <param name="port">The port on which the LicenseManager service is listening.</param>
            /// <returns>the URL of the hosted LicenseManager service.</returns>
            public static string GetHostedURL( string host, int port )
            {
                return string.Format( "{0}://{1}:{2}/{3}", 
                    CoreServices.LicenseManager.ChannelType,
                    host,
                    port,
                    CoreServices.LicenseManager.Name );
            }

            /// <summary>
            /// The type descriptor for the LicenseManager service, and its associated interface.
            /// </summary>
            public static readonly RegisteredType ServiceType = MediaFrameCoreServices.LicenseManagerRegisteredType;
        }
    }

    /// <summary>
    /// Provides the URLs for managed devices.
    /// </summary>
    public class ManagedDevice
    {
        /// <summary>
        /// Path segment and channel used to address a managed device.
        /// </summary>
        public const string HostedUri = "ManagedDevice";
        public const string ChannelType = "tcp";

        public static string GetHostedURL(string host, int port)
        {
            return string.Format("{0}://{1}:{2}/{3}",
                    ChannelType,
                    host,
                    port,
                    HostedUri);
        }

    }
}
