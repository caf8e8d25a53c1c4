/*
 * Hosts any number of keyed asset lists in one container and shows one at a time under a caption
 * bar that carries the list's icon, display text with item count, a busy indicator and an up
 * button. Clients create lists by key with AddList, fill them with AddAssets, switch between them
 * through CurrentList, and hear about activation, selection, navigate-up and custom menu clicks
 * through COM-visible events. Initialize fetches the shared services, loads default columns,
 * restores each list's persisted settings and subscribes to asset and metadata events on a
 * background thread; Cleanup undoes the subscriptions and empties the lists. Column choices spread
 * to other lists of the same type, and settings are persisted per list key. Selection
 * notifications are throttled by a one-shot timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetList
{
    using AssetList = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetList;

    /// <summary>
    /// Represents a control containing the list of assets that are associated
    /// with the current MAM session.
    /// </summary>
    [ProgId("MAMUIPlugins.AssetListControl")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BA803B21-D672-4685-8411-D67769313E05")]
    [ComSourceInterfaces(typeof(IAssetListControlEvents))]
    public class AssetListView : MAMUIControl, IAssetListView, IAssetListControl, IMAMUIManagedMenuControl
    {
        #region private types

        /// <summary>
        /// Holds one context menu entry registered by a client: the list types it applies to, its
        /// groups, its numeric id and its text. The Opening handler tests Type against the current
        /// list and places the entry itself in the item's Tag, so the click handler can read back
        /// the id.
        /// </summary>
        private class CustomMenuItem
        {
            private AssetListType m_listTypes = AssetListType.Physical;
            private MenuGroups m_menuGroups = MenuGroups.None;
            private string m_displayText = null;
            private int m_menuItemId = 0;

            /// <summary>
            /// Stores the four values as given; no validation happens here, so null text or a zero
            /// id is accepted.
            /// </summary>
            public CustomMenuItem(AssetListType listTypes, MenuGroups menuGroups, int menuItemId, string displayText)
            {
                m_listTypes = listTypes;
                m_menuGroups = menuGroups;
                m_menuItemId = menuItemId;
                m_displayText = displayText;
            }

            /// <summary>
            /// Compared with a bitwise AND against the current list's type when the menu opens, so
            /// a value whose bits cover both Physical and Logical shows the entry on both kinds of
            /// list.
            /// </summary>
            public AssetListType Type
            {
                get
                {
                    return m_listTypes;
                }
                set
                {
                    m_listTypes = value;
                }
            }

            public MenuGroups MenuGroups
            {
                get
                {
                    return m_menuGroups;
                }
                set
                {
                    m_menuGroups = value;
                }
            }

            public string DisplayText
            {
                get
                {
                    return m_displayText;
                }
                set
                {
                    m_displayText = value;
                }
            }

            public int MenuItemId
            {
                get
                {
                    return m_menuItemId;
                }
                set
                {
                    m_menuItemId = value;
                }
            }
        }

        #endregion

        #region constants

        private const string THUMBNAILVIEW_MENUITEM = "ThumbnailView";
        private const string DETAILSVIEW_MENUITEM = "DetailsView";

        private const string LOGICAL_ASSETS_COLUMNS = "AssetListViewLogicalAssetColumns";
        private const string PHYSICAL_ASSETS_COLUMNS = "AssetListViewPhysicalAssetColumns";

        #endregion

        #region members

        // Registered event handlers
        private event NavigateUpEventHandler m_navigateUpHandlers = null;
        /// <summary>
        /// Each of these delegate fields backs one public event below, whose add and remove
        /// accessors lock on this instance. A null field means nobody is listening, and every raise
        /// site checks for that before invoking.
        /// </summary>
        private event AssetsActivatedEventHandler m_assetsActivatedHandlers = null;
        private event AssetsActivatedAsXMLEventHandler m_assetsActivatedAsXMLHandlers = null;
        private event LogicalAssetsActivatedAsURNStringsEventHandler m_logicalAssetsActivatedHandlers = null;
        private event CustomMenuItemSelectedEventHandler m_customMenuItemSelectedHandlers = null;
        private event AssetsSelectedAsXMLEventHandler m_assetsSelectedAsXMLHandlers = null;

        /// <summary>
        /// Applied to each list created later by AddList and pushed to all existing lists by
        /// SupportsLogicalAssetDetails.
        /// </summary>
        private bool m_bSupportsLogicalAssetDetails = true;

        /// <summary>
        /// Registered lists keyed by ListKey. The placeholder m_defaultList is never stored here,
        /// so loops over this dictionary never touch it.
        /// </summary>
        private Dictionary<string, AssetList> m_lists = null;
        /// <summary>
        /// Null means the placeholder list is showing; otherwise it is one of the values in
        /// m_lists.
        /// </summary>
        private AssetList m_currentList = null;
        /// <summary>
        /// Kept in insertion order, which is also the order the entries appear in the context menu;
        /// re-adding an existing id moves it to the end.
        /// </summary>
        private List<CustomMenuItem> m_customMenuItems = new List<CustomMenuItem>();

        /// <summary>
        /// Filled from DefaultColumns by Initialize and used only as a fallback when a list ends up
        /// with no columns after its settings are restored.
        /// </summary>
        private List<ColumnDescriptor> m_logicalAssetListColumns = null;
        private List<ColumnDescriptor> m_physicalAssetListColumns = null;

        /// <summary>
        /// These three service references are fetched in Initialize; until then they are null.
        /// </summary>
        private AskService m_askService = null;
        private MetadataService m_metadataService = null;
        private EventLoggingService m_eventLoggingService = null;
        
        /// <summary>
        /// Prefix of the settings path for each list, so the list keyed "Search" is stored under
        /// "AssetListView:Search". The same path is used for reading in InitializeAssetList and
        /// writing in newAssetList_OnSettingsChanged.
        /// </summary>
        private static string m_rootSettngText = "AssetListView";
        
        /// <summary>
        /// Guid.Empty means there is no active subscription. UnsubscribeFromNotifications resets a
        /// value to Empty only after Unsubscribe succeeds.
        /// </summary>
        private Guid m_assetEventSubscription = Guid.Empty;
        private Guid m_metadataEventSubscription = Guid.Empty;

        /// <summary>
        /// Lock object that serializes the background subscription thread with Cleanup, so an
        /// unsubscribe waits for a subscribe that is still running.
        /// </summary>
        private object m_subsSynchronization;
        /// <summary>
        /// One-shot 100 ms timer started when the context menu closes; its tick repaints the whole
        /// control.
        /// </summary>
        private System.Windows.Forms.Timer m_DeferredInvalidateTimer = null;
        /// <summary>
        /// One-shot 30 ms timer that is restarted on every selection change, so only the last
        /// change in a quick burst produces an OnAssetsSelectedAsXML call.
        /// </summary>
        private System.Windows.Forms.Timer m_assetsSelectedTimer = null;

        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip assetListContextMenu;
        private AssetListViewCaptionBar assetListViewCaptionBar1;
        private ToolStripLabel m_captionLabel;
        private HourGlassLabel m_hourglassLabel;
        private ToolStripButton m_upButton;
        /// <summary>
        /// Placeholder list created by InitializeComponent with type None. It is visible whenever
        /// no registered list is current.
        /// </summary>
        private AssetList m_defaultList;

        #endregion

        #region event registration

        /// <summary>
        /// Enables a client application to receive notification when the user
        /// presses the 'UP' button for navigation through logical asset hierarchies.
        /// </summary>
        public event NavigateUpEventHandler OnNavigateUp
        {
            // Locking on this serializes subscriptions coming from different threads. The same
            // pattern is used by every event in this region.
            add
            {
                lock (this)
                {
                    this.m_navigateUpHandlers += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.m_navigateUpHandlers -= value;
                }
            }
        }

        /// <summary>
        /// Enables a client application to receive notification when the user
        /// has initiated an "activate" operation on the selected assets in an
        /// asset list.
        /// </summary>
        public event AssetsActivatedEventHandler OnAssetsActivated
        {
            add
            {
                lock (this)
                {
                    this.m_assetsActivatedHandlers += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.m_assetsActivatedHandlers -= value;
                }

            }
        }

        /// <summary>
        /// Raised on activation with the current list's Name and its selection as XML strings, but
        /// only when that selection is not empty.
        /// </summary>
        public event AssetsActivatedAsXMLEventHandler OnAssetsActivatedAsXML
        {
            add
            {
                lock (this)
                {
                    this.m_assetsActivatedAsXMLHandlers += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.m_assetsActivatedAsXMLHandlers -= value;
                }
            }
        }

        /// <summary>
        /// Raised on activation only when the list that raised it is a Logical list, with the URN
        /// strings of its selection.
        /// </summary>
        public event LogicalAssetsActivatedAsURNStringsEventHandler OnLogicalAssetsActivatedAsURNStrings
        {
            add
            {
                lock (this)
                {
                    this.m_logicalAssetsActivatedHandlers += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.m_logicalAssetsActivatedHandlers -= value;
                }
            }
        }

        /// <summary>
        /// Raised when a registered custom context menu entry is clicked, with the list key, the
        /// entry's id and the selection as XML.
        /// </summary>
        public event CustomMenuItemSelectedEventHandler OnCustomMenuItemSelected
        {
            add
            {
                lock (this)
                {
                    this.m_customMenuItemSelectedHandlers += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.m_customMenuItemSelectedHandlers -= value;
                }
            }
        }

        /// <summary>
        /// Raised from the throttle timer rather than directly on each selection change.
        /// </summary>
        public event AssetsSelectedAsXMLEventHandler OnAssetsSelectedAsXML
        {
            add
            {
                lock (this)
                {
                    this.m_assetsSelectedAsXMLHandlers += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.m_assetsSelectedAsXMLHandlers -= value;
                }
            }
        }
        #endregion

        #region constructors

        public AssetListView()
        {
            // Sets the culture before InitializeComponent reads the localized resource strings, so
            // captions and tooltips follow the application culture.
            Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;

            m_lists = new Dictionary<string, AssetList>();
            m_currentList = null;

            m_assetEventSubscription = Guid.Empty;
            m_metadataEventSubscription = Guid.Empty;

            // Creates the child controls; every line below relies on the objects it builds.
            InitializeComponent();

            m_captionLabel.Text = Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.AssetList;
            m_upButton.Text = Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.UpFolder;

            this.m_hourglassLabel.Visible = false;

            // The shared resource manager may not be available yet at construction time, hence the
            // null check; Initialize assigns the same images again without a check.
            MAMUISharedResourceManager resourceManager = MAMUISharedResourceManager.GetInstance();
            if (resourceManager != null)
            {
                this.assetListViewCaptionBar1.ImageList = resourceManager.SharedToolbarItemImageList.ImageList;
                this.m_upButton.ImageIndex = resourceManager.SharedToolbarItemImageList.GetImageIndex(
                    MAMUISharedResourceManager.SharedToolbarItem.GoToParentFolder);
            }

            // Gives the placeholder the key "DefaultList", which the CurrentList setter recognizes
            // as a request to show the placeholder.
            if (m_defaultList != null)
            {
                m_defaultList.ListType = AssetListType.None;
                m_defaultList.ListKey = "DefaultList";
                m_defaultList.DisplayText = Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.Assets;
            }

            // m_lists is still empty, so the setter takes its default branch: UpdateCaption with
            // no current list clears the caption text set just above, hides the hourglass and
            // shows the placeholder.
            this.CurrentList = m_defaultList.ListKey;

            this.m_upButton.Click += new EventHandler(upButton_Click);
            this.m_upButton.Enabled = true;
            // Stays hidden until a list whose EnableNavigateUp is true becomes current.
            this.m_upButton.Visible = false;

            m_physicalAssetListColumns = new List<ColumnDescriptor>();
            m_logicalAssetListColumns = new List<ColumnDescriptor>();

            // The short interval coalesces rapid selection changes into one notification, as
            // described at m_assetsSelectedTimer.
            m_assetsSelectedTimer = new System.Windows.Forms.Timer();
            m_assetsSelectedTimer.Interval = 30;
            m_assetsSelectedTimer.Tick += new EventHandler(m_assetsSelectedTimer_Tick);

            // Must exist before Initialize starts the subscription thread and before Cleanup,
            // since both lock on it.
            m_subsSynchronization = new object();
            m_DeferredInvalidateTimer = new System.Windows.Forms.Timer();
            m_DeferredInvalidateTimer.Interval = 100;
            m_DeferredInvalidateTimer.Tick += new EventHandler(m_DeferredInvalidateTimer_Tick);
        }

        #endregion

        #region Registration functions

        /// <summary>
        /// Runs when the assembly is registered for COM. It adds Control, MiscStatus, TypeLib and
        /// Version subkeys under the class's CLSID key so hosts can see the type as an ActiveX
        /// control.
        /// </summary>
        [ComRegisterFunction()]
        static void ComRegister(Type t)
        {
            // The "B" format wraps the GUID in braces, which is the form used for CLSID key names.
            string keyPath = @"CLSID\" + t.GUID.ToString("B");
            // Opened writable because the subkeys below are created inside it.
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(keyPath, true);
            try
            {
                // Add the control key
                rk.CreateSubKey("Control").Close();

                // Add the misc status key and set value to 131457
                // See http://support.microsoft.com/kb/244139 for details
                RegistryKey ctrl = rk.CreateSubKey("MiscStatus");
                try
                {
                    // An empty name writes the key's default value.
                    ctrl.SetValue("", "131457");
                }
                finally
                {
                    if (ctrl != null)
                        ctrl.Dispose();
                }

                // Add the typelib subkey and set its value 
                // to the GUID of the library.
                RegistryKey typelibKey = rk.CreateSubKey("TypeLib");
                try
                {
                    Guid libGuid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    typelibKey.SetValue("", libGuid.ToString("B"));
                }
                finally
                {
                    if (typelibKey != null)
                        typelibKey.Dispose();
                }

                // Add the Version subkey and set its value
                RegistryKey version = rk.CreateSubKey("Version");
                try
                {
                    Version v = t.Assembly.GetName().Version;
                    string sVersion = string.Format("{0}.{1}", v.Major, v.Minor);
                    // An assembly version of 0.0.x.x is written as "1.0" rather than "0.0".
                    if (sVersion == "0.0")
                        sVersion = "1.0";
                    version.SetValue("", sVersion);
                }
                finally
                {
                    if (version != null)
                        version.Dispose();
                }
            }
            finally
            {
                if (rk != null)
                    rk.Dispose();
            }
        }

        /// <summary>
        /// Runs on COM unregistration and deletes the whole CLSID subtree, including every subkey
        /// ComRegister added.
        /// </summary>
        [ComUnregisterFunction()]
        static void ComUnregister(Type t)
        {
            string keyPath = @"CLSID\" + t.GUID.ToString("B");
            Registry.ClassesRoot.DeleteSubKeyTree(keyPath);
        }

        #endregion

        #region MAMUIControl virtual overrides

        /// <summary>
        /// MAMUIControl wrapper methods
        /// </summary>
        public override void Initialize()
        {
            // Singleton services used by later calls; AddList and list_ItemsActivate log through
            // m_eventLoggingService.
            m_askService = AskService.GetInstance();
            m_metadataService = MetadataService.GetInstance();
            m_eventLoggingService = EventLoggingService.GetInstance();

            MAMUISharedResourceManager resourceManager = MAMUISharedResourceManager.GetInstance();
            this.assetListViewCaptionBar1.ImageList = resourceManager.SharedToolbarItemImageList.ImageList;
            this.m_upButton.ImageIndex = resourceManager.SharedToolbarItemImageList.GetImageIndex(
                MAMUISharedResourceManager.SharedToolbarItem.GoToParentFolder);

            // Starts each session with the placeholder showing and no list current.
            this.CurrentList = m_defaultList.ListKey;
            // The default column lists must be loaded before the loop below, because
            // InitializeAssetList falls back on them when a list has no restored columns.
            LoadPhysicalAssetListColumns();
            LoadLogicalAssetListColumns();

            // Every list already registered is restored again. Lists added before this call were
            // restored by AddList while the default column lists were still empty.
            foreach (KeyValuePair<string, AssetList> pair in m_lists)
            {
                InitializeAssetList(pair.Value);
            }

            // Subscribing happens off the UI thread, so Initialize returns without waiting on the
            // subscription service; m_subsSynchronization orders it against a later Cleanup.
            Thread thread = new Thread(SubscribeToNotifications);
            thread.Start();
        }

        /// <summary>
        /// MAMUIControl wrapper methods
        /// </summary>
        public override void Cleanup()
        {
            // Takes the same lock as the subscription thread, so it waits for a subscribe still in
            // progress before removing the subscriptions.
            UnsubscribeFromNotifications();
            
            // Force UI update.  
            UpdateCaption(null);
            
            // Hides whichever list was current and shows the placeholder again.
            this.CurrentList = this.m_defaultList.ListKey;

            // Lists stay in m_lists and among the child controls; only their server resources,
            // items and columns are released, so a later Initialize can restore them in place.
            foreach (KeyValuePair<string, AssetList> pair in m_lists)
            {
                // Just need to deallocate server resources.  
                pair.Value.CleanupServerResources();

                // We'll also clear out the item collections as useless memory has 
                // already been deallocated.
                pair.Value.Items.Clear();
                pair.Value.Columns.Clear();
            }
        }

        #endregion
        
        /// <summary>
        /// Subscribe to asset and metadata events
        /// </summary>
        private void SubscribeToNotifications()
        {
            // The whole method runs under the lock so that UnsubscribeFromNotifications cannot
            // observe a half-finished subscription.
            lock (m_subsSynchronization)
            {
                SubscriptionService subsService = SubscriptionService.GetInstance();

                // Subscribe to asset events
                if (subsService != null)
                {
                    try
                    {
                        // The filters cover asset creation, property changes, renames and
                        // deletions.
                        AssetSubscriptionFilter[] assetFilters = new AssetSubscriptionFilter[6];

                        assetFilters[0] = new AssetSubscriptionFilter(Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.Create);
                        assetFilters[1] = new AssetSubscriptionFilter(Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.PropertyChanged);
                        assetFilters[2] = new AssetSubscriptionFilter(Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.Renamed);
                        assetFilters[3] = new AssetSubscriptionFilter(Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.Deleted);
                        assetFilters[4] = new AssetSubscriptionFilter(Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.PropertyChanged);
                        assetFilters[5] = new AssetSubscriptionFilter(Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.Create);

                        // The returned id is kept for UnsubscribeFromNotifications.
                        m_assetEventSubscription = subsService.Subscribe(Minerex.MediaFrame.Subscriptions.EventType.Asset, assetFilters);
                    }

                    catch (Exception e)
                    {
                        // On failure the id stays Guid.Empty and the metadata subscription below
                        // is still attempted.
                        this.ReportError(Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.FailedToRegisterAssetEvents + ": " + e.Message);
                    }

                    // Subscribe to metadata events
                    try
                    {
                        // Subscribes to metadata being added or updated; it fails or succeeds
                        // independently of the asset subscription.
                        MetadataSubscriptionFilter[] metadataFilters = new MetadataSubscriptionFilter[2];
                        metadataFilters[0] = new MetadataSubscriptionFilter(Minerex.MediaFrame.Metadata.MetadataEventType.MetadataAdded);
                        metadataFilters[1] = new MetadataSubscriptionFilter(Minerex.MediaFrame.Metadata.MetadataEventType.MetadataUpdated);

                        m_metadataEventSubscription = subsService.Subscribe(Minerex.MediaFrame.Subscriptions.EventType.Metadata, metadataFilters);
                    }

                    catch (Exception e)
                    {
                        this.ReportError(Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.FailedToRegisterMetadataEvents + ": " + e.Message);
                    }
                }
            }
        }

        private void UnsubscribeFromNotifications()
        {
            lock (m_subsSynchronization)
            {
                SubscriptionService subsService = SubscriptionService.GetInstance();
                if (subsService != null)
                {
                    // Skipped when never subscribed or already unsubscribed, so calling Cleanup
                    // twice does no further work here.
                    if (m_assetEventSubscription != Guid.Empty)
                    {
                        try
                        {
                            subsService.Unsubscribe(m_assetEventSubscription);
                            // Reset only after success; if Unsubscribe throws, the id is kept and
                            // a later call tries again.
                            m_assetEventSubscription = Guid.Empty;
                        }

                        catch (Exception e)
                        {
                            this.ReportError(Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.FailedToUnsubscribeAssetEvents + ": " + e.Message);
                        }
                    }

                    if (m_metadataEventSubscription != Guid.Empty)
                    {
                        try
                        {
                            subsService.Unsubscribe(m_metadataEventSubscription);
                            m_metadataEventSubscription = Guid.Empty;
                        }

                        catch (Exception e)
                        {
                            this.ReportError(Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.FailedToUnsubscribeMetadataEvents + ": " + e.Message);
                        }
                    }
                }
            }
        }

        private void LoadPhysicalAssetListColumns()
        { 
            // Clearing first keeps a repeated Initialize from stacking duplicate default columns.
            m_physicalAssetListColumns.Clear();
            m_physicalAssetListColumns.AddRange(DefaultColumns.DefaultPhysicalAssetColumns);
        }

        private void LoadLogicalAssetListColumns()
        {
            m_logicalAssetListColumns.Clear();
            m_logicalAssetListColumns.AddRange(DefaultColumns.DefaultLogicalAssetColumns);
        }

        /// <summary>
        /// Persists a list's settings whenever the list reports a change, under the same path
        /// InitializeAssetList reads at startup.
        /// </summary>
        private void newAssetList_OnSettingsChanged(object sender, EventArgs e)
        {
            AssetList assetList = sender as AssetList;
            if (assetList == null)
            { 
                return;
            }

            SettingsService settingsService = SettingsService.GetInstance();
            if (settingsService != null)
            { 
                // A null settings object is not written, so the previously stored settings stay in
                // place.
                AssetListSettings settings = assetList.GetSettings();
                
                if (settings != null)
                {
                    string settingPath = (AssetListView.m_rootSettngText + ":" + assetList.ListKey);
                    settingsService.Serialize(settingPath, settings, false);
                }
            }
        }

        //
        // Pump the columns selected via the column chooser to other listviews of the same type
        //
        private void list_OnColumnChooserColumnSelected(string listKey, AssetListType listType, string columnKey, bool bRemoveSelectedColumn)
        {
            // The wait cursor covers the loop below, which may rebuild the columns of several
            // lists.
            this.UseWaitCursor = true;
            // An open context menu is closed and the control repainted before the other lists are
            // changed.
            if (this.assetListContextMenu.Visible)
            {
                this.assetListContextMenu.Hide();
                this.Refresh();
            }
            // Find all the other lists with the same list type.  In this method, we expect each list to have a unique 
            // list key, which ensures we won't send the column to the sending list (different keys means the lists
            // differ enough that its always safe.)
            foreach (KeyValuePair<string, AssetList> pair in m_lists)
            {
                // A column chosen in physical list "A" is appended to physical lists "B" and "C"
                // but not to logical list "D" or to "A" itself. Removal follows the same rule.
                if ((pair.Value.ListKey != listKey) && (pair.Value.ListType == listType))
                {
                    if (bRemoveSelectedColumn)
                        pair.Value.RemoveColumn(columnKey);
                    else
                        pair.Value.AppendColumn(columnKey);
                }
            }
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Indicates whether the UI client is capable of activating logical assets in real
        /// time and acting as a "logical asset browser"
        /// </summary>
        public void SupportsLogicalAssetDetails(bool bSupports)
        {
            // The stored value also reaches lists created later, because AddList passes it to each
            // new list.
            m_bSupportsLogicalAssetDetails = bSupports;
            foreach (KeyValuePair<string, AssetList> pair in m_lists)
            {
                pair.Value.SupportsLogicalAssetDetails = m_bSupportsLogicalAssetDetails;
            }        
        }

        /// <summary>
        /// Creates a new AssetList
        /// </summary>
        public string AddList(string listKey, string displayText, bool bEnableNavigateUp, AssetListType listType)
        {
            // Returns an empty string for a null or empty key, a duplicate key or type None;
            // callers treat an empty result as failure.
            if (string.IsNullOrEmpty(listKey))
            {
                m_eventLoggingService.LogDebugError(this, "Warning in AssetListView.AddList() - Cannot add AssetList with null or empty key.");
                return string.Empty;
            }
            else if (m_lists.ContainsKey(listKey))
            {
                m_eventLoggingService.LogDebugError(this, "Warning in AssetListView.AddList() - Cannot add AssetList with duplicate key.");
                return string.Empty;
            }
            else if (listType == AssetListType.None)
            {
                m_eventLoggingService.LogDebugError(this, "Warning in AssetListView.AddList() - Cannot add AssetList with undefined type.");
                return string.Empty;
            }

            AssetList newAssetList = null;

            try
            {
                // Create and configure new asset list.
                newAssetList = new AssetList(listKey, displayText, listType, bEnableNavigateUp, m_bSupportsLogicalAssetDetails);
                // These handlers are detached again in RemoveList.
                newAssetList.OnItemsChanged += new AssetList.ItemsChanged(AssetList_OnItemsChanged);
                newAssetList.SelectedIndexChanged += new EventHandler(newAssetList_SelectedIndexChanged);
                newAssetList.OnRolledUpSelectedIndexChanged += new EventHandler(newAssetList_RolledUpSelectedIndexChanged);
                newAssetList.OnSettingsChanged += new EventHandler(newAssetList_OnSettingsChanged);
                // Name equals the key; the XML events report a list by its Name.
                newAssetList.Name = listKey;
            }

            catch (Exception e)
            {
                if (m_eventLoggingService != null)
                {
                    m_eventLoggingService.LogDebugError(this, "Failed to create new AssetList in AssetListView.AddList(). " + e.Message);
                }

                return string.Empty;
            }
            
            // Attemet to restore the list settings
            InitializeAssetList(newAssetList);
            
            // Configure control layout.
            newAssetList.ItemActivate += new EventHandler(list_ItemsActivate);
            // New lists start hidden and only appear when made current through CurrentList.
            newAssetList.Visible = false;
            newAssetList.Dock = DockStyle.Fill;
            newAssetList.Location = new Point(0, 23);
            newAssetList.AutoResizeOnColumnDoubleClick = true;
            // All lists share one context menu, whose items are rebuilt for the current list each
            // time it opens.
            newAssetList.ContextMenuStrip = this.assetListContextMenu;
            newAssetList.AllowColumnReorder = true;
            newAssetList.HideSelection = false;
            newAssetList.AllowViewModeMenu = true;
            newAssetList.AllowColumnChooserSubMenu = true;
            newAssetList.AllowAssetActionsMenuItems = true;
            newAssetList.AllowDrag = true;
            newAssetList.HilightMode = MediaFrameListView.HilightingMode.RowOnly;

            // Track in helper data structures.
            m_lists.Add(newAssetList.ListKey, newAssetList);

            // Show in control container.
            this.Controls.Add(newAssetList);
            // Index 0 puts the list at the front of the z-order. WinForms docks front-most
            // controls last, so the Fill list takes the space that remains after the caption bar.
            this.Controls.SetChildIndex(newAssetList, 0);

            // Track changes in the column chooser;
            newAssetList.OnColumnChooserColumnSelected += new ColumnChooserColumnSelectedHandler(list_OnColumnChooserColumnSelected);
            
            // Keeps the base class's error panel in front of the newly added list.
            if (this.Controls.Contains(m_ErrorPanel))
            {
                this.Controls.SetChildIndex(m_ErrorPanel, 0);
            }

            //Enable this AssetList to start accepting updated
            newAssetList.NotifyChanges = true;
                        
            // We return the key as the listID parameter rather than directly returning the
            // AssetList object.  Marshaling life time management of .NET objects to native
            // code is messy; this is why the return parameter is a simple string ID.
            return newAssetList.ListKey;
        }

        /// <summary>
        /// Removes an AssetList
        /// </summary>
        public bool RemoveList(string listKey)
        {
            // Returns false for unknown keys; otherwise returns the result of removing the key
            // from the dictionary.
            bool bSuccess = false;
            if (m_lists.ContainsKey(listKey))
            {
                // If the list being removed is showing, the placeholder is made visible before the
                // list is detached.
                if (CurrentList == listKey)
                {
                    this.m_defaultList.Visible = true;
                    this.m_lists[listKey].Visible = false;
                }

                try
                {
                    // Removing through new delegate instances works because delegates compare
                    // equal when their target and method match.
                    m_lists[listKey].OnItemsChanged -= new AssetList.ItemsChanged(AssetList_OnItemsChanged);
                    m_lists[listKey].SelectedIndexChanged -= new EventHandler(newAssetList_SelectedIndexChanged);
                    m_lists[listKey].OnRolledUpSelectedIndexChanged -= new EventHandler(newAssetList_RolledUpSelectedIndexChanged);
                    m_lists[listKey].OnSettingsChanged -= new EventHandler(newAssetList_OnSettingsChanged);
                    m_lists[listKey].ItemActivate -= new EventHandler(list_ItemsActivate);
                }

                catch
                {
                    // Swallow any exceptions in this region to allow last-minute clean up at app. term.
                }

                AssetList removedList = m_lists[listKey];
                bSuccess = m_lists.Remove(listKey);
                // Removing the current list, or the last one, sends CurrentList to its default
                // branch, which clears m_currentList and shows the placeholder.
                if ((m_lists.Count == 0) || (m_currentList == removedList))
                    this.CurrentList = string.Empty;

                removedList.OnColumnChooserColumnSelected -= new ColumnChooserColumnSelectedHandler(list_OnColumnChooserColumnSelected);
                this.Controls.Remove(removedList);
                // Disposed only after it has been taken out of the control tree.
                removedList.Dispose();
            }
            return bSuccess;
        }

        /// <summary>
        /// Retrieves an AssetList
        /// </summary>
        public AssetList GetList(string listKey)
        {
            // Returns null for a key that is not registered; the placeholder cannot be retrieved
            // here.
            AssetList retList = null;

            if (m_lists.ContainsKey(listKey))
            {
                retList = m_lists[listKey];
            }

            return retList;
        }

        /// <summary>
        /// Empties the list's items and, when it has one, its thumbnail image list. Returns false
        /// for an unknown key.
        /// </summary>
        public bool ClearAssets(string listKey)
        {
            bool bSuccess = false;
            if (m_lists.ContainsKey(listKey))
            {
                // Clear list views
                m_lists[listKey].Items.Clear();

                //
                // if necessary, Clear thumbnail image list
                //
                if (m_lists[listKey].ThumbnailImageList != null)
                    m_lists[listKey].ThumbnailImageList.Images.Clear();
                bSuccess = true;
            }

            return bSuccess;
        }

        /// <summary>
        /// Adds assets to the list
        /// </summary>
        public bool AddAssets(string listKey, string displayText, object[] assets, string parentContainer, bool clearCurrentContents)
        {
            // Passes no group, so contents are added under parentContainer and are only replaced
            // when clearCurrentContents is true.
            return this.AddAssetsWorker(listKey, displayText, assets, parentContainer, clearCurrentContents, null);
        }

        public bool AddAssets(string listKey, string displayText, object[] assets, string groupName)
        {
            // The grouped overload always replaces the list's contents and never uses a parent
            // container.
            return this.AddAssetsWorker(listKey, displayText, assets, null /* ParentContaiiner */, true /* Clear Content */, groupName);
        }

        /// <summary>
        /// Returns null for an unknown key. Otherwise it returns one entry per selected item,
        /// holding the item's Name, which is the key SetSelectedAssets looks items up by.
        /// </summary>
        public string[] GetSelectedAssets(string listKey)
        {
            string[] retval = null;
            if (m_lists.ContainsKey(listKey) && m_lists[listKey].SelectedItems != null)
            {
                retval = new string[m_lists[listKey].SelectedItems.Count];
                int index = 0;
                foreach (ListViewItem item in m_lists[listKey].SelectedItems)
                {
                    // A null Name becomes an empty string, so the array length always equals the
                    // selection count.
                    if (item.Name != null)
                    {
                        retval[index++] = item.Name;
                    }
                    else
                    {
                        retval[index++] = string.Empty;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Accepts asset keys as strings, TemporalURI or URI objects and selects the matching
        /// items. Returns true when at least one asset was found, so it can return false even after
        /// clearPreviousSelections has emptied the selection.
        /// </summary>
        public bool SetSelectedAssets(string listKey, object[] assets, bool clearPreviousSelections)
        {
            ListViewItem itemToScrollTo = null;

            if (m_lists.ContainsKey(listKey))
            {
                if (clearPreviousSelections)
                {
                    m_lists[listKey].SelectedItems.Clear();
                }

                foreach (Object assetObj in assets)
                {
                    string assetKey = string.Empty;

                    if (assetObj is string)
                    {
                        assetKey = (string)assetObj;
                    }

                    else if (assetObj is TemporalURI)
                    {
                        // A temporal URI is reduced to a plain URI built from its URL and
                        // registered type, and that URI's string form is the item key.
                        TemporalURI temporalURI = assetObj as TemporalURI;
                        URI URI = new URI(temporalURI.URL, temporalURI.RegisteredType);
                        assetKey = URI.ToString();
                    }

                    else if (assetObj is URI)
                    {
                        assetKey = assetObj.ToString();
                    }

                    // Objects of any other type leave the key empty; ListView's IndexOfKey returns
                    // -1 for an empty key, so they select nothing.
                    if (assetKey != null)
                    {
                        int index = m_lists[listKey].Items.IndexOfKey(assetKey);
                        if (index >= 0)
                        {
                            // Each match overwrites this variable, so the list scrolls to the last
                            // asset found, not the first.
                            itemToScrollTo = m_lists[listKey].Items[index];
                            itemToScrollTo.Selected = true;
                        }
                    }
                }

                if (itemToScrollTo != null)
                {
                    itemToScrollTo.EnsureVisible();
                }
            }

            return (itemToScrollTo != null);
        }

        /// <summary>
        /// Indicates the unique ID of the currently active list
        /// </summary>
        public string CurrentList
        {
            // Returns an empty string while the placeholder is showing.
            get
            {
                string key = "";

                if (m_currentList != null)
                {
                    key = m_currentList.ListKey;
                }

                return key;
            }
            set
            {
                // A registered key switches to that list. An empty value or the placeholder's key
                // shows the placeholder. Any other value changes nothing, though the menu update
                // at the end still runs.
                if (m_lists.ContainsKey(value))
                {
                    if ((m_currentList == null) || (m_currentList.ListKey != value))
                    {
                        // There is a new list being activated - we'll hide the old one here (if any)
                        // and unhide the new one.
                        AssetList list = m_lists[value];
                        list.Visible = true;
                        list.Show();

                        // The up button follows the new list's EnableNavigateUp; the same
                        // assignment is repeated after the caption is updated.
                        this.m_upButton.Visible = list.EnableNavigateUp;

                        if (this.m_defaultList.Visible)
                        {
                            this.m_defaultList.Visible = false;
                        }

                        if (m_currentList != null)
                        {
                            m_currentList.Visible = false;
                        }

                        // m_currentList must be set before UpdateCaption, which ignores any list
                        // other than the current one.
                        m_currentList = list;

                        UpdateCaption();

                        // The hourglass reflects the flag that BeginAsyncAdd and EndAsyncAdd set
                        // on this list, so it follows the list when the user switches between
                        // lists.
                        this.m_hourglassLabel.Visible = m_currentList.IsUpdating;

                        if (m_currentList.ListType == AssetListType.Logical)
                        {
                            // The standard icon is drawn at 16 by 16 and converted to a bitmap,
                            // because the caption label takes an Image.
                            this.m_captionLabel.Image = new Icon(MAMUISharedResourceManager.GetInstance().GetStandardIcon(MAMUISharedResourceManager.SharedIcons.Logical_Asset), 16, 16).ToBitmap();
                        }
                        else if (m_currentList.ListType == AssetListType.Physical)
                        {
                            this.m_captionLabel.Image = new Icon(MAMUISharedResourceManager.GetInstance().GetStandardIcon(MAMUISharedResourceManager.SharedIcons.Physical_Asset), 16, 16).ToBitmap();
                        }
                        else
                        {
                            this.m_captionLabel.Image = null;
                        }

                        this.m_upButton.Visible = this.m_currentList.EnableNavigateUp ? true : false;
                    }

                    else
                    {
                        // The list we are trying to activate is already visible, but we still want to update the caption bar
                        UpdateCaption();
                    }
                }
                
                // Handle the case where the default list should be activated
                else if (string.IsNullOrEmpty(value) || value == m_defaultList.ListKey)
                {
                    // No list is current afterwards, so the getter returns an empty string.
                    if (m_currentList != null)
                    {
                        m_currentList.Visible = false;
                        m_currentList = null;
                    }
                    UpdateCaption();
                    this.m_hourglassLabel.Visible = false;
                    this.m_defaultList.Visible = true;
                }

                // Refers to the "Parent Control", not a parent MediaFrameListView
                this.NotifyMenuUpdate();
            }
        }

        /// <summary>
        /// Select between thumbnail view and default "Details" view
        /// </summary>
        public void SetThumbnailMode(string listKey, ViewMode mode)
        {
            // Translates the public ViewMode into the list's own enum and assigns it only when it
            // differs from the current mode. Unknown keys and other mode values leave the list
            // untouched.
            AssetList list = GetList(listKey);
            if (list != null)
            {
                if ((mode == ViewMode.Details) && (list.ThumbnailMode != AssetList.ViewMode.Details))
                {
                    list.ThumbnailMode = AssetList.ViewMode.Details;
                }
                else if ((mode == ViewMode.Thumbnail) && (list.ThumbnailMode != AssetList.ViewMode.Thumbnail))
                {
                    list.ThumbnailMode = AssetList.ViewMode.Thumbnail;
                }
                else if ((mode == ViewMode.TiledThumbnail) && (list.ThumbnailMode != AssetList.ViewMode.TiledThumbnail))
                {
                    list.ThumbnailMode = AssetList.ViewMode.TiledThumbnail;
                }
            }
        }

        /// <summary>
        /// Unknown keys are ignored; a known list's caption is refreshed only when it is current.
        /// </summary>
        public void SetDisplayText(string listKey, string text)
        {
            if (m_lists.ContainsKey(listKey))
            {
                SetDisplayText(m_lists[listKey], text);
            }
        }

        /// <summary>
        /// Marks the list as busy and shows the hourglass right away if it is current. For other
        /// lists, the CurrentList setter shows the hourglass when the list is switched in.
        /// </summary>
        public void BeginAsyncAdd(string listKey)
        {
            if (m_lists.ContainsKey(listKey))
            {
                m_lists[listKey].IsUpdating = true;

                if (this.CurrentList == listKey)
                {
                    this.m_hourglassLabel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Clears the busy flag and hides the hourglass when the key names the current list.
        /// </summary>
        public void EndAsyncAdd(string listKey)
        {
            if (m_lists.ContainsKey(listKey))
            {
                m_lists[listKey].IsUpdating = false;
            }

            if (this.CurrentList == listKey)
            {
                this.m_hourglassLabel.Visible = false;
            }
        }

        /// <summary>
        /// Returns an empty string for an unknown key.
        /// </summary>
        public string GetDisplayText(string listKey)
        {
            if (m_lists.ContainsKey(listKey))
            {
                return m_lists[listKey].DisplayText;
            }

            return string.Empty;
        }

        #region custom menu item support

        /// <summary>
        /// Registers or replaces a context menu entry by id. The entry is read each time the menu
        /// opens, so changes take effect the next time it opens.
        /// </summary>
        public void AddCustomMenuItem(AssetListType addToListTypes, MenuGroups group, int menuItemId, string menuItemText)
        {
            CustomMenuItem cmi = new CustomMenuItem(addToListTypes, group, menuItemId, menuItemText);

            // Remove any prior occurrances of this menu item ID
            foreach (CustomMenuItem item in m_customMenuItems)
            {
                // Breaking right after Remove is required, because changing a List<T> during
                // foreach makes the next iteration throw InvalidOperationException. Only one
                // earlier entry can exist, since every add removes its predecessor.
                if (item.MenuItemId == cmi.MenuItemId)
                {
                    m_customMenuItems.Remove(item);
                    break;
                }
            }

            // Add new item
            m_customMenuItems.Add(cmi);
        }

        /// <summary>
        /// Unknown ids are ignored.
        /// </summary>
        public void RemoveCustomMenuItem(int menuItemId)
        {
            foreach (CustomMenuItem item in m_customMenuItems)
            {
                if (item.MenuItemId == menuItemId)
                {
                    m_customMenuItems.Remove(item);
                    break;
                }
            }
        }

        #endregion


        /// <summary>
        /// Common path for both AddAssets overloads. It returns false for an unknown key, otherwise
        /// whatever the list's AddItems returns.
        /// </summary>
        private bool AddAssetsWorker(string listKey, string displayText, object[] assets, string parentContainer, bool clearCurrentContents, string groupName)
        {
            bool retVal = false;

            if (m_lists.ContainsKey(listKey))
            {
                AssetList list = m_lists[listKey];

                // Display text only changes when contents are being replaced. A non-empty text is
                // set on any list, while an empty text is cleared only on the current list, which
                // also repaints the caption bar.
                if (clearCurrentContents)
                {
                    if (!string.IsNullOrEmpty(displayText))
                    {
                        list.DisplayText = displayText;
                    }
                    else if (m_currentList == list)
                    {
                        list.DisplayText = "";
                        this.assetListViewCaptionBar1.Refresh();
                    }
                }

                retVal = m_lists[listKey].AddItems(assets, parentContainer, clearCurrentContents, groupName);

                // With a null or empty asset array the caption count is refreshed here, so
                // clearing a list with an empty array shows a count of 0.
                if ((assets == null) || (assets.Length == 0))
                {
                    UpdateCaption();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sets up a list's server resources, then tries to restore its persisted columns, sort and
        /// grouping settings. Settings that fail to load or lack the required name column are
        /// discarded, and the finally block gives any list still without columns the default set
        /// for its type.
        /// </summary>
        private void InitializeAssetList(AssetList list)
        {
            try
            {
                list.InitializeServerResources();

                // pull persisted column information from settings cache.
                SettingsService settingsService = SettingsService.GetInstance();

                AssetListSettings settings = null;
                if (settingsService != null)
                {
                    string settingPath = (AssetListView.m_rootSettngText + ":" + list.ListKey);
                    try
                    {
                        // A failed deserialization counts as having no settings; defaults are
                        // applied in the finally block.
                        settings = (AssetListSettings) settingsService.Deserialize(settingPath, typeof(AssetListSettings), false);
                    }

                    catch
                    {
                        // Load default settings in this case.  A valid, empty settings bundle will be created
                        // away from this class then overwrite settings in the db
                        settings = null;
                    }
                }

                // Found valid, persisted settings
                if (settings != null)
                {
                    bool bIsValid = false;

                    // Validate there is at least one required column
                    foreach (ColumnDescriptor cDesc in settings.Columns)
                    {
                        // A physical list needs a column named "Name", and a logical list needs
                        // the predefined metadata name column. Physical settings without "Name"
                        // are therefore discarded and the physical defaults are loaded instead.
                        if (
                            // Physical list, required column found
                            (((list.ListType == AssetListType.Physical) &&
                              (cDesc.Name == "Name"))) ||

                            // Logical list, required column found
                            (((list.ListType == AssetListType.Logical) &&
                              (cDesc.Name == CoreMetadata.GetName(PredefinedMetadata.MetadataName)))))
                        {
                            bIsValid = true;
                            break;
                        }
                    }

                    // Init the list with the found columns/sort/grouping information.
                    if (bIsValid)
                    {
                        list.RestoreSettings(settings);
                    }
                    else
                    {
                        // Columns are still empty at this point, so the finally block adds the
                        // defaults.
                        settings = null;
                    }
                }
            }

            catch (Exception e)
            {
                // The warning is shown only when the failure left the list without columns; the
                // finally block still adds the defaults afterwards.
                if (list.Columns.Count == 0)
                {
                    // catches settings problems or anything unexpected related to columns/sort/grouping.
                    MessageBoxEx.Show(string.Format(Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.UserColumnsNotLoaded, list.ListKey), 
                                    e, Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.UserColumnsNotLoaded_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            finally
            {
                // If no settings were restored, add the default columns
                if (list.Columns.Count == 0)
                {
                    // Lists of type None get no default columns.
                    if (list.ListType == AssetListType.Physical)
                    {
                        list.AddColumns(m_physicalAssetListColumns.ToArray());
                    }
                    else if (list.ListType == AssetListType.Logical)
                    {
                        list.AddColumns(m_logicalAssetListColumns.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the caption for whichever list is current, including none.
        /// </summary>
        private void UpdateCaption()
        {
            UpdateCaption(m_currentList);
        }

        /// <summary>
        /// Builds the caption from the list's display text, item count and a singular or plural
        /// noun for its type. Calls for lists other than the current one are ignored, because lists
        /// in the background also raise item changes.
        /// </summary>
        private void UpdateCaption(AssetList list)
        {
            // only update the captioning for the current list
            if (list != m_currentList)
                return;

            // With no current list the caption is blank; Cleanup uses this by passing null while
            // no list has been cleared yet only when none is current.
            if (list == null)
            {
                m_captionLabel.Text = "";
                return;
            }

            // set the label caption
            int assetCount = list.Items.Count;
            // A physical list shown as "Clips" with one item becomes "Clips - 1 " followed by the
            // PhysicalAssetSingle resource; with two items the PhysicalAssetMultiple resource is
            // used.
            string postfix = (" - " + assetCount.ToString());

            if (list.ListType == AssetListType.Logical)
            {
                postfix += (" " + ((assetCount == 1) ? Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.LogicalAssetSingle : Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.LogicalAssetMultiple));
            }

            else if (list.ListType == AssetListType.Physical)
            {
                postfix += (" " + ((assetCount == 1) ? Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.PhysicalAssetSingle : Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.PhysicalAssetMultiple));
            }
            else
            {
                postfix += (" " + ((assetCount == 1) ? Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.AssetSingle : Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.AssetMultiple));
            }

            m_captionLabel.Text = list.DisplayText + postfix;
        }

        /// <summary>
        /// Sets the text on any list but refreshes the caption only when that list is current.
        /// </summary>
        private void SetDisplayText(AssetList list, string text)
        {
            list.DisplayText = text;

            if (m_currentList == list)
            {
                UpdateCaption(list);
            }
        }

        /// <summary>
        /// Logs to the debug event log when the service is available and returns whether it logged;
        /// the callers in this class ignore the result.
        /// </summary>
        private bool ReportError(string errorText)
        {
            bool retVal = false;

            EventLoggingService loggingService = EventLoggingService.GetInstance();
            if (loggingService != null)
            {
                loggingService.LogDebugError(this, errorText);
                retVal = true;
            }

            return retVal;
        }

        #region event handlers

        /// <summary>
        /// Reports the current list's key to the navigate-up listeners. The button is only visible
        /// while the current list has EnableNavigateUp set.
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            if (m_navigateUpHandlers != null)
            {
                m_navigateUpHandlers(this.m_currentList.ListKey);
            }
        }

        /// <summary>
        /// One activation can raise up to three events in order: the selected items' Tag objects
        /// from the list that raised it, the current list's selection as XML, and, for Logical
        /// lists, the current list's selection as URN strings. Each is skipped when it has no
        /// listeners or an empty selection.
        /// </summary>
        private void list_ItemsActivate(object sender, EventArgs e)
        {

            if (m_assetsActivatedHandlers != null)
            {
                AssetList list = sender as AssetList;
                if (list.SelectedItems.Count > 0)
                {
                    object[] selections = null;
                    try
                    {
                        selections = new object[list.SelectedItems.Count];
                    }

                    catch (Exception ex)
                    {
                        m_eventLoggingService.LogDebugError(this, "Failed to create new selected objects array in AssetListView.list_ItemsActivate()" + ex.Message);
                        return;
                    }

                    int i = 0;
                    foreach (ListViewItem item in list.SelectedItems)
                    {
                        // Item tags are passed on as stored, without conversion.
                        selections[i++] = item.Tag;
                    }

                    // separate this so that if activate callbacks don't delete the list (ListView.Unselect doesn't work
                    // if the list view has been deleted).
                    m_assetsActivatedHandlers(list.ListKey, selections);
                }
            }

            if (m_assetsActivatedAsXMLHandlers != null)
            {
                string[] selections = m_currentList.GetSelectedAssetsAsXML();
                if (selections.Length > 0)
                {
                    // The list is identified by its Name, which AddList sets equal to its key.
                    m_assetsActivatedAsXMLHandlers(this.m_currentList.Name, selections);
                }
            }

            // Only activations in Logical lists produce URN strings.
            if ((sender is AssetList) && (m_logicalAssetsActivatedHandlers != null))
            {
                AssetList list = sender as AssetList;
                if (list.ListType == AssetListType.Logical)
                {
                    string[] selections = m_currentList.GetSelectedLogicalAssetURNStrings();
                    if (selections.Length > 0)
                    {
                        // Invoke Logical Asset Activation Calback
                        m_logicalAssetsActivatedHandlers(this.m_currentList.Name, selections);
                    }
                }
            }
        }

        /// <summary>
        /// When the list's rolled-up selection changes, the shared menu is emptied and the parent
        /// is told to refresh its menus before the current list adds its items again with the
        /// rolled-up flag set.
        /// </summary>
        void newAssetList_RolledUpSelectedIndexChanged(object sender, EventArgs e)
        {
            this.assetListContextMenu.Items.Clear();
            this.NotifyMenuUpdate();

            if (m_currentList != null)
                m_currentList.AddContextMenuItems(this.assetListContextMenu, true);
        }

        /// Used to limit the rate of OnAsssetsSelected events if using throttled rate mode.
        private void m_assetsSelectedTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot; only the next selection change starts it
            // again. With the default list back (no current list) there is no selection to report.
            this.m_assetsSelectedTimer.Stop();
            if (m_assetsSelectedAsXMLHandlers != null && m_currentList != null)
            {
                // The timer reports whatever is selected at tick time, which may include changes
                // made after the timer started.
                string[] selections = m_currentList.GetSelectedAssetsAsXML();
                m_assetsSelectedAsXMLHandlers(this.m_currentList.Name, selections);
            }
        }

        /// <summary>
        /// Restarting the timer on every change coalesces a burst: three changes 10 ms apart
        /// produce one call 30 ms after the last. Nothing is timed when no handler is registered.
        /// </summary>
        private void newAssetList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_assetsSelectedAsXMLHandlers != null)
            {
                if (m_assetsSelectedTimer.Enabled)
                {
                    m_assetsSelectedTimer.Stop();
                }
                m_assetsSelectedTimer.Start();
            }
        }

        /// <summary>
        /// Lists raise this for their own items; UpdateCaption ignores any list that is not
        /// current.
        /// </summary>
        private void AssetList_OnItemsChanged(object sender)
        {
            UpdateCaption(sender as AssetList);
        }

        /// <summary>
        /// One-shot timer: it stops itself and then invalidates the control and all its children.
        /// </summary>
        void m_DeferredInvalidateTimer_Tick(object sender, EventArgs e)
        {
            this.m_DeferredInvalidateTimer.Stop();
            this.Invalidate(true);
        }

        /// <summary>
        /// Restarting the timer delays the repaint by 100 ms after the menu closes, and repeated
        /// closes within that time collapse into one repaint.
        /// </summary>
        private void assetListContextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (this.m_DeferredInvalidateTimer.Enabled)
            {
                this.m_DeferredInvalidateTimer.Stop();
            }

            this.m_DeferredInvalidateTimer.Start();
        }

        /// <summary>
        /// The menu is rebuilt each time it opens: first the current list's own view and action
        /// items, then the custom entries whose types match the current list.
        /// </summary>
        private void assetListContextMenu_Opening(object sender, CancelEventArgs e)
        {
            this.assetListContextMenu.Items.Clear();

            // Add frame-defined view mode menu items and item-action menu items.
            bool bMenuItemsAdded = false;
            if (m_currentList != null)
            {
                bMenuItemsAdded = m_currentList.AddContextMenuItems(this.assetListContextMenu, false);
            }

            // Add custom menu items registered with the AssetList control
            if (m_customMenuItems.Count > 0)
            {
                bool bAddSeparator = true;

                foreach (CustomMenuItem menuItem in m_customMenuItems)
                {
                    // Does the menu item specify this list type?
                    if ((menuItem.Type & m_currentList.ListType) != AssetListType.None)
                    {
                        ToolStripMenuItem newMenuItem = new ToolStripMenuItem();

                        newMenuItem.Name = ("Custom" + menuItem.MenuItemId.ToString());
                        newMenuItem.Text = menuItem.DisplayText;
                        newMenuItem.Checked = false;
                        newMenuItem.Tag = menuItem;
                        newMenuItem.Click += new EventHandler(customMenuItem_Click);

                        // A single separator is inserted before the first custom entry, and only
                        // when built-in items came before it.
                        if (bMenuItemsAdded)
                        {
                            if (bAddSeparator)
                            {
                                this.assetListContextMenu.Items.Add(new ToolStripSeparator());
                                bAddSeparator = false;
                            }
                        }

                        this.assetListContextMenu.Items.Add(newMenuItem);

                        bMenuItemsAdded = true;
                    }
                }
            }

            // Cancels the opening when nothing was added, so an empty menu never appears.
            e.Cancel = !bMenuItemsAdded;
        }

        /// <summary>
        /// Reads the entry's id from the Tag set in the Opening handler. The event fires only when
        /// listeners exist and at least one asset is selected.
        /// </summary>
        private void customMenuItem_Click(object sender, EventArgs e)
        {
            if ((sender is ToolStripMenuItem) && (m_customMenuItemSelectedHandlers != null))
            {
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

                string[] args = m_currentList.GetSelectedAssetsAsXML();
                if (args.Length > 0)
                    m_customMenuItemSelectedHandlers(m_currentList.ListKey, (menuItem.Tag as CustomMenuItem).MenuItemId, args);
            }
        }
        #endregion

        #region IMAMUIManagedMenuControl Members

        /// <summary>
        /// Delegates to the current list and reports no groups while the placeholder is showing.
        /// </summary>
        public override MenuGroups GetAvailableMenuGroups()
        {
            if (m_currentList != null)
            {
                return m_currentList.GetAvailableMenuGroups();
            }

            return MenuGroups.None;
        }

        /// <summary>
        /// Returns an empty array rather than null while no list is current, so callers can iterate
        /// the result directly.
        /// </summary>
        public override ToolStripItem[] GetMenuItems(MenuGroups groups)
        {
            if (m_currentList == null)
            {
                return new ToolStripItem[0];
            }

            return m_currentList.GetApplicationMenuItems(groups);
        }

        #endregion


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the context menu; child controls are
            // disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the context menu, the placeholder list and the caption bar holding the hourglass,
        /// caption label and up button, and adds the placeholder and the caption bar to the
        /// control. The constructor reads and changes these objects right after this call.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.assetListContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_defaultList = new AssetList();
            this.assetListViewCaptionBar1 = new AssetListViewCaptionBar();
            this.m_hourglassLabel = new HourGlassLabel();
            this.m_captionLabel = new System.Windows.Forms.ToolStripLabel();
            this.m_upButton = new System.Windows.Forms.ToolStripButton();
            this.assetListViewCaptionBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // assetListContextMenu
            // 
            this.assetListContextMenu.Name = "assetListContextMenu";
            this.assetListContextMenu.Size = new System.Drawing.Size(61, 4);
            this.assetListContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.assetListContextMenu_Opening);
            this.assetListContextMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.assetListContextMenu_Closed);
            // 
            // m_defaultList
            // 
            this.m_defaultList.AllowColumnReorder = true;
            this.m_defaultList.AllowDrop = true;
            this.m_defaultList.AlternateRowBackgroundColor = System.Drawing.SystemColors.Control;
            this.m_defaultList.ColumnChooser = null;
            this.m_defaultList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_defaultList.FullRowSelect = true;
            this.m_defaultList.HilightMode = MediaFrameListView.HilightingMode.RowOnly;
            this.m_defaultList.IsUpdating = false;
            this.m_defaultList.ListKey = null;
            this.m_defaultList.ListType = AssetListType.None;
            this.m_defaultList.Location = new System.Drawing.Point(0, 25);
            this.m_defaultList.MaximumMultiLineTextAutoResizeWidth = 300;
            this.m_defaultList.Name = "m_defaultList";
            this.m_defaultList.NoFocusHighlightColor = System.Drawing.Color.FromArgb(220, 235, 210);
            this.m_defaultList.OverlayImageList = null;
            this.m_defaultList.OwnerDraw = true;
            this.m_defaultList.SeparatorLineColor = System.Drawing.SystemColors.ControlDark;
            this.m_defaultList.Size = new System.Drawing.Size(494, 125);
            this.m_defaultList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_defaultList.StandardRowBackgroundColor = System.Drawing.SystemColors.Window;
            this.m_defaultList.TabIndex = 1;
            this.m_defaultList.ThumbnailMode = AssetList.ViewMode.Details;
            this.m_defaultList.UseAlternatingRowColors = true;
            this.m_defaultList.UseCompatibleStateImageBehavior = false;
            this.m_defaultList.UseRowSeparators = true;
            this.m_defaultList.View = System.Windows.Forms.View.Details;
            // 
            // assetListViewCaptionBar1
            // 
            this.assetListViewCaptionBar1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.assetListViewCaptionBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.m_hourglassLabel,
                this.m_captionLabel,
                this.m_upButton});
            this.assetListViewCaptionBar1.Location = new System.Drawing.Point(0, 0);
            this.assetListViewCaptionBar1.Name = "assetListViewCaptionBar1";
            this.assetListViewCaptionBar1.Size = new System.Drawing.Size(494, 25);
            this.assetListViewCaptionBar1.TabIndex = 0;
            this.assetListViewCaptionBar1.Text = "assetListViewCaptionBar1";
            // 
            // m_captionLabel
            // 
            this.m_captionLabel.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
            this.m_captionLabel.Name = "m_captionLabel";
            this.m_captionLabel.Size = new System.Drawing.Size(53, 22);
            this.m_captionLabel.Text = Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.AssetList;
            // 
            // m_hourglassLabel
            // 
            this.m_hourglassLabel.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
            this.m_hourglassLabel.Name = "m_hourglassLabel";
            this.m_hourglassLabel.Size = new System.Drawing.Size(53, 22);
            this.m_hourglassLabel.Text = string.Empty;
            // 
            // m_upButton
            // 
            this.m_upButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.m_upButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_upButton.Name = "m_upButton";
            this.m_upButton.Size = new System.Drawing.Size(23, 22);
            this.m_upButton.Text = Minerex.MediaFrame.MAMUIPlugins.AssetList.Properties.Resources.UpFolder;
            // 
            // AssetListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_defaultList);
            this.Controls.Add(this.assetListViewCaptionBar1);
            this.Name = "AssetListView";
            this.Size = new System.Drawing.Size(494, 150);
            this.assetListViewCaptionBar1.ResumeLayout(false);
            this.assetListViewCaptionBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

}
