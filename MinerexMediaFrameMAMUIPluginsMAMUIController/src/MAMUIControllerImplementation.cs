/*
 * Routes the events of the plug-ins a host adds to the asset list and the asset details, and
 * passes host calls on to the services helper or to the active pane. A host first adds its
 * plug-ins through the Add methods, which subscribe this controller to their events. It then sets
 * a server address and calls Initialize, which starts the services, initializes the plug-ins and
 * creates the four fixed lists; Cleanup undoes this in reverse. Explore, Collections and Search
 * events end in ShowList or in an asynchronous add on the asset list, and the key shown is stored
 * in m_lastLists so SetActiveAssetList can return to it. Activation, whether from a list or from
 * the asset action menu, hands the first asset to every details controller present, and the host's
 * menus come from whichever managed control last reported itself active.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.AssetDetails;
using Minerex.MediaFrame.MAMUIPlugins.AssetList;
using Minerex.MediaFrame.MAMUIPlugins.Explore;
using Minerex.MediaFrame.MAMUIPlugins.Group;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;
using Minerex.MediaFrame.MAMUIPlugins.Search;
using Minerex.MediaFrame.Metadata;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Services = Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIController
{
    /// <summary>
    /// Joins the plug-ins a host adds: Explore, Collections and Search fill the asset list's
    /// Explore, Collections and Search lists, and an activated asset loads in the asset details.
    /// The services are started and stopped through the services controller's helper.
    /// With ClassInterfaceType.None, COM clients see only IMAMUIController.
    /// </summary>
    [Guid("0FD101C6-096C-4CB4-8AB8-6293685BB661")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MAMUIPlugins.MAMUIController")]
    [ComVisible(true)]
    public class MAMUIController : IMAMUIController
    {
        #region Private Members

        /// <summary>
        /// Keys of the lists Initialize adds to the asset list; the Explore and Collections keys
        /// also name the lists shown when no container or collection is selected.
        /// </summary>
        private const string ExploreList = "Explore";
        private const string CollectionsList = "Collections";
        /// <summary>
        /// Search results go to one of two lists by kind: a physical search fills physicalSearch
        /// and a logical search fills logicalSearch.
        /// </summary>
        private const string PhysicalSearchList = "physicalSearch";
        private const string LogicalSearchList = "logicalSearch";

        /// <summary>
        /// Obtained from GetInstance when the controller is constructed; it holds the server
        /// address, starts and stops the services, and answers the role and transfer-count queries.
        /// </summary>
        private MediaFrameServicesHelper m_services = MediaFrameServicesHelper.GetInstance();
        private IAssetListView m_assetList;
        private IExploreControl m_explore;
        private IGroupControl m_groups;
        private ISearchControl m_search;
        private ITransferManagerControl m_transfer;
        /// <summary>
        /// Either details field may be set, or both; Activate loads into each one that is present.
        /// </summary>
        private IMAMUIAssetDetailViewsController m_details;
        private IAssetDetails_com m_detailsCom;
        private List<IMAMUIManagedMenuControl> m_menuControls = new List<IMAMUIManagedMenuControl>();
        /// <summary>
        /// Null before any pane reports itself active and again after Cleanup; GetMenuGroups and
        /// GetMenuItems then give empty results.
        /// </summary>
        private IMAMUIManagedMenuControl m_activeControl;
        /// <summary>
        /// Filled by both SetUnlicensedRoles methods; every call appends, so a role given twice is
        /// kept twice.
        /// </summary>
        private List<Services.MediaFrame_Role> m_unlicensedRoles = new List<Services.MediaFrame_Role>();
        /// <summary>
        /// When true, selecting exactly one asset in a list also activates it, see
        /// m_assetList_OnAssetsSelectedAsXML.
        /// </summary>
        private bool m_singleClickActivation;
        /// <summary>The list last shown for each of Explore, Search and Collections.</summary>
        private string[] m_lastLists = { ExploreList, LogicalSearchList, CollectionsList };

        #endregion

        #region Events

        public event SynchronizeNotificationHandler OnSynchronize;
        public event InitializationStatusChange OnInitStatusChange;
        public event MenuChange OnMenuChange;

        #endregion

        #region Adding Plug-ins

        public void AddGroupControl(IGroupControl groupControl)
        {
            m_groups = groupControl;
            m_groups.SelectionChanged += new GroupSelectionChangedDelegate(m_groups_SelectionChanged);
            AddMenuControl(groupControl);
        }

        public void AddAssetListControl(IAssetListView assetListControl)
        {
            m_assetList = assetListControl;
            // Activation in the asset list goes straight to Activate, which loads the first asset
            // into the details.
            m_assetList.OnAssetsActivated += new AssetsActivatedEventHandler(Activate);
            m_assetList.OnAssetsSelectedAsXML += new AssetsSelectedAsXMLEventHandler(m_assetList_OnAssetsSelectedAsXML);
            m_assetList.OnNavigateUp += new NavigateUpEventHandler(m_assetList_OnNavigateUp);
            AddMenuControl(assetListControl);
        }

        public void AddExploreControl(IExploreControl exploreControl)
        {
            m_explore = exploreControl;
            m_explore.SelectionChanged += new SelectionChangedDelegate(m_explore_SelectionChanged);
            m_explore.MoreChildren += new MoreChildrenDelegate(m_explore_MoreChildren);
            m_explore.BeginGetChildren += new BeginGetChildrenDelegate(m_explore_BeginGetChildren);
            m_explore.EndGetChildren += new EndGetChildrenDelegate(m_explore_EndGetChildren);
            m_explore.SynchronizeExploreAsset += new SynchronizeExploreAssetDelegate(m_explore_SynchronizeExploreAsset);
            AddMenuControl(exploreControl);
        }

        public void AddSearchControl(ISearchControl control)
        {
            m_search = control;
            m_search.BeginSearch += new BeginSearchHandler(m_search_BeginSearch);
            m_search.LogicalAssetQueryCompleted += new LogicalAssetQueryCompletedHandler(m_search_LogicalAssetQueryCompleted);
            m_search.PhysicalAssetQueryResult += new PhysicalAssetQueryResultHandler(m_search_PhysicalAssetQueryResult);
            m_search.EndSearch += new EndSearchHandler(m_search_EndSearch);
            // The as cast gives null when the search control is not a managed menu control, and
            // AddMenuControl then ignores it.
            AddMenuControl(control as IMAMUIManagedMenuControl);
        }

        /// <summary>
        /// The transfer control takes part in no menu or event here; Initialize registers it with
        /// the transfer manager service.
        /// </summary>
        public void AddTransferManagerControl(ITransferManagerControl control)
        {
            m_transfer = control;
        }

        public void AddAssetDetailViewsController(IMAMUIAssetDetailViewsController controller)
        {
            m_details = controller;
            AddMenuControl(controller);
        }

        public void AddAssetDetailViewsController_com(IAssetDetails_com controller)
        {
            m_detailsCom = controller;
            // A COM details controller that is not a managed menu control gives null here and
            // stays out of menu handling.
            AddMenuControl(controller as IMAMUIManagedMenuControl);
        }

        /// <summary>The menu follows the pane that is active.</summary>
        private void AddMenuControl(IMAMUIManagedMenuControl control)
        {
            // Null controls are skipped, so the as casts of the callers need no check of their
            // own.
            if (control == null)
                return;
            m_menuControls.Add(control);
            // A control that reports itself active becomes m_activeControl; menu updates from any
            // other control are ignored.
            control.OnControlIsActive += new ControlIsActive(control_OnControlIsActive);
            control.OnMenuUpdate += new MenuUpdate(control_OnMenuUpdate);
        }

        #endregion

        #region Initialize and Cleanup

        /// <summary>
        /// Starts the services on the address set before (SetMediaFrameServerAddress), then
        /// initializes the plug-ins and adds the asset list's lists. Returns false when the
        /// address is not set, a service did not start or a plug-in failed.
        /// </summary>
        public bool Initialize()
        {
            // Without an address nothing else happens: no service is started and no plug-in is
            // initialized, and the status event tells the host why.
            if (!m_services.IsMediaFrameServerAddressSet())
            {
                Status(Properties.Resources.Error_Text_Server_Address_Not_Set);
                return false;
            }
            // Subscribed before InitializeServices, so the services' progress messages reach the
            // host through OnInitStatusChange.
            m_services.OnInitStatusChanged += new InitStatusChanged_EventHandler(Status);
            // Roles gathered by SetUnlicensedRoles are handed over before the services start.
            m_services.SetUnlicensedRoles(m_unlicensedRoles.ToArray());
            // A service failure only makes result false; the plug-ins are still initialized below.
            bool result = m_services.InitializeServices() == Initialize_Result.Success;
            // Warns when the user holds a role other than None that is not among the licensed
            // roles; this reports a status but leaves result unchanged.
            if (Array.Exists(m_services.GetUserAssignedRoles(), r => r != Services.MediaFrame_Role.None
                && Array.IndexOf(m_services.GetUserAssignedLicensedRoles(), r) < 0))
            {
                Status(Properties.Resources.Error_Text_Role_Not_Available);
            }
            if (m_transfer != null)
            {
                TransferManagerService.GetInstance().RegisterTransferProvider(m_transfer);
            }

            Status(Properties.Resources.Init_Text_Initializing_Plugins);
            // The non-short-circuit &= still calls InitializePlugin after an earlier failure, so
            // every plug-in is initialized and result stays false once any step failed.
            result &= InitializePlugin(m_assetList, Properties.Resources.Plugin_Text_AssetList);
            if (m_assetList != null)
            {
                // Four fixed lists: Explore's root, the empty Collections list and the two search
                // lists; Explore is the one shown first.
                m_assetList.AddList(ExploreList, Properties.Resources.Asset_List_Text_Explore, true, AssetListType.Physical);
                m_assetList.AddList(CollectionsList, Properties.Resources.Asset_List_Text_No_Selection, false, AssetListType.Physical);
                m_assetList.AddList(PhysicalSearchList, Properties.Resources.Asset_List_Text_Search_Results, true, AssetListType.Physical);
                m_assetList.AddList(LogicalSearchList, Properties.Resources.Asset_List_Text_Search_Results, false, AssetListType.Logical);
                // The asset list offers logical asset details only when some details controller is
                // present.
                m_assetList.SupportsLogicalAssetDetails(Details != null || m_detailsCom != null);
                m_assetList.CurrentList = ExploreList;
            }
            result &= InitializePlugin(m_explore, Properties.Resources.Error_Text_Explore_Plugin);
            if (m_explore != null)
            {
                m_explore.Load();
            }
            result &= InitializePlugin(m_groups, Properties.Resources.Error_Text_Group_Plugin);
            result &= InitializePlugin(m_search, Properties.Resources.Plugin_Text_Search);
            // Details covers both entry points, so a COM-only controller is initialized here only
            // when it also implements the managed interface.
            result &= InitializePlugin(Details, Properties.Resources.Plugin_Text_AssetDetails);
            // The asset actions' Synchronize and Details reach Explore and the asset details.
            AssetActionMenu.OnSynchronize += new SynchronizeHandler(AssetActionMenu_OnSynchronize);
            // These are static events of AssetActionMenu; Cleanup removes the same three handlers.
            AssetActionMenu.OnLogicalAssetDetails += new LogicalAssetDetailsHandler(AssetActionMenu_OnLogicalAssetDetails);
            AssetActionMenu.OnPhysicalAssetDetails += new PhysicalAssetDetailsHandler(AssetActionMenu_OnPhysicalAssetDetails);
            return result;
        }

        /// <summary>The details controller, also when it was added through its COM interface.</summary>
        private IMAMUIAssetDetailViewsController Details
        {
            // Prefers the directly added controller; a COM controller counts only if it also
            // implements the managed interface, otherwise the result is null.
            get { return m_details ?? m_detailsCom as IMAMUIAssetDetailViewsController; }
        }

        /// <summary>
        /// Returns true for null or for an object of neither kind, without calling anything; an
        /// exception from Initialize becomes the status "name: message" and a false result.
        /// </summary>
        private bool InitializePlugin(object plugin, string name)
        {
            try
            {
                // MAMUIControl is tested first, so an object of both kinds is initialized once, as
                // a control.
                if (plugin is MAMUIControl)
                {
                    ((MAMUIControl)plugin).Initialize();
                }
                else if (plugin is IMAMUIAssetDetailViewsController)
                {
                    ((IMAMUIAssetDetailViewsController)plugin).Initialize();
                }
                return true;
            }
            catch (Exception e)
            {
                Status(name + ": " + e.Message);
                return false;
            }
        }

        /// <summary>The plug-ins, then the services, in the reverse order of Initialize.</summary>
        public void Cleanup()
        {
            // No pane is active any more: a plug-in cleaning up raises no menu change.
            m_activeControl = null;
            // Removing with new delegates detaches the handlers added in Initialize, because
            // delegate equality compares target and method.
            AssetActionMenu.OnSynchronize -= new SynchronizeHandler(AssetActionMenu_OnSynchronize);
            AssetActionMenu.OnLogicalAssetDetails -= new LogicalAssetDetailsHandler(AssetActionMenu_OnLogicalAssetDetails);
            AssetActionMenu.OnPhysicalAssetDetails -= new PhysicalAssetDetailsHandler(AssetActionMenu_OnPhysicalAssetDetails);
            // The details controller is cleaned up first, then the plug-ins from Search back to
            // the asset list, and the services last.
            if (Details != null)
                Details.Cleanup();
            // Null entries and plug-ins that are not a MAMUIControl fail the is test and are
            // skipped.
            foreach (object plugin in new object[] { m_search, m_groups, m_explore, m_assetList })
            {
                if (plugin is MAMUIControl)
                    ((MAMUIControl)plugin).Cleanup();
            }
            m_services.OnInitStatusChanged -= new InitStatusChanged_EventHandler(Status);
            m_services.Cleanup();
        }

        /// <summary>
        /// Does nothing when the host has not subscribed to OnInitStatusChange.
        /// </summary>
        private void Status(string status)
        {
            if (OnInitStatusChange != null)
                OnInitStatusChange(status);
        }

        #endregion

        #region Host Calls

        public bool GetSingleClickActivation()
        {
            return m_singleClickActivation;
        }

        public void SetSingleClickActivation(bool bSingleClickActivate)
        {
            m_singleClickActivation = bSingleClickActivate;
        }

        /// <summary>Takes effect at the next Initialize.</summary>
        public void SetUnlicensedRoles(Role[] unlicensedRoles)
        {
            // Each role is mapped to the services enum by its name; Enum.Parse throws
            // ArgumentException when that enum has no member of the same name.
            foreach (Role role in unlicensedRoles)
                m_unlicensedRoles.Add((Services.MediaFrame_Role)Enum.Parse(typeof(Services.MediaFrame_Role), role.ToString()));
        }

        public void SetUnlicensedRoles_com(MediaFrame_Role[] unlicensedRoles)
        {
            foreach (MediaFrame_Role role in unlicensedRoles)
                m_unlicensedRoles.Add((Services.MediaFrame_Role)Enum.Parse(typeof(Services.MediaFrame_Role), role.ToString()));
        }

        public void ShowMediaFrameServerAddressEditDialog()
        {
            using (ServerAddressDialog dlg = new ServerAddressDialog())
            {
                dlg.ServerAddress = m_services.GetServerAddress();
                // Because of &&, the address is set only after OK; Cancel leaves the current
                // address untouched.
                if (dlg.ShowDialog() == DialogResult.OK && !SetMediaFrameServerAddress(dlg.ServerAddress))
                {
                    // Refused: the current address stays, and the user is told why.
                    CheckAddressError error;
                    // The address is checked again only to obtain the error that is shown to the
                    // user.
                    ServerAddressService.CheckAddress(dlg.ServerAddress, out error);
                    ServerAddressService.ShowCheckAddressError(dlg.ServerAddress, error);
                }
            }
        }

        /// <summary>The address is stored only when a MediaFrame server answers there.</summary>
        public bool SetMediaFrameServerAddress(string address)
        {
            // Any result other than Success_AddressVerified gives false.
            return m_services.SetServerAddress(address, true) == SetAddress_Result.Success_AddressVerified;
        }

        public void ShowMediaFrameStatusDialog()
        {
            m_services.ShowMediaFrameStatusDialog();
        }

        public void ShowTransferOptionsDialog()
        {
            m_services.ShowTransferOptionsDialog();
        }

        public int GetCurrentUserActiveTransferJobCount()
        {
            return m_services.GetCurrentUserActiveTransferJobCount();
        }

        public int GetAllActiveTransferJobCount()
        {
            return m_services.GetAllActiveTransferJobCount();
        }

        public MenuGroups GetMenuGroups()
        {
            // Without an active pane the host gets no groups and an empty item array.
            return m_activeControl != null ? m_activeControl.GetAvailableMenuGroups() : MenuGroups.None;
        }

        public ToolStripItem[] GetMenuItems(MenuGroups groups)
        {
            return m_activeControl != null ? m_activeControl.GetMenuItems(groups) : new ToolStripItem[0];
        }

        /// <summary>Explore selects the asset's location, and the asset list shows it.</summary>
        public void ShowAsset(string asset)
        {
            // The string is parsed with URI.Parse before Explore synchronizes on it.
            if (m_explore != null)
                m_explore.SynchronizeAsset(URI.Parse(asset));
        }

        public void SetActiveAssetList(AssetListName name)
        {
            // The enum value indexes m_lastLists; for example, after a physical search began,
            // asking for the Search list shows physicalSearch again.
            if (m_assetList != null)
                m_assetList.CurrentList = m_lastLists[(int)name];
        }

        #endregion

        #region Event Handlers

        private void control_OnControlIsActive(object sender)
        {
            m_activeControl = (IMAMUIManagedMenuControl)sender;
            // Becoming active also counts as a menu update, so the host rebuilds its menu at once.
            control_OnMenuUpdate(sender);
        }

        private void control_OnMenuUpdate(object sender)
        {
            if (sender == m_activeControl && OnMenuChange != null)
                OnMenuChange();
        }

        /// <summary>
        /// Shows the assets in the list of the key, which is added the first time. Explore's key
        /// is the assets' container; a collection's list and Explore's own list (a root's
        /// children) have none, and a collection's names its collection.
        /// </summary>
        private void ShowList(AssetListName name, string key, string text, object[] assets, AssetListType type)
        {
            // The first showing of a key creates its list, with the text as its title and the
            // physical flag taken from the type.
            if (m_assetList.GetList(key) == null)
                m_assetList.AddList(key, text, type == AssetListType.Physical, type);
            if (name == AssetListName.Collections || key == ExploreList)
                m_assetList.AddAssets(key, text, assets, key);
            else
                m_assetList.AddAssets(key, text, assets, key, true);
            // Shows the list and remembers it for SetActiveAssetList; selecting a container "X" in
            // Explore, for example, stores "X" as Explore's last list.
            m_assetList.CurrentList = m_lastLists[(int)name] = key;
        }

        private void m_explore_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // An empty or null Parent means a root's children, which go to the fixed Explore list.
            ShowList(AssetListName.Explore, string.IsNullOrEmpty(args.Parent) ? ExploreList : args.Parent, args.DisplayText, args.Children, AssetListType.Physical);
        }

        private void m_explore_BeginGetChildren(object sender, BeginGetChildrenEventArgs args)
        {
            // The container's list is created or shown with no assets before the asynchronous add
            // starts; MoreChildren then appends batches and EndGetChildren closes the add.
            ShowList(AssetListName.Explore, args.ParentContainer, args.DisplayText, new object[0], AssetListType.Physical);
            m_assetList.BeginAsyncAdd(args.ParentContainer);
        }

        private void m_explore_MoreChildren(object sender, MoreChildrenEventArgs args)
        {
            m_assetList.AddAssets(args.ParentContainer, null, args.Children, args.ParentContainer, false);
        }

        private void m_explore_EndGetChildren(object sender, EndGetChildrenEventArgs args)
        {
            m_assetList.EndAsyncAdd(args.ParentContainer);
        }

        private void m_explore_SynchronizeExploreAsset(object sender, object asset)
        {
            if (OnSynchronize != null)
                OnSynchronize(asset is AssetInfo ? ((AssetInfo)asset).URI.ToString() : asset.ToString());
        }

        private void m_groups_SelectionChanged(object sender, GroupSelectionChangedEventArgs e)
        {
            // A null key means no collection is selected: the Collections list is emptied, shown
            // and remembered as Collections' last list.
            if (e.SelectedItemKey == null)
            {
                m_assetList.ClearAssets(CollectionsList);
                m_assetList.CurrentList = m_lastLists[(int)AssetListName.Collections] = CollectionsList;
                return;
            }
            // The collection's key serves as both list key and title; e.Physical chooses the list
            // type.
            ShowList(AssetListName.Collections, e.SelectedItemKey, e.SelectedItemKey, e.Assets, e.Physical ? AssetListType.Physical : AssetListType.Logical);
        }

        private void m_search_BeginSearch(bool physical)
        {
            string list = physical ? PhysicalSearchList : LogicalSearchList;
            m_assetList.BeginAsyncAdd(list);
            // The result list is shown and remembered as soon as the search starts, before any
            // result arrives.
            m_assetList.CurrentList = m_lastLists[(int)AssetListName.Search] = list;
        }

        private void m_search_LogicalAssetQueryCompleted(object[] findResults)
        {
            // Logical results arrive in a single call, passed with true.
            m_assetList.AddAssets(LogicalSearchList, string.Empty, findResults, null, true);
        }

        private void m_search_PhysicalAssetQueryResult(object[] findResults, bool bFirst)
        {
            // Physical results arrive in batches, and bFirst is passed on with each batch.
            m_assetList.AddAssets(PhysicalSearchList, string.Empty, findResults, null, bFirst);
        }

        private void m_search_EndSearch(bool physical)
        {
            m_assetList.EndAsyncAdd(physical ? PhysicalSearchList : LogicalSearchList);
        }

        private void m_assetList_OnNavigateUp(string listKey)
        {
            // Navigating up in any list moves Explore up; listKey is not used.
            if (m_explore != null)
                m_explore.NavigateUp();
        }

        /// <summary>With single-click activation, a selection activates the asset.</summary>
        private void m_assetList_OnAssetsSelectedAsXML(string listKey, string[] selectedAssetsAsXML)
        {
            MAMUIShared.List.AssetList list = m_assetList.GetList(listKey);
            // Only a single selected item activates; its Tag is passed on as the asset.
            if (m_singleClickActivation && list != null && list.SelectedItems.Count == 1)
                Activate(listKey, new object[] { list.SelectedItems[0].Tag });
        }

        private void AssetActionMenu_OnSynchronize(AssetInfo asset)
        {
            if (m_explore != null)
                m_explore.SynchronizeAsset(asset);
        }

        private void AssetActionMenu_OnLogicalAssetDetails(LogicalAsset logicalAsset)
        {
            // Details requested from the asset action menu go through Activate with no list key.
            Activate(null, new object[] { logicalAsset });
        }

        private void AssetActionMenu_OnPhysicalAssetDetails(AssetInfo assetInfo)
        {
            Activate(null, new object[] { assetInfo });
        }

        /// <summary>The first activated asset loads in the asset details.</summary>
        private void Activate(string listKey, object[] assets)
        {
            // A null or empty array is ignored.
            if (assets == null || assets.Length == 0)
                return;
            // Only the first asset counts, and one that is neither a LogicalAsset nor an AssetInfo
            // loads nothing.
            LogicalAsset logical = assets[0] as LogicalAsset;
            AssetInfo physical = assets[0] as AssetInfo;
            if (m_details != null)
            {
                if (logical != null)
                    m_details.LoadLogicalAsset(logical);
                else if (physical != null)
                    m_details.LoadPhysicalAsset(physical);
            }
            // The COM controller is given the asset as a string: a logical asset by its URN, a
            // physical one by its URI.
            if (m_detailsCom != null)
            {
                if (logical != null)
                    m_detailsCom.LoadLogicalAssetByURN(logical.urn.ToString());
                else if (physical != null)
                    m_detailsCom.LoadPhysicalAssetByURI(physical.URI.ToString());
            }
        }

        #endregion
    }
}
