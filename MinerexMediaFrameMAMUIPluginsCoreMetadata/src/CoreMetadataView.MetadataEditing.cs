/*
 * Keeps a loaded logical asset's metadata view in step with edits and with outside updates.
 * Metadata events are moved onto the UI thread, filtered to the current asset's URN, and the
 * updated asset is fetched on a worker thread before being applied back on the UI thread. Keyword
 * deletions go through the keyword manager's memento so the whole batch can be undone, or rolled
 * back if it fails. The file also fits the thumbnail and creation date into the layout, builds the
 * core and custom metadata context menus, persists the custom property order, and routes edited
 * metadata objects to the owning tab's MetadataUIController.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using System.Threading;

using System.Drawing.Printing;


using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Rectangle = System.Drawing.Rectangle;
using EnumBitmap = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedToolbarItem;
using EnumThumbnail = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedThumbnailImage;
using RichTextBox = System.Windows.Forms.RichTextBox;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    using Properties;

    using StringTimecodeKeywordUriTriplet = KeyValuePair<KeyValuePair<string, KeywordImage>, URI>;

    public partial class CoreMetadataView : MAMUIControlBase.MAMUIAssetDetailsControl, ICoreMetadataControl, MAMUIControlBase.IMAMUIManagedMenuControl, ICoreMetadata_com
    {
        /// <summary>
        /// Each public event here stores its handlers in a private m_ delegate field. The
        /// Synchronized attribute makes add and remove lock on the instance, so concurrent
        /// subscribers cannot overwrite each other's combined delegate.
        /// </summary>
        public event KeywordsLoadedEventHandler OnKeywordsLoaded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_KeywordsLoaded += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_KeywordsLoaded -= value; }
        }

        /// <summary>
        /// This event uses the shared AssetDetails delegate type and its own field,
        /// m_KeywordAddedHandler. Subscribing here does not subscribe to OnKeywordAdded, which is
        /// backed by m_KeywordAdded.
        /// </summary>
        public event Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordAddedEventHandler OnKeywordAdded2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_KeywordAddedHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_KeywordAddedHandler -= value; }
        }

        public event KeywordAdded OnKeywordAdded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_KeywordAdded += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_KeywordAdded -= value; }
        }

        public event KeywordRemovedEventHandler OnKeywordRemoved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_KeywordRemoved += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_KeywordRemoved -= value; }
        }

        public event KeywordUpdatedEventHandler OnKeywordUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_KeywordUpdated += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_KeywordUpdated -= value; }
        }

        public event KeywordSelectedInCoreMetadataViewEventHandler OnKeywordSelected
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_KeywordSelected += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_KeywordSelected -= value; }
        }

        public event SetToCurrentFrame OnSetToCurrentFrame
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_SetToCurrentFrame += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_SetToCurrentFrame -= value; }
        }

        public event KeywordChangeMarksRequestHandler OnKeywordChangeMarksRequest
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_KeywordChangeMarksRequest += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_KeywordChangeMarksRequest -= value; }
        }

        public event AddToStoryboardHandler OnAddToStoryboard
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_AddToStoryboard += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_AddToStoryboard -= value; }
        }

        public event TemporalPointToTimecode OnTemporalPointToTimecode
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_TemporalPointToTimecode += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_TemporalPointToTimecode -= value; }
        }

        public event CurrentPositionRequest OnCurrentPositionRequest
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_CurrentPositionRequest += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_CurrentPositionRequest -= value; }
        }

        public event GotoTimecode OnGotoTimecode
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_GotoTimecode += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_GotoTimecode -= value; }
        }

        private void ultraButtonKeywordDelete_Click(object sender, EventArgs e)
        {
            // SelectedItems is a live view of the selection, read once here and walked in the loop
            // below.
            var selectedItems = listViewKeywords.SelectedItems;

            // The memento is taken before any removal. It is both the "before" state handed to the
            // undo controller and the snapshot restored if anything below throws.
            IMemento state = m_KeywordImageManager.Memento;

            try
            {
                // Get the selected keywords, and remove the GUI and the metatdata.
                foreach (ListViewItem item in selectedItems)
                {
                    // Each item's Tag is expected to be its KeywordImage. A Tag of another type
                    // makes the ID lookups below throw, which ends in the catch block.
                    m_KeywordImageManager.RemoveKeyword(item.Tag as KeywordImage);

                    // Both the .NET and COM subscribers are told about each removed keyword, the
                    // COM side receiving the ID as a string.
                    if (m_KeywordRemoved != null)
                        m_KeywordRemoved(((item.Tag as KeywordImage).Keyword).ID);
                    if (m_KeywordRemovedCom != null)
                        m_KeywordRemovedCom(((item.Tag as KeywordImage).Keyword).ID.ToString());
                }

                // Serialization runs once, after all removals. Do then records the before and
                // after mementos together, so a single undo restores every keyword deleted in this
                // click.
                m_KeywordImageManager.Serialize();

                m_KeywordsMetadataUIController.Do(state, m_KeywordImageManager.Memento);
            }
            catch (Exception exc)
            {
                // The message names the keyword manager's Identity. The captured memento is then
                // put back, returning the manager to its state before the click.
                MessageBoxEx.Show(this, string.Format(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.Error_Updating, m_KeywordImageManager.Identity), exc, Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.Error_Updating_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_KeywordImageManager.Memento = state;
            }
        }

        private void UpdateLogicalAsset(LogicalAsset la)
        {
            // It's possible that we received a LogicalAssetLoaded/Updated event for
            // another asset while we hadn't processed the event for the asset 
            // currently being viewed.
            if (la.urn != m_CurrLogicalAsset.urn)
                return;

            // The updated asset supplies both its associated URIs and its keywords, so the refresh
            // never mixes data from two fetches.
            RefreshControlsFromMetadata(la, la.AssociatedUris, la.Keywords);
        }

        /// <summary>
        /// Runs on a worker thread started by InvokableMetadataEvent. The parameter is typed object
        /// to fit ParameterizedThreadStart, and anything that is not a URI is ignored.
        /// </summary>
        private void ObtainNewMetadataInfo(object p)
        {
            URI uri = p as URI;
            if (null == uri)
                return;

            try
            {
                MethodInvoker del = null;

                {
                    // The service call is made off the UI thread. A null result leaves the view as
                    // it is.
                    var updatedAsset = MAMUIShared.CoreServices.MetadataService.GetInstance().GetLogicalAsset(uri);
                    if (null != updatedAsset)
                    {
                        if (null == del)
                        {
                            del = new MethodInvoker(delegate
                            {
                                UpdateLogicalAsset(updatedAsset);
                            }
                            );
                        }
                        // Invoke blocks this worker until UpdateLogicalAsset has run on the UI
                        // thread, which then rechecks the URN. All exceptions, including Invoke
                        // failing on a disposed control, are swallowed and end the thread quietly.
                        Invoke(del);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread. Events are dropped when no asset is loaded or the URN differs,
        /// and only MetadataUpdated is acted on. A new thread per event keeps the service fetch
        /// from blocking the UI.
        /// </summary>
        private void InvokableMetadataEvent(MetadataEvent e)
        {
            if (null == m_CurrLogicalAsset || m_CurrLogicalAsset.urn != e.Urn)
                return;

            if (e.Event == MetadataEventType.MetadataUpdated)
            {
                Thread thd = new Thread(new ParameterizedThreadStart(ObtainNewMetadataInfo));
                thd.Start(e.Uri);
            }
        }

        /// <summary>
        /// Entry point for metadata events, which may arrive on any thread. Invoke moves the work
        /// onto the UI thread so m_CurrLogicalAsset is read there, and any failure to marshal is
        /// swallowed.
        /// </summary>
        void CoreMetadataView_MetadataEvent(MetadataEvent e)
        {
            MethodInvoker del = null;
            try
            {
                if (null == del)
                {
                    del = new MethodInvoker(delegate() { InvokableMetadataEvent(e); });
                }
                Invoke(del);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Unload runs first, so an argument that is not a LogicalAsset leaves the view empty
        /// rather than showing the previous asset.
        /// </summary>
        public void Load(Object logicalAssetObj)
        {
            Unload();

            if ((logicalAssetObj is Minerex.MediaFrame.Metadata.LogicalAsset))
            {
                Minerex.MediaFrame.Metadata.LogicalAsset logicalAsset = logicalAssetObj as Minerex.MediaFrame.Metadata.LogicalAsset;
                if ((logicalAsset == null))
                {
                    throw new Exception("The logicalAsset parameter to the Load() method must be a valid object of type LogicalAsset.");
                }

                // The first load uses UpdateControlsWithMetadata. Later updates for the same asset
                // go through RefreshControlsFromMetadata in UpdateLogicalAsset.
                UpdateControlsWithMetadata(logicalAsset, logicalAsset.AssociatedUris, logicalAsset.Keywords);
            }
        }

        private void ultraPictureBoxMetadataThumbnail_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A cancelled or failed image load shows the shared "None" thumbnail instead. Either way
        /// the box is resized to the image now present.
        /// </summary>
        private void ultraPictureBoxMetadataThumbnail_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                Image image = MAMUISharedResourceManager.GetInstance().GetSharedThumbnailImage(EnumThumbnail.None);
                ultraPictureBoxMetadataThumbnail.Image = image;
            }

            try
            {
                Invoke(new UpdateThumbnailSizeDelegate(UpdateThumbnailSize));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Base resize runs first, so the layout positions read by UpdateThumbnailSize are already
        /// current.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateThumbnailSize();
        }

        /// <summary>
        /// Fits the thumbnail box to its image. The width is clamped to end 8 pixels left of
        /// ultraLabel3 and the bottom to y = 90. When the height is clamped, the width is scaled to
        /// keep the aspect ratio if that is narrower. Example: a 160x120 image at Left 10, Top 10,
        /// with the label at Left 150, gives width 132, height 80, scaled width 160*80/120 = 106,
        /// so the final size is 108x82.
        /// </summary>
        private void UpdateThumbnailSize()
        {
            if (ultraPictureBoxMetadataThumbnail != null && ultraPictureBoxMetadataThumbnail.Image != null)
            {
                Size sz = ultraPictureBoxMetadataThumbnail.Image.Size;
                if (ultraPictureBoxMetadataThumbnail.Left + sz.Width > ultraLabel3.Left - 8)
                {
                    sz.Width = ultraLabel3.Left - 8 - ultraPictureBoxMetadataThumbnail.Left;
                }

                if (ultraPictureBoxMetadataThumbnail.Top + sz.Height > 90)
                {
                    sz.Height = 90 - ultraPictureBoxMetadataThumbnail.Top;

                    // The aspect rescale is only done when the height was clamped. A width clamp
                    // alone leaves the height at the image height.
                    int width = (int)(ultraPictureBoxMetadataThumbnail.Image.Width * (((double)sz.Height) / ((double)ultraPictureBoxMetadataThumbnail.Image.Height)));
                    if (width < sz.Width)
                    {
                        sz.Width = width;
                    }
                }

                // The final box is 2 pixels larger in each dimension than the computed image area.
                sz.Width += 2;
                sz.Height += 2;

                ultraPictureBoxMetadataThumbnail.Size = sz;
            }
            // Called even when there is no image, so the date box still follows the thumbnail box.
            UpdateCreationDateDisplay();
        }

        private void UpdateCreationDateDisplay()
        {
            if (m_CurrLogicalAsset != null)
            {
                // Only Y and Width are applied, so the date box sits directly under the thumbnail
                // with the same width. Its X and height are left unchanged.
                txtCreationDate.SetBounds(0, ultraPictureBoxMetadataThumbnail.Bounds.Bottom, ultraPictureBoxMetadataThumbnail.Bounds.Width, 0, BoundsSpecified.Y | BoundsSpecified.Width);
                // Uses the current culture's short date and long time formats.
                txtCreationDate.Text = m_CurrLogicalAsset.Created.ToShortDateString() + " " + m_CurrLogicalAsset.Created.ToLongTimeString();

            }
        }

        /// <summary>
        /// Print preview, Print and Refresh for the core metadata view. The MenuGroups tags let the
        /// managed menu group the items, and only Print and Refresh get an image and a shortcut.
        /// </summary>
        private List<ToolStripItem> GetCoreMetadataContextMenuItems()
        {
            List<ToolStripItem> items = new List<ToolStripItem>();

            var printpreviewItem = new System.Windows.Forms.ToolStripMenuItem(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.ContextMenu_Text_PrintPreview);
            printpreviewItem.Tag = MenuGroups.Print;
            printpreviewItem.Click += new System.EventHandler(printPreview_Click);
            items.Add(printpreviewItem);

            var printItem = new System.Windows.Forms.ToolStripMenuItem(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.ContextMenu_Text_Print);
            printItem.Tag = MenuGroups.Print;
            printItem.Click += new System.EventHandler(print_Click);
            printItem.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(EnumBitmap.Print);
            KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Print, printItem);
            items.Add(printItem);

            var refreshItem = new System.Windows.Forms.ToolStripMenuItem(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.ContextMenu_Text_Refresh);
            refreshItem.Tag = MenuGroups.RefreshButton;
            refreshItem.Click += new System.EventHandler(refresh_Click);
            refreshItem.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(EnumBitmap.Refresh);
            KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Refresh, refreshItem);
            items.Add(refreshItem);

            return items;
        }

        /// <summary>
        /// Move up and Move down are enabled only when the selected grid item is not already first
        /// or last among its siblings. With a single sibling both stay disabled. forceValid enables
        /// both regardless of the selection.
        /// </summary>
        private List<ToolStripItem> GetCustomMetadataContextMenuItems(bool forceValid)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();

            bool moveUp = false;
            bool moveDown = false;

            //the up and down context menu items will only be active if there is at least one other item in the list and
            //that the item is not already at the edge of the list
            if (gridCustomMetadata.SelectedGridItem != null && gridCustomMetadata.SelectedGridItem.Parent != null && gridCustomMetadata.SelectedGridItem.Parent.GridItems.Count > 0)
            {
                GridItemCollection sortedItems = gridCustomMetadata.SelectedGridItem.Parent.GridItems;
                GridItem selectedItem = gridCustomMetadata.SelectedGridItem;

                // Comparison is by reference against the first and last entries of the parent's
                // GridItems.
                if (sortedItems[0] != selectedItem) moveUp = true;
                if (sortedItems[sortedItems.Count - 1] != selectedItem) moveDown = true;
            }

            ToolStripItem tempItem = new ToolStripMenuItem();
            tempItem.Text = Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.ContextMenu_Text_MoveUp;
            tempItem.Image = global::Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.MoveUp;
            tempItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            tempItem.Name = "moveUpToolStripMenuItem";
            tempItem.Enabled = forceValid ? true : moveUp;
            tempItem.Tag = MenuGroups.MoveUpDown;
            KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.MoveUp, tempItem as ToolStripMenuItem);
            items.Add(tempItem);

            tempItem = new ToolStripMenuItem();
            tempItem.Text = Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.ContextMenu_Text_MoveDown;
            tempItem.Image = global::Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.MoveDown;
            tempItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            tempItem.Name = "moveDownToolStripMenuItem";
            tempItem.Enabled = forceValid ? true : moveDown;
            tempItem.Tag = MenuGroups.MoveUpDown;
            KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.MoveDown, tempItem as ToolStripMenuItem);
            items.Add(tempItem);

            items.Add(new ToolStripSeparator());

            var printpreviewItem = new ToolStripMenuItem(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.ContextMenu_Text_PrintPreview);
            printpreviewItem.Tag = MenuGroups.Print;
            printpreviewItem.Click += new System.EventHandler(printPreview_Click);
            items.Add(printpreviewItem);

            var printItem = new ToolStripMenuItem(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.ContextMenu_Text_Print);
            printItem.Tag = MenuGroups.Print;
            printItem.Click += new System.EventHandler(print_Click);
            printItem.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(EnumBitmap.Print);
            KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Print, printItem);
            items.Add(printItem);

            var refreshItem = new ToolStripMenuItem(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.ContextMenu_Text_Refresh);
            refreshItem.Tag = MenuGroups.RefreshButton;
            refreshItem.Click += new System.EventHandler(refresh_Click);
            refreshItem.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(EnumBitmap.Refresh);
            KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Refresh, refreshItem);
            items.Add(refreshItem);

            return items;
        }

        /// <summary>
        /// The items are rebuilt on every menu opening and selection change, so their enabled state
        /// reflects the current selection. Clear drops the previous items along with their
        /// handlers.
        /// </summary>
        private void CreateCustomMetadataContextMenuItems()
        {
            contextMenuStripCustomMetadataView.Items.Clear();
            contextMenuStripCustomMetadataView.Items.AddRange(GetCustomMetadataContextMenuItems(false).ToArray());
        }

        private void contextMenuStripCustomMetadataView_Opening(object sender, CancelEventArgs e)
        {
            CreateCustomMetadataContextMenuItems();
        }

        private void listViewCustomMetadata_SelectedIndexChanged(object sender, EventArgs e)
        {
            CreateCustomMetadataContextMenuItems();
        }

        /// <summary>
        /// The selected item's position among its siblings is found by reference. Index 0 (already
        /// first) and index == Count (not found) both do nothing.
        /// </summary>
        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GridItem selectedItem = gridCustomMetadata.SelectedGridItem;
            GridItemCollection items = gridCustomMetadata.SelectedGridItem.Parent.GridItems;

            int index = 0;
            foreach (GridItem gridItem in items)
            {
                if (gridItem == selectedItem) break;
                index++;
            }

            if (index == 0 || index >= items.Count) return;
            else
            {
                // The grid index is used directly as an index into the property bag, so this
                // relies on the grid's sibling order matching the bag's property order. Example:
                // [A, B, C] with C at index 2 becomes [A, C, B].
                List<IPropertySpec> properties = new List<IPropertySpec>();

                foreach (IPropertySpec spec in m_customDataPropertyBag.Properties)
                {
                    properties.Add(spec);
                }

                IPropertySpec spec1 = properties[index];
                properties.RemoveAt(index);
                properties.Insert(index - 1, spec1);

                // The bag is cleared and refilled in the new order, and the grid is refreshed to
                // show it.
                m_customDataPropertyBag.Properties.Clear();
                m_customDataPropertyBag.Properties.AddRange(properties.ToArray());
                gridCustomMetadata.Refresh();

                List<string> strSpecs = new List<string>();
                foreach (IPropertySpec spec in m_customDataPropertyBag.Properties)
                {
                    strSpecs.Add(spec.Name);
                }

                // Persists the property names in their new order under CUSTOM_METADATA_ORDER, so
                // the order can be restored later.
                SettingsService.GetInstance().Serialize(CUSTOM_METADATA_ORDER, strSpecs.ToArray(), false);
            }

        }

        /// <summary>
        /// Mirror of move up. index &gt;= Count - 1 covers both the last item and a selection that
        /// was not found (index == Count).
        /// </summary>
        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GridItem selectedItem = gridCustomMetadata.SelectedGridItem;
            GridItemCollection items = gridCustomMetadata.SelectedGridItem.Parent.GridItems;

            int index = 0;
            foreach (GridItem gridItem in items)
            {
                if (gridItem == selectedItem) break;
                index++;
            }

            if (index >= items.Count - 1) return;
            else
            {
                List<IPropertySpec> properties = new List<IPropertySpec>();

                foreach (IPropertySpec spec in m_customDataPropertyBag.Properties)
                {
                    properties.Add(spec);
                }

                // Example: [A, B, C] with A at index 0 becomes [B, A, C] once A is reinserted at
                // index 1.
                IPropertySpec spec1 = properties[index];
                properties.RemoveAt(index);
                properties.Insert(index + 1, spec1);
                m_customDataPropertyBag.Properties.Clear();
                m_customDataPropertyBag.Properties.AddRange(properties.ToArray());

                gridCustomMetadata.Refresh();

                List<string> strSpecs = new List<string>();
                foreach (IPropertySpec spec in m_customDataPropertyBag.Properties)
                {
                    strSpecs.Add(spec.Name);
                }

                SettingsService.GetInstance().Serialize(CUSTOM_METADATA_ORDER, strSpecs.ToArray(), false);
            }

        }

        /// <summary>
        /// Edit-control handler. The control's Tag carries its MetadataObject, and a Tag of another
        /// type passes null, which does nothing.
        /// </summary>
        private void UpdateMetadata(object sender, EventArgs e)
        {
            MetadataObject mo = (sender as Control).Tag as MetadataObject;
            UpdateMetadata(mo);
        }

        /// <summary>
        /// The same commit path runs when a child control loses focus, so a value is saved even
        /// without an explicit change event.
        /// </summary>
        private void ChildLostFocus(object sender, EventArgs e)
        {
            MetadataObject mo = (sender as Control).Tag as MetadataObject;

            UpdateMetadata(mo);
        }

        /// <summary>
        /// Returns true only when an owning controller is found and reports the update as applied.
        /// The selected tab's controller is tried first. If it does not own the object, the first
        /// tab whose controller does is used, and muic stays null when none does.
        /// </summary>
        private bool UpdateMetadata(MetadataObject metadataObject)
        {
            bool retVal = false;

            if (metadataObject != null)
            {
                MetadataUIController muic = ultraTabControl.SelectedTab.Tag as MetadataUIController;

                if (!muic.ContainsObject(metadataObject))
                {
                    muic = null;
                    foreach (TabPage tabPage in ultraTabControl.TabPages)
                    {
                        if (tabPage.Tag is MetadataUIController &&
                            (tabPage.Tag as MetadataUIController).ContainsObject(metadataObject))
                        {
                            muic = tabPage.Tag as MetadataUIController;
                            break;
                        }
                    }
                }

                {
                    // The assignment inside the condition sets retVal only when a controller
                    // exists, so a missing controller leaves it false.
                    if (muic != null && (retVal = muic.UpdateMetadata(metadataObject)))
                    {
                        // COM subscribers get the asset URN plus the current name and description
                        // text. "unknown" is substituted when a control or its text is null.
                        if (null != m_MetadataChangedCom)
                        {
                            string logicalAssetName;
                            if (ultraMaskedEditAssetName != null && ultraMaskedEditAssetName.Text != null)
                                logicalAssetName = ultraMaskedEditAssetName.Text;
                            else
                                logicalAssetName = "unknown";

                            string logicalAssetDescription;
                            if (richTextBoxDescription != null && richTextBoxDescription.Text != null)
                                logicalAssetDescription = richTextBoxDescription.Text;
                            else
                                logicalAssetDescription = "unknown";

                            m_MetadataChangedCom(m_CurrLogicalAsset.urn.ToString(), logicalAssetName, logicalAssetDescription);

                        }
                    }
                }
            }
            return retVal;
        }

        private void btnRevert_Click(object sender, EventArgs e)
        {
            // Revert is an undo on the general metadata controller. Custom metadata has its own
            // controller and undo button.
            m_GeneralMetadataUIController.AttemptUndo();
        }

        private void listViewKeywords_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // && binds tighter than ||, so a click is forwarded in three cases: column 1 in
            // thumbnail mode, column 0 in details mode, or any column when m_hasProxyVideo is set.
            if (m_KeywordImageManager.ViewMode == KeywordImageManager.KeywordViewMode.Thumbnail && e.SubItem == 1 ||
                m_KeywordImageManager.ViewMode == KeywordImageManager.KeywordViewMode.Details && e.SubItem == 0 ||
                m_hasProxyVideo)
            {
                m_KeywordImageManager.KeywordSubItemClicked(sender, e);
            }
        }

        private void CoreMetadataView_Leave(object sender, EventArgs e)
        {
        }

        private void btnUndoCustomMetadata_Click(object sender, EventArgs e)
        {
            // The grid is refreshed after the undo so it shows the restored property values.
            m_CustomMetadataUIController.AttemptUndo();
            this.gridCustomMetadata.Refresh();
        }

        private void btnRedoGeneralMetadata_Click(object sender, EventArgs e)
        {
            // Redo applies only to the general metadata controller.
            m_GeneralMetadataUIController.AttemptRedo();
        }
    }
}
