/*
 * Hosts a SearchView as a COM-visible plug-in control, filling it on a background thread and
 * running each query on a worker thread of its own. Initialize hooks the view's events and starts
 * InitThread, which reads ASK domains, metadata schemas and settings and pushes them into the view
 * through Invoke, polling a ManualResetEvent between steps so Initialize or Cleanup can stop it.
 * InitiateSearch starts SearchWorker with its own killer event and a fresh Guid. Results, errors
 * and begin/end notices come back through BeginInvoke and are dropped unless their Guid equals
 * m_CurrentSearchWorkerThreadId. Settings writes requested by the view wait until the init thread
 * has finished, and Cleanup removes what Initialize added, so the two are meant to be paired.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection;
using System.Threading;
using System.IO;

using Minerex.MediaFrame.ASK;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CustomMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    /// <summary>
    /// This a MAM user interface plug-in that allows the client to search for assets of the
    /// registered in the system.
    /// </summary>
    [Guid("02B92774-5AF7-418f-BBE2-4C18795754E6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("MAMUIPlugins.SearchControl")]
    public partial class SearchControl : MAMUIControl, ISearchControl
    {
        /// <summary>
        /// Settings key under which the name and scope of the default saved search are stored
        /// together as one DefaultSavedSearch object.
        /// </summary>
        public const string DEFAULT_SAVED_SEARCH_SETTINGS = "SearchView:DefaultSavedSearch";
        /// <summary>
        /// Parent settings key for saved searches; each search lives in a child key built as this
        /// value, a ':' and the search name with any ':' replaced by '_'.
        /// </summary>
        public const string SAVED_SEARCH_SETTINGS = "SearchView:SavedSearch";
        /// <summary>
        /// Settings key holding the favourites filters as an array of
        /// SerializableSearchFilterDescriptor, always read and written with the scope flag false.
        /// </summary>
        public const string SAVED_FILTERS = "SearchView:SavedFilters";

        /// <summary>
        /// Set in the constructor and again in Initialize; read by the init thread, the search
        /// worker and the ASK event handler, so several threads use it.
        /// </summary>
        private MetadataService m_MetadataSvc = null;

        /// <summary>
        /// Thread running InitThread; the settings-store handlers spin while it is alive before
        /// touching settings.
        /// </summary>
        private Thread m_InitializeThread = null;
        /// <summary>
        /// Signalled to make InitThread return at its next check; a new event is created for each
        /// init run.
        /// </summary>
        private ManualResetEvent m_InitializeThreadKiller = null;
        /// <summary>
        /// Latest thread started by InitiateSearch; cleared by CancelSearch and replaced by the
        /// next InitiateSearch, but left set when a search finishes by itself.
        /// </summary>
        private Thread m_SearchWorkerThread = null;
        /// <summary>
        /// Guid of the only search whose callbacks the UI still accepts; set to Guid.Empty on
        /// cancel so callbacks the old worker has already posted are ignored.
        /// </summary>
        private Guid m_CurrentSearchWorkerThreadId = Guid.Empty;
        /// <summary>
        /// Killer of the current worker; each worker gets its own event, so signalling an old one
        /// never stops a newer search.
        /// </summary>
        private ManualResetEvent m_SearchWorkerThreadKiller = null;

        /// <summary>
        /// True only between a successful SubscribeToEvents and the next UnsubscribeFromEvents;
        /// read and written under lock(this).
        /// </summary>
        private bool m_bSubscribedToAskEvents = false;

        /// <summary>
        /// Delegates built once in the constructor and passed to BeginInvoke by SearchWorker, so
        /// worker callbacks run on the control's UI thread.
        /// </summary>
        private InternalLogicalAssetQueryCompletedHandler m_LogicalSearchComplete;
        private InternalPhysicalAssetQueryResultHandler m_PhysicalSearchComplete;
        private InternalBeginSearchHandler m_BeginSearch;
        private InternalEndSearchHandler m_EndSearch;
        private SearchExceptionHandler m_GotSearchException;
        /// <summary>
        /// Criteria of the last search started; CancelSearch reads its QueryProviderType and
        /// EndSearchImpl hands it to the highlighter.
        /// </summary>
        private ExtendedSearchCriteria m_CurrentSearch;

        /// <summary>
        /// Makes sure some saved search is flagged default: user entries are checked first, then
        /// global ones, and only if neither has one is the first user entry marked. When that
        /// fallback runs, userSSCs must hold at least one entry or the index throws.
        /// </summary>
        private void EnsureDefaultEntry(SavedSearchCriteriaDisplayHelper[] userSSCs, SavedSearchCriteriaDisplayHelper[] globalSSCs)
        {
            bool bFoundDefault = false;
            foreach (SavedSearchCriteriaDisplayHelper ssch in userSSCs)
            {
                if (ssch.Default == true)
                {
                    bFoundDefault = true;
                    break;
                }
            }
            if (bFoundDefault == false)
            {
                foreach (SavedSearchCriteriaDisplayHelper ssch in globalSSCs)
                {
                    if (ssch.Default == true)
                    {
                        bFoundDefault = true;
                        break;
                    }
                }
            }
            if (bFoundDefault == false)
            {
                userSSCs[0].Default = true;
            }
        }

        /// <summary>
        /// Builds the child SearchView and caches the metadata service and the worker callback
        /// delegates; no thread starts until Initialize.
        /// </summary>
        public SearchControl()
        {
            // Set the culture for our resources to the core application's
            // culture.  When we install the peer hook the resources for the
            // core application are changed...
            Properties.Resources.Culture = Application.CurrentCulture;

            InitializeComponent();
            m_MetadataSvc = MetadataService.GetInstance();

            m_InitializeThread = null;
            m_InitializeThreadKiller = null;

            m_LogicalSearchComplete = new InternalLogicalAssetQueryCompletedHandler(LogicalSearchComplete);
            m_PhysicalSearchComplete = new InternalPhysicalAssetQueryResultHandler(PhysicalSearchComplete);
            m_GotSearchException = new SearchExceptionHandler(SearchExceptionHandlerImpl);
            m_BeginSearch = new InternalBeginSearchHandler(BeginSearchImpl);
            m_EndSearch = new InternalEndSearchHandler(EndSearchImpl);
        }

        #region ***** Registration *****

        /// <summary>
        /// Runs during COM registration and adds Control, MiscStatus, TypeLib and Version sub-keys
        /// under the class's CLSID key. OpenSubKey returns null for a missing key, so the CLSID key
        /// must already exist when this runs.
        /// </summary>
        [ComRegisterFunction]
        private static void ComRegister(Type t)
        {
            // The "B" format wraps the Guid in braces, the form CLSID keys use.
            string regName = "CLSID\\" + t.GUID.ToString("B");
            using (RegistryKey regRoot = Registry.ClassesRoot.OpenSubKey(regName, true))
            {
                // Create new sub-keys...
                regRoot.CreateSubKey("Control").Close();

                // Add MiscStatus to indicate the control supports in-place activation
                using (RegistryKey regMiscStatus = regRoot.CreateSubKey("MiscStatus"))
                {
                    regMiscStatus.SetValue("", "131457");
                }

                // Add Typelib key.
                using (RegistryKey regTypeLib = regRoot.CreateSubKey("TypeLib"))
                {
                    // Ties the control to its assembly's type library by that library's GUID.
                    Guid guid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    regTypeLib.SetValue("", guid.ToString("B"));
                }

                // Add version key.
                using (RegistryKey regVersion = regRoot.CreateSubKey("Version"))
                {
                    Version ver = t.Assembly.GetName().Version;
                    string strVer = string.Format("{0}.{1}", ver.Major, ver.Minor);
                    if (strVer == "0.0")
                    {
                        strVer = "1.0";
                    }
                    regVersion.SetValue("", strVer);
                }
            }
        }

        [ComUnregisterFunction]
        private static void ComUnregister(Type t)
        {
            // Removes the whole CLSID key tree, including the sub-keys ComRegister created.
            string regName = "CLSID\\" + t.GUID.ToString("B");
            Registry.ClassesRoot.DeleteSubKeyTree(regName);
        }

        #endregion

        #region IMAMUIControl Members
        /// <summary>
        /// Runs when custom metadata has been edited: re-fetches the searchable logical schema of
        /// every ASK domain and hands each to the view for updating; with no domains it does
        /// nothing. It handles a static event that Initialize hooks and Cleanup unhooks.
        /// </summary>
        private void CustomMetadataEditorDlg_OnCustomMetadataUpdated(object sender, EventArgs args)
        {
            AskService askSvc = AskService.GetInstance();
            DomainDescription[] domains = askSvc.GetDomainDescriptions();
            if (domains.Length == 0)
            {
                return;
            }

            LocalizedLogicalAssetSchema llass;

            foreach (DomainDescription dd in domains)
            {
                llass = m_MetadataSvc.GetLogicalAssetSearchableSchema(dd);
                this.searchView1.UpdateLogicalAssetSearchableSchema(llass);
            }
        }

        /// <summary>
        /// Loads the built-in searches from resource strings CannedSearch_0, CannedSearch_1 and so
        /// on, counting up until the first failure. A missing name makes GetString return null and
        /// the StringReader constructor throw, which ends the loop; a malformed entry ends it the
        /// same way, so later entries are not read. Each result is flagged Canned, which keeps it
        /// out of the settings store.
        /// </summary>
        private List<SavedSearchCriteriaDisplayHelper> GetCannedSearches()
        {
            List<SavedSearchCriteriaDisplayHelper> rval = new List<SavedSearchCriteriaDisplayHelper>();

            int i = 0;
            while (true)
            {
                try
                {
                    string cannedSearch = Properties.Resources.ResourceManager.GetString("CannedSearch_" + i.ToString());
                    XmlSerializer ser = new XmlSerializer(typeof(SerializableSavedSearch));
                    StringReader strRdr = new StringReader(cannedSearch);
                    XmlTextReader xmlRdr = new XmlTextReader(strRdr);
                    // External entities and DTDs are not resolved while reading the resource XML.
                    xmlRdr.XmlResolver = null;
                    object ssSer = ser.Deserialize(xmlRdr);
                    // An entry that deserializes to another type is skipped, but the index still
                    // moves on to the next name.
                    if (ssSer != null && ssSer is SerializableSavedSearch)
                    {
                        SavedSearchCriteriaDisplayHelper ssch = (ssSer as SerializableSavedSearch).UnpackedSavedSearchCriteria;
                        ssch.Canned = true;

                        rval.Add(ssch);
                    }

                    i++;
                }
                catch
                {
                    break;
                }
            }

            return rval;
        }

        /// <summary>
        /// Delegate types matching SearchView methods, so InitThread can pass them to Invoke and
        /// have them run on the UI thread.
        /// </summary>
        private delegate void SetCurrentSearchCallback(bool bGlobal, string name);

        private delegate bool AddSavedSearchCriteriaCallback(
        bool bGlobal, SavedSearchCriteria ssc, bool bDefault, bool bCanned, bool bSelectIt);

		private delegate void SetSavedSearchFiltersCallback(SearchFilterDescriptor[] descriptors);

        private delegate void AddLogicalAssetSearchableSchemaCallback(LocalizedLogicalAssetSchema llass);

        private delegate void AddPhysicalAssetSearchableSchemaCallback(MDI_Identity queryProvider, LocalizedPhysicalAssetSchema lpass);

        /// <summary>
        /// Runs on m_InitializeThread with its killer event as argument. It fills the view in a
        /// fixed order: logical schemas per domain, saved filters, canned searches, user searches,
        /// global searches, the current search, then physical schemas, and finally subscribes to
        /// ASK events. Each UI change goes through Invoke, with the killer tested before it, and
        /// any exception ends the thread silently, skipping the remaining steps and the
        /// subscription.
        /// </summary>
        private void InitThread(object ev)
        {
            ManualResetEvent evKiller = ev as ManualResetEvent;
            try
            {
                AskService askSvc = AskService.GetInstance();
                DomainDescription[] domains = askSvc.GetDomainDescriptions();
                // WaitOne(0) only polls the event; it returns true once Initialize or Cleanup has
                // signalled it.
                if (evKiller.WaitOne(0, false) == true)
                {
                    return;
                }

                // Without domains the thread ends here, so saved searches, physical schemas and
                // the ASK subscription are not set up.
                if (domains.Length == 0)
                {
                    return;
                }

                LocalizedLogicalAssetSchema llass;
                AddLogicalAssetSearchableSchemaCallback addLogicalSchema;

                foreach (DomainDescription dd in domains)
                {
                    llass = m_MetadataSvc.GetLogicalAssetSearchableSchema(dd);
                    addLogicalSchema = new AddLogicalAssetSearchableSchemaCallback(this.searchView1.AddLogicalAssetSearchableSchema);
                    if (evKiller.WaitOne(0, false) == true)
                    {
                        return;
                    }

                    this.searchView1.Invoke(addLogicalSchema, new object[] { llass });
                }

                DefaultSavedSearch defSS = null;
                SavedSearchCriteriaDisplayHelper[] userSavedSearches = null;
                SavedSearchCriteriaDisplayHelper[] globalSavedSearches = null;
                List<SearchFilterDescriptor> descriptors = new List<SearchFilterDescriptor>();

                // Failures while reading settings are swallowed, keeping whatever was read so far;
                // the nulls left behind are replaced with empty values below, so the view still
                // gets its canned searches.
                try
                {
                    if (evKiller.WaitOne(0, false) == true)
                    {
                        return;
                    }

                    SettingsService ss = SettingsService.GetInstance();

                    // The third argument picks the settings scope; entries read with true are
                    // later added with bGlobal true, and those read with false with bGlobal false.
                    List<object> userSSCs = ss.GetChildObjects(SAVED_SEARCH_SETTINGS, typeof(SerializableSavedSearch), true);
                    List<SavedSearchCriteriaDisplayHelper> tmpSSCs = new List<SavedSearchCriteriaDisplayHelper>();
                    foreach (object userSSC in userSSCs)
                    {
                        // Children of any other type are skipped.
                        if (userSSC is SerializableSavedSearch)
                        {
                            tmpSSCs.Add((userSSC as SerializableSavedSearch).UnpackedSavedSearchCriteria);
                        }
                    }

                    userSavedSearches = tmpSSCs.ToArray();

                    if (evKiller.WaitOne(0, false) == true)
                    {
                        return;
                    }

                    List<object> globalSSCs = ss.GetChildObjects(SAVED_SEARCH_SETTINGS, typeof(SerializableSavedSearch), false);
                    List<SavedSearchCriteriaDisplayHelper> tmpGlobalSSCs = new List<SavedSearchCriteriaDisplayHelper>();
                    foreach (object globalSSC in globalSSCs)
                    {
                        if (globalSSC is SerializableSavedSearch)
                        {
                            tmpGlobalSSCs.Add((globalSSC as SerializableSavedSearch).UnpackedSavedSearchCriteria);
                        }
                    }

                    globalSavedSearches = tmpGlobalSSCs.ToArray();

                    if (evKiller.WaitOne(0, false) == true)
                    {
                        return;
                    }

                    // The default is always read with the scope flag false, the same way
                    // searchView1_OnStoreDefaultSearch writes it; its Global field records the
                    // scope of the search it names.
                    defSS = (DefaultSavedSearch)SettingsService.GetInstance().Deserialize(DEFAULT_SAVED_SEARCH_SETTINGS,
                        typeof(DefaultSavedSearch), false);

                    if (evKiller.WaitOne(0, false) == true)
                    {
                        return;
                    }

					SerializableSearchFilterDescriptor[] savedSearchFilters =
						(SerializableSearchFilterDescriptor[])SettingsService.GetInstance().Deserialize(SAVED_FILTERS,
							typeof(SerializableSearchFilterDescriptor[]), false);

					// With no saved filters the view receives an empty array rather than null.
					if (savedSearchFilters != null)
					{
						foreach (SerializableSearchFilterDescriptor desc in savedSearchFilters)
						{
							descriptors.Add(desc.UnpackedSearchFilters);
						}
					}
                }
                catch (Exception)
                {
                }

                if (evKiller.WaitOne(0, false) == true)
                {
                    return;
                }

                // A missing default is replaced by a new DefaultSavedSearch, whose Name and Global
                // come from its parameterless constructor.
                DefaultSavedSearch defaultSS = (defSS == null) ? new DefaultSavedSearch() : defSS;

                SavedSearchCriteriaDisplayHelper[] localUserSavedSearches =
                    (userSavedSearches == null) ? new SavedSearchCriteriaDisplayHelper [0] : userSavedSearches;
                SavedSearchCriteriaDisplayHelper[] localGlobalSavedSearches =
                    (globalSavedSearches == null) ? new SavedSearchCriteriaDisplayHelper [0] : globalSavedSearches;

                SetSavedSearchFiltersCallback setSavedFilters = new SetSavedSearchFiltersCallback(this.searchView1.SetSavedSearchFilters);
                if (evKiller.WaitOne(0, false) == true)
                {
                    return;
                }

                this.searchView1.Invoke(setSavedFilters, new object[] { descriptors.ToArray() });

                // Insert the canned searches
                AddSavedSearchCriteriaCallback addSavedSearch = new AddSavedSearchCriteriaCallback(this.searchView1.AddSavedSearchCriteriaOnInit);
				// Only the first match across all three lists is marked default, so later entries
				// with the same name stay unmarked even when their scope matches.
				bool bDefaultFound = false;
                List<SavedSearchCriteriaDisplayHelper> cannedSearches = GetCannedSearches();
                foreach (SavedSearchCriteria ssc in cannedSearches)
                {
                    bool bIsDefault = false;
                    // Canned searches match only a default whose Global is false. Example: a
                    // default of Global=false and Name "Recent" marks the canned "Recent"; the
                    // default and selection arguments get the same value, so that entry is also
                    // selected.
                    if (bDefaultFound == false && ssc.SavedSearchName == defaultSS.Name && !defaultSS.Global)
                    {
                        bIsDefault = true;
                        bDefaultFound = true;
                    }
                    if (evKiller.WaitOne(0, false) == true)
                    {
                        return;
                    }

                    // Arguments follow AddSavedSearchCriteriaCallback: bGlobal, criteria,
                    // bDefault, bCanned, bSelectIt.
                    this.searchView1.Invoke(addSavedSearch, new object[] { false, ssc, bIsDefault, true, bIsDefault });
                }

                // User and global entries whose name equals a canned search's are skipped, so a
                // stored search never appears beside a built-in one of the same name.
                foreach (SavedSearchCriteria ssc in localUserSavedSearches)
                {
                    bool bFilterOut = false;
                    foreach (SavedSearchCriteria sscCanned in cannedSearches)
                    {
                        if (sscCanned.SavedSearchName == ssc.SavedSearchName)
                        {
                            bFilterOut = true;
                            break;
                        }
                    }

                    if (!bFilterOut)
                    {
                        bool bIsDefault = false;
                        // Entries from this list match only a default whose Global is true.
                        if (bDefaultFound == false && ssc.SavedSearchName == defaultSS.Name && defaultSS.Global)
                        {
                            bIsDefault = true;
                            bDefaultFound = true;
                        }

                        if (evKiller.WaitOne(0, false) == true)
                        {
                            return;
                        }

                        this.searchView1.Invoke(addSavedSearch, new object[] { true, ssc, bIsDefault, false, bIsDefault });
                    }
                }

                foreach (SavedSearchCriteria ssc in localGlobalSavedSearches)
                {
                    bool bFilterOut = false;
                    foreach (SavedSearchCriteria sscCanned in cannedSearches)
                    {
                        if (sscCanned.SavedSearchName == ssc.SavedSearchName)
                        {
                            bFilterOut = true;
                            break;
                        }
                    }

                    if (!bFilterOut)
                    {
                        bool bIsDefault = false;
                        // Entries from this list match only a default whose Global is false, the
                        // same scope as canned searches, which have already had the first chance
                        // to match.
                        if (bDefaultFound == false && ssc.SavedSearchName == defaultSS.Name && defaultSS.Global == false)
                        {
                            bIsDefault = true;
                            bDefaultFound = true;
                        }

                        if (evKiller.WaitOne(0, false) == true)
                        {
                            return;
                        }

                        this.searchView1.Invoke(addSavedSearch, new object[] { false, ssc, bIsDefault, false, bIsDefault });
                    }
                }

                SetCurrentSearchCallback setCurrentSearch = new SetCurrentSearchCallback(this.searchView1.SetCurrentSearch);
                if (evKiller.WaitOne(0, false) == true)
                {
                    return;
                }

                // Selects the default by scope and name even when no entry matched it above;
                // AnimationEnabled, left false by InitializeComponent, is turned on only after the
                // saved lists are in place.
                this.searchView1.Invoke(setCurrentSearch, new object[] { defaultSS.Global, defaultSS.Name });
                this.searchView1.AnimationEnabled = true;

                // Each query provider gets at most one physical schema, the first whose DeviceType
                // equals its URI's RegisteredType; providers with no match are left out.
                Identity[] providers = m_MetadataSvc.GetPhysicalAssetQueryProviders();
                LocalizedPhysicalAssetSchema[] lpass = m_MetadataSvc.GetPhysicalAssetSearchableSchemas();
                foreach (Identity pqp in providers)
                {
                    foreach (LocalizedPhysicalAssetSchema schema in lpass)
                    {
                        if (schema.DeviceType == pqp.Uri.RegisteredType)
                        {
                            AddPhysicalAssetSearchableSchemaCallback addPhysicalSchema = new AddPhysicalAssetSearchableSchemaCallback(this.searchView1.AddPhysicalAssetSearchableSchema);
                            if (evKiller.WaitOne(0, false) == true)
                            {
                                return;
                            }

                            this.searchView1.Invoke(addPhysicalSchema, new object[] { pqp, schema });
                            break;
                        }
                    }
                }

                if (evKiller.WaitOne(0, false) == true)
                {
                    return;
                }

                // Reached only when every step above succeeded, so ASK events arrive only after
                // the view holds its initial providers.
                SubscribeToEvents();
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Hooks the view's events, restarts InitThread and hooks the settings-store and
        /// custom-metadata handlers. Handlers are added with += on each call, so a second
        /// Initialize without Cleanup in between makes every handler run twice.
        /// </summary>
        public override void Initialize()
        {
            this.searchView1.Clear();
            this.searchView1.InitiateSearch += new SearchView.InitiateSearchHandler(this.InitiateSearch);
            this.searchView1.CancelSearch += new SearchView.CancelSearchHandler(this.CancelSearch);
            this.searchView1.NewDefaultSavedSearch += new SearchView.NewDefaultSavedSearchHandler(this.NewDefaultSavedSearch);
            this.searchView1.SavedSearchAdded += new SearchView.SavedSearchAddedHandler(this.SavedSearchAdded);
            this.searchView1.SavedSearchDeleted += new SearchView.SavedSearchDeletedHandler(this.SavedSearchDeleted);
            m_MetadataSvc = MetadataService.GetInstance();

            // An earlier init run is signalled and given up to 30 ms to exit; it is dropped even
            // if still running, and it stops at its next check because it holds its own event.
            if (m_InitializeThread != null)
            {
                if (m_InitializeThread.IsAlive)
                {
                    m_InitializeThreadKiller.Set();
                    m_InitializeThread.Join(30);
                }
                m_InitializeThread = null;
            }

            // A fresh event is needed because the previous one stays set.
            this.m_InitializeThreadKiller = new ManualResetEvent(false);
            this.m_InitializeThread = new Thread(this.InitThread);
            // A background thread does not keep the process alive when the application exits.
            this.m_InitializeThread.IsBackground = true;
            this.m_InitializeThread.Start(this.m_InitializeThreadKiller);

            CustomMetadataEditorDlg.OnCustomMetadataUpdated += new CustomMetadataEditorDlg.CustomMetadataUpdated(CustomMetadataEditorDlg_OnCustomMetadataUpdated);
            this.searchView1.OnRemoveSavedSearch += new SearchView.StoreOrRemoveSavedSearchToSettingsHandler(this.searchView1_OnRemoveSavedSearch);
            this.searchView1.OnStoreDefaultSearch += new SearchView.StoreSettingsHandler(this.searchView1_OnStoreDefaultSearch);
            this.searchView1.OnStoreFavoritesFilter += new SearchView.StoreSettingsHandler(this.searchView1_OnStoreFavoritesFilter);
            this.searchView1.OnStoreSavedSearch += new SearchView.StoreOrRemoveSavedSearchToSettingsHandler(this.searchView1_OnStoreSavedSearch);
        }

        /// <summary>
        /// Hooks the subscription service's ASK event, whose handler may then run off the UI
        /// thread; without a service instance nothing is hooked and the flag stays false.
        /// </summary>
        private void SubscribeToEvents()
        {
            lock (this)
            {
                SubscriptionService subSvc = SubscriptionService.GetInstance();
                if (subSvc != null)
                {
                    subSvc.AskEvent += new AskEventDelegate(SearchControl_AskEvent);
                    m_bSubscribedToAskEvents = true;
                }
            }
        }

        /// <summary>
        /// Removes the ASK handler only if SubscribeToEvents succeeded; a new delegate for the same
        /// method and target compares equal, so -= removes the one added earlier.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            lock (this)
            {
                if (m_bSubscribedToAskEvents == true)
                {
                    SubscriptionService subSvc = SubscriptionService.GetInstance();
                    if (subSvc != null)
                    {
                        if (m_bSubscribedToAskEvents == true)
                        {
                            subSvc.AskEvent -= new AskEventDelegate(SearchControl_AskEvent);
                            m_bSubscribedToAskEvents = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops the init thread as Initialize does, drops the ASK subscription and removes every
        /// handler Initialize added. Removing a handler that was never added has no effect, so
        /// Cleanup may also run without a prior Initialize.
        /// </summary>
        public override void Cleanup()
        {
            if (m_InitializeThread != null)
            {
                if (m_InitializeThread.IsAlive)
                {
                    m_InitializeThreadKiller.Set();
                    m_InitializeThread.Join(30);
                }
                m_InitializeThread = null;
            }

            this.UnsubscribeFromEvents();

            this.searchView1.OnRemoveSavedSearch -= new SearchView.StoreOrRemoveSavedSearchToSettingsHandler(this.searchView1_OnRemoveSavedSearch);
            this.searchView1.OnStoreDefaultSearch -= new SearchView.StoreSettingsHandler(this.searchView1_OnStoreDefaultSearch);
            this.searchView1.OnStoreFavoritesFilter -= new SearchView.StoreSettingsHandler(this.searchView1_OnStoreFavoritesFilter);
            this.searchView1.OnStoreSavedSearch -= new SearchView.StoreOrRemoveSavedSearchToSettingsHandler(this.searchView1_OnStoreSavedSearch);
            this.searchView1.InitiateSearch -= new SearchView.InitiateSearchHandler(this.InitiateSearch);
            this.searchView1.CancelSearch -= new SearchView.CancelSearchHandler(this.CancelSearch);
            this.searchView1.NewDefaultSavedSearch -= new SearchView.NewDefaultSavedSearchHandler(this.NewDefaultSavedSearch);
            this.searchView1.SavedSearchAdded -= new SearchView.SavedSearchAddedHandler(this.SavedSearchAdded);
            this.searchView1.SavedSearchDeleted -= new SearchView.SavedSearchDeletedHandler(this.SavedSearchDeleted);

            CustomMetadataEditorDlg.OnCustomMetadataUpdated -= new CustomMetadataEditorDlg.CustomMetadataUpdated(CustomMetadataEditorDlg_OnCustomMetadataUpdated);
        }

        /// <summary>
        /// Writes one saved search under its own child key, in the scope given by bGlobal.
        /// </summary>
        private void searchView1_OnStoreSavedSearch(SavedSearchCriteriaDisplayHelper ssch, bool bGlobal)
        {
            // Waits for initialization to finish, so a store cannot interleave with loading the
            // same settings. Messages are pumped meanwhile, as the init thread Invokes onto this
            // thread; a Cleanup run from that pump ends the wait.
            while (m_InitializeThread != null && m_InitializeThread.IsAlive)
            {
                Application.DoEvents();
            }
            // Canned searches come from resources and are never written to settings.
            if (ssch.Canned)
            {
                return;
            }

            SettingsService settingsService = SettingsService.GetInstance();
            using (SerializableSavedSearch serializableSavedSearch = new SerializableSavedSearch())
            {
                serializableSavedSearch.UnpackedSavedSearchCriteria = ssch;
                // Example: "Clips:All" is stored at SearchView:SavedSearch:Clips_All; names
                // differing only by ':' versus '_' therefore share one key.
                string sscName = ssch.SavedSearchName.Replace(':', '_');
                settingsService.Serialize(SAVED_SEARCH_SETTINGS + ":" + sscName, serializableSavedSearch, bGlobal);
            }
        }

        /// <summary>
        /// Deletes the key searchView1_OnStoreSavedSearch would have written for this name and
        /// scope, using the same ':' to '_' mapping; canned status is not checked here.
        /// </summary>
        private void searchView1_OnRemoveSavedSearch(SavedSearchCriteriaDisplayHelper ssch, bool bGlobal)
        {
            while (m_InitializeThread != null && m_InitializeThread.IsAlive)
            {
                Application.DoEvents();
            }
            SettingsService settingsService = SettingsService.GetInstance();

            string sscName = ssch.SavedSearchName.Replace(':', '_');
            settingsService.Remove(SAVED_SEARCH_SETTINGS + ":" + sscName, bGlobal);
        }

        /// <summary>
        /// Replaces the whole stored filter list with the view's current filters, always in the
        /// non-global scope that InitThread reads from.
        /// </summary>
        private void searchView1_OnStoreFavoritesFilter()
        {
            while (m_InitializeThread != null && m_InitializeThread.IsAlive)
            {
                Application.DoEvents();
            }

            SearchFilterDescriptor[] descriptors = this.searchView1.GetSavedSearchFilters();
            List<SerializableSearchFilterDescriptor> savedFilter = new List<SerializableSearchFilterDescriptor>();
			SerializableSearchFilterDescriptor serializableFilter;
			foreach (SearchFilterDescriptor descriptor in descriptors)
			{
				serializableFilter = new SerializableSearchFilterDescriptor();
				serializableFilter.UnpackedSearchFilters = descriptor;

				savedFilter.Add(serializableFilter);
			}

			SettingsService.GetInstance().Serialize(SAVED_FILTERS, savedFilter, false);
        }

        /// <summary>
        /// Records which saved search is the default, by scope and name; when the view has none,
        /// the stored default is left unchanged.
        /// </summary>
        private void searchView1_OnStoreDefaultSearch()
        {
            while (m_InitializeThread != null && m_InitializeThread.IsAlive)
            {
                Application.DoEvents();
            }
            SettingsService ss = SettingsService.GetInstance();

            bool bGlobal = false;
            SavedSearchCriteria criteria = this.searchView1.GetDefaultSavedSearchCriteria(out bGlobal);
            if (criteria != null)
            {
                DefaultSavedSearch defSS = new DefaultSavedSearch(bGlobal, criteria.SavedSearchName);
                ss.Serialize(DEFAULT_SAVED_SEARCH_SETTINGS, defSS, false);
            }
        }

        /// <summary>
        /// Serializes UpdatePhysicalAssetProviders when ASK events arrive on several threads at
        /// once; TempInvoker lets it read the view's providers through Control.Invoke.
        /// </summary>
        private object m_updatePhysicalAssetProvidersLock = new Object();
        private delegate MDI_Identity[] TempInvoker();

        /// <summary>
        /// Adds schemas for query providers the view does not show yet, comparing providers by Name
        /// only. Example: the service reports A, B and C and the view holds A, so B and C each get
        /// the first schema whose DeviceType equals their RegisteredType.
        /// </summary>
        private void UpdatePhysicalAssetProviders()
        {
            lock (m_updatePhysicalAssetProvidersLock)
            {
                Identity[] _providers = m_MetadataSvc.GetPhysicalAssetQueryProviders();

                LocalizedPhysicalAssetSchema[] lpass = m_MetadataSvc.GetPhysicalAssetSearchableSchemas(true);

                TempInvoker invoker = new TempInvoker(() =>
                {
                    return this.searchView1.GetCurrentPhysicalAssetProviders();
                });

                // Invoke blocks this thread until the UI thread has run the lambda and returned
                // the view's providers.
                MDI_Identity[] providers = (MDI_Identity[])this.Invoke(invoker);

                List<Identity> missing = new List<Identity>();

                foreach (MDI_Identity provider in _providers)
                {
                    bool found = false;

                    foreach (MDI_Identity currentProvider in providers)
                    {
                        if (provider.Name == currentProvider.Name)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        missing.Add(provider);
                    }
                }

                foreach (Identity provider in missing)
                {
                    foreach (LocalizedPhysicalAssetSchema schema in lpass)
                    {
                        if (schema.DeviceType == provider.Uri.RegisteredType)
                        {
                            AddPhysicalAssetSearchableSchemaCallback addPhysicalSchema =
                                new AddPhysicalAssetSearchableSchemaCallback(
                                    this.searchView1.AddPhysicalAssetSearchableSchema);
                            this.searchView1.Invoke(addPhysicalSchema, new object[] { provider, schema });
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on OBTAINED_QUERY_PROVIDERS; any exception is swallowed so it does not
        /// propagate into the subscription service.
        /// </summary>
        private void SearchControl_AskEvent(AskEvent e)
        {
            try
            {
                AskEventType eventType = e.Event;
                if (eventType == AskEventType.OBTAINED_QUERY_PROVIDERS)
                {
                    this.UpdatePhysicalAssetProviders();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Receives the view's deletion notice and takes no action; the settings key is removed by
        /// searchView1_OnRemoveSavedSearch.
        /// </summary>
        private void SavedSearchDeleted(string savedSearchName, bool bGlobal)
        {
        }

        /// <summary>
        /// Receives the view's addition notice and takes no action.
        /// </summary>
        private void SavedSearchAdded(SavedSearchCriteria ssc, bool bGlobal)
        {
        }

        /// <summary>
        /// Receives the view's new-default notice and takes no action; storing happens in
        /// searchView1_OnStoreDefaultSearch.
        /// </summary>
        private void NewDefaultSavedSearch(string savedSearchName, bool bGlobal)
        {
        }

        /// <summary>
        /// Function to perform the query of resources.
        /// </summary>
        /// <param name="obj">Search Criteria</param>
        private void SearchWorker(object obj)
        {
            // Unpacks the array InitiateSearch builds as killer event, criteria and Guid, in that
            // order. Device queries are paged through a token, posting each page as it arrives;
            // other queries return every logical asset at once. Each callback carries the Guid, so
            // the UI drops it if another search or a cancel came in meanwhile.
            object [] arrayOfArgs = obj as object [];
            ManualResetEvent evKiller = arrayOfArgs[0] as ManualResetEvent;
            ExtendedSearchCriteria searchCriteria = arrayOfArgs[1] as ExtendedSearchCriteria;
            Guid threadId = (Guid)arrayOfArgs[2];

            if (evKiller.WaitOne(0, false) == true)
            {
                return;
            }

            // BeginInvoke queues the call on the UI thread without waiting, so the worker keeps
            // querying while the UI handles it.
            this.BeginInvoke(this.m_BeginSearch, threadId,
                (searchCriteria.QueryProviderType == QueryProviderType.Device));


            try
            {
                if (searchCriteria.QueryProviderType == QueryProviderType.Device)
                {
                    Token queryToken = m_MetadataSvc.InitQueryPhysicalAssets(searchCriteria);
                    // A null token means no physical query ran; EndSearch is still posted below.
                    if (queryToken != null)
                    {
                        bool bMore = true;
                        // bFirst is true for the first page only and is passed as the callback's
                        // third argument; pages P1, P2 and P3 arrive with true, false and false.
                        bool bFirst = true; ;
                        while (bMore == true)
                        {
                            AssetInfo[] searchResults = m_MetadataSvc.QueryPhysicalAssetsNext(queryToken, out bMore);
                            // After a stop request the page is discarded and no EndSearch is
                            // posted; CancelSearch or the next InitiateSearch sets the UI state
                            // instead.
                            if (evKiller.WaitOne(0, false) == true) return;

                            this.BeginInvoke(this.m_PhysicalSearchComplete, threadId, searchResults, bFirst);
                            bFirst = false;
                        }
                    }
                }
                else
                {
                    LogicalAsset[] logicalAssets = m_MetadataSvc.QueryLogicalAssets(searchCriteria);
                    if (evKiller.WaitOne(0, false) == true) return;

                    this.BeginInvoke(this.m_LogicalSearchComplete, threadId, logicalAssets);
                }
            }
            catch (ThreadAbortException)
            {
                // ThreadAbortException is passed on instead of being shown as a search error.
                throw;
            }
            catch (Exception ex)
            {
                // A failed search is reported unless it was stopped, and EndSearch is still posted
                // after it.
                if (evKiller.WaitOne(0, false) == true) return;
                this.BeginInvoke(this.m_GotSearchException, threadId, ex);
            }

            if (evKiller.WaitOne(0, false) == true)
            {
                return;
            }
            this.BeginInvoke(this.m_EndSearch, threadId, (searchCriteria.QueryProviderType == QueryProviderType.Device));
        }

        /// <summary>
        /// This function initiates the search request for assets.
        /// </summary>
        /// <param name="searchCriteria">Defines the search criteria that the search will use.</param>
        public void InitiateSearch(ExtendedSearchCriteria searchCriteria)
        {
            // Starts a new search in place of any running one. The old worker is signalled but not
            // joined, and clearing the Guid first makes its already-posted callbacks be ignored.
            // Example: search G1 is running when G2 starts; G1's queued result carries G1, which
            // no longer equals m_CurrentSearchWorkerThreadId, so it is dropped.
            this.searchView1.SetQueryProgressUIState(true);
            if (m_SearchWorkerThread != null)
            {
                if (m_SearchWorkerThread.IsAlive)
                {
                    m_CurrentSearchWorkerThreadId = Guid.Empty;
                    m_SearchWorkerThreadKiller.Set();
                }

                m_SearchWorkerThread = null;
            }

            // Each search gets its own event and Guid, so stopping the old one cannot affect this
            // one.
            m_SearchWorkerThreadKiller = new ManualResetEvent(false);
            m_SearchWorkerThread = new Thread(this.SearchWorker);
            m_SearchWorkerThread.IsBackground = true;
            this.m_CurrentSearch = searchCriteria;

            m_CurrentSearchWorkerThreadId = Guid.NewGuid();
            object[] workerThreadArgs = new object[] { m_SearchWorkerThreadKiller, searchCriteria, m_CurrentSearchWorkerThreadId };

            m_SearchWorkerThread.Start(workerThreadArgs);
        }

        /// <summary>
        /// This event is triggered by the cancel search request, either from within
        /// the media frame or externally from a client.
        /// </summary>
        public void CancelSearch()
        {
            // Acts only while a search thread is recorded, and raises EndSearch directly, since
            // the worker's own EndSearch is either already delivered or dropped once the Guid is
            // cleared. SetSearchCriteria(null) runs after EndSearchImpl, undoing the highlighting
            // it just set. The field stays set after a search completes, so cancelling then still
            // raises EndSearch again.
            if (m_SearchWorkerThread != null)
            {
                if (m_SearchWorkerThread.IsAlive)
                {
                    m_CurrentSearchWorkerThreadId = Guid.Empty;
                    m_SearchWorkerThreadKiller.Set();
                }
                m_SearchWorkerThread = null;
                // m_CurrentSearch is not null here, because InitiateSearch sets it whenever it
                // records a thread.
                this.EndSearchImpl(m_CurrentSearch.QueryProviderType == QueryProviderType.Device);
                HilightingTextRenderer.SetSearchCriteria(null);
                this.searchView1.SetQueryProgressUIState(false);
            }
        }

        /// <summary>
        /// Worker-driven events are raised on the UI thread through BeginInvoke; CancelSearch
        /// raises EndSearch on whatever thread called it.
        /// </summary>
        public event LogicalAssetQueryCompletedHandler LogicalAssetQueryCompleted;
        public event PhysicalAssetQueryResultHandler PhysicalAssetQueryResult;

        public event BeginSearchHandler BeginSearch;
        public event EndSearchHandler EndSearch;

        /// <summary>
        /// Forwards BeginSearch only for the current search's Guid.
        /// </summary>
        private void BeginSearchImpl(Guid threadId, bool physical)
        {
            if (threadId != m_CurrentSearchWorkerThreadId)
            {
                return;
            }

            if (this.BeginSearch != null)
            {
                this.BeginSearch(physical);
            }
        }

        /// <summary>
        /// Resets the progress UI, points highlighting at the latest search criteria and raises
        /// EndSearch; CancelSearch calls it unchecked, the worker through the Guid-checked overload
        /// below.
        /// </summary>
        private void EndSearchImpl(bool physical)
        {
            this.searchView1.SetQueryProgressUIState(false);
            HilightingTextRenderer.SetSearchCriteria(m_CurrentSearch);
            if (this.EndSearch != null)
            {
                this.EndSearch(physical);
            }
        }

        private void EndSearchImpl(Guid threadId, bool physical)
        {
            if (threadId != m_CurrentSearchWorkerThreadId)
            {
                return;
            }

            this.EndSearchImpl(physical);
        }

        /// <summary>
        /// Internal delegates carry the worker's Guid as first argument so stale callbacks can be
        /// recognised; the public events do not receive it.
        /// </summary>
        private delegate void InternalBeginSearchHandler(Guid threadId, bool physical);
        private delegate void InternalEndSearchHandler(Guid threadId, bool physical);

        private delegate void InternalLogicalAssetQueryCompletedHandler(Guid threadId, object[] findResults);
        private delegate void InternalPhysicalAssetQueryResultHandler(Guid threadId, object[] findResults, bool bMore);
        private delegate void SearchExceptionHandler(Guid threadId, Exception ex);

        /// <summary>
        /// Event to report that logical asset query has completed.
        /// </summary>
        /// <param name="searchResult">array of logical assets that matches the original query.</param>
        private void LogicalSearchComplete(Guid threadId, object[] searchResult)
        {
            if (threadId != m_CurrentSearchWorkerThreadId)
            {
                return;
            }
            if (this.LogicalAssetQueryCompleted != null)
            {
                this.LogicalAssetQueryCompleted(searchResult);
            }
        }

        /// <summary>
        /// Event that notifies the client when a physical asset query result is available.
        /// If the results from the request are larger than allowed, multiple results will be
        /// sent to the client.
        /// </summary>
        /// <param name="searchResult">array of assets</param>
        /// <param name="more">Flag passed through to the client along with the assets.</param>
        private void PhysicalSearchComplete(Guid threadId, object[] searchResult, bool more)
        {
            // Stale pages from a replaced or cancelled search are dropped here; the flag forwarded
            // to clients is the worker's first-page value.
            if (threadId != m_CurrentSearchWorkerThreadId)
            {
                return;
            }
            if (this.PhysicalAssetQueryResult != null)
            {
                this.PhysicalAssetQueryResult(searchResult, more);
            }
        }

        /// <summary>
        /// Shows the error, with the exception passed to MessageBoxEx, only for the current search,
        /// so errors from a cancelled or replaced search stay silent.
        /// </summary>
        private void SearchExceptionHandlerImpl(Guid threadId, Exception ex)
        {
            if (threadId != m_CurrentSearchWorkerThreadId)
            {
                return;
            }

            MessageBoxEx.Show(this, Properties.Resources.Error_Text_Generic_Search,
                ex, Properties.Resources.Error_Text_Generic_Search_Title,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
    }
}
