/*
 * Builds the context-menu items for a selection of logical assets and carries out the chosen
 * action on that selection. SetAssets stores the array, and each read of ToolStripItems or
 * ToolStripItemsForKeyboardShortcuts scans it again. The scan asks the license service and the
 * asset manager which actions apply and hands the resulting flags to the base class's
 * UpdateMenuHelper. The click handlers then act on the same stored array, either directly or
 * through the primary physical asset URIs. SetAssets needs a non-null array before items are built
 * or clicked, because GetURIs, GetToolStripItems and the handlers dereference it without a check.
 */
using System;
using System.Windows.Forms;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;
using System.Collections.Generic;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
	public class LogicalAssetActionMenu : AssetActionMenu
	{
		/// <summary>
		/// Current selection; null from the constructors until SetAssets is called, and read by
		/// every handler below.
		/// </summary>
		protected LogicalAsset[] m_logicalAssets;

        /// <summary>
        /// When this event has a subscriber, Copy_Click raises it and does not touch the clipboard
        /// at all.
        /// </summary>
        public event LogicalAssetCopyToClipboardHandler OnLogicalAssetCopyToClipboard;

		public LogicalAssetActionMenu(bool bShowTimeRangeControls, bool bSynchronizeSupported, bool bDetailsSupported) : 
            base(bShowTimeRangeControls, bSynchronizeSupported, bDetailsSupported, true, string.Empty)
		{
			m_logicalAssets = null;
		}
		public LogicalAssetActionMenu(bool bShowTimeRangeControls, bool bSynchronizeSupported, bool bDetailsSupported, string groupName) : 
            base(bShowTimeRangeControls, bSynchronizeSupported, bDetailsSupported, true, groupName)
		{
			m_logicalAssets = null;
		}

		/// <summary>
		/// Keeps the caller's array reference as is, with no null or empty check; the next menu
		/// build or click sees whatever that array holds then.
		/// </summary>
		public void SetAssets(LogicalAsset[] logicalAssets)
		{
			m_logicalAssets = logicalAssets;
		}

		/// <summary>
		/// Reads and writes the base field that the constructors fill from bDetailsSupported, so
		/// setting it changes the same flag.
		/// </summary>
		public bool SupportsLogicalAssetDetails
		{
			get
			{
				return m_bDetailsSupported;
			}
			set
			{
				m_bDetailsSupported = value;
			}
		}

		protected override object[] GetAssets()
		{
			return m_logicalAssets;
		}

		/// <summary>
		/// Returns one URI array per logical asset, in selection order; for example, two assets
		/// with 3 and 1 associated URIs give a jagged array of lengths 3 and 1.
		/// </summary>
		protected override URI[][] GetURIs()
		{
			List<URI[]> uris = new List<URI[]>();

			foreach (LogicalAsset logicalAsset in m_logicalAssets)
			{
				uris.Add(logicalAsset.AssociatedUris);
			}

			return uris.ToArray();
		}

		/// <summary>
		/// "Related" flags start false and turn true if any asset matches; "only" flags start true
		/// and any non-matching asset clears them. The license checks run before the
		/// empty-selection return, so an empty selection still queries the license service.
		/// </summary>
		private ToolStripItem[] GetToolStripItems(bool bKeyboardShortcuts)
		{
			bool bRelatedArchive = false;
			bool bRelatedProxy = false;
			bool bRelatedOnline = false;
			bool bOnlyRelatedArchive = true;
			bool bOnlyRelatedProxy = true;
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

			if (m_logicalAssets.Length == 0)
			{
				return new ToolStripItem[0];
			}

			foreach (LogicalAsset logicalAsset in m_logicalAssets)
			{
                // Proxy status is judged on the asset's whole URI set through HasProxy, while
                // archive and online status below are judged URI by URI.
                bool bIsProxy = m_classificationHelper.HasProxy(logicalAsset.AssociatedUris);
				if (bIsProxy)
				{
					bRelatedProxy = bIsProxy;
				}
				if (bOnlyRelatedProxy && !bIsProxy)
				{
					bOnlyRelatedProxy = bIsProxy;
				}

                bool bIsArchive = false;
                bool bIsOnline = false;
                foreach (TemporalURI uri in logicalAsset.AssociatedUris)
                {
                    if (m_classificationHelper.IsArchive(uri))
                        bIsArchive = true;
                    if (m_classificationHelper.IsOnlineMaterial(uri))
                        bIsOnline = true;
                }
                if (bIsArchive)
                    bRelatedArchive = true;
                if (bIsOnline)
                    bRelatedOnline = true;

				// "Only archive" and "only online" are judged per logical asset, so any asset
				// without such a URI turns them false whatever its position in the selection.
				if (bOnlyRelatedArchive && !bIsArchive)
				{
					bOnlyRelatedArchive = false;
				}
				if (bOnlyRelatedOnline && !bIsOnline)
				{
					bOnlyRelatedOnline = false;
				}

                // Only the first associated URI decides locality; an asset with no URIs leaves
                // bAllURIsLocal unchanged.
                if (logicalAsset.AssociatedUris.GetLength(0) > 0)
                {
                    if (!logicalAsset.AssociatedUris[0].IsLocal)
                    {
                        bAllURIsLocal = false;
                    }
                }
            }

			// Counts logical assets rather than URIs, so one asset with several URIs still counts
			// as a single item.
			bMultipleURIs = m_logicalAssets.Length > 1;

			// Consolidate, subclip and mark actions need the copy license and exactly one asset;
			// subclip and marks also need TimeRangeEnabled. If the asset has no primary physical
			// URI, all four stay false.
			if (bCopySupported && (m_logicalAssets.Length == 1))
            {
                URI uri = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(m_logicalAssets[0].AssociatedUris);
				if (uri != null)
				{
					bItemCanBeConsolidated = AssetManagerService.GetInstance().CanConsolidate(uri);
					bItemCanBeSubclipped = TimeRangeEnabled ? AssetManagerService.GetInstance().CanSubclip(uri) : false;
					bItemCanSetMarks = TimeRangeEnabled ? AssetManagerService.GetInstance().CanSetMarks(uri) : false;
					bItemCanResetMarks = TimeRangeEnabled ? AssetManagerService.GetInstance().CanResetMarks(uri) : false;
				}
			}

			// The trailing literal arguments are fixed for every logical selection, and "Logical"
			// is passed as the final argument.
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
				true,						//supports Transfer
				true, 						//supports Synchronize action
				bAllURIsLocal,
				false,						//supports Create proxy
				false,
				false,
				false,
				"Logical"
				).ToArray();
		}

		/// <summary>
		/// Each read rebuilds the items from scratch, so the license and asset-manager queries run
		/// again every time.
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

		/// <summary>
		/// Acts on the primary physical asset URIs that the base class derives from the selection,
		/// not on the logical assets themselves.
		/// </summary>
		protected override void CreateProxy_Click(object sender, EventArgs e)
		{
            URI[] uris = this.GetPrimaryPhysicalAssetURIs();
			foreach( URI uri in uris )
			{
				AssetAction.CreateProxy( uri );
			}
		}

		protected override void RecreateProxy_Click(object sender, EventArgs e)
		{
            URI[] uris = this.GetPrimaryPhysicalAssetURIs();
			foreach( URI uri in uris )
			{
				AssetAction.RecreateProxy( uri );
			}
		}

		protected override void Delete_Click(object sender, EventArgs e)
		{
            AssetAction.Delete(m_logicalAssets);
		}

		protected override void NewFolder_Click(object sender, EventArgs e)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		protected override void Rename_Click(object sender, EventArgs e)
		{
            // Only the first selected asset is renamed, whatever the size of the selection.
            AssetAction.Rename(m_logicalAssets[0]);
		}

		protected override void Consolidate_Click(object sender, EventArgs e)
		{
            // Uses the first primary physical URI only; a null entry makes the click do nothing.
            URI uri = GetPrimaryPhysicalAssetURIs()[0];
			if (uri != null)
			{
                AssetAction.Consolidate(uri);
			}
		}

		protected override void Copy_Click(object sender, EventArgs e)
		{
            if (OnLogicalAssetCopyToClipboard != null)
            {
                OnLogicalAssetCopyToClipboard();
            }
            else
            {
                // Default copy: the array is stored under a format named after the array type's
                // full name.
                Clipboard.SetData(typeof(LogicalAsset[]).ToString(), m_logicalAssets);
            }
		}

		protected override void Paste_Click(object sender, EventArgs e)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		protected override void TransferMenuItem_Click(object sender, EventArgs e)
		{
			// Transfer the selected items.
			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
			// The sender's Tag must hold a URITransferAction, or this cast throws; it supplies
			// both the target and the action passed on below.
			URITransferAction tuple = (URITransferAction)menuItem.Tag;	// get the target and server info
            URI[] physUris = GetPrimaryPhysicalAssetURIs();
			TransferHelper.TransferAssets(tuple, physUris, tuple.Action, m_tpIn, m_tpOut);
		}
		
		protected override void Trim_Click(object sender, EventArgs e)
		{
			// Trim and untrim act on the first selected asset only.
			TrimHelper(m_logicalAssets[0]);
		}
		
		protected override void UnTrim_Click(object sender, EventArgs e)
		{
			UnTrimHelper(m_logicalAssets[0]);
		}

		protected override void CreateSubclip_Click(object sender, EventArgs e)
		{
            URI uri = GetPrimaryPhysicalAssetURIs()[0];
			if (uri != null)
			{
				CreateSubclipHelper(uri);
			}
		}

		protected override void Synchronize_Click(object sender, EventArgs e)
		{
            // Synchronize is not carried out for logical assets; the user only gets an information
            // box.
            MessageBox.Show(Resources.AssetActionError_UnableToSynchronizeLogicalAsset, Resources.AssetActionError_SynchronizeNotSupportedTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);		
		}

        public override void Details_Click(object sender, EventArgs e)
        {
            // Details are raised for the first selected asset only.
            FireLogicalAssetDetailsEvent(m_logicalAssets[0]);
        }
    }

}
