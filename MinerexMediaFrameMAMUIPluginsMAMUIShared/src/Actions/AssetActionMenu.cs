/*
 * Builds the Windows Forms context menu for a selection of media assets and runs the actions that
 * are common to every kind of asset. A subclass supplies the selection through GetAssets and
 * GetURIs, works out the state flags and calls UpdateMenuHelper, which turns them into enabled or
 * disabled items grouped between separators. Most click handlers are the subclass's abstract
 * overrides, while the browse, collection and time range handlers live here. The in and out marks
 * set through EnableTimeRange are shared state, read both when the menu is built and again when
 * trim, subclip or browse is clicked. Details and synchronize requests leave through static
 * events, so every listener hears every menu instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.NewsBrowse.LicenseManager.Proxy;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    /// <summary>
    /// Base of the asset context menus. A subclass holds the selection (GetAssets, GetURIs), works
    /// out the state flags and passes them to UpdateMenuHelper, which builds every item; the
    /// click handlers are the subclass's overrides. Each top-level item carries its MenuGroups in
    /// Tag, so a host can pick the items of one menu group (GetToolStripItems).
    /// </summary>
    public abstract class AssetActionMenu
    {
        #region Member Variables

        /// <summary>
        /// Decides whether subclip, trim, untrim and partial copy are placed in the menu at all;
        /// TimeRangeEnabled also needs both marks before the mark-based ones are enabled.
        /// </summary>
        protected bool m_bShowTimeRange;
        /// <summary>
        /// Fixed per menu instance; the synchronize item also needs bSupportsSynchronize from the
        /// UpdateMenuHelper call.
        /// </summary>
        protected bool m_bSynchronizeSupported;
        /// <summary>
        /// When false, the details item is left out of the menu rather than shown disabled.
        /// </summary>
        protected bool m_bDetailsSupported;
        /// <summary>
        /// Decides whether rename, delete and, for physical assets, new folder are added; whether
        /// they are enabled is decided separately in UpdateMenuHelper.
        /// </summary>
        protected bool m_bRenameNewDeleteSupported;
        /// <summary>
        /// Collection the listed assets come from; empty when they do not come from one.
        /// </summary>
        protected string m_groupName;
        /// <summary>
        /// Created in the constructor and, being protected, available to subclasses.
        /// </summary>
        protected URIClassificationHelper m_classificationHelper;
        /// <summary>
        /// Both marks stay null until EnableTimeRange sets them, and either one being null turns
        /// TimeRangeEnabled off.
        /// </summary>
        protected TemporalPoint m_tpIn;
        protected TemporalPoint m_tpOut;

        #endregion

        #region Events

        /// <summary>
        /// Raised by the synchronize action: the explore view should show the asset's location.
        /// </summary>
        public static event SynchronizeHandler OnSynchronize;

        /// <summary>
        /// Raised by the details action of a logical asset.
        /// </summary>
        public static event LogicalAssetDetailsHandler OnLogicalAssetDetails;

        /// <summary>
        /// Raised by the details action of a physical asset.
        /// </summary>
        public static event PhysicalAssetDetailsHandler OnPhysicalAssetDetails;

        #endregion

        #region Constructor

        /// <summary>
        /// A null groupName is stored as empty, so AddCollectionItems and
        /// RemoveFromCollection_Click can rely on a non-null string; the marks start unset, so
        /// mark-based actions stay disabled until EnableTimeRange is called.
        /// </summary>
        protected AssetActionMenu(bool bShowTimeRangeControls, bool bSynchronizeSupported, bool bDetailsSupported, bool bRenameNewDeleteSupported, string groupName)
        {
            m_bShowTimeRange = bShowTimeRangeControls;
            m_bSynchronizeSupported = bSynchronizeSupported;
            m_bDetailsSupported = bDetailsSupported;
            m_bRenameNewDeleteSupported = bRenameNewDeleteSupported;
            m_groupName = groupName == null ? string.Empty : groupName;
            m_classificationHelper = new URIClassificationHelper();
            m_tpIn = null;
            m_tpOut = null;
        }

        #endregion

        #region Abstract / virtual members

        /// <summary>
        /// The selection handed to GroupsManager and AssetAction.CanPaste; UpdateMenuHelper reads
        /// the first entry as an AssetInfo when it checks for a single container.
        /// </summary>
        protected abstract object[] GetAssets();

        /// <summary>
        /// One URI array per selected asset; GetPrimaryPhysicalAssetURIs reduces each array to a
        /// single URI.
        /// </summary>
        protected abstract URI[][] GetURIs();

        public abstract ToolStripItem[] ToolStripItems { get; }

        /// <summary>
        /// The source list for GetToolStripItems(MenuGroups); top-level items without a MenuGroups
        /// value in Tag are dropped by that filter.
        /// </summary>
        public abstract ToolStripItem[] ToolStripItemsForKeyboardShortcuts { get; }

        protected abstract void CreateProxy_Click(object sender, EventArgs e);
        protected abstract void RecreateProxy_Click(object sender, EventArgs e);
        protected abstract void Delete_Click(object sender, EventArgs e);
        protected abstract void NewFolder_Click(object sender, EventArgs e);
        protected abstract void Rename_Click(object sender, EventArgs e);
        protected abstract void Consolidate_Click(object sender, EventArgs e);
        protected abstract void Copy_Click(object sender, EventArgs e);
        protected abstract void Paste_Click(object sender, EventArgs e);
        /// <summary>
        /// Wired to each favourite-location item of a transfer submenu, whose Tag holds a
        /// URITransferAction pairing the destination with the transfer type.
        /// </summary>
        protected abstract void TransferMenuItem_Click(object sender, EventArgs e);
        protected abstract void Trim_Click(object sender, EventArgs e);
        protected abstract void UnTrim_Click(object sender, EventArgs e);
        protected abstract void CreateSubclip_Click(object sender, EventArgs e);
        protected abstract void Synchronize_Click(object sender, EventArgs e);
        public abstract void Details_Click(object sender, EventArgs e);

        #endregion

        #region Time range

        /// <summary>
        /// True when the menu shows time range actions and both marks are set.
        /// </summary>
        public bool TimeRangeEnabled
        {
            get { return m_bShowTimeRange && m_tpIn != null && m_tpOut != null; }
        }

        /// <summary>
        /// Sets the marks used by trim, subclip and partial copy; null marks disable them.
        /// </summary>
        public void EnableTimeRange(TemporalPoint tpIn, TemporalPoint tpOut)
        {
            // Neither mark is checked or ordered here; a null for either disables the mark-based
            // items on the next build and makes TrimHelper and CreateSubclipHelper refuse at click
            // time.
            m_tpIn = tpIn;
            m_tpOut = tpOut;
        }

        #endregion

        #region Menu groups

        /// <summary>
        /// The keyboard-shortcut items of the current selection that belong to the given groups.
        /// </summary>
        public ToolStripItem[] GetToolStripItems(MenuGroups groups)
        {
            // Filters the keyboard-shortcut list, not ToolStripItems.
            return GetToolStripItems(ToolStripItemsForKeyboardShortcuts, groups);
        }

        /// <summary>
        /// Keeps the items whose Tag is a MenuGroups value within groups. Separators are kept only
        /// between kept items, never first, last or twice in a row.
        /// </summary>
        public static ToolStripItem[] GetToolStripItems(ToolStripItem[] items, MenuGroups groups)
        {
            List<ToolStripItem> result = new List<ToolStripItem>();
            bool bSeparatorPending = false;
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripSeparator)
                {
                    // A separator only becomes pending after something has been kept, so leading
                    // separators vanish, runs of separators collapse into one flag and a trailing
                    // one never gets flushed. Example with groups Edit over [Details(View), sep,
                    // Copy(Edit), Rename(Edit), sep, Trim(Operations)]: Details is dropped, the
                    // first sep leaves the flag false, Copy and Rename are kept, the second sep
                    // sets it, Trim is dropped, giving [Copy, Rename].
                    bSeparatorPending = result.Count > 0;
                }
                else if (item.Tag is MenuGroups && ((MenuGroups)item.Tag & groups) != MenuGroups.None)
                {
                    // Items whose Tag holds no MenuGroups value never reach this branch, whatever
                    // groups asks for.
                    if (bSeparatorPending)
                    {
                        // A new separator is created instead of reusing the one taken from items.
                        result.Add(new ToolStripSeparator());
                        bSeparatorPending = false;
                    }
                    result.Add(item);
                }
            }
            return result.ToArray();
        }

        #endregion

        #region Menu building

        /// <summary>
        /// Builds the items from the state flags. Copy (to the clipboard) and details are always
        /// offered; rename, delete and proxy creation also need the Editor role, which the
        /// AssetAction methods behind them check again.
        /// </summary>
        protected List<ToolStripItem> UpdateMenuHelper(bool bKeyboardShortcuts,
            bool bRelatedArchive,
            bool bRelatedProxy,
            bool bRelatedOnline,
            bool bOnlyRelatedArchive,
            bool bOnlyRelatedProxy,
            bool bOnlyRelatedOnline,
            bool bCopySupported,
            bool bTransferSupported,
            bool bDeleteSupported,
            bool bCreateCacheCopySupported,
            bool bRenameSupported,
            bool bMultipleURIs,
            bool bItemCanBeConsolidated,
            bool bItemCanBeSubclipped,
            bool bItemCanSetMarks,
            bool bItemCanResetMarks,
            bool bSupportsCreateSubclip,
            bool bSupportsCreateCacheCopy,
            bool bSupportsTransfer,
            bool bSupportsSynchronize,
            bool bAllURIsLocal,
            bool bCanCreateProxy,
            bool bCanTrim,
            bool bCanUntrim,
            bool bRemoteModification,
            string kind)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            string reason;
            // The role is checked once per build and applied to the rename, delete and proxy
            // items; the reason text is not used here.
            bool bEditor = LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.Editor, out reason);
            // kind is compared exactly with "Physical"; any other value, null included, gives the
            // logical delete text and no paste or new folder items.
            bool bPhysical = (kind == "Physical");
            // Read once and shared by the container check, the paste check and AddCollectionItems.
            object[] assets = GetAssets();

            if (m_bDetailsSupported)
            {
                // Details is added whenever supported and is enabled only when the selection does
                // not span several URIs.
                items.Add(CreateItem(Resources.AssetActionMenu_Details, MAMUISharedResourceManager.SharedToolbarItem.Details,
                    MenuGroups.View, KeyboardShortcutManager.Command.Properties, bKeyboardShortcuts, !bMultipleURIs, Details_Click));
            }
            if (m_bSynchronizeSupported && bSupportsSynchronize)
            {
                items.Add(CreateItem(Resources.AssetActionMenu_Synchronize, MAMUISharedResourceManager.SharedToolbarItem.SynchronizeList,
                    MenuGroups.Nav, KeyboardShortcutManager.Command.Synchronize, bKeyboardShortcuts, !bMultipleURIs, Synchronize_Click));
            }
            // AddSeparator adds nothing to an empty list or after another separator, so removed
            // groups leave no doubled separators.
            AddSeparator(items);

            // Copy to the clipboard is always enabled; bCopySupported only affects paste and the
            // transfer items.
            items.Add(CreateItem(Resources.AssetActionMenu_Copy, MAMUISharedResourceManager.SharedToolbarItem.Copy,
                MenuGroups.Edit, KeyboardShortcutManager.Command.Copy, bKeyboardShortcuts, true, Copy_Click));

            // True only for a single physical asset whose URI category is container or device;
            // because && short-circuits, CanPaste below reads assets[0] only when this holds.
            bool bSingleContainer = bPhysical && !bMultipleURIs && assets != null && assets.Length == 1 && IsContainer(assets[0] as AssetInfo);
            if (bPhysical)
            {
                items.Add(CreateItem(Resources.ExploreAction_Paste, MAMUISharedResourceManager.SharedToolbarItem.Paste,
                    MenuGroups.Edit, KeyboardShortcutManager.Command.Paste, bKeyboardShortcuts,
                    bSingleContainer && bCopySupported && AssetAction.CanPaste(assets[0] as AssetInfo), Paste_Click));
            }
            if (m_bRenameNewDeleteSupported)
            {
                // Rename needs the Editor role, support, a single URI set, only local URIs and no
                // remote modification.
                items.Add(CreateItem(Resources.AssetActionMenu_Rename, MAMUISharedResourceManager.SharedToolbarItem.RenameFolder,
                    MenuGroups.Edit, KeyboardShortcutManager.Command.Rename, bKeyboardShortcuts,
                    bEditor && bRenameSupported && !bMultipleURIs && bAllURIsLocal && !bRemoteModification, Rename_Click));
                // Unlike rename, delete may act on several URIs at once.
                items.Add(CreateItem(bPhysical ? Resources.AssetActionMenu_DeletePhysical : Resources.AssetActionMenu_DeleteLogical,
                    MAMUISharedResourceManager.SharedToolbarItem.Delete, MenuGroups.Edit, KeyboardShortcutManager.Command.Delete,
                    bKeyboardShortcuts, bEditor && bDeleteSupported && bAllURIsLocal && !bRemoteModification, Delete_Click));
                if (bPhysical)
                {
                    // New folder is enabled from the single-container and local tests alone,
                    // without the Editor role test used by rename and delete.
                    items.Add(CreateItem(Resources.AssetActionMenu_NewFolder, MAMUISharedResourceManager.SharedToolbarItem.CreateFolder,
                        MenuGroups.File, KeyboardShortcutManager.Command.New, bKeyboardShortcuts,
                        bSingleContainer && bAllURIsLocal, NewFolder_Click));
                }
            }
            AddSeparator(items);

            if (bSupportsCreateCacheCopy)
            {
                // Create proxy needs online related material and no proxy yet, while recreate
                // needs an existing proxy, so for one selection at most one of the two is enabled.
                items.Add(CreateItem(Resources.AssetActionMenu_CreateProxy, MAMUISharedResourceManager.SharedToolbarItem.CreateProxy,
                    MenuGroups.Operations, KeyboardShortcutManager.Command.CreateProxy, bKeyboardShortcuts,
                    bEditor && bCreateCacheCopySupported && bCanCreateProxy && bRelatedOnline && !bRelatedProxy, CreateProxy_Click));
                // Command.None means CreateItem assigns no keyboard shortcut.
                items.Add(CreateItem(Resources.AssetActionMenu_RecreateProxy, MAMUISharedResourceManager.SharedToolbarItem.RecreateProxy,
                    MenuGroups.Operations, KeyboardShortcutManager.Command.None, bKeyboardShortcuts,
                    bEditor && bCreateCacheCopySupported && bCanCreateProxy && bRelatedProxy, RecreateProxy_Click));
            }
            // Consolidate is added for every selection, not gated by any constructor flag.
            items.Add(CreateItem(Resources.AssetActionMenu_Consolidate, MAMUISharedResourceManager.SharedToolbarItem.Save,
                MenuGroups.Operations, KeyboardShortcutManager.Command.Consolidate, bKeyboardShortcuts,
                bItemCanBeConsolidated && bAllURIsLocal, Consolidate_Click));
            // Untrim inside this block needs no marks, only bCanUntrim and bItemCanResetMarks.
            if (m_bShowTimeRange)
            {
                if (bSupportsCreateSubclip)
                {
                    items.Add(CreateItem(Resources.AssetActionMenu_CreateSubclip, MAMUISharedResourceManager.SharedToolbarItem.CreateSubclip,
                        MenuGroups.Operations, KeyboardShortcutManager.Command.Subclip, bKeyboardShortcuts,
                        bItemCanBeSubclipped && TimeRangeEnabled, CreateSubclip_Click));
                }
                items.Add(CreateItem(Resources.AssetActionMenu_Trim, MAMUISharedResourceManager.SharedToolbarItem.MarkIn,
                    MenuGroups.Operations, KeyboardShortcutManager.Command.Trim, bKeyboardShortcuts,
                    bCanTrim && bItemCanSetMarks && TimeRangeEnabled, Trim_Click));
                items.Add(CreateItem(Resources.AssetActionMenu_UnTrim, MAMUISharedResourceManager.SharedToolbarItem.ResetMarks,
                    MenuGroups.Operations, KeyboardShortcutManager.Command.None, bKeyboardShortcuts,
                    bCanUntrim && bItemCanResetMarks, UnTrim_Click));
            }
            AddSeparator(items);

            if (bSupportsTransfer)
            {
                // Shared by the three transfer items: some online related material must exist and
                // the selection must not be proxy-only.
                bool bTransferEnabled = bTransferSupported && bRelatedOnline && !bOnlyRelatedProxy;
                items.Add(CreateTransferItem(Resources.AssetActionMenu_CopyTo, MAMUISharedResourceManager.SharedToolbarItem.CopyTo,
                    TransferType.Copy, bTransferEnabled && bCopySupported));
                // Move additionally needs bDeleteSupported, copy needs bCopySupported.
                items.Add(CreateTransferItem(Resources.AssetActionMenu_MoveTo, MAMUISharedResourceManager.SharedToolbarItem.MoveTo,
                    TransferType.Move, bTransferEnabled && bDeleteSupported));
                if (m_bShowTimeRange)
                {
                    // Partial copy also needs both marks and a single URI set.
                    items.Add(CreateTransferItem(Resources.AssetActionMenu_PartialCopyTo, MAMUISharedResourceManager.SharedToolbarItem.PartialCopyTo,
                        TransferType.PartialCopy, bTransferEnabled && bCopySupported && TimeRangeEnabled && !bMultipleURIs));
                }
                AddSeparator(items);
            }

            // Collection items are always appended last.
            AddCollectionItems(items, bKeyboardShortcuts, assets);

            // No trailing separator.
            while (items.Count > 0 && items[items.Count - 1] is ToolStripSeparator)
            {
                // Only one trailing separator can exist, since AddSeparator never doubles them; it
                // is left when AddCollectionItems adds nothing after the transfer group.
                items.RemoveAt(items.Count - 1);
            }
            return items;
        }

        /// <summary>
        /// Add to an existing or a new collection, and remove from the collection the assets are
        /// listed from.
        /// </summary>
        private void AddCollectionItems(List<ToolStripItem> items, bool bKeyboardShortcuts, object[] assets)
        {
            GroupsManager groups = GroupsManager.GetInstance();
            // Without assets, or when GroupsManager says they cannot be grouped, no collection
            // items are added.
            if (assets == null || assets.Length == 0 || !groups.AreGroupableAssets(assets))
            {
                return;
            }

            // The parent is always enabled and has no click handler of its own; its dropdown holds
            // the choices.
            ToolStripMenuItem addTo = CreateItem(Resources.AssetActionMenu_AddToCollection, MAMUISharedResourceManager.SharedToolbarItem.OpenFolder,
                MenuGroups.Actions, KeyboardShortcutManager.Command.None, false, true, null);
            string[] otherGroups;
            try
            {
                // If this throws, the method returns before adding the parent, so the menu gets no
                // collection items, not even remove from collection.
                otherGroups = groups.GetInverseGroupMembership(assets);
            }
            catch (Exception)
            {
                // Assets of mixed or unknown kinds belong in no collection.
                return;
            }
            foreach (string groupName in otherGroups)
            {
                ToolStripMenuItem groupItem = new ToolStripMenuItem(groupName);
                // The group name in Tag is read back by AddToCollection_Click.
                groupItem.Tag = groupName;
                groupItem.Click += new EventHandler(AddToCollection_Click);
                addTo.DropDownItems.Add(groupItem);
            }
            // The separator only appears between existing group names and the new collection item.
            if (addTo.DropDownItems.Count > 0)
            {
                addTo.DropDownItems.Add(new ToolStripSeparator());
            }
            ToolStripMenuItem newGroup = CreateItem(Resources.AssetActionMenu_NewCollection, MAMUISharedResourceManager.SharedToolbarItem.CreateFolder,
                MenuGroups.Actions, KeyboardShortcutManager.Command.AddToNewGroup, bKeyboardShortcuts, true, NewCollection_Click);
            addTo.DropDownItems.Add(newGroup);
            items.Add(addTo);

            // Remove is offered only when the assets are listed from a collection, since
            // m_groupName is empty otherwise.
            if (m_groupName.Length > 0)
            {
                items.Add(CreateItem(Resources.AssetActionMenu_RemoveFromCollection, MAMUISharedResourceManager.SharedToolbarItem.Unlink,
                    MenuGroups.Actions, KeyboardShortcutManager.Command.RemoveFromGroup, bKeyboardShortcuts, true, RemoveFromCollection_Click));
            }
        }

        private ToolStripMenuItem CreateItem(string text, MAMUISharedResourceManager.SharedToolbarItem image, MenuGroups group,
            KeyboardShortcutManager.Command command, bool bKeyboardShortcuts, bool bEnabled, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            // Combines command and text, so two items sharing Command.None still get different
            // names; for text T and Command.Copy the name is "AssetActionMenu_Copy_T".
            item.Name = "AssetActionMenu_" + command.ToString() + "_" + text;
            // The MenuGroups value read by GetToolStripItems when filtering by group.
            item.Tag = group;
            item.Enabled = bEnabled;
            try
            {
                item.Image = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(image);
            }
            catch (Exception)
            {
                // A menu without its picture still works.
            }
            // Shortcuts are assigned only when the caller asks and the command is not None.
            if (bKeyboardShortcuts && command != KeyboardShortcutManager.Command.None)
            {
                KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(command, item);
            }
            // Null for parents whose dropdown items carry the actions.
            if (click != null)
            {
                item.Click += click;
            }
            return item;
        }

        /// <summary>
        /// A transfer submenu: one item per favourite location (its Tag pairs the destination with
        /// the action, for TransferMenuItem_Click), then Browse to pick any location.
        /// </summary>
        private ToolStripMenuItem CreateTransferItem(string text, MAMUISharedResourceManager.SharedToolbarItem image, TransferType action, bool bEnabled)
        {
            // A disabled item returns without a dropdown, so the favourite locations are not read.
            ToolStripMenuItem item = CreateItem(text, image, MenuGroups.Actions, KeyboardShortcutManager.Command.None, false, bEnabled, null);
            if (!bEnabled)
            {
                return item;
            }

            FavoriteLocations favorites = FavoriteLocations.GetInstance();
            // Global favourites come first, then user-specific ones; nothing removes duplicates,
            // so a location in both lists is shown twice.
            List<URI> destinations = new List<URI>(favorites.GlobalFavoriteLocations);
            destinations.AddRange(favorites.UserSpecificFavoriteLocations);
            foreach (URI destination in destinations)
            {
                ToolStripMenuItem target = new ToolStripMenuItem(FavoriteLocations.FormatURIForDisplay(destination, true));
                target.Tag = new URITransferAction(destination, action);
                target.Click += new EventHandler(TransferMenuItem_Click);
                item.DropDownItems.Add(target);
            }
            if (item.DropDownItems.Count > 0)
            {
                item.DropDownItems.Add(new ToolStripSeparator());
            }
            ToolStripMenuItem browse = new ToolStripMenuItem(Resources.AssetActionMenu_Browse);
            // Holds the TransferType itself, which Browse_Click casts back.
            browse.Tag = action;
            browse.Click += new EventHandler(Browse_Click);
            item.DropDownItems.Add(browse);
            return item;
        }

        private static void AddSeparator(List<ToolStripItem> items)
        {
            // Skips an empty list and a list already ending in a separator.
            if (items.Count > 0 && !(items[items.Count - 1] is ToolStripSeparator))
            {
                items.Add(new ToolStripSeparator());
            }
        }

        private static bool IsContainer(AssetInfo asset)
        {
            // Null asset or URI gives false; the category must equal "container" or "device"
            // exactly.
            return asset != null && asset.URI != null &&
                (asset.URI.RegisteredType.Category == "container" || asset.URI.RegisteredType.Category == "device");
        }

        #endregion

        #region Shared click handlers and helpers

        private void Browse_Click(object sender, EventArgs e)
        {
            // The cast relies on the Tag set in CreateTransferItem.
            TransferType action = (TransferType)((ToolStripItem)sender).Tag;
            // Passes the current marks, which may be null unless the partial copy item was
            // enabled.
            TransferHelper.BrowseTransfer(GetPrimaryPhysicalAssetURIs(), action, m_tpIn, m_tpOut);
        }

        private void AddToCollection_Click(object sender, EventArgs e)
        {
            // GetAssets runs at click time, so the selection at that moment is added.
            GroupsManager.GetInstance().AddToExistingGroup((string)((ToolStripItem)sender).Tag, GetAssets());
        }

        private void NewCollection_Click(object sender, EventArgs e)
        {
            GroupsManager.GetInstance().AddToNewGroup(GetAssets());
        }

        private void RemoveFromCollection_Click(object sender, EventArgs e)
        {
            // m_groupName is non-empty here because the remove item is only built in that case.
            GroupsManager.GetInstance().RemoveFromGroup(m_groupName, GetAssets());
        }

        /// <summary>
        /// The primary physical asset of each selected asset, in selection order; an entry is null
        /// where an asset has none.
        /// </summary>
        protected URI[] GetPrimaryPhysicalAssetURIs()
        {
            List<URI> uris = new List<URI>();
            foreach (URI[] assetUris in GetURIs())
            {
                // A single URI is taken as it is; otherwise MediaFrameLogicalAsset chooses.
                // Example: [[a], [b, c]] gives [a, primary of b and c].
                uris.Add(assetUris.Length == 1 ? assetUris[0] : MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(assetUris));
            }
            return uris.ToArray();
        }

        /// <summary>
        /// Sets the marks of the asset (AssetInfo or LogicalAsset) to the current time range.
        /// </summary>
        protected void TrimHelper(object asset)
        {
            // Checked again at click time because the marks can change after the menu was built.
            if (!TimeRangeEnabled)
            {
                MessageBox.Show(Globals.GetTopLevelWindow(), Resources.AssetActionError_UnableToCreateSubclipNoMarks,
                    Resources.AssetActionError_UnableToTrimTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            AssetAction.Trim(asset, m_tpIn, m_tpOut);
        }

        protected void UnTrimHelper(object asset)
        {
            // No mark check: untrim does not use the time range.
            AssetAction.UnTrim(asset);
        }

        /// <summary>
        /// Creates a subclip of the current time range beside the source and tells the user where
        /// it went or why it could not be made.
        /// </summary>
        protected void CreateSubclipHelper(URI uri)
        {
            if (!TimeRangeEnabled)
            {
                MessageBox.Show(Globals.GetTopLevelWindow(), Resources.AssetActionError_UnableToCreateSubclipNoMarks,
                    Resources.AssetActionError_UnableToCreateSubclipTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string strMessage;
            // Built from the sample counts of the marks; in at 1000 and out at 5000 gives
            // "1000-5000".
            string suffix = m_tpIn.Samples.ToString() + "-" + m_tpOut.Samples.ToString();
            // On success strMessage is formatted into the created-status text; on failure it is
            // shown as is, with a warning icon.
            if (AssetAction.CreateSubclip(uri, m_tpIn, m_tpOut, suffix, out strMessage))
            {
                MessageBox.Show(Globals.GetTopLevelWindow(), String.Format(Resources.AssetActionMenu_StatusSubclipCreated, strMessage),
                    Resources.AssetActionMenu_StatusSubclipCreatedTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(Globals.GetTopLevelWindow(), strMessage,
                    Resources.AssetActionError_UnableToCreateSubclipTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected void FireSynchronizeEvent(AssetInfo asset)
        {
            // Copied to a local first so a listener unsubscribing between the null check and the
            // call cannot leave a null to invoke; the event is static, so subscribers stay
            // referenced until they unsubscribe.
            SynchronizeHandler handler = OnSynchronize;
            if (handler != null)
            {
                handler(asset);
            }
        }

        public static void FireLogicalAssetDetailsEvent(LogicalAsset logicalAsset)
        {
            LogicalAssetDetailsHandler handler = OnLogicalAssetDetails;
            if (handler != null)
            {
                handler(logicalAsset);
            }
        }

        public static void FirePhysicalAssetDetailsEvent(AssetInfo assetInfo)
        {
            PhysicalAssetDetailsHandler handler = OnPhysicalAssetDetails;
            if (handler != null)
            {
                handler(assetInfo);
            }
        }

        #endregion
    }
}
