/*
 * Tears down the asset details view, builds its context and host menus, and handles the keyword
 * list's menu and button actions. Cleanup starts unsubscribing from notifications on a worker
 * thread, detaches handlers and saves settings, then joins that thread. GetMenuItems picks its
 * items from the selected tab's page name and adds undo and redo from the matching UI controller.
 * GetKeywordContextMenuItems builds items whose presence and enabled state depend on the keyword
 * selection, the current logical asset and the user's role. The same builder serves the keyword
 * list's own context menu, which is rebuilt each time it opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;


namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    public partial class CoreMetadataView : MAMUIAssetDetailsControl, ICoreMetadataControl, IMAMUIManagedMenuControl, ICoreMetadata_com
    {
        public override void Cleanup()
        {
            // Unsubscribing runs on its own thread so it overlaps the UI teardown below. The Join
            // at the end makes Cleanup return only after both have finished, whether or not the
            // view was initialized.
            System.Threading.Thread thread = new System.Threading.Thread(UnsubscribeFromNotifications);
            thread.Start();

            // Runs on every call, even when the view was never initialized.
            btnKeywordAdd.ClearOptions();

            // The handlers and settings below belong to an initialized view. Resetting
            // m_bInitialized at the end means a second Cleanup call only repeats the thread and
            // ClearOptions steps.
            if (m_bInitialized)
            {
                richTextBoxSearchTerms.LostFocus -= ChildLostFocus;
                ultraCheckEditorHold.LostFocus -= ChildLostFocus;
                ultraDateTimeEditorExpirationDate.LostFocus -= ChildLostFocus;
                richTextBoxDescription.LostFocus -= ChildLostFocus;
                ultraMaskedEditDuration.LostFocus -= ChildLostFocus;
                ultraMaskedEditSourceID.LostFocus -= ChildLostFocus;
                ultraMaskedEditAssetName.LostFocus -= ChildLostFocus;
                SubscriptionService.GetInstance().MetadataEvent -= CoreMetadataView_MetadataEvent;
                ultraPictureBoxMetadataThumbnail.LoadCompleted -= ultraPictureBoxMetadataThumbnail_LoadCompleted;

                if (m_KeywordImageManager != null)
                {
                    // Runs before m_PersistentSettings is serialized, so any settings it updates
                    // are in place when they are written.
                    m_KeywordImageManager.UpdatePersistentSettings();
                    m_KeywordImageManager.Clear();
                }

                SettingsService.GetInstance().Serialize(SAVED_SETTINGS, m_PersistentSettings, false);

                // Saves the add button's current mode so it can be restored later under
                // DEFAULT_ADD_TYPE.
                string assetType = btnKeywordAdd.CurrentOption;
                SettingsService.GetInstance().Serialize(DEFAULT_ADD_TYPE, assetType, false);

                // base.Cleanup runs only after this class has released its own handlers and saved
                // its settings.
                base.Cleanup();
                m_bInitialized = false;
            }
            thread.Join();
        }

        /// <summary>
        /// Both tab events only ask the host to rebuild the menus, because the items depend on
        /// which tab is selected.
        /// </summary>
        private void ultraTabControl_TabIndexChanged(object sender, EventArgs e)
        {
            NotifyMenuUpdate();
        }

        private void ultraTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            NotifyMenuUpdate();
        }

        /// <summary>
        /// Get the types of menu groups in the control
        /// </summary>
        /// <returns>The menus that exist in this control from the MenuGroups enumeration</returns>
        public override MenuGroups GetAvailableMenuGroups()
        {
            // Editing and Appearance are combined as flags. Items tagged with other groups, such
            // as Resource in the keyword menu, are still built.
            return MenuGroups.Editing | MenuGroups.Appearance;
        }

        /// <summary>
        /// Get an array of toollistItems for the specified menu item categories
        /// </summary>
        public override ToolStripItem[] GetMenuItems(MenuGroups menuGroups)
        {
            System.Collections.Generic.List<ToolStripItem> items;

            // Tabs are matched by the page control's Name. Renaming a page in the designer sends
            // it to the empty-list branch.
            if (ultraTabControl.SelectedTab.Name == "ultraTabPageControl1")
            {
                items = GetCoreMetadataContextMenuItems();
            }
            else if (ultraTabControl.SelectedTab.Name == "ultraTabPageControl2")
            {
                items = GetKeywordContextMenuItems();

            }
            else if (ultraTabControl.SelectedTab.Name == "ultraTabPageControl3") // Custom Metadata
            {
                items = GetCustomMetadataContextMenuItems(false);
            }
            else
            {
                items = new System.Collections.Generic.List<ToolStripItem>();
            }

            // Add any menu items registered by extenders
            items = new System.Collections.Generic.List<ToolStripItem>(AssetActionMenu.GetToolStripItems(items.ToArray(), menuGroups));

            // Add undo/redo items  
            if ((menuGroups & MenuGroups.Editing) == MenuGroups.Editing)
            {
                // Add the undo/redo menu items
                EventHandler undoSelectedHandler = null;
                EventHandler redoSelectedHandler = null;
                MetadataUIController controller = null;

                // These tab checks repeat the ones above. A tab with no match leaves the handlers
                // and controller null, so undo and redo are added but disabled.
                if (ultraTabControl.SelectedTab.Name == "ultraTabPageControl1")
                {
                    undoSelectedHandler = btnRevert_Click;
                    redoSelectedHandler = btnRedoGeneralMetadata_Click;
                    controller = m_GeneralMetadataUIController;
                }

                else if (ultraTabControl.SelectedTab.Name == "ultraTabPageControl2") // Keywords
                {
                    undoSelectedHandler = btnUndoKeywordMetadata_Click;
                    redoSelectedHandler = btnRedoKeywordsMetadata_Click;
                    controller = m_KeywordsMetadataUIController;
                }
                else if (ultraTabControl.SelectedTab.Name == "ultraTabPageControl3") // Custom Metadata
                {
                    undoSelectedHandler = btnUndoCustomMetadata_Click;
                    redoSelectedHandler = btnRedoCustomMetadata_Click;
                    controller = m_CustomMetadataUIController;

                }

                MAMUISharedResourceManager resMgr = MAMUISharedResourceManager.GetInstance();
                MAMUISharedResourceManager.ToolbarItemImageList imageList = resMgr.SharedToolbarItemImageList;

                ToolStripMenuItem undo = new ToolStripMenuItem(Properties.Resources.Button_Text_Undo, imageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Edit_Undo), undoSelectedHandler, Keys.Z | Keys.Control);
                ToolStripMenuItem redo = new ToolStripMenuItem(Properties.Resources.Button_Text_Redo, imageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Edit_Redo), redoSelectedHandler, Keys.Y | Keys.Control);

                // Enabled state is read from the controller now. It does not update while the menu
                // stays open.
                if (controller != null)
                {
                    undo.Enabled = controller.CanUndo;
                    redo.Enabled = controller.CanRedo;

                }
                else
                {
                    undo.Enabled = false;
                    redo.Enabled = false;
                }

                // A separator goes in only when other items exist. For example, with three items
                // the final order is undo, redo, separator and the three items. With none, only
                // undo and redo are returned.
                if (items.Count > 0)
                {
                    items.Insert(0, new ToolStripSeparator());
                }

                items.Insert(0, undo);
                items.Insert(1, redo);
            }

            return items.ToArray();
        }


        /// <summary>
        /// Builds a new list on each call from the current selection, so callers get fresh enabled
        /// states. Each item's Tag records the MenuGroups value it belongs to.
        /// </summary>
        System.Collections.Generic.List<ToolStripItem> GetKeywordContextMenuItems()
        {
            System.Collections.Generic.List<ToolStripItem> items = new System.Collections.Generic.List<ToolStripItem>();

            // The thumbnail toggle and its separator appear only when the keyword image manager
            // exists. Its check mark reflects the manager's state at build time.
            if (m_KeywordImageManager != null)
            {
                ToolStripMenuItem showThumbs = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_ShowThumbnails);
                showThumbs.Tag = MenuGroups.Appearance;
                showThumbs.Click += showThumbs_Click;
                showThumbs.Checked = m_KeywordImageManager.ShowThumbnails;
                items.Add(showThumbs);
                items.Add(new ToolStripSeparator());
            }
            ToolStripMenuItem selectAll = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_SelectAll);
            selectAll.Tag = MenuGroups.Editing;
            KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.SelectAll, selectAll);
            selectAll.Click += selectAll_Click;
            items.Add(selectAll);

            ToolStripMenuItem deselect = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_Deselect);
            deselect.Tag = MenuGroups.Editing;
            KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Deselect, deselect);
            deselect.Click += deselect_Click;
            items.Add(deselect);

            // Copy, delete, subclip and the playlist entry need at least one selected keyword.
            // Rename and reassign marks need exactly one.
            if (listViewKeywords.SelectedItems.Count != 0)
            {
                items.Add(new ToolStripSeparator());

                ToolStripMenuItem copyToClipboardMenuItem = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_Copy);
                copyToClipboardMenuItem.Tag = MenuGroups.Editing;
                copyToClipboardMenuItem.Click += copyToClipboardToolStripMenuItem_Click;
                KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Copy, copyToClipboardMenuItem);
                copyToClipboardMenuItem.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Copy);

                items.Add(copyToClipboardMenuItem);

                items.Add(new ToolStripSeparator());


                if (listViewKeywords.SelectedItems.Count == 1)
                {

                    ToolStripMenuItem renameMenuItem = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_Rename);
                    renameMenuItem.Tag = MenuGroups.Editing;
                    renameMenuItem.Click += renameToolStripMenuItem_Click;
                    renameMenuItem.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.RenameFolder);
                    KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Rename, renameMenuItem);

                    // Editing entries need the browse-logging role, a loaded asset and a local
                    // asset URI.
                    renameMenuItem.Enabled = UserHasBrowseLoggingRole && m_CurrLogicalAsset != null && m_CurrLogicalAsset.uri.IsLocal;
                    items.Add(renameMenuItem);

                    ToolStripMenuItem reassignMarksMenuItem = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_Reassign_Marks);
                    reassignMarksMenuItem.Tag = MenuGroups.Editing;
                    reassignMarksMenuItem.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.ResetMarks);

                    reassignMarksMenuItem.Click += reassignMarksMenuItem_Click;
                    // Uses the same rule as rename: role, a loaded asset and a local URI.
                    reassignMarksMenuItem.Enabled = UserHasBrowseLoggingRole && m_CurrLogicalAsset != null && m_CurrLogicalAsset.uri.IsLocal;
                    items.Add(reassignMarksMenuItem);
                }

                ToolStripMenuItem deleteMenuItem = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_Delete);
                deleteMenuItem.Tag = MenuGroups.Editing;
                deleteMenuItem.Click += deleteToolStripMenuItem_Click;
                deleteMenuItem.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Delete);
                KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Delete, deleteMenuItem);


                // Delete and subclip use the same three-part rule, checked left to right. A null
                // m_CurrLogicalAsset stops the check before uri is read.
                deleteMenuItem.Enabled = UserHasBrowseLoggingRole && m_CurrLogicalAsset != null && m_CurrLogicalAsset.uri.IsLocal;

                items.Add(deleteMenuItem);


                ToolStripMenuItem subClipToolStripMenuItem = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_Subclip);
                subClipToolStripMenuItem.Tag = MenuGroups.Editing;
                subClipToolStripMenuItem.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.CreateSubclip);
                subClipToolStripMenuItem.Click += subClipToolStripMenuItem_Click;
                KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Subclip, subClipToolStripMenuItem);

                subClipToolStripMenuItem.Enabled = UserHasBrowseLoggingRole && m_CurrLogicalAsset != null && m_CurrLogicalAsset.uri.IsLocal;
                items.Add(subClipToolStripMenuItem);


                if (m_CurrLogicalAsset != null)
                {
                    // One selected keyword whose duration is zero samples disables the playlist
                    // item for the whole selection. Selected items whose Tag is not a KeywordImage
                    // are ignored here.
                    bool enablePlaylistOption = true;
                    foreach (ListViewItem thumb in listViewKeywords.SelectedItems)
                    {
                        if (thumb.Tag is KeywordImage && (thumb.Tag as KeywordImage).Keyword.Duration.Samples == 0)
                        {
                            enablePlaylistOption = false;
                        }
                    }

                    URI primaryPhysicalAsset = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(m_CurrLogicalAsset.AssociatedUris);
                    // The playlist entry and its separator appear only when the asset's primary
                    // physical asset is registered as the K2 movie type.
                    if (primaryPhysicalAsset != null && primaryPhysicalAsset.RegisteredType == K2Assets.K2MovieRegisteredType)
                    {
                        items.Add(new ToolStripSeparator());
                        ToolStripMenuItem createPlayListContextMenuItem = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_K2_Playlist);
                        createPlayListContextMenuItem.Tag = MenuGroups.Resource;
                        createPlayListContextMenuItem.Click += createPlayListFile_Click;
                        // Unlike the editing items, this one does not need the browse-logging
                        // role. It needs valid durations and a local asset URI.
                        createPlayListContextMenuItem.Enabled = enablePlaylistOption && m_CurrLogicalAsset.uri.IsLocal;
                        items.Add(createPlayListContextMenuItem);
                    }
                }
            }

            // The print preview, print and refresh items follow the selection-dependent part
            // whether or not anything is selected.
            items.Add(new ToolStripSeparator());

            // Printing
            {
                // Print preview
                ToolStripMenuItem printPreview = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_PrintPreview);
                printPreview.Tag = MenuGroups.Resource;
                printPreview.Click += printPreview_Click;
                items.Add(printPreview);

                // Print
                {
                    ToolStripMenuItem print = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_Print);
                    print.Tag = MenuGroups.Resource;
                    print.Click += print_Click;
                    print.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Print);
                    KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Print, print);
                    items.Add(print);

                    // Refresh
                    {
                        ToolStripMenuItem refresh = new ToolStripMenuItem(Properties.Resources.ContextMenu_Text_Refresh);
                        refresh.Tag = MenuGroups.Appearance;
                        refresh.Click += refresh_Click;
                        refresh.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Refresh);
                        KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(KeyboardShortcutManager.Command.Refresh, refresh);
                        items.Add(refresh);

                        // The return sits inside the nested blocks, so it is the method's only
                        // exit.
                        return items;
                    }
                }
            }
        }


        /// <summary>
        /// The asset and type checks are repeated because the asset can change between building the
        /// menu and clicking the item.
        /// </summary>
        void createPlayListFile_Click(object sender, EventArgs e)
        {
            // Make sure there is an m_CurrLogicalAsset
            if (m_CurrLogicalAsset == null)
            {
                return;
            }

            URI primaryPhysicalAsset = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(m_CurrLogicalAsset.AssociatedUris);
            if (primaryPhysicalAsset == null || primaryPhysicalAsset.RegisteredType != K2Assets.K2MovieRegisteredType)
            {
                return;
            }


            // Each playlist line uses this path, built from the physical asset's Location, a
            // forward slash and its AssetID.
            string filePath = primaryPhysicalAsset.Location + "/" + primaryPhysicalAsset.AssetID;

            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            saveFile.FilterIndex = 0;
            saveFile.RestoreDirectory = true;
            // Cancelling the dialog returns before any file is created.
            if (saveFile.ShowDialog() != DialogResult.OK)
            {

                return;
            }

            // The second argument false means an existing file is overwritten, not appended to.
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(saveFile.FileName, false))
            {
                foreach (ListViewItem item in listViewKeywords.SelectedItems)
                {
                    // Writes one tab-separated line per selected keyword: the asset path, the
                    // keyword's start timecode and its duration converted to timecode.
                    writer.WriteLine(filePath + "\t" + (item.Tag as KeywordImage).Keyword.TimecodeStart + "\t" + (item.Tag as KeywordImage).Keyword.Duration.ToTimecode().ToString());
                }
            }
        }



        /// <summary>
        /// The print job takes its document name from the asset name field. It prints only when the
        /// print dialog returns OK.
        /// </summary>
        void print_Click(object sender, EventArgs e)
        {
            try
            {
                printDocument.DocumentName = ultraMaskedEditAssetName.Text;
               if( printDialog.ShowDialog(this) == DialogResult.OK )
                   printDocument.Print();
            }
            catch (System.Drawing.Printing.InvalidPrinterException)
            {
                MessageBox.Show(this, Properties.Resources.Error_No_Valid_Printers, Properties.Resources.Error_No_Valid_Printers_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception error)
            {
                MessageBoxEx.Show(this, Properties.Resources.Error_Print_Failed, error, Properties.Resources.Error_Print_Failed_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles errors the same way as print_Click, with preview-specific messages.
        /// </summary>
        void printPreview_Click(object sender, EventArgs e)
        {
            try
            {

                printDocument.DocumentName = ultraMaskedEditAssetName.Text;
                printPreviewDialog.ShowDialog(this);
            }
            catch (System.Drawing.Printing.InvalidPrinterException)
            {
                MessageBox.Show(this, Properties.Resources.Error_No_Valid_Printers, Properties.Resources.Error_No_Valid_Printers_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception error)
            {
                MessageBoxEx.Show(this, Properties.Resources.Error_Print_Preview_Failed, error, Properties.Resources.Error_Print_Preview_Failed_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void deselect_Click(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate wrap the loop, so the list redraws once instead of once
            // per item.
            listViewKeywords.BeginUpdate();
            foreach (ListViewItem item in listViewKeywords.Items)
            {
                item.Selected = false;
            }
            listViewKeywords.EndUpdate();
        }

        void selectAll_Click(object sender, EventArgs e)
        {
            // Selects every item in the list, not only the visible ones, with one redraw.
            listViewKeywords.BeginUpdate();
            foreach (ListViewItem item in listViewKeywords.Items)
            {
                item.Selected = true;
            }
            listViewKeywords.EndUpdate();
        }

        private void contextMenuStripKeywordViewMode_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu is cleared and rebuilt on each opening so item visibility and enabled
            // states match the current selection and asset.
            contextMenuStripKeywordViewMode.Items.Clear();
            System.Collections.Generic.List<ToolStripItem> items = GetKeywordContextMenuItems();
            contextMenuStripKeywordViewMode.Items.AddRange(items.ToArray());
            e.Cancel = false;
        }

        private void contextMenuStripKeywordViewMode_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            MethodInvoker invoke = () => { Invalidate(true); };
            try
            {
                // delay invalidating screen so that modal boxes that
                // are launched can show properly
                BeginInvoke(invoke);
            }
                // swallow all errors
            catch
            {
            }
        }

        /// <summary>
        /// The subclip, delete and reassign menu items reuse the matching button handlers or
        /// methods, so each action has one implementation.
        /// </summary>
        void subClipToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ultraButtonKeywordCreateSubclips_Click(sender, e);
        }

        void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ultraButtonKeywordDelete_Click(sender, e);
        }

        void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Called only from the rename item, which exists only for a single selection.
            m_KeywordImageManager.InvokeSelectedKeywordDescriptionInplaceEdit();
        }

        void reassignMarksMenuItem_Click(object sender, EventArgs e)
        {
            ReassignMarksToCurrentKeyword();
        }

        void showThumbs_Click(object sender, EventArgs e)
        {
            // The item does not toggle itself on click, so Checked still holds the state from when
            // the menu was built. Negating it flips the manager's setting.
            m_KeywordImageManager.ShowThumbnails = !(sender as ToolStripMenuItem).Checked;
        }

        void ultraButtonKeywordReassign_Click(object sender, EventArgs e)
        {
            ReassignMarksToCurrentKeyword();
        }

        void ultraButtonKeywordOptions_Click(object sender, EventArgs e)
        {
            // The dialog works on m_autoKeywordOptions. The field is replaced and saved under
            // AUTO_KEYWORD_OPTIONS only when the user confirms with OK.
            KeywordOptions dialog = new KeywordOptions();
            dialog.Options = m_autoKeywordOptions;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                m_autoKeywordOptions = dialog.Options;
                SettingsService.GetInstance().Serialize(AUTO_KEYWORD_OPTIONS, m_autoKeywordOptions, false);
            }
        }


        void ultraButtonKeywordAdd_Click(object sender, EventArgs e)
        {
            // The action is chosen by the add button's option string. An option matching none of
            // the three does nothing.
            if (btnKeywordAdd.CurrentOption == "AddKeyword")
            {
                // The mark-in and mark-out text boxes hold their time references in Tag. A keyword
                // is added only when both are set. A Tag of another type makes the cast throw.
                ImageVideoTimeReference start = (ImageVideoTimeReference)textBoxKeywordMarkIn.Tag;
                VideoTimeReference stop = (VideoTimeReference)textBoxKeywordMarkOut.Tag;
                if (start != null && stop != null)
                {
                    AddKeyword(start, stop);
                }
                // The tooltip is updated even when no keyword was added.
                tipKeywordAdd.SetToolTip(btnKeywordAdd, Properties.Resources.Tip_Text_Add_Keyword);

            }
            else if (btnKeywordAdd.CurrentOption == "AddKeyframe")
            {
                // The keyframe and auto-mark options both act at the current position and are
                // skipped when it is null.
                ImageVideoTimeReference currentPosition = CurrentPosition;
                if (currentPosition != null)
                {
                    InsertKeyFrame(currentPosition);
                }
                tipKeywordAdd.SetToolTip(btnKeywordAdd, Properties.Resources.Tip_Text_Add_Keyframe);
            }
            else if (btnKeywordAdd.CurrentOption == "AutoMarkKeyword")
            {
                ImageVideoTimeReference currentPosition = CurrentPosition;
                if (currentPosition != null)
                {
                    AutoMark(currentPosition);
                }
                tipKeywordAdd.SetToolTip(btnKeywordAdd, Properties.Resources.Tip_Text_AutoMark);
            }
        }

        /// <summary>
        /// Returns outPoint minus inPoint. Swapping the arguments reverses the direction of the
        /// span.
        /// </summary>
        private TemporalSpan CalculateDuration(TemporalPoint inPoint, TemporalPoint outPoint)
        {
            return outPoint.Subtract(inPoint);
        }
    }
}
