/*
 * A ListView that shows assets of one kind at a time (logical, physical, URI or temporal URI,
 * chosen by ListType) and keeps its rows, columns, menus, clipboard data and drag data in step
 * with that kind. Callers construct it, call InitializeServerResources to load the image lists,
 * the column chooser and the action menus, then fill rows through AddItems. AssetListDataMapper
 * turns each asset object into a row whose Tag holds the asset. Subscription events from other
 * threads are marshalled with Invoke into OnAssetEvent or OnMetadataEvent, which add, rename,
 * refresh or drop rows. Column and view-mode changes restart a 100 ms timer that raises
 * OnSettingsChanged once, and GetSettings and RestoreSettings round-trip the layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
    /// <summary>
    /// ListView for use in the asset list panels to view assets
    /// </summary>
    public class AssetList : MediaFrameListView
    {
        /// <summary>
        /// Shared by every AssetList. CreateOverlayImageList builds it during the first
        /// InitializeServerResources call, and each instance's OverlayImageList then points at it.
        /// It is null again after a failed build, so the next InitializeServerResources retries.
        /// Images are added in the order disconnected, recording in progress, remote, restricted
        /// permission, which gives them indices 0 to 3.
        /// </summary>
        static ImageList s_overlayImageList;

        /// <summary>
        /// Specifies the view mode of the list box
        /// </summary>
        public enum ViewMode
        {
            /// <summary>
            /// Details shows registered-type icons in report columns. Thumbnail keeps the Details
            /// view but swaps SmallImageList for ThumbnailImageList and widens the name column.
            /// TiledThumbnail switches the ListView to Tile view and uses thumbnails as both small
            /// and large images.
            /// </summary>
            Details,
            Thumbnail,
            TiledThumbnail
        }

        /// <summary>
        /// Settings changed delegate
        /// </summary>
        public event EventHandler OnSettingsChanged;


        /// <summary>
        /// Checked on each timer tick. When it is false, settings changes still restart the timer,
        /// but OnSettingsChanged is not raised and the change is not kept for later.
        /// </summary>
        bool m_NotifyChanges;
        /// <summary>
        /// Debounce timer for OnSettingsChanged. NotifySettingsChanged restarts it on every change
        /// and the Tick handler stops it, so a burst of changes spaced closer than the 100 ms
        /// interval yields a single notification after the last one.
        /// </summary>
        System.Windows.Forms.Timer m_notifySettingsTimer;

        bool m_isUpdating = false;
        /// <summary>
        /// The current view mode. Apart from the constructor, only the three Convert*Mode methods
        /// write it, and they do so after they have changed the ListView. The ThumbnailMode setter
        /// compares against it so that setting the current mode again does nothing.
        /// </summary>
        ViewMode m_ThumbnailMode;
        /// <summary>
        /// The mode last seen by SwitchFirstColumnWidthToNewMode, used to tell whether the name
        /// column currently carries the extra thumbnail width. It is updated only for logical lists
        /// outside tiled mode, so a pass through TiledThumbnail leaves the earlier Details or
        /// Thumbnail value in place.
        /// </summary>
        ViewMode m_OldMode;
        /// <summary>
        /// Identifies this list. The keyed constructors reject a null or empty value, and
        /// ColumnChooser_OnColumnSelected passes the key out with each column change.
        /// </summary>
        string m_listKey;
        string m_displayText;
        /// <summary>
        /// Returned by DisplayText whenever m_displayText is null or empty.
        /// </summary>
        string m_defaultDisplayText;
        /// <summary>
        /// Backing field for ListType. Change it only through the property, so that rows are
        /// cleared and event subscriptions follow the new type.
        /// </summary>
        AssetListType m_type;

        /// <summary>
        /// ConvertToThumbnailMode and ConvertToThumbnailTileMode rebuild this list from scratch.
        /// AddThumbnail appends one image per item and points the item's ImageIndex at it, so image
        /// indices follow the order in which items were processed.
        /// </summary>
        public ImageList ThumbnailImageList;

        bool m_bAllowNavigateUpEvents = false;
        bool m_bAllowDrag = false;
        bool m_bAllowActionMenu = false;
        bool m_bAllowColumnChooserMenu = false;
        bool m_bAllowViewModeMenu = false;

        /// <summary>
        /// The folder whose contents the list shows, parsed from the parentContainer argument of
        /// AddItems. OnAssetEvent adds created assets only when they are direct children of this
        /// folder, so while it is null, Create events add nothing.
        /// </summary>
        URI m_containerURI = null;

        /// <summary>
        /// Record which SubscriptionService events this instance holds, so that SubscribeToEvents
        /// and UnsubscribeFromEvents never add or remove a handler twice.
        /// </summary>
        bool m_bSubscribedToMetadataEvents = false;
        bool m_bSubscribedToAssetEvents = false;

        /// <summary>
        /// Built once in ConstructorHelper and passed to Control.Invoke, which runs OnAssetEvent
        /// and OnMetadataEvent on the thread that owns the control's handle.
        /// </summary>
        AssetList_AssetEventDelegate m_assetEventHandler = null;
        AssetList_MetadataEventDelegate m_metadataEventhandler = null;

        /// <summary>
        /// Created from this.Handle in ConstructorHelper; reading Handle forces the window to be
        /// created at construction time. The drag overrides forward enter, over, leave and drop to
        /// this helper in client coordinates.
        /// </summary>
        SelriRen.DropTarget m_dropHelper;

        /// <summary>
        /// Created by ResetActionMenus, first during InitializeServerResources.
        /// GetAvailableMenuGroups, GetApplicationMenuItems and AddContextMenuItems use these menus
        /// without a null check when there is a selection, so InitializeServerResources must run
        /// before any of them.
        /// </summary>
        LogicalAssetActionMenu m_logicalAssetActionMenu = null;
        PhysicalAssetActionMenu m_physicalAssetActionMenu = null;

        /// <summary>
        /// Width given to a column added on its own through AppendColumn; DefaultColumnWidth
        /// reports the same value.
        /// </summary>
        protected static int DEFAULT_COLUMN_WIDTH = 100;

        ToolTip m_tip;
        /// <summary>
        /// Item index and subitem index of the cell whose tooltip was shown last. It starts at
        /// (-1,-1), so the first hover always qualifies. OnItemMouseHover uses it so that the same
        /// tip is not shown again while the pointer stays on that cell.
        /// </summary>
        Point m_lastTip;

        // added because dragging is only happened when mouse moved...
        Point m_mouseDownPosition;
        // control flag for logical asset's properties access
        private bool m_bSupportsLogicalAssetDetails = true;

        
        public bool IsUpdating
        {
            get { return m_isUpdating; }
            set { m_isUpdating = value; }
        }

        public bool NotifyChanges
        {
            get { return m_NotifyChanges; }
            set { m_NotifyChanges = value; }
        }
        
        /// <summary>
        /// Default constructor for the AssetList
        /// </summary>
        public AssetList()
        {
            // Unlike the keyed constructors, this form accepts an empty list key and performs no
            // validation.
            m_listKey = "";
            m_defaultDisplayText = "";
            m_bAllowNavigateUpEvents = false;
            m_bSubscribedToMetadataEvents = false;
            m_bSubscribedToAssetEvents = false;
            // Assigned through the property. When the value differs from the current field, the
            // setter clears the rows and runs SubscribeToEvents; for None, neither subscription
            // branch applies.
            ListType = AssetListType.None;
            m_bSupportsLogicalAssetDetails = true;
            // Do the final part of the construction now
            ConstructorHelper();
        }

        /// <summary>
        /// The list constructor
        /// </summary>
        /// <param name="listKey">A unique key value used to identify this list</param>
        /// <param name="defaultDisplayText">Holds the default text that a parent can use to describe the contents of the
        /// asset list.</param>
        /// <param name="listType">The list type</param>
        /// <param name="bAllowNavigateUpEvents">Specifies whether navigate up is enabled or not</param>
        public AssetList(string listKey, string defaultDisplayText, AssetListType listType, bool bAllowNavigateUpEvents)
        {
            // A key is required. A null or empty key throws a plain Exception before any field is
            // set or ConstructorHelper runs, so no window handle is created for the rejected
            // instance.
            if ((listKey == null) || (listKey.Length == 0))
            {
                // Listkey may not be a nul value or the empty value... we need a valid key at all times
                Exception e = new Exception("Cannot create an AssetList with an empty or null listKey value.");
                throw e;
            }

            m_listKey = listKey;
            m_defaultDisplayText = defaultDisplayText;
            m_bAllowNavigateUpEvents = bAllowNavigateUpEvents;
            m_bSubscribedToMetadataEvents = false;
            m_bSubscribedToAssetEvents = false;
            // Set before ConstructorHelper, so the type-driven event subscription happens before
            // the handle and image lists exist. The item clear that the setter performs here works
            // on a list that is still empty.
            ListType = listType;
            m_bSupportsLogicalAssetDetails = true;
            // Do the final part of the construction now
            ConstructorHelper();
        }

        /// <summary>
        /// Same as the four-argument constructor, but the caller can turn off the details entry of
        /// the logical action menu. The flag is stored before ConstructorHelper, and
        /// ResetActionMenus reads it whenever it builds the menus.
        /// </summary>
        public AssetList(string listKey, string defaultDisplayText, AssetListType listType, bool bAllowNavigateUpEvents, bool bSupportsLogicalAssetDetails)
        {
            if ((listKey == null) || (listKey.Length == 0))
            {
                // Listkey may not be a nul value or the empty value... we need a valid key at all times
                Exception e = new Exception("Cannot create an AssetList with an empty or null listKey value.");
                throw e;
            }

            m_listKey = listKey;
            m_defaultDisplayText = defaultDisplayText;
            m_bAllowNavigateUpEvents = bAllowNavigateUpEvents;
            m_bSubscribedToMetadataEvents = false;
            m_bSubscribedToAssetEvents = false;
            ListType = listType;
            m_bSupportsLogicalAssetDetails = bSupportsLogicalAssetDetails;
            // Do the final part of the construction now
            ConstructorHelper();
        }
        /// <summary>
        /// Shared tail of all constructors. The order matters in two places: the drop helper needs
        /// this.Handle, and the header image list fixes the indices 0, 1 and 2 that the
        /// column-adding methods use for the proxy, location and lock headers.
        /// </summary>
        private void ConstructorHelper()
        {
            ThumbnailImageList = new ImageList();
            // Every thumbnail occupies a cell of ThumbnailSize.MaximumCompositeSize. ImageList
            // scales any image to this size, and AddThumbnail first places smaller images onto a
            // bitmap of exactly this size.
            ThumbnailImageList.ImageSize = ThumbnailSize.MaximumCompositeSize;
            ThumbnailImageList.ColorDepth = ColorDepth.Depth32Bit;
            m_ThumbnailMode = ViewMode.Details;
            m_OldMode = m_ThumbnailMode;
            m_bAllowDrag = false;
            m_bAllowActionMenu = false;
            m_bAllowColumnChooserMenu = false;
            m_bAllowViewModeMenu = false;
            m_containerURI = null;
            m_tip = new ToolTip();

            m_dropHelper = new SelriRen.DropTarget(this.Handle);

            InitializeComponent();
            m_lastTip = new Point(-1,-1);

            m_assetEventHandler = new AssetList_AssetEventDelegate(OnAssetEvent);
            m_metadataEventhandler = new AssetList_MetadataEventDelegate(OnMetadataEvent);

            // Hooks an event on a singleton, which then keeps a reference to this control until
            // Dispose removes the handler.
            MetadataService.GetInstance().OnCustomMetadataSchemaChanged += new MetadataService.CustomMetadataSchemaChanged(AssetList_OnCustomMetadataSchemaChanged);

            //Create the image list for showing state of image.
            ImageList headerImageList = new ImageList();
            headerImageList.ColorDepth = ColorDepth.Depth32Bit;
            // The order fixes the header image indices: 0 is proxy, 1 is location, 2 is lock.
            headerImageList.Images.Add( Resources.proxy_header );
            headerImageList.Images.Add( Resources.location_header );
            headerImageList.Images.Add(Resources.lock_header);
            this.HeaderImageList = headerImageList;

            AllowDrop = true;

            // Created in the stopped state; only NotifySettingsChanged starts it.
            m_notifySettingsTimer = new Timer();
            m_notifySettingsTimer.Interval = 100;
            m_notifySettingsTimer.Tick += new EventHandler(m_notifySettingsTimer_Tick);
        
        }

        /// <summary>
        /// Determines whether the logical asset action menu offers access to the asset details
        /// </summary>
        public bool SupportsLogicalAssetDetails
        {
            get
            {
                return this.m_bSupportsLogicalAssetDetails;
            }
            set
            {
                this.m_bSupportsLogicalAssetDetails = value;
                // Pushes the flag into an existing logical menu at once. If the menus do not exist
                // yet, ResetActionMenus reads the field when it creates them, and each later
                // rebuild from AddItems also uses the current value.
                if (this.m_logicalAssetActionMenu != null)
                {
                    m_logicalAssetActionMenu.SupportsLogicalAssetDetails = this.m_bSupportsLogicalAssetDetails;
                }
            }
        }

        /// <summary>
        /// Subscribe to asset and/or metadata events
        /// </summary>
        private void SubscribeToEvents()
        {
            // Logical lists listen to metadata events only, and the three URI-based types listen
            // to asset events only. Switching between the two groups drops the old subscription
            // before adding the new one. Any other type, such as None, leaves the existing
            // subscriptions untouched.
            if (ListType == AssetListType.Logical)
            {
                // Removing with a freshly built delegate works because delegate equality compares
                // target and method, so this removes the handler that was added earlier.
                if (m_bSubscribedToAssetEvents == true)
                {
                    // Unsubscribe
                    SubscriptionService.GetInstance().AssetEvent -= new Minerex.MediaFrame.Subscriptions.AssetEventDelegate(AssetList_AssetEvent);
                    m_bSubscribedToAssetEvents = false;
                }

                if (m_bSubscribedToMetadataEvents == false)
                {
                    // subscribe
                    SubscriptionService.GetInstance().MetadataEvent += new Minerex.MediaFrame.Subscriptions.MetadataEventDelegate(AssetList_MetadataEvent);
                    m_bSubscribedToMetadataEvents = true;
                }
            }
            else if (ListType == AssetListType.Physical
                || ListType == AssetListType.TemporalURI
                || ListType == AssetListType.URI)
            {
                if (m_bSubscribedToMetadataEvents == true)
                {
                    // Unsubscribe
                    SubscriptionService.GetInstance().MetadataEvent -= new Minerex.MediaFrame.Subscriptions.MetadataEventDelegate(AssetList_MetadataEvent);
                    m_bSubscribedToMetadataEvents = false;
                }
                if (m_bSubscribedToAssetEvents == false)
                {
                    SubscriptionService.GetInstance().AssetEvent += new Minerex.MediaFrame.Subscriptions.AssetEventDelegate(AssetList_AssetEvent);
                    m_bSubscribedToAssetEvents = true;
                }
            }
        }

        /// <summary>
        /// Unsubscribe from all asset, metadata events
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            // Called from Dispose and CleanupServerResources. The flags make a second call
            // harmless.
            if (m_bSubscribedToAssetEvents)
            {
                SubscriptionService.GetInstance().AssetEvent -= new Minerex.MediaFrame.Subscriptions.AssetEventDelegate(AssetList_AssetEvent);
                m_bSubscribedToAssetEvents = false;
            }
            if (m_bSubscribedToMetadataEvents)
            {
                SubscriptionService.GetInstance().MetadataEvent -= new Minerex.MediaFrame.Subscriptions.MetadataEventDelegate(AssetList_MetadataEvent);
                m_bSubscribedToMetadataEvents = false;
            }
        }

        /// <summary>
        /// Called when the control is actually shown
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            this.BorderStyle = BorderStyle.Fixed3D;
        }

        /// <summary>
        /// Routine to actually perform the dispose operation
        /// </summary>
        /// <param name="disposing">True if the control is being disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Unhooks the SubscriptionService and MetadataService singletons before base disposal.
            // Otherwise those singletons would keep this instance reachable and keep delivering
            // events to it. This runs whether or not disposing is true.
            UnsubscribeFromEvents();

            // Unregister custom metadata schema changed event handler
            MetadataService.GetInstance().OnCustomMetadataSchemaChanged -= new MetadataService.CustomMetadataSchemaChanged(AssetList_OnCustomMetadataSchemaChanged);

            base.Dispose(disposing);

        }

        /// <summary>
        /// Initialize the control
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            AllowColumnReorder = true;
            Sorting = System.Windows.Forms.SortOrder.Ascending;

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Install a tooltip on a location set
        /// </summary>
        /// <param name="e"></param>
        protected override void OnItemMouseHover(ListViewItemMouseHoverEventArgs e)
        {
            base.OnItemMouseHover(e);

            // The hover event carries no position, so the current cursor is converted to client
            // coordinates to find the subitem under it.
            Point ptMouse = this.PointToClient(Control.MousePosition);
            string tipText = null;

            ListViewItem.ListViewSubItem subItem = e.Item.GetSubItemAt(ptMouse.X, ptMouse.Y);

            // Identifies the cell for repeat detection. IndexOf returns -1 when no subitem is
            // under the cursor, as in tile view, which gives (item index, -1).
            Point currTipLoc = new Point(e.Item.Index, e.Item.SubItems.IndexOf(subItem));

            // Location tooltips apply only to cells whose Tag is a LocationProperties object, and
            // only when the pointer is on a different cell from the one tipped last.
            if ((subItem != null) && (subItem.Tag is LocationProperties) && (currTipLoc != m_lastTip))
            {
                LocationProperties propLoc = subItem.Tag as LocationProperties;

                bool bLogicalOnline = propLoc.Contains("logical_online");
                bool bLogicalOffline = propLoc.Contains("logical_offline");
                bool bPhysicalOnline = propLoc.Contains("physical_online");
                bool bPhysicalOffline = propLoc.Contains("physical_offline");
                bool bDeviceOnline = propLoc.Contains("device_online");
                bool bDeviceOffline = propLoc.Contains("device_offline");

                // The checks run in priority order, so the logical flags win over the physical and
                // device flags. For example, a set holding both logical_online and logical_offline
                // gives the mixed text. A set holding only physical_offline and device_online
                // gives the physical offline text. A set with none of the six keys leaves tipText
                // null, and nothing is shown.
                if (bLogicalOnline == true && bLogicalOffline == false) {
                    tipText = Resources.Location_AllLogicalAssets_Online;
                }
                else if (bLogicalOnline == false && bLogicalOffline == true) {
                    tipText = Resources.Location_AllLogicalAssets_Offline;
                }
                else if (bLogicalOnline == true && bLogicalOffline == true) {
                    tipText = Resources.Location_MixedLogicalAssets_Online_Offline;
                }
                else if (bPhysicalOnline == true) {
                    tipText = Resources.Location_PhysicalAsset_Online;
                }
                else if (bPhysicalOffline == true) {
                    tipText = Resources.Location_PhysicalAsset_Offline;
                }
                else if (bDeviceOnline == true) {
                    tipText = Resources.Location_Device_Online;
                }
                else if (bDeviceOffline == true) {
                    tipText = Resources.Location_Device_Offline;
                }

                // Places the tip 5 px right of and 15 px above the pointer; it hides itself after
                // 2000 ms.
                ptMouse.Offset(5, -15);

                if (!string.IsNullOrEmpty(tipText))
                {
                    m_tip.Show(tipText, this, ptMouse, 2000);
                }

                // Recorded even when no text was shown, so a cell without matching keys is not
                // checked again until another cell has been tipped.
                m_lastTip.X = currTipLoc.X;
                m_lastTip.Y = currTipLoc.Y;

            }
            else if ((subItem == null) && (m_ThumbnailMode == ViewMode.TiledThumbnail) && (currTipLoc != m_lastTip))
            {
                // Thumbnail tile version, no subitem, no tag on the subitem...
                tipText = e.Item.Text;

                // Tiled thumbnails have no subitems, so the tip shows the item's own text.
                ptMouse.Offset(5, -15);

                if (!string.IsNullOrEmpty(tipText))
                {
                    m_tip.Show(tipText, this, ptMouse, 2000);
                }

                m_lastTip.X = currTipLoc.X;
                m_lastTip.Y = currTipLoc.Y;

            }
            else
            {
                // Every other case, including hovering again over the cell tipped last, hides the
                // current tip.
                m_tip.Hide(this);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Stored in screen coordinates.
            m_mouseDownPosition = this.PointToScreen(e.Location);
        }

        /// <summary>
        /// Notification from MetadataService that the schema has changed
        /// </summary>
        private void AssetList_OnCustomMetadataSchemaChanged()
        {
            // Rebuilds the column chooser against the new schema. The old chooser's handler is
            // unhooked first, so that chooser can no longer add or remove columns through
            // ColumnChooser_OnColumnSelected.
            if( ColumnChooser != null )
            {
                ColumnChooser.OnColumnSelected -= new ColumnChooser.ColumnSelectedEventHandler(ColumnChooser_OnColumnSelected);
                ColumnChooser = null;
            }

            ColumnChooser = new ColumnChooser( this, m_type );

            if( null != ColumnChooser )
            {
                ColumnChooser.OnColumnSelected += new ColumnChooser.ColumnSelectedEventHandler(ColumnChooser_OnColumnSelected);

                // Drops each shown column whose property name the new chooser no longer offers.
                // Columns without a ColumnTypeDescriptor tag are left alone.
                foreach( ColumnHeader c in Columns )
                {
                    if( null != c && c.Tag is ColumnTypeDescriptor)
                    {
                        ColumnTypeDescriptor d = c.Tag as ColumnTypeDescriptor;
                        if( false == ColumnChooser.ColumnExists(d.PropertyName) )
                        {
                            Columns.Remove(c);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Perform initialization of server resources needed by the control
        /// </summary>
        public void InitializeServerResources()
        {
            // Loads the 16x16 registered-type icons that Details mode shows. ConvertToDetailsMode
            // loads the same list again when leaving a thumbnail mode.
            AskService askService = AskService.GetInstance();
            if (askService != null)
            {
                // Assign the AVAsset registered type image list to this control
                SmallImageList = askService.RegisteredTypeImageList.GetImageList(16, 16, ColorDepth.Depth32Bit);
            }

            // The overlay list is shared and built once. After a failed build it is null, and the
            // assignment below is skipped for this instance.
            if (s_overlayImageList == null)
            {
                CreateOverlayImageList();
            }

            if (s_overlayImageList != null)
            {
                OverlayImageList = s_overlayImageList;
            }

            // The chooser is built for the current m_type, so set ListType before calling this
            // method. A later ListType change does not rebuild the chooser.
            ColumnChooser = new ColumnChooser(this, m_type);

            if (ColumnChooser != null)
            {
                ColumnChooser.OnColumnSelected += new ColumnChooser.ColumnSelectedEventHandler(ColumnChooser_OnColumnSelected);
            }

            // Creates the action menus without a group name. AddItems recreates them whenever it
            // clears or resets the list.
            ResetActionMenus(null);
        }

        /// <summary>
        /// Perform cleanup of server resources
        /// </summary>
        public void CleanupServerResources()
        {
            // Drops only the SubscriptionService events. The schema-change handler stays attached
            // until Dispose.
            UnsubscribeFromEvents();
        }

		/// <summary>
		/// Recreate the action menu with a custom menu group name
		/// </summary>
		/// <param name="groupName">Custom menu group name</param>
		private void ResetActionMenus(string groupName)
		{
			// A non-empty group name is passed to both menu constructors; null or empty uses the
			// constructors without one. The logical menu picks up the current
			// SupportsLogicalAssetDetails value either way.
			if ((groupName != null) && (groupName.Length > 0))
			{
				m_logicalAssetActionMenu = new LogicalAssetActionMenu(true, false, this.m_bSupportsLogicalAssetDetails, groupName);
				m_physicalAssetActionMenu = new PhysicalAssetActionMenu(true, true, false, groupName);
			}
			else 
			{
                m_logicalAssetActionMenu = new LogicalAssetActionMenu(true, false, this.m_bSupportsLogicalAssetDetails);
                m_physicalAssetActionMenu = new PhysicalAssetActionMenu(true, true, false);
			}
			// Each new menu raises its own copy event, so the copy handlers are attached again
			// after every rebuild.
			m_logicalAssetActionMenu.OnLogicalAssetCopyToClipboard += new LogicalAssetCopyToClipboardHandler(m_logicalAssetActionMenu_OnLogicalAssetCopyToClipboard);
			m_physicalAssetActionMenu.OnPhysicalAssetCopyToClipboard += new PhysicalAssetCopyToClipboardHandler(m_physicalAssetActionMenu_OnPhysicalAssetCopyToClipboard);
		}

		private void m_physicalAssetActionMenu_OnPhysicalAssetCopyToClipboard()
		{
            // Copy requests from the physical action menu arrive here. Any exception from building
            // or placing the data is shown to the user instead of propagating into the menu.
            try
            {
                SelriRen.ExtendedDataObject data = null;
                if( this.MakePhysicalAssetCopyDragObject( out data ) )
                {
                    // Passing true to SetDataObject keeps the data on the clipboard after the
                    // application exits.
                    Clipboard.SetDataObject(data, true );
                }
            }
            catch( Exception genEx )
            {
                MessageBoxEx.Show(this,
                    Resources.GenericError_UnableToCopy,
                    genEx,
                    Resources.GenericError_UnableToCopyTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
		}

		private void m_logicalAssetActionMenu_OnLogicalAssetCopyToClipboard()
		{
            // Same flow as the physical handler, but it builds the logical formats, which also
            // include the URN list and the serialized metadata.
            try
            {
                SelriRen.ExtendedDataObject data = null;
                if( this.MakeLogicalAssetCopyDragObject( out data ) )
                {
                    Clipboard.SetDataObject(data, true );
                }
            }
            catch( Exception genEx )
            {
                MessageBoxEx.Show(this,
                    Resources.GenericError_UnableToCopy,
                    genEx,
                    Resources.GenericError_UnableToCopyTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
		}

        private void CreateOverlayImageList()
        {
            if (s_overlayImageList == null)
            {
                // Overlay icons are fixed at 16x16 and 32-bit colour, whatever the thumbnail size
                // is.
                s_overlayImageList = new ImageList();
                s_overlayImageList.ImageSize = new Size(16, 16);
                s_overlayImageList.ColorDepth = ColorDepth.Depth32Bit;

                MAMUISharedResourceManager manager = MAMUISharedResourceManager.GetInstance();
                if (manager != null)
                {
                    // If any overlay image cannot be fetched, the partly filled list is logged,
                    // disposed and set back to null, so no list with missing indices is kept.
                    try
                    {
						s_overlayImageList.Images.Add(manager.GetSharedStateImage(MAMUISharedResourceManager.SharedStateImage.DisconnectedOverlay));
						s_overlayImageList.Images.Add(manager.GetSharedStateImage(MAMUISharedResourceManager.SharedStateImage.RecordingInProgressOverlay));
						s_overlayImageList.Images.Add(manager.GetSharedStateImage(MAMUISharedResourceManager.SharedStateImage.RemoteOverlay));
						s_overlayImageList.Images.Add(manager.GetSharedStateImage(MAMUISharedResourceManager.SharedStateImage.RestrictedPermissionOverlay));
                    }
                    catch (Exception e)
                    {
                        EventLoggingService eventLoggingService = EventLoggingService.GetInstance();
                        if (eventLoggingService != null)
                        {
                            eventLoggingService.LogDebugError(this, "Could not create state image list in AssetList: " + e.Message);
                        }

                        s_overlayImageList.Dispose();
                        s_overlayImageList = null;
                    }
                }
            }
        }

        /// <summary>
        /// Add columns to the list based on the specified descriptors
        /// </summary>
        /// <param name="columns">The column descriptors</param>
        /// <returns>Returns true if all the columns were added</returns>
        public bool AddColumns( ColumnDescriptor[] columns )
        {
            // Replaces the whole column set. Descriptors are applied in array order, so the column
            // order follows the array.
            if (Columns.Count > 0)
            {
                // Remove any columns if we had added any earlier
                Columns.Clear();
            }

            int i = 0;
            // Dispatches on the list type. With None, nothing is added and i stays 0, so any
            // non-empty request returns false.
            switch (ListType)
            {
                case AssetListType.Physical:
                    i = AddPhysicalAssetColumns(columns);
                    i += AddURIAssetColumns(columns);
                    break;

                case AssetListType.Logical:
                    i = AddLogicalAssetColumns(columns);
                    break;

                case AssetListType.URI:
                    i = AddURIAssetColumns(columns);
                    break;

                case AssetListType.TemporalURI:
                    i = AddTemporalURIAssetColumns(columns);
                    break;
            }

            // Existing rows were built for the old columns, so they are refilled to give each row
            // subitems that match the new headers.
            if (Items.Count > 0)
            {
                // We should have items already, refill them with the added columns
                AssetListDataMapper.RefillAllRowItems(this);
            }

            // Success means every descriptor was recognised. For example, five descriptors of
            // which one names an unknown property give i = 4 and a false result, yet the other
            // four columns stay in the list.
            if (columns.Length != i)
            {
                // unable to add all the requested columns
                return false;
            }

            return true;
        }

        /// <summary>
        /// Add logic asset columns based on thr ecolumn descriptors
        /// </summary>
        /// <param name="columns">The column descriptors</param>
        /// <returns>the number of colummns added</returns>
        private int AddLogicalAssetColumns(ColumnDescriptor[] columns)
        {
            int iAdded = 0;

            // Column titles and types come from the local domain's searchable logical-asset
            // schema. If the domain or the metadata service is missing, no column is added and 0
            // is returned.
            DomainDescription domain = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.AskService.GetInstance().GetLocalDomain();
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService metadataService = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService.GetInstance();

            if (domain != null && metadataService != null)
            {
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.LocalizedLogicalAssetSchema schema = metadataService.GetLogicalAssetSearchableSchema(domain);

                foreach (ColumnDescriptor columnDescriptor in columns)
                {
					// Four names are not schema fields and are built by hand. The location and
					// proxy columns have icon-only headers: empty text, centred, showing header
					// images 1 and 0. Their ColumnTypeDescriptor still records the localized
					// title.
					if (columnDescriptor.Name == "Location_Online_Offline")
					{
						string localizedDescription = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Location_Online_Offline;

						ColumnHeader header = this.Columns.Add(columnDescriptor.Name, string.Empty, columnDescriptor.Width, HorizontalAlignment.Center, 1);

						header.Tag = new ColumnTypeDescriptor(columnDescriptor.Name, localizedDescription, typeof(string));
						iAdded++;
                    }
                    else if (columnDescriptor.Name == "Proxy_Status")
                    {
                        string localizedDescription = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Proxy_Status;

                        ColumnHeader header = this.Columns.Add(columnDescriptor.Name, string.Empty, columnDescriptor.Width, HorizontalAlignment.Center, 0);

                        header.Tag = new ColumnTypeDescriptor(columnDescriptor.Name, localizedDescription, typeof(string));
                        iAdded++;
                    }
					else if (columnDescriptor.Name == "PrimaryPhysicalAsset_Duration")
					{
						string localizedDescription = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.PrimaryPhysicalAsset_Duration;
						// Uses the overload that takes an image key, with an empty key, so the
						// header shows text and no image.
						ColumnHeader header = this.Columns.Add(columnDescriptor.Name, localizedDescription, columnDescriptor.Width, HorizontalAlignment.Center, string.Empty);
						header.Tag = new ColumnTypeDescriptor(columnDescriptor.Name, localizedDescription, typeof(string));
						iAdded++;
                    }
                    else if (columnDescriptor.Name == "Domain_Name")
                    {
                        string localizedDescription = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Domain_Name;
                        ColumnHeader header = this.Columns.Add(columnDescriptor.Name, localizedDescription, columnDescriptor.Width, HorizontalAlignment.Left, string.Empty);
                        header.Tag = new ColumnTypeDescriptor(columnDescriptor.Name, localizedDescription, typeof(string));
                        iAdded++;
                    }
                    else
                    {
                    	// Any other name must be a field of the schema. Unknown names are skipped
                    	// without notice and lower the count returned.
                    	Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.LocalizedFieldDescription localizedField = schema.LocalizedFieldDescriptionByName(columnDescriptor.Name);
						if (localizedField != null)
						{
							// Set up the added header with an image index for the lock icon
							// if the metadataisprotected column is being added, else add it normal.
							ColumnHeader header;
							if (columnDescriptor.Name == "metadataIsProtected")
							{
								// The protection column shows the lock image, index 2, centred.
								header = this.Columns.Add(columnDescriptor.Name, localizedField.LocalizedDescription, columnDescriptor.Width, HorizontalAlignment.Center, 2);
							}
							else
							{
								header = this.Columns.Add(columnDescriptor.Name, localizedField.LocalizedDescription, columnDescriptor.Width);
							}
							if (header != null)
							{
								// The tag records the property name, the localized title and the
								// schema field's data type. GetColumns, GetSettings and the
								// schema-change pruning read it back.
								header.Tag = new ColumnTypeDescriptor(columnDescriptor.Name, localizedField.LocalizedDescription, localizedField.Field.Datatype);
								iAdded++;
							}
						}
					}
                }
            }

            return iAdded;
        }

        /// <summary>
        /// Add physical asset columns
        /// </summary>
        /// <param name="columns"></param>
        /// <returns>Returns the number of columns added</returns>
        private int AddPhysicalAssetColumns(ColumnDescriptor[] columns)
        {
            int iAdded = 0;

            MetadataService metadataService = MetadataService.GetInstance();
            if (metadataService != null)
            {
                // Titles and data types come from the physical-asset standard property
                // descriptions. With no service, or an empty set of descriptions, nothing is
                // added.
                LocalizedPropertyDescription[] descriptions = metadataService.GetPhysicalAssetStandardPropertyDescriptions();
                if (descriptions != null && descriptions.Length > 0)
                {
                    foreach (ColumnDescriptor colDesc in columns)
                    {
                        string localizedDescription = null;
                        Type dataType = null;
                        ColumnHeader header = null;
                        HorizontalAlignment alignment = HorizontalAlignment.Left;

						// The location column matches the logical one: header image 1, empty text,
						// centred.
						if (colDesc.Name == "Location_Online_Offline")
						{
							localizedDescription = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Location_Online_Offline;
							dataType = typeof(string);
							alignment = HorizontalAlignment.Center;
							header = this.Columns.Add(colDesc.Name, string.Empty, colDesc.Width, alignment, 1);
						}
						else
						{
							// Linear search by property name. The first matching description wins,
							// and an image index of -1 means the header has no image.
							foreach (LocalizedPropertyDescription propertyDesc in descriptions)
							{
								if (propertyDesc.Property.Name == colDesc.Name)
								{
									localizedDescription = propertyDesc.LocalizedDescription;
									dataType = propertyDesc.Property.Datatype;
									header = this.Columns.Add(colDesc.Name, localizedDescription, colDesc.Width, alignment, -1);
									break;
								}
							}
						}
                        // A name with no match leaves header null and is not counted.
                        if (header != null)
                        {
                            header.Tag = new ColumnTypeDescriptor(colDesc.Name, localizedDescription, dataType);
                            iAdded++;
                        }
                    }
                }
            }

            return iAdded;
        }

        /// <summary>
        /// Add URI asset columns
        /// </summary>
        /// <param name="columns"></param>
        /// <returns>Returns the number of columns added</returns>
        private int AddURIAssetColumns(ColumnDescriptor[] columns)
        {
            int iAdded = 0;
            
            // Returns 0 unless the list is a URI list, whatever columns are requested.
            if (ListType != AssetListType.URI)
            {
                return iAdded;
            }

            foreach (ColumnDescriptor colDesc in columns)
            {
                // A column is added only when its name has both a localized text and a property
                // type in URIAssetProperties.
                string localizedDescription = URIAssetProperties.GetLocalizedPropetyText(colDesc.Name);
                Type dataType = URIAssetProperties.GetPropertyType(colDesc.Name);

                if (!string.IsNullOrEmpty(localizedDescription) && dataType != null)
                {
                    ColumnHeader header = this.Columns.Add(colDesc.Name, localizedDescription, colDesc.Width);
                    if (header != null)
                    {
                        header.Tag = new ColumnTypeDescriptor(colDesc.Name, localizedDescription, dataType);
                        iAdded++;
                    }
                }
            }

            return iAdded;
        }

        /// <summary>
        /// Add temporal URI assets
        /// </summary>
        /// <param name="columns">Column descriptors</param>
        /// <returns>Returns the number of columns added</returns>
        private int AddTemporalURIAssetColumns(ColumnDescriptor[] columns)
        {
            int iAdded = 0;

            // Same rules as AddURIAssetColumns, but it uses TemporalURIAssetProperties and
            // requires the TemporalURI list type.
            if (ListType != AssetListType.TemporalURI)
            {
                return iAdded;
            }

            foreach (ColumnDescriptor colDesc in columns)
            {
                string localizedDescription = TemporalURIAssetProperties.GetLocalizedPropetyText(colDesc.Name);
                Type dataType = TemporalURIAssetProperties.GetPropertyType(colDesc.Name);

                if (!string.IsNullOrEmpty(localizedDescription) && dataType != null)
                {
                    ColumnHeader header = this.Columns.Add(colDesc.Name, localizedDescription, colDesc.Width);
                    if (header != null)
                    {
                        header.Tag = new ColumnTypeDescriptor(colDesc.Name, localizedDescription, dataType);
                        iAdded++;
                    }
                }
            }

            return iAdded;
        }

        /// <summary>
        /// Remove the specified column
        /// </summary>
        /// <param name="columnName">Column to remove</param>
        /// <returns>True if remove succeeded</returns>
        public bool RemoveColumn( string columnName )
        {
            bool retVal = false;
            
            // Check for the column in the list
            if( Columns.ContainsKey(columnName) )
            {
                int iOldSortColumn;
                SortOrder oldOrder;
                // If the column being removed is the current sort column, sorting is cleared
                // first; otherwise the sort would still point at the removed column's index.
                if( GetSortColumn(out iOldSortColumn, out oldOrder) )
                {
                    if( Columns[iOldSortColumn].Name == columnName )
                    {
                        SetSortColumn( -1, SortOrder.None );
                    }
                }
                
                // RemoveByKey shifts the indices of the columns after it, which is why the rows
                // are refilled afterwards.
                Columns.RemoveByKey(columnName);
                
                if (Items.Count > 0)
                {
                	// We should have items already, refill them with the remaining columns                    
                    AssetListDataMapper.RefillAllRowItems( this );
                }
                
                retVal = true;
            }

            // Runs even when the column was not present, so the settings timer restarts in both
            // cases.
            NotifySettingsChanged();

            return retVal;
        }

        /// <summary>
        /// Add a new column to the list, if the column already exists nothing
        /// will happen.
        /// </summary>
        /// <param name="columnKey">The column to add</param>
        /// <returns>True if the column is added, false if the column already exists</returns>
        public bool AppendColumn( string columnKey )
        {
            int iAdded = 0;
            
            // Check to see if the column already exists
            if (Columns.ContainsKey(columnKey) == false)
            {
                MetadataService metadataService = MetadataService.GetInstance();
                if (null != metadataService)
                {
                    // Wraps the key in a single descriptor at the default width of 100 and reuses
                    // the per-type add methods, so the same name rules apply as in AddColumns.
                    ColumnDescriptor[] columns = new ColumnDescriptor[1];
                    columns[0] = new ColumnDescriptor(columnKey, DEFAULT_COLUMN_WIDTH);


                    switch (ListType)
                    {
                        case AssetListType.Physical:
                            iAdded = AddPhysicalAssetColumns(columns);
                            break;

                        case AssetListType.Logical:
                            iAdded = AddLogicalAssetColumns(columns);
                            break;

                        case AssetListType.URI:
                            iAdded = AddURIAssetColumns(columns);
                            break;

                        case AssetListType.TemporalURI:
                            iAdded = AddTemporalURIAssetColumns(columns);
                            break;
                    }

                    // Rows are refilled only when a column was actually added and rows exist.
                    if (iAdded > 0 && Items.Count > 0)
                    {
                        // We should have items already, refill them with the added column
                        AssetListDataMapper.RefillAllRowItems(this);
                    }
                }
            }

            // Restarts the settings timer whether or not a column was added.
            NotifySettingsChanged();

            if (iAdded != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets the column descriptors in display order
        /// </summary>
        /// <returns>The column descriptors</returns>
        public ColumnDescriptor[] GetColumns()
        {
            // We need to get to the columns in the order they are displayed since the
            // user could have reordered the columns... so lets create a lookup Dictionary
            // Store by display index and have value of original index
            Dictionary<int, int> columnOrder = new Dictionary<int, int>();

            // Maps display position to creation index. For example, with columns A, B and C at
            // indices 0, 1 and 2 and C dragged to the front, the display indices are C 0, A 1, B
            // 2. That gives the map {0:2, 1:0, 2:1} and a result of C, A, B.
            foreach (ColumnHeader header in Columns)
            {
                int displayIndex = header.DisplayIndex;
                int originalIndex = header.Index;
                int width = header.Width;

                columnOrder.Add(displayIndex, originalIndex);

            }

            // Now create our return array using the extra index lookup Dictionary
            ColumnDescriptor[] retVal = new ColumnDescriptor[Columns.Count];

            for (int i = 0; i < Columns.Count; i++)
            {
                // Positions whose column has no ColumnTypeDescriptor tag stay null in the result.
                // Widths are read as shown, without removing the thumbnail widening that
                // GetSettings strips.
                ColumnTypeDescriptor colType = Columns[columnOrder[i]].Tag as ColumnTypeDescriptor;
                if (colType != null)
                {
                    retVal[i] = new ColumnDescriptor(colType.PropertyName, Columns[columnOrder[i]].Width);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns an array of XML strings that represent all the selected asset(s)
        /// </summary>
        /// <returns>An array of XML strings</returns>
        public string[] GetSelectedAssetsAsXML()
        {
            string[] retstr;

            // Each supported list type serializes its own Tag type. Items with another Tag type,
            // or that fail to serialize, are skipped, so the result can be shorter than the
            // selection. For None it is empty.
            if (ListType == AssetListType.Logical)
            {
                retstr = GetSelectedLogicalAssetsAsXML();
            }
            else if (ListType == AssetListType.Physical)
            {
                retstr = GetSelectedAssetInfoAsXML();
            }
            else if (ListType == AssetListType.URI)
            {
                retstr = GetSelectedURIAsXML();
            }
			else if (ListType == AssetListType.TemporalURI)
			{
				retstr = GetSelectedTemporalURIAsXML();
			}
			else
            {
                // No supported types have been selected yet,
                // we should return the empty set...
                retstr = new string[] {};
            }

            return retstr;
        }

		/// <summary>
		/// Gets an array of the currently selected logical asset URNs
		/// </summary>
		/// <returns>array of the currently selected logical asset URNs, or an empty array if nothing is selected</returns>
		public string[] GetSelectedLogicalAssetURNStrings()
		{
			List<string> retVal = new List<string>();

			// Returns an empty array for non-logical lists, and skips logical assets whose urn is
			// null.
			if (ListType == AssetListType.Logical) 
			{
				foreach (ListViewItem item in this.SelectedItems) 
				{
					if ((item.Tag is Minerex.MediaFrame.Metadata.LogicalAsset) && ((item.Tag as Minerex.MediaFrame.Metadata.LogicalAsset).urn != null ))
					{
						retVal.Add(((item.Tag as Minerex.MediaFrame.Metadata.LogicalAsset).urn).ToString());
					}
				}
			}

            return retVal.ToArray();
		}

        /// <summary>
        /// Test whether the mouse is currently over the list control header row.
        /// </summary>
        /// <returns>True if the mouse is over the header, false other</returns>
        public bool HeaderHitTest()
        {
            int visibleHeaderHeight = GetVisibleHeaderHeight();
            Point ptClient = this.PointToClient(Control.MousePosition);

            // The header starts at client Y 0. With a visible header height of 24, Y = 10 is a
            // hit, while Y = 24 (the first row below the header) and Y = -3 (above the control)
            // are both misses.
            if( ptClient.Y < 0 || ptClient.Y >= visibleHeaderHeight )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines which menu groups are availble.
        /// </summary>
        /// <returns>The available groups.</returns>
        public MenuGroups GetAvailableMenuGroups()
        {
            MenuGroups groups = MenuGroups.None;

            if (ListType == AssetListType.Logical)
            {
                // The view-mode group is offered only when GetViewModeMenuItem builds a menu,
                // which happens for logical lists with AllowViewModeMenu set.
                ToolStripItem menuItem = GetViewModeMenuItem();
                if (null != menuItem)
                {
                    groups = groups | MenuGroups.AssetListViewModeGroup;
                }

                LogicalAsset[] assets = GetSelectedLogicalAssets();
                if (assets.Length > 0)
                {
                    // SetAssets loads the current selection into the shared menu, so the menu acts
                    // on these assets until the next SetAssets call.
                    m_logicalAssetActionMenu.SetAssets(assets);
                    ToolStripItem[] items = m_logicalAssetActionMenu.ToolStripItemsForKeyboardShortcuts;
                    foreach (ToolStripItem item in items)
                    {
                        // Each shortcut item tagged with a MenuGroups value adds that value, but
                        // only when the tag equals a member defined in the enum. Tags of other
                        // types add nothing.
                        foreach (MenuGroups group in Enum.GetValues(typeof(MenuGroups)))
                        {
                            if (item.Tag is MenuGroups && ((MenuGroups)item.Tag) == group)
                            {
                                groups = groups | group;
                            }
                        }
                    }
                }
            }
            else // physical
            {
                // Every non-logical type, None included, takes this branch.
                // GetSelectedPhysicalAssets converts URI and identity tags into AssetInfo objects
                // for the menu.
                AssetInfo[] assets = GetSelectedPhysicalAssets();
                if (assets.Length > 0)
                {
                    m_physicalAssetActionMenu.SetAssets(assets);
                    ToolStripItem[] items = m_physicalAssetActionMenu.ToolStripItemsForKeyboardShortcuts;
                    foreach (ToolStripItem item in items)
                    {
                        foreach (MenuGroups group in Enum.GetValues(typeof(MenuGroups)))
                        {
                            if (item.Tag is MenuGroups && ((MenuGroups)item.Tag) == group)
                            {
                                groups = groups | group;
                            }
                        }
                    }
                }
            }

            return groups;
        }

        /// <summary>
        /// Gets the menu items applicable to this asset list.
        /// </summary>
        /// <param name="groups">Which application menu groups to return.</param>
        /// <returns>The menu items.</returns>
        public ToolStripItem[] GetApplicationMenuItems(MenuGroups groups)
        {
            List<ToolStripItem> menuItems = new List<ToolStripItem>();

            bool bRequiresSeparator = false;

            if (ListType == AssetListType.Logical)
            {
                if ((groups & MenuGroups.AssetListViewModeGroup) == MenuGroups.AssetListViewModeGroup)
                {
                    // The view items are taken from a freshly built View menu, so the caller gets
                    // them flat, without the View parent.
                    ToolStripMenuItem viewMenuItem = GetViewModeMenuItem();
                    if (null != viewMenuItem)
                    {
                        foreach (ToolStripItem viewItem in viewMenuItem.DropDownItems)
                        {
                            menuItems.Add(viewItem);
                        }
                        bRequiresSeparator = true;
                    }
                }

                LogicalAsset[] assets = GetSelectedLogicalAssets();
                if (assets.Length > 0)
                {
                    m_logicalAssetActionMenu.SetAssets(assets);
                    ToolStripItem[] returnItems = m_logicalAssetActionMenu.GetToolStripItems(groups);
                    // A separator is added only when view items came first and the action menu
                    // returned something.
                    if (bRequiresSeparator && returnItems.Length > 0)
                    {
                        menuItems.Add(new ToolStripSeparator());
                    }
                    menuItems.AddRange(returnItems);
                }
            }
            else // physical
            {
                // Non-logical lists collect no view items, so bRequiresSeparator is still false in
                // this branch.
                AssetInfo[] assets = GetSelectedPhysicalAssets();
                if (assets.Length > 0)
                {
                    m_physicalAssetActionMenu.SetAssets(assets);
                    ToolStripItem[] returnItems = m_physicalAssetActionMenu.GetToolStripItems(groups);
                    if (bRequiresSeparator && returnItems.Length > 0)
                    {
                        menuItems.Add(new ToolStripSeparator());
                    }
                    menuItems.AddRange(returnItems);
                }
            }

            return menuItems.ToArray();
        }

        /// <summary>
        /// Gets the currently selected physical assets
        /// </summary>
        /// <returns>The selected assets</returns>
        private AssetInfo[] GetSelectedPhysicalAssets()
        {
            List<AssetInfo> assets = new List<AssetInfo>();

            foreach (ListViewItem item in SelectedItems)
            {
                if (item.Tag is AssetInfo)
                {
                    assets.Add(item.Tag as AssetInfo);
                }
                else if (item.Tag is TemporalURI)
                {
                    assets.Add(new AssetInfo(item.Tag as TemporalURI));
                }
                else if (item.Tag is URI)
                {
                    assets.Add(new AssetInfo(item.Tag as URI));
                }
                else if (item.Tag is Minerex.MediaFrame.Identity)
                {
                    // Identity tags contribute their Uri. Tags of any other type are left out.
                    assets.Add(new AssetInfo((item.Tag as Minerex.MediaFrame.Identity).Uri));
                }
            }

            return assets.ToArray();
        }

        /// <summary>
        /// Gets the currently selected logical assets
        /// </summary>
        /// <returns>The selected assets</returns>
        private LogicalAsset[] GetSelectedLogicalAssets()
        {
            List<LogicalAsset> assets = new List<LogicalAsset>();

            foreach (ListViewItem item in SelectedItems)
            {
                if (item.Tag is LogicalAsset)
                {
                    assets.Add(item.Tag as LogicalAsset);
                }
            }

            return assets.ToArray();
        }

        /// <summary>
        /// Append context menu items to the context menu, based on configurations and selected items.
        /// </summary>
        /// <param name="menu">The context menu</param>
        /// <param name="bKeyboardShortcuts">Whether to consider keyboard shortcuts,
        /// which will affect which item types are chosen as applicable</param>
        /// <returns>Returns true if the menu will be shown, false if the menu should display nothing</returns>
        public bool AddContextMenuItems(ContextMenuStrip menu, bool bKeyboardShortcuts)
        {
            bool bMenuItemAppended = false;

            // The pointer position decides the content. Over the header, the menu offers layout
            // choices; over the rows, it offers the view mode and the asset actions.
            if (HeaderHitTest())
            {
                if (this.AllowColumnChooserSubMenu && ColumnChooser != null )
                {
                    // A separator divides the chooser from any items the caller already put in the
                    // menu.
                    if (menu.Items.Count > 0)
                    {
                        menu.Items.Add(new ToolStripSeparator());
                    }

                    AppendColumnChooserSubMenu(menu);
                    
                    bMenuItemAppended = true;
                }
                // In the header area the view menu is requested for any list type that allows it,
                // but GetViewModeMenuItem returns null unless the list is logical.
                if (AllowViewModeMenu)
                {
                    ToolStripItem viewMenu = GetViewModeMenuItem();
                    if (null != viewMenu)
                    {
                        menu.Items.Add(viewMenu);
                        bMenuItemAppended = true;
                    }
                }
            }
            else
            {
                if (AllowAssetActionsMenuItems)
                {
                    if (ListType == AssetListType.Logical && AllowViewModeMenu)
                    {
                        ToolStripItem viewMenu = GetViewModeMenuItem();
                        if (null != viewMenu)
                        {
                            menu.Items.Add(viewMenu);
                            bMenuItemAppended = true;
                        }
                    }

                    // Actions are offered only when the pointer is over a row, yet they apply to
                    // the whole selection, which may not include that row.
                    ListViewItem itemUnderMouse = GetItemAtCurrentMousePosition();
                    if (itemUnderMouse != null)
                    {
                        if (ListType == AssetListType.Logical)
                        {
                            LogicalAsset[] assets = GetSelectedLogicalAssets();
                            if (assets.Length > 0)
                            {
                                if (bMenuItemAppended)
                                {
                                    menu.Items.Add(new ToolStripSeparator());
                                }
                                m_logicalAssetActionMenu.SetAssets(assets);
                                // The shortcut variant and the normal variant come from different
                                // properties of the action menu; bKeyboardShortcuts chooses
                                // between them.
                                if (bKeyboardShortcuts)
                                {
                                    menu.Items.AddRange(m_logicalAssetActionMenu.ToolStripItemsForKeyboardShortcuts);
                                }
                                else
                                {
                                    menu.Items.AddRange(m_logicalAssetActionMenu.ToolStripItems);
                                }
                                bMenuItemAppended = true;
                            }
                        }
                        else if (ListType == AssetListType.Physical || ListType == AssetListType.URI || ListType == AssetListType.TemporalURI)
                        {
                            // Physical, URI and temporal lists all use the physical action menu,
                            // fed with AssetInfo conversions of the selection. A None list adds
                            // nothing.
                            AssetInfo[] assets = GetSelectedPhysicalAssets();
                            if (assets.Length > 0)
                            {
                                if (bMenuItemAppended)
                                {
                                    menu.Items.Add(new ToolStripSeparator());
                                }
                                m_physicalAssetActionMenu.SetAssets(assets);
                                if (bKeyboardShortcuts)
                                {
                                    menu.Items.AddRange(m_physicalAssetActionMenu.ToolStripItemsForKeyboardShortcuts);
                                }
                                else
                                {
                                    menu.Items.AddRange(m_physicalAssetActionMenu.ToolStripItems);
                                }
                                bMenuItemAppended = true;
                            }
                        }
                    }
                }
            }
            return bMenuItemAppended;
        }

        /// <summary>
        /// Gets the list item under the mouse, unless the mouse is over the header
        /// </summary>
        /// <returns>The item under the mouse or null</returns>
        private ListViewItem GetItemAtCurrentMousePosition()
        {
            ListViewItem item = null;
            // Returns null while the pointer is over the header, so a header position never counts
            // as a row hit.
            if (!HeaderHitTest())
            {
                Point ptClient = this.PointToClient(Control.MousePosition);
                item = GetItemAt(ptClient.X, ptClient.Y);
            }

            return item;
        }

        /// <summary>
        /// Builds the view mode menu item for logical asset lists
        /// </summary>
        /// <returns>The view mode menu item, or null if not applicable</returns>
        private ToolStripMenuItem GetViewModeMenuItem()
        {
            // New menu items are built on every call, with the check marks taken from the current
            // ThumbnailMode. Returns null for non-logical lists or when AllowViewModeMenu is
            // false.
            if (ListType != AssetListType.Logical || !AllowViewModeMenu)
            {
                return null;
            }

            ToolStripMenuItem viewMenuItem = new ToolStripMenuItem();
            viewMenuItem.Name = "Menu_Item_View";
            viewMenuItem.Text = "View";

            ToolStripMenuItem detailsMenuItem = new ToolStripMenuItem();
            detailsMenuItem.Name = "Menu_Item_DetailsView";
            detailsMenuItem.Text = "Details";
            detailsMenuItem.Checked = (ThumbnailMode == ViewMode.Details);
            // Clicks go through the ThumbnailMode setter, which converts the view and restarts the
            // settings timer.
            detailsMenuItem.Click += new EventHandler(detailsViewMenuItem_Click);
            viewMenuItem.DropDownItems.Add(detailsMenuItem);

            ToolStripMenuItem thumbnailMenuItem = new ToolStripMenuItem();
            thumbnailMenuItem.Name = "Menu_Item_ThumbnailView";
            thumbnailMenuItem.Text = "Thumbnails";
            thumbnailMenuItem.Checked = (ThumbnailMode == ViewMode.Thumbnail);
            thumbnailMenuItem.Click += new EventHandler(thumbnailViewMenuItem_Click);
            viewMenuItem.DropDownItems.Add(thumbnailMenuItem);

            ToolStripMenuItem thumbnailTilesMenuItem = new ToolStripMenuItem();
            thumbnailTilesMenuItem.Name = "Menu_Item_TiledThumbnailView";
            thumbnailTilesMenuItem.Text = "Grid";
            thumbnailTilesMenuItem.Checked = (ThumbnailMode == ViewMode.TiledThumbnail);
            thumbnailTilesMenuItem.Click += new EventHandler(thumbnailTilesViewMenuItem_Click);
            viewMenuItem.DropDownItems.Add(thumbnailTilesMenuItem);

            return viewMenuItem;
        }

        private void thumbnailTilesViewMenuItem_Click(object sender, EventArgs e)
        {
            // The check repeats the setter's own guard, so clicking the mode already shown does
            // nothing.
            if (ThumbnailMode != ViewMode.TiledThumbnail)
            {
                ThumbnailMode = ViewMode.TiledThumbnail;
            }
        }

        private void detailsViewMenuItem_Click(object sender, EventArgs e)
        {
            if (ThumbnailMode != ViewMode.Details)
            {
                ThumbnailMode = ViewMode.Details;
            }
        }

        private void thumbnailViewMenuItem_Click(object sender, EventArgs e)
        {
            if (ThumbnailMode != ViewMode.Thumbnail)
            {
                ThumbnailMode = ViewMode.Thumbnail;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Ctrl+A selects every item one at a time, so the selection-change events fire once
            // per item.
            if (e.KeyCode == Keys.A && e.Control)
            {
                foreach (ListViewItem item in Items)
                {
                    item.Selected = true;
                }
            }
            else if (e.KeyCode == Keys.C && e.Control)
            {
                SelriRen.ExtendedDataObject data = null;

                try
                {
                    // Ctrl+C uses the same data builder as dragging, so the clipboard gets every
                    // format that a drag would carry for the current list type.
                    this.MakeDataObject( out data );

                    // A null result means there was no selection or nothing to copy, and the
                    // clipboard is then left as it was.
                    if( null != data )
                    {
                        Clipboard.SetDataObject( data, true );
                    }
                }
                catch( Exception genEx )
                {
                    MessageBoxEx.Show(this,
                        Resources.GenericError_UnableToCopy,
                        genEx,
                        Resources.GenericError_UnableToCopyTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }

        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            SelriRen.ExtendedDataObject data = null;
            Bitmap dragImage = null;

            // The base handler is not called. The drag starts through SelriRen.DragSource with the
            // selection's data object and a drag image from MakeDragImage.
            if (e.Item != null)
            {
                Point ptClient = this.PointToClient(Control.MousePosition);
                // ptClient is passed by ref, so the point given to DoDragDrop is whatever
                // MakeDragImage leaves in it.
                this.MakeDragDataObject(out data, ref ptClient, out dragImage);

                // No drag starts unless both the data object and the drag image were produced.
                if (data != null && dragImage != null)
                {
                    SelriRen.DragSource.DoDragDrop(data, this, DragDropEffects.All, ptClient, dragImage.GetHbitmap(), Color.Magenta);
                }
           }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            base.OnGiveFeedback(gfbevent);
        }

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            base.OnQueryContinueDrag(qcdevent);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
            // DragEventArgs X and Y are screen coordinates, so they are converted to client
            // coordinates before the helper sees them. The selection is cleared on entry.
            m_dropHelper.DragEnter(this.PointToClient(new Point( e.X, e.Y ) ), e.Effect, e.Data);
            SelectedItems.Clear();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // Each drag-over reports DragDropEffects.None to both the event and the drop helper.
            e.Effect = DragDropEffects.None;
            Point pt = this.PointToClient(new Point(e.X, e.Y) );
            m_dropHelper.DragOver(pt, e.Effect);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            m_dropHelper.DragLeave();
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            // The drop position is read from the cursor instead of the event arguments, then
            // converted to client coordinates.
            m_dropHelper.Drop( this.PointToClient(Control.MousePosition), e.Effect, e.Data );
        }

        private bool MakeDragDataObject(out SelriRen.ExtendedDataObject dataObject, ref Point pt, out Bitmap dragImage)
        {
            dragImage = null;
            // The drag image is built only after the data object succeeds. On failure, dragImage
            // stays null and OnItemDrag starts no drag.
            bool bRet = MakeDataObject(out dataObject);
            if( bRet )
            {
                MakeDragImage(out dragImage, ref pt, false);
            }
            return bRet;
        }


        /// <summary>
        /// Creates the data object for the selected items, based on the list type.
        /// </summary>
        /// <param name="dataObject">The Extended data object of information about the type, and the item.</param>
        /// <returns>True if a data object was created</returns>
        private bool MakeDataObject(out SelriRen.ExtendedDataObject dataObject)
        {
            bool bRet = false;
            dataObject = null;
            // Dispatches on the list type. Each builder also checks the type itself and returns
            // false on a mismatch, so with None the result is false and dataObject stays null.
            if (null != this.SelectedItems && this.SelectedItems.Count > 0)
            {
                if (this.ListType == AssetListType.Physical)
                {
                    bRet = MakePhysicalAssetCopyDragObject(out dataObject);
                }
                else if (this.ListType == AssetListType.Logical)
                {
                    bRet = MakeLogicalAssetCopyDragObject(out dataObject);
                }
                else if (this.ListType == AssetListType.URI)
                {
                    bRet = MakeURIAssetCopyDragObject(out dataObject);
                }
                else if (this.ListType == AssetListType.TemporalURI)
                {
                    bRet = MakeTemporalURIAssetCopyDragObject(out dataObject);
                }
            }
            return bRet;
        }
        private System.IO.Stream ToByteArray(string str)
        {
            // The default UnicodeEncoding is UTF-16 little endian, and GetBytes adds no byte order
            // mark, so "AB" becomes the four bytes 41 00 42 00. A MemoryStream built from a byte
            // array starts at position 0.
            System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
            MemoryStream result = new MemoryStream(encoding.GetBytes(str));
            return result;
        }
        private bool MakeLogicalAssetCopyDragObject(out SelriRen.ExtendedDataObject dataObject)
        {
            dataObject = null; 
            if (this.ListType != AssetListType.Logical )
            {
                return false;
            }

            bool selectedAssetsExist = false;

            // Sized for the whole selection; slots past iCount stay null when some selected rows
            // are not logical assets.
            LogicalAsset[] assets = new LogicalAsset[this.SelectedItems.Count];
            int iCount = 0;

            StringBuilder builder = new StringBuilder();
            // The text format is one line of column titles followed by one GetDragText line per
            // logical asset.
            builder.AppendLine(GetColumnsAsTabDelimitedText());

            foreach (ListViewItem item in this.SelectedItems)
            {
                if (item.Tag is LogicalAsset)
                {
                    assets[iCount++] = item.Tag as LogicalAsset;
                    builder.AppendLine(GetDragText( item.Index ));
                    selectedAssetsExist = true;
                }
            }

            bool bDataSet =false;
            if (selectedAssetsExist)
            {
                dataObject = new SelriRen.ExtendedDataObject();
                bDataSet = true;
                // Two formats come from the selection itself: plain text, and the LogicalAsset
                // array stored under the full name of the array type as its format name.
                dataObject.SetData(DataFormats.Text, builder); 
                dataObject.SetData(typeof(LogicalAsset[]).ToString(), assets);
            }

            // Three more formats are added independently: the URI list, the URN list and the
            // serialized metadata. Each one creates the data object if none exists yet, and each
            // format that is attached also makes the method report success.
            string data = this.Get_MediaFrame_URIList_DragData();
            if (!string.IsNullOrEmpty(data))
            {
                if (!bDataSet)
                {
                    dataObject = new SelriRen.ExtendedDataObject();
                    bDataSet = true;
                }
                dataObject.SetData("MediaFrame_URIList", ToByteArray(data));
                selectedAssetsExist = true;
            }

            // Get_MediaFrame_URNList_DragData always returns at least its count line, such as
            // "0\n", so this format is attached whenever execution gets this far.
            string urnlist = this.Get_MediaFrame_URNList_DragData();
            if (!string.IsNullOrEmpty(urnlist))
            {
                if (!bDataSet)
                {
                    dataObject = new SelriRen.ExtendedDataObject();
                    bDataSet = true;
                }
                dataObject.SetData("MediaFrame_URNList", ToByteArray(urnlist));
                selectedAssetsExist = true;
            }

            // The metadata array always holds its count element, so this format is attached too,
            // with "0" as its only entry when nothing could be serialized.
            string[] metadataTextArray = this.Get_Metadata_DragData();
            if (metadataTextArray.Length > 0)
            {
                if (!bDataSet)
                {
                    dataObject = new SelriRen.ExtendedDataObject();
                    bDataSet = true;
                }
                dataObject.SetData("MediaFrame_LogicalAssetMetadata", metadataTextArray);
                selectedAssetsExist = true;
            }

            return selectedAssetsExist;
        }

        private bool MakePhysicalAssetCopyDragObject(out SelriRen.ExtendedDataObject dataObject)
        {
            dataObject = null;
            if (this.ListType != AssetListType.Physical )
            {
                return false;
            }

            bool selectedAssetsExist = false;

            // The URI array is sized to the selection. AssetInfo[] lists only the AssetInfo rows,
            // while URI[] holds the URIs of both identity rows and AssetInfo rows.
            URI[] assetURIs = new URI[this.SelectedItems.Count];
            List<AssetInfo> assetInfos = new List<AssetInfo>();
            int iCount = 0;

            StringBuilder builder = new StringBuilder();
            builder.AppendLine(GetColumnsAsTabDelimitedText());

            foreach (ListViewItem item in this.SelectedItems)
            {
                if (item.Tag is Identity)
                {
                    assetURIs[iCount++] = (item.Tag as Identity).Uri;
                    // Identity rows contribute their display text instead of GetDragText.
                    builder.AppendLine(item.Text);
                    selectedAssetsExist = true;
                }
                else if (item.Tag is AssetInfo)
				{
					assetInfos.Add(item.Tag as AssetInfo);
					assetURIs[iCount++] = (item.Tag as AssetInfo).URI;
					builder.AppendLine(GetDragText(item.Index));
					selectedAssetsExist = true;
				}
            }

            bool bDataSet = false;
            if (selectedAssetsExist)
            {
                dataObject = new SelriRen.ExtendedDataObject();
                bDataSet = true;
                dataObject.SetData(DataFormats.Text, builder);
                // Format names are the full names of the array types, so a receiver must ask for
                // that same type string.
                dataObject.SetData(typeof(URI[]).ToString(), assetURIs);
                dataObject.SetData(typeof(AssetInfo[]).ToString(), assetInfos.ToArray());
            }

            string data = this.Get_MediaFrame_URIList_DragData();
            if (!string.IsNullOrEmpty(data))
            {
                if (!bDataSet)
                {
                    dataObject = new SelriRen.ExtendedDataObject();
                    bDataSet = true;
                }
                dataObject.SetData("MediaFrame_URIList", ToByteArray(data));
                selectedAssetsExist = true;
            }

            return selectedAssetsExist;
        }

        private bool MakeURIAssetCopyDragObject(out SelriRen.ExtendedDataObject dataObject )
        {
            dataObject = null;
            if (this.ListType != AssetListType.URI)
            {
                return false;
            }

            bool selectedAssetsExist = false;

            // Only rows tagged with a URI count, and a TemporalURI qualifies because it is a URI.
            // Other tags are skipped, which leaves null slots at the end of the array.
            URI[] assetURIs = new URI[this.SelectedItems.Count];
            int iCount = 0;

            StringBuilder builder = new StringBuilder();
            builder.AppendLine(GetColumnsAsTabDelimitedText());

            foreach (ListViewItem item in this.SelectedItems)
            {
                if (item.Tag is URI)
                {
                    assetURIs[iCount++] = item.Tag as URI;
                    builder.AppendLine(GetDragText(item.Index));
                    selectedAssetsExist = true;
                }
            }

            bool bDataSet = false;
            if (selectedAssetsExist)
            {
                dataObject = new SelriRen.ExtendedDataObject();
                bDataSet = true;
                dataObject.SetData(DataFormats.Text, builder);
                dataObject.SetData(typeof(URI[]).ToString(), assetURIs);
            }

            string data = this.Get_MediaFrame_URIList_DragData();
            if (!string.IsNullOrEmpty(data))
            {
                if (!bDataSet)
                {
                    dataObject = new SelriRen.ExtendedDataObject();
                    bDataSet = true;
                }
                dataObject.SetData("MediaFrame_URIList", ToByteArray(data));
                selectedAssetsExist = true;
            }

            return selectedAssetsExist;
        }

        /// <summary>
        /// Builds a text block of the selected assets' URIs plus the host names of the devices
        /// holding them: a "TotalURIs=N" line, N URI lines, then one "device:host1,host2" line per
        /// device. For two assets on device D whose lookup returns h1 and h2, the result is
        /// "TotalURIs=2\nuri1\nuri2\nD:h1,h2\n". A failed or empty host lookup makes the whole
        /// result null, and the callers then omit the format.
        /// </summary>
        private string Get_MediaFrame_URIList_DragData()
        {
            List<string> urilist = new List<string>();
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
            foreach (ListViewItem item in this.SelectedItems)
            {
                URI uri = null;

                if (item.Tag is LogicalAsset)
                {
                    // A logical asset is represented by its primary physical asset. Other tags,
                    // and logical assets without a primary physical asset, fall back to
                    // AssetListDataMapper.GetURI.
                    uri = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset((item.Tag as LogicalAsset).AssociatedUris);
                }

                if (uri == null)
                {
                    // helper function will add proper treatment for all asset list item types
                    // for just this function only.
                    AssetListDataMapper.GetURI(item.Tag, out uri);
                }

                if (uri != null)
                {
                    URI deviceURI = AssetManagerService.GetInstance().GetDeviceURI(uri);

                    // Host names are grouped by the URI's device string, while the lookup itself
                    // uses the device URI that AssetManagerService resolves.
                    if (!dic.ContainsKey(uri.Device))
                    {
                        dic.Add(uri.Device, new List<string>());
                    }

                    string[] hostnames = null;
                    try
                    {
                        hostnames = AskService.GetInstance().GetDeviceHostNames(deviceURI);
                    }
                    catch (Exception ex)
                    {
						EventLoggingService evLog = EventLoggingService.GetInstance();
						evLog.LogDebugError(this, "Failed to resolve device host IP Address in AssetList.Get_MediaFrame_URIList_DragData():" + ex.Message);
						return null;
                    }

                    if (hostnames != null && hostnames.Length > 0)
                    {
                        // A URI is listed only after host names for its device were found.
                        urilist.Add(uri.ToString());
                        foreach (string hostname in hostnames)
                        {
                            // A host name repeated for the same device is kept once.
                            if (!dic[uri.Device].Contains(hostname))
                            {
                                dic[uri.Device].Add(hostname);
                            }
                        }
                    }
                    else
                    {
						EventLoggingService evLog = EventLoggingService.GetInstance();
                        evLog.LogDebugError(this, "Empty device host IP Address list in AssetList.Get_MediaFrame_URIList_DragData() - can not supply MediaFrame_URIList data for these items.");
                        return null; 
                    }
                }
            }

            // If no selected row yields a URI, the result is just "TotalURIs=0\n". That string is
            // non-empty, so the callers still attach the format.
            string data = string.Empty;
            data += "TotalURIs=" + urilist.Count + "\n";
            foreach (string uri in urilist)
            {
                data += uri + "\n";
            }

            foreach (KeyValuePair<string, List<string>> kvp in dic)
            {
                if (kvp.Value.Count > 0)
                {
                    data += kvp.Key + ":";
                    foreach (string hn in kvp.Value)
                    {
                        data += hn + ",";
                    }
                    // Removes the comma left after the last host, so "D:h1,h2," becomes "D:h1,h2".
                    data = data.TrimEnd(",".ToCharArray());
                    data += "\n";
                }
            }
            return data;
        }

        private string Get_MediaFrame_URNList_DragData()
        {
            string ret = null;
            List<string> urnlist = new List<string>();
            foreach (ListViewItem item in this.SelectedItems)
            {
                if (item.Tag is LogicalAsset)
                {
                    try
                    {
                        // Each logical asset contributes its urn ID. Any failure, such as a
                        // missing urn, is swallowed and that asset is left out, so the count line
                        // counts only the IDs that were added.
                        urnlist.Add(((MetadataEntry)(item.Tag as LogicalAsset)).urn.ID.ToString());
                    }
                    catch { }
                }
            }
            
            StringBuilder sb = new StringBuilder();
            // The format is a count line followed by one ID per line, for example "2\nid1\nid2\n".
            sb.Append(urnlist.Count.ToString() + "\n");
            foreach (string urnstr in urnlist)
            {
                sb.Append(urnstr + "\n");
            }

            ret = null;
            if (sb.Length > 0)
            {
                ret = sb.ToString();
            }

            return ret;
        }

        private string[] Get_Metadata_DragData()
        {
            List<string> textList = new List<string>();
            int count = 0;
            // Slot 0 holds a placeholder count that is overwritten at the end, so the array is the
            // count followed by that many XML documents.
            textList.Add(count.ToString());

            foreach (ListViewItem item in this.SelectedItems)
            {
                if (item.Tag is LogicalAsset)
                {
                    LogicalAsset asset = (LogicalAsset)item.Tag;
                    try
                    {
                        // A new XmlSerializer is created for each asset. A serialization failure
                        // is swallowed and neither adds text nor raises the count.
                        XmlSerializer xs = new XmlSerializer(typeof(LogicalAsset));
                        StringWriter sw = new StringWriter();
                        xs.Serialize(sw, asset);
                        textList.Add(sw.ToString());
                        count++;
                    }
                    catch (Exception) { }
                }
            }

            textList[0] = count.ToString();

            return textList.ToArray();
        }

        /// <summary>
        /// Gets the selected logical assets as an array of XML strings
        /// </summary>
        /// <returns>Selected logical assets as an array of XML strings</returns>
        private string[] GetSelectedLogicalAssetsAsXML()
        {
            List<string> assetXMLStr = new List<string>();

            foreach (ListViewItem item in SelectedItems)
            {
                if (item.Tag is LogicalAsset)
                {
                    LogicalAsset asset = (LogicalAsset)item.Tag;
                    try
                    {
                        // Each asset becomes its own complete XML document string, and a failure
                        // drops only that asset.
                        XmlSerializer xs = new XmlSerializer(typeof(LogicalAsset));
                        using (StringWriter sw = new StringWriter())
                        {
                            xs.Serialize(sw, asset);
                            assetXMLStr.Add(sw.ToString());
                        }
                    }
                    catch (Exception) { }
                }
            }

            return assetXMLStr.ToArray();
        }

        /// <summary>
        /// Gets the selected physical assets as an array of XML strings
        /// </summary>
        /// <returns>Selected physical assets as an array of XML strings</returns>
        private string[] GetSelectedAssetInfoAsXML()
        {
            List<string> assetXMLStr = new List<string>();

            foreach (ListViewItem item in SelectedItems)
            {
                if (item.Tag is AssetInfo)
                {
                    AssetInfo asset = (AssetInfo)item.Tag;
                    try
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(AssetInfo));
                        using (StringWriter sw = new StringWriter())
                        {
                            xs.Serialize(sw, asset);
                            assetXMLStr.Add(sw.ToString());
                        }
                    }
                    catch (Exception) { }
                }
            }

            return assetXMLStr.ToArray();
        }

        /// <summary>
        /// Gets the selected URIs as an array of XML strings
        /// </summary>
        /// <returns>Selected URIs as an array of XML strings</returns>
        private string[] GetSelectedURIAsXML()
        {
            List<string> assetXMLStr = new List<string>();

            foreach (ListViewItem item in SelectedItems)
            {
                if (item.Tag is URI)
                {
                    URI asset = (URI)item.Tag;
                    try
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(URI));
                        using (StringWriter sw = new StringWriter())
                        {
                            xs.Serialize(sw, asset);
                            assetXMLStr.Add(sw.ToString());
                        }
                    }
                    catch (Exception) { }
                }
            }

            return assetXMLStr.ToArray();
        }

        /// <summary>
        /// Gets the selected Temporal URIs as an array of XML strings
        /// </summary>
        /// <returns>Selected Temporal URIs as an array of XML strings</returns>
        private string[] GetSelectedTemporalURIAsXML()
        {
            List<string> assetXMLStr = new List<string>();

            foreach (ListViewItem item in SelectedItems)
            {
                if (item.Tag is TemporalURI)
                {
                    TemporalURI asset = (TemporalURI)item.Tag;
                    try
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(TemporalURI));
                        using (StringWriter sw = new StringWriter())
                        {
                            xs.Serialize(sw, asset);
                            assetXMLStr.Add(sw.ToString());
                        }
                    }
                    catch (Exception) { }
                }
            }

            return assetXMLStr.ToArray();
        }

        private bool MakeTemporalURIAssetCopyDragObject(out SelriRen.ExtendedDataObject dataObject)
        {
            dataObject = null;
            if (this.ListType != AssetListType.TemporalURI)
            {
                return false;
            }

            bool selectedAssetsExist = false;

            // Uses a URI array again: temporal URIs are stored as URIs, alongside the Uri of
            // identity rows.
            URI[] assetURIs = new URI[this.SelectedItems.Count];
            int iCount = 0;

            StringBuilder builder = new StringBuilder();
            builder.AppendLine(GetColumnsAsTabDelimitedText());

            foreach (ListViewItem item in this.SelectedItems)
            {
                if (item.Tag is Identity)
                {
                    assetURIs[iCount++] = (item.Tag as Identity).Uri;
                    builder.AppendLine(item.Text);
                    selectedAssetsExist = true;
                }
                else if (item.Tag is TemporalURI)
                {
                    assetURIs[iCount++] = item.Tag as TemporalURI;
                    builder.AppendLine(GetDragText(item.Index));
                    selectedAssetsExist = true;
                }
            }

            bool bDataSet = false;
            if (selectedAssetsExist)
            {
                dataObject = new SelriRen.ExtendedDataObject();
                bDataSet = true;
                dataObject.SetData(DataFormats.Text, builder);
                dataObject.SetData(typeof(URI[]).ToString(), assetURIs);
            }

            string data = this.Get_MediaFrame_URIList_DragData();
            if (!string.IsNullOrEmpty(data))
            {
                if (!bDataSet)
                {
                    dataObject = new SelriRen.ExtendedDataObject();
                    bDataSet = true;
                }
                dataObject.SetData("MediaFrame_URIList", ToByteArray(data));
                selectedAssetsExist = true;
            }

            return selectedAssetsExist;
        }


        #region View Mode Functions

        /// <summary>
        /// Sets the view mode of the asset list
        /// </summary>
        [Browsable(false)]
        public ViewMode ThumbnailMode
        {
            get
            {
                return m_ThumbnailMode;
            }
            set
            {
                // If the mode has changed
                if (m_ThumbnailMode != value)
                {
                    // Each Convert method sets m_ThumbnailMode itself and restarts the settings
                    // timer. A value outside the enum falls to default and changes nothing.
                    switch (value)
                    {
                        case ViewMode.Details:
                            // We are swicthing to Details Mode, so revove the thumbnails
                            ConvertToDetailsMode();
                            break;

                        case ViewMode.Thumbnail:
                            ConvertToThumbnailMode();
                            break;
						case ViewMode.TiledThumbnail:
							ConvertToThumbnailTileMode();
							break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the current container uri
        /// </summary>
        public URI ContainerURI
        {
            get
            {
                return m_containerURI;
            }
        }

		/// <summary>
		/// switch the name column width to the different between thumbnails and no thumbnails
		/// </summary>
		/// <param name="newMode"></param>
		/// <param name="thumbnailWidth"></param>
		private void SwitchFirstColumnWidthToNewMode(ViewMode newMode, int thumbnailWidth)
		{
            // Only logical lists widen the name column, and tiled mode has no columns to adjust.
            // Both cases return early without updating m_OldMode.
            if (ListType != AssetListType.Logical )
            {
                return;
            }

			if (newMode == ViewMode.TiledThumbnail)
			{
				return;
			}

			foreach (ColumnHeader col in Columns)
			{
				// The name column is found by the core metadata name of
				// PredefinedMetadata.MetadataName. When no such column exists, only m_OldMode
				// changes.
				if( col.Name == CoreMetadata.GetName(PredefinedMetadata.MetadataName) )
				{
					// The column is widened only when entering Thumbnail from another mode, and
					// narrowed only when going from Thumbnail to Details. For example, a 200 px
					// name column with 64 px thumbnails becomes 264 px and returns to 200 in
					// Details. Thumbnail to Tiled to Details still narrows, because m_OldMode
					// keeps Thumbnail through the tiled step.
					if (newMode == ViewMode.Thumbnail && m_OldMode != ViewMode.Thumbnail)
					{
						col.Width += thumbnailWidth;
					}
					else if (newMode == ViewMode.Details && m_OldMode == ViewMode.Thumbnail)
					{
						col.Width -= thumbnailWidth;
					}
					break;
				}
			}
			m_OldMode = newMode;
		}
		
		/// <summary>
		/// Modifies the width of the Name column (if one is found) to account for the
		/// thumbnail height being added for display purposes.
		/// </summary>
		private void ModifyFirstColumnWidthForThumbnailSize()
		{
            // Runs after RestoreSettings rebuilds the columns from saved widths, which are stored
            // without the thumbnail widening. In Thumbnail mode the name column gets
            // SmallImageList's width added back, so a saved 200 px shows as 264 px with 64 px
            // thumbnails.
            if (ListType != AssetListType.Logical)
            {
                return;
            }

            if (ThumbnailMode != ViewMode.Thumbnail)
            {
                return;
            }

            foreach(ColumnHeader col in Columns)
            {
            	if( col.Name == CoreMetadata.GetName(PredefinedMetadata.MetadataName) )
            	{
            	    col.Width += SmallImageList.ImageSize.Width;
		            break;
				}
            }
		}
		
		/// <summary>
		/// Retrieves the column width, modifying it if required to remove the thumbnail width
		/// from this calculation.
		/// </summary>
		/// <param name="name">Name of the column</param>
		/// <returns>Width of the column</returns>
		private int GetUnmodifiedColumnWidth( string name )
		{
            // Inverse of ModifyFirstColumnWidthForThumbnailSize. Only the name column of a logical
            // list in Thumbnail mode is reported narrower by the thumbnail width, so 264 px with
            // 64 px thumbnails is saved as 200. A name with no column makes the Width access fail.
            if (ListType != AssetListType.Logical || ThumbnailMode != ViewMode.Thumbnail)
            {
                return Columns[name].Width;
            }
            
            if (name == CoreMetadata.GetName(PredefinedMetadata.MetadataName))
            {
                return ( Columns[name].Width - SmallImageList.ImageSize.Width );
            }
            
            return Columns[name].Width;
		}

        #endregion

        #region Settings Functions

        public void RestoreSettings( AssetListSettings settings )
        {
            // The view mode is applied first. When the settings carry columns, the mode switch
            // adjusts the old columns, which are then discarded, and the rebuilt name column is
            // widened separately by ModifyFirstColumnWidthForThumbnailSize.
            if( settings.DisplayMode ==AssetListDisplayMode.Details && 
                this.ThumbnailMode != ViewMode.Details )
			{
				this.ThumbnailMode = ViewMode.Details;
			}
			else if( settings.DisplayMode == AssetListDisplayMode.Thumbnail &&
			         this.ThumbnailMode != ViewMode.Thumbnail )
			{
				this.ThumbnailMode = ViewMode.Thumbnail;
			}
			else if( settings.DisplayMode == AssetListDisplayMode.TiledThumbnail &&
				     this.ThumbnailMode != ViewMode.TiledThumbnail )
			{
				this.ThumbnailMode = ViewMode.TiledThumbnail;
			}

            if( settings.Columns != null )
            {
                // Rows are removed together with the columns, so callers must add the items again
                // after restoring a layout. Settings with null Columns keep both the rows and the
                // columns.
                if (Columns != null && Items.Count > 0)
                {
                    Items.Clear();
                }
                if (Columns != null && Columns.Count > 0)
                {
                    Columns.Clear();
                }
                AddColumns(settings.Columns);
                ModifyFirstColumnWidthForThumbnailSize();
            }

            // A saved sort needs a non-negative column and an order other than None. Otherwise the
            // list sorts ascending by the first name column found, passing -1 when there is no
            // name column.
            if (settings.SortColumn >= 0 && settings.SortOrder != SortOrder.None)
            {
                SetSortColumn(settings.SortColumn, settings.SortOrder);
            }
            else
            {
                SetSortColumn(GetNameColumnIndex(), Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.SortOrder.Ascending);
            }
            
        }
        
        private int GetNameColumnIndex()
        {
            // Tries three possible name keys in a fixed order and returns the first one present:
            // "Name", then the core metadata name, then "URIAsset_Property_Name".
            int iRetVal = Columns.IndexOfKey( "Name" ); // "Name" describes within an XML file
    				         
		    if( iRetVal >= 0 )
            {
                return iRetVal;
            }

		    iRetVal=Columns.IndexOfKey( CoreMetadata.GetName( PredefinedMetadata.MetadataName ) );
		    if( iRetVal >= 0 )
		    {
		    	return iRetVal;
		    }
		    
		    iRetVal=Columns.IndexOfKey( "URIAsset_Property_Name" );
		    if( iRetVal >= 0 )
		    {
		    	return iRetVal;
		    }
		    
		    return -1;
        }

        /// <summary>
        /// Notification timer - something has changed so we need to notify the 
        /// settings manager of the change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_notifySettingsTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so each burst gives one tick. The event is raised only
            // when a handler is attached and NotifyChanges is true; otherwise the change is
            // dropped, not queued.
            m_notifySettingsTimer.Stop();
		    if( OnSettingsChanged == null )
		    {
		    	return;
		    }
		    if( NotifyChanges )
		    {
			    EventArgs notifyEvent = new EventArgs();
			    OnSettingsChanged( this, notifyEvent );
		    }
        }

        /// <summary>
        /// Routine to call when settings have changed
        /// </summary>
        private void NotifySettingsChanged()
        {
            // Stop followed by Start restarts the 100 ms countdown. For example, width changes at
            // 0, 40 and 80 ms produce a single OnSettingsChanged at about 180 ms.
            if (m_notifySettingsTimer.Enabled)
            {
                // Stop the timer requesting the notification
                m_notifySettingsTimer.Stop();
            }
            // Start the timer
            m_notifySettingsTimer.Start();
        }

        protected override void OnColumnReordered(ColumnReorderedEventArgs e)
        {
            base.OnColumnReordered(e);
            // Column reorders, resizes and header clicks all count as settings changes.
            NotifySettingsChanged();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);

            NotifySettingsChanged();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick (e);

            NotifySettingsChanged();
		}

        /// <summary>
        /// GetSettings
        /// </summary>
        /// <returns>Returns the sttings object
        /// for object serialization</returns>
        public AssetListSettings GetSettings()
        {
            AssetListSettings settings = new AssetListSettings();

			// Columns come from the base class in display order. A null result means there is no
			// layout to save, and the method returns null.
			settings.Columns = GetColumnInfoInDisplayOrder();
            
            if( settings.Columns == null )
            {
                return null;
            }

            // Saved widths leave out the thumbnail widening, so a layout restored in another mode
            // starts from the plain width.
            foreach (ColumnDescriptor d in settings.Columns)
            {
            	// Move the header image width off all the columns
            	d.Width = GetUnmodifiedColumnWidth( d.Name );
            }

            switch( ThumbnailMode )
            {
                case ViewMode.Details:
                   settings.DisplayMode = AssetListDisplayMode.Details;
                   break;
                case ViewMode.Thumbnail:
                   settings.DisplayMode = AssetListDisplayMode.Thumbnail;
                   break;
                case ViewMode.TiledThumbnail:
                   settings.DisplayMode = AssetListDisplayMode.TiledThumbnail;
                   break;
            }

            // The sort order and column come from base-class properties; RestoreSettings applies
            // them again through SetSortColumn.
            settings.SortOrder = this.SortOrder;
            settings.SortColumn = this.SortColumn;

            if( settings.Columns != null )
            {
                return settings;
            }

            return null;
        }
        #endregion

        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Determines whether the column chooser menu is appended in AddContextMenuItems().")]
        public bool AllowColumnChooserSubMenu
        {
            get { return m_bAllowColumnChooserMenu; }
            set { m_bAllowColumnChooserMenu = value; }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Determines whether asset actions menu items are appended in AddContextMenuItems().")]
        public bool AllowAssetActionsMenuItems
        {
            get { return m_bAllowActionMenu; }
            set { m_bAllowActionMenu = value; }
        }

        [Description("Determines whether a view mode menu item is appended in AddContextMenuItems().")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool AllowViewModeMenu
        {
            get { return m_bAllowViewModeMenu; }
            set { m_bAllowViewModeMenu = value; }
        }

        /// <summary>
        /// Holds the asset list category key identifier string to query the settings 
        /// manager for saved column layouts.
        /// </summary>
        [Category("Behavior")]
        [Description("A unique key value used to identify this list.")]
        [DefaultValue("")]
        public string ListKey
        {
            get
            {
                return m_listKey;
            }
            set
            {
                m_listKey = value;
            }
        }

        /// <summary>
        /// Holds a string that a parent can use to describe the contents of the
        /// asset list.
        /// </summary>
        [Description("Holds a string that a parent can use to describe the contents of the asset list.")]
        [Category("Behavior")]
        [DefaultValue("")]
        public string DisplayText
        {
            get
            {
                if (string.IsNullOrEmpty(m_displayText))
                {
                    // Return the default text if we have no DisplayText to return
                    return m_defaultDisplayText;
                }

                return m_displayText;
            }
            set
            {
                m_displayText = value;
            }
        }

        /// <summary>
        /// Set the type of assets this list can hold.
        /// </summary>
        [Description("Set the type of assets this list can hold.")]
        [Category("Behavior")]
        [DefaultValue(AssetListType.Logical)]
        public AssetListType ListType
        {
            get
            {
                return m_type;
            }
            set
            {
                // A real change first clears all rows, because rows built for one type carry Tags
                // of that type, then swaps the subscriptions. Columns and the column chooser are
                // not rebuilt here.
                if (value != m_type)
                {
                    // All items must be removed.
                    Items.Clear();
                    m_type = value;
                    SubscribeToEvents();
                }
            }
        }

        /// <summary>
        /// Control the drag/drop capability of this asset list
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Enable dragging from this asset list.")]
        public bool AllowDrag
        {
            get
            {
                return m_bAllowDrag;
            }
            set
            {
                m_bAllowDrag = value;
            }
        }

        /// <summary>
        /// Determines whether this asset list allows navigating to a parent
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Allow navigating to a parent from this asset list - only used by AssetListView.")]
        public bool EnableNavigateUp
        {
            get
            {
                return m_bAllowNavigateUpEvents;
            }
            set
            {
                m_bAllowNavigateUpEvents = value;
            }
        }

        /// <summary>
        /// Gets the default column width
        /// </summary>
        public static int DefaultColumnWidth
        {
           get
            {
                return DEFAULT_COLUMN_WIDTH;
            }
        }

        #region Column Chooser Delegates/  Delegate Events / Functions

        /// <summary>
        /// The column selected event handler
        /// </summary>
        public event ColumnChooserColumnSelectedHandler OnColumnChooserColumnSelected;

        /// <summary>
        /// Column selected delegate invoke
        /// </summary>
        /// <param name="selectedColumnKey">The column selected</param>
        /// <param name="bRemoveSelectedColumn">Specifies whether the selected columen should be removed</param>
        private void ColumnChooser_OnColumnSelected(string selectedColumnKey, bool bRemoveSelectedColumn)
        {
            // Handles one chooser pick: remove, or append if the column is not shown yet. Either
            // path restarts the settings timer, except for a repeated add of a column already
            // present.
            if (bRemoveSelectedColumn)
            {
                RemoveColumn(selectedColumnKey);
            }
            else
            {
                if (Columns.ContainsKey(selectedColumnKey) == false)
                {
                    AppendColumn(selectedColumnKey);
                }
            }

            // Raised after the local change, carrying the list key and type along with the column
            // name and the remove flag.
            if (OnColumnChooserColumnSelected != null)
            {
                OnColumnChooserColumnSelected(ListKey, ListType, selectedColumnKey, bRemoveSelectedColumn);
            }
        }
        #endregion

        #region Asset List Add functions
        /// <summary>
        /// Append the specifed assets to the list
        /// </summary>
        /// <param name="assets">The assets to add</param>
        /// <param name="parentContainer">The parent container of the assets to add</param>
        public bool AddItems(object[] assets, string parentContainer, bool bClearExistingItems)
        {
            // Overload without a group name, so any menu rebuild happens without one.
            return AddItems(assets, parentContainer, bClearExistingItems, null);
        }

        public bool AddItems(object[] assets, string parentContainer, bool bClearExistingItems, string groupName)
        {
            bool bRetVal = false;

            // A null array empties the list, rebuilds the menus and returns false. The container
            // URI is cleared only when parentContainer is empty; a non-empty value keeps the
            // previous container and is not parsed.
            if (assets == null)
            {
                // We want to clear everything out
                if (string.IsNullOrEmpty(parentContainer))
                {
                    m_containerURI = null;
                }

				ResetActionMenus(groupName);
                Items.Clear();
                Refresh();

                return bRetVal;
            }

            // Clearing also sets the container anew. Without clearing, rows are appended and the
            // container and menus stay as they were.
            if (bClearExistingItems)
            {
				ResetActionMenus(groupName);
                Items.Clear();

                if (!string.IsNullOrEmpty(parentContainer))
                {
                    try
                    {
                        // A parentContainer that URI.Parse rejects is logged and leaves
                        // m_containerURI null, so Create events will then add nothing to this
                        // list.
                        m_containerURI = URI.Parse(parentContainer);
                    }
                    catch (Exception ex)
                    {
						EventLoggingService.GetInstance().LogDebugError(this, "Failed to parse parentContainer URI in AssetList.AddItems(): " + ex.Message); 
                        m_containerURI = null;
                    }
               }
                else
                {
                    m_containerURI = null;
                }
            }

            // Returns true when at least one row was added; a None list adds nothing.
            switch (ListType)
            {
                case AssetListType.Physical:
                    bRetVal = AddPhysicalAssets(assets);
                    break;

                case AssetListType.Logical:
                    bRetVal = AddLogicalAssets(assets);
                    break;

                case AssetListType.URI:
                    bRetVal = AddURIAssets(assets);
                    break;

                case AssetListType.TemporalURI:
                    bRetVal = AddTemporalURIAssets(assets);
                    break;
            }

            return bRetVal;
        }

        private bool AddLogicalAssets(object[] assets)
        {
            bool bRetVal = false;

            // Add only Logical Assets
            if (m_type != AssetListType.Logical)
            {
                return bRetVal;
            }

            // Objects in the array that are not logical assets are skipped without notice.
            foreach (object asset in assets)
            {
                if (asset is LogicalAsset)
                {
                    ListViewItem item = AssetListDataMapper.AddRowItem(this, asset);

                    if (item != null)
                    {
                        // New rows get a thumbnail while a thumbnail mode is active, because a
                        // mode switch processes only the rows present at the time of the switch.
                        if (ThumbnailMode == ViewMode.Thumbnail || ThumbnailMode == ViewMode.TiledThumbnail)
                        {
                            AddThumbnail(item);
                        }
                        bRetVal = true;
                    }
                }
            }

            // Sorting runs once per batch, not once per row.
            ConditionalSort();

            return bRetVal;
        }

        private bool AddPhysicalAssets(object[] assets)
        {
            bool bRetVal = false;

            // Add only Physical Assets
            if (m_type != AssetListType.Physical)
            {
                return bRetVal;
            }

            foreach (object asset in assets)
            {
                // Physical lists accept four tag types, Identity, AssetInfo, DomainDescription and
                // URI, and AssetListDataMapper builds the row for each.
                if (asset is Identity || asset is AssetInfo || asset is DomainDescription || asset is URI)
                {
                    if (AssetListDataMapper.AddRowItem(this, asset) != null)
                    {
                        bRetVal = true;
                    }
                }
            }

            ConditionalSort();

            return bRetVal;
        }

        private bool AddURIAssets(object[] assets)
        {
            bool bRetVal = false;

            // Add only URIAssets
            if (m_type != AssetListType.URI)
            {
                return bRetVal;
            }

            foreach (object asset in assets)
            {
                // Any URI qualifies, including a TemporalURI.
                if ( asset is URI )
                {
                    if( AssetListDataMapper.AddRowItem( this, asset ) != null )
                    {
                        bRetVal = true;
                    }
                }
            }

            ConditionalSort();

            return bRetVal;
        }

        private bool AddTemporalURIAssets(object[] assets)
        {
            bool bRetVal = false;

            // Add only temporal URIs
            if (m_type != AssetListType.TemporalURI)
            {
                return bRetVal;
            }

            foreach (object asset in assets)
            {
                if (asset is TemporalURI)
                {
                    if (AssetListDataMapper.AddRowItem(this, asset) != null)
                    {
                        bRetVal = true;
                    }
                }
            }

            ConditionalSort();

            return bRetVal;
        }

        /// <summary>
        /// Get the selected items in this list.
        /// </summary>
        /// <returns>an array of the selected items.</returns>
        public object[] GetSelectedItems()
        {
            // Returns null, not an empty array, when nothing is selected. Otherwise each item's
            // Name, which is its key, is parsed as a URI. Names that fail to parse are logged and
            // left out, so the array can be shorter than the selection.
            if (SelectedItems.Count == 0)
            {
                return null;
            }

            List<URI> assetURIs = new List<URI>();

            foreach (ListViewItem assetItem in SelectedItems)
            {
                try
                {
                    URI uri = URI.Parse(assetItem.Name);
                    assetURIs.Add(uri);
                }
                catch (Exception ex)
                {
                    EventLoggingService eventLogging = EventLoggingService.GetInstance();
                    if (eventLogging != null)
                    {
                        string strLog = "Failed to parse URI: " + assetItem.Name + " in AssetList.GetSelectedItems() - " + ex.Message;
                        eventLogging.LogDebugError(this, strLog);
                    }
                }
            }

            return assetURIs.ToArray();
        }

        /// <summary>
        /// Selects the items with the given keys.
        /// </summary>
        /// <param name="itemKeyCollection"></param>
        public void SetSelectedItems(string[] itemKeyCollection)
        {
            // Could try to cast to URIs or identity or assetinfo.
            foreach (string key in itemKeyCollection)
            {
                string keyString = string.Empty;
                try
                {
                    TemporalURI uri = TemporalURI.Parse(key);
                    URI uri2 = new URI(uri.URL, uri.RegisteredType);
                    keyString = uri2.ToString();
                }
                catch
                {
                    //try the next cast
                }

                // Selection is by exact key. Keys with no matching row are ignored, and rows
                // already selected stay selected.
                if (Items.ContainsKey(key))
                {
                    Items[key].Selected = true;
                }

            }
        }
        #endregion

        #region Thumbnails
        private void ConvertToThumbnailTileMode()
        {
            // The work runs inside BeginUpdate and EndUpdate, so the list repaints once. The view
            // passes through List while the image lists are swapped, then settles on Tile.
            BeginUpdate();
            this.View = View.List;
            // Images are rebuilt from zero, so AddThumbnail sets every item's ImageIndex afresh in
            // item order.
            ThumbnailImageList.Images.Clear();
            foreach (ListViewItem item in Items)
            {
                AddThumbnail(item);
            }
            this.SmallImageList = ThumbnailImageList;
            this.LargeImageList = ThumbnailImageList;
            MultiLineText = false;

            this.m_ThumbnailMode = ViewMode.TiledThumbnail;
            View = System.Windows.Forms.View.Tile;

            // By this point SmallImageList is the thumbnail list, so the width passed is the
            // thumbnail width. For tiled mode the call returns without changes.
            this.SwitchFirstColumnWidthToNewMode(ViewMode.TiledThumbnail, SmallImageList.ImageSize.Width);
            Invalidate();
            EndUpdate();
            NotifySettingsChanged();
        }

        private void ConvertToThumbnailMode()
        {
            BeginUpdate();
            this.View = View.List;
            ThumbnailImageList.Images.Clear();
            foreach (ListViewItem item in Items)
            {
                AddThumbnail(item);
            }
            this.SmallImageList = ThumbnailImageList;
            // The Details view is kept, with the thumbnail list as its small images and multi-line
            // text turned on.
            MultiLineText = true;

            this.m_ThumbnailMode = ViewMode.Thumbnail;
            View = System.Windows.Forms.View.Details;

            this.SwitchFirstColumnWidthToNewMode(ViewMode.Thumbnail, SmallImageList.ImageSize.Width);
            Invalidate();
            EndUpdate();
            NotifySettingsChanged();
        }

        private void AddThumbnail(ListViewItem item)
        {
            Bitmap imageBitmap = null;
            LoadThumbnail(item, out imageBitmap);
            if (imageBitmap != null)
            {
                // The image loaded stroed in imageBitmp variable, the dimemsions of image are imageBitmap.Width and imageBitmap.Height.
                // The dimensions of Imagelist are ThumbnailImageList.ImageSize.Width and ThumbnailImageList.ImageSize.Height 
                // make new image(compArtImage) with the same size ofimageList and paint the old image to new one.

                if ((ThumbnailImageList.ImageSize.Width > imageBitmap.Width) || (ThumbnailImageList.ImageSize.Height > imageBitmap.Height))
                {
                    Bitmap compositeImage = new Bitmap(ThumbnailImageList.ImageSize.Width, ThumbnailImageList.ImageSize.Height, PixelFormat.Format32bppRgb);
                    Graphics g = Graphics.FromImage(compositeImage);
                    Point locatePoint = new Point((ThumbnailImageList.ImageSize.Width - imageBitmap.Width) / 2, (ThumbnailImageList.ImageSize.Height - imageBitmap.Height) / 2);
                    SolidBrush br = new SolidBrush(Color.Black);
                    g.FillRectangle(br, new Rectangle(0, 0, imageBitmap.Width, imageBitmap.Height));
                    g.DrawImageUnscaled(imageBitmap, locatePoint);
                    br.Dispose();
                    g.Dispose();

                    // Add new compositeImage to ImageList
                    ThumbnailImageList.Images.Add(compositeImage);
                }
                else
                {
                    ThumbnailImageList.Images.Add(imageBitmap);
                }
                // The new image is always the last one, so Count - 1 is its index.
                item.ImageIndex = ThumbnailImageList.Images.Count - 1;
            }
        }

        private void ConvertToDetailsMode()
        {
            BeginUpdate();

            // Read before SmallImageList is swapped back to 16x16 icons, so the name column
            // shrinks by the thumbnail width instead of by 16.
            int widthOfThumbnail = SmallImageList.ImageSize.Width;
            View = View.List;

            foreach (ListViewItem item in Items)
            {
                // AssetListDataMapper gives each row back its registered-type icon index.
                item.ImageIndex = AssetListDataMapper.GetImageIndex(item.Tag);
            }

            AskService askService = AskService.GetInstance();
            if (askService != null)
            {
                // Assign the AVAsset registered type image list to this control
                SmallImageList = askService.RegisteredTypeImageList.GetImageList(16, 16, ColorDepth.Depth32Bit);
            }

            MultiLineText = false;
            this.m_ThumbnailMode = ViewMode.Details;
            View = System.Windows.Forms.View.Details;

            this.SwitchFirstColumnWidthToNewMode(ViewMode.Details, widthOfThumbnail);
            Invalidate();
            EndUpdate();
            NotifySettingsChanged();
        }

        private void LoadThumbnail(ListViewItem item, out Bitmap outBitmap)
        {
            outBitmap = null;
            string thumbnailURL = null;

           // A Tag that is not a logical asset gives null here. The exception that follows is
           // swallowed, and the default image is used, as it is for an empty URL.
           LogicalAsset asset = item.Tag as LogicalAsset;

            try
            {
                thumbnailURL = asset.ThumbnailURL;
                if (thumbnailURL.Length == 0)
                {
                    thumbnailURL = null;
                }
            }
            catch
            {
            }

            if (thumbnailURL != null)
            {
                try
                {
                    // A Bitmap loaded from a file keeps that file locked while the bitmap lives,
                    // so a copy is kept and the original is disposed to release the file.
                    Bitmap refImage = new Bitmap(thumbnailURL);
                    if (refImage != null)
                    {
                        outBitmap = new Bitmap(refImage);
                        refImage.Dispose();
                    }
                }
                catch (Exception)
                {
                    // Image not foundor valid, get the rsouce manager default thymbnial image
                    outBitmap = (Bitmap)MAMUISharedResourceManager.GetInstance().GetSharedThumbnailImage(MAMUISharedResourceManager.SharedThumbnailImage.None);
                }
            }
            else
            {
                // Unable to se rhte thumbmnail URL, use a default image ... 
                outBitmap = (Bitmap)MAMUISharedResourceManager.GetInstance().GetSharedThumbnailImage(MAMUISharedResourceManager.SharedThumbnailImage.None);
            }
        }
        #endregion

        #region Event Subscriptions
        /// <summary>
        /// Entry point from SubscriptionService, possibly on another thread. Only the three
        /// URI-based list types react. Invoke runs OnAssetEvent on the UI thread and waits for it
        /// to finish. Any exception, including one from Invoke on a disposed control, is swallowed.
        /// </summary>
        public void AssetList_AssetEvent(Minerex.MediaFrame.Subscriptions.AssetEvent e)
        {
            try
            {
                if (ListType == AssetListType.Physical || ListType == AssetListType.URI || ListType == AssetListType.TemporalURI)
                {
                    if (m_assetEventHandler != null)
                    {
                        Invoke(m_assetEventHandler, new object[] { e });
                    }
                }
            }
            catch
            {
                // ...Do not throw unhandled exception 
            }
        }

        private void OnAssetEvent(Minerex.MediaFrame.Subscriptions.AssetEvent e)
        {
            string itemKey = null;

            // Row keys are plain URI strings, so a temporal URI is reduced to its URL and
            // registered type before the lookup.
            if (e.Uri is TemporalURI)
            {
                URI uri = new URI(e.Uri.URL, e.Uri.RegisteredType);
                itemKey = uri.ToString();
            }
            else
            {
                itemKey = e.Uri.ToString();
            }

            // Deleted removes the matching row if there is one; unknown keys are ignored.
            if (e.Event == Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.Deleted)
            {
                if (Items.ContainsKey(itemKey))
                {
                    Items.RemoveByKey(itemKey);
                }
            }
            else if (e.Event == Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.Renamed)
            {
                string oldItemKey = null;
                if (e.OldUri is TemporalURI)
                {
                    URI uri = new URI(e.OldUri.URL, e.OldUri.RegisteredType);
                    oldItemKey = uri.ToString();
                }
                else
                {
                    oldItemKey = e.OldUri.ToString();
                }

                // Renamed finds the row by its old key and updates the Tag to the new URI in a way
                // that matches the Tag's type. A temporal row keeps its old segment on the new
                // URI.
                if (Items.ContainsKey(oldItemKey))
                {
                    ListViewItem item = Items[oldItemKey];
                    if (item != null)
                    {
                        bool bRenamed = false;
                        if (item.Tag is AssetInfo)
                        {
                            (item.Tag as AssetInfo).URI = e.Uri;
                            bRenamed = true;
                        }
                        else if (item.Tag is URI)
                        {
                            item.Tag = e.Uri;
                            bRenamed = true;
                        }
                        else if (item.Tag is TemporalURI)
                        {
                            TemporalURI oldItem = item.Tag as TemporalURI;
                            TemporalURI newTemporalUri = new TemporalURI(e.Uri, oldItem.TemporalSegment);
                            item.Tag = newTemporalUri;
                            bRenamed = true;
                        }

                        if (bRenamed)
                        {
                            // The row also takes the new key; without it, later events for the
                            // renamed asset would not find the row.
                            item.Name = itemKey;
                            AssetListDataMapper.RefillRowItem(this, item);
                            RedrawItems(item.Index, item.Index, false);
                        }
                    }
                }
            }
            else if (e.Event == Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.Create)
            {
                // Grab the container information from the URI, check for null
                if (m_containerURI != null)
                {
                    // A Create for a row that is already present is ignored, so repeated
                    // notifications leave one row.
                    if (Items.ContainsKey(itemKey))
                    {
                        // Simply return, nothing happening in this case for 
                        // AVS does really send double notifications, throws exceptions in ListView...
                        return;
                    }

                    // Determine if this AVAsset is a direct child of our view
                    bool isDirectChild = false;

                    // Folders are matched by their parent path, which is everything before the
                    // last backslash, or before the last slash when there is no backslash.
                    // "media\clips\new" gives "media\clips", which matches a container with that
                    // Location. A parent that is only a drive such as "C:" becomes "", matching a
                    // container at the device root.
                    if (e.Uri.RegisteredType.Category == "container")
                    {
                        // Folder handling requires special handling
                        if ((m_containerURI.Domain == e.Uri.Domain) &&
                            (m_containerURI.Device == e.Uri.Device))
                        {
                            // Nice simple folder name out of the way we can continue
                            string strNewParentFolder = string.Empty;

                            // The URI is here, but the m_location needs to contain the parent so we can do the check
                            int iSeperatorPos = e.Uri.URL.Location.LastIndexOf('\\');
                            if (iSeperatorPos == -1)
                            {
                                iSeperatorPos = e.Uri.URL.Location.LastIndexOf('/');
                            }
                            if (iSeperatorPos != -1)
                            {
                                strNewParentFolder = e.Uri.URL.Location.Substring(0, iSeperatorPos);
                            }
                            if (strNewParentFolder.Contains(":") && !strNewParentFolder.Contains("\\") && !strNewParentFolder.Contains("/"))
                            {
                                // Are looking at a root level folder
                                strNewParentFolder = "";
                            }
                            if (m_containerURI.Location == strNewParentFolder)
                            {
                                isDirectChild = true;
                            }
                        }
                    }
                    else
                    {
                        // Non folder types add normally
                        if ((m_containerURI.Domain == e.Uri.Domain) &&
                            (m_containerURI.Device == e.Uri.Device) &&
                            (m_containerURI.Location == e.Uri.Location))
                        {
                            // For other assets, domain, device and Location must all equal the
                            // container's, meaning the asset sits directly in the container.
                            isDirectChild = true;
                        }
                    }

                    // Check to see if the AVAsset is a direct child of our parent
                    // If so add it to our list
                    if (isDirectChild)
                    {
                        // Add it through the add routine of the current list type
                        if (ListType == AssetListType.Physical)
                        {
                            AssetInfo[] assetToAdd = new AssetInfo[1];
                            // The event's properties are used when present; otherwise an empty
                            // property list is used, so the row builder always receives a list.
                            assetToAdd[0] = new AssetInfo(e.Uri, (e.Properties == null) ? new Minerex.MediaFrame.Metadata.PropertyList() : e.Properties);
                            AddPhysicalAssets(assetToAdd);
                        }
                        else if (ListType == AssetListType.URI)
                        {
                            URI[] assetToAdd = new URI[1];
                            if (e.Uri is TemporalURI)
                            {
                                // URI lists store plain URIs, so a temporal URI is reduced to its
                                // URL and registered type.
                                assetToAdd[0] = new URI(e.Uri.URL, e.Uri.RegisteredType);
                            }
                            else
                            {
                                assetToAdd[0] = e.Uri;
                            }
                            AddURIAssets(assetToAdd);
                        }
                        else if (ListType == AssetListType.TemporalURI)
                        {
                            TemporalURI[] assetToAdd = new TemporalURI[1];
                            if (e.Uri is TemporalURI)
                            {
                                assetToAdd[0] = e.Uri as TemporalURI;
                            }
                            else
                            {
                                // A temporal list wraps a plain URI with an empty TemporalSegment.
                                assetToAdd[0] = new TemporalURI(e.Uri, new TemporalSegment());
                            }
                            AddTemporalURIAssets(assetToAdd);
                        }
                    }
                }
            }
            else if (e.Event == Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.PropertyChanged
                    || e.Event == Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.ContentChanged
                    || e.Event == Minerex.MediaFrame.Subscriptions.AssetEvent.AssetEventType.CreateClosed)
            {
                // Property, content and create-closed events refresh an existing row in place. The
                // lookup here uses the event URI's own string, without reducing it.
                if (Items.ContainsKey(e.Uri.ToString()))
                {
                    // Our list contains this asset...
                    ListViewItem item = Items[e.Uri.ToString()];
                    if (item != null)
                    {
                        // Refresh this item
                        AssetListDataMapper.RefillRowItem(this, item);
                        RedrawItems(item.Index, item.Index, false);
                    }
                }
            }
        }

        public void AssetList_MetadataEvent(Minerex.MediaFrame.Subscriptions.MetadataEvent e)
        {
            // We handle metadata modified, removed events only for logical assets
            if (ListType == AssetListType.Logical && m_metadataEventhandler != null)
            {
                // For added or updated metadata, the logical asset is fetched here on the event
                // thread and handed to the UI thread together with the event. For other event
                // types, la stays null.
                try
                {
                    // If modified/added we need to ensure we have a valid logicl asset object too
                    LogicalAsset logicalAsset = null;

                    // Check for Added/Modified
                    if (e.Event == Minerex.MediaFrame.Metadata.MetadataEventType.MetadataAdded
                        || e.Event == Minerex.MediaFrame.Metadata.MetadataEventType.MetadataUpdated)
                    {
                        logicalAsset = MetadataService.GetInstance().GetLogicalAsset(e.Uri);
                    }

                    Invoke(m_metadataEventhandler, new object[] { e, logicalAsset });
                }
                catch
                {
                    // ...Do not throw unhandled exception 
                }
            }
        }

        /// <summary>
        /// Only Deleted and Updated change the list. An updated row takes the fetched asset as its
        /// new Tag before it is refilled, and Invalidate repaints the whole control.
        /// </summary>
        private void OnMetadataEvent(Minerex.MediaFrame.Subscriptions.MetadataEvent e, LogicalAsset la)
        {
            // Removed
            if (e.Event == Minerex.MediaFrame.Metadata.MetadataEventType.MetadataDeleted)
            {
                if (Items.ContainsKey(e.Uri.ToString()))
                {
                    Items.RemoveByKey(e.Uri.ToString());
                }
            }
            // Modified LogicalAsset will be refreshed in the list
            else if (e.Event == Minerex.MediaFrame.Metadata.MetadataEventType.MetadataUpdated)
            {
                if (Items.ContainsKey(e.Uri.ToString()))
                {
                    Items[e.Uri.ToString()].Tag = la;
                    AssetListDataMapper.RefillRowItem(this, Items[e.Uri.ToString()]);
                    Invalidate();
                }
            }
        }
        #endregion
    }

    #region Supporting Classes

    #region Column Chooser Column Selected Handler Event

    /// <summary>
    /// Column Chooser Column Selected Handler
    /// </summary>
    /// <param name="listKey">The list to the notification applies to</param>
	/// <param name="type">The AssetListType</param>
    /// <param name="columnPropertyName">The property name of the column that was selected</param>
    /// <param name="bRemoveColumn">True if the column needs to be removed</param>
    public delegate void ColumnChooserColumnSelectedHandler( string listKey, AssetListType type, string columnPropertyName, bool bRemoveColumn );

    #endregion
    #endregion
}
