/*
 * Shows a Windows Forms tree with two kinds of branch: the local domain with its devices and
 * containers, and the remote domains with their shared locations. Nodes are filled lazily from the
 * asset manager and ask services. A node counts as explored when its ToolTipText equals the
 * explored resource text; an unexplored node holds one placeholder child named "Empty" and is
 * queued on a small private thread pool, which looks up its child containers and posts them back
 * to the UI thread. Selecting a container starts a separate worker thread that streams all its
 * children in batches to the MoreChildren listeners; the fetch is cancelled through a
 * ManualResetEvent and a current-node field. Asset and ask events from the subscription service
 * are marshalled to the UI thread to add, rename, remove or reset nodes. Initialize must run
 * before Load, and Cleanup or Dispose unsubscribe from those events.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using SelriRen;

using Minerex.MediaFrame.ASK;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Helpers;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// 
    /// 
    /// ModUI->Shared->ExploreTree
    /// 
    /// UI Component to display Devices and Containers
    /// 
    /// </summary>
    public class ExploreTree : TreeView
    {
        #region Constructors

        /// <summary>
        /// //////////////////////////////////////////////////////////////////////////
        /// //
        /// //  ExploreTree
        /// //
        /// //
        /// ////////////////////////////////////////////////////////////////////////// 
        /// </summary>
        public ExploreTree()
        {
            // The folder icon indexes stay -1, meaning no image, until Initialize looks them up in
            // the registered type image list. Cleanup puts them back to -1.
            m_normalFolderIconIndex = -1;
            m_selectedFolderIconIndex = -1;
            m_uniqueKey = string.Empty;
            m_toolTip = new ToolTip();
            m_bUseToolTips = true;
            // This is the tip display time in milliseconds, passed to ToolTip.Show in
            // OnNodeMouseHover. With ShowNodeToolTips off, the TreeView does not show the marker
            // strings that SetExplored keeps in ToolTipText; OnNodeMouseHover shows its own tip
            // through m_toolTip instead.
            m_tipDuration = 3000;
            ShowNodeToolTips = false;

            // These delegates are kept in fields so they can be handed to Invoke and BeginInvoke.
            // Ask events post node state changes through m_updateNodeState, and background probes
            // post the containers they found through m_foundChildContainers.
            m_updateNodeState = new UpdateNodeStateDelegate(UpdateNodeStateHandler);
            m_foundChildContainers = new FoundChildContainersDelegate(FoundChildContainersHandler);
            m_beginEditOnContextMenuClose = null;

            // One context menu is reused for every node. GetContextMenuActions clears and refills
            // its Items, and GetContextMenuItems reads the same items back by menu group.
            m_contextMenu = new ContextMenuStrip();
            this.ContextMenuStrip = m_contextMenu;
            m_contextMenu.ImageList = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.ImageList;
            m_contextMenu.Opening += new System.ComponentModel.CancelEventHandler(OnContextMenuOpening);
            m_contextMenu.Closed += new ToolStripDropDownClosedEventHandler(OnContextMenuClosed);

            m_currentHighlightNode = null;
            m_selectedNodeBeforeDragEnter = null;
            m_bFireSelectionChanged = true;
            m_bContainerSelector = false;

            // Reading this.Handle forces the window handle to be created inside the constructor,
            // so the DropTarget can be bound to it.
            m_dropHelper = new DropTarget(this.Handle);
            m_dragNode = null;
            m_bAllowDrag = true;

            // State images are added in a fixed order, so their positions are the StateImageIndex
            // values used throughout. Index 0 is the red ball, set for devices and domains that
            // are not online. Index 1 is the green ball, for online ones. Index 2 is the red X,
            // for a device whose child lookup failed while it was not offline.
            StateImageList = new ImageList();
            StateImageList.ColorDepth = ColorDepth.Depth32Bit;
            StateImageList.ImageSize = new Size(16, 16);
            CreateStateImages(StateImageList);
            Sorted = true;

            CheckBoxes = false;

            // hit this property directly since we are a derivative class
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffered = true;
        }

        #endregion Constructors

        #region Destructors


        /// <summary>
        /// Release any unmanaged resources held in this variable.
        /// </summary>
        /// <param name="disposing">True if managed resources are being deallocated as well as unmanaged resources.
        /// False if only unmanaged resources should be released.</param>
        protected override void Dispose(bool disposing)
        {
            // The state images are cleared before base disposal. UnsubscribeFromEvents then
            // removes the handlers from the SubscriptionService singleton, so it no longer holds a
            // reference to this control.
            if ((StateImageList != null) && (StateImageList.Images.Count > 0))
            {
                StateImageList.Images.Clear();
            }

            UnsubscribeFromEvents();

            base.Dispose(disposing);
        }

        #endregion Destructors

        #region Event Definitions
        // Explore functions
        private AddToFavoritesEventDelegate m_addToFavorites;
        /// <summary>
        /// Called when the user clicks the add to ____ favorites context menu item for a node. The string arg is the resource link 
        /// string, and the FavoriteGroups contains the favorites group to which the link should be added
        /// </summary>
        public event AddToFavoritesEventDelegate AddToFavorites
        {
            // The event accessors are marked Synchronized, so adding and removing handlers takes a
            // lock on this instance; raising the event reads the backing field directly.
            // AddToFavorites is raised with the favorites group and the node's URI.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_addToFavorites = (AddToFavoritesEventDelegate)System.Delegate.Combine(m_addToFavorites, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_addToFavorites = (AddToFavoritesEventDelegate)System.Delegate.Remove(m_addToFavorites, value); }
        }

        /// <summary>
        /// SelectedNodeChanged carries a list title, an array of node tags or assets, and a key
        /// string. OnExploreNode raises it with empty strings and a null array, which empties the
        /// listener's list before a re-explore.
        /// </summary>
        private SelectedNodeChangedDelegate m_selectedNodeChanged;
        /// <summary>
        /// Called when a new asset list title should be set. This generally occurs during navigation.
        /// </summary>
        public event SelectedNodeChangedDelegate SelectedNodeChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_selectedNodeChanged = (SelectedNodeChangedDelegate)System.Delegate.Combine(m_selectedNodeChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_selectedNodeChanged = (SelectedNodeChangedDelegate)System.Delegate.Remove(m_selectedNodeChanged, value); }
        }

        /// <summary>
        /// MoreChildren receives every batch fetched by the worker thread started in
        /// FireSelectedNodeChangedEvent, together with the parent node's URI string. A batch holds
        /// assets of any type, not only containers.
        /// </summary>
        private MoreChildrenDelegate m_moreChildren;
        /// <summary>
        /// Called when a newly expanded node has children
        /// </summary>
        public event MoreChildrenDelegate MoreChildren
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_moreChildren = (MoreChildrenDelegate)System.Delegate.Combine(m_moreChildren, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_moreChildren = (MoreChildrenDelegate)System.Delegate.Remove(m_moreChildren, value); }
        }
        /// <summary>
        /// BeginGetChildren is raised on the UI thread just before the worker thread starts. It
        /// carries the title and URI string of the node whose children are about to stream in.
        /// </summary>
        private BeginGetChildrenDelegate m_beginGetChildren;
        /// <summary>
        /// Called when this control is about to get children asynchronously
        /// </summary>
        public event BeginGetChildrenDelegate BeginGetChildren
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_beginGetChildren = (BeginGetChildrenDelegate)System.Delegate.Combine(m_beginGetChildren, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_beginGetChildren = (BeginGetChildrenDelegate)System.Delegate.Remove(m_beginGetChildren, value); }
        }
        /// <summary>
        /// EndGetChildren is raised from FinishedGettingChildren only when the fetch ran to its end
        /// without a cancel and its node is still the current one.
        /// </summary>
        private EndGetChildrenDelegate m_endGetChildren;
        /// <summary>
        /// Called after the last MoreChildren delegate call for one expansion of a node
        /// </summary>
        public event EndGetChildrenDelegate EndGetChildren
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_endGetChildren = (EndGetChildrenDelegate)System.Delegate.Combine(m_endGetChildren, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_endGetChildren = (EndGetChildrenDelegate)System.Delegate.Remove(m_endGetChildren, value); }
        }

        #endregion Event Definitions

        #region P/Invokes

        /// <summary>
        /// Used only to post WM_VSCROLL and WM_HSCROLL to this control while a drag hovers near its
        /// edges.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern Int32 SendMessage(IntPtr hWnd, Int32 wMsg, Int32 wParam, Int32 lParam);        

        #endregion P/Invokes

        #region Member Variables

        private string m_uniqueKey;
        private ExploreHelper m_exploreHelper;
        private AskService m_askService;
        private AssetManagerService m_assetManager;
        private DomainDescription m_localDomain;
        /// <summary>
        /// The root nodes are keyed "LOCAL_ROOT" and "REMOTE_ROOT", and code recognises them by
        /// those names. The local root's Tag holds its DomainDescription; the remote root has no
        /// Tag.
        /// </summary>
        private TreeNode m_localRoot;
        private TreeNode m_remoteRoot;
        private PhysicalAssetActionMenu m_assetActionMenu;
        private ContextMenuStrip m_contextMenu;
        private ToolTip m_toolTip;
        private bool m_bUseToolTips;
        private int m_tipDuration;
        /// <summary>
        /// These three fields hold the state of the single asynchronous child fetch: the thread,
        /// the event that tells it to stop, and the node it serves. Cancelling clears
        /// m_getChildrenThreadNode before setting the event. Callbacks already posted by the old
        /// thread then see a different node and do nothing.
        /// </summary>
        private Thread m_getChildrenThread;
        private ManualResetEvent m_getChildrenThreadKiller;
        private TreeNode m_getChildrenThreadNode;
        private TreeNode m_beginEditOnContextMenuClose;
        /// <summary>
        /// The node drawn in highlight colours during a drag. Only SetHighlight changes it.
        /// </summary>
        private TreeNode m_currentHighlightNode;
        /// <summary>
        /// The selection saved in OnDragEnter, restored in OnDragDrop or OnDragLeave.
        /// </summary>
        private TreeNode m_selectedNodeBeforeDragEnter;
        /// <summary>
        /// A one-shot switch read by FireSelectedNodeChangedEvent, which sets it back to true at
        /// its end. Drag drop and drag leave set it to false, so restoring the saved selection does
        /// not reload the listener's list.
        /// </summary>
        private bool m_bFireSelectionChanged;
        /// <summary>
        /// The mouse position at the last button press, used as the drag image hot spot in
        /// OnItemDrag.
        /// </summary>
        private Point m_mouseDownPosition;
        private DropTarget m_dropHelper;
        private TreeNode m_dragNode;
        private bool m_bAllowDrag;
        private bool m_bContainerSelector;
        /// <summary>
        /// These flags let UnsubscribeFromEvents run from both Cleanup and Dispose while removing
        /// each handler only once.
        /// </summary>
        private bool m_bSubscribedToAssetEvents;
        private bool m_bSubscribedToAskEvents;
        private int m_normalFolderIconIndex;
        private int m_selectedFolderIconIndex;

        #endregion Member Variables

        #region Properties

        /// <summary>
        /// 
        /// 
        /// ExploreTree.UseToolTips
        /// 
        /// When true, the control uses tooltips
        /// 
        /// </summary>
        public bool UseToolTips
        {
            get
            {
                return this.m_bUseToolTips;
            }
            set
            {
                this.m_bUseToolTips = value;
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.ContainerSelector
        /// 
        /// When true on container will be returned on SelectionChanged event
        /// 
        /// </summary>
        public bool ContainerSelector
        {
            // When true, selecting a container raises SelectedNodeChanged at once with a one-item
            // array holding the node's own tag. No background child fetch is started.
            get
            {
                return m_bContainerSelector;
            }
            set
            {
                m_bContainerSelector = value;
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.ToolTipDuration
        /// 
        /// Get/Set the duration for tooltip to remain visible
        /// 
        /// </summary>
        public int ToolTipDuration
        {
            // The value is in milliseconds and is passed straight to ToolTip.Show; no range check
            // is made.
            get { return m_tipDuration; }
            set { m_tipDuration = value; }
        }

        #endregion Properties        

        #region Methods


        /// <summary>
        /// 
        /// 
        /// ExploreTree.Initialize
        /// 
        /// 
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            // Each service lookup is wrapped on its own, so one failing GetInstance does not stop
            // the others. A failure leaves that field null, and the features that test it turn
            // off. For example, IsAllowed refuses everything without the helper, and RenameFolder
            // reports that the asset manager is not available.
            try
            {
                m_askService = AskService.GetInstance();
                m_normalFolderIconIndex = m_askService.RegisteredTypeImageList.GetImageIndex(MAMUISharedResourceManager.SharedIcons.Location);
                m_selectedFolderIconIndex = m_askService.RegisteredTypeImageList.GetImageIndex(MAMUISharedResourceManager.SharedIcons.LocationExpanded);
            }
            catch (Exception) { }

            try
            {
                m_assetManager = AssetManagerService.GetInstance();
            }
            catch (Exception) { }

            try
            {
                m_exploreHelper = ExploreHelper.GetInstance();
            }
            catch (Exception) { }

            // Node images come from the ask service's registered type image list at 16x16. Icon
            // indexes looked up from that same list (folder, domain, device type) therefore match
            // the tree's ImageList.
            ImageList = m_askService.RegisteredTypeImageList.GetImageList(16, 16, ColorDepth.Depth32Bit);
            Nodes.Clear();

            // A single action menu is made here and reused. GetContextMenuActions calls SetAssets
            // on it for the node being shown, then copies its items into the context menu.
            m_assetActionMenu = new PhysicalAssetActionMenu(false, false, false);

            SubscribeToEvents();

            return true;
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.Cleanup
        /// 
        /// 
        /// </summary>
        public void Cleanup()
        {
            if (Nodes.Count > 0)
                Nodes.Clear();

            // The roots, the domain and the services are dropped, so a later Initialize and Load
            // start from nothing.
            m_remoteRoot = null;
            m_localRoot = null;
            m_localDomain = null;
            m_normalFolderIconIndex = -1;
            m_selectedFolderIconIndex = -1;
            ImageList = null;
            m_askService = null;
            m_assetManager = null;
            m_exploreHelper = null;

            // A running child fetch is stopped the same way as elsewhere. Clearing
            // m_getChildrenThreadNode first makes any callback it already posted return early;
            // setting the kill event then ends its loop at the next check.
            if (m_getChildrenThread != null)
            {
                if (m_getChildrenThread.IsAlive)
                {
                    m_getChildrenThreadNode = null;
                    m_getChildrenThreadKiller.Set();
                }
                m_getChildrenThread = null;
            }

            // Signals every pool thread to exit and forgets the pool. The next SetExplored(false)
            // creates a new pool through MiniThreadPool.Instance.
            MiniThreadPool.StopAll();

            Refresh();
            UnsubscribeFromEvents();
        }



        /// <summary>
        /// 
        /// ExploreTree.WndProc
        /// 
        /// Suppress background erasing to reduce flicker
        /// 
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            const int WM_ERASEBKGND = 0x14;

            // Returning without calling the base procedure means the background is not erased
            // before painting. Together with the double buffering set in the constructor, this
            // keeps the tree from flickering.
            if (m.Msg == WM_ERASEBKGND)
            {
                return;
            }

            base.WndProc(ref m);

        } // WndProc


        /// <summary>
        /// 
        /// 
        /// ExploreTree.CreateStateImages
        /// 
        /// 
        /// </summary>
        /// <param name="il"></param>
        private void CreateStateImages(ImageList il)
        {
            /*** add 3 new images from here **/
            Graphics g = this.CreateGraphics();
            // The bitmaps take the resolution of this control's Graphics, which is disposed once
            // they exist.
            Bitmap bm = new Bitmap(16, 16, g);
            Bitmap bm2 = new Bitmap(16, 16, g);
            Bitmap bm3 = new Bitmap(16, 16, g);
            g.Dispose();

            // Draw a red ball
            DrawCircle(ref bm, Color.Red);
            il.Images.Add(bm);

            // Draw a green ball
            DrawCircle(ref bm2, Color.LimeGreen);
            il.Images.Add(bm2);

            // Draw a red X
            DrawX(ref bm3, Color.Red);
            il.Images.Add(bm3);
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.DrawCircle
        /// 
        /// 
        /// </summary>
        /// <param name="bm"></param>
        /// <param name="color"></param>
        private void DrawCircle(ref Bitmap bm, Color color)
        {
            Graphics g = Graphics.FromImage(bm);
            SolidBrush sb1 = new SolidBrush(Color.Transparent);
            // The whole 16x16 image is filled transparent first. A 7x7 ball is then drawn with its
            // corner at (4,4), near the centre.
            g.FillRectangle(sb1, 0, 0, 16, 16);

            SolidBrush sb2 = new SolidBrush(color);
            g.FillEllipse(sb2, 4, 4, 7, 7);

            sb1.Dispose();
            sb2.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.DrawX
        /// 
        /// 
        /// </summary>
        /// <param name="bm"></param>
        /// <param name="color"></param>
        private void DrawX(ref Bitmap bm, Color color)
        {
            Graphics g = Graphics.FromImage(bm);
            Pen p = new Pen(color);
            p.Width = 2.0F;

            // Two 2-pixel lines, from (4,4) to (11,11) and from (4,11) to (11,4), cross at the
            // centre. Unlike DrawCircle, the background is not filled first.
            g.DrawLine(p, 4, 4, 11, 11);
            g.DrawLine(p, 4, 11, 11, 4);

            p.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.SubscribeToEvents
        /// 
        /// 
        /// </summary>
        private void SubscribeToEvents()
        {
            // Handlers are attached only when the singleton exists. The flags record this, so
            // UnsubscribeFromEvents removes exactly what was added.
            SubscriptionService subscriptionService = SubscriptionService.GetInstance();
            if (subscriptionService != null)
            {
                // asset events
                subscriptionService.AssetEvent += new AssetEventDelegate(ExploreTree_AssetEvent);
                m_bSubscribedToAssetEvents = true;

                // ask events
                subscriptionService.AskEvent += new AskEventDelegate(ExploreTree_AskEvent);
                m_bSubscribedToAskEvents = true;
            }
        }


        /// <summary>
        /// 
        /// ExploreTree.ExpandRoot
        /// 
        /// Expands the LOCAL_ROOT and REMOTE_ROOT container
        /// 
        /// </summary>
        public void ExpandRoot()
        {
            // Expand goes through OnBeforeExpand. An unexplored root is explored synchronously
            // there first, and the expand is cancelled if the root stays unexplored.
            if (m_localRoot != null)
            {
                m_localRoot.Expand();
            }

            if (m_remoteRoot != null)
            {
                m_remoteRoot.Expand();
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.UnsubscribeFromEvents
        /// 
        /// 
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            // Removing with a new delegate instance works because delegate equality compares
            // target object and method. The handler added in SubscribeToEvents is therefore
            // matched.
            if (m_bSubscribedToAskEvents
                || m_bSubscribedToAssetEvents)
            {
                SubscriptionService subscriptionService = SubscriptionService.GetInstance();
                if (subscriptionService != null)
                {
                    if (m_bSubscribedToAssetEvents)
                    {
                        subscriptionService.AssetEvent -= new AssetEventDelegate(ExploreTree_AssetEvent);
                        m_bSubscribedToAssetEvents = false;
                    }

                    if (m_bSubscribedToAskEvents)
                    {
                        subscriptionService.AskEvent -= new AskEventDelegate(ExploreTree_AskEvent);
                        m_bSubscribedToAskEvents = false;
                    }
                }
            }
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.InvokableAssetEventHandler
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        private void InvokableAssetEventHandler(AssetEvent e)
        {
            // Runs on the UI thread, through ExploreTree_AssetEvent. An event for an asset that is
            // not a container only resets the node keyed by that asset's URL, if there is one, so
            // its children are looked up again.
            if (e.Uri.RegisteredType.Category != "container")
            {
                TreeNode tn = FindTreeNodeFromURL(null, e.Uri.URL);
                if (tn != null)
                {
                    SetExplored(tn, false);
                }
                return;
            }

            // asset deleted
            if (e.Event == AssetEvent.AssetEventType.Deleted)
            {
                // A deleted container's node is removed together with all its descendants.
                TreeNode tn = FindTreeNodeFromURL(null, e.Uri.URL);
                if (tn != null)
                {
                    tn.Remove();
                }
            }
            // asset renamed
            else if (e.Event == AssetEvent.AssetEventType.Renamed)
            {
                // The node is found by the old URL, because node Names are the URL strings they
                // were added with. RenameTreeNodeAndDecendents then rewrites that node and every
                // node below it.
                TreeNode tn = FindTreeNodeFromURL(null, e.OldUri.URL);
                if (tn != null)
                {

                    RenameTreeNodeAndDecendents(tn, e.OldUri, e.Uri);
                }
            }
            // asset created
            else if (e.Event == AssetEvent.AssetEventType.Create)
            {
                // The parent location is everything before the last backslash, or before the last
                // slash when there is no backslash. For example, a created location D:\media\clips
                // gives the parent D:\media. A location with no separator leaves the parent
                // location empty.
                string parentsLocation = String.Empty;
                int index = e.Uri.URL.Location.LastIndexOf('\\');
                if (index == -1)
                {
                    index = e.Uri.URL.Location.LastIndexOf('/');
                }
                if (index != -1)
                {
                    parentsLocation = e.Uri.URL.Location.Substring(0, index);
                }

                URL parentURL = new URL(e.Uri.URL.Domain, e.Uri.URL.Device, parentsLocation);
                TreeNode parentTreeNode = FindTreeNodeFromURL(null, parentURL);
                // symbol ':' forcing us to retrieve parent URL here...
                if ((parentTreeNode == null) && (parentsLocation.Contains(":")) && (!parentsLocation.Contains("/")) && (!parentsLocation.Contains("\\")))
                {
                    parentURL = new URL(e.Uri.URL.Domain, e.Uri.URL.Device, "");
                    parentTreeNode = FindTreeNodeFromURL(null, parentURL);
                }
                // AddContainer returns the existing child when its key is already there, so a
                // create event for a container already shown adds nothing.
                if (parentTreeNode != null)
                {
                    AssetInfo asset = new AssetInfo(e.Uri);
                    AddContainer(parentTreeNode, asset);
                }
            }
        }//InvokableAssetEventHandler

        /// <summary>
        /// 
        /// 
        /// ExploreTree.ExploreTree_AssetEvent
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        public void ExploreTree_AssetEvent(AssetEvent e)
        {
            // Called on the subscription service's thread. Invoke blocks that thread until the
            // handler has run on the UI thread. Any exception is swallowed, such as one from
            // invoking on a control whose handle is gone.
            MethodInvoker invoker = null;
            try
            {
                if (invoker == null)
                {
                    invoker = new MethodInvoker(() => InvokableAssetEventHandler(e));
                }
                Invoke(invoker);
            }
            catch
            {
            }
        }//ExploreTree_AssetEvent


        /// <summary>
        /// 
        /// 
        /// ExploreTree.ExploreTree_AskEvent
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        void ExploreTree_AskEvent(AskEvent e)
        {
            // The whole handler, including the node lookups and the Identity.State writes, runs
            // on the UI thread. Calls from the event thread are marshalled there first.
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new MethodInvoker(() => ExploreTree_AskEvent(e)));
                }
                catch
                {
                }
                return;
            }
            // On the UI thread, Control.Invoke with m_updateNodeState runs the handler directly.
            // Each state change is therefore applied before this method returns.
            TreeNode tn = null;
            try
            {
                switch (e.Event)
                {
                    case AskEventType.DomainUp:
                        // A domain event changes only the domain node's state image and resets the
                        // node. The domain's tag is not given a new ServiceState here.
                        tn = FindDomainNode(e.Uri.URL);
                        if (tn != null)
                        {
                            Invoke(m_updateNodeState, new NodeStateInfo(tn, NodeState.Up));
                        }
                        break;
                    case AskEventType.DomainDown:
                        tn = FindDomainNode(e.Uri.URL);
                        if (tn != null)
                        {
                            Invoke(m_updateNodeState, new NodeStateInfo(tn, NodeState.Down));
                        }
                        break;
                    case AskEventType.DeviceUp:
                        // FindDeviceNode may explore the domain node synchronously to find the
                        // device. The Identity's State is updated before the state image, so later
                        // checks see the new value; for example, FoundChildContainersHandler uses
                        // it to choose between the offline mark and the error mark.
                        tn = FindDeviceNode(e.Uri.URL);
                        if (tn != null)
                        {
                            if (tn.Tag is Identity)
                            {
                                (tn.Tag as Identity).State = ServiceState.Online;
                            }
                            Invoke(m_updateNodeState, new NodeStateInfo(tn, NodeState.Up));
                        }
                        break;
                    case AskEventType.DeviceDown:
                        tn = FindDeviceNode(e.Uri.URL);
                        if (tn != null)
                        {
                            if (tn.Tag is Identity)
                            {
                                (tn.Tag as Identity).State = ServiceState.Offline;
                            }
                            Invoke(m_updateNodeState, new NodeStateInfo(tn, NodeState.Down));
                        }
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.FindDomainNode
        /// 
        /// 
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private TreeNode FindDomainNode(URL url)
        {
            // The local root is matched first, by its DomainDescription's domain. Otherwise only
            // the direct children of the remote root are searched, and the first with the same
            // domain wins. Returns null when neither root exists or nothing matches.
            TreeNode retTN = null;
            if ((m_localRoot != null)
                && (m_localRoot.Tag is DomainDescription)
                && ((m_localRoot.Tag as DomainDescription).Uri.URL.Domain == url.Domain)
                )
            {
                retTN = m_localRoot;
            }
            else if (m_remoteRoot != null)
            {
                foreach (TreeNode tn in m_remoteRoot.Nodes)
                {
                    if ((tn.Tag is DomainDescription)
                        && ((tn.Tag as DomainDescription).Uri.URL.Domain == url.Domain)
                        )
                    {
                        retTN = tn;
                        break;
                    }
                }
            }
            return retTN;
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.FindDeviceNode
        /// 
        /// 
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private TreeNode FindDeviceNode(URL url)
        {
            TreeNode retTN = null;

            // A device is looked for only among the direct children of its domain node. An
            // unexplored domain node is explored first, so that its children are present.
            TreeNode domainTN = FindDomainNode(url);
            if (domainTN != null)
            {
                if (IsExplored(domainTN) == false)
                {
                    ExploreNode(domainTN);
                }
                foreach (TreeNode tn in domainTN.Nodes)
                {
                    // A child matches in one of two ways: as an Identity with the same device, or
                    // as a URI-tagged shared location whose URL equals the given one.
                    if ((tn.Tag is Identity) && ((tn.Tag as Identity).Uri.Device == url.Device))
                    {
                        retTN = tn;
                        break;
                    }
                    else if ((tn.Tag is URI) && ((tn.Tag as URI).URL == url))
                    {
                        retTN = tn;
                        break;
                    }
                }
            }
            return retTN;
        }//FindDeviceNode


        /// <summary>
        /// 
        /// 
        /// ExploreTree.RenameTreeNodeAndDecendents
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="oldLeft"></param>
        /// <param name="newLeft"></param>
        private void RenameTreeNodeAndDecendents(TreeNode node, URI oldLeft, URI newLeft)
        {
            // The node is rewritten before its children are visited. Only Names and Tags change,
            // not the child count, so the foreach over node.Nodes is not disturbed.
            ReplaceLeftSideOfURLString(node, oldLeft, newLeft);

            foreach (TreeNode tn in node.Nodes)
            {
                RenameTreeNodeAndDecendents(tn, oldLeft, newLeft);
            }
        }//RenameTreeNodeAndDecendents


        /// <summary>
        /// 
        /// 
        /// ExploreTree.ReplaceLeftSideOfName
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="oldLeftUri"></param>
        /// <param name="newLeftUri"></param>
        /// <returns></returns>
        private bool ReplaceLeftSideOfURLString(TreeNode node, URI oldLeftUri, URI newLeftUri)
        {
            // Both sides are compared as URL strings, the same form used for node Names. Example:
            // renaming location clips to media on the same domain and device. A child at clips/raw
            // becomes media/raw with a new Name and AssetInfo tag, but keeps its Text. The renamed
            // node itself has a Name equal to the old URL string; it gets the new URL, a new tag,
            // and its last segment as Text.
            string oldLeft = oldLeftUri.URL.ToString();
            string newLeft = newLeftUri.URL.ToString();

            if (node == null || string.IsNullOrEmpty(oldLeft) || string.IsNullOrEmpty(newLeft))
            {
                // Thrown for an empty URL string as well as for a null node.
                throw new ArgumentNullException("node", "TreeNode is Null");
            }

            bool success = false;
            // A descendant's location goes on from the old location after a separator. The URL
            // string escapes separators, so its Name does not start with the old URL: it is
            // matched on the locations, gets the new location in front and keeps its text.
            AssetInfo oldNode = node.Tag as AssetInfo;
            if ((node.Name != oldLeft) && (oldNode != null)
                && (oldNode.URI.Domain == oldLeftUri.Domain) && (oldNode.URI.Device == oldLeftUri.Device)
                && (oldNode.URI.Location.StartsWith(oldLeftUri.Location + "/")
                    || oldNode.URI.Location.StartsWith(oldLeftUri.Location + "\\")))
            {
                // The new location is the new prefix plus the rest of the old location after the
                // old prefix, separator included, so media + /raw gives media/raw. AssetID and
                // registered type are carried over from the node's own URI.
                URI nodeUri = new URI(newLeftUri.Domain, newLeftUri.Device,
                                      newLeftUri.Location + oldNode.URI.Location.Substring(oldLeftUri.Location.Length),
                                      oldNode.URI.AssetID, oldNode.URI.RegisteredType);
                node.Name = nodeUri.URL.ToString();
                node.Tag = new AssetInfo(nodeUri);
                return true;
            }

            // Otherwise only the renamed node itself, whose whole Name is the old URL, is a
            // candidate.
            if (node.Name.Length != oldLeft.Length)
            {
                return success;
            }

            // With equal lengths, this test is a full equality of Name and the old URL string. A
            // matching node without an AssetInfo tag is left unchanged and false is returned.
            if ((node.Name.Substring(0, oldLeft.Length) == oldLeft) &&
                (node.Tag is AssetInfo))
            {
                // The remaining substring is empty here, so newName is just newLeft. The node's
                // Text becomes the last location segment of the new URL string.
                string newName = newLeft + node.Name.Substring(oldLeft.Length);
                try
                {
                    node.Name = newLeftUri.URL.ToString();
                    node.Tag = new AssetInfo(newLeftUri);
                    node.Text = ExploreHelper.GetTerminalLocationSegment(newName);
                    success = true;
                }
                catch (System.Exception ex)
                {
                    string strFailText = "Failed to parse new URL in ExploreTree.ReplaceLeftSideOfName()";
                    LogException(strFailText, ex.Message);
                }

            } //if (node.Name.Substring
            return success;
        }//ReplaceLeftSideOfName

        /// <summary>
        /// Key used to differentiate multiple instances of Explore
        /// </summary>
        public string Key
        {
            get { return m_uniqueKey; }
            set { m_uniqueKey = value; }
        }


        /// <summary>
        /// True to allow dragging items to and from this control, false otherwise
        /// </summary>
        public bool AllowDrag
        {
            // OnItemDrag checks this before starting a node drag; drops onto this control are
            // handled whatever its value.
            get { return m_bAllowDrag; }
            set { m_bAllowDrag = value; }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.SetSelectedItem
        /// 
        /// 
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        public bool SetSelectedItem(object selectedItem)
        {
            // Accepts any object GetURLFromObject understands, or a TreeNode. A node already in
            // the tree is explored and selected directly. Otherwise the path is walked down from
            // the device node, exploring each level so the target's node gets created.
            bool bRetVal = false;

            URL url = GetURLFromObject(selectedItem);

            if (url != null)
            {

                TreeNode tn = FindTreeNodeFromURL(null, url);
                if (tn != null)
                {
                    ExploreNode(tn);
                    SelectedNode = tn;
                    bRetVal = true;
                }
                else
                {
                    tn = FindDeviceNode(url);
                    if (tn != null
                        && IsExplored(tn) == false)
                    {
                        if (ExploreNode(tn) == false)
                        {
                            SelectedNode = null;
                            return false;
                        }
                    }
                    else
                    {
                        SelectedNode = null;
                        return false;
                    }

                    // The location is walked one segment at a time under the device node. For two
                    // segments with bodies A and B joined by a slash, the prefixes looked up are A
                    // and then A/B. Each node found becomes the new search root and is explored if
                    // needed. A prefix that is not found leaves tn at the deepest node reached,
                    // and that node is selected.
                    string deviceName;
                    UrlLocationSegment[] segments;
                    if (ExploreHelper.SplitUrlLocationIntoSegments(url.Location, out deviceName, out segments) == false)
                    {
                        SelectedNode = null;
                        return false;
                    }

                    URL parentNodeUrl = new URL(url.Domain, url.Device, String.Empty);

                    StringBuilder location = new StringBuilder();
                    TreeNode retTN = null;
                    foreach (UrlLocationSegment s in segments)
                    {
                        location.Append(s.Body);
                        parentNodeUrl.Location = location.ToString();
                        // Searching below tn, at all levels through Nodes.Find, keeps each match
                        // inside the current branch.
                        retTN = FindTreeNodeFromURL(tn, parentNodeUrl);
                        if (retTN != null)
                        {
                            tn = retTN;
                            if (IsExplored(tn) == false)
                            {
                                if (ExploreNode(tn) == false)
                                {
                                    SelectedNode = null;
                                    return false;
                                }
                            }
                        }
                        location.Append(s.TrailingSeperator);
                    }

                    // Assigning SelectedNode raises the selection events, which fire
                    // SelectedNodeChanged for the chosen node.
                    SelectedNode = tn;
                    bRetVal = (tn != null) ? true : false;
                }
            }
            else if (selectedItem is TreeNode)
            {
                // Find by Name across all levels only confirms that a node with that key is in
                // this tree. The passed node itself is then selected and scrolled into view.
                TreeNode selectedNode = selectedItem as TreeNode;
                TreeNode[] results = Nodes.Find(selectedNode.Name, true);
                if (results.Length > 0)
                {
                    SelectedNode = selectedNode;
                    selectedNode.EnsureVisible();
                    bRetVal = true;
                }
                else
                {
                    SelectedNode = null;
                    bRetVal = false;
                }
            }
            else
            {
                SelectedNode = null;
                bRetVal = false;
            }
            return bRetVal;
        }//SetSelectedItem


        /// <summary>
        /// 
        /// 
        /// ExploreTree.GetURLFromObject
        /// 
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private URL GetURLFromObject(object obj)
        {
            // Tries the known tag types in turn. A string is parsed as a full URI first and as a
            // bare URL second. Anything else, or a string that does not parse, gives null.
            URL url = null;

            if (obj is DomainDescription)
            {
                url = (obj as DomainDescription).Uri.URL;
            }
            else if (obj is AssetInfo)
            {
                url = (obj as AssetInfo).URI.URL;
            }
            else if (obj is Identity)
            {
                url = (obj as Identity).Uri.URL;
            }
            else if (obj is URI)
            {
                url = (obj as URI).URL;
            }
            else if (obj is URL)
            {
                url = obj as URL;
            }
            else if (obj is string)
            {
                string s = obj as string;
                URI uri = null;
                if (URI.TryParse(s, out uri))
                {
                    url = uri.URL;
                }
                else
                {
                    try
                    {
                        url = URL.Parse(s);
                    }
                    catch
                    {

                    }
                }
            }
            return url;
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.FindTreeNodeFromURL
        /// 
        /// 
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        private TreeNode FindTreeNodeFromURL(TreeNode parentNode, URL url)
        {
            TreeNode[] results = null;
            // A fresh URL is built from domain, device and location only, so the search key has
            // the same form as the URL strings node Names were made from.
            URL modUrl = new URL(url.Domain, url.Device, url.Location);
            if (parentNode == null)
            {
                // Nodes.Find with searchAllChildren true looks through every level. When several
                // nodes match, the first one found is returned.
                results = Nodes.Find(modUrl.ToString(), true);
            }
            else
            {
                results = parentNode.Nodes.Find(modUrl.ToString(), true);
            }

            if (results.Length > 0)
            {
                return results[0];
            }

            return null;
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.IsAllowed
        /// 
        /// 
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private bool IsAllowed(ExploreAction action)
        {
            // Without the explore helper, every action is refused.
            if (m_exploreHelper != null)
            {
                return m_exploreHelper.IsActionAllowed(action);
            }

            return false;
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.NavigateUp
        /// 
        /// 
        /// </summary>
        public void NavigateUp()
        {
            if (SelectedNode != null)
            {
                // SetSelectedItem selects a TreeNode only when a node with its Name is found in
                // the tree. Roots have no parent, so nothing happens for them.
                TreeNode tn = SelectedNode;
                TreeNode ptn = tn.Parent;
                if (ptn != null)
                {
                    SetSelectedItem(ptn);
                }
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.RenameFolder
        /// 
        /// 
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="newName"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        public bool RenameFolder(URI uri, string newName, out string reason)
        {
            // The checks run in order: permission, node present, asset manager present, then
            // building the new URI. Each failure sets reason from resources and returns false. If
            // MakeUriWithNewTerminalLocationSegment returns null, the result is false with reason
            // still empty.
            bool bRetVal = false;
            reason = string.Empty;
            if (IsAllowed(ExploreAction.Rename) == false)
            {
                reason = Resources.ExploreError_Rename_Permission_Denied;
                return false;
            }

            TreeNode tn = FindTreeNodeFromURL(null, uri.URL);
            if (tn == null)
            {
                reason = Resources.ExploreError_Folder_Not_Found;
                return false;
            }

            if (m_assetManager == null)
            {
                reason = Resources.ExploreError_AssetManager_Not_Available;
                return false;
            }

            URI newUri = MakeUriWithNewTerminalLocationSegment(uri, newName);
            if (newUri != null)
            {
                try
                {
                    // The asset manager renames first, and tree nodes are updated only after it
                    // succeeds. A failed rename leaves the tree untouched, and the exception
                    // message becomes the reason.
                    m_assetManager.Rename(uri, newUri);
                    reason = Resources.ExploreError_Success;
                    bRetVal = true;
                }
                catch (Exception ex)
                {
                    reason = ex.Message;
                    return false;
                }

                RenameTreeNodeAndDecendents(tn, uri, newUri);
            }
            return bRetVal;
        }


        /// <summary>
        /// 
        /// ExploreTree.MakeUriWithNewTerminalLocationSegment
        /// 
        /// Creates a new URI with a new Terminal Location segment
        /// 
        /// </summary>
        /// <param name="oldUri"></param>
        /// <param name="newTeminalLocationSegment"></param>
        /// <returns></returns>
        private URI MakeUriWithNewTerminalLocationSegment(URI oldUri, string newTeminalLocationSegment)
        {
            URI newUri = null;

            string deviceName;
            UrlLocationSegment[] segments;
            // The location is split into segments, and only the last segment's body is replaced by
            // the new name. The location is then rebuilt from the segments and the device name.
            // Returns null when the split fails, there are no segments, the rebuilt location is
            // empty, or building the URI throws (that failure is logged).
            if (ExploreHelper.SplitUrlLocationIntoSegments(oldUri.Location, out deviceName, out segments))
            {
                if (segments.Length > 0)
                {
                    segments[segments.Length - 1].Body = newTeminalLocationSegment;
                    string newLocation = ExploreHelper.RebuildLocationFromSegments(segments, deviceName);
                    if (string.IsNullOrEmpty(newLocation) == false)
                    {
                        try
                        {
                            newUri = new URI(oldUri.Domain, oldUri.Device, newLocation,
                                             oldUri.AssetID, oldUri.RegisteredType);
                        }
                        catch (System.Exception ex)
                        {
                            string strFailText = "Failed to create a new URI in ExploreTree.MakeUriWithNewLocation()";
                            LogException(strFailText, ex.Message);
                        }
                    }
                }
            }

            return newUri;
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.Load
        /// 
        /// 
        /// </summary>
        /// <returns></returns>
        public bool Load()
        {
            // Clears the tree and asks the ask service for all domains. The local domain becomes
            // LOCAL_ROOT with its devices, and each remote domain becomes a child of REMOTE_ROOT.
            // Returns true if at least one domain was added; a failed lookup is logged and gives
            // false.
            Nodes.Clear();
            bool bRetVal = false;

            if (m_askService != null)
            {
                DomainDescription[] dd = null;
                try
                {
                    dd = m_askService.GetDomainDescriptions();
                }
                catch (System.Exception ex)
                {
                    string strFailText = "Failed to GetDomainDescriptions() in ExploreTree.Load()";
                    LogException(strFailText, ex.Message);
                }

                if (dd != null)
                {
                    foreach (DomainDescription d in dd)
                    {
                        if (d.DomainType == DomainType.Local)
                        {
                            if (AddLocalDomainAndDevices(d))
                            {
                                bRetVal = true;
                            }
                        }
                        else if (d.DomainType == DomainType.Remote)
                        {
                            if (AddRemoteDomain(d))
                            {
                                bRetVal = true;
                            }
                        }
                    }
                }
            }
            return bRetVal;
        }//Load


        /// <summary>
        /// 
        /// 
        /// ExploreTree.GetLocalDomain
        /// 
        /// 
        /// </summary>
        /// <returns></returns>
        private DomainDescription GetLocalDomain()
        {
            // Returns the first domain of type Local. Returns null when the service is missing,
            // the call fails (logged), or no domain is local.
            DomainDescription domain = null;

            if (m_askService != null)
            {
                DomainDescription[] dd = null;
                try
                {
                    dd = m_askService.GetDomainDescriptions();
                }
                catch (System.Exception ex)
                {
                    string strFailText = "Failed to GetDomainDescriptions() in ExploreTree.GetLocalDomain()";
                    LogException(strFailText, ex.Message);
                }

                if (dd != null)
                {
                    foreach (DomainDescription d in dd)
                    {
                        if (d.DomainType == DomainType.Local)
                        {
                            domain = d;
                            break;
                        }
                    }
                }
            }

            return domain;
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.GetRemoteDomains
        /// 
        /// 
        /// </summary>
        /// <returns></returns>
        private DomainDescription[] GetRemoteDomains()
        {
            // The result is never null. An empty array stands for no service, a failed call
            // (logged), or no remote domains.
            List<DomainDescription> list = new List<DomainDescription>();

            if (m_askService != null)
            {
                DomainDescription[] dd = null;
                try
                {
                    dd = m_askService.GetDomainDescriptions();
                }
                catch (System.Exception ex)
                {
                    string strFailText = "Failed to GetDomainDescriptions() in ExploreTree.GetRemoteDomains()";
                    LogException(strFailText, ex.Message);
                }

                if (dd != null)
                {
                    foreach (DomainDescription d in dd)
                    {
                        if (d.DomainType == DomainType.Remote)
                        {
                            list.Add(d);
                        }
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddLocalDomainAndDevices
        /// 
        /// 
        /// </summary>
        /// <param name="dd"></param>
        /// <returns></returns>
        private bool AddLocalDomainAndDevices(DomainDescription dd)
        {
            bool bRetVal = false;
            if((dd != null) && (dd.Uri != null))
            {
                // The root node is made only once. AddLocalRootNode also stores the domain in
                // m_localDomain, which AddLocalAssetProviders needs for its query.
                if (m_localRoot == null)
                {
                    AddLocalRootNode(dd);
                }
                if (AddLocalAssetProviders())
                {
                    SetExplored(m_localRoot, true);
                    bRetVal = true;
                }
            }
            return bRetVal;
        }

        private bool AddLocalAssetProviders()
        {
            bool bRetVal = false;
            if (m_assetManager != null)
            {
                if (m_localRoot != null)
                {
                    // Existing children, including the Empty placeholder, are removed, so the
                    // device list is rebuilt from scratch.
                    if (m_localRoot.Nodes.Count > 0)
                    {
                        m_localRoot.Nodes.Clear();
                    }

                    // A failed query leaves devices null, and the method then returns false.
                    Identity[] devices = null;
                    try
                    {
                        devices = m_assetManager.GetAssetProviders(m_localDomain.Uri);
                    }
                    catch (System.Exception) { }
                    

                    if (devices != null)
                    {
                        foreach (Identity device in devices)
                        {
                            // Proxy devices are left out of the tree.
                            if (device.Uri.RegisteredType != ManagedDevices.ProxyRegisteredType)
                            {
                                AddLocalDevice(m_localRoot, device);
                            }
                        }
                        // Marking the root explored after the devices are added is what lets it
                        // expand. Each device added through AddLocalDevice is left unexplored with
                        // its own placeholder.
                        SetExplored(m_localRoot, true);
                        bRetVal = true;
                    }
                }
            }

            return bRetVal;
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddLocalRootNode
        /// 
        /// 
        /// </summary>
        /// <param name="dd"></param>
        /// <returns></returns>
        private bool AddLocalRootNode(DomainDescription dd)
        {
            bool bRetVal = false;
            if (m_askService != null)
            {
                int iconIndex = -1;

                try
                {
                    iconIndex = m_askService.RegisteredTypeImageList.GetImageIndex(MAMUISharedResourceManager.SharedIcons.LocalDomain);
                }
                catch (System.Exception) { }

                string strLocation = Resources.Device_Location_Local;
                // Inserted at position 0 with the key LOCAL_ROOT, the name the rest of the control
                // uses to recognise it. An icon lookup that throws leaves the index at -1.
                m_localRoot = Nodes.Insert(0, "LOCAL_ROOT", strLocation, iconIndex, iconIndex);
                if (m_localRoot != null)
                {
                    m_localRoot.Tag = dd;
                    m_localDomain = dd;
                    bRetVal = true;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddRemoteDomain
        /// 
        /// 
        /// </summary>
        /// <param name="dd"></param>
        /// <returns></returns>
        private bool AddRemoteDomain(DomainDescription dd)
        {
            // The REMOTE_ROOT node is made on first use. Each domain becomes a child keyed by its
            // URL string, with the green state image when Online and the red ball otherwise.
            if (m_remoteRoot == null)
            {
                AddRemoteRootNode();
            }

            TreeNode tn = null;
            if (m_remoteRoot != null)
            {
                int imageIndex = -1;
                try
                {
                    imageIndex = m_askService.RegisteredTypeImageList.GetImageIndex(MAMUISharedResourceManager.SharedIcons.RemoteDomain);
                }
                catch (System.Exception) { }

                int selectedIndex = imageIndex;

                tn = m_remoteRoot.Nodes.Add(dd.Uri.URL.ToString(), dd.Name, imageIndex, selectedIndex);
                if (tn != null)
                {
                    tn.Tag = dd;
                    tn.StateImageIndex = ((dd.State == ServiceState.Online) ? 1 : 0);
                    // The domain is left unexplored with a placeholder. HasChildNodesThread skips
                    // domain nodes, so shared locations are fetched only when the domain is
                    // explored or selected.
                    SetExplored(tn, false);
                }
            }
            if (tn != null)
            {
                // The remote root is marked explored once it has a child, which removes its
                // placeholder.
                SetExplored(m_remoteRoot, true);
            }
            return (tn == null) ? false : true;
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddRemoteRootNode
        /// 
        /// 
        /// </summary>
        /// <returns></returns>
        private bool AddRemoteRootNode()
        {
            bool bRetVal = false;

            int iconIndex = -1;
            try
            {
                iconIndex = m_askService.RegisteredTypeImageList.GetImageIndex(MAMUISharedResourceManager.SharedIcons.AllRemoteDomains);
            }
            catch (System.Exception) { }

            string strLocation = Resources.Device_Location_Remote;
            // The root is added unexplored with a placeholder, so it shows an expand button. The
            // background probe queued for it returns at once for REMOTE_ROOT.
            m_remoteRoot = Nodes.Add("REMOTE_ROOT", strLocation, iconIndex, iconIndex);
            if (m_remoteRoot != null)
            {
                SetExplored(m_remoteRoot, false);
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.ExploreLocalRoot
        /// 
        /// 
        /// </summary>
        private void ExploreLocalRoot()
        {
            // Re-explores LOCAL_ROOT: the local domain is fetched again and the device list
            // rebuilt. The root is expanded only when devices were obtained.
            DomainDescription d = GetLocalDomain();
            if (d != null)
            {
                m_localDomain = d;
                if (AddLocalAssetProviders())
                {
                    m_localRoot.Expand();
                }
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.ExploreRemoteRoot
        /// 
        /// 
        /// </summary>
        private void ExploreRemoteRoot()
        {
            // Adds each remote domain again under REMOTE_ROOT and expands the root after each
            // successful add. On the OnExploreNode path, SetExplored(false) has already cleared
            // the root's children, so domains are not doubled there.
            DomainDescription[] dd = GetRemoteDomains();

            foreach (DomainDescription d in dd)
            {
                if (AddRemoteDomain(d))
                {
                    m_remoteRoot.Expand();
                }
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.ExploreRemoteDomain
        /// 
        /// 
        /// </summary>
        /// <param name="parentNode"></param>
        private void ExploreRemoteDomain(TreeNode parentNode)
        {
            if (IsExplored(parentNode) == false)
            {
                if (parentNode.Tag is DomainDescription)
                {
                    // Shared locations are fetched synchronously on the UI thread, under a wait
                    // cursor.
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    DomainDescription dd = parentNode.Tag as DomainDescription;
                    URI[] sharedLocations = null;

                    try
                    {
                        sharedLocations = m_assetManager.GetSharedLocations(dd.Uri);
                    }
                    catch (System.Exception ex)
                    {
                        LogException("Failed to GetSharedLocations in ExploreTree.ExploreSharedFolders()", ex.Message);

                        // On failure the node stays unexplored, and its ToolTipText becomes the
                        // generic error text. OnNodeMouseHover recognises that text and puts the
                        // domain error message at the top of the tip.
                        MessageBoxEx.Show(this, Resources.ExploreError_Remote_Domain, ex,
                                        Resources.ExploreError_Remote_Domain_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        SetExplored(parentNode, false);
                        parentNode.ToolTipText = Resources.ExploreError_Generic_Error_Tip;
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return;
                    }

                    foreach (URI u in sharedLocations)
                    {
                        // Each shared location becomes a URI-tagged folder child, keyed by its URL
                        // string and titled by its location. Leaving it unexplored queues a
                        // background probe for its containers.
                        TreeNode tn = parentNode.Nodes.Add(u.URL.ToString(), u.Location, m_normalFolderIconIndex, m_selectedFolderIconIndex);
                        if (tn != null)
                        {
                            tn.Tag = u;
                            SetExplored(tn, false);
                        }
                    }
                    SetExplored(parentNode, true);
                    if (IsExplored(parentNode))
                    {
                        parentNode.Expand();
                    }
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
        }//ExploreRemoteDomain


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddLocalDevice
        /// 
        /// 
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public TreeNode AddLocalDevice(TreeNode parentNode, Identity device)
        {
            TreeNode tn = null;

            // Initialize must have run first, because the icon comes from the ask service's image
            // list by the device's registered type.
            int imageIndex = m_askService.RegisteredTypeImageList.GetImageIndex(device.Uri.RegisteredType);

            int selectedIndex = imageIndex;

            tn = parentNode.Nodes.Add(device.Uri.URL.ToString(), device.Name, imageIndex, selectedIndex);
            if (tn != null)
            {
                tn.Tag = device;
                // Online devices get the green state image and all others the red ball.
                // SetExplored(false) then adds the placeholder and queues the container probe.
                tn.StateImageIndex = ((device.State == ServiceState.Online) ? 1 : 0);
                SetExplored(tn, false);
            }
            return tn;
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddContainer
        /// 
        /// 
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="asset"></param>
        /// <returns></returns>
        private TreeNode AddContainer(TreeNode parentNode, AssetInfo asset)
        {
            TreeNode tn = null;

            // A container whose location has no terminal segment is skipped, and null is returned.
            string name = ExploreHelper.GetTerminalLocationSegment(asset.URI.URL.Location);
            if (string.IsNullOrEmpty(name) == false)
            {
                // Keys are URL strings, so a container already under this parent is returned
                // instead of being added twice. ContainsKey looks only at direct children.
                if (parentNode.Nodes.ContainsKey(asset.URI.URL.ToString()))
                {
                    return parentNode.Nodes[asset.URI.URL.ToString()];
                }

                tn = parentNode.Nodes.Add(asset.URI.URL.ToString(), name, m_normalFolderIconIndex, m_selectedFolderIconIndex);
                if (tn != null)
                {
                    tn.Tag = asset;
                    SetExplored(tn, false);
                }
            }
            return tn;
        }//AddContainer


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnContextMenuOpening
        /// 
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu is built for the node under the mouse, not the selected node. It is
            // cancelled when there is no node there or GetContextMenuActions adds nothing. The
            // node is remembered for the click handlers through ContextMenuNode.
            TreeNode node = GetNodeAt(this.PointToClient(Control.MousePosition));
            e.Cancel = false;

            if (node == null)
            {
                e.Cancel = true;
                return;
            }

            if (!GetContextMenuActions(node, IsOnline(node)))
            {
                e.Cancel = true;
                return;
            }

            m_nodeClickedForContextMenu = node;
        }
        /// <summary>
        /// Set only when the menu opens, and read once through ContextMenuNode.
        /// </summary>
        private TreeNode m_nodeClickedForContextMenu;

        private TreeNode ContextMenuNode
        {
            // Returns the node remembered at menu opening once, then clears it. Later calls fall
            // back to the selected node.
            get
            {
                if (m_nodeClickedForContextMenu != null)
                {
                    TreeNode copy = m_nodeClickedForContextMenu;
                    m_nodeClickedForContextMenu = null;
                    return copy;
                }
                return SelectedNode;
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.GetContextMenuItems
        /// 
        /// 
        /// </summary>
        /// <param name="groups"></param>
        /// <returns></returns>
        public ToolStripItem[] GetContextMenuItems(MenuGroups groups)
        {
            // Builds the items for one menu group from the current context menu. When the menu is
            // not open, it is first rebuilt for the selected node, so the items match the
            // selection.
            TreeNode node = SelectedNode;
            if (node == null)
            {
                return new ToolStripItem[] { };
            }

            if (m_contextMenu.Visible == false)
            {
                GetContextMenuActions(node, IsOnline(node));
            }

            List<ToolStripItem> items = new List<ToolStripItem>();

            // Separators are kept only between included items. Starting the flag as true drops a
            // leading separator, and a separator after another separator or after skipped items is
            // dropped. Example: A (this group), separator, B (other group), separator, C (this
            // group) gives A, separator, C.
            bool bLastToolStripSeparator = true;
            foreach (ToolStripItem tsi in m_contextMenu.Items)
            {
                if (tsi is ToolStripMenuItem)
                {
                    if ((MenuGroups)tsi.Tag == groups)
                    {
                        items.Add(tsi);
                        bLastToolStripSeparator = false;
                    }
                }
                else if (tsi is ToolStripSeparator)
                {
                    // there is an issue here --
                    // the group separator appears in all groups, but since we cant 
                    // keep track of the group (it isnt a MAMUIControlBase.MenuGroup)
                    // we just have to not add ToolStripSeparators that were at the 
                    // end with no groups following them. This isnt perfect but 
                    // serves the purpose.
                    if (bLastToolStripSeparator == false)
                    {
                        items.Add(new ToolStripSeparator());
                        bLastToolStripSeparator = true;
                    }
                }
            }
            // A separator left at the end by the loop is removed.
            if (items.Count > 1)
                if (items[items.Count - 1] is ToolStripSeparator)
                {
                    items.RemoveAt(items.Count - 1);
                }
            return items.ToArray();
        }//GetContextMenuItems


        /// <summary>
        /// 
        /// 
        /// ExploreTree.GetContextMenuActions
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="bEnabled"></param>
        /// <returns></returns>
        private bool GetContextMenuActions(TreeNode node, bool bEnabled)
        {
            bool bRetVal = false;

            if (node != null)
            {
                // Rebuilds the shared menu from scratch for the node's kind. Returns whether
                // anything usable was added; OnContextMenuOpening cancels the menu on false.
                m_contextMenu.Items.Clear();

                bool bLastMenuItemIsSeparator = false;

                // Roots are recognised by key before tags are looked at, because the local root's
                // tag is also a DomainDescription. LOCAL_ROOT gets Explore and Properties;
                // REMOTE_ROOT gets Explore.
                if (node.Name == "LOCAL_ROOT") // Local Root
                {
                    if (AddExploreMenuItem(node, bEnabled, false))
                    {
                        bLastMenuItemIsSeparator = true;
                        bRetVal = true;
                    }

                    if (AddPropertiesMenuItem(bEnabled, bLastMenuItemIsSeparator))
                    {
                        bRetVal = true;
                    }
                }
                else if (node.Name == "REMOTE_ROOT") // Remote Root
                {
                    if (AddExploreMenuItem(node, bEnabled, false))
                    {
                        bLastMenuItemIsSeparator = true;
                        bRetVal = true;
                    }
                }
                else
                {
                    if (node.Tag is Identity) // Domain or Device
                    {
                        // An Identity tag that is also a DomainDescription gets Explore only.
                        // Other Identity tags get Explore, the asset actions and Properties.
                        if (node.Tag is DomainDescription)
                        {
                            if (AddExploreMenuItem(node, bEnabled, false))
                            {
                                bLastMenuItemIsSeparator = true;
                                bRetVal = true;
                            }
                        }
                        else
                        {
                            if (AddExploreMenuItem(node, bEnabled, false))
                            {
                                m_contextMenu.Items.Add(new ToolStripSeparator());
                                bLastMenuItemIsSeparator = false;
                            }

                            // The asset action menu is pointed at the device's own URI before its
                            // items are copied in.
                            m_assetActionMenu.SetAssets(new AssetInfo[] { new AssetInfo((node.Tag as Identity).Uri) });

                            m_contextMenu.Items.AddRange(m_assetActionMenu.ToolStripItems);
                            m_contextMenu.Items.Add(new ToolStripSeparator());
                            bLastMenuItemIsSeparator = false;


                            // When the node is offline, every menu item added so far is disabled,
                            // the Explore item and the asset actions alike. Properties is added
                            // afterwards and gets the same flag through its own parameter.
                            if (bEnabled == false)
                            {
                                foreach (ToolStripItem o in m_contextMenu.Items)
                                {
                                    if (o is ToolStripMenuItem)
                                    {
                                        (o as ToolStripMenuItem).Enabled = false;
                                    }
                                }
                            }

                            AddPropertiesMenuItem(bEnabled, false);

                            bRetVal = true;
                        }
                    }
                    else if (node.Tag is AssetInfo) // Container
                    {
                        m_assetActionMenu.SetAssets(new AssetInfo[] { node.Tag as AssetInfo });

                        m_contextMenu.Items.AddRange(m_assetActionMenu.ToolStripItems);
                        m_contextMenu.Items.Add(new ToolStripSeparator());
                        bLastMenuItemIsSeparator = false;

                        if (bEnabled == false)
                        {
                            foreach (ToolStripItem o in m_contextMenu.Items)
                            {
                                if (o is ToolStripMenuItem)
                                {
                                    (o as ToolStripMenuItem).Enabled = false;
                                }
                            }
                        }

                        // The separator flags are passed as false because a separator was just
                        // added after the asset actions.
                        AddAddToPersonalFavoritesMenuItem(bEnabled, false);

                        AddAddToGlobalFavoritesMenuItem(bEnabled, false);

                        bRetVal = true;
                    }
                    else if (node.Tag is URI) // Folder
                    {
                        if (AddExploreMenuItem(node, bEnabled, false))
                        {
                            bLastMenuItemIsSeparator = true;
                            bRetVal = true;
                        }

                        // An Explore item added before sets the flag, so a separator goes between
                        // it and the favorites items.
                        if (AddAddToPersonalFavoritesMenuItem(bEnabled, bLastMenuItemIsSeparator))
                        {
                            bLastMenuItemIsSeparator = false;
                            bRetVal = true;
                        }

                        if (AddAddToGlobalFavoritesMenuItem(bEnabled, bLastMenuItemIsSeparator))
                        {
                            bLastMenuItemIsSeparator = true;
                            bRetVal = true;
                        }
                    }
                }//else (node.Name==....

            }

            return bRetVal;
        }//GetContextMenuActions


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddExploreMenuItem
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="bEnabled"></param>
        /// <param name="bAddSeparatorFirst"></param>
        /// <returns></returns>
        private bool AddExploreMenuItem(TreeNode node, bool bEnabled, bool bAddSeparatorFirst)
        {
            bool bRetVal = false;

            if (IsAllowed(ExploreAction.Explore))
            {
                if (bAddSeparatorFirst)
                {
                    m_contextMenu.Items.Add(new ToolStripSeparator());
                }

                // The caption is the explore text for an unexplored node and the re-explore text
                // otherwise. Both items have the same name and handler. The Operations tag lets
                // GetContextMenuItems put them in that group.
                if (IsExplored(node) == false)
                {
                    ToolStripMenuItem tsmi = m_contextMenu.Items.Add(Resources.ExploreAction_Explore) as ToolStripMenuItem;
                    if (tsmi != null)
                    {
                        if (bEnabled == false)
                        {
                            tsmi.Enabled = false;
                        }
                        tsmi.Tag = MenuGroups.Operations;
                        tsmi.Click += new EventHandler(Explore_Click);
                        tsmi.Name = ExploreAction.Explore.ToString();
                        bRetVal = true;
                    }
                }
                else
                {
                    ToolStripMenuItem tsmi = m_contextMenu.Items.Add(Resources.ExploreAction_ReExplore) as ToolStripMenuItem;
                    if (tsmi != null)
                    {
                        if (bEnabled == false)
                        {
                            tsmi.Enabled = false;
                        }
                        tsmi.Tag = MenuGroups.Operations;
                        tsmi.Click += new EventHandler(Explore_Click);
                        tsmi.Name = ExploreAction.Explore.ToString();
                        bRetVal = true;
                    }
                }
            }
            return bRetVal;
        }//AddExploreMenuItem


        /// <summary>
        /// 
        /// 
        /// ExploreTree.Explore_Click
        /// 
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Explore_Click(object sender, EventArgs e)
        {
            // ContextMenuNode gives the node the menu was opened on, or falls back to the
            // selection when the menu was not opened on a node.
            OnExploreNode(this.ContextMenuNode);
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddPropertiesMenuItem
        /// 
        /// 
        /// </summary>
        /// <param name="bEnabled"></param>
        /// <param name="bAddSeparatorFirst"></param>
        /// <returns></returns>
        private bool AddPropertiesMenuItem(bool bEnabled, bool bAddSeparatorFirst)
        {
            bool bRetVal = false;

            // When the explore helper does not allow Properties, nothing is added and false is
            // returned.
            if (IsAllowed(ExploreAction.Properties))
            {
                if (bAddSeparatorFirst)
                {
                    m_contextMenu.Items.Add(new ToolStripSeparator());
                }

                ToolStripMenuItem tsmi = m_contextMenu.Items.Add(Resources.ExploreAction_Properties) as ToolStripMenuItem;
                if (tsmi != null)
                {
                    if (bEnabled == false)
                    {
                        tsmi.Enabled = false;
                    }
                    tsmi.Tag = MenuGroups.Operations;
                    tsmi.Name = ExploreAction.Properties.ToString();
                    tsmi.Click += new EventHandler(Properties_Click);
                    KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Properties, tsmi);
                    bRetVal = true;
                }
            }
            return bRetVal;
        }//AddPropertiesMenuItem


        /// <summary>
        /// 
        /// 
        /// ExploreTree.Properties_Click
        /// 
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Properties_Click(object sender, EventArgs e)
        {
            OnShowPropertiesDialog(this.ContextMenuNode);
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddAddToPersonalFavoritesMenuItem
        /// 
        /// 
        /// </summary>
        /// <param name="bEnabled"></param>
        /// <param name="bAddSeparatorFirst"></param>
        /// <returns></returns>
        private bool AddAddToPersonalFavoritesMenuItem(bool bEnabled, bool bAddSeparatorFirst)
        {
            bool bRetVal = false;
            if (IsAllowed(ExploreAction.AddToPersonalFavorites))
            {
                if (bAddSeparatorFirst)
                {
                    m_contextMenu.Items.Add(new ToolStripSeparator());
                }

                ToolStripMenuItem tsmi = m_contextMenu.Items.Add(Resources.ExploreAction_AddToFavorites) as ToolStripMenuItem;
                if (tsmi != null)
                {
                    if (bEnabled == false)
                    {
                        tsmi.Enabled = false;
                    }
                    tsmi.Tag = MenuGroups.Operations;
                    tsmi.Name = ExploreAction.AddToPersonalFavorites.ToString();
                    tsmi.Click += new EventHandler(AddToPersonalFavorites_Click);
                    KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.AddToPersonalFavorites, tsmi);
                    bRetVal = true;
                }
            }
            return bRetVal;
        }//AddAddToPersonalFavoritesMenuItem


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddAddToPersonalFavorites_Click
        /// 
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddToPersonalFavorites_Click(object sender, EventArgs e)
        {
            OnAddToPersonalFavorites(this.ContextMenuNode);
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddAddToGlobalFavoritesMenuItem
        /// 
        /// 
        /// </summary>
        /// <param name="bEnabled"></param>
        /// <param name="bAddSeparatorFirst"></param>
        /// <returns></returns>
        private bool AddAddToGlobalFavoritesMenuItem(bool bEnabled, bool bAddSeparatorFirst)
        {
            bool bRetVal = true;

            if (IsAllowed(ExploreAction.AddToGlobalFavorites))
            {
                if (bAddSeparatorFirst)
                {
                    m_contextMenu.Items.Add(new ToolStripSeparator());
                }

                ToolStripMenuItem tsmi = m_contextMenu.Items.Add(Resources.ExploreAction_AddToGlobalFavorites) as ToolStripMenuItem;
                if (tsmi != null)
                {
                    if (bEnabled == false)
                    {
                        tsmi.Enabled = false;
                    }
                    tsmi.Tag = MenuGroups.Operations;
                    tsmi.Name = ExploreAction.AddToGlobalFavorites.ToString();
                    tsmi.Click += new EventHandler(AddToGlobalFavorites_Click);
                    bRetVal = true;
                }
            }
            return bRetVal;
        }//AddAddToGlobalFavoritesMenuItem


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddAddToGlobalFavorites_Click
        /// 
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddToGlobalFavorites_Click(object sender, EventArgs e)
        {
            OnAddToGlobalFavorites(this.ContextMenuNode);
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnAddToPersonalfavorites
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        private void OnAddToPersonalFavorites(TreeNode node)
        {
            // Permission is checked again at click time. Only container (AssetInfo) and shared
            // folder (URI) nodes give a URI; other nodes raise nothing.
            if (node == null || m_addToFavorites == null || IsAllowed(ExploreAction.AddToPersonalFavorites) == false)
            {
                return;
            }

            URI uri = null;
            if (node.Tag is AssetInfo)
            {
                uri = (node.Tag as AssetInfo).URI;
            }
            else if (node.Tag is URI)
            {
                uri = node.Tag as URI;
            }

            if (uri != null)
            {
                m_addToFavorites(FavoriteGroups.Personal, uri);
            }
        }//OnAddToPersonalFavorites


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnAddToGlobalFavorites
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        private void OnAddToGlobalFavorites(TreeNode node)
        {
            if (node == null || m_addToFavorites == null || IsAllowed(ExploreAction.AddToGlobalFavorites) == false)
            {
                return;
            }

            URI uri = null;
            if (node.Tag is AssetInfo)
            {
                uri = (node.Tag as AssetInfo).URI;
            }
            else if (node.Tag is URI)
            {
                uri = node.Tag as URI;
            }

            if (uri != null)
            {
                m_addToFavorites(FavoriteGroups.Global, uri);
            }
        }//OnAddToGlobalFavorites


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnRenameContainer
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        private void OnRenameContainer(TreeNode node)
        {
            // Starts in-place editing; OnBeforeLabelEdit then decides whether the edit may go on.
            if (node != null)
            {
                node.BeginEdit();
            }
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnShowPropertiesDialog
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        private void OnShowPropertiesDialog(TreeNode node)
        {
            if (node == null || IsAllowed(ExploreAction.Properties) == false)
            {
                return;
            }

            if (node.Name == "LOCAL_ROOT")
            {
                // The array has one slot per child of LOCAL_ROOT, in child order. Children without
                // an Identity tag, such as the Empty placeholder, leave a null slot.
                Identity[] ids = new Identity[node.Nodes.Count];
                int i = 0;
                foreach (TreeNode tn in node.Nodes)
                {
                    if (tn.Tag is Identity)
                    {
                        ids[i] = tn.Tag as Identity;
                    }
                    else
                    {
                        ids[i] = null;
                    }
                    ++i;
                }

                Properties.LocalDomainPropertiesDialog pDlg = new Properties.LocalDomainPropertiesDialog();
                pDlg.LoadDeviceProperties(ids);
                pDlg.ShowDialog(this);
            }
            else if (node.Tag is DomainDescription)
            {
                // no properties dialog for domains
                return;
            }
            else if (node.Tag is Identity)
            {
                // Device nodes open the device dialog modally over this control.
                Properties.DevicePropertiesDlg pDlg = new Properties.DevicePropertiesDlg();
                pDlg.LoadDeviceProperties(node.Tag as Identity);
                pDlg.ShowDialog(this);
            }
        }
        #endregion Methods

        #region Events

        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnExploreNode
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        private void OnExploreNode(TreeNode node)
        {
            if (node != null)
            {
                // Re-explores on demand. An explored node is reset first, which collapses it,
                // drops its children and queues a background probe. The probe's later result is
                // ignored, because FoundChildContainersHandler returns for a node that is already
                // explored.
                if (IsExplored(node))
                {
                    SetExplored(node, false);
                }

                // Three steps empty the listener's view before new results arrive: the selection
                // is cleared, any running child fetch is cancelled, and SelectedNodeChanged is
                // raised with an empty title and key and a null list.
                SelectedNode = null;

                if (m_getChildrenThread != null)
                {
                    if (m_getChildrenThread.IsAlive)
                    {
                        m_getChildrenThreadNode = null;
                        m_getChildrenThreadKiller.Set();
                    }
                    m_getChildrenThread = null;
                }

                if (m_selectedNodeChanged != null)
                {
                    string strListTitle = "";
                    string strListKey = "";

                    m_selectedNodeChanged(strListTitle, null, strListKey);
                }

                ExploreNode(node);
                // Selecting the node again raises the selection events, which restart the child
                // fetch for the freshly explored node.
                SelectedNode = node;
            }
        }//OnExploreNode


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnContextMenuClosed
        /// 
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // A node stored in m_beginEditOnContextMenuClose starts label editing only after the
            // menu has gone. The field is cleared either way.
            if (m_beginEditOnContextMenuClose != null)
            {
                m_beginEditOnContextMenuClose.BeginEdit();
            }
            m_beginEditOnContextMenuClose = null;

            // Invalidating the parent is posted, so it runs after the menu has finished closing
            // and repaints whatever the menu covered.
            BeginInvoke(new MethodInvoker(InvalidateParent));
        }//OnContextMenuClosed


        /// <summary>
        /// 
        /// 
        /// ExploreTree.FinishedGettingChildren
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        private void FinishedGettingChildren(TreeNode node)
        {
            // Runs on the UI thread, posted from GetChildren. A result for a node that is no
            // longer current is dropped; that happens when the fetch was cancelled or another node
            // was selected.
            if (node != m_getChildrenThreadNode)
            {
                return;
            }

            // Once the node is marked explored, GotMoreChildren stops adding containers to it, and
            // a later background probe result is ignored.
            SetExplored(node, true);

            URI nodeURI = GetNodeURI(node);
            if (m_endGetChildren != null)
            {
                m_endGetChildren(nodeURI.ToString());
            }
        }//FinishedGettingChildren


        /// <summary>
        /// 
        /// 
        /// ExploreTree.GotMoreChildren
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="assets"></param>
        private void GotMoreChildren(TreeNode node, AssetInfo[] assets)
        {
            if (node != m_getChildrenThreadNode)
            {
                return;
            }

            // While the node is unexplored, the containers in each batch are added as child nodes.
            // Once it is explored, the tree is left alone and only the listeners get the batch.
            if (IsExplored(node) == false)
            {
                AddContainersAsChildren(node, assets);
            }

            URI nodeURI = GetNodeURI(node);
            if (m_moreChildren != null)
            {
                m_moreChildren(assets, nodeURI.ToString());
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.FireSelectedNodeChangedEvent
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        private void FireSelectedNodeChangedEvent(TreeNode node)
        {
            // Nothing happens when there is no selection, no listener, or the one-shot flag was
            // cleared by a drag. The flag is set back to true at the end in every case.
            if (SelectedNode != null
                && m_selectedNodeChanged != null && m_bFireSelectionChanged)
            {
                ArrayList assets = new ArrayList();
                URI assetURI = null;
                string strListTitle = string.Empty;
                string strListKey = string.Empty;

                // Root nodes list their direct children's tags straight away, with an empty key.
                if (node.Name == "LOCAL_ROOT"
                    || node.Name == "REMOTE_ROOT")
                {
                    foreach (TreeNode asset in node.Nodes)
                    {
                        assets.Add(asset.Tag);
                    }
                    strListTitle = Resources.AssetListTitle_Explore;
                    strListTitle += node.Text;
                    if (m_selectedNodeChanged != null)
                    {
                        m_selectedNodeChanged(strListTitle, assets.ToArray(), string.Empty);
                    }
                }

                else if (node.Tag is DomainDescription) // Remote Domain
                {
                    // A remote domain is explored synchronously if needed. Its shared locations'
                    // tags are then listed, with the domain URI as the key.
                    if (IsExplored(node) == false)
                    {
                        ExploreRemoteDomain(node);
                    }
                    foreach (TreeNode asset in node.Nodes)
                    {
                        assets.Add(asset.Tag);
                    }
                    strListTitle = Resources.AssetListTitle_Explore;
                    strListTitle += node.Text;
                    strListKey = (node.Tag as DomainDescription).Uri.ToString();
                    if (m_selectedNodeChanged != null)
                    {
                        m_selectedNodeChanged(strListTitle, assets.ToArray(), strListKey);
                    }
                }
                else if (m_bContainerSelector == false)
                {
                    // get the children async
                    if (m_getChildrenThread != null)
                    {
                        if (m_getChildrenThread.IsAlive)
                        {
                            // A fetch still running for another node is cancelled before the new
                            // thread is made. Clearing the current node makes its posted batches
                            // drop, and the event ends its loop.
                            m_getChildrenThreadNode = null;
                            m_getChildrenThreadKiller.Set();
                        }
                        m_getChildrenThread = null;
                    }

                    // scoped this way because SetStartInfo wasnt working...
                    m_getChildrenThread = new Thread(new ParameterizedThreadStart(GetChildren));
                    // The thread runs in the background so it does not keep the process alive. A
                    // new kill event is made for each fetch, so setting an old one later cannot
                    // stop this one.
                    m_getChildrenThread.IsBackground = true;
                    m_getChildrenThreadKiller = new ManualResetEvent(false);
                    // The node is recorded before the thread starts, so the first batch it posts
                    // already matches.
                    m_getChildrenThreadNode = node;

                    assetURI = GetNodeURI(node);
                    if (assetURI != null)
                    {
                        strListTitle = Resources.AssetListTitle_Explore;
                        strListTitle += node.Text;
                        strListKey = assetURI.ToString();
                    }
                    if (m_beginGetChildren != null)
                    {
                        m_beginGetChildren(strListTitle, assetURI.ToString());
                    }

                    // The kill event and the node travel to GetChildren as an object array, in
                    // that order.
                    object[] p = { m_getChildrenThreadKiller, node };
                    m_getChildrenThread.Start(p);
                }
                else if (m_selectedNodeChanged != null) // ContainerSelector
                {
                    // In container selector mode no fetch is made; the listener gets the node's
                    // own tag as a one-item list.
                    assetURI = GetNodeURI(node);
                    if (assetURI != null)
                    {
                        strListTitle = Resources.AssetListTitle_Explore;
                        strListTitle += node.Text;
                        strListKey = assetURI.ToString();
                    }
                    assets.Add(node.Tag);
                    m_selectedNodeChanged(strListTitle, assets.ToArray(), strListKey);
                }
            }
            m_bFireSelectionChanged = true;
        }//FireSelectedNodeChangedEvent


        /// <summary>
        /// 
        /// 
        /// ExploreTree.AddContainersAsChildren
        /// 
        /// 
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="children"></param>
        /// <returns></returns>
        private bool AddContainersAsChildren(TreeNode parentNode, object[] children)
        {
            // Only AssetInfo items of the container category become nodes. AddContainer absorbs
            // duplicates.
            foreach (object o in children)
            {
                if (o is AssetInfo)
                {
                    AssetInfo asset = o as AssetInfo;
                    if (asset.URI.RegisteredType.Category == "container")
                    {
                        AddContainer(parentNode, asset);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// These signatures are used with Invoke and BeginInvoke to move results from worker
        /// threads onto the UI thread.
        /// </summary>
        private delegate void GotMoreChildrenDelegate(TreeNode node, AssetInfo[] assets);
        private delegate void FinishedGettingChildrenDelegate(TreeNode node);
        private delegate void FoundChildContainersDelegate(TreeNode node, List<AssetInfo> assets);
        private delegate void UpdateNodeStateDelegate(NodeStateInfo nsInfo);

        private void GetChildren(object p)
        {
            // Worker thread body. The node's URI is read once at the start. A node without a URI
            // ends the fetch with no callbacks at all, so EndGetChildren is not raised.
            object[] o = p as object[];
            ManualResetEvent killEvent = o[0] as ManualResetEvent;
            URI parentURI = GetNodeURI(o[1] as TreeNode);
            if (parentURI == null)
            {
                return;
            }

            ExploreToken token = null;
            // RegisteredType.Any asks for children of every type, so MoreChildren listeners
            // receive more than containers.
            RegisteredType[] rts = new RegisteredType[] { RegisteredType.Any };
            GotMoreChildrenDelegate GotMoreChildrenDelegate = GotMoreChildren;
            FinishedGettingChildrenDelegate FinishedGettingChildrenDelegate = FinishedGettingChildren;
            try
            {
                token = m_assetManager.InitExplore(parentURI, rts, false);
            }
            catch (System.Exception) { }

            if (token != null)
            {
                bool bContinue = true;
                try
                {
                    // Each round asks for up to 100 results. The kill event is checked before the
                    // request and again after it, so a cancel during a slow request still stops
                    // before anything is posted.
                    while (bContinue && (killEvent.WaitOne(0, false) == false))
                    {
                        AssetInfo[] results = null;
                        try
                        {
                            bContinue = m_assetManager.ExploreNext(token, 100, out results);
                        }
                        catch
                        {
                            break;
                        }

                        if (killEvent.WaitOne(0, false))
                        {
                            break;
                        }

                        // BeginInvoke followed by EndInvoke waits for the UI thread to handle each
                        // batch before the next is fetched, which keeps the batches in order.
                        IAsyncResult iar = BeginInvoke(
                            GotMoreChildrenDelegate, new object[] { o[1] as TreeNode, results });
                        EndInvoke(iar);
                    }
                }
                catch { }
                
                try
                {
                    // EndExplore is called only while bContinue is still true. That is the case
                    // when the loop was left by a cancel or an exception, not by ExploreNext
                    // returning false.
                    if (bContinue)
                    {
                        m_assetManager.EndExplore(token);
                    }
                }
                catch { }
            }

            // A cancelled fetch posts no completion, so the node is not marked explored from here.
            if (killEvent.WaitOne(0, false))
            {
                return;
            }

            try
            {
                IAsyncResult iar2 = BeginInvoke(
                    FinishedGettingChildrenDelegate, new object[] { o[1] as TreeNode});
                EndInvoke(iar2);
            }
            catch { }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.ExploreNode
        /// 
        /// 
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        private bool ExploreNode(TreeNode parentNode)
        {
            // Explores synchronously on the UI thread and returns whether the node ended up
            // explored. Root nodes are filled by their own routines and then still pass through
            // the tag test below.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if (IsExplored(parentNode) == false)
                {
                    if (parentNode.Name == "LOCAL_ROOT")
                    {
                        ExploreLocalRoot();
                    }
                    else if (parentNode.Name == "REMOTE_ROOT")
                    {
                        ExploreRemoteRoot();
                    }

                    if (parentNode.Tag is DomainDescription)
                    {
                        ExploreRemoteDomain(parentNode);
                    }
                    else
                    {
                        try
                        {
                            // For other nodes, child containers are listed synchronously with no
                            // kill event and handed to the same handler the background probe uses.
                            // A failure is passed on as a null list, which
                            // FoundChildContainersHandler turns into the offline or error mark for
                            // a device.
                            List<AssetInfo> list = GetAllChildContainers(null, parentNode);
                            FoundChildContainersHandler(parentNode, list);
                            if (parentNode.IsExpanded == false)
                            {
                                parentNode.Expand();
                            }
                        }
                        catch
                        {
                            FoundChildContainersHandler(parentNode, null);
                        }
                    }
                }
                return IsExplored(parentNode);
            }
            finally
            {
                // The cursor is put back in finally, whatever path the method takes.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }//ExploreNode

        private List<AssetInfo> GetAllChildContainers(ManualResetEvent killEvent, TreeNode node)
        {
            // The lookup is narrowed to container types at the source and read 10 at a time.
            // killEvent is null for the synchronous call from ExploreNode and is the pool's event
            // for the background probe.
            List<AssetInfo> children = new List<AssetInfo>();

            URI uri = GetNodeURI(node);
            if (uri == null)
            {
                return children;
            }

            ExploreToken token = m_assetManager.InitExplore(uri, new RegisteredType[] { Definition.ManagedDevicesContainers.AnyContainer }, false);
            if (token == null)
            {
                // A null token is turned into an exception, so callers see a failed lookup:
                // ExploreNode passes null on to the handler, and the probe posts a null list.
                throw new Exception("InitExplore returned null");
            }

            bool bContinue = true;
            try 
            {	        
                while(bContinue)
                {
                    if (killEvent != null && killEvent.WaitOne(0, false))
                    {
                        break;
                    }

                    AssetInfo[] results = null;
                    bContinue = m_assetManager.ExploreNext(token, 10, out results);
                    // An exception inside the loop ends it, and the items collected so far are
                    // returned.
                    children.AddRange(results);
                }
            }
            catch {}
            finally
            {
                // EndExplore runs only when ExploreNext did not return false, that is, after a
                // cancel or an exception.
                if (bContinue)
                {
                    m_assetManager.EndExplore(token);
                }
            }

            return children;
        }

        private void HasChildNodesThread(ManualResetEvent killEvent, object myParam)
        {
            // Runs on a MiniThreadPool thread for each node set unexplored. Roots and domain nodes
            // are skipped. For other nodes the child containers are looked up, and the list, null
            // on failure, is posted to FoundChildContainersHandler on the UI thread.
            TreeNode h = myParam as TreeNode;

            if (h.Name == "LOCAL_ROOT" || h.Name == "REMOTE_ROOT" || h.Tag is DomainDescription)
            {
                return;
            }

            List<AssetInfo> list = null;
            try
            {
                list = GetAllChildContainers(killEvent, h);
            }
            catch { }

            try
            {
                BeginInvoke(m_foundChildContainers, new object[] { h, list });
            }
            catch { }
        }//HasChildNodesThread

        private UpdateNodeStateDelegate m_updateNodeState;
        private FoundChildContainersDelegate m_foundChildContainers;

        private void FoundChildContainersHandler(TreeNode node, IEnumerable<AssetInfo> assetList)
        {
            try
            {
                // Runs on the UI thread. A node that is already explored is left unchanged, so
                // only the first result for an unexplored node is applied.
                lock (node)
                {
                    if (IsExplored(node))
                    {
                        return;
                    }

                    // A null list means the lookup failed. A device whose State is Offline gets
                    // the red ball; other devices get the red X. The node is still marked explored
                    // below, which removes its placeholder.
                    if (assetList == null)
                    {
                        if (node.Tag is Identity)
                        {
                            if ((node.Tag as Identity).State == ServiceState.Offline)
                            {
                                node.ToolTipText = "Offline";
                                node.StateImageIndex = 0;  
                            }
                            else
                            {
                                node.ToolTipText = "Error";
                                node.StateImageIndex = 2;
                            }
                        }
                    }
                    else
                    {
                        // Containers are added beside the Empty placeholder, which
                        // SetExplored(true) then removes.
                        foreach (AssetInfo asset in assetList)
                        {
                            AddContainer(node, asset);
                        }
                    }
                    SetExplored(node, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// A fixed pool of background threads serves a queue of callbacks, each of which receives
        /// the pool's kill event. Enqueue adds one item and releases the semaphore once, so one
        /// waiting thread wakes per item.
        /// </summary>
        class MiniThreadPool
        {
            public delegate void StoppableWaitCallback(ManualResetEvent killEvent, object state);
            //
            // Queue Item 
            //
            private struct QueueItem
            {
                public StoppableWaitCallback callback;
                public object state;
                public QueueItem(StoppableWaitCallback cb, object o)
                {
                    callback = cb;
                    state = o;
                }
            }
            //
            // Static vars
            //
            static int m_maxThreads = 5;
            /// <summary>
            /// Made lazily by Instance and dropped by StopAll. MaxThreads is read when the pool is
            /// constructed, so changing it later affects only a new pool.
            /// </summary>
            static private MiniThreadPool m_instance = null;

            static public int MaxThreads
            {
                get
                {
                    return m_maxThreads;
                }
                set
                {
                    m_maxThreads = value;
                }
            }

            /// <summary>
            /// Sets the kill event, which ends the pool threads; callbacks still running see it
            /// through their killEvent argument. The instance is then forgotten, so Instance builds
            /// a new pool next time.
            /// </summary>
            static public void StopAll()
            {
                if (m_instance == null)
                {
                    return;
                }
                m_instance.m_killEvent.Set();
                m_instance = null;
            }

            //
            // member vars
            //
            Queue<QueueItem> m_queue;
            List<Thread> m_pool;
            Semaphore m_semaphore;
            ManualResetEvent m_killEvent;

            //
            // private constructor
            //

            private MiniThreadPool()
            {
                m_queue = new Queue<QueueItem>();
                // The semaphore counts queued items. It starts at zero and has no practical upper
                // limit.
                m_semaphore = new Semaphore(0, int.MaxValue);
                m_killEvent = new ManualResetEvent(false);
                m_pool = new List<Thread>();
                for (int i = 0; i < MiniThreadPool.MaxThreads; ++i)
                {
                    Thread t = new Thread(new ThreadStart(ThreadEngine));
                    t.IsBackground = true;
                    t.Start();
                    m_pool.Add(t);
                }
            }

            //
            // thread engine
            //
            void ThreadEngine()
            {
                while (true)
                {
                    QueueItem qItem;
                    // WaitAny reports the lowest signalled index. It returns 1 only when the kill
                    // event is set and no semaphore count is available, and the thread then exits.
                    if (WaitHandle.WaitAny(new WaitHandle[]{m_semaphore, m_killEvent}) == 1)
                    {
                        return;
                    }
                    // The queue is locked because several pool threads and callers of Enqueue
                    // touch it.
                    lock (m_queue)
                    {
                        qItem = m_queue.Dequeue();
                    }
                    try 
	                {
                        // Exceptions from a callback are swallowed, so the thread keeps serving
                        // the queue.
                        qItem.callback(m_killEvent,qItem.state);
                    }
	                #pragma warning disable 168
                    catch (Exception ex)
                    {}
                    #pragma warning restore 168

                }
            }

            static public MiniThreadPool Instance
            {
                get
                {
                    // Creates the pool on first use; its threads start at once.
                    if (m_instance == null)
                    {
                        m_instance = new MiniThreadPool();
                    }
                    return m_instance;
                }
            }

            public void Enqueue(StoppableWaitCallback ts, object o)
            {
                lock (m_queue)
                {
                    m_queue.Enqueue(new QueueItem(ts, o));
                }
                m_semaphore.Release();
            }

        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.SetExplored
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="isExplored"></param>
        private void SetExplored(TreeNode node, bool isExplored)
        {
            // The explored state lives in the node's ToolTipText, as either the explored or the
            // unexplored resource text. Any other text, such as the generic error text, reads as
            // unexplored.
            if (node != null)
            {
                if (isExplored)
                {
                    node.ToolTipText = Resources.Explore_Tip_Explored;
                    // Only the first child named Empty is removed. The loop stops right away, so
                    // the collection is not enumerated after being changed.
                    foreach (TreeNode tn in node.Nodes)
                    {
                        if (tn.Name == "Empty")
                        {
                            node.Nodes.Remove(tn);
                            break;
                        }
                    }
                }
                else
                {
                    // Going back to unexplored collapses the node, drops all its children and adds
                    // the Empty placeholder, so it still shows an expand button. The node is then
                    // queued for a background container probe, whose result fills it in unless it
                    // is explored first.
                    node.ToolTipText = Resources.Explore_Tip_Unexplored;
                    node.Collapse();
                    if (node.Nodes.Count > 0)
                    {
                        node.Nodes.Clear();
                    }
                    node.Nodes.Add("Empty", Resources.Explore_Text_Empty);
                    Refresh();
                    MiniThreadPool.Instance.Enqueue(HasChildNodesThread, node);
                }
            }
        }

        /// <summary>
        /// 
        /// 
        /// ExploreTree.IsExplored
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool IsExplored(TreeNode node)
        {
            bool bRetVal = false;
            // Compares against the resource string, so any other tooltip value, including the
            // error text, reads as unexplored.
            if (node != null &&
                node.ToolTipText == Resources.Explore_Tip_Explored)
            {
                bRetVal = true;
            }
            return bRetVal;
        }//IsExplored


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnNodeMouseHover
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNodeMouseHover(TreeNodeMouseHoverEventArgs e)
        {
            base.OnNodeMouseHover(e);
            if (m_bUseToolTips && m_toolTip != null)
            {
                // The tip starts with an error line for a node carrying the generic error text,
                // followed by the URI description from ExploreHelper. It appears 15 pixels right
                // of and 10 pixels below the cursor, for ToolTipDuration milliseconds.
                StringBuilder tipText = new StringBuilder();

                if (e.Node != null)
                {
                    if (e.Node.ToolTipText == Resources.ExploreError_Generic_Error_Tip)
                    {
                        if (e.Node.Tag is DomainDescription)
                        {
                            tipText.AppendLine(Resources.ExploreError_ErrorExploring_Domain);
                        }
                        else if (e.Node.Tag is Identity)
                        {
                            tipText.AppendLine(Resources.ExploreError_ErrorExploring_Device);
                        }
                        else if (e.Node.Tag is AssetInfo)
                        {
                            tipText.AppendLine(Resources.ExploreError_ErrorExploring_Container);
                        }
                    }

                    URI uri = GetNodeURI(e.Node);
                    if (uri != null)
                    {
                        tipText.Append(ExploreHelper.GetUriToolTip(uri));
                    }

                    // Any earlier tip is hidden first, so moving between nodes replaces it. A node
                    // with no URI and no error text shows nothing.
                    HideToolTip();

                    if (tipText.Length > 0)
                    {
                        Point pt = this.PointToClient(Control.MousePosition);
                        pt.Offset(15, 10);
                        m_toolTip.Show(tipText.ToString(), this, pt, m_tipDuration);
                    }
                }
            }
        }//OnNodeMouseHover


        /// <summary>
        /// 
        /// 
        /// ExploreTree.GetParentDevice
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="deviceName"></param>
        /// <param name="isOnline"></param>
        /// <returns></returns>
        private bool GetParentDevice(TreeNode node, out string deviceName, out bool isOnline)
        {
            bool bRetVal = false;

            deviceName = "";
            isOnline = false;

            // Roots have no device. For other nodes, the node and its ancestors are searched for
            // the nearest Identity tag. Its text becomes deviceName, and it counts as online only
            // with the green state image (index 1).
            if (node.Name == "LOCAL_ROOT"
                || node.Name == "REMOTE_ROOT")
            {
                //no op
            }
            else
            {
                TreeNode tn = node;

                while (tn != null)
                {
                    if (tn.Tag is Identity)
                    {
                        deviceName = tn.Text;
                        if (tn.StateImageIndex == 1)
                        {
                            isOnline = true;
                        }
                        bRetVal = true;
                        break;
                    }
                    tn = tn.Parent;
                }
            }
            return bRetVal;
        }//GetParentDevice


        /// <summary>
        /// 
        /// 
        /// ExploreTree.IsOnline
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool IsOnline(TreeNode node)
        {
            // Nodes whose tag is neither Identity nor AssetInfo count as online. For the others,
            // the nearest Identity at or above the node decides. The red ball (index 0) means
            // offline; the green ball and the red X both count as online.
            bool bRetVal = true;

            if (node.Tag is Identity
                || node.Tag is AssetInfo)
            {
                TreeNode tn = node;

                while (tn != null)
                {
                    if (tn.Tag is Identity)
                    {
                        if (tn.StateImageIndex == 0)
                        {
                            bRetVal = false;
                        }
                        break;
                    }
                    tn = tn.Parent;
                }
            }

            return bRetVal;
        }//IsOnline


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnMouseLeave
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            HideToolTip();
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnMouseDown
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            HideToolTip();
            // Saved for OnItemDrag, which uses this press point as the drag image hot spot, not
            // the point where the drag was recognised.
            m_mouseDownPosition = e.Location;
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnMouseMove
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Moving over empty space hides the tip; hovering a node shows one through
            // OnNodeMouseHover.
            TreeViewHitTestInfo hitTest = HitTest(e.Location);

            if (hitTest.Node == null)
            {
                HideToolTip();
            }
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnBeforeExpand
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // Expanding is how nodes get explored interactively. An online node is explored
            // synchronously and an offline one is never expanded. The expand is also cancelled
            // when exploring did not succeed, so a node holding only the Empty placeholder does
            // not open.
            if (IsOnline(e.Node))
            {
                ExploreNode(e.Node);
            }
            else
            {
                e.Cancel = true;
            }
            if (IsExplored(e.Node) == false)
            {
                // a node can only be expanded once it has been explored
                e.Cancel = true;
            }
            if (e.Cancel == false)
            {
                HideTooltipNow();
            }
            base.OnBeforeExpand(e);
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnBeforeSelect
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            // Hides the tip without fading, so it does not linger over the new selection.
            HideTooltipNow();
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.HideToolTip
        /// 
        /// 
        /// </summary>
        private void HideToolTip()
        {
            try
            {
                if (m_toolTip != null)
                {
                    m_toolTip.Hide(this);
                }
            }
            catch
            {
                // closing the parent form while tooltip is being hidden on other thread causes an exception.
            }
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.HideTooltipNow
        /// 
        /// 
        /// </summary>
        private void HideTooltipNow()
        {
            // Fading is turned off for the Hide call and back on only if it was on before. The tip
            // disappears at once, and the setting is left as it was.
            bool bFade = m_toolTip.UseFading;
            if (bFade)
            {
                m_toolTip.UseFading = false;
            }

            HideToolTip();

            if (bFade)
            {
                m_toolTip.UseFading = true;
            }
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnAfterSelect
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            HideToolTip();

            // Offline nodes can be selected, but they raise no SelectedNodeChanged and leave the
            // context menu as it was. Online nodes fire the event, which may start the background
            // child fetch, and rebuild the menu.
            bool bOnline = IsOnline(e.Node);
            if (bOnline)
            {
                FireSelectedNodeChangedEvent(e.Node);

                GetContextMenuActions(e.Node, bOnline);
            }
        }//OnAfterSelect


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnBeforeLabelEdit
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            HideToolTip();

            // Only container (AssetInfo) nodes can be renamed in place, and only when the Rename
            // action is allowed.
            if (IsAllowed(ExploreAction.Rename) == false
                || !(e.Node.Tag is AssetInfo))
            {
                e.CancelEdit = true;
            }
            else
            {
                e.CancelEdit = false;
            }
            base.OnBeforeLabelEdit(e);
        }//OnBeforeLabelEdit


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnAfterLabelEdit
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            AssetInfo ai = null;

            if (e.Node.Tag is AssetInfo)
            {
                ai = e.Node.Tag as AssetInfo;
            }

            // e.Label is null when the user cancels editing, and an unchanged label is ignored as
            // well. Otherwise the rename goes to the asset manager, with the label as the new last
            // location segment.
            if (ai != null && e.Label != null && e.Label != e.Node.Text && m_assetManager != null)
            {

                URI newUri = MakeUriWithNewTerminalLocationSegment(ai.URI, e.Label);

                if (newUri != null)
                {
                    try
                    {
                        // The tag's URI and the node key are updated only after the asset manager
                        // renames. The typed label then stays as the node's Text. A failure shows
                        // an error and cancels the edit, which restores the old text.
                        m_assetManager.Rename(ai.URI, newUri);
                        (e.Node.Tag as AssetInfo).URI = newUri;
                        e.Node.Name = newUri.URL.ToString();
                        e.CancelEdit = false;
                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.Show(this, Resources.ExploreError_Rename_Container, ex,
                            Resources.ExploreError_Rename_Container_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.CancelEdit = true;
                    }
                }
            }
            base.OnAfterLabelEdit(e);
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnDragEnter
        /// 
        /// 
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);

            // Only URI arrays and LogicalAsset arrays are accepted. The selection is saved and
            // cleared, so the highlight drawn by SetHighlight is the only visible target; it is
            // restored on drop or leave.
            if (drgevent.Data.GetDataPresent(typeof(URI[])) ||
                drgevent.Data.GetDataPresent(typeof(LogicalAsset[])))
            {
                drgevent.Effect = DropHelper.GetDropAction(drgevent);

                m_selectedNodeBeforeDragEnter = SelectedNode;
                SelectedNode = null;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }

            // The DropTarget helper gets every drag step with client coordinates and the chosen
            // effect, whether or not the data is accepted.
            m_dropHelper.DragEnter(this.PointToClient(new Point(drgevent.X, drgevent.Y)),
                                    drgevent.Effect, drgevent.Data);
        }


        #endregion Events

        #region Nested Classes

        private void DragVScroll(bool bUp)
        {
            int WM_VSCROLL = (0x0115); // Vertical scroll action

            IntPtr handle = this.Handle;
            // wParam 0 and 1 are the one-line scroll codes: SB_LINEUP and SB_LINEDOWN for the
            // vertical message. Each call scrolls one line.
            int dir = bUp ? 0 : 1;
            SendMessage(handle, WM_VSCROLL, dir, 0); 
        }
        private void DragHScroll(bool bLeft)
        {
            int WM_HSCROLL = (0x0114); // Horizonal scroll action

            IntPtr handle = this.Handle;
  
            // For WM_HSCROLL, 0 is SB_LINELEFT and 1 is SB_LINERIGHT.
            int dir = bLeft ? 0 : 1;



            SendMessage(handle, WM_HSCROLL, dir, 0); 
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnDragOver
        /// 
        /// 
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            bool success = false;

            Point clientPoint = this.PointToClient(new Point(drgevent.X, drgevent.Y));

            TreeViewHitTestInfo  hit = HitTest(clientPoint);

            // Within 5 pixels of an edge, the tree scrolls one line per drag-over call and reports
            // the Scroll effect instead of testing a drop. It scrolls up only while the first root
            // is out of view, and down only while the cursor is over a node.
            int margin = 5;//offset from edge to initiate drag

            if (clientPoint.Y < margin && !Nodes[0].IsVisible)
            {
                DragVScroll(true);
                drgevent.Effect = DragDropEffects.Scroll;
                return;
            }
            if (hit.Node != null && clientPoint.Y > this.ClientSize.Height - margin)
            {
                DragVScroll(false);
                drgevent.Effect = DragDropEffects.Scroll;
                return;
            }


            if (clientPoint.X < margin)
            {
                this.DragHScroll(false);
                drgevent.Effect = DragDropEffects.Scroll;
                return;
            }
            if (clientPoint.X > this.ClientSize.Width - margin)
            {
                this.DragHScroll(true);
                drgevent.Effect = DragDropEffects.Scroll;
                return;
            }


            // Hovering over the plus/minus button of a collapsed node expands it. That goes
            // through OnBeforeExpand, which may explore the node synchronously.
            if (hit.Location == TreeViewHitTestLocations.PlusMinus)
                if (hit.Node.IsExpanded == false)
                {
                    hit.Node.Expand();
                }

            if (drgevent.Data.GetDataPresent(typeof(URI[])) ||
                drgevent.Data.GetDataPresent(typeof(LogicalAsset[])))
            {
                if (hit.Node != null)
                {
                    URI[] uris = null;
                    if (drgevent.Data.GetDataPresent(typeof(LogicalAsset[])))
                    {
                        // Logical assets are reduced to their primary physical asset URIs, so
                        // TransferHelper.CanTransfer checks both kinds of data the same way.
                        object[] oo = drgevent.Data.GetData(typeof(LogicalAsset[])) as object[];
                        List<LogicalAsset> laList = new List<LogicalAsset>();
                        foreach (object o in oo)
                        {
                            if (o is LogicalAsset)
                            {
                                laList.Add(o as LogicalAsset);
                            }
                        }
                        if (laList.Count > 0)
                        {
                            uris = TransferHelper.GetPrimaryPhysicalAssetURIs(laList.ToArray());
                        }
                    }
                    else if (drgevent.Data.GetDataPresent(typeof(URI[])))
                    {
                        uris = drgevent.Data.GetData(typeof(URI[])) as URI[];
                    }

                    URI destinationURI = GetNodeURI(hit.Node);
                    // Nodes without a tag, such as REMOTE_ROOT and the placeholders, and nodes
                    // tagged with a DomainDescription, LOCAL_ROOT included, are never drop
                    // targets.
                    if ((hit.Node.Tag == null) || (hit.Node.Tag is DomainDescription))
                    {
                        success = false;
                    }
                    else if ((uris != null) && (destinationURI != null))
                    {
                        // A wait cursor is shown around CanTransfer, because the check runs
                        // synchronously on each drag-over call.
                        this.UseWaitCursor = true;
                        TransferType xferType = DropHelper.GetTransferTypeFromEventArgs(drgevent);
                        if (TransferHelper.CanTransfer(destinationURI, uris, xferType))
                        {
                            success = true;
                            SetHighlight(hit.Node);
                        }
                        else
                        {
                            SetHighlight(null);
                        }
                        this.UseWaitCursor = false;
                    }
                    else
                    {
                        SetHighlight(null);
                    }
                }
                else
                {
                    SetHighlight(null);
                }
            }

            if (success)
            {
                // The effect comes from DropHelper for an accepted target and is None otherwise.
                // The DropTarget helper is told the result so it can update its feedback.
                drgevent.Effect = DropHelper.GetDropAction(drgevent);
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }

            m_dropHelper.DragOver(clientPoint, drgevent.Effect);
        }//OnDragOver


        /// <summary>
        /// 
        /// 
        /// ExploreTree.SetHighlight
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        private void SetHighlight(TreeNode node)
        {
            // Handles three cases: null clears the current highlight, a different node moves it,
            // and a first node sets it. Passing the node already highlighted changes nothing.
            // Colours go back to the window defaults, not to whatever the node had before.
            bool bNodeToClear = (node == null && m_currentHighlightNode != null);
            bool bChangedNode = (node != null && m_currentHighlightNode != null && node != m_currentHighlightNode);
            bool bNewHightlightNode = (node != null && m_currentHighlightNode == null);
            if (bNodeToClear || bChangedNode)
            {
                m_currentHighlightNode.BackColor = SystemColors.Window;
                m_currentHighlightNode.ForeColor = SystemColors.WindowText;
                m_currentHighlightNode = null;
            }
            if (bNewHightlightNode || bChangedNode)
            {
                node.BackColor = SystemColors.Highlight;
                node.ForeColor = SystemColors.HighlightText;
                m_currentHighlightNode = node;
            }
        }//SetHighlight


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnDragDrop
        /// 
        /// 
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            Point clientPoint = this.PointToClient(new Point(drgevent.X, drgevent.Y));
            TreeViewHitTestInfo hit = HitTest(clientPoint);

            if (hit.Node != null)
            {
                URI destUri = GetNodeURI(hit.Node);

                // Transfers go to the URI of the node under the drop point, using the transfer
                // type that DropHelper derives from the event args. Logical assets win when both
                // formats are present.
                drgevent.Effect = DropHelper.GetDropAction(drgevent);
                TransferType xferType = DropHelper.GetTransferTypeFromEventArgs(drgevent);

                if (destUri != null)
                {
                    bool dropSuccessful = false;

                    if (drgevent.Data.GetDataPresent(typeof(LogicalAsset[]))) // drop logical assets
                    {
                        LogicalAsset[] logicalAssets = drgevent.Data.GetData(typeof(LogicalAsset[])) as LogicalAsset[];
                        if (logicalAssets.Length > 0)
                            if (TransferHelper.CanTransfer(destUri, logicalAssets, xferType))
                            {
                                TransferHelper.TransferLogicalAssets(destUri, logicalAssets, xferType);
                                dropSuccessful = true;
                            }
                    }
                    else if (drgevent.Data.GetDataPresent(typeof(URI[]))) // drop physical assets
                    {
                        URI[] physicalAssets = drgevent.Data.GetData(typeof(URI[])) as URI[];
                        if (physicalAssets.Length > 0)
                            if (TransferHelper.CanTransfer(destUri, physicalAssets, xferType))
                            {
                                TransferHelper.TransferPhysicalAssets(destUri, physicalAssets, xferType);
                                dropSuccessful = true;
                            }
                    }

                    // SelectedNodeChanged is let through only when a successful drop landed on the
                    // node that was selected before the drag; restoring the selection below then
                    // reloads that node's list. Otherwise the restore is silent.
                    if (m_selectedNodeBeforeDragEnter == hit.Node && dropSuccessful)
                    {
                        m_bFireSelectionChanged = true;
                    }
                    else
                    {
                        m_bFireSelectionChanged = false;
                    }
                }
            }

            m_dropHelper.Drop(this.PointToClient(Control.MousePosition),
                                           drgevent.Effect, drgevent.Data);

            SetHighlight(null);
            // The selection cleared in OnDragEnter is restored. Because the selection changes from
            // null, the selection events fire and use up the one-shot flag.
            SelectedNode = m_selectedNodeBeforeDragEnter;
            m_selectedNodeBeforeDragEnter = null;

        }//OnDragDrop


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnDragLeave
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            SetHighlight(null);
            // Leaving the control restores the saved selection without raising
            // SelectedNodeChanged.
            m_bFireSelectionChanged = false;
            SelectedNode = m_selectedNodeBeforeDragEnter;
            m_selectedNodeBeforeDragEnter = null;
            m_dropHelper.DragLeave();
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.OnItemDrag
        /// 
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);

            TreeNode tn = e.Item as TreeNode;
            // Only container nodes can be dragged, and only when AllowDrag is set. The dragged
            // node is selected first.
            if ((tn != null) && m_bAllowDrag && (CanDrag(tn)))
            {
                m_dragNode = tn;
                SelectedNode = m_dragNode;

                ExtendedDataObject dataObject = null;
                Point pt = new Point(m_mouseDownPosition.X, m_mouseDownPosition.Y);
                Bitmap dragImage;
                MakeCopyDragDataObject(out dataObject, ref pt, out dragImage);

                if (dataObject != null)
                {
                    // The drag image is passed as a GDI bitmap handle, with white as the colour
                    // key. The hot spot is the press position relative to the image.
                    DragSource.DoDragDrop(dataObject, this, DragDropEffects.All, pt, dragImage.GetHbitmap(), Color.White);
                }
            }
        }//OnItemDrag


        /// <summary>
        /// 
        /// 
        /// ExploreTree.CanDrag
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool CanDrag(TreeNode node)
        {
            bool bRetVal = false;

            // A node without a URI, such as REMOTE_ROOT or a placeholder, cannot be dragged.
            URI nodeUri = GetNodeURI(node);
            if (nodeUri != null && nodeUri.RegisteredType.Category == "container")
            {
                bRetVal = true;
            }

            return bRetVal;
        }


        /// <summary>
        /// 
        /// 
        /// ExploreTree.MakeCopyDragDataObject
        /// 
        /// 
        /// </summary>
        /// <param name="dataObject"></param>
        /// <param name="pt"></param>
        /// <param name="dragImage"></param>
        private void MakeCopyDragDataObject(out ExtendedDataObject dataObject, ref Point pt, out Bitmap dragImage)
        {
            // For now the base image is the entire tree node row
            if (m_dragNode != null)
            {
                // The data carries the node key as text and a one-element URI array, the same URI
                // format that OnDragEnter accepts.
                dataObject = new ExtendedDataObject();
                dataObject.SetData(DataFormats.Text, m_dragNode.Name);
                dataObject.SetData(typeof(URI[]), new URI[] { GetNodeURI(m_dragNode) });

                using (Graphics g = this.CreateGraphics())
                {
                    // The image is the node row: the indent width in white, then the node's bounds
                    // filled with the highlight colour under its text. The node's icon is drawn at
                    // the left edge, over the indent.
                    Bitmap bmp = new Bitmap(Indent + m_dragNode.Bounds.Width, m_dragNode.Bounds.Height, g);
                    using (Graphics dg = Graphics.FromImage(bmp))
                    {
                        if (dg != null)
                        {
                            if (Indent > 0)
                            {
                                // draw the indent area
                                SolidBrush brushIndent = new SolidBrush(Color.White);
                                dg.FillRectangle(brushIndent, 0, 0, Indent, bmp.Height);
                                brushIndent.Dispose();
                            }

                            // draw the node area
                            dg.FillRectangle(SystemBrushes.Highlight, Indent, 0, bmp.Width - Indent, bmp.Height);

                            dg.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                            TextFormatFlags flags = TextFormatFlags.VerticalCenter;
                            Rectangle r = new Rectangle(Indent, 0, m_dragNode.Bounds.Width, m_dragNode.Bounds.Height);
                            TextRenderer.DrawText(dg, m_dragNode.Text, this.Font, r, SystemColors.HighlightText, flags);

                            if (m_dragNode.ImageIndex >= 0)
                            {
                                dg.DrawImage(ImageList.Images[m_dragNode.ImageIndex], 0, 0);
                            }

                            // Adjust dragImagePoint to take into account cursor position and Indent area
                            pt.X = pt.X - (m_dragNode.Bounds.X - Indent);
                            // Example: a press at (60,40), node bounds at (50,36) and an Indent of
                            // 19 give pt = (60 - 31, 40 - 36) = (29,4), a point inside the image.
                            pt.Y = pt.Y - m_dragNode.Bounds.Y;

                            dragImage = bmp;
                            dg.Dispose();
                        }
                        else
                        {
                            dragImage = null;
                        }
                    }
                }
            }
            else
            {
                dragImage = null;
                dataObject = null;
            }
        }//MakeCopyDragDataObject

        /// <summary>
        /// The override is empty and does not call the base implementation, which is what raises
        /// the QueryContinueDrag event. Handlers of that event on this control are therefore not
        /// notified.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
        }
        #endregion Nested Classes

        #region Map Node's Tag to URI
        /// <summary>
        /// 
        /// 
        /// ExploreTree.GetNodeURI
        /// 
        /// 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private URI GetNodeURI(TreeNode node)
        {
            URI nodeUri = null;

            // Maps each tag type to its URI. Nodes without a tag, such as REMOTE_ROOT and the
            // Empty placeholders, give null. The node itself must not be null.
            if (node.Tag != null)
            {
                if (node.Tag is Identity)
                {
                    nodeUri = (node.Tag as Identity).Uri;
                }
                else if (node.Tag is AssetInfo)
                {
                    nodeUri = (node.Tag as AssetInfo).URI;
                }
                else if (node.Tag is DomainDescription)
                {
                    nodeUri = (node.Tag as DomainDescription).Uri;
                }
                else if (node.Tag is URI)
                {
                    nodeUri = (URI)node.Tag;
                }
            }

            return nodeUri;
        }//GetNodeURI
        #endregion
        #region Update Local Nodes

        private void UpdateNodeStateHandler(NodeStateInfo nsInfo)
        {
            // The NodeState value is used directly as the state image index. The node is then
            // reset to unexplored, which clears its children and queues a fresh probe.
            nsInfo.Node.StateImageIndex = (int)nsInfo.State;
            SetExplored(nsInfo.Node, false);
        }

        #endregion
        #region Log functions
        /// <summary>
        /// 
        /// 
        /// ExploreTree.LogException
        /// 
        /// 
        /// </summary>
        /// <param name="failureText"></param>
        /// <param name="exceptionText"></param>
        private void LogException(string failureText, string exceptionText)
        {
            EventLoggingService eventLog = EventLoggingService.GetInstance();
            if (eventLog != null)
            {
                // The two parts are joined as failure, colon, exception: "Failed to X" and
                // "Timeout" give "Failed to X: Timeout". The colon is added even when failureText
                // is empty, and nothing is logged when both parts are empty.
                StringBuilder logText = new StringBuilder();
                if (!string.IsNullOrEmpty(failureText))
                {
                    logText.Append(failureText);
                }
                if (!string.IsNullOrEmpty(exceptionText))
                {
                    logText.Append(": ");
                    logText.Append(exceptionText);
                }

                if (logText.Length > 0)
                {
                    eventLog.LogDebugError(this, logText.ToString());
                }
            }
        }
        #endregion

        private void InvalidateParent()
        {
            // Invalidating the parent together with its children repaints the area around the
            // tree. OnContextMenuClosed posts this call.
            if (this.Parent != null)
            {
                this.Parent.Invalidate(true);
            }
        }
    }// class ExploreTree

} //namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
