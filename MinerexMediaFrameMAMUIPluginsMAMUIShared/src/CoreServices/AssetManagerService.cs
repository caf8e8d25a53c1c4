using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using EventType = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.MediaFrame.WebApi.Proxy;
using Minerex.MediaFrame.Classification;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    /// <summary>
    /// Gets to the Asset Manager Service and returns the information from that service.
    /// </summary>
    public class AssetManagerService : SharedObjectsBase
    {
        /// <summary>
        /// Helper class to delete a set of assets
        /// </summary>
        private class DeleteHelper
        {
            public enum DeleteType
            {
                Online,
                Proxy,
                Asset
            }

            private class InvisibleInvokableControl : System.Windows.Forms.Control
            {
                public delegate void Notify(MediaFrameEvent evt);

                private Notify m_notify;
                public Notify OnNotify
                {
                    get
                    {
                        if (m_notify == null)
                        {
                            m_notify = new Notify(this.NotifyImpl);
                        }
                        return m_notify;
                    }
                }

                public delegate void BeforeDelete(URI uri);
                private BeforeDelete m_beforeDelete;
                public BeforeDelete OnBeforeDelete
                {
                    get
                    {
                        if (m_beforeDelete == null)
                        {
                            m_beforeDelete = new BeforeDelete(this.BeforeDeleteImpl);
                        }
                        return m_beforeDelete;
                    }
                }

                public InvisibleInvokableControl()
                {
                }

                private void NotifyImpl(MediaFrameEvent evt)
                {
                    SubscriptionService.GetInstance().InvokeLocalNotify(evt);
                }

                private void BeforeDeleteImpl(URI uri)
                {
                    if (AssetManagerService.GetInstance().OnBeforeDeleteAsset != null)
                    {
                        //Notify that deletion will happen
                        AssetManagerService.GetInstance().OnBeforeDeleteAsset(uri);
                    }
                }

            }

            // these are mutually exclusive options
            Metadata.LogicalAsset[] m_logicalAssets;
            AssetInfo[] m_physicalAssets;
            DeleteType m_deleteType;
            DeleteProgress m_deleteProgress;
            URIClassificationHelper m_classificationHelper;

            System.Threading.Thread m_workerThread;
            System.Threading.ManualResetEvent m_threadKiller;
            InvisibleInvokableControl m_invokableControl;
            bool m_success;
            
            void Init()
            {
#if DEBUG
                System.Diagnostics.Debug.Assert(System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls == true);
#endif
                m_classificationHelper = new URIClassificationHelper();
                m_threadKiller = new System.Threading.ManualResetEvent(false);
                m_invokableControl = new InvisibleInvokableControl();
                m_invokableControl.CreateControl();
            }

            DeleteHelper(AssetInfo[] assets, bool showProgress)
            {
                m_success = true;
                Init();
                m_logicalAssets = null;
                m_physicalAssets = assets;
                if (showProgress)
                {
                    m_deleteProgress = new DeleteProgress();
                    m_deleteProgress.TotalItemCount = assets.Length;
                    m_deleteProgress.AbortButton.Click += new System.EventHandler(this.OnAbort);
                }
            }

            DeleteHelper(Metadata.LogicalAsset[] assets, DeleteType delType, bool showProgress)
            {
                m_success = true;
                Init();
                m_physicalAssets = null;
                m_logicalAssets = assets;
                m_deleteType = delType;
                if (showProgress)
                {
                    m_deleteProgress = new DeleteProgress();
                    m_deleteProgress.TotalItemCount = assets.Length;
                    m_deleteProgress.AbortButton.Click += new System.EventHandler(this.OnAbort);
                }
            }
            private void DeleteWorker()
            {
                if (m_logicalAssets != null)
                {
                    foreach (Metadata.LogicalAsset la in m_logicalAssets)
                    {
                        if (m_threadKiller.WaitOne(0, false) == true)
                        {
                            ItemDeletionFailed(la, Resources.AssetManagerService_DeleteAbortedByUser);
                            break;
                        }
                        Delete(la);
                    }
                }
                else
                {
                    foreach (AssetInfo ai in m_physicalAssets)
                    {
                        if (m_threadKiller.WaitOne(0, false) == true)
                        {
                            // user abort
                            ItemDeletionFailed(ai, Resources.AssetManagerService_DeleteAbortedByUser);
                            break;
                        }
                        Delete(ai);
                    }
                }

                if (m_deleteProgress != null)
                {
                    m_deleteProgress.BeginInvoke(m_deleteProgress.CompleteDelegate);
                }
            }

            private void ItemDeleting(AssetInfo ai)
            {
                if (m_deleteProgress != null)
                {
                    m_deleteProgress.Invoke(m_deleteProgress.SetCurrentItemDelegate, new Object[] { ai.URI.URL.ToString() });
                }
            }

            private void ItemDeleting(Metadata.LogicalAsset la)
            {
                if (m_deleteProgress != null)
                {
                    m_deleteProgress.Invoke(m_deleteProgress.SetCurrentItemDelegate, new Object[] { la.Name });
                }
            }

            private void ItemDeleted() 
            {
                if (m_deleteProgress != null)
                {
                    m_deleteProgress.Invoke(m_deleteProgress.IncrementCountDelegate);
                }
            }

            private void ItemDeletionFailed(AssetInfo ai, string description)
            {
                m_success = false;

                if (m_deleteProgress != null)
                {
                    m_deleteProgress.Invoke(m_deleteProgress.AddErrorDelegate, 
                        new Object[] { ai.URI.AssetID.ToString(), 
                                    description });
                }
            }

            private void ItemDeletionFailed(Metadata.LogicalAsset la, string description)
            {
                m_success = false;

                if (m_deleteProgress != null)
                {
                    m_deleteProgress.Invoke(m_deleteProgress.AddErrorDelegate, 
                        new Object[] { la.Name, 
                                    description });
                }
            }

            private void OnAbort(Object sender, EventArgs args)
            {
                m_threadKiller.Set();
            }
            private void Delete(AssetInfo ai)
            {

                AssetManagerService asm = AssetManagerService.GetInstance();
                if (asm.m_AssetManagerSvc != null)
                {
                    this.ItemDeleting(ai);
                    try
                    {
                        //Notify that deletion will happen
                        m_invokableControl.Invoke(m_invokableControl.OnBeforeDelete, new Object[] { ai.URI });

                        asm.m_AssetManagerSvc.Delete(ai.URI);

                        //Notify that Delete happend
                        m_invokableControl.Invoke(m_invokableControl.OnNotify, new Object[] { new AssetEvent(AssetEvent.AssetEventType.Deleted, ai.URI) });

                    }
                    catch (Exception ex)
                    {
                        string description = String.Empty;
                        if (ex is SoapException)
                        {
                            description = MiscControls.MessageBoxEx.LookupMessage(ex as SoapException);
                            // replace know newline characters in SOAP faults...
                            description = description.Replace("\r\n", " ");
                            description = description.Replace("\n", " ");
                        }
                        
                        // if no SOAP fault message, then show exception message
                        if (description.Length == 0)
                            description = ex.Message;

                        this.ItemDeletionFailed(ai, description);
                    }
                    this.ItemDeleted();
                    asm.LogSuccessfulCommunication();
                }
            }
            private void Delete(Metadata.LogicalAsset la)
            {

                AssetManagerService asm = AssetManagerService.GetInstance();
                if (asm.m_AssetManagerSvc != null)
                {
                    try
                    {
                        this.ItemDeleting(la);
                        // Delete each uri.
                        try
                        {
                            if (this.m_deleteType == DeleteType.Asset)
                            {
                                foreach (TemporalURI uri in la.AssociatedUris)
                                {
                                    //Notify that deletion will happen
                                    m_invokableControl.Invoke(m_invokableControl.OnBeforeDelete, new Object[] { uri });
                                }
                                asm.m_AssetManagerSvc.DeleteAsset(la.urn);

                                //Notify that Delete happend
                                m_invokableControl.Invoke(m_invokableControl.OnNotify, new Object[] { new MetadataEvent(MetadataEventType.MetadataDeleted, la.uri, la.urn) });
                            }
                            else if (this.m_deleteType == DeleteType.Online)
                            {
                                foreach (TemporalURI uri in la.AssociatedUris)
                                {
                                    if (m_classificationHelper.IsOnlineMaterial(uri) == true)
                                    {
                                        //Notify that deletion will happen
                                        m_invokableControl.Invoke(m_invokableControl.OnBeforeDelete, new Object[] { uri });
                                    }
                                }
                                asm.m_AssetManagerSvc.DeleteOnlineMaterial(la.urn);

                                //Notify that Delete happend
                                m_invokableControl.Invoke(m_invokableControl.OnNotify, new Object[] { new MetadataEvent(MetadataEventType.MetadataUpdated, la.uri, la.urn) });
                            }
                            else if (this.m_deleteType == DeleteType.Proxy)
                            {
                                foreach (TemporalURI uri in la.AssociatedUris)
                                {
                                    if (m_classificationHelper.IsProxy(uri) == true)
                                    {
                                        //Notify that deletion will happen
                                        m_invokableControl.Invoke(m_invokableControl.OnBeforeDelete, new Object[] { uri });
                                    }
                                }
                                asm.m_AssetManagerSvc.DeleteProxy(la.urn);

                                //Notify that Delete happend
                                m_invokableControl.Invoke(m_invokableControl.OnNotify, new Object[] { new MetadataEvent(MetadataEventType.MetadataUpdated, la.uri, la.urn) });
                            }

                        }
                        catch (Exception ex)
                        {
                            string description = ex.Message;
                            if ((ex is SoapException) == true)
                            {
                                description = MiscControls.MessageBoxEx.LookupMessage(ex as SoapException);
                                // replace know newline characters in SOAP faults...
                                description = description.Replace("\r\n", " ");
                                description = description.Replace("\n", " ");
                            }
                            this.ItemDeletionFailed(la, description);
                        }
                        this.ItemDeleted();
                        asm.LogSuccessfulCommunication();
                    }
                    catch (Exception ex)
                    {
                        throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                    }
                }
            }

            private bool Run()
            {
                m_workerThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.DeleteWorker));

                if (m_deleteProgress != null)
                {
                    m_deleteProgress.Shown += new System.EventHandler(this.DeleteProgress_Shown);
                    m_deleteProgress.ShowDialog(Globals.GetTopLevelWindow());
                    m_workerThread.Join();
                }
                else
                {
                    DeleteWorker();
                }

                return m_success;
            }

            private void DeleteProgress_Shown(object sender, EventArgs e)
            {
                this.m_workerThread.Start();
            }

            public static bool Delete(AssetInfo[] assets, bool showProgress)
            {
                DeleteHelper dh = new DeleteHelper(assets, showProgress);
                return dh.Run();
            }

            public static bool Delete(Metadata.LogicalAsset[] assets, DeleteType delType, bool showProgress)
            {
                DeleteHelper dh = new DeleteHelper(assets, delType, showProgress);
                return dh.Run();
            }

        }

        /// <summary>
        /// Event handling for Deleting an asset
        /// This is a legacy event, 
        /// NOTE: to get notified when ANY asset is deleted
        /// register with the SubscriptionService.  Sample code
        /// on AssetDelete is in the SubscriptionService
        /// </summary>
        /// <param name="uri">The selected uri to delete</param>
        public delegate void BeforeDeleteAsset(URI uri);
        /// <summary>
        /// Fired before a logical asset is deleted.
        /// Register to this Event to get notified a 
        /// proper to deleting an asset.
        /// </summary>
        public event BeforeDeleteAsset OnBeforeDeleteAsset;

        #region Singleton Members
        private static volatile AssetManagerService instance;

        /// <summary>
        /// The server address used to reach the service
        /// </summary>
        private string m_serverAddress;

        /// <summary>
        /// Get a handle to a Singleton AssetManagerService
        /// </summary>
        /// <returns>The AssetManagerService object</returns>
        public static AssetManagerService GetInstance()
        {
            if (instance == null)
            {
                lock (typeof(AssetManagerService))
                {
                    if (instance == null)
                        instance = new AssetManagerService();
                }
            }
            return instance;
        }

        #endregion

        #region Private member variables
        
		/// <summary>
		/// Asset Manager connection
		/// </summary>
		private AssetWebInterface m_AssetManagerSvc = null;

        /// <summary>
        /// A cache containing the device capabilities keyed on the device uri
        /// </summary>
        private Dictionary<URL, EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG> m_deviceCapCache;

        /// <summary>
        /// Cache of results for can create container
        /// </summary>
        private Dictionary<URL, bool> m_canCreateContainerCache;

        /// <summary>
        /// Cache of invalid Characters
        /// </summary>
        private char[] m_invalidCharsCache;

        /// <summary>
        /// A bool to track whether or not this service has
        /// been initilized.
        /// </summary>
        private bool m_initialized = false;
        #endregion

        #region Constructor emd Destructors
        /// <summary>
        /// Constructor
        /// </summary>
        private AssetManagerService()
        {
            //Set the language for the system resources translation
            Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
            m_deviceCapCache = new Dictionary<URL, EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG>();
            m_canCreateContainerCache = new Dictionary<URL, bool>();
            m_invalidCharsCache = new char[0];
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AssetManagerService()
        {
            instance = null;
        }
        #endregion

        /// <summary>
        /// Only want to initialize when actually used.
        /// </summary>
        private void DelayedInit()
        {
            m_serverAddress = ServerAddressService.GetInstance().GetServerAddress();

            if (m_serverAddress.Length > 0) //If we actually found the server address.
            {
               m_AssetManagerSvc = new AssetWebInterface(m_serverAddress);
               m_AssetManagerSvc.Timeout = ServerAddressService.GetInstance().Timeout;
            }

            m_initialized = true;
        }

        /// <summary>
        /// Used to init any member variables in this class.  When "other" uses this class they call this function
        /// to make sure members have been properly init'ed.
        /// </summary>
        public override void Initialize()
        {
            m_AssetManagerSvc = null;
            m_initialized = false;
            base.Initialize();
        }

        /// <summary>
        /// Used when all of the elements are done using this class.  It should cause all member variables to
        /// free up any held memory.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            m_initialized = false;
            m_deviceCapCache.Clear();
            m_canCreateContainerCache.Clear();
            m_invalidCharsCache = new char[0];
        }

        /// <summary>
        /// Tells whether the current user can delete the specified asset.
        /// </summary>
        /// <param name="uri">The asset uri</param>
        /// <returns>True if the current user can delete, false otherwise</returns>
        public bool CanDelete(URI uri)
        {
            if (!m_initialized)
                DelayedInit();

            bool bRetVal = false;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    bRetVal = m_AssetManagerSvc.CanDelete(uri);
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.CanDelete() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Deletes the specified asset / uri.
        /// </summary>
        /// <param name="uri">The asset uri</param>
        public void Delete(URI uri)
        {
            if (!m_initialized)
                DelayedInit();

            if (m_AssetManagerSvc != null)
            {
                try
                {
                    if (OnBeforeDeleteAsset != null) 
                    {
                        //Notify that deletion will happen
                        OnBeforeDeleteAsset(uri);
                    }

                    m_AssetManagerSvc.Delete(uri);

                    //Notify that Delete happend
                    SubscriptionService.GetInstance().InvokeLocalNotify(new AssetEvent(AssetEvent.AssetEventType.Deleted, uri));

                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.Delete() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
        }

        public bool AssetExists(URI uri)
        {
            if (!m_initialized)
                DelayedInit();

            if (m_AssetManagerSvc != null)
            {
                try
                {
                    return m_AssetManagerSvc.AssetExists(uri);
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.Delete() - " + ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the specified AssetInfo object.
        /// </summary>
        /// <param name="assetsToDelete">The AssetInfo objects to delete</param>
        /// <param name="showProgress">True if a progress form should display</param>
        /// <returns>True if delete succeeds</returns>
        public bool Delete(AssetInfo[] assetsToDelete, bool showProgress)
        {
            if (!m_initialized)
                DelayedInit();

            return DeleteHelper.Delete(assetsToDelete, showProgress);
        }

        /// <summary>
        /// Deletes the specified logical assets for their proxy uris
        /// </summary>
        /// <param name="assetsToDelete">The assets to delete.</param>
        /// <param name="showProgress">True to show progress dialog box</param>
        /// <returns>True if the operation is completed successfully</returns>
        public bool DeleteProxy(Metadata.LogicalAsset[] assetsToDelete, bool showProgress)
        {
            if (!m_initialized)
                DelayedInit();

            return DeleteHelper.Delete(assetsToDelete, DeleteHelper.DeleteType.Proxy, showProgress);
        }

        /// <summary>
        /// Deletes the specified logical assets for their online material.
        /// </summary>
        /// <param name="assetsToDelete">The assets to delete.</param>
        /// <param name="showProgress">True to show progress dialog box</param>
        /// <returns>True if the operation is completed successfully</returns>
        public bool DeleteOnlineMaterial(Metadata.LogicalAsset[] assetsToDelete, bool showProgress)
        {
            if (!m_initialized)
                DelayedInit();

            return DeleteHelper.Delete(assetsToDelete, DeleteHelper.DeleteType.Online, showProgress);
        }

        /// <summary>
        /// Deletes the specified logical asset.
        /// </summary>
        /// <param name="assetsToDelete">The assets to delete.</param>
        /// <param name="showProgress">True to show progress dialog box</param>
        /// <returns>True if the operation is completed successfully</returns>
        public bool DeleteAsset(Metadata.LogicalAsset[] assetsToDelete, bool showProgress)
        {
            if (!m_initialized)
                DelayedInit();

            return DeleteHelper.Delete(assetsToDelete, DeleteHelper.DeleteType.Asset, showProgress);
        }

        /// <summary>
        /// Checks parent containter to determine whether or not the current user
        /// can create a container and child objects within the parent
        /// </summary>
        /// <param name="parentURI">URI of the parent container.</param>
        /// <returns>True if the current user has permission, false otherwise</returns>
        public bool CanCreateContainer(URI parentURI)
        {
            if (!m_initialized)
                DelayedInit();

            if (!this.DeviceUp(parentURI))
            {
                return false;
            }

            // look in the cache first - this call is pretty expensive
            if (m_canCreateContainerCache.ContainsKey(parentURI.URL) == true)
                return m_canCreateContainerCache[parentURI.URL];

            bool bRetVal = false;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    bRetVal = m_AssetManagerSvc.CanCreateContainer(parentURI);
                    m_canCreateContainerCache.Add(parentURI.URL, bRetVal);
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    m_canCreateContainerCache.Add(parentURI.URL, false);
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.CanCreateContainer() - " + ex.Message);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Gets a list of uri's that are considered material and are related to the
        /// specific asset identified by the uri and the current user is authorized to read.
        /// </summary>
        /// <param name="uri">The uri of the asset</param> 
        /// <returns>A list of uri's that are considered material and are related to the
        /// specific asset</returns>
        public TemporalURI[] GetRelatedMaterial(URI uri)
        {
            if (!m_initialized)
                DelayedInit();

            TemporalURI[] tempURI = new TemporalURI[0];
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    tempURI = m_AssetManagerSvc.GetRelatedMaterial(uri);
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.GetRelatedMaterial() - " + ex.Message);
                }
            }
            return tempURI;
        }

        /// <summary>
        /// Returns the invalid characters for the current asset manager service
        /// </summary>
        /// <returns>A char array </returns>
        public char[] GetInvalidChars()
        {
            if (!m_initialized)
                DelayedInit();

            if (m_invalidCharsCache.Length != 0)
            {
                return m_invalidCharsCache;
            }

            char[] invalidChars = null;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    invalidChars = m_AssetManagerSvc.InvalidIdCharacters(null);
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking InvalidCharacters: " + ex.Message);
                }
            }
            if (invalidChars == null)
                return new char[0]; // should never happen

            m_invalidCharsCache = invalidChars;
            return invalidChars;
        }

        /// <summary>
        /// Creates a single container within the parent container.
        /// </summary>
        /// <param name="parentURI">URI of the parent container.</param>
        /// <param name="containerName">Name of the new container.</param>
        /// <returns>The uri of the new container if it was sucessfully created</returns>
        public URI CreateContainer(URI parentURI, string containerName)
        {
            if (!m_initialized)
                DelayedInit();

            URI newURI = null;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    newURI = m_AssetManagerSvc.CreateContainer(parentURI, containerName);
                    //Notify that CreateContainer happend
                    SubscriptionService.GetInstance().InvokeLocalNotify(new AssetEvent(AssetEvent.AssetEventType.Create, newURI));
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.CreateContainer() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
            return newURI;
        }

        /// <summary>
        /// Renames (or moves) a file in the device
        /// </summary>
        /// <param name="oldURI">The old uri.</param>
        /// <param name="newURI">The new uri.</param>
        public void Rename(URI oldURI, URI newURI)
        {
            if (!m_initialized)
                DelayedInit();

            if (m_AssetManagerSvc != null)
            {
                try
                {
                    m_AssetManagerSvc.Rename(oldURI, newURI);
                    AssetEvent ae = new AssetEvent(AssetEvent.AssetEventType.Renamed, newURI);
                    ae.OldUri = oldURI;
                    SubscriptionService.GetInstance().InvokeLocalNotify(ae);
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.Rename() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Gets a list of identity for each asset provider registered in the given domain.
        /// </summary>
        /// <param name="domain">The domain of interest which is represented by its URI</param>
        /// <returns>A list of identity for each asset provider registered in the given domain</returns>
        public Identity[] GetAssetProviders(URI domain)
        {
            if (!m_initialized)
                DelayedInit();

            Identity[] ids = null;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    if (domain.IsLocal)
                    {
                        ids = AskService.GetInstance().GetLocalDomainAssetProviders();
                    }
                    else
                    {
                        ids = m_AssetManagerSvc.GetAssetProviders(domain);
                    }
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.GetAssetProviders() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
            return ids;
        }


        /// <summary>
        /// Explore a Asset manager service to grab all the assets for a provide URI
        /// </summary>
        /// <param name="uriToExplore">The exact uri to explore</param>
        /// <param name="registeredTypeFilter">The set of types to filter on, empty set means return all</param>
        /// <param name="traverseAllContainers">Traverse container tree recursively, all children containers (if any), all children if true</param>
        /// <returns>The Explore Token</returns>
        public ExploreToken InitExplore(URI uriToExplore, RegisteredType[] registeredTypeFilter, bool traverseAllContainers)
        {
            if (!m_initialized)
                DelayedInit();

            ExploreToken retVal = null;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    retVal = m_AssetManagerSvc.InitExplore(uriToExplore, registeredTypeFilter, traverseAllContainers);
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.InitExplore() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the next set of items in the explore set
        /// </summary>
        /// <param name="activeExploreToken">The active explore token.</param>
        /// <param name="maxResults">The max results.</param>
        /// <param name="assetInfos">The asset infos.</param>
        public bool ExploreNext(ExploreToken activeExploreToken, uint maxResults, out AssetInfo[] assetInfos)
        {
            if (!m_initialized)
                DelayedInit();

            bool retVal = false;
            assetInfos = null;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    retVal = m_AssetManagerSvc.ExploreNext(activeExploreToken, maxResults, out assetInfos);
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.ExploreNext() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Ends the explore
        /// </summary>
        /// <param name="activeExploreToken">The active explore token.</param>
        public void EndExplore(ExploreToken activeExploreToken)
        {
            if (!m_initialized)
                DelayedInit();

            if (m_AssetManagerSvc != null)
            {
                try
                {
                    m_AssetManagerSvc.EndExplore(activeExploreToken);
                    LogSuccessfulCommunication();
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.EndExplore() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
        }

        public AssetInfo GetAssetInfo(URI assetURI)
        {
            if (!m_initialized)
                DelayedInit();

            AssetInfo ai = null;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    // call to assetmanager service for asset properties per given uri
                    PropertyList sl = m_AssetManagerSvc.GetProperties(null, assetURI);
                    LogSuccessfulCommunication();
                    ai = new AssetInfo(assetURI, sl);
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.InitExplore() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
            return ai;
        }

        private bool DeviceUp(URI assetURI)
        {
            DomainDescription[] domains = AskService.GetInstance().GetDomainDescriptions();
            
            // find the matching domain
            DomainDescription dd = null;
            foreach (DomainDescription d in domains)
            {
                if (d.Name == assetURI.Domain)
                {
                    dd = d;
                }
            }

            if (dd == null)
            {
                return false;
            }

            Identity[] providers = this.GetAssetProviders(dd.Uri);

            foreach (Identity p in providers)
            {
                if (p.Name == assetURI.Device)
                {
                    return (ServiceState.Online == p.State);
                }
            }


            return false;
        }
        /// <summary>
        /// Gets the device uri for the corresponding file uri.
        /// Looks up the devices in the ask service
        /// </summary>
        /// <param name="assetURI">The file uri we are interested in</param>
        /// <returns>The device the file exists on, null if not found</returns>
        public URI GetDeviceURI(URI assetURI)
        {
            DomainDescription[] domains = AskService.GetInstance().GetDomainDescriptions();

            // find the matching domain
            DomainDescription dd = null;
            foreach (DomainDescription d in domains)
            {
                if (d.Name == assetURI.Domain)
                {
                    dd = d;
                }
            }

            if (dd == null)
            {
                return null;
            }

            Identity[] providers = this.GetAssetProviders(dd.Uri);

            foreach (Identity p in providers)
            {
                if (p.Name == assetURI.Device)
                {
                    return p.Uri;
                }
            }


            return null;
        }

        /// <summary>
        /// Gets the asset device capabilities for the specified device
        /// Any issues calling the underling interface, means NO capabilties -- return none.
        /// </summary>
        /// <param name="deviceUri">The device in question</param>
        /// <returns>The capabilities of the device -- may be none</returns>
        public EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG GetDeviceCapabilities(URI deviceUri)
        {
            EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG capability = EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.NO_FLAGS;
            if (m_deviceCapCache.ContainsKey(deviceUri.URL))
            {
                capability = m_deviceCapCache[deviceUri.URL];
            }
            else
            {
                try
                {
                    capability = (EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG)m_AssetManagerSvc.GetEditableMediaCapabilities(deviceUri);
                }
                catch
                {
                    capability = EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.NO_FLAGS;
                }
                m_deviceCapCache.Add(deviceUri.URL, capability);
            }
            return capability;
        }


        /// <summary>
        /// Checks whether an asset can be consolidated.
        /// </summary>
        /// <param name="assetURI">The asset to consolidate</param>
        /// <returns>True if the asset can be consolidated.</returns>
        public bool CanConsolidate(URI assetURI)
        {
            URI deviceUri = GetDeviceURI(assetURI);
            if (deviceUri == null)
            {
                return false;
            }

            try
            {
                EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG capability = GetDeviceCapabilities(deviceUri);
                if ((EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.CONSOLIDATION_MAINTAIN_IDENTITY == (capability & EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.CONSOLIDATION_MAINTAIN_IDENTITY)) ||
                    (EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.CONSOLIDATION_NEW_IDENTITY == (capability & EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.CONSOLIDATION_NEW_IDENTITY)))
                    return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Consolidates the specified asset
        /// </summary>
        /// <param name="assetURI">The asset to consolidate</param>
        public void Consolidate(URI assetURI)
        {
            if (!m_initialized)
                DelayedInit();

            if (m_AssetManagerSvc != null)
            {
                try
                {
                    if (false == this.CanConsolidate(assetURI))
                    {
                        throw new Exception("Cannot consolidate this asset");
                    }

                    // so far, there is just one option -- set marks defines custom consolidate range to the marks
                    m_AssetManagerSvc.Consolidate(assetURI, true);

                    //Notify that Consolidate happened
                    SubscriptionService.GetInstance().InvokeLocalNotify(new AssetEvent(AssetEvent.AssetEventType.ContentChanged, assetURI));


                    LogSuccessfulCommunication();

                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.Consolidate() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Checks whether an asset supports subclip
        /// </summary>
        /// <param name="assetURI">The asset to query</param>
        /// <returns>True if the asset supports subclip</returns>
        public bool CanSubclip(URI assetURI)
        {
            URI deviceUri = GetDeviceURI(assetURI);
            if (deviceUri == null)
            {
                return false;
            }

            try
            {
                EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG capability = GetDeviceCapabilities(deviceUri);
                if (EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.REFERENCE_OBJECT_CREATION == (capability & EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.REFERENCE_OBJECT_CREATION))
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Creates a subclip from the specified asset between the two temporal points.
        /// </summary>
        /// <param name="assetURI">The asset to trim</param>
        /// <param name="location">The parent container / folder in which to create the new clip</param>
        /// <param name="newName">The new name for the subclip</param>
        /// <param name="fromRange">The temporal range to create the clip from.</param>
        /// <param name="bRename">A value indicating whether the asset should be renamed afterwards.</param>
        /// <returns>The uri of the clip</returns>
        public URI CreateSubclip(URI assetURI, string location, string newName, TemporalSegment fromRange, bool bRename)
        {
            if (!m_initialized)
                DelayedInit();

            URI newURI = null;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    if (!this.CanSubclip(assetURI))
                    {
                        throw new Exception("Cannot create subclip from this asset");
                    }

                    newURI = m_AssetManagerSvc.CreateReferencingObject(assetURI, location, newName, fromRange, bRename);

                    //Notify that Create Subclip happend
                    SubscriptionService.GetInstance().InvokeLocalNotify(new AssetEvent(AssetEvent.AssetEventType.Create, newURI));

                    LogSuccessfulCommunication();

                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.Consolidate() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }

            return newURI;
        }

        /// <summary>
        /// Checks whether an asset's marks can be reset
        /// </summary>
        /// <param name="assetURI">The asset to query</param>
        /// <returns>True if the asset's marks can be reset</returns>
        /// <remarks>
        /// Not all asset managers that support trimming will be able to
        /// reset the marks. This is to allow the app developer to 
        /// be able to present a haptic to the operator to allow for
        /// restting the marks. One that example is the Concordant Meteor.
        /// The trim capability works, the reset marks capability doesn't.
        /// </remarks>
        public bool CanResetMarks(URI assetURI)
        {
            URI deviceUri = GetDeviceURI(assetURI);
            if (deviceUri == null)
            {
                return false;
            }

            try
            {
                EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG capability = GetDeviceCapabilities(deviceUri);
                if (EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.CAN_GET_FILE_MARKS == (capability & EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.CAN_GET_FILE_MARKS))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Resets in/out marks for the specified asset
        /// </summary>
        /// <param name="assetURI">The asset whose marks should be reset</param>
        public TemporalSegment ResetMarks(URI assetURI)
        {
            if (!m_initialized)
                DelayedInit();
            
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    // query device for in and out property
                    URI deviceUri = GetDeviceURI(assetURI);
                    List<PropertyDescription> desired = new List<PropertyDescription>();
                    desired.Add(new PropertyDescription("minMarkIn", typeof(long)));
                    desired.Add(new PropertyDescription("maxMarkOut", typeof(long)));
                    Token et = m_AssetManagerSvc.InitPropertyFilterByProvider(deviceUri);
                    m_AssetManagerSvc.SetDesiredPropertiesByProvider(deviceUri, et, desired.ToArray());
                    PropertyList pl = m_AssetManagerSvc.GetProperties(et, assetURI);

                    long newInPoint = (long)pl["minMarkIn"];
                    long newOutPoint = (long)pl["maxMarkOut"];

                    AssetInfo ai = GetAssetInfo(assetURI);
                    TemporalSampleRate mediaSampleRate = ai.AssetProperties["SampleRate"] as TemporalSampleRate;
                    TemporalPoint newInTimePoint = new TemporalPoint(newInPoint, mediaSampleRate);
                    TemporalSpan newSpan = new TemporalSpan(newOutPoint - newInPoint, mediaSampleRate);
                    TemporalSegment segment = new TemporalSegment(newInTimePoint, TemporalSpan.Zero, newSpan);

                    SetMarks(assetURI, segment);

                    return segment;
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.ResetMarks() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Checks whether an asset's marks can be set
        /// </summary>
        /// <param name="assetURI">The asset to query</param>
        /// <returns>True if the asset's marks can be set</returns>
        public bool CanSetMarks(URI assetURI)
        {
            URI deviceUri = GetDeviceURI(assetURI);
            if (deviceUri == null)
            {
                return false;
            }

            try
            {
                EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG capability = GetDeviceCapabilities(deviceUri);
                if (EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.MARK_EDITING == (capability & EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG.MARK_EDITING))
                {
                    return true;
                }
            }
            catch 
            {
            }

            return false;
        }

        /// <summary>
        /// Sets in/out marks for the specified asset
        /// </summary>
        /// <param name="assetURI">The asset whose marks should be reset</param>
        public void SetMarks(URI assetURI, TemporalSegment segment)
        {
            if (!m_initialized)
                DelayedInit();

            if (m_AssetManagerSvc != null)
            {
                try
                {
                    // first, is trim supported on this device -- this needs to be exposed by the device
                    if (!this.CanSetMarks(assetURI)) // sets the marks to the area ... if first set to zero, the end is at the end of the asset
                        throw new Exception("Unable to trim this asset");
                    // edit the marks
                    m_AssetManagerSvc.SetMarks(assetURI, segment);

                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.SetMarks() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Get shared locations between workgroups
        /// </summary>
        /// <param name="domainUri">URI of the domain</param>
        /// <returns>Returns shared locations between workgroups</returns>
        public URI[] GetSharedLocations(URI domainUri)
        {
            if (!m_initialized)
                DelayedInit();

            URI[] sharedLocations = null;
            if (m_AssetManagerSvc != null)
            {
                try
                {
                    sharedLocations = m_AssetManagerSvc.GetSharedLocations(domainUri);
                }
                catch (Exception ex)
                {
                    LogEvent(this, EventType.Debug, EventSeverity.Warning, "Error invoking AssetManagerService.GetSharedLocations() - " + ex.Message);
                    throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
                }
            }
            return sharedLocations;
        }
    }
}
