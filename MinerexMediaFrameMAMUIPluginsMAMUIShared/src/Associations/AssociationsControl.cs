/*
 * Shows, in a horizontal split, the physical URIs behind a logical asset in the top list and, in
 * the bottom list, the logical assets that share a URN with a chosen URI. After construction one
 * of the two InitializeControl overloads must be called. The LogicalAsset overload fills both
 * panes and selects the first URI. The AssetInfo overload hides the top pane and fills only the
 * bottom one. The bottom list's columns and view mode are read from SettingsService and written
 * back under one key, and menu requests from the host go to whichever list has focus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Minerex.MediaFrame.Proxy;
using Minerex.MediaFrame.Metadata;
using System.Drawing;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Associations
{
    public class AssociationsControl : MAMUIManagedMenuControl
    {
        /// <summary>
        /// Key shared by GetPersistedLogicalAssetColumns and SaveViewSettings; changing it leaves
        /// layouts saved under the old key unread.
        /// </summary>
        private const string ASSOCATIONS_CONTROL_VIEW_SETTINGS = "AssociationsControlViewSettings";

        public AssociationsControl()
        {
            // Set before InitializeComponent and the label assignments below, so every resource
            // string here resolves in the application's current culture.
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Swicth Off compatible text rendering
            Globals.SwitchOffCompatibleTextRendering(this);
            // Localization - resources loaded here will pick up the current culture when the app is built.
            label2.Text = MAMUIPlugins.MAMUIShared.Properties.Resources.AssociationsControl_AssociatedLogicalAssets;
            label1.Text = MAMUIPlugins.MAMUIShared.Properties.Resources.AssociationsControl_AssetComponents;
            copyToClipboardToolStripMenuItem.Text = MAMUIPlugins.MAMUIShared.Properties.Resources.AssociationsControl_CopyToClipboard;
            // These colors run after InitializeComponent, so they replace the designer's row and
            // highlight colors for both lists.
            assetListPhysicalAssets.StandardRowBackgroundColor = Color.White;
            assetListPhysicalAssets.AlternateRowBackgroundColor = Color.FromArgb(255, 250, 235);
            assetListPhysicalAssets.NoFocusHighlightColor = Color.FromArgb(240, 235, 205);
            assetListSharedLogicalAssets.StandardRowBackgroundColor = Color.White;
            assetListSharedLogicalAssets.AlternateRowBackgroundColor = Color.FromArgb(255, 250, 235);
            assetListSharedLogicalAssets.NoFocusHighlightColor = Color.FromArgb(240, 235, 205);
        } // ctor

        /// <summary>
        /// logicalAsset must be non-null, since its AssociatedUris is read directly. The bottom
        /// list is set up before the top list is filled, so it is ready when the first URI is
        /// displayed.
        /// </summary>
        public void InitializeControl(
            LogicalAsset logicalAsset
            )
        {
            InitializeRelatedAssetsList();
            InitializePhysicalAssetList(logicalAsset.AssociatedUris);
            splitContainer1.Panel1Collapsed = false;
            splitContainer1.Panel2Collapsed = false;
            splitContainer1.Dock = DockStyle.Fill;
            
            // The count check guards the index 0 accesses; with no URIs, the bottom pane stays
            // empty.
            if( assetListPhysicalAssets.Items.Count > 0 ){
                assetListPhysicalAssets.Items[0].Selected = true;
                DisplayAssociatedLogicalAssets(logicalAsset.AssociatedUris[0]);
            }
        } // InitializeControl

        /// <summary>
        /// Used when a single physical asset is in view: the top pane is collapsed and only the
        /// logical assets sharing a URN with assetInfo.URI are listed.
        /// </summary>
        public void InitializeControl(
            AssetInfo assetInfo
            )
        {
            InitializeRelatedAssetsList();
            splitContainer1.Panel1Collapsed = true;
            splitContainer1.Panel2Collapsed = false;
            splitContainer1.Dock = DockStyle.Fill;
            DisplayAssociatedLogicalAssets(assetInfo.URI);
        }

        /// <summary>
        /// Rebuilds the top list from scratch as a TemporalURI list with the default temporal
        /// columns. Calling it again replaces the URIs but leaves the bottom list as it is.
        /// </summary>
        public void InitializePhysicalAssetList( URI[] uris )
        {
            assetListPhysicalAssets.Clear();
            assetListPhysicalAssets.AllowAssetActionsMenuItems = true;
            assetListPhysicalAssets.ListType = AssetListType.TemporalURI;
            assetListPhysicalAssets.InitializeServerResources();
            assetListPhysicalAssets.AddColumns( DefaultColumns.DefaultTemporalURIAssetColumns );
            assetListPhysicalAssets.AddItems( uris, null, true );
        } // InitializeAssetList

        /// <summary>
        /// Configures the bottom list as a Logical list, taking its columns and thumbnail mode from
        /// persisted settings or from the defaults.
        /// </summary>
        private void InitializeRelatedAssetsList()
        {
            assetListSharedLogicalAssets.ListType = AssetListType.Logical;
            assetListSharedLogicalAssets.InitializeServerResources();
            // Add columns. Default columns are first. 
            AssociationsControlViewSettings viewSettings = GetPersistedLogicalAssetColumns();
            assetListSharedLogicalAssets.ThumbnailMode = viewSettings.ThumbnailMode;
            assetListSharedLogicalAssets.AddColumns( viewSettings.ColumnDescriptors );
        }

        /// <summary>
        /// Any exception from Deserialize is swallowed, so a missing or unreadable stored layout
        /// falls back to a fresh default object.
        /// </summary>
        private AssociationsControlViewSettings GetPersistedLogicalAssetColumns()
        {
            AssociationsControlViewSettings viewSettings = null;
            try 
            {
                viewSettings = (AssociationsControlViewSettings)SettingsService.GetInstance().Deserialize( ASSOCATIONS_CONTROL_VIEW_SETTINGS, typeof(AssociationsControlViewSettings), false );
            } 
            catch( Exception ) 
            { 
            }
            
            // If null is returened, create a default object
            if( viewSettings == null || viewSettings.ColumnDescriptors.Length < 1 )
            {
                // Example: stored settings with zero column descriptors give Length 0, which is
                // less than 1, so the constructor's default logical asset columns are used
                // instead.
                viewSettings = new AssociationsControlViewSettings();
            }

            return viewSettings;
        } // GetPersistedLogicalAssets

        /// <summary>
        /// Captures the bottom list's current columns and view mode and stores them under the
        /// settings key. It returns true once Serialize returns, and exceptions from Serialize
        /// reach the caller.
        /// </summary>
        public bool SaveViewSettings()
        {
            bool result = false;
            AssociationsControlViewSettings viewSettings = new AssociationsControlViewSettings();
            viewSettings.ColumnDescriptors = assetListSharedLogicalAssets.GetColumns();
            viewSettings.ThumbnailMode = assetListSharedLogicalAssets.ThumbnailMode;
            if( viewSettings != null )
            {
                SettingsService.GetInstance().Serialize( ASSOCATIONS_CONTROL_VIEW_SETTINGS, viewSettings, false );
                result = true;
            }

            return result;
        } // SaveViewSettings

        /// <summary>
        /// Builds the copy payload from the top list's selection: one drag-text line per selected
        /// item in Text format, plus a URI[] of the item tags. With nothing selected it returns
        /// false and dataObject stays null. Example: two selected rows give a two-element URI array
        /// and two text lines; a tag that is not a URI becomes a null entry.
        /// </summary>
        private bool MakeCopyDragDataObject( out IDataObject dataObject )
        {
            dataObject = null;
            bool anyItems = false;
            URI[] uris = new URI[assetListPhysicalAssets.SelectedItems.Count];
            int uriCounter = 0;

            // Set the clipboard data
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach( ListViewItem item in assetListPhysicalAssets.SelectedItems )
            {
                uris[uriCounter++] = item.Tag as URI;
                sb.AppendLine( assetListPhysicalAssets.GetDragText(item.Index) );
                anyItems = true;
            }
            
            if( anyItems )
            {
                dataObject = new DataObject();
                dataObject.SetData( DataFormats.Text, sb );
                dataObject.SetData( typeof(URI[]), uris );
            }

            return anyItems;
        } // MakeCopyDragDataObject

        private void mediaFrameListView1_ItemActivate(object sender, EventArgs e)
        {

            assetListSharedLogicalAssets.Items.Clear();
            // Uses the focused item, not the selection; its tag must be a URI for the bottom list
            // to be refilled.
            ListViewItem item = assetListPhysicalAssets.FocusedItem;
            URI uri = item.Tag as URI;            
            if( uri != null )
            {
                DisplayAssociatedLogicalAssets( uri );
            }
        } // mediaFrameListView1_ItemActivate

        /// <summary>
        /// Fills the bottom list with logical assets that share a URN with uri. The list's Tag
        /// records the last URI whose URNs were resolved, so asking again for the same URI returns
        /// at once. For each URN, the URIs of the MediaFrame registered type in uri's domain are
        /// looked up and each one is loaded as a LogicalAsset. Each failing step shows a message
        /// box and the loop moves on.
        /// </summary>
        private void DisplayAssociatedLogicalAssets( URI uri )
        {
            URN[] urns = null;

            // If the tag is the same, nothing to do
            if( (URI)assetListSharedLogicalAssets.Tag == uri )
                return;

            // Cleared only after the early return, so asking for the URI already shown keeps its
            // rows.
            assetListSharedLogicalAssets.Items.Clear();
            try
            {
                urns = ResolverService.GetInstance().GetURNListFromURI( uri );
                // Tag is set only after GetURNListFromURI succeeds.
                assetListSharedLogicalAssets.Tag = uri;
            }
            catch( Exception exception )
            {
                MessageBoxEx.Show( this, string.Format( MAMUIPlugins.MAMUIShared.Properties.Resources.AssociationsControl_ErrorRetrievingAssets, uri.URL.ToString() ), exception, MAMUIPlugins.MAMUIShared.Properties.Resources.AssociationsControl_ErrorRetrievingAssetsTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand );
                // Reset on failure so the next request for this URI is not skipped by the Tag
                // check.
                assetListSharedLogicalAssets.Tag = null;
            }

            if( urns != null )
            {
                foreach( URN urn in urns )
                {
                    URI[] relatedURIs = null;
                    // List out all assets with the same URN

                    try
                    {
                        // The search is limited to the domain of the original uri through
                        // CreateDomainUri; if one URN fails, the rest are still processed.
                        relatedURIs = ResolverService.GetInstance().GetURIListByType( urn, MediaFrame.Definition.Metadata.MediaFrameRegisteredType, URI.CreateDomainUri( uri.Domain ) );
                    }
                    catch( Exception exception )
                    {
                        MessageBoxEx.Show( this, string.Format( MAMUIPlugins.MAMUIShared.Properties.Resources.AssociationsControl_ErrorRetrievingRecords, urn.ToString() ), exception, MAMUIPlugins.MAMUIShared.Properties.Resources.AssociationsControl_ErrorRetrievingRecordsTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand );
                    }

                    if( relatedURIs != null )
                    {
                        List<LogicalAsset> relatedLogicalAssets = new List<LogicalAsset>();
                        foreach( URI relatedURI in relatedURIs )
                        {
                            try
                            {
                                LogicalAsset logicalAsset = MetadataService.GetInstance().GetLogicalAsset( relatedURI );
                                relatedLogicalAssets.Add( logicalAsset );
                            }
                            catch( Exception exception )
                            {
                                // A single asset that cannot be loaded is reported and skipped;
                                // the others for this URN are still listed.
                                MessageBoxEx.Show( this, string.Format( MAMUIPlugins.MAMUIShared.Properties.Resources.AssociationsControl_ErrorRetrievingLogicalAsset, relatedURI.URL.ToString() ), exception, MAMUIPlugins.MAMUIShared.Properties.Resources.AssociationsControl_ErrorRetrievingLogicalAssetTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand );
                            }
                        }

                        LogicalAsset[] relatedLogicalAssetArray;
                        // When every load fails, an empty array is passed so AddItems still
                        // receives a non-null argument.
                        if( relatedLogicalAssets.Count > 0 )
                        {
                            relatedLogicalAssetArray = relatedLogicalAssets.ToArray();
                        }
                        else
                        {
                            relatedLogicalAssetArray = new LogicalAsset[] { };
                        }

                        assetListSharedLogicalAssets.AddItems( relatedLogicalAssetArray, null, true );
                    }
                }
            }
        } // DisplayRelatedAssets

        /// <summary>
        /// Copies the top list's selection to the clipboard only when something is selected. The
        /// true argument keeps the data on the clipboard after the application exits, and any
        /// failure is shown as a warning.
        /// </summary>
        private void copyToClipboardToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                IDataObject dataObject;
                MakeCopyDragDataObject( out dataObject );
                if( dataObject != null )
                {
                    Clipboard.SetDataObject( dataObject, true );
                }
            }
            catch( Exception error )
            {
                MessageBoxEx.Show( this, MAMUIPlugins.MAMUIShared.Properties.Resources.GenericError_UnableToCopy, error, MAMUIPlugins.MAMUIShared.Properties.Resources.GenericError_UnableToCopyTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
        } // copyToClipboardToolStripMenuItem_Click

        /// <summary>
        /// The context menu is rebuilt on every selection change, then the host is notified so its
        /// menus match the new selection.
        /// </summary>
        private void assetListSharedLogicalAssets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Update the available menu items
            contextMenuStripLogicalAssets.Items.Clear();
            assetListSharedLogicalAssets.AddContextMenuItems( contextMenuStripLogicalAssets, true );
            NotifyMenuUpdate();
        } // assetListSharedLogicalAssets_SelectedIndexChanged

        private void contextMenuStripLogicalAssets_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            contextMenuStripLogicalAssets.Items.Clear();
            // When AddContextMenuItems returns false, opening is cancelled, so an empty menu is
            // not shown.
            e.Cancel = !assetListSharedLogicalAssets.AddContextMenuItems( contextMenuStripLogicalAssets, false );
        } // contextMenuStripLogicalAssets_Opening

        private void assetListPhysicalAssets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Update the available menu items
            contextMenuStripPhysicalAssets.Items.Clear();
            assetListPhysicalAssets.AddContextMenuItems( contextMenuStripPhysicalAssets, true );
            NotifyMenuUpdate();
        }

        private void contextMenuStripPhysicalAssets_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            contextMenuStripPhysicalAssets.Items.Clear();
            // Clearing also removes the designer's copy item, so this menu then holds only the
            // entries AddContextMenuItems adds.
            e.Cancel = !assetListPhysicalAssets.AddContextMenuItems( contextMenuStripPhysicalAssets, false );
        } // contextMenuStripPhysicalAssets_Opening

        private void assetListSharedLogicalAssets_Enter(object sender, EventArgs e)
        {
            // Focus decides which list GetAvailableMenuGroups and GetMenuItems consult, so the
            // host is asked to refresh.
            NotifyMenuUpdate();
        } // assetListSharedLogicalAssets_Enter

        private void assetListPhysicalAssets_Enter(object sender, EventArgs e)
        {
            NotifyMenuUpdate();
        } // assetListPhysicalAssets_Enter

        private void assetListSharedLogicalAssets_DoubleClick(object sender, EventArgs e)
        {
            if( assetListSharedLogicalAssets.SelectedItems.Count > 0 )
            {
                // Only the first selected item is opened; a tag that is not a LogicalAsset is
                // passed as null.
                AssetActionMenu.FireLogicalAssetDetailsEvent( assetListSharedLogicalAssets.SelectedItems[0].Tag as LogicalAsset );
            }
        } // assetListSharedLogicalAssets_DoubleClick

        /// <summary>
        /// Looks up the AssetInfo for the first selected item's TemporalURI and raises the details
        /// event unless its registered format is "MediaFrame". Every exception, including a failed
        /// lookup, is silently ignored.
        /// </summary>
        private void assetListPhysicalAssets_DoubleClick(object sender, EventArgs e)
        {
            if( assetListPhysicalAssets.SelectedItems.Count > 0 )
            {
                // No way to show physical asset details without an AssetInfo object
                try
                {
                    AssetInfo assetInfo = AssetManagerService.GetInstance().GetAssetInfo( assetListPhysicalAssets.SelectedItems[0].Tag as TemporalURI );
                    if( assetInfo.URI.RegisteredType.Format != "MediaFrame" )
                    {
                        AssetActionMenu.FirePhysicalAssetDetailsEvent( assetInfo );
                    }
                }
                catch
                {
                }
            }
        } // assetListPhysicalAssets_DoubleClick

        /// <summary>
        /// The top list answers only while it has focus; in every other case, including when
        /// neither list has focus, the bottom list answers.
        /// </summary>
        public override MenuGroups GetAvailableMenuGroups()
        {
            if( assetListPhysicalAssets.Focused )
            {
                return assetListPhysicalAssets.GetAvailableMenuGroups();
            }

            return assetListSharedLogicalAssets.GetAvailableMenuGroups();
        }

        /// <summary>
        /// Routed the same way as GetAvailableMenuGroups, so the groups and the items always come
        /// from the same list.
        /// </summary>
        public override ToolStripItem[] GetMenuItems( MenuGroups menuGroups )
        {
            if( assetListPhysicalAssets.Focused )
            {
                return assetListPhysicalAssets.GetApplicationMenuItems( menuGroups );
            }

            return assetListSharedLogicalAssets.GetApplicationMenuItems( menuGroups );
        } // GetMenuItems

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.assetListSharedLogicalAssets = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetList();
            this.contextMenuStripLogicalAssets = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.assetListPhysicalAssets = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetList();
            this.contextMenuStripPhysicalAssets = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.contextMenuStripPhysicalAssets.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(532, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "Asset Components:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(529, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Associated Logical Assets:";
            // 
            // assetListSharedLogicalAssets
            // 
            this.assetListSharedLogicalAssets.AllowAssetActionsMenuItems = true;
            this.assetListSharedLogicalAssets.AllowColumnChooserSubMenu = true;
            this.assetListSharedLogicalAssets.AllowColumnReorder = true;
            this.assetListSharedLogicalAssets.AllowDrop = true;
            this.assetListSharedLogicalAssets.AllowViewModeMenu = true;
            this.assetListSharedLogicalAssets.AlternateRowBackgroundColor = System.Drawing.SystemColors.Control;
            this.assetListSharedLogicalAssets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.assetListSharedLogicalAssets.AutoResizeOnColumnDoubleClick = true;
            this.assetListSharedLogicalAssets.ColumnChooser = null;
            this.assetListSharedLogicalAssets.ContextMenuStrip = this.contextMenuStripLogicalAssets;
            this.assetListSharedLogicalAssets.FullRowSelect = true;
            this.assetListSharedLogicalAssets.HilightMode = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.MediaFrameListView.HilightingMode.Automatic;
            this.assetListSharedLogicalAssets.IsUpdating = false;
            this.assetListSharedLogicalAssets.ListKey = "SharedLogicalAssets";
            this.assetListSharedLogicalAssets.ListType = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetListType.None;
            this.assetListSharedLogicalAssets.Location = new System.Drawing.Point(0, 19);
            this.assetListSharedLogicalAssets.MaximumMultiLineTextAutoResizeWidth = 300;
            this.assetListSharedLogicalAssets.Name = "assetListSharedLogicalAssets";
            this.assetListSharedLogicalAssets.NoFocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(235)))), ((int)(((byte)(210)))));
            this.assetListSharedLogicalAssets.OverlayImageList = null;
            this.assetListSharedLogicalAssets.OwnerDraw = true;
            this.assetListSharedLogicalAssets.SeparatorLineColor = System.Drawing.SystemColors.ControlDark;
            this.assetListSharedLogicalAssets.Size = new System.Drawing.Size(532, 160);
            this.assetListSharedLogicalAssets.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.assetListSharedLogicalAssets.StandardRowBackgroundColor = System.Drawing.SystemColors.Window;
            this.assetListSharedLogicalAssets.TabIndex = 8;
            this.assetListSharedLogicalAssets.ThumbnailMode = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetList.ViewMode.Details;
            this.assetListSharedLogicalAssets.UseAlternatingRowColors = true;
            this.assetListSharedLogicalAssets.UseCompatibleStateImageBehavior = false;
            this.assetListSharedLogicalAssets.UseRowSeparators = true;
            this.assetListSharedLogicalAssets.View = System.Windows.Forms.View.Details;
            this.assetListSharedLogicalAssets.DoubleClick += new System.EventHandler(this.assetListSharedLogicalAssets_DoubleClick);
            this.assetListSharedLogicalAssets.SelectedIndexChanged += new System.EventHandler(this.assetListSharedLogicalAssets_SelectedIndexChanged);
            this.assetListSharedLogicalAssets.Enter += new System.EventHandler(this.assetListSharedLogicalAssets_Enter);
            // 
            // contextMenuStripLogicalAssets
            // 
            this.contextMenuStripLogicalAssets.Name = "contextMenuStripLogicalAssets";
            this.contextMenuStripLogicalAssets.Size = new System.Drawing.Size(61, 4);
            this.contextMenuStripLogicalAssets.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLogicalAssets_Opening);
            // 
            // assetListPhysicalAssets
            // 
            this.assetListPhysicalAssets.AllowColumnReorder = true;
            this.assetListPhysicalAssets.AllowDrop = true;
            this.assetListPhysicalAssets.AllowColumnChooserSubMenu = true;
            this.assetListPhysicalAssets.AlternateRowBackgroundColor = System.Drawing.SystemColors.Control;
            this.assetListPhysicalAssets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.assetListPhysicalAssets.AutoResizeOnColumnDoubleClick = true;
            this.assetListPhysicalAssets.ColumnChooser = null;
            this.assetListPhysicalAssets.ContextMenuStrip = this.contextMenuStripPhysicalAssets;
            this.assetListPhysicalAssets.FocusRect = true;
            this.assetListPhysicalAssets.FullRowSelect = true;
            this.assetListPhysicalAssets.HilightMode = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.MediaFrameListView.HilightingMode.Automatic;
            this.assetListPhysicalAssets.IsUpdating = false;
            this.assetListPhysicalAssets.ListType = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetListType.None;
            this.assetListPhysicalAssets.Location = new System.Drawing.Point(0, 19);
            this.assetListPhysicalAssets.MaximumMultiLineTextAutoResizeWidth = 300;
            this.assetListPhysicalAssets.Name = "assetListPhysicalAssets";
            this.assetListPhysicalAssets.NoFocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(235)))), ((int)(((byte)(210)))));
            this.assetListPhysicalAssets.OverlayImageList = null;
            this.assetListPhysicalAssets.OwnerDraw = true;
            this.assetListPhysicalAssets.SeparatorLineColor = System.Drawing.SystemColors.ControlDark;
            this.assetListPhysicalAssets.Size = new System.Drawing.Size(532, 143);
            this.assetListPhysicalAssets.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.assetListPhysicalAssets.StandardRowBackgroundColor = System.Drawing.SystemColors.Window;
            this.assetListPhysicalAssets.TabIndex = 5;
            this.assetListPhysicalAssets.ThumbnailMode = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetList.ViewMode.Details;
            this.assetListPhysicalAssets.UseAlternatingRowColors = true;
            this.assetListPhysicalAssets.UseCompatibleStateImageBehavior = false;
            this.assetListPhysicalAssets.UseRowSeparators = false;
            this.assetListPhysicalAssets.View = System.Windows.Forms.View.Details;
            this.assetListPhysicalAssets.DoubleClick += new System.EventHandler(this.assetListPhysicalAssets_DoubleClick);
            this.assetListPhysicalAssets.SelectedIndexChanged += new System.EventHandler(this.assetListPhysicalAssets_SelectedIndexChanged);
            this.assetListPhysicalAssets.Enter += new System.EventHandler(this.assetListPhysicalAssets_Enter);
            // 
            // contextMenuStripPhysicalAssets
            // 
            this.contextMenuStripPhysicalAssets.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToClipboardToolStripMenuItem});
            this.contextMenuStripPhysicalAssets.Name = "contextMenuStripSharedLogicalAssets";
            this.contextMenuStripPhysicalAssets.Size = new System.Drawing.Size(161, 26);
            this.contextMenuStripPhysicalAssets.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPhysicalAssets_Opening);
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.copyToClipboardToolStripMenuItem.Text = "Copy to Clip&board";
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click_1);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(4, 4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.assetListPhysicalAssets);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.assetListSharedLogicalAssets);
            this.splitContainer1.Size = new System.Drawing.Size(532, 345);
            this.splitContainer1.SplitterDistance = 162;
            this.splitContainer1.TabIndex = 9;
            // 
            // AssociationsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "AssociationsControl";
            this.Size = new System.Drawing.Size(539, 352);
            this.contextMenuStripPhysicalAssets.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Bottom pane; its Tag holds the URI whose URNs were last resolved, and its item tags hold
        /// LogicalAsset objects.
        /// </summary>
        private AssetList assetListSharedLogicalAssets;
        /// <summary>
        /// Top pane; its item tags hold the URIs of the logical asset's components.
        /// </summary>
        private AssetList assetListPhysicalAssets;
        private ContextMenuStrip contextMenuStripPhysicalAssets;
        private ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private ContextMenuStrip contextMenuStripLogicalAssets;
        private SplitContainer splitContainer1;
        private Label label1;
    }

    /// <summary>
    /// Persisted view state of the bottom list. A new instance starts with the default logical
    /// asset columns and Details mode, which are the fallback when nothing valid is stored.
    /// </summary>
    public class AssociationsControlViewSettings 
    { 
        public AssociationsControlViewSettings()
        {
            m_ColumnDescriptors = new List<ColumnDescriptor>();
            m_ColumnDescriptors.AddRange( DefaultColumns.DefaultLogicalAssetColumns );
            m_ShowThumbnails = AssetList.ViewMode.Details;
        }

        /// <summary>
        /// Column descriptors to be persisted.
        /// </summary> 
        public Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.ColumnDescriptor[] ColumnDescriptors 
        {
            get 
            {
                // Returns a new array on each call, so changing the array does not alter the
                // stored list.
                return m_ColumnDescriptors.ToArray();
            }

            set
            {
                // The setter replaces the whole list; a null value makes AddRange throw after the
                // list has already been cleared.
                m_ColumnDescriptors.Clear();
                m_ColumnDescriptors.AddRange( value );
            }
        }

        /// <summary>
        /// Show thumbnails
        /// </summary> 
        public MAMUIPlugins.MAMUIShared.List.AssetList.ViewMode ThumbnailMode 
        {
            get 
            {
                return m_ShowThumbnails;
            }

            set
            {
                m_ShowThumbnails = value;
            }
        }

        
        private List<MAMUIPlugins.MAMUIShared.List.ColumnDescriptor> m_ColumnDescriptors;
        /// <summary>
        /// Despite its name, holds a ViewMode and is exposed as ThumbnailMode.
        /// </summary>
        private MAMUIPlugins.MAMUIShared.List.AssetList.ViewMode m_ShowThumbnails;
    }



}
