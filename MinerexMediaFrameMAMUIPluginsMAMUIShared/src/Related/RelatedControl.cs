/*
 * Shows the material related to an asset in a list and passes that list's menus to the hosting
 * container. InitializeControl clears the list, sets it up for temporal URIs and fills it with
 * what AssetManagerService reports as related to the given URI. The context menu is rebuilt from
 * the list whenever it opens or the selection changes. Selection and focus changes ask the
 * container to refresh its menus through NotifyMenuUpdate. Double-clicking an entry whose format
 * is not MediaFrame raises the physical-asset details event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.Asset;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Related
{
	/// <summary>
	/// Summary description for RelatedControl.
	/// </summary>
	public class RelatedControl : MAMUIManagedMenuControl
	{
		private System.Windows.Forms.Label label1;
		private AssetList relatedList;
		private System.ComponentModel.IContainer components;
		private ContextMenuStrip contextMenuStripPhysicalAssets;

		#region Dispose

		/// <summary>
		/// Disposing the components container also disposes the context menu strip, which was
		/// created with that container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.contextMenuStripPhysicalAssets = new ContextMenuStrip(components);
			this.relatedList = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetList();

			this.SuspendLayout();

			//
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(552, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Related Material:";

			//
			// contextMenuStripPhysicalAssets
			//
			this.contextMenuStripPhysicalAssets.Name = "contextMenuStripPhysicalAssets";
			this.contextMenuStripPhysicalAssets.Size = new System.Drawing.Size(61, 4);
			this.contextMenuStripPhysicalAssets.Opening += new CancelEventHandler(contextMenuStripPhysicalAssets_Opening);
			
			//
			// relatedList
			// 
			this.relatedList.AllowColumnChooserSubMenu = true;
			this.relatedList.AllowColumnReorder = true;
			this.relatedList.AllowDrop = true;
			this.relatedList.AlternateRowBackgroundColor = System.Drawing.Color.FromArgb(245, ((System.Byte)(255)), ((System.Byte)(235)));
			this.relatedList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.relatedList.ColumnChooser = null;
			this.relatedList.ContextMenuStrip = contextMenuStripPhysicalAssets;
			this.relatedList.FullRowSelect = true;
			this.relatedList.HilightMode = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.MediaFrameListView.HilightingMode.Off;
			this.relatedList.IsUpdating = false;
			this.relatedList.ListType = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetListType.None;
			this.relatedList.Location = new System.Drawing.Point(0, 19);
			this.relatedList.MaximumMultiLineTextAutoResizeWidth = 300;
			this.relatedList.Name = "relatedList";			
			this.relatedList.NoFocusHighlightColor = System.Drawing.Color.FromArgb(220, ((System.Byte)(235)), ((System.Byte)(210)));
			this.relatedList.OverlayImageList = null;
			this.relatedList.OwnerDraw = true;
			this.relatedList.SeparatorLineColor = System.Drawing.SystemColors.ControlDark;
			this.relatedList.Size = new System.Drawing.Size(559, 279);
			this.relatedList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.relatedList.StandardRowBackgroundColor = System.Drawing.Color.White;
			this.relatedList.SupportsLogicalAssetDetails = true;
			this.relatedList.TabIndex = 0;
			this.relatedList.ThumbnailMode = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetList.ViewMode.Details;
			this.relatedList.UseAlternatingRowColors = true;
			this.relatedList.UseCompatibleStateImageBehavior = false;
			this.relatedList.UseRowSeparators = true;
			this.relatedList.View = System.Windows.Forms.View.Details;

			this.relatedList.DoubleClick += new EventHandler(relatedList_DoubleClick);
			this.relatedList.SelectedIndexChanged += new EventHandler(relatedList_SelectedIndexChanged);
			this.relatedList.Enter += new EventHandler(relatedList_Enter);

			// 
			// RelatedControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.relatedList);
			this.Name = "RelatedControl";
			this.Size = new System.Drawing.Size(559, 298);

			this.ResumeLayout(false);
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public RelatedControl()
		{
            //Sets the resource's culture to be the same as the culture of the application
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture; 

			InitializeComponent();

			Globals.SwitchOffCompatibleTextRendering(this);

			// These values replace the row colours set in InitializeComponent; for example, the
			// alternate rows become 255,250,235 instead of 245,255,235.
			relatedList.StandardRowBackgroundColor = Color.White;
			relatedList.AlternateRowBackgroundColor = Color.FromArgb(255, 250, 235);
			relatedList.NoFocusHighlightColor = Color.FromArgb(240, 235, 205);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Initializes grid with server asset data for the item with the given URI
		/// </summary>
		/// <param name="uri"></param>
		public void InitializeControl(URI uri)
		{
			// Clearing first makes a repeated call replace the earlier entries rather than add to
			// them.
			relatedList.Clear();
            relatedList.AllowAssetActionsMenuItems = true;
			relatedList.ListType = AssetListType.TemporalURI;
			relatedList.InitializeServerResources();
			relatedList.AddColumns(DefaultColumns.DefaultTemporalURIAssetColumns);
			TemporalURI[] uris = AssetManagerService.GetInstance().GetRelatedMaterial(uri);
			relatedList.AddItems(uris, null, true);
        }
		#endregion

        #region Event Handlers
        private void contextMenuStripPhysicalAssets_Opening(object sender, CancelEventArgs e)
        {
            contextMenuStripPhysicalAssets.Items.Clear();
            // Items are rebuilt on every opening. When the list returns false from adding its
            // items, the opening is cancelled and no menu appears.
            e.Cancel = !relatedList.AddContextMenuItems(contextMenuStripPhysicalAssets, false);
        }

        private void relatedList_SelectedIndexChanged(object sender, EventArgs e)
        {
            contextMenuStripPhysicalAssets.Items.Clear();
            relatedList.AddContextMenuItems(contextMenuStripPhysicalAssets, true);
            // With the menu rebuilt for the new selection, the container is asked to reread the
            // menu items it gets through GetMenuItems.
            NotifyMenuUpdate();
        }

        private void relatedList_Enter(object sender, EventArgs e)
        {
            NotifyMenuUpdate();
        }

        private void relatedList_DoubleClick(object sender, EventArgs e)
        {
            // notifies parent container if physical asset clicked to display physical asset
            if (relatedList.SelectedItems.Count > 0)
            {
                try
                {
                    // Only the first selected item is used, and its Tag is read as a TemporalURI.
                    // Any exception from the lookup or the format check is caught and ignored, so
                    // a failed double-click does nothing.
                    AssetInfo assetInfo = AssetManagerService.GetInstance().GetAssetInfo(relatedList.SelectedItems[0].Tag as TemporalURI);

                    if (assetInfo.URI.RegisteredType.Format != "MediaFrame")
                    {
                        // handle physical asset
                        AssetActionMenu.FirePhysicalAssetDetailsEvent(assetInfo);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        #region IMAMUIControl Members
        /// <summary>
        /// Gets the set of available menu groups for this MAMUIControl
        /// </summary>
        /// <returns></returns>
        public override MenuGroups GetAvailableMenuGroups()
        {
            // Both menu members forward to the list, so the container sees the list's menu groups
            // and items.
            return relatedList.GetAvailableMenuGroups();
        }

        /// <summary>
        /// Gets the menu items which should currently appear on the parent container
        /// </summary>
        /// <param name="menuGroups"></param>
        /// <returns></returns>
        public override ToolStripItem[] GetMenuItems(MenuGroups menuGroups)
        {
            return relatedList.GetApplicationMenuItems(menuGroups);
        }
        #endregion
    }
}
