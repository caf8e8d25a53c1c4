/*
 * Shows the loaded asset as a row of tabs: one tab for each distinct component URI, then an
 * "Associations" tab and, for news assets, a "Related" tab. LoadLogicalAsset and LoadPhysicalAsset
 * first call Unload, then Load, which sorts the URIs into groups and adds tabs through AddTabPage,
 * keeping each URI in its tab's Tag. Changing the selected tab turns into the view's events:
 * SelectedURIChanged for URI tabs, and the association or related events for the named tabs.
 * Initialize subscribes to SubscriptionService asset and metadata events, which are passed through
 * Invoke onto the control's thread, and Cleanup removes those handlers. Both the context menu and
 * the managed-menu calls build their items from a tab's URI through PrepareMenu.
 */
#define DEBUG
#define TRACE
#define _LOG_DEBUG
#define _LOG_ERROR
#define _LOG_INFORMATION
#define _LOG_WARNING

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;
using MetadataTypes = Minerex.MediaFrame.Definition.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.ComponentSelector
{
	public partial class ComponentSelectorView : MAMUIAssetDetailsControl, IComponentSelectorControl, IMAMUIManagedMenuControl
	{
		public delegate void SelectedURIChangedHandler(URI newlySelectedURI);
		public delegate void PhysicalAssetAssociationHandler(AssetInfo assetInfo);
        public delegate void LogicalAssetChangedHandler(MetadataEventType eType, LogicalAsset logicalAsset);
        public delegate void LogicalAssetAssociationsHandler(LogicalAsset logicalAsset);
        public delegate void RelatedMaterialHandler(URI uri);

        /// <summary>
        /// Raised from tabControl1_SelectedIndexChanged only when the newly selected tab has a URI
        /// in its Tag. When it fires, the Associations and Related handling for that selection is
        /// skipped.
        /// </summary>
        public event SelectedURIChangedHandler SelectedURIChanged
        {
            add { m_SelectedURIChanged += value; }
            remove { m_SelectedURIChanged -= value; }
        }
        private SelectedURIChangedHandler m_SelectedURIChanged;

        /// <summary>
        /// Raised when the Associations tab is selected and the physical-association path does not
        /// apply, and also from btnAssociations_Click.
        /// </summary>
        public event LogicalAssetAssociationsHandler OnLogicalAssetAssociations
        {
            add { m_OnLogicalAssetAssociations += value; }
            remove { m_OnLogicalAssetAssociations -= value; }
        }
        private LogicalAssetAssociationsHandler m_OnLogicalAssetAssociations;

        /// <summary>
        /// On selection of the Associations tab this event is tried before the logical one, so it
        /// wins when a physical asset is loaded and a handler is attached.
        /// </summary>
        public event PhysicalAssetAssociationHandler OnPhysicalAssetAssociations
        {
            add { m_OnPhysicalAssetAssociations += value; }
            remove { m_OnPhysicalAssetAssociations -= value; }
        }
        private PhysicalAssetAssociationHandler m_OnPhysicalAssetAssociations;

        /// <summary>
        /// Carries the physical asset's URI, or the primary physical URI of the loaded logical
        /// asset, when the Related tab is selected.
        /// </summary>
        public event RelatedMaterialHandler OnRelated
        {
            add { m_OnRelated += value; }
            remove { m_OnRelated -= value; }
        }
        private RelatedMaterialHandler m_OnRelated;

        /// <summary>
        /// URI list passed to the last Load. PrepareMenu adds it for MediaFrame tabs, and Unload
        /// sets it to null.
        /// </summary>
        private URI[] m_uris;
		/// <summary>
		/// Both menus are created once in the constructor and reused. PrepareMenu replaces their
		/// assets on every call.
		/// </summary>
		private LogicalAssetActionMenu m_logicalAssetActionMenu;
		private PhysicalAssetActionMenu m_physicalAssetActionMenu;
        /// <summary>
        /// The Load methods set one of these two after Unload has cleared both. The selection
        /// handler and PrepareMenu choose their branch by which one is non-null.
        /// </summary>
        private LogicalAsset m_logicalAsset;
        private AssetInfo m_physicalAssetInfo;
        /// <summary>
        /// Built once so the subscription handlers can hand them to Invoke, which runs them on the
        /// control's thread.
        /// </summary>
        private AssetEventDelegate m_AssetDlgt;
        private LogicalAssetChangedHandler m_MetadataDlgt;

		public ComponentSelectorView()
		{
			// Later Properties.Resources lookups, such as the deleted-asset message, use the
			// application's current culture.
			Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
			InitializeComponent();
			m_logicalAssetActionMenu = new LogicalAssetActionMenu(true, false, false);
            m_physicalAssetActionMenu = new PhysicalAssetActionMenu(true, true, false);

			// Removes the designer's "dummy" placeholder page, so the control starts with no tabs.
			this.tabControl1.TabPages.Clear();
			this.tabControl1.StateImageList = MAMUISharedResourceManager.GetInstance().StateImageList.ImageList;
            m_AssetDlgt = new AssetEventDelegate(InvokableAssetEventHandler);
            m_MetadataDlgt = new LogicalAssetChangedHandler(InvokableMetadataEventHandler);

            this.AllowDrop = true;
		}

        /// <summary>
        /// Must be balanced by Cleanup. Cleanup can remove the handlers with new delegate instances
        /// because delegates to the same target and method compare equal.
        /// </summary>
        public override void Initialize()
        {
            SubscriptionService.GetInstance().AssetEvent += new AssetEventDelegate(ComponentSelectorView_AssetEvent);
            SubscriptionService.GetInstance().MetadataEvent += new MetadataEventDelegate(ComponentSelectorView_MetadataEvent);

             base.Initialize();
        }

        /// <summary>
        /// Runs on the control's thread. Only MetadataUpdated renames a tab, to the asset's Name,
        /// and only when a tab for that URI is open. It also makes the updated asset the current
        /// logical asset.
        /// </summary>
        private void InvokableMetadataEventHandler(MetadataEventType eType, LogicalAsset logicalAsset)
        {
            if (eType == MetadataEventType.MetadataUpdated)
            {
                TabPage tabPage  = this.GetTabPageForURI(logicalAsset.uri);
                if (tabPage != null)
                {
                    m_logicalAsset = logicalAsset;
                    tabPage.Text = m_logicalAsset.Name;
                    this.tabControl1.UpdateTabWidth(tabPage);
                }
            }
        }

        /// <summary>
        /// Handles MetadataAdded and MetadataUpdated from the subscription service. It looks up the
        /// logical asset for the event's URI and marshals the result to
        /// InvokableMetadataEventHandler. Any exception from the lookup or from Invoke is
        /// swallowed.
        /// </summary>
        private void ComponentSelectorView_MetadataEvent(MetadataEvent e)
        {
            if (e.Event == MetadataEventType.MetadataAdded || e.Event == MetadataEventType.MetadataUpdated)
            {
                try
                {
                    LogicalAsset logicalAsset = MetadataService.GetInstance().GetLogicalAsset(e.Uri);
                    if (logicalAsset != null)
                    {
                        this.Invoke(m_MetadataDlgt, e.Event, logicalAsset);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs on the control's thread. For a Deleted asset with an open tab: if that tab is
        /// selected, the user is told, the tab is removed, and either the first remaining tab is
        /// selected or the view is unloaded when no tabs are left. An unselected tab is removed
        /// silently.
        /// </summary>
        private void InvokableAssetEventHandler(AssetEvent e)
        {
            TabPage tabPage = this.GetTabPageForURI(e.Uri);
            if(tabPage != null)
            {
                if (e.Event == AssetEvent.AssetEventType.Deleted)
                {
                    if (this.tabControl1.SelectedTab == tabPage)
                    {
                        MessageBox.Show(this, e.Uri + " " + Properties.Resources.HasBeenDeleted, Properties.Resources.AssetDeleted, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.tabControl1.TabPages.Remove(tabPage);
                        if (this.tabControl1.TabPages.Count > 0)
                        {
                            this.tabControl1.SelectedIndex = 0;
                        }
                        else
                        {
                            // With no tabs left, Unload also drops the loaded assets, so menus and
                            // association handlers stop using them.
                            Unload();
                        }
                    }
                    else
                    {
                        this.tabControl1.TabPages.Remove(tabPage);
                    }
                }
                else if (e.Event == AssetEvent.AssetEventType.CreateClosed)
                {
                    //Do nothing
                }
                else if (e.Event == AssetEvent.AssetEventType.PropertyChanged)
                {
                    //Do nothing
                }
            }
            else
            {
                // A rename carries the new URI, which no tab matches yet, so the tab is found by
                // OldUri. Its Tag is then replaced so later lookups and menus use the new URI.
                if (e.Event == AssetEvent.AssetEventType.Renamed)
                {
                    tabPage = GetTabPageForURI(e.OldUri);
                    if (tabPage != null)
                    {
                        tabPage.Tag = e.Uri;
                        tabPage.Text = e.Uri.AssetID;
                        this.tabControl1.UpdateTabWidth(tabPage);
                        tabPage.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Invoke blocks until the handler has run on the control's thread. Failures are ignored,
        /// including the case where the control's handle cannot take the call.
        /// </summary>
        private void ComponentSelectorView_AssetEvent(AssetEvent e)
        {
            try
            {
                this.Invoke(m_AssetDlgt, e);
            }
            catch
            {
            }
        }

		/// <summary>
		/// Linear search that returns the first tab whose Tag equals uri. Named tabs such as
		/// Associations have a null Tag and never match. uri itself must be non-null because Equals
		/// is called on it.
		/// </summary>
		public TabPage GetTabPageForURI(URI uri)
		{
			TabPage tabPage = null;

			foreach (TabPage tp in this.tabControl1.TabPages)
			{
				URI temp = tp.Tag as URI;
                if (uri.Equals(temp))
                {
					tabPage = tp;
					break;
				}
			}
			return tabPage;
		}

        public override void Cleanup()
        {
            SubscriptionService.GetInstance().MetadataEvent -= new MetadataEventDelegate(ComponentSelectorView_MetadataEvent);
            SubscriptionService.GetInstance().AssetEvent -= new AssetEventDelegate(ComponentSelectorView_AssetEvent);
            base.Cleanup();
        }

		/// <summary>
		/// Clears every tab and all loaded state. The Load methods call this before loading, so no
		/// tabs or assets from a previous load survive.
		/// </summary>
		public override void Unload()
		{
			this.tabControl1.TabPages.Clear();
			m_uris = null;
			m_logicalAsset = null;
			m_physicalAssetInfo = null;
		}

		/// <summary>
		/// Adds tabs in group order: at most one MediaFrame or proxy tab, then online, offline and
		/// other material. Repeated URIs are skipped. A proxy is skipped entirely when the list
		/// also holds a MediaFrame URI. Example: [MF, proxy P, online A, offline B, A] gives the
		/// tabs MF, A, B. With [P1, P2, A], P1 takes the single MediaFrame slot and P2 is dropped.
		/// </summary>
		protected void Load(URI[] uriList, LogicalAsset logAsset)
		{
			m_uris = uriList;
			this.tabControl1.TabPages.Clear();
			RegisteredTypeImageList imageList = AskService.GetInstance().RegisteredTypeImageList;
            // The tab image list is taken from the registered-type list, and AddTabPage uses the
            // same list to choose each tab's image index.
            this.tabControl1.ImageList = imageList.GetImageList(16, 16, ColorDepth.Depth32Bit);

            List<URI> onlineUris = new List<URI>();
            List<URI> offlineUris = new List<URI>();
            List<URI> otherUris = new List<URI>();

            URIClassificationHelper classHelper = new URIClassificationHelper();

            bool mfSeen = false;
            List<URI> urisListForRemove = new List<URI>();

            foreach (URI uri in uriList)
            {
                // Contains compares with Equals, so a URI that equals an earlier one is dropped
                // even when it is a different instance.
                if (urisListForRemove.Contains(uri))
                {
                    continue;
                }
                urisListForRemove.Add(uri);

                if (uri.RegisteredType == MetadataTypes.MediaFrameRegisteredType || classHelper.IsProxy(uri))
                {
                    // The inner scan covers the whole input list, so the check passes even when
                    // the MediaFrame URI comes after the proxy.
                    if (classHelper.IsProxy(uri))
                    {
                        bool checkSkip = false;
                        foreach (URI temUri in uriList)
                        {
                            if (temUri.RegisteredType == MetadataTypes.MediaFrameRegisteredType)
                            {
                                checkSkip = true;
                                break;
                            }
                        }
                        if (checkSkip)
                        {
                            continue;
                        }
                    }
                    if (!mfSeen)
                    {
                        mfSeen = true;
                        this.AddTabPage(imageList, uri, logAsset);
                    }
                }
                else if (classHelper.IsOnlineMaterial(uri))
                {
                    onlineUris.Add(uri);
                }
                else if (classHelper.IsOfflineMaterial(uri))
                {
                    offlineUris.Add(uri);
                }
                else
                {
                    otherUris.Add(uri);
                }
            }

            foreach (URI uri in onlineUris)
            {
                this.AddTabPage(imageList, uri, logAsset);
            }

            foreach (URI uri in offlineUris)
            {
                this.AddTabPage(imageList, uri, logAsset);
            }

            foreach (URI uri in otherUris)
            {
                this.AddTabPage(imageList, uri, logAsset);
            }

            //Load Image State list
            ImageList stateImageList = new ImageList();
            stateImageList.TransparentColor = System.Drawing.Color.Magenta;
            stateImageList.ImageSize = MAMUISharedResourceManager.GetInstance().GetSharedStateImage(MAMUISharedResourceManager.SharedStateImage.Online).Size;
            stateImageList.Images.Add(MAMUISharedResourceManager.GetInstance().GetSharedStateImage(MAMUISharedResourceManager.SharedStateImage.Online));
            stateImageList.Images.Add(MAMUISharedResourceManager.GetInstance().GetSharedStateImage(MAMUISharedResourceManager.SharedStateImage.Offline));

			int onlineCount = onlineUris.Count;
			int offlineCount = offlineUris.Count;
		}

		/// <summary>
		/// Takes an object and throws unless it is an AssetInfo. It shows a single tab for the
		/// asset's URI, since there is no logical asset, so the tab is labelled with the asset ID
		/// or format.
		/// </summary>
		public void LoadPhysicalAsset(object physicalAssetObj)
		{
			AssetInfo physicalAsset = physicalAssetObj as AssetInfo;
			if (physicalAsset == null) 
			{
				throw new System.Exception("The physicalAsset parameter to the LoadPhysicalAsset() method must be a valid object of type AssetInfo.");
			}

			this.Unload();
			m_physicalAssetInfo = physicalAsset;
			URI[] uris = new URI [] {physicalAsset.URI};
			this.Load(uris, null);

			// Add(key, text) sets both Name and Text and leaves Tag null. The selection handler
			// recognises this tab by its Name.
			this.tabControl1.TabPages.Add("Associations", "Associations");
			if (NewsAssets.IsNewsAsset(physicalAsset.URI))
			{
				this.tabControl1.TabPages.Add("Related", "Related");
			}
		}

		/// <summary>
		/// Throws unless given a LogicalAsset. One tab is shown for each distinct associated URI,
		/// and the Related tab appears only when the primary physical asset is a news asset.
		/// </summary>
		public void LoadLogicalAsset(object logicalAssetObj)
		{
			LogicalAsset logicalAsset = logicalAssetObj as LogicalAsset;
            if (logicalAsset == null)
			{
				throw new System.Exception("The logicalAsset parameter to the LoadLogicalAsset() method must be a valid object of type LogicalAsset.");
			}

            this.Unload();
            this.m_logicalAsset = logicalAsset;
            Load(logicalAsset.AssociatedUris, m_logicalAsset);

            this.tabControl1.TabPages.Add("Associations", "Associations");
            URI primaryPhysical = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(logicalAsset.AssociatedUris);
            if (primaryPhysical != null)
            {
                if (NewsAssets.IsNewsAsset(primaryPhysical))
                {
                    this.tabControl1.TabPages.Add("Related", "Related");
                }
            }
		}

		/// <summary>
		/// The label is the logical asset's Name for a MediaFrame or proxy URI when a logical asset
		/// is given. Otherwise it is the format for the "foreignMetadata" category, and the asset
		/// ID in all other cases. Only online and offline material get a display state, and other
		/// tabs keep the page's default.
		/// </summary>
		private void AddTabPage(RegisteredTypeImageList rtil, URI uri, LogicalAsset logAsset)
		{
			URIClassificationHelper classHelper = new URIClassificationHelper();

            AskService.GetInstance().GetRegisteredTypeDescriptorByType(uri.RegisteredType);

			// The page is created as a ComponentSelectorTabPage so the casts below that set State
			// hold.
			TabPage tp = new ComponentSelectorTabPage();
			tp.Tag = uri;
            if ((uri.RegisteredType == MetadataTypes.MediaFrameRegisteredType || classHelper.IsProxy(uri)) && logAsset != null)
            {
                tp.Text = logAsset.Name;
            }
            else if (uri.RegisteredType.Category == "foreignMetadata")
            {
                tp.Text = uri.RegisteredType.Format;
            }
            else
            {
                tp.Text = uri.AssetID;
            }
            tp.ImageIndex = rtil.GetImageIndex(uri.RegisteredType);
            if (classHelper.IsOnlineMaterial(uri))
            {
                ((ComponentSelectorTabPage)tp).State = ComponentSelectorTabPage.DisplayState.Online;
            }
            else if (classHelper.IsOfflineMaterial(uri))
            {
                ((ComponentSelectorTabPage)tp).State = ComponentSelectorTabPage.DisplayState.Offline;
            }

            this.tabControl1.TabPages.Add(tp);
		}

		/// <summary>
		/// Does nothing when no tab is selected. Otherwise it raises SelectedURIChanged for URI
		/// tabs. For the named tabs it raises the association event, physical first, or the related
		/// event. It then always asks for a menu update, so menus follow the new tab.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.tabControl1.SelectedTab == null)
				return;

			bool selectionChangedCheck = false;

			if (m_SelectedURIChanged != null && this.tabControl1.SelectedTab != null)
			{
				URI uri = this.tabControl1.SelectedTab.Tag as URI;
				if (uri != null)
				{
					m_SelectedURIChanged(uri);
					selectionChangedCheck = true;
				}
			}

			if (selectionChangedCheck == false)
			{
				// Also reached for a URI tab when no SelectedURIChanged handler is attached. That
				// tab's Name matches neither branch, so nothing further is raised.
				if (this.tabControl1.SelectedTab.Name == "Associations")
				{
					if (m_OnPhysicalAssetAssociations != null && m_physicalAssetInfo != null)
					{
						m_OnPhysicalAssetAssociations(m_physicalAssetInfo);
					}
					else if (m_OnLogicalAssetAssociations != null && m_logicalAsset != null)
					{
						m_OnLogicalAssetAssociations(m_logicalAsset);
					}
				}
				else if (this.tabControl1.SelectedTab.Name == "Related")
				{
					if (m_OnRelated != null)
					{
						if (m_physicalAssetInfo != null)
						{
							m_OnRelated(m_physicalAssetInfo.URI);
						}
						else if (m_logicalAsset != null)
						{
							URI primaryPhysical = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(m_logicalAsset.AssociatedUris);
							if (primaryPhysical != null)
							{
								m_OnRelated(primaryPhysical);
							}
						}
					}
				}
			}

			this.NotifyMenuUpdate();
        }


        private void button1_Click(object sender, EventArgs e)
        {
        }

		/// <summary>
		/// With a logical asset loaded, a MediaFrame or proxy URI gives the logical menu for the
		/// whole asset. Any other URI gives the physical menu for a new AssetInfo of that URI.
		/// Without a logical asset, the physical menu always targets the loaded physical asset,
		/// whatever uri is.
		/// </summary>
		private AssetActionMenu PrepareMenu(URI uri)
		{
			AssetActionMenu actionMenu = null;

			URIClassificationHelper classHelper = new URIClassificationHelper();
            List<URI[]> uriMenus = new List<URI[]>();

            if (m_logicalAsset != null)
            {
                bool isMF = (uri.RegisteredType == MetadataTypes.MediaFrameRegisteredType) || classHelper.IsProxy(uri);
                if (isMF)
                {
                    uriMenus.Add(m_uris);
                    m_logicalAssetActionMenu.SetAssets(new LogicalAsset[] { m_logicalAsset });
                    actionMenu = m_logicalAssetActionMenu;
                }
                else
                {
                    AssetInfo assetInfo = new AssetInfo(uri);
                    m_physicalAssetActionMenu.SetAssets(new AssetInfo[] { assetInfo });
                    actionMenu = m_physicalAssetActionMenu;
                }
			}
			else
			{
				m_physicalAssetActionMenu.SetAssets(new AssetInfo[] { m_physicalAssetInfo });
				actionMenu = m_physicalAssetActionMenu;
			}

			return actionMenu;
		}

		/// <summary>
		/// Empties the menu first, so a null tab or a tab without a URI leaves it empty rather than
		/// showing items for an earlier tab.
		/// </summary>
		private void BuildContextMenu(TabPage tp)
		{
			this.contextMenuStrip1.Items.Clear();
			if (tp == null)
				return;

			URI uri = (URI)tp.Tag;
			if (uri == null)
				return;
         	
			AssetActionMenu actionMenu = PrepareMenu(uri);
			if (actionMenu != null) 
			{
				this.contextMenuStrip1.Items.AddRange(actionMenu.ToolStripItems);
			}
		}

		/// <summary>
		/// Hit-tests the tab headers to find the tab under the mouse and falls back to the selected
		/// tab. Converting the point to this view's coordinates works because tabControl1 is docked
		/// to fill from (0, 0).
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// We ned to figure out which tab that we clicked on
			Point mousePosition = this.PointToClient(Control.MousePosition);
			TabPage selectedTabPage = this.tabControl1.SelectedTab;
			for (int i = 0; i < this.tabControl1.TabPages.Count; i++)
			{
				if (this.tabControl1.GetTabRect(i).Contains(mousePosition))
				{
					selectedTabPage = this.tabControl1.TabPages[i];
					break;
				}
			}

			BuildContextMenu(selectedTabPage);
			e.Cancel = false;
		}

		/// <summary>
		/// Prefers the logical asset here, the reverse of the Associations-tab path in the
		/// selection handler. It reports an error when neither asset is loaded.
		/// </summary>
		private void btnAssociations_Click(object sender, EventArgs e)
		{
            if (m_logicalAsset != null)
            {
                if (m_OnLogicalAssetAssociations != null)
                {
                    m_OnLogicalAssetAssociations(m_logicalAsset);
                }
            }
            else if (m_physicalAssetInfo != null)
            {
                if (m_OnPhysicalAssetAssociations != null)
                {
                    m_OnPhysicalAssetAssociations(m_physicalAssetInfo);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this, "ComponentSelectorView.btnAssociations_Click.  No logical or physical asset currently loaded.", "Internal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

        #region IMAMUIManagedMenuControl Members

        /// <summary>
        /// Only a selected tab with a URI offers the APNPath group. Named tabs and an empty control
        /// fall back to the base groups.
        /// </summary>
        public override MenuGroups GetAvailableMenuGroups()
        {
            if (this.tabControl1.SelectedTab == null)
            {
                return base.GetAvailableMenuGroups();
            }

            URI uri = (URI)this.tabControl1.SelectedTab.Tag;

            if (uri == null)
            {
                return base.GetAvailableMenuGroups();
            }

            return MenuGroups.APNPath;
        }

        /// <summary>
        /// Returns an empty array when no tab is selected and the base items for named tabs. For
        /// URI tabs it returns the items of PrepareMenu's menu filtered by menuGroups.
        /// </summary>
        public override ToolStripItem[] GetMenuItems(MenuGroups menuGroups)
        {
            this.contextMenuStrip1.Items.Clear();
            if (this.tabControl1.SelectedTab == null)
            {
                return new ToolStripItem[0];
            }

            URI uri = (URI)this.tabControl1.SelectedTab.Tag;
            if (uri == null)
            {
                return base.GetMenuItems(menuGroups);
            }

            AssetActionMenu actionMenu = PrepareMenu(uri);
            return actionMenu.GetToolStripItems(menuGroups);
        }

        #endregion
	}
}
