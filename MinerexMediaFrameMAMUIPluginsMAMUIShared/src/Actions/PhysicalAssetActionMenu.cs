/*
 * Builds context-menu items and runs actions for a selection of physical assets, where each
 * AssetInfo carries exactly one URI. PhysicalAssetActionMenu classifies each URI the same way as
 * the logical menu. It also reads the registered type category: "container" or "device" enables
 * trim and untrim, "device" removes transfer and synchronize, and "foreignMetadata" sets a
 * remote-modification flag. ClipPlayerPhysicalAssetActionMenu supplies its own builder, reached
 * through its overridden item properties, and turns off rename, cache copy, transfer and
 * synchronize. MenuHelper.CheckShortcuts walks a finished item tree and clears any shortcut key
 * already taken by an earlier item.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.NewsBrowse.LicenseManager.Proxy;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
	public class PhysicalAssetActionMenu : AssetActionMenu
	{
		/// <summary>
		/// Current selection; null until SetAssets is called, and read by every handler without a
		/// null check, except Synchronize_Click.
		/// </summary>
		protected AssetInfo[] m_assets;

        /// <summary>
        /// When this event has a subscriber, Copy_Click raises it in place of its own clipboard
        /// write.
        /// </summary>
        public event PhysicalAssetCopyToClipboardHandler OnPhysicalAssetCopyToClipboard;

        private ResolverService m_resolver = ResolverService.GetInstance();

		public PhysicalAssetActionMenu(bool bShowTimeRangeControls, bool bSynchronizeSupported, bool bDetailsSupported) : 
            base(bShowTimeRangeControls, bSynchronizeSupported, bDetailsSupported, true, string.Empty)
		{
			m_assets = null;
		}

		public PhysicalAssetActionMenu(bool bShowTimeRangeControls, bool bSynchronizeSupported, bool bDetailsSupported, string groupName) : 
            base(bShowTimeRangeControls, bSynchronizeSupported, bDetailsSupported, true, groupName)
		{
			m_assets = null;
		}

		/// <summary>
		/// This is the only constructor that lets the caller choose the fourth base argument; the
		/// other two always pass true.
		/// </summary>
		public PhysicalAssetActionMenu(bool bShowTimeRangeControls, bool bSynchronizeSupported, bool bDetailsSupported, bool bRenameNewDelteSupported, string groupName) : 
            base(bShowTimeRangeControls, bSynchronizeSupported, bDetailsSupported, bRenameNewDelteSupported, groupName)
		{
			m_assets = null;
		}

		/// <summary>
		/// Stores the caller's array reference as is; it is neither copied nor checked.
		/// </summary>
		public void SetAssets(AssetInfo[] assets)
		{
			m_assets = assets;
		}

		protected override object[] GetAssets()
		{
			return m_assets;
		}

		/// <summary>
		/// Wraps each asset's single URI in a one-element array, so three assets give three arrays
		/// of length 1.
		/// </summary>
		protected override URI[][] GetURIs()
		{
			List<URI[]> uris = new List<URI[]>();

			foreach (AssetInfo asset in m_assets)
			{
				uris.Add(new URI[] { asset.URI });
			}

			return uris.ToArray();
		}

		/// <summary>
		/// Follows the logical menu's flag scheme: "related" flags are set by any matching asset,
		/// and "only" flags are cleared by any non-matching one. It adds category checks, a cap on
		/// scanned assets and a different rule for online status.
		/// </summary>
		private ToolStripItem[] GetToolStripItems(bool bKeyboardShortcuts)
		{
			bool bRelatedProxy = false;
			bool bOnlyRelatedProxy = true;
			bool bOnlyRelatedArchive = true;
			bool bRelatedArchive = false;
			bool bRelatedOnline = false;
			bool bOnlyRelatedOnline = true;
			string reason;

			bool bCopySupported = LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.CopySupported, out reason);
			bool bTransferSupported = LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.TransferSupported, out reason);
			bool bDeleteSupported = LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.DeleteSupported, out reason);
			LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.TrimSupported, out reason);
			bool bCreateCacheCopySupported = LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.CacheSupported, out reason);

			bool bRenameSupported = true;	
			bool bMultipleURIs = false;
			bool bItemCanBeConsolidated = false;
			bool bItemCanBeSubclipped = false;
			bool bItemCanSetMarks = false;
			bool bItemCanResetMarks = false;
            bool bAllURIsLocal = true;
            bool bItemCanCreateProxy = false;
            bool bItemCanTrim = false;
            bool bItemCanUntrim = false;
            bool bDeviceItem = false;
            bool bRemoteModification = false;

			// Trim and untrim need exactly one asset, the copy license and a category of
			// "container" or "device". This check sits before the empty-selection return, but with
			// zero assets the length test is false, so nothing is read.
			if ((m_assets.Length == 1) &&
				(bCopySupported) )
			{
				if( m_assets[0].URI.RegisteredType.Category == "container" ||
					m_assets[0].URI.RegisteredType.Category == "device" )
				{
					bItemCanTrim = true;
					bItemCanUntrim = true;
				}
			}

            // Caps the scan at 50 assets. Since counter-- tests the value before decrementing, the
            // checks see 50, 49, ... 1 and the 51st sees 0 and breaks. With 60 assets, only the
            // first 50 affect the flags.
            int counter = 50;

			if (m_assets.Length == 0)
			{
				return new ToolStripItem[0];
			}

			foreach (AssetInfo asset in m_assets)
			{
                if (counter-- <= 0)
                {
                    break;
                }

				bool bIsProxy = m_classificationHelper.IsProxy(asset.URI);
				if (bIsProxy)
				{
					bRelatedProxy = bIsProxy;
				}
				else
				{
					bOnlyRelatedProxy = false;
				}

				bool bIsArchive = m_classificationHelper.IsArchive(asset.URI);
				if (bIsArchive)
				{
					bRelatedArchive = bIsArchive;
				}
				else
				{
					bOnlyRelatedArchive = false;
				}

                // A device anywhere in the scanned assets switches off both the transfer and the
                // synchronize arguments below.
                if (asset.URI.RegisteredType.Category == "device")
                {
                    bDeviceItem = true;
                }

                // Passed on as the remote-modification argument of UpdateMenuHelper.
                if (asset.URI.RegisteredType.Category == "foreignMetadata")
                {
                    bRemoteModification = true;
                }

                // This flag builds up as the loop runs, so the online test below depends on the
                // assets seen so far, not on the whole selection.
                if (!asset.URI.IsLocal)
                {
                    bAllURIsLocal = false;
                }

				// For keyboard shortcuts every asset counts as online. Otherwise, while every
				// asset so far is local, IsOnlineMaterial decides; once a non-local asset appears,
				// it and every later asset count as online. For example, [local non-online,
				// remote] first clears the "only online" flag, then sets the related flag.
				if (bKeyboardShortcuts)
				{
					bRelatedOnline = true;
				}
                else if (bAllURIsLocal && m_classificationHelper.IsOnlineMaterial(asset.URI))
				{
					bRelatedOnline = true;
				}
                else if(!bAllURIsLocal)
                {
                    bRelatedOnline = true;
                }
				else
				{
					bOnlyRelatedOnline = false;
				}
			}

			// Uses the full selection length, not the 50-asset cap applied in the loop.
			bMultipleURIs = m_assets.Length > 1;

			// Consolidate, subclip and mark checks need the copy license and a single asset;
			// subclip and marks also need TimeRangeEnabled.
			if (bCopySupported && (m_assets.Length == 1))
			{
				URI uri = m_assets[0].URI;
				if (uri != null)
				{
					bItemCanBeConsolidated = AssetManagerService.GetInstance().CanConsolidate(uri);
					bItemCanBeSubclipped = TimeRangeEnabled ? AssetManagerService.GetInstance().CanSubclip(uri) : false;
					bItemCanSetMarks = TimeRangeEnabled ? AssetManagerService.GetInstance().CanSetMarks(uri) : false;
					bItemCanResetMarks = TimeRangeEnabled ? AssetManagerService.GetInstance().CanResetMarks(uri) : false;
				}
			}

			return UpdateMenuHelper( bKeyboardShortcuts,
				bRelatedArchive,
				bRelatedProxy,
				bRelatedOnline,
				bOnlyRelatedArchive,
				bOnlyRelatedProxy,
				bOnlyRelatedOnline,
				bCopySupported,
				bTransferSupported,
				bDeleteSupported,
				bCreateCacheCopySupported,
				bRenameSupported,
				bMultipleURIs,
				bItemCanBeConsolidated,
				bItemCanBeSubclipped,
				bItemCanSetMarks,
				bItemCanResetMarks,
				true,						//supports Create subclip
				true,						//supports Create Cache Copy
				!bDeviceItem,				//supports Transfer
				!bDeviceItem, 				//supports Synchronize action
				bAllURIsLocal,
                bItemCanCreateProxy,
				bItemCanTrim,
				bItemCanUntrim,
                bRemoteModification,
				"Physical"
				).ToArray();
		}

		public override ToolStripItem[] ToolStripItems
		{		
			get
			{
				return GetToolStripItems(false);
			}
		}

		public override ToolStripItem[] ToolStripItemsForKeyboardShortcuts
		{
			get
			{
				return GetToolStripItems(true);
			}
		}

		protected override void CreateProxy_Click(object sender, EventArgs e)
		{
			// Create the proxy in the back end
			foreach (AssetInfo asset in m_assets)
			{
                AssetAction.CreateProxy(asset.URI);
			}
		}

		protected override void RecreateProxy_Click(object sender, EventArgs e)
		{
			// Recreate the proxy in the back end
			foreach (AssetInfo asset in m_assets)
			{
                AssetAction.RecreateProxy(asset.URI);
			}
		}

		protected override void Delete_Click(object sender, EventArgs e)
		{
            AssetAction.Delete(m_assets);
		}

		/// <summary>
		/// New folder works only on a single selection; any other count does nothing.
		/// </summary>
		protected override void NewFolder_Click(object sender, EventArgs e)
		{
			if (m_assets.Length == 1) 
			{
                AssetAction.NewFolder(m_assets[0]);
			}						
		}

		protected override void Rename_Click(object sender, EventArgs e)
		{
			AssetAction.Rename(m_assets[0]);
		}

		protected override void Consolidate_Click(object sender, EventArgs e)
		{
			URI uri = m_assets[0].URI;
			if (uri != null)
			{
				AssetAction.Consolidate(uri);
			}
		}

		/// <summary>
		/// With no subscriber, the clipboard gets the typed array and then the URIs, one per line,
		/// as plain text. Both are placed in one data object, so the typed array stays alongside
		/// the text.
		/// </summary>
		protected override void Copy_Click(object sender, EventArgs e)
		{
            if (OnPhysicalAssetCopyToClipboard != null)
            {
                OnPhysicalAssetCopyToClipboard();
            }
            else
            {
                DataObject dataObject = new DataObject();
                dataObject.SetData(typeof(AssetInfo[]).ToString(), m_assets);
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                foreach (AssetInfo assetInfo in m_assets)
                {
                    stringBuilder.AppendLine(assetInfo.URI.ToString());
                }
                dataObject.SetData(DataFormats.StringFormat, stringBuilder.ToString());
                // Passing true keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(dataObject, true);
            }

		}

		protected override void Paste_Click(object sender, EventArgs e)
		{
			// Paste runs only when exactly one asset is selected, which serves as the paste
			// target.
			if (m_assets.Length != 1) 
			{
				return;
			}

            AssetAction.Paste(m_assets[0]);
		}

		protected override void TransferMenuItem_Click(object sender, EventArgs e)
		{
			// Transfer the selected items.
			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
			URITransferAction tuple = (URITransferAction)menuItem.Tag;	// get the target and server info
			// Collects the URI of each selected asset in order, with no 50-asset cap.
			List<URI> physUris = new List<URI>();
			foreach (AssetInfo asset in m_assets)
			{
				physUris.Add(asset.URI);
			}
			URI[] _physUris = physUris.ToArray();
			TransferHelper.TransferAssets(tuple, _physUris, tuple.Action, m_tpIn, m_tpOut);
		}

		protected override void Trim_Click(object sender, EventArgs e)
		{
			TrimHelper(m_assets[0]);
		}

		protected override void UnTrim_Click(object sender, EventArgs e)
		{
			UnTrimHelper(m_assets[0]);
		}

		protected override void CreateSubclip_Click(object sender, EventArgs e)
		{
			URI uri = m_assets[0].URI;
			if (uri != null)
			{
				CreateSubclipHelper(uri);
			}
		}

		protected override void Synchronize_Click(object sender, EventArgs e)
		{
			// If we have assets, then broadcast synchronize message.
            if (m_assets != null && m_assets.Length > 0)
			{
				// Only the first asset is passed with the synchronize event.
				FireSynchronizeEvent(m_assets[0]);
			}
		}

        public override void Details_Click(object sender, EventArgs e)
        {
            // Details are raised for the first selected asset only.
            FirePhysicalAssetDetailsEvent(m_assets[0]);
        }
	}

	/// <summary>
	/// Menu variant for the clip player: time-range controls on, synchronize and details off, as
	/// passed to the base constructor.
	/// </summary>
	public class ClipPlayerPhysicalAssetActionMenu : PhysicalAssetActionMenu
    {
        /// <summary>
        /// Uses the three-argument base constructor, so the fourth base argument is true and the
        /// group name is empty.
        /// </summary>
        public ClipPlayerPhysicalAssetActionMenu()
            : base(true, false, false)
        {
        }

        /// <summary>
        /// Private, so it hides rather than overrides the base builder. Both proxy flags stay
        /// false, the trim license is not queried and there are no category checks or 50-asset cap.
        /// </summary>
        private ToolStripItem[] GetToolStripItems(bool bKeyboardShortcuts)
        {
            bool bRelatedProxy = false;
            bool bOnlyRelatedProxy = false;
            bool bOnlyRelatedArchive = true;
            bool bRelatedArchive = false;
            bool bRelatedOnline = false;
            bool bOnlyRelatedOnline = true;
            string reason;

            bool bCopySupported = LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.CopySupported, out reason);
            bool bTransferSupported = LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.TransferSupported, out reason);
            bool bDeleteSupported = LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.DeleteSupported, out reason);
            bool bCreateCacheCopySupported = LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.CacheSupported, out reason);

            bool bRenameSupported = false;
            bool bMultipleURIs = false;
            bool bItemCanBeConsolidated = false;
            bool bItemCanBeSubclipped = false;
            bool bItemCanSetMarks = false;
            bool bItemCanResetMarks = false;
            bool bAllURIsLocal = true;

            if (m_assets.Length == 0)
            {
                return new ToolStripItem[0];
            }

            // Locality and the consolidate, subclip and mark checks run only for a single asset.
            // With several assets, bAllURIsLocal stays true and those four flags stay false.
            if (m_assets.Length == 1)
            {
                URI uri = m_assets[0].URI;
                if (uri != null)
                {
                    if (!uri.IsLocal)
                    {
                        bAllURIsLocal = false;
                    }
                    bItemCanBeConsolidated = AssetManagerService.GetInstance().CanConsolidate(uri);
                    bItemCanBeSubclipped = TimeRangeEnabled ? AssetManagerService.GetInstance().CanSubclip(uri) : false;
                    bItemCanSetMarks = TimeRangeEnabled ? AssetManagerService.GetInstance().CanSetMarks(uri) : false;
                    bItemCanResetMarks = TimeRangeEnabled ? AssetManagerService.GetInstance().CanResetMarks(uri) : false;
                }
            }

            // Archive and online are tested per asset's single URI with no cumulative locality
            // rule, unlike the base builder.
            foreach (AssetInfo asset in m_assets)
            {
                // As in the logical menu, any asset that does not match turns the "only" flags
                // false, whatever its position in the selection.
                if (m_classificationHelper.IsArchive(asset.URI))
                {
                    bRelatedArchive = true;
                }
                else
                {
                    bOnlyRelatedArchive = false;
                }

                if (m_classificationHelper.IsOnlineMaterial(asset.URI))
                {
                    bRelatedOnline = true;
                }
                else
                {
                    bOnlyRelatedOnline = false;
                }

            }

            bMultipleURIs = m_assets.Length > 1;

            // Cache copy, transfer, synchronize, proxy creation, trim, untrim and remote
            // modification are all passed as false.
            return UpdateMenuHelper(bKeyboardShortcuts,
                bRelatedArchive,
                bRelatedProxy,
                bRelatedOnline,
                bOnlyRelatedArchive,
                bOnlyRelatedProxy,
                bOnlyRelatedOnline,
                bCopySupported,
                bTransferSupported,
                bDeleteSupported,
                bCreateCacheCopySupported,
                bRenameSupported,
                bMultipleURIs,
                bItemCanBeConsolidated,
                bItemCanBeSubclipped,
                bItemCanSetMarks,
                bItemCanResetMarks,
                true,						//supports Create subclip
                false,						//supports Create Cache Copy
                false,						//supports Transfer
                false, 						//supports Synchronize action
                bAllURIsLocal,
                false,						//supports Create proxy
                false,
                false,
                false,
				"Physical"
                ).ToArray();
        }

        /// <summary>
        /// Without these overrides the base properties would call the base class's private builder
        /// rather than this one.
        /// </summary>
        public override ToolStripItem[] ToolStripItems
        {
            get
            {
                return GetToolStripItems(false);
            }
        }

        public override ToolStripItem[] ToolStripItemsForKeyboardShortcuts
        {
            get
            {
                return GetToolStripItems(true);
            }
        }

    }

    /// <summary>
    /// Stateless helper for removing duplicate shortcut keys from a menu tree.
    /// </summary>
    public class MenuHelper
    {
        /// <summary>
        /// The first item to claim a key keeps it. All items at one level are checked before any of
        /// their submenus, then each submenu subtree is handled in turn. For example, a top-level
        /// item with Ctrl+C keeps it, and a submenu item also set to Ctrl+C loses its shortcut.
        /// </summary>
        public static void CheckShortcuts(ToolStripItemCollection items)
        {
            List<Keys> keyList = new List<Keys>();
            SanityCheckWorker(items, keyList);
        }

        private static void SanityCheckWorker(ToolStripItemCollection items, List<Keys> keyList)
        {
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem toolStripItem = item as ToolStripMenuItem;

                    // If the key was already taken, the item's shortcut is cleared and hidden, so
                    // it no longer reacts to that key.
                    foreach (Keys k in keyList)
                    {
                        if (toolStripItem.ShortcutKeys == k)
                        {
                            toolStripItem.ShortcutKeys = Keys.None;
                            toolStripItem.ShowShortcutKeys = false;
                            break;
                        }
                    }

                    // Only shortcuts that survive are recorded; an item cleared above adds nothing
                    // to the list.
                    if (toolStripItem.ShortcutKeys != Keys.None)
                    {
                        keyList.Add(toolStripItem.ShortcutKeys);
                    }
                }
            }

            // Depth first search
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem toolStripItem = item as ToolStripMenuItem;
                    // The same key list is passed down, so a key kept anywhere earlier in the walk
                    // is removed from every later submenu.
                    SanityCheckWorker(toolStripItem.DropDownItems, keyList);
                }
            }
        }
    }
}
