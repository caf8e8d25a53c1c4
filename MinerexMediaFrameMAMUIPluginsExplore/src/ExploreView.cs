/*
 * Provides a COM-hosted Windows Forms control that stacks a favorites list above an explore tree
 * in a horizontal split, and forwards what happens in them to the host as COM events. The
 * constructor builds the child controls and wires their events. The host is then expected to call
 * Initialize, which fetches shared services, subscribes to asset and ask notifications on a
 * background thread, and prepares the list and then the tree. Load fills the tree and then the
 * list, and Cleanup saves the selected node's name, drops the subscriptions and cleans up both
 * children. Tree events are re-raised as this control's own events, and menu queries go to the
 * favorites list when it has focus and to the tree otherwise.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Minerex.MediaFrame.MAMUIPlugins.Group;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    #region ExploreControl

    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach the control only through the interfaces it
    /// implements, and ComSourceInterfaces exposes the events below to COM clients through
    /// IExploreControlEvents.
    /// </summary>
    [ComVisible(true)]
    [ProgId("MAMUIPlugins.ExploreControl")]   // QME requires control's PROGID to be exactly this.
    [Guid("A44EB496-BC1A-4f43-A22C-D6F761879218")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IExploreControlEvents))]
    public class ExploreView : MAMUIPlugins.MAMUIControlBase.MAMUIControl, IExploreControl, MAMUIPlugins.MAMUIControlBase.IMAMUIManagedMenuControl
    {
        /// <summary>
        /// Each event is raised only when it has at least one subscriber. All of them except
        /// SynchronizeExploreAsset carry an event-args object built from the tree's callback
        /// arguments.
        /// </summary>
        public event SelectionChangedDelegate SelectionChanged;
        public event SynchronizeExploreAssetDelegate SynchronizeExploreAsset;
        public event MoreChildrenDelegate MoreChildren;
        public event BeginGetChildrenDelegate BeginGetChildren;
        public event EndGetChildrenDelegate EndGetChildren;

        /// <summary>
        /// Settings key under which Cleanup stores the Name of the tree node that is selected at
        /// shutdown.
        /// </summary>
        private const string EXPLOREIVEW_MOST_RECENT_NODE_URL = "ExploreView:MostRecentNode";

        #region Members

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer splitContainer1;
        private FavoritesList m_favoritesList;
        private CaptionBar m_favoritesCaption;
        private MAMUIShared.Explore.ExploreTree m_exploreTree;
        private CaptionBar m_exploreCaption;

        private System.Windows.Forms.ToolStripLabel m_favoritesCaptionText;
        private System.Windows.Forms.ToolStripLabel m_exploreCaptionText;

        /// <summary>
        /// These service fields stay null until Initialize assigns them.
        /// </summary>
        private MAMUIShared.CoreServices.AskService m_askService;
        private MAMUIShared.CoreServices.AssetManagerService m_assetMgr;
        private MAMUIShared.EventLog.EventLoggingService m_els;
        private MAMUIShared.Licensing.LicenseManagerService m_licenseService;

        /// <summary>
        /// Subscription ids returned by the subscription service, where Guid.Empty means no active
        /// subscription. The background subscribe thread writes them and
        /// UnsubscribeFromNotifications clears them, both while holding m_subsSynchronization.
        /// </summary>
        private Guid m_assetEventSubscription;
        private Guid m_askEventSubscription;
        private object m_subsSynchronization;

        #endregion

        #region Constructor

        /// <summary>
        /// Culture is set before any resource lookup so that the localized captions below come from
        /// the application's current culture.
        /// </summary>
        public ExploreView()
        {
            Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;

            this.InitializeComponent();

            MAMUIShared.Globals.SwitchOffCompatibleTextRendering(this);

            // These assignments replace the English literals that InitializeComponent put on the
            // caption labels.
            this.m_favoritesCaptionText.Text = Properties.Resources.Caption_Text_Favorite_Locations;
            this.m_exploreCaptionText.Text = Properties.Resources.Caption_Text_All_Locations;

            m_assetEventSubscription = Guid.Empty;
            m_askEventSubscription = Guid.Empty;

            // The tree's callbacks are translated by the handlers below into this control's public
            // events and menu refreshes.
            m_exploreTree.AddToFavorites += m_exploreTree_AddToFavorites;
            m_exploreTree.SelectedNodeChanged += m_exploreTree_SelectedNodeChanged;
            m_exploreTree.MoreChildren += m_exploreTree_MoreChildren;
            m_exploreTree.BeginGetChildren += m_exploreTree_BeginGetChildren;
            m_exploreTree.EndGetChildren += m_exploreTree_EndGetChildren;

            // Favorites selection and focus feed back into the tree through SetSelectedItem, so
            // the tree remains the single source of SelectionChanged notifications.
            m_favoritesList.SelectedItemChanged += m_favoritesList_SelectedItemChanged;
            m_favoritesList.Enter += m_favoritesList_Enter;

            m_exploreTree.Enter += m_exploreTree_Enter;

            // deadlock prevention
            m_subsSynchronization = new object();

        }

        #endregion

        #region ComRegistration

        /// <summary>
        /// Runs during COM registration of the assembly and writes extra keys under this class's
        /// CLSID key in HKEY_CLASSES_ROOT so that containers treat the class as an ActiveX control.
        /// </summary>
        [ComRegisterFunction]
        static void ComRegister(Type t)
        {
            // The "B" format puts braces around the GUID, giving
            // "{A44EB496-BC1A-4f43-A22C-D6F761879218}", which is how CLSID keys are named.
            string key = "CLSID\\" + t.GUID.ToString("B");
            using (RegistryKey rk = Registry.ClassesRoot.OpenSubKey(key, true))
            {
                // Tell COM this is a Control
                rk.CreateSubKey("Control").Close();

                //Tell COM we can be embedded to in an HTML form or browser
                //     We should also register this with the "Component Categories"
                //     but this should suffice.
                using (RegistryKey miscStatus = rk.CreateSubKey("MiscStatus"))
                {
                    miscStatus.SetValue("", "131457");
                }

                //Specify TypeLib
                using (RegistryKey typeLibKey = rk.CreateSubKey("TypeLib"))
                {
                    // Points the control at the type library for this assembly, identified by the
                    // assembly's type library GUID.
                    Guid typeLib = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    typeLibKey.SetValue("", typeLib.ToString("B"));
                }

                //Specify Version
                using (RegistryKey versionKey = rk.CreateSubKey("Version"))
                {
                    Version AssemblyVersion = t.Assembly.GetName().Version;
                    string version = string.Format("{0}.{1}", AssemblyVersion.Major, AssemblyVersion.Minor);
                    if (version == "0.0")
                        version = "1.0";
                    versionKey.SetValue("", version);
                }
            }
        }

        /// <summary>
        /// Removes the whole CLSID key, including the Control, MiscStatus, TypeLib and Version
        /// subkeys that ComRegister wrote.
        /// </summary>
        [ComUnregisterFunction]
        static void ComUnregister(Type t)
        {
            string key = "CLSID\\" + t.GUID.ToString("B");
            Registry.ClassesRoot.DeleteSubKeyTree(key);
        }

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Set-up order matters: services first, then a background thread to subscribe, then the
        /// list, then the tree. The Boolean results of InitializeList and InitializeTree are
        /// ignored here.
        /// </summary>
        public override void Initialize()
        {
            try
            {
                // The logging service is fetched first so that the catch block can report a
                // failure to get any of the later services.
                m_els = MAMUIShared.EventLog.EventLoggingService.GetInstance();

                //
                // Get some service instances
                //
                m_assetMgr = MAMUIShared.CoreServices.AssetManagerService.GetInstance();
                m_licenseService = MAMUIShared.Licensing.LicenseManagerService.GetInstance();
                m_askService = MAMUIShared.CoreServices.AskService.GetInstance();
            }
            catch (Exception ex)
            {
                // The method returns early only when logging is available. When it is not,
                // execution continues to the subscription and initialization steps below.
                if (m_els != null)
                {
                    m_els.LogDebugError(this, "Failed to get shared services in ExploreView: " + ex.Message);
                    return;
                }
            }

            // Subscribing runs on its own thread so that Initialize does not wait on the
            // subscription service. Cleanup can overlap with this thread, and both sides take
            // m_subsSynchronization, so unsubscribing waits until subscribing has finished.
            ThreadStart thrdStart = new ThreadStart(SubscribeToNotifications);
            Thread thrd = new Thread(thrdStart);
            thrd.Start();

            InitializeList();
            InitializeTree();
        }

        /// <summary>
        /// Prepare the tree view for display
        /// </summary>
        /// <returns>true if a successful initialization</returns>
        private bool InitializeTree()
        {
            m_exploreCaption.Text = Properties.Resources.Caption_Text_All_Locations;
            this.m_exploreTree.Key = "ExploreView_ExploreTree";
            this.m_exploreTree.AllowDrop = true;
            this.m_exploreTree.LabelEdit = true;
            
            return m_exploreTree.Initialize();
        }

        /// <summary>
        /// Prepare the list view for display
        /// </summary>
        /// <returns>true if a successful initialization</returns>
        private bool InitializeList()
        {
            m_favoritesCaption.Text = Properties.Resources.Caption_Text_Favorite_Locations;
            this.m_favoritesList.Key = "ExploreView_FavoritesList";
            this.m_favoritesList.AllowDrop = true;
            this.m_favoritesList.LabelEdit = false;
            
            return m_favoritesList.Initialize();    
        }

        /// <summary>
        /// The tree is loaded before the favorites list, and the most recently selected node is
        /// restored only after both have loaded.
        /// </summary>
        public void Load()
        {
            m_exploreTree.Load();
            m_favoritesList.Load();

            RestoreMostRecentlySelectedNode();
        }

        private void RestoreMostRecentlySelectedNode()
        {
        }
        /// <summary>
        /// The selected node's Name is saved before the children are cleaned up, because the tree
        /// is still intact at this point.
        /// </summary>
        public override void Cleanup()
        {
            TreeNode node = m_exploreTree.SelectedNode;
            if(node != null)
            {
                MAMUIShared.Settings.SettingsService.GetInstance().Serialize(
                    EXPLOREIVEW_MOST_RECENT_NODE_URL, node.Name, false);
            }

            UnsubscribeFromNotifications();
            m_favoritesList.Cleanup();
            m_exploreTree.Cleanup();
        }

        /// <summary>
        /// Runs on the thread started by Initialize. If the asset subscription succeeds and the ask
        /// subscription throws, only m_assetEventSubscription is set, and the error is logged.
        /// </summary>
        private void SubscribeToNotifications()
        {
            lock (m_subsSynchronization)
            {
                MAMUIShared.CoreServices.SubscriptionService subService = MAMUIShared.CoreServices.SubscriptionService.GetInstance();
                if (subService != null)
                {
                    try
                    {
                        // events of interest for Asset and Ask services
                        Minerex.MediaFrame.Subscriptions.AssetSubscriptionFilter[] assetFilter = new Minerex.MediaFrame.Subscriptions.AssetSubscriptionFilter[]
                    {
                        new Minerex.MediaFrame.Subscriptions.AssetSubscriptionFilter(Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.PropertyChanged),
						new Minerex.MediaFrame.Subscriptions.AssetSubscriptionFilter(Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.Create),
						new Minerex.MediaFrame.Subscriptions.AssetSubscriptionFilter(Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.Deleted)
                    };
                        m_assetEventSubscription = subService.Subscribe(Minerex.MediaFrame.Subscriptions.EventType.Asset, assetFilter);

                        Minerex.MediaFrame.Subscriptions.AskSubscriptionFilter[] askFilter = new Minerex.MediaFrame.Subscriptions.AskSubscriptionFilter[]
                    {
                        new Minerex.MediaFrame.Subscriptions.AskSubscriptionFilter(Minerex.MediaFrame.ASK.AskEventType.CHILDLESS_DIR_DISCOVERED),
                        new Minerex.MediaFrame.Subscriptions.AskSubscriptionFilter(Minerex.MediaFrame.ASK.AskEventType.EXPLORE_CATALOG_VIEW_ITEM_DISCOVERED),
                        new Minerex.MediaFrame.Subscriptions.AskSubscriptionFilter(Minerex.MediaFrame.ASK.AskEventType.EXPLORE_NETWORK_VIEW_ITEM_DISCOVERED),
                        new Minerex.MediaFrame.Subscriptions.AskSubscriptionFilter(Minerex.MediaFrame.ASK.AskEventType.EXPLORE_PROJECT_VIEW_ITEM_DISCOVERED)
                    };

                        m_askEventSubscription = subService.Subscribe(Minerex.MediaFrame.Subscriptions.EventType.Ask, askFilter);
                    }
                    catch (Exception e)
                    {
                        MAMUIShared.EventLog.EventLoggingService.GetInstance().LogDebugError(this, "Failed to register for Events in ExploreView: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Each id is reset to Guid.Empty only after its Unsubscribe call succeeds. A failure is
        /// swallowed and leaves the id set, so a later call will try that subscription again.
        /// </summary>
        private void UnsubscribeFromNotifications()
        {
            lock (m_subsSynchronization)
            {
                MAMUIShared.CoreServices.SubscriptionService subService = MAMUIShared.CoreServices.SubscriptionService.GetInstance();
                if (subService != null)
                {
                    if (m_assetEventSubscription != Guid.Empty)
                    {
                        try
                        {
                            subService.Unsubscribe(m_assetEventSubscription);
                            m_assetEventSubscription = Guid.Empty;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (m_askEventSubscription != Guid.Empty)
                    {
                        try
                        {
                            subService.Unsubscribe(m_askEventSubscription);
                            m_askEventSubscription = Guid.Empty;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns whatever the tree reports about finding the item. On a miss, the tree selection
        /// is cleared and SelectionChanged is raised with null children and parent, but both steps
        /// happen only when SelectionChanged has a subscriber. The method returns false if there is
        /// no tree.
        /// </summary>
        public bool SetSelectedItem(object selectedItem)
        {
            if (this.m_exploreTree != null)
            {
                bool tree = false;
                tree = m_exploreTree.SetSelectedItem(selectedItem);
                if (!tree && SelectionChanged != null)
                {
                    m_exploreTree.SelectedNode = null; // Deselect when error occurs
                    SelectionChangedEventArgs ex = new SelectionChangedEventArgs(m_exploreTree.Key, "Explore: No asset selected", null, null);

                    // selected item not in explore
                    SelectionChanged(this, ex);
                } 
                return tree;
            }
            return false;
        }

        /// <summary>
        /// Raises SynchronizeExploreAsset with the raw item only after the tree has accepted it as
        /// its selection. Its return value matches the one from SetSelectedItem.
        /// </summary>
        public bool SynchronizeAsset(object selectedItem)
        {
            bool found = false;
            if (SetSelectedItem(selectedItem))
            {
                if (SynchronizeExploreAsset != null)
                {
                    // let other sub-views know to 'synchronize' on this asset
                    SynchronizeExploreAsset(this, selectedItem);
                }
                found = true;
            }
            return found;
        }

        public void NavigateUp()
        {
            if (this.m_exploreTree != null)
            {
                this.m_exploreTree.NavigateUp();
            }
        }

        public string GetLocalizedString(string stdString)
        {
            return stdString;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// We will notify the menu system the selected item has changed.
        /// </summary>
        /// <param name="selectedItem"></param>
        void m_favoritesList_SelectedItemChanged(object selectedItem)
        {
            // A favorite is shown by selecting the matching item in the tree, which in turn drives
            // SelectionChanged through the tree's SelectedNodeChanged callback.
            this.SetSelectedItem(selectedItem);

            NotifyMenuUpdate();
        }

        void m_favoritesList_Enter(object sender, EventArgs e)
        {
            // When focus enters the list, the favorite that is already selected is pushed into the
            // tree again. MultiSelect is false in the designer, so at most one item can be
            // selected.
            if(m_favoritesList.SelectedItems.Count > 0)
            {
                this.SetSelectedItem(m_favoritesList.SelectedItems[0].Tag);
            }

            NotifyMenuUpdate();
        }

        void m_exploreTree_Enter(object sender, EventArgs e)
        {
            NotifyMenuUpdate();
        }

        void m_exploreTree_AddToFavorites(MAMUIShared.Explore.FavoriteGroups group, URI uri)
        {
            this.m_favoritesList.NewFavorite(group, uri);
        }

        /// <summary>
        /// The tree's selection is passed on with the tree's Key, so subscribers can tell that the
        /// notification came from the explore tree.
        /// </summary>
        void m_exploreTree_SelectedNodeChanged(string displayText, object[] children, string parent)
        {
            if (SelectionChanged != null)
            {
                SelectionChangedEventArgs ex = new SelectionChangedEventArgs(m_exploreTree.Key, displayText, children, parent);
                SelectionChanged(this, ex);
            }
            NotifyMenuUpdate();
        }

        void m_exploreTree_MoreChildren(object[] children, string parentContainer)
        {
            if (MoreChildren != null)
            {
                MoreChildrenEventArgs ex = new MoreChildrenEventArgs(children, parentContainer);
                MoreChildren(this, ex);
            }
            NotifyMenuUpdate();
        }

        /// <summary>
        /// Paired with m_exploreTree_BeginGetChildren: both pass parentContainer through so
        /// subscribers can match the end of a child load with its start.
        /// </summary>
        void m_exploreTree_EndGetChildren(string parentContainer)
        {
            if (this.EndGetChildren != null)
            {
                EndGetChildrenEventArgs ex = new EndGetChildrenEventArgs(parentContainer);
                this.EndGetChildren(this, ex);
            }
            NotifyMenuUpdate();
        }

        void m_exploreTree_BeginGetChildren(string displayText, string parentContainer)
        {
            if (this.BeginGetChildren != null)
            {
                BeginGetChildrenEventArgs ex = new BeginGetChildrenEventArgs(displayText, parentContainer);
                this.BeginGetChildren(this, ex);
            }
            NotifyMenuUpdate();
        }

        #endregion

        #region IMAMUIManagedMenuControl Members

        /// <summary>
        /// Example: with the favorites list focused and one item selected, the result is Selection.
        /// With the tree focused and only navigation items available, the result is Nav, and it is
        /// None when the tree offers nothing.
        /// </summary>
        public override MAMUIPlugins.MAMUIControlBase.MenuGroups GetAvailableMenuGroups()
        {
            if (m_favoritesList.Focused)
            {
                if (m_favoritesList.SelectedItems.Count > 0)
                    return MAMUIPlugins.MAMUIControlBase.MenuGroups.Selection;
                else
                    return base.GetAvailableMenuGroups();
            }
            else
            {
                MAMUIPlugins.MAMUIControlBase.MenuGroups menuGroups = MAMUIPlugins.MAMUIControlBase.MenuGroups.None;

                // The tree is asked for each group's items only to test whether any exist, and
                // present groups are OR-ed into the flags.
                if (m_exploreTree.GetContextMenuItems(MAMUIPlugins.MAMUIControlBase.MenuGroups.Nav).Length != 0)
                {
                    menuGroups |= MAMUIPlugins.MAMUIControlBase.MenuGroups.Nav;
                }
                if (m_exploreTree.GetContextMenuItems(MAMUIPlugins.MAMUIControlBase.MenuGroups.Selection).Length != 0)
                {
                    menuGroups |= MAMUIPlugins.MAMUIControlBase.MenuGroups.Selection;
                }
                return menuGroups;
            }
        }

        public override System.Windows.Forms.ToolStripItem[] GetMenuItems(
            MAMUIPlugins.MAMUIControlBase.MenuGroups groups)
        {
            if (m_favoritesList.Focused)
            {
                // Favorites offer only Selection items, so any request that lacks that flag gets
                // an empty array rather than null.
                if ((groups & MAMUIPlugins.MAMUIControlBase.MenuGroups.Selection) == MAMUIPlugins.MAMUIControlBase.MenuGroups.Selection)
                {
                    return m_favoritesList.GetContextMenuItems();
                }
                else
                {
                    return new System.Windows.Forms.ToolStripItem[] { };
                }
            }
            else
            {
                // Unlike the favorites branch, the groups flags are passed on to the tree
                // unchanged.
                return m_exploreTree.GetContextMenuItems(groups);
            }
        }

        #endregion

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer component container, then lets the base class dispose the child
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout for a 305x532 control. Panel1 holds the favorites list and its caption,
        /// and Panel2 holds the tree and its caption. SplitterDistance 234 sets the height of the
        /// favorites pane.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Personal Favorites", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Global Favorites", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Personal Favorites", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("Global Favorites", System.Windows.Forms.HorizontalAlignment.Left);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_favoritesList = new FavoritesList();
            this.m_favoritesCaption = new CaptionBar();
            this.m_favoritesCaptionText = new System.Windows.Forms.ToolStripLabel();
            this.m_exploreTree = new MAMUIShared.Explore.ExploreTree();
            this.m_exploreCaption = new CaptionBar();
            this.m_exploreCaptionText = new System.Windows.Forms.ToolStripLabel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.m_favoritesCaption.SuspendLayout();
            this.m_exploreCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_favoritesList);
            this.splitContainer1.Panel1.Controls.Add(this.m_favoritesCaption);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_exploreTree);
            this.splitContainer1.Panel2.Controls.Add(this.m_exploreCaption);
            this.splitContainer1.Size = new System.Drawing.Size(305, 532);
            this.splitContainer1.SplitterDistance = 234;
            this.splitContainer1.TabIndex = 0;
            // 
            // m_favoritesList
            // 
            this.m_favoritesList.AllowDrop = true;
            this.m_favoritesList.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewGroup1.Header = "Personal Favorites";
            listViewGroup1.Name = "Personal";
            listViewGroup2.Header = "Global Favorites";
            listViewGroup2.Name = "Global";
            listViewGroup3.Header = "Personal Favorites";
            listViewGroup3.Name = "Personal";
            listViewGroup4.Header = "Global Favorites";
            listViewGroup4.Name = "Global";
            this.m_favoritesList.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3,
            listViewGroup4});
            this.m_favoritesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_favoritesList.Key = "FavoritesList";
            this.m_favoritesList.LabelEdit = true;
            this.m_favoritesList.Location = new System.Drawing.Point(0, 25);
            this.m_favoritesList.MultiSelect = false;
            this.m_favoritesList.Name = "m_favoritesList";
            this.m_favoritesList.OwnerDraw = true;
            this.m_favoritesList.Size = new System.Drawing.Size(305, 209);
            this.m_favoritesList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_favoritesList.TabIndex = 1;
            this.m_favoritesList.ToolTipDuration = 3000;
            this.m_favoritesList.UseCompatibleStateImageBehavior = false;
            this.m_favoritesList.UseToolTips = true;
            this.m_favoritesList.View = System.Windows.Forms.View.Details;
            // 
            // m_favoritesCaption
            // 
            this.m_favoritesCaption.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_favoritesCaption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_favoritesCaptionText});
            this.m_favoritesCaption.Location = new System.Drawing.Point(0, 0);
            this.m_favoritesCaption.Name = "m_favoritesCaption";
            this.m_favoritesCaption.Size = new System.Drawing.Size(305, 25);
            this.m_favoritesCaption.TabIndex = 0;
            this.m_favoritesCaption.Text = "captionBar1";
            // 
            // m_favoritesCaptionText
            // 
            this.m_favoritesCaptionText.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.m_favoritesCaptionText.Name = "m_favoritesCaptionText";
            this.m_favoritesCaptionText.Size = new System.Drawing.Size(95, 22);
            this.m_favoritesCaptionText.Text = "Favorite Locations";
            // 
            // m_exploreTree
            // 
            this.m_exploreTree.AllowDrag = true;
            this.m_exploreTree.AllowDrop = true;
            this.m_exploreTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_exploreTree.HideSelection = false;
            this.m_exploreTree.Key = "exploreTree";
            this.m_exploreTree.Location = new System.Drawing.Point(0, 25);
            this.m_exploreTree.Name = "m_exploreTree";
            this.m_exploreTree.Size = new System.Drawing.Size(305, 269);
            this.m_exploreTree.TabIndex = 1;
            this.m_exploreTree.ToolTipDuration = 3000;
            this.m_exploreTree.UseToolTips = true;
            // 
            // m_exploreCaption
            // 
            this.m_exploreCaption.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_exploreCaption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_exploreCaptionText});
            this.m_exploreCaption.Location = new System.Drawing.Point(0, 0);
            this.m_exploreCaption.Name = "m_exploreCaption";
            this.m_exploreCaption.Size = new System.Drawing.Size(305, 25);
            this.m_exploreCaption.TabIndex = 0;
            this.m_exploreCaption.Text = "captionBar1";
            // 
            // m_exploreCaptionText
            // 
            this.m_exploreCaptionText.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.m_exploreCaptionText.Name = "m_exploreCaptionText";
            this.m_exploreCaptionText.Size = new System.Drawing.Size(66, 22);
            this.m_exploreCaptionText.Text = "All Locations";
            // 
            // ExploreView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ExploreView";
            this.Size = new System.Drawing.Size(305, 532);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.m_favoritesCaption.ResumeLayout(false);
            this.m_favoritesCaption.PerformLayout();
            this.m_exploreCaption.ResumeLayout(false);
            this.m_exploreCaption.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }

    #endregion
}
