/*
 * Brings up a set of MediaFrame client services for a UI plugin, reports on them while it runs,
 * and later shuts them down, all from one shared instance. The caller first sets and optionally
 * verifies the server address. It may then name roles that stay unlicensed, and then calls
 * InitializeServices. That method starts each service not yet flagged as ready on its own worker
 * thread and blocks until all have finished. Workers record successes and errors under a lock on
 * the status map, and the calling thread then raises status, error and completion events.
 * Afterwards, a background thread subscribes to metadata and resolver notifications, and events
 * for URNs the client has registered are posted to the synchronization context captured at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Diagnostics;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.Properties;
using Minerex.MediaFrame.Subscriptions;

namespace Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController
{
    /// <summary>
    /// Only one instance exists, reached through GetInstance; the constructor is private.
    /// </summary>
    public class MediaFrameServicesHelper
    {
        //Singleton functionality 
        static MediaFrameServicesHelper instance = null;
        /// <summary>
        /// Guards creation of the single instance so two threads calling GetInstance at the same
        /// moment get the same object.
        /// </summary>
        static readonly object m_lock = new object();

        /// <summary>
        /// Created by InitializeServices only when no TransferManagerService error was recorded;
        /// stays null otherwise, which OnTransferManagerJobCountChangeEvent2 checks before reading
        /// counts.
        /// </summary>
        private TransferManagerPlugin m_transferManagerControl;
        /// <summary>
        /// Stays null until the first SetServerAddress call that gets past verification;
        /// InitializeServices refuses to run while it is null, and Cleanup keeps the reference.
        /// </summary>
        private ServerAddressService m_serverAddressService;
        private SubscriptionService m_subscriptionService;
        private MetadataService m_metadataService;
        private AskService m_askService;
        private ResolverService m_resolverService;
        private LicenseManagerService m_licenseManagerService;
        private TransferManagerService m_transferManagerService;
        private AssetManagerService m_assetManagerService;
        private EventLoggingService m_eventLoggingService;
        private ProxyManagerService m_proxyManagerService;
        private SettingsService m_settingsService;
        private FavoriteLocations m_favoriteLocations;
        private GroupsManager m_groupsManager;
        private KeyboardShortcutManager m_keyboardShortcutManager;

        /// <summary>
        /// Maps each service to whether it has been started; every entry starts false. Worker
        /// threads write it under a lock on this dictionary, and that same lock also guards
        /// m_errors and m_delayedSuccessStatus.
        /// </summary>
        private Dictionary<MediaFrame_Service, bool> m_services = new Dictionary<MediaFrame_Service, bool>();
        /// <summary>
        /// Roles that must not have licensing enabled; filled by SetUnlicensedRoles and read once
        /// per InitializeServices run.
        /// </summary>
        private List<Role> m_unlicensedRoles = new List<Role>();
        /// <summary>
        /// Failures gathered by worker threads during InitializeServices, raised through
        /// OnInitError after every thread has finished, then cleared.
        /// </summary>
        private List<InitError> m_errors = new List<InitError>();

        /// <summary>
        /// Ids returned by SubscriptionService.Subscribe; Guid.Empty means no active subscription,
        /// which UnsubscribeFromNotifications checks before calling Unsubscribe.
        /// </summary>
        Guid m_metadataEventSubscription = Guid.Empty;
        Guid m_resolverEventSubscription = Guid.Empty;
        /// <summary>
        /// Written by the background subscribe thread; AddUrnNotificationsSubscription refuses new
        /// URNs unless both this and the metadata flag are true.
        /// </summary>
        private bool m_resolverSuccessfullySubscribed = false;
        private bool m_metadataSuccessfullySubscribed = false;
        /// <summary>
        /// Names of services that finished starting, queued by worker threads so the completion
        /// text is raised from the thread running InitializeServices rather than from the workers.
        /// </summary>
        private List<string> m_delayedSuccessStatus = new List<string>();

        /// <summary>
        /// True once InitializeServices has run to its end, even when errors occurred; blocks
        /// further SetServerAddress and InitializeServices calls until Cleanup resets it.
        /// </summary>
        private bool m_bInitialized = false;

        #region Synchronization Required For Urn Notifications
        ResolverEventDelegate m_resolverEventHandler;
        MetadataEventDelegate m_metadataEventHandler;
        /// <summary>
        /// Serializes SubscribeToNotifications and UnsubscribeFromNotifications, so a teardown
        /// cannot interleave with a subscription that is still being made.
        /// </summary>
        object m_subscriptionLock = new object();
        /// <summary>
        /// URNs the client asked to hear about; incoming events for any other URN are dropped.
        /// Locked on the list itself wherever it is changed or searched by the event handlers.
        /// </summary>
        List<Minerex.MediaFrame.URN> m_subscribedUrns = new List<Minerex.MediaFrame.URN>();
        /// <summary>
        /// Captured on the thread that runs the constructor, that is the first GetInstance caller;
        /// URN and transfer-count events are posted here so their handlers run on that context.
        /// </summary>
        SynchronizationContext m_syncContext;
        #endregion

        #region MediaFrameServicesHelper Events
        public event InitStatusChanged_EventHandler OnInitStatusChanged;
        public event InitError_EventHandler OnInitError;
        public event InitComplete_EventHandler OnInitComplete;
        public event ServerAddressChanged_EventHandler OnServerAddressChanged;
        public event UrnChanged_EventHandler OnUrnChanged;
        public event ActiveTransferJobsCountChanged2_EventHandler OnActiveTransferJobsCountChanged2;
        public event UrnChanged2_EventHandler OnUrnChanged2;
        #endregion

        #region Singleton Implementation
        /// <summary>
        /// Lazily creates the single instance under m_lock; every later call returns the same
        /// object, since instance is only assigned here.
        /// </summary>
        public static MediaFrameServicesHelper GetInstance()
        {
            lock (m_lock)
            {
                if (instance == null)
                    instance = new MediaFrameServicesHelper();

                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Only gathers the other singleton services and seeds the status map; no service is
        /// started here. Resources.Culture is set first so that every status and error string later
        /// read from Resources follows the application culture.
        /// </summary>
        private MediaFrameServicesHelper() 
        {
            //Reference singleton instances
            Resources.Culture = Application.CurrentCulture; 

            m_subscriptionService = SubscriptionService.GetInstance();
            m_askService = AskService.GetInstance();
            m_metadataService = MetadataService.GetInstance();
            m_licenseManagerService = LicenseManagerService.GetInstance();
            m_transferManagerService = TransferManagerService.GetInstance();
            m_assetManagerService = AssetManagerService.GetInstance();
            m_eventLoggingService = EventLoggingService.GetInstance();
            m_resolverService = ResolverService.GetInstance();
            m_proxyManagerService = ProxyManagerService.GetInstance();
            m_settingsService = SettingsService.GetInstance();

            // These three user lists are loaded by LoadSettingsThread and saved back by Cleanup.
            m_favoriteLocations = FavoriteLocations.GetInstance();
            m_groupsManager = GroupsManager.GetInstance();
            m_keyboardShortcutManager = KeyboardShortcutManager.GetInstance();

            m_syncContext = SynchronizationContext.Current;

            // Setup the service dictionary so we can iterate through the services and 
            // funnel the user to the appropriate dialog.
            m_services.Add(MediaFrame_Service.ServerAddressService, false);
            // Every later m_services[...] lookup relies on these keys; a service missing here
            // would make its indexer read throw KeyNotFoundException.
            m_services.Add(MediaFrame_Service.AskService, false);
            m_services.Add(MediaFrame_Service.LicenseManagerService, false);
            m_services.Add(MediaFrame_Service.SettingsService, false);
            m_services.Add(MediaFrame_Service.SubscriptionService, false);
            m_services.Add(MediaFrame_Service.ResolverService, false);
            m_services.Add(MediaFrame_Service.MetadataService, false);
            m_services.Add(MediaFrame_Service.TransferManagerService, false);
            m_services.Add(MediaFrame_Service.AssetManagerService, false);
            m_services.Add(MediaFrame_Service.ProxyManagerService, false);

            m_resolverEventHandler = new ResolverEventDelegate(OnResolverEvent);
            m_metadataEventHandler = new MetadataEventDelegate(OnMetadataEvent);
        }

        public bool IsControllerInitialized()
        {
            return m_bInitialized;
        }


        /// <summary>
        /// Sets the server address only before initialization and reports the outcome as a result
        /// code instead of throwing. A millisecondsTimeout of -2 keeps the 30000 ms default and any
        /// other value replaces it, so the two-argument overload's -1 is stored as given. The
        /// timeout is applied only when the address service is first obtained.
        /// </summary>
        public SetAddress_Result SetServerAddress(String address, bool bVerifyBeforeSetting, int millisecondsTimeout)
        {
            int iTimeout = 30000;
            
            if(millisecondsTimeout != -2)
                iTimeout = millisecondsTimeout;
            
            // Once InitializeServices has completed the address is fixed; Cleanup must run before
            // it can change.
            if (m_bInitialized)
                return SetAddress_Result.Error_AddressAlreadySet;
            
            //One should not be able to set the address to a blank one
            if (string.IsNullOrEmpty(address))
                return SetAddress_Result.Error_EmptyAddress_AddressNotChanged;
            
            SetAddress_Result iSetAddressErrorCode = SetAddress_Result.Undefined;
            bool bSetTheAddress = true;

            CheckAddress_Result checkAddressResult = CheckAddress_Result.Undefined;
            
            // With verification the address must answer and host ASK. A reachable server without
            // ASK maps to Error_NoAsk_AddressNotSet and an unreachable one to
            // Error_NoServer_AddressNotSet; in both cases the address is left unchanged.
            if (bVerifyBeforeSetting)
            {
                checkAddressResult = this.CheckServerAddress(address);

                if (checkAddressResult != CheckAddress_Result.GoodAddress_HasAsk)
                {
                    bSetTheAddress = false;

                    if (checkAddressResult == CheckAddress_Result.BadAddress_GoodPing_NoAsk)
                        iSetAddressErrorCode = SetAddress_Result.Error_NoAsk_AddressNotSet;
                    else  if (checkAddressResult == CheckAddress_Result.BadAddress_NoPing)
                        iSetAddressErrorCode = SetAddress_Result.Error_NoServer_AddressNotSet;
                }
            }

            if (bSetTheAddress)
            {
                // First call that gets this far: fetch the address service, set its timeout and
                // attach the ServerAddressChanged handler. Later calls only change the address, so
                // the handler is attached once.
                if (m_serverAddressService == null)
                {
                    //Create and initialize the service
                    m_serverAddressService = ServerAddressService.GetInstance();
                    m_serverAddressService.Timeout = iTimeout;

                    m_serverAddressService.SetServerAddress(address);
                    m_serverAddressService.ServerAddressChanged += new ServerAddressService.ServerAddressChangedEventHandler(serverAddressService_ServerAddressChanged);
                }
                else
                    m_serverAddressService.SetServerAddress(address);

                // Reads the address back to confirm it took. A stored address must be longer than
                // one character, so a one-character string such as "a" yields Error_AddressNotSet
                // and the service stays unflagged.
                if (m_serverAddressService.GetServerAddress().Length > 1)
                {
                    m_services[MediaFrame_Service.ServerAddressService] = true;

                    if (bVerifyBeforeSetting)
                        iSetAddressErrorCode = SetAddress_Result.Success_AddressVerified;
                    else
                        iSetAddressErrorCode = SetAddress_Result.Success_AddressNotVerified;
                }
                else
                    iSetAddressErrorCode = SetAddress_Result.Error_AddressNotSet;
            }

            return iSetAddressErrorCode;
        }

        public SetAddress_Result SetServerAddress(String address, bool bVerifyBeforeSetting)
        {
            //Simple Interface
            return this.SetServerAddress(address, bVerifyBeforeSetting, -1);
        }

        /// <summary>
        /// Returns an empty string until initialization has completed and an address was accepted.
        /// After Cleanup the flag is cleared, so it returns empty again even though the service
        /// object is kept.
        /// </summary>
        public String GetServerAddress()
        {
            if (m_bInitialized && m_serverAddressService != null && m_services[MediaFrame_Service.ServerAddressService])
                return m_serverAddressService.GetServerAddress();
            else
                return string.Empty;
        }

        /// <summary>
        /// Translates the error from ServerAddressService.CheckAddress into the plugin's result
        /// enum; a true return means the server was reachable and has ASK.
        /// </summary>
        public CheckAddress_Result CheckServerAddress(String serverAddress)
        {
            CheckAddressError error;
            
            if (!ServerAddressService.CheckAddress(serverAddress, out error))
            {
                switch (error)
                {
                    case CheckAddressError.EmptyAddress:
                        return CheckAddress_Result.BadAddress_EmptyAddress;
                    case CheckAddressError.NoAsk:
                        return CheckAddress_Result.BadAddress_GoodPing_NoAsk;
                    case CheckAddressError.NoPing:
                        return CheckAddress_Result.BadAddress_NoPing;
                }
            }

            return CheckAddress_Result.GoodAddress_HasAsk;
        }

        /// <summary>
        /// Converts the plugin's role values to license-manager roles and adds each one once;
        /// values outside the seven mapped roles are skipped. For example, [Archive, Archive,
        /// Restore] adds Archive and Restore. The list only grows, so calls accumulate, and it must
        /// be filled before InitializeServices to take effect. A null array throws in the foreach.
        /// </summary>
        public void SetUnlicensedRoles(MediaFrame_Role[] unlicensedRoles)
        {
            foreach (MediaFrame_Role role in unlicensedRoles)
            {
                // Placeholder value only; foundRole decides whether the mapped role is used.
                Role licensedRole = Role.BrowseEdit;
                bool foundRole = false;
                switch (role)
                {
                    case MediaFrame_Role.Archive:
                        licensedRole = Role.Archive;
                        foundRole = true;
                        break;
                    case MediaFrame_Role.BrowseEdit:
                        licensedRole = Role.BrowseEdit;
                        foundRole = true;
                        break;
                    case MediaFrame_Role.BrowseLogging:
                        licensedRole = Role.BrowseLogging;
                        foundRole = true;
                        break;
                    case MediaFrame_Role.BrowseView:
                        licensedRole = Role.BrowseView;
                        foundRole = true;
                        break;
                    case MediaFrame_Role.MediaManager:
                        licensedRole = Role.MediaManager;
                        foundRole = true;
                        break;
                    case MediaFrame_Role.Multisite:
                        licensedRole = Role.Multisite;
                        foundRole = true;
                        break;
                    case MediaFrame_Role.Restore:
                        licensedRole = Role.Restore;
                        foundRole = true;
                        break;
                }

                if (foundRole &&
                    !m_unlicensedRoles.Contains(licensedRole))
                {
                    m_unlicensedRoles.Add(licensedRole);
                }
            }
        }

        /// <summary>
        /// Starts every service not yet flagged as ready, each on its own thread, then blocks the
        /// caller until all of them have finished. SetServerAddress must have succeeded first.
        /// After the two early checks the helper is marked initialized even when errors occurred,
        /// and Success is returned only when no error was recorded.
        /// </summary>
        public Initialize_Result InitializeServices()
        {
            if (m_bInitialized)
                return Initialize_Result.Error_AlreadyInitialized;

            if (m_serverAddressService == null)
                return Initialize_Result.Error_ServerAddress_NotSet;

            // Lists left over from an earlier run after Cleanup are cleared, so only this run's
            // outcomes are reported.
            m_errors.Clear();
            m_delayedSuccessStatus.Clear();

            Thread thread;
            // Keyed by the service's display name from Resources; Add throws if two of those names
            // were equal.
            Dictionary<string, Thread> threadList = new Dictionary<string, Thread>();

            //// Initialize the services
            if (!m_services[MediaFrame_Service.AskService])
            {
                //Testing for ASK communication is performed in a thread 
                //to prevent GUI locking if it's unavailable.
                SetInitStatus(Resources.Init_Text_Connecting_To_ASK);
                // ASK is initialized on this thread; only the domain query, which can block when
                // the server is down, runs on the worker.
                m_askService.Initialize();
                thread = new Thread(new ThreadStart(this.CheckAskThread));
                threadList.Add(Resources.Service_Text_ASK, thread);
                thread.Start();
            }
            else
                SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, Resources.Service_Text_ASK));

            //***** Must perform the License Manager initialization first!!! *******//
            if (!m_services[MediaFrame_Service.LicenseManagerService])
            {
                // Turn on licensing on each role ( will be off by default)

                try
                {
                    // Licensing is turned on for every Role value not listed by
                    // SetUnlicensedRoles. For example, with only Archive listed, every other role
                    // is enabled and Archive is left alone. This loop runs synchronously, before
                    // the license manager's own start thread.
                    foreach (Role role in Enum.GetValues(typeof(Role)))
                    {
                        bool foundInUnlicensedList = false;
                        foreach (Role unlicensedRole in m_unlicensedRoles)
                        {
                            if (unlicensedRole == role)
                            {
                                foundInUnlicensedList = true;
                                break;
                            }
                        }

                        if (!foundInUnlicensedList)
                        {
                            LicenseManagerService.GetInstance().EnableLicensing(role);
                        }
                    }

                    SetInitStatus(Resources.Init_Text_License_Manager);
                    // StartServiceThread receives the service object and decides, by its runtime
                    // type, which status entry and name to record.
                    thread = new Thread(new ParameterizedThreadStart(this.StartServiceThread));
                    threadList.Add(Resources.Service_Text_License_Manager, thread);
                    thread.Start(m_licenseManagerService);
                    
                }
                catch (Exception e)
                {
                    // When EnableLicensing throws, the start thread is never created and the
                    // license manager stays unflagged. The failure is shown to the user but not
                    // added to m_errors, so it does not change the returned result.
                    MessageBoxEx.Show(Resources.Error_Text_Contacting_License_Manager,
                                    e,
                                    Resources.Error_Text_Contacting_License_Manager_Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);                    
                }
            }
            else
                SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, Resources.Service_Text_License_Manager));
            //*** End License Manager Initialization ***//

            if (!m_services[MediaFrame_Service.SettingsService])
            {
                //Run in thread due to dependancy on licensing
                SetInitStatus(string.Format(Resources.Init_Text_Initializing_Services, Resources.Service_Text_Settings));
                // Settings load on their own thread; LoadSettingsThread also restores favourite
                // locations, groups and shortcuts once the settings service is up.
                thread = new Thread(new ThreadStart(this.LoadSettingsThread));
                threadList.Add(Resources.Service_Text_Settings, thread);
                thread.Start();
            }
            else
                SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, Resources.Service_Text_Settings));

            if (!m_services[MediaFrame_Service.SubscriptionService])
            {
                SetInitStatus(string.Format(Resources.Init_Text_Initializing_Services, Resources.Service_Text_Subscription));
                // Subscription, resolver, metadata, transfer, asset and proxy services all go
                // through StartServiceThread. Each thread is keyed by its display name, which is
                // also the text shown while waiting for it.
                thread = new Thread(new ParameterizedThreadStart(this.StartServiceThread));
                threadList.Add(Resources.Service_Text_Subscription, thread);
                thread.Start(m_subscriptionService);
            }
            else
                SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, Resources.Service_Text_Subscription));

            if (!m_services[MediaFrame_Service.ResolverService])
            {
                SetInitStatus(string.Format(Resources.Init_Text_Initializing_Services, Resources.Service_Text_Resolver));
                thread = new Thread(new ParameterizedThreadStart(this.StartServiceThread));
                threadList.Add(Resources.Service_Text_Resolver, thread);
                thread.Start(m_resolverService);
            }
            else
                SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, Resources.Service_Text_Resolver));

            if (!m_services[MediaFrame_Service.MetadataService])
            {
                SetInitStatus(string.Format(Resources.Init_Text_Initializing_Services, Resources.Service_Text_Metadata));
                thread = new Thread(new ParameterizedThreadStart(this.StartServiceThread));
                threadList.Add(Resources.Service_Text_Metadata, thread);
                thread.Start(m_metadataService);
            }
            else
                SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, Resources.Service_Text_Metadata));

            if (!m_services[MediaFrame_Service.TransferManagerService])
            {
                SetInitStatus(string.Format(Resources.Init_Text_Initializing_Services, Resources.Service_Text_Transfer));
                thread = new Thread(new ParameterizedThreadStart(this.StartServiceThread));
                threadList.Add(Resources.Service_Text_Transfer, thread);
                thread.Start(m_transferManagerService);
            }
            else
                SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, Resources.Service_Text_Transfer));

            if (!m_services[MediaFrame_Service.AssetManagerService])
            {
                SetInitStatus(string.Format(Resources.Init_Text_Initializing_Services, Resources.Service_Text_Asset_Manager));
                thread = new Thread(new ParameterizedThreadStart(this.StartServiceThread));
                threadList.Add(Resources.Service_Text_Asset_Manager, thread);
                thread.Start(m_assetManagerService);
            }
            else
                SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, Resources.Service_Text_Asset_Manager));

            if (!m_services[MediaFrame_Service.ProxyManagerService])
            {
                SetInitStatus(string.Format(Resources.Init_Text_Initializing_Services, Resources.Service_Text_Proxy_Manager));
                thread = new Thread(new ParameterizedThreadStart(this.StartServiceThread));
                threadList.Add(Resources.Service_Text_Proxy_Manager, thread);
                thread.Start(m_proxyManagerService);
            }
            else
                SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, Resources.Service_Text_Proxy_Manager));

            //Wait for all threads to complete....

            while (threadList.Count > 0)
            {
                // Joins one thread per outer pass and breaks before the enumerator advances,
                // because removing a key during foreach would throw on the next step. The status
                // text names the service being waited on.
                foreach (string service in threadList.Keys)
                {
                    SetInitStatus(string.Format(Resources.Init_Text_Waiting_For_Services, service));
                    threadList[service].Join();
                    threadList.Remove(service);
                    break;
                }
            }

            #region Urn Notification Listener Subscription
            //////////////////////////////
            //Add event listeners/////////
            //////////////////////////////

            SubscriptionService.GetInstance().MetadataEvent += new MetadataEventDelegate(OnMetadataEvent);
            // Handlers are attached only after every start thread has finished. Cleanup removes
            // them with new delegates of the same target and method, which .NET delegate equality
            // matches.
            SubscriptionService.GetInstance().ResolverEvent += new ResolverEventDelegate(OnResolverEvent);

            // Subscribing runs in the background and is not joined. The subscription flags may
            // still be false when this method returns, so AddUrnNotificationsSubscription can
            // refuse for a short time.
            Thread subscribeThread = new Thread(SubscribeToNotifications);
            subscribeThread.Start();

            #endregion

            //Post the success status strings
            if (m_delayedSuccessStatus.Count > 0)
            {
                // Workers only queued names; the completion texts are raised here, on the caller's
                // thread, after every join.
                foreach (string service in m_delayedSuccessStatus)
                {
                    SetInitStatus(string.Format(Resources.Init_Text_Service_Init_Complete, service));
                }
                m_delayedSuccessStatus.Clear();
            }

            // The transfer manager controller needs to be setup after all of the services are initialized.
            //
            bool serviceInitError = false;
            // Only a TransferManagerService error keeps the transfer UI plugin from being created;
            // errors from other services do not.
            foreach (InitError error in m_errors)
            {
                if (error.Service == MediaFrame_Service.TransferManagerService)
                {
                    serviceInitError = true;
                    break;
                }

            }

            if (!serviceInitError)
            {
                //Initialize the Transfer Manager UI plugin.  This needs to happen after the other services 
                //are successfully initialized.
                m_transferManagerControl = new TransferManagerPlugin();

                if (m_transferManagerControl != null)
                {
                    // The plugin is initialized before its job-count event is hooked and before it
                    // is registered with TransferManagerService.
                    m_transferManagerControl.Initialize();
                    m_transferManagerControl.ActiveTransferJobCountChange += new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer.ActiveTransferJobCountChangeHandler(OnTransferManagerJobCountChangeEvent2);
                    m_transferManagerService.RegisterTransferProvider(m_transferManagerControl);
                }
            }
            else
                MessageBox.Show("Error Initializing TransferManagerService.");

            // Taken before m_errors is cleared below, because the return value depends on it.
            bool hasInitErrors = m_errors.Count > 0;

            if (m_errors.Count > 0)
            {
                foreach (InitError error in m_errors)
                {
                    // Each recorded error is raised separately, with the service name and the
                    // message from its exception or from the ASK check.
                    SetInitError(error.Service, string.Format(Resources.Error_Text_Initialization_Failed, error.Service.ToString(), error.ErrorDescription));
                }

                m_errors.Clear();
            }

            // OnInitComplete fires before m_bInitialized is set. Inside its handlers
            // IsControllerInitialized is therefore still false and GetServerAddress returns empty.
            if (this.OnInitComplete != null)
                this.OnInitComplete();

            m_bInitialized = true;

            if (!hasInitErrors)
                return Initialize_Result.Success;
            else
                return Initialize_Result.Error_FailedToInitializeAllServices;
        }

        //Run in a thread to check for Ask communication
        private void CheckAskThread()
        {
            // Asks ASK for its domains. An empty result is treated as no working connection and is
            // recorded as an AskService error naming the server address.
            DomainDescription[] domainList = m_askService.GetDomainDescriptions();

            // Locks m_services like the other workers, because they all write the shared status
            // map and lists at the same time.
            lock (m_services)
            {
                if (domainList.Length < 1)
                {
                    string errorDescription = string.Format(Resources.Error_Text_Communicating_With_ASK, m_serverAddressService.GetServerAddress());
                    m_errors.Add(new InitError(MediaFrame_Service.AskService, errorDescription));
                    return;
                }
                else
                {
                    m_services[MediaFrame_Service.AskService] = true;
                    m_delayedSuccessStatus.Add(Resources.Service_Text_ASK);
                    return;
                }
            }
        }

        /// <summary>
        /// Thread body for services deriving from SharedObjectsBase. It calls Initialize and, by
        /// the object's runtime type, marks the matching map entry and queues its display name. On
        /// an exception it logs through the service itself and records one InitError carrying the
        /// exception message.
        /// </summary>
        private void StartServiceThread(object svc)
        {
            SharedObjectsBase service = svc as SharedObjectsBase;
            
            try
            {
                service.Initialize();

                lock (m_services)
                {
                    if (svc is AskService)
                    {
                        m_services[MediaFrame_Service.AskService] = true;
                        m_delayedSuccessStatus.Add(Resources.Service_Text_ASK);
                    }
                    else if (svc is LicenseManagerService)
                    {
                        m_services[MediaFrame_Service.LicenseManagerService] = true;
                        m_delayedSuccessStatus.Add(Resources.Service_Text_License_Manager);
                    }
                    else if (svc is SubscriptionService)
                    {
                        m_services[MediaFrame_Service.SubscriptionService] = true;
                        m_delayedSuccessStatus.Add(Resources.Service_Text_Subscription);
                    }
                    else if (svc is ResolverService)
                    {
                        m_services[MediaFrame_Service.ResolverService] = true;
                        m_delayedSuccessStatus.Add(Resources.Service_Text_Resolver);
                    }
                    else if (svc is MetadataService)
                    {
                        m_services[MediaFrame_Service.MetadataService] = true;
                        m_delayedSuccessStatus.Add(Resources.Service_Text_Metadata);
                    }
                    else if (svc is TransferManagerService)
                    {
                        m_services[MediaFrame_Service.TransferManagerService] = true;
                        m_delayedSuccessStatus.Add(Resources.Service_Text_Transfer);
                    }
                    else if (svc is AssetManagerService)
                    {
                        m_services[MediaFrame_Service.AssetManagerService] = true;
                        m_delayedSuccessStatus.Add(Resources.Service_Text_Asset_Manager);
                    }
                    else if (svc is ProxyManagerService)
                    {
                        m_services[MediaFrame_Service.ProxyManagerService] = true;
                        m_delayedSuccessStatus.Add(Resources.Service_Text_Proxy_Manager);
                    }
                }
            }
            catch (Exception e)
            {
                //If there's an error, add it to the error list
                service.LogEvent(service, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, EventSeverity.Error, "Exception during initialization: " + e.Message);

                // The entry is forced to false so that Cleanup does not call Cleanup on a service
                // whose start failed.
                lock (m_services)
                {
                    if (svc is AskService)
                    {
                        m_services[MediaFrame_Service.AskService] = false;
                        m_errors.Add(new InitError(MediaFrame_Service.AskService, e.Message));
                    }
                    else if (svc is LicenseManagerService)
                    {
                        m_services[MediaFrame_Service.LicenseManagerService] = false;
                        m_errors.Add(new InitError(MediaFrame_Service.LicenseManagerService, e.Message));
                    }
                    else if (svc is SubscriptionService)
                    {
                        m_services[MediaFrame_Service.SubscriptionService] = false;
                        m_errors.Add(new InitError(MediaFrame_Service.SubscriptionService, e.Message));
                    }
                    else if (svc is ResolverService)
                    {
                        m_services[MediaFrame_Service.ResolverService] = false;
                        m_errors.Add(new InitError(MediaFrame_Service.ResolverService, e.Message));
                    }
                    else if (svc is MetadataService)
                    {
                        m_services[MediaFrame_Service.MetadataService] = false;
                        m_errors.Add(new InitError(MediaFrame_Service.MetadataService, e.Message));
                    }
                    else if (svc is TransferManagerService)
                    {
                        m_services[MediaFrame_Service.TransferManagerService] = false;
                        m_errors.Add(new InitError(MediaFrame_Service.TransferManagerService, e.Message));
                    }
                    else if (svc is AssetManagerService)
                    {
                        m_services[MediaFrame_Service.AssetManagerService] = false;
                        m_errors.Add(new InitError(MediaFrame_Service.AssetManagerService, e.Message));
                    }
                    else if (svc is ProxyManagerService)
                    {
                        m_services[MediaFrame_Service.ProxyManagerService] = false;
                        m_errors.Add(new InitError(MediaFrame_Service.ProxyManagerService, e.Message));                    
                    }
                }
            }
        }

        /// <summary>
        /// Marks settings ready as soon as the settings service initializes, then restores
        /// favourite locations, groups and keyboard shortcuts outside the lock; Cleanup saves these
        /// three back.
        /// </summary>
        private void LoadSettingsThread()
        {
            m_settingsService.Initialize();
            lock (m_services)
            {
                m_services[MediaFrame_Service.SettingsService] = true;
                m_delayedSuccessStatus.Add(Resources.Service_Text_Settings);
            }
            m_favoriteLocations.Deserialize();
            m_groupsManager.Deserialize();
            m_keyboardShortcutManager.Deserialize();

        }

        /// <summary>
        /// Raises the status text on the calling thread; with no subscriber nothing happens.
        /// </summary>
        private void SetInitStatus(string status)
        {
            if (OnInitStatusChanged != null)
                this.OnInitStatusChanged(status);
        }

        /// <summary>
        /// Raises one error on the calling thread; with no subscriber the error is not reported
        /// anywhere.
        /// </summary>
        private void SetInitError(MediaFrame_Service service, string description)
        {
            if (OnInitError != null)
                this.OnInitError(service, description);
        }

        /// <summary>
        /// Detaches the URN event handlers, drops the server subscriptions and the URN list, and
        /// saves favourites, shortcuts and groups. It then cleans up each service still flagged and
        /// clears that flag, skipping services never started. Because m_serverAddressService is
        /// kept, a later InitializeServices passes its address check without a new
        /// SetServerAddress, though GetServerAddress stays empty until one succeeds.
        /// </summary>
        public void Cleanup()
        {
            SubscriptionService.GetInstance().MetadataEvent -= new MetadataEventDelegate(OnMetadataEvent);
            SubscriptionService.GetInstance().ResolverEvent -= new ResolverEventDelegate(OnResolverEvent);


            UnsubscribeFromNotifications();
            ClearUrnNotificationsSubscriptions();

            m_favoriteLocations.Serialize();
            m_keyboardShortcutManager.Serialize();
            m_groupsManager.Serialize();

            if (m_services[MediaFrame_Service.SettingsService])
            {
                m_settingsService.Cleanup();
                m_services[MediaFrame_Service.SettingsService] = false;
            }

            if (m_services[MediaFrame_Service.ProxyManagerService])
            {
                m_proxyManagerService.Cleanup();
                m_services[MediaFrame_Service.ProxyManagerService] = false;
            }

            if (m_services[MediaFrame_Service.TransferManagerService])
            {
                m_transferManagerService.Cleanup();
                m_services[MediaFrame_Service.TransferManagerService] = false;
            }

            //These need to be shutdown in reverse order
            if (m_services[MediaFrame_Service.MetadataService])
            {
                m_metadataService.Cleanup();
                m_services[MediaFrame_Service.MetadataService] = false;
            }

            if (m_services[MediaFrame_Service.ResolverService])
            {
                m_resolverService.Cleanup();
                m_services[MediaFrame_Service.ResolverService] = false;
            }

            if (m_services[MediaFrame_Service.LicenseManagerService])
            {
                m_licenseManagerService.Cleanup();
                m_services[MediaFrame_Service.LicenseManagerService] = false;
            }

            if (m_services[MediaFrame_Service.SubscriptionService])
            {
                m_subscriptionService.Cleanup();
                m_services[MediaFrame_Service.SubscriptionService] = false;
            }

            if (m_services[MediaFrame_Service.AssetManagerService])
            {
                m_assetManagerService.Cleanup();
                m_services[MediaFrame_Service.AssetManagerService] = false;
            }

            if (m_services[MediaFrame_Service.ServerAddressService])
            {
                m_serverAddressService.Cleanup();
                m_services[MediaFrame_Service.ServerAddressService] = false;
            }

            if (m_services[MediaFrame_Service.AskService])
            {
                m_askService.Cleanup();
                m_services[MediaFrame_Service.AskService] = false;
            }

            m_bInitialized = false;

            GC.Collect();            
        }

        /// <summary>
        /// Is the MediaFrameServicesHelper in a state where the server address has been set?
        /// </summary>
        /// <returns></returns>
        public bool IsMediaFrameServerAddressSet()
        {
            bool addressSet = false;
            // Unlike GetServerAddress, this does not require initialization, only a successful
            // SetServerAddress. It applies the same length rule, so "ab" counts as set and "a"
            // does not.
            if (m_services[MediaFrame_Service.ServerAddressService])
            {
                if (m_serverAddressService.GetServerAddress().Length > 1)
                {
                    addressSet = true;
                }
            }

            return addressSet;
        }

        /// <summary>
        /// Each call creates and shows a new EventLogDialog.
        /// </summary>
        public void ShowMediaFrameStatusDialog()
        {
            EventLogDialog dlg = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLogDialog();
            dlg.Show();
        }

        /// <summary>
        /// Does nothing when TransferManagerService has no transfer provider, for example when the
        /// transfer plugin was not created.
        /// </summary>
        public void ShowTransferOptionsDialog()
        {
            ITransferManagerControl transferProvider = TransferManagerService.GetInstance().TransferProvider;
            if (transferProvider != null)
            {
                transferProvider.ShowSavedTransferOptionsDialog();
            }
        }

        /// <summary>
        /// Returns 0 when no transfer provider is registered, so 0 can mean either no jobs or no
        /// provider.
        /// </summary>
        public int GetCurrentUserActiveTransferJobCount() 
        {
            int result = 0;
            ITransferManagerControl transferProvider = TransferManagerService.GetInstance().TransferProvider;
            if (transferProvider != null)
            {
                result = transferProvider.GetCurrentUserActiveTransferJobCount();
            }
            return result;
        }

        /// <summary>
        /// Same fallback as the current-user count: 0 when no transfer provider is registered.
        /// </summary>
        public int GetAllActiveTransferJobCount() 
        {
            int result = 0;
            ITransferManagerControl transferProvider = TransferManagerService.GetInstance().TransferProvider;
            if (transferProvider != null)
            {
                result = transferProvider.GetAllActiveTransferJobCount();
            }
            return result;
        }

        #region Urn MetadataEvent/ResolverEvent Subscription Events
        /// <summary>
        /// Runs on a background thread started by InitializeServices. Metadata events are requested
        /// first, and if that fails the method returns without trying the resolver, leaving the
        /// resolver flag unchanged. Either way AddUrnNotificationsSubscription refuses while the
        /// metadata flag is false.
        /// </summary>
        void SubscribeToNotifications()
        {
            lock (m_subscriptionLock)
            {
                SubscriptionService service = SubscriptionService.GetInstance();

                if (service != null)
                {
                    //Metadata Notifications
                    try
                    {
                        SubscriptionFilter[] subscriptionFilter = new Minerex.MediaFrame.Subscriptions.SubscriptionFilter[1];
                        // The three metadata event types are combined as flags into one filter;
                        // OnMetadataEvent later forwards only these three.
                        subscriptionFilter[0] = new MetadataSubscriptionFilter(Minerex.MediaFrame.Metadata.MetadataEventType.MetadataAdded | Minerex.MediaFrame.Metadata.MetadataEventType.MetadataUpdated | Minerex.MediaFrame.Metadata.MetadataEventType.MetadataDeleted);
                        m_metadataEventSubscription = service.Subscribe(Minerex.MediaFrame.Subscriptions.EventType.Metadata, subscriptionFilter);
                        m_metadataSuccessfullySubscribed = true;
                    }
                    catch (Exception)
                    {
                        m_metadataSuccessfullySubscribed = false;
                        return;
                    }

                    //Resolver Notifications
                    try
                    {
                        SubscriptionFilter[] subscriptionFilter = new Minerex.MediaFrame.Subscriptions.SubscriptionFilter[1];
                        // The resolver filter asks for every resolver event type; OnResolverEvent
                        // narrows this down to deletions.
                        subscriptionFilter[0] = new ResolverSubscriptionFilter(Minerex.MediaFrame.Subscriptions.ResolverEvent.ResolverEventType.Any);
                        m_resolverEventSubscription = service.Subscribe(Minerex.MediaFrame.Subscriptions.EventType.Resolver, subscriptionFilter);
                        m_resolverSuccessfullySubscribed = true;
                    }
                    catch (Exception)
                    {
                        m_resolverSuccessfullySubscribed = false;
                    }
                }
            }
        }

        /// <summary>
        /// Each flag is cleared before Unsubscribe, so AddUrnNotificationsSubscription refuses from
        /// then on. The id is reset to Guid.Empty only when Unsubscribe returns, and exceptions are
        /// swallowed so Cleanup carries on.
        /// </summary>
        void UnsubscribeFromNotifications()
        {
            lock (m_subscriptionLock)
            {
                SubscriptionService service = SubscriptionService.GetInstance();
                  
                if (service != null)
                {
                    if (!m_metadataEventSubscription.Equals(Guid.Empty))
                    {
                        try
                        {
                            m_metadataSuccessfullySubscribed = false;
                            service.Unsubscribe(m_metadataEventSubscription);
                            m_metadataEventSubscription = Guid.Empty;
                        }
                        catch (Exception)
                        { }
                    }

                    if (!m_resolverEventSubscription.Equals(Guid.Empty))
                    {
                        try
                        {
                            m_resolverSuccessfullySubscribed = false;
                            service.Unsubscribe(m_resolverEventSubscription);
                            m_resolverEventSubscription = Guid.Empty;
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a URN string for change notifications. It returns Error_FailedToSubscribe
        /// unless both server subscriptions are active, and Error_BadUrn for a string that
        /// URN.Parse rejects. A URN already in the list gives Success_AlreadySucscribed, as decided
        /// by the list's Contains and thus by URN's own equality.
        /// </summary>
        [ComVisible(true)]
        public Subscribe_Result AddUrnNotificationsSubscription(string strUrn)
        {
            Subscribe_Result result = Subscribe_Result.Unknown;

            if (!m_resolverSuccessfullySubscribed || !m_metadataSuccessfullySubscribed)
            {
                return Subscribe_Result.Error_FailedToSubscribe;
            }
            
            Minerex.MediaFrame.URN urn = null;
            
            try
            {
                urn = Minerex.MediaFrame.URN.Parse(strUrn);
            }
            catch 
            {
                result = Subscribe_Result.Error_BadUrn;
                urn = null;
            }
            
            if (urn != null)
            {
                lock (m_subscribedUrns)
                {
                    if (!m_subscribedUrns.Contains(urn))
                    {
                        m_subscribedUrns.Add(urn);
                        result = Subscribe_Result.Success;
                    }
                    else
                    {
                        result = Subscribe_Result.Success_AlreadySucscribed;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// An unparsable string returns Error_BadUrn and a URN not in the list returns
        /// Error_UriNotSubscribed; otherwise the URN is removed and Success is returned. It does
        /// not check the server subscription flags.
        /// </summary>
        [ComVisible(true)]
        public Unsubscribe_Result RemoveUrnNotificationsSubscription(string strUrn)
        {
            Unsubscribe_Result result = Unsubscribe_Result.Success;

            Minerex.MediaFrame.URN urn;

            try
            {
                urn = Minerex.MediaFrame.URN.Parse(strUrn);
            }
            catch
            {
                result = Unsubscribe_Result.Error_BadUrn;
                urn = null;
            }

            if (urn != null)
            {
                lock (m_subscribedUrns)
                {
                    if (m_subscribedUrns.Contains(urn))
                    {
                        m_subscribedUrns.Remove(urn);
                        result = Unsubscribe_Result.Success;
                    }
                    else
                    {
                        return Unsubscribe_Result.Error_UriNotSubscribed;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the registered URNs into a string array and always returns true; when none are
        /// registered the array is empty.
        /// </summary>
        [ComVisible(true)]
        public bool GetUrnNotificationsSubscriptions(out string[] urnCollection)
        {
            //Convert the List<URN> to an array of strings
            List<string> strList = new List<string>();
            foreach (Minerex.MediaFrame.URN urn in m_subscribedUrns)
            {
                strList.Add(urn.ToString());
            }

            urnCollection = strList.ToArray();
            
            return true;
        }

        /// <summary>
        /// Empties only the local list and leaves the server subscriptions in place, so events keep
        /// arriving but the handlers drop all of them.
        /// </summary>
        [ComVisible(true)]
        public void ClearUrnNotificationsSubscriptions()
        {
            lock (m_subscribedUrns)
            {
                m_subscribedUrns.Clear();
            }
        }
        
        #endregion

        /// <summary>
        /// Calls GetUserAssignedRoles on the LicenseManagerService and returns the resulting roles
        /// </summary>
        /// <returns></returns>
        public MediaFrame_Role[] GetUserAssignedRoles()
        {
            // m_licenseManagerService is assigned in the constructor, so the None fallback is
            // reached only if LicenseManagerService.GetInstance returned null.
            if (m_licenseManagerService != null)
            {
                Role[] roles = m_licenseManagerService.GetUserAssignedRoles();
                return ConvertLicenseManagerRoleToMediaFrame_Role(roles);
            }
            return new MediaFrame_Role[] { MediaFrame_Role.None };
        }

        /// <summary>
        /// Calls GetUserAssignedLicensedRoles on the LicenseManagerService and returns the resulting roles
        /// </summary>
        /// <returns></returns>
        public MediaFrame_Role[] GetUserAssignedLicensedRoles()
        {
            // Same null fallback as GetUserAssignedRoles, returning { None }.
            if (m_licenseManagerService != null)
            {
                Role[] roles = m_licenseManagerService.GetUserAssignedLicensedRoles();
                return ConvertLicenseManagerRoleToMediaFrame_Role(roles);
            }
            return new MediaFrame_Role[] { MediaFrame_Role.None };
        }

        /// <summary>
        /// convert roles from LicenseManager.Proxy to MAMUIPlugins_v6 Roles.
        /// </summary>
        /// <param name="lmRoles"></param>
        /// <returns></returns>
        private MediaFrame_Role[] ConvertLicenseManagerRoleToMediaFrame_Role(Role[] lmRoles)
        {
            // Roles without a case here are dropped. If none remain the result is { None }, so
            // callers never receive an empty array: [Restore] gives [Restore] and [] gives [None].
            List<MediaFrame_Role> mediaFrameRoles = new List<MediaFrame_Role>();
            foreach (Role lmRole in lmRoles)
            {
                switch (lmRole)
                {
                    case Role.Archive: mediaFrameRoles.Add(MediaFrame_Role.Archive); break;
                    case Role.BrowseEdit: mediaFrameRoles.Add(MediaFrame_Role.BrowseEdit); break;
                    case Role.BrowseLogging: mediaFrameRoles.Add(MediaFrame_Role.BrowseLogging); break;
                    case Role.BrowseView: mediaFrameRoles.Add(MediaFrame_Role.BrowseView); break;
                    case Role.MediaManager: mediaFrameRoles.Add(MediaFrame_Role.MediaManager); break;
                    case Role.Multisite: mediaFrameRoles.Add(MediaFrame_Role.Multisite); break;
                    case Role.Restore: mediaFrameRoles.Add(MediaFrame_Role.Restore); break;
                }
            }
            if (mediaFrameRoles.Count == 0)
            {
                mediaFrameRoles.Add(MediaFrame_Role.None);
            }
            return mediaFrameRoles.ToArray();
        }

        #region MediaFrameServicesHelperEvents_Event_Handlers

        /// <summary>
        /// Forwards the new address to OnServerAddressChanged on whatever thread the address
        /// service raises it from; unlike the URN events, it is not posted to m_syncContext.
        /// </summary>
        void serverAddressService_ServerAddressChanged(object sender, ServerAddressChangedEventArgs args)
        {
            if (this.OnServerAddressChanged != null)
            {
                this.OnServerAddressChanged(args.ServerAddress);
            }
        }

        /// <summary>
        /// Runs for each metadata event from SubscriptionService. An event is dropped when no
        /// OnUrnChanged2 handler exists, its URN is null or not registered, or its type is not
        /// exactly added, updated or deleted; a combination of flags therefore stays Unknown.
        /// Matching events are posted to m_syncContext with the URN as a string.
        /// </summary>
        private void OnMetadataEvent(MetadataEvent e)
        {
            UrnEvent_Type urnEventType = UrnEvent_Type.Unknown;

            if (OnUrnChanged2 != null && e.Urn != null)
            {
                // Uses the same lock as AddUrnNotificationsSubscription and
                // RemoveUrnNotificationsSubscription, so the lookup does not overlap a change to
                // the list.
                lock(m_subscribedUrns)
                {
                    if(!m_subscribedUrns.Contains(e.Urn))
                        return;
                }
                if (e.Event == Minerex.MediaFrame.Metadata.MetadataEventType.MetadataDeleted)
                    urnEventType = UrnEvent_Type.MetadataEvent_MetadataDeleted;
                else if (e.Event == Minerex.MediaFrame.Metadata.MetadataEventType.MetadataUpdated)
                    urnEventType = UrnEvent_Type.MetadataEvent_MetadataUpdated;
                else if (e.Event == Minerex.MediaFrame.Metadata.MetadataEventType.MetadataAdded)
                    urnEventType = UrnEvent_Type.MetadataEvent_MetadataAdded;

                if (urnEventType != UrnEvent_Type.Unknown)
                {
                    string strUrn = e.Urn.ToString();
                    // Post queues the call and returns at once. The handler is read again inside
                    // the callback, so an unsubscribe between queuing and running is respected.
                    m_syncContext.Post((state) => {
                            UrnChanged2_EventHandler urnChangedHandler = OnUrnChanged2;
                            if (urnChangedHandler != null)
                                urnChangedHandler(this, new UrnChangedArgs(urnEventType, strUrn));
                        }, null);
                }
            }
        }

        /// <summary>
        /// Same filtering as OnMetadataEvent, but only Deleted resolver events are forwarded, as
        /// ResolverEvent_UrnDeleted; every other resolver event type leaves Unknown and is dropped.
        /// </summary>
        private void OnResolverEvent(ResolverEvent e)
        {
            UrnEvent_Type urnEventType = UrnEvent_Type.Unknown;

            if (OnUrnChanged2 != null && e.Urn != null)
            {
                lock (m_subscribedUrns)
                {
                    if (!m_subscribedUrns.Contains(e.Urn))
                        return;
                }

                if (e.Event == Minerex.MediaFrame.Subscriptions.ResolverEvent.ResolverEventType.Deleted)
                    urnEventType = UrnEvent_Type.ResolverEvent_UrnDeleted;

                if (urnEventType != UrnEvent_Type.Unknown)
                {
                    string strUrn = e.Urn.ToString();
                    m_syncContext.Post((state) =>
                    {
                        UrnChanged2_EventHandler urnChangedHandler = OnUrnChanged2;
                        if (urnChangedHandler != null)
                            urnChangedHandler(this, new UrnChangedArgs(urnEventType, strUrn));
                    }, null);
                }
            }
        }

        /// <summary>
        /// Reads the current user's job count on the raising thread and posts only the number.
        /// Handlers on m_syncContext therefore receive the value as it was when the change was
        /// signalled.
        /// </summary>
        private void OnTransferManagerJobCountChangeEvent2()
        {
            if (OnActiveTransferJobsCountChanged2 != null && m_transferManagerControl != null)
            {
                int count = m_transferManagerControl.GetCurrentUserActiveTransferJobCount();
                m_syncContext.Post((state) =>
                    {
                        ActiveTransferJobsCountChanged2_EventHandler pHandler = OnActiveTransferJobsCountChanged2;
                        if (pHandler != null)
                            pHandler(this, new TransferJobsCountChangedArgs(count));
                    }, null);
            }
        }

        /// <summary>
        /// Pairs a failed service with its description; both are set once in the constructor and
        /// are read-only afterwards.
        /// </summary>
        private class InitError
        {
            private MediaFrame_Service m_service;
            private string m_errorDescription;

            public InitError(MediaFrame_Service service, string errorDescription)
            {
                m_service = service;
                m_errorDescription = errorDescription;
            }

            public MediaFrame_Service Service
            {
                get { return m_service; }
            }

            public string ErrorDescription
            {
                get { return m_errorDescription; }
            }
        }

        /// <summary>
        /// Sends the text to EventLoggingService's debug error log and returns true, or returns
        /// false when GetInstance yields null.
        /// </summary>
        private bool ReportError(string errorText)
        {
            bool bRetValue = false;
            EventLoggingService loggingService = EventLoggingService.GetInstance();
            if (loggingService != null)
            {
                loggingService.LogDebugError(this, errorText);
                bRetValue = true;
            }
            return bRetValue;
        }
        #endregion
    }
}
