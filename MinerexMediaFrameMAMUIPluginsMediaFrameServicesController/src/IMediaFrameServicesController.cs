using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController
{
    /// <summary>
    /// Dual interface, so COM clients can bind early through the vtable or late through IDispatch;
    /// changing the Guid or reordering members breaks clients already built against it.
    /// </summary>
    [ComVisible(true), Guid("FAA84174-7381-420c-BFC2-78516A74BD80"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMediaFrameServicesController
    {
        // check server address
        CheckAddress_Result CheckServerAddress(string address);
        //set the server address
        SetAddress_Result SetServerAddress(string serverAddress, bool bCheckBeforeSetting);
        /// <summary>
        /// Same as the two-argument overload but with a bound on how long the check may wait, in
        /// milliseconds.
        /// </summary>
        SetAddress_Result SetServerAddress(string serverAddress, bool bCheckBeforeSetting, int millisecondsTimeout);

        /// <summary>
        /// Roles passed here are held apart from the licensed ones that
        /// GetUserAssignedLicensedRoles returns.
        /// </summary>
        void SetUnlicensedRoles(MediaFrame_Role[] unlicensedRoles);

        //Get the server address
        string GetServerAddress();
        
        // initialize the services after setting the server address
        Initialize_Result InitializeServices();

        // Stop working, release all the resources.
        void Cleanup();
        
        // check if the services have been initialized successfully
        bool IsControllerInitialized();
        // check if the server address has been set
        bool IsMediaFrameServerAddressSet();

        // Show MediaFrame Status Window
        void ShowMediaFrameStatusDialog();

        // Show MF Options 
        void ShowTransferOptionsDialog();

        // get the total transfer job count for the currently logged in user
        int GetCurrentUserActiveTransferJobCount();
        // get a total count for all of the active transfer jobs for all of the users
        int GetAllActiveTransferJobCount();

        // add a URN to the subscription list
        Subscribe_Result AddUrnNotificationsSubscription(string strUri);
        // remove a URN from the subscription list
        Unsubscribe_Result RemoveUrnNotificationsSubscription(string strUri);
        // get the subscription list
        Boolean GetUrnNotificationsSubscriptions(out string[] uriCollection);
        // remove all the urns from the subscription list
        void ClearUrnNotificationsSubscriptions();

        MediaFrame_Role[] GetUserAssignedRoles();
        MediaFrame_Role[] GetUserAssignedLicensedRoles();
    }

    public delegate void ServerAddressChanged_EventHandler(string serverAddress);
    
    /// <summary>
    /// Members take implicit values 0 to 4 in declaration order, and COM callers see those numbers,
    /// so add new members only at the end.
    /// </summary>
    [ComVisible(true)]
    public enum CheckAddress_Result
    {
        Undefined,
        /// <summary>
        /// Only GoodAddress_HasAsk means a usable server; every BadAddress value is a distinct
        /// failure stage.
        /// </summary>
        BadAddress_EmptyAddress,
        BadAddress_NoPing,
        BadAddress_GoodPing_NoAsk,
        GoodAddress_HasAsk
    }


    [ComVisible(true)]
    public enum SetAddress_Result
    {
        Undefined,
        Error_AddressAlreadySet,
        Error_AddressNotSet,
        Error_EmptyAddress_AddressNotChanged,
        Error_NoServer_AddressNotSet,
        Error_NoAsk_AddressNotSet,
        /// <summary>
        /// Success_AddressVerified and Success_AddressNotVerified both mean the address was stored;
        /// they differ only in whether it was checked first.
        /// </summary>
        Success_AddressVerified,
        Success_AddressNotVerified
    }

    [ComVisible(true)]
    public enum Initialize_Result
    {
        Undefined,
        Success,
        Error_AlreadyInitialized,
        Error_ServerAddress_NotSet,
        Error_FailedToInitializeAllServices,
        Pending
    }

    [ComVisible(true)]
    public enum MediaFrame_Service
    {
        ServerAddressService,
        AskService,
        ResolverService,
        MetadataService,
        SettingsService,
        SubscriptionService,
        EventLoggingService,
        AssetManagerService,
        ProxyManagerService,
        LicenseManagerService,
        TransferManagerService
    }

    [ComVisible(true)]
    public enum Service_Status
    {
        Unknown,
        Uninitialized,
        OK,
        Warning,
        Error,
    }

    /// <summary>
    /// Source interface for COM event sinks; callers dispatch by DispId, so those numbers must stay
    /// fixed even if methods are renamed or reordered.
    /// </summary>
    [ComVisible(true),
    Guid("5E521E9E-608B-4345-AF70-6999837B6262"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMediaFrameServicesControllerEvents
    {
        [DispId(1)] void InitStatusChanged(String status);
        [DispId(2)] void InitError(MediaFrame_Service service, String description);
        [DispId(3)] void InitComplete();
        [DispId(4)] void UrnChanged(UrnEvent_Type type, String urn);
        [DispId(5)] void ActiveTransferJobsCountChanged(int count);
    }

    public delegate void InitStatusChanged_EventHandler(String status);
    public delegate void InitError_EventHandler(MediaFrame_Service service, String description);
    public delegate void InitComplete_EventHandler();
    /// <summary>
    /// The "2" delegates carry the same data as their plain twins, wrapped in sender and args form
    /// for .NET subscribers.
    /// </summary>
    public delegate void UrnChanged2_EventHandler (object sender, UrnChangedArgs e);
    public delegate void UrnChanged_EventHandler(UrnEvent_Type type, String urn);

    public delegate void ActiveTransferJobsCountChanged2_EventHandler (object sender, TransferJobsCountChangedArgs e);
    public delegate void ActiveTransferJobsCountChanged_EventHandler(int count);

    [ComVisible(true)]
    public enum Subscribe_Result
    {
        Unknown,
        Success,
        Success_AlreadySucscribed,
        Error_SubscriptionService_NotAvailable,
        Error_BadUrn,
        Error_FailedToSubscribe
    }

    /// <summary>
    /// Values are single bits so one result can combine several failures, e.g. 2 | 8 = 10 is
    /// UriNotSubscribed plus a resolver unsubscribe error; 0 alone means success.
    /// </summary>
    [ComVisible(true)]
    public enum Unsubscribe_Result
    {
        Success = 0,
        Error_SubscriptionService_NotAvailable = (1<<0),
        Error_UriNotSubscribed = (1<<1),
        Error_UnsubscribingFromMetadataEvents = (1<<2),
        Error_UnsubscribingFromResolverEvents = (1<<3),
        Error_BadUrn = (1<<4)
    }

    [ComVisible(true)]
    public enum UrnEvent_Type
    {
        Unknown,
        ResolverEvent_UrnModified,
        ResolverEvent_UrnDeleted,
        MetadataEvent_MetadataAdded,
        MetadataEvent_MetadataDeleted,
        MetadataEvent_MetadataUpdated,
    }

    [ComVisible(true)]
    public enum MediaFrame_Role
    {
        /// <summary>
        /// None is -1 so the other roles still start at 0 and keep their numbering.
        /// </summary>
        None = -1,       // no role
        BrowseView,      // MediaManager - Media Frame Browse Role (Browse View)
        BrowseLogging,   // MediaManager - Media Frame Browse Role (Browse Logging)
        BrowseEdit,      // MediaManager - Media Frame Browse Role (Browse Edit)
        MediaManager,    // MediaManager - Media Frame Administration Role (Media Manager)
        Archive,         // MediaManager - Media Frame Administration Role (Archive)
        Restore,         // MediaManager - Media Frame Administration Role (Restore)
        Multisite        // Multi-Site Administration
    }
}
