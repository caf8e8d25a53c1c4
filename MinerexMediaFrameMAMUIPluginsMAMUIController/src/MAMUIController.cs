/*
 * Declares the COM-visible dual interface for a controller that takes in the plug-in UI controls
 * (group, asset list, explore, search, transfer manager, asset details) and exposes setup,
 * cleanup, licensing roles, server address, dialogs, transfer job counts, menu items and asset
 * navigation. It also defines the delegates for its events and for supplying server addresses,
 * plus the role and asset-list enums that COM callers pass in.
 */
using System;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Proxy = Minerex.NewsBrowse.LicenseManager.Proxy;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.AssetList;
using Minerex.MediaFrame.MAMUIPlugins.Explore;
using Minerex.MediaFrame.MAMUIPlugins.Group;
using Minerex.MediaFrame.MAMUIPlugins.AssetDetails;
using Minerex.MediaFrame.MAMUIPlugins.Search;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using System.Runtime.InteropServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIController
{
    /// <summary>
    /// The fixed Guid gives the interface a stable COM identity, and the dual type lets clients
    /// call through either the vtable or IDispatch.
    /// </summary>
    [ComVisible(true)]
    [Guid("6992F779-1A94-4799-83EC-98C7F5EDB997")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMAMUIController
    {
        #region Public Methods

        void AddGroupControl(IGroupControl groupControl);
        void AddAssetListControl(IAssetListView assetListControl);
        void AddExploreControl(IExploreControl exploreControl);
        void AddSearchControl(ISearchControl control);
        void AddTransferManagerControl(ITransferManagerControl control);
        void AddAssetDetailViewsController(IMAMUIAssetDetailViewsController controller);
        /// <summary>
        /// Takes IAssetDetails_com in place of IMAMUIAssetDetailViewsController, giving COM callers
        /// their own entry point.
        /// </summary>
        void AddAssetDetailViewsController_com(IAssetDetails_com controller);

        bool Initialize();

        void Cleanup();

        bool GetSingleClickActivation();
        void SetSingleClickActivation(bool bSingleClickActivate);

        void SetUnlicensedRoles(Role[] unlicensedRoles);

        //This function takes in COM role type instead of .NET enumerate role type.
        void SetUnlicensedRoles_com(MediaFrame_Role[] unlicensedRoles);

        void ShowMediaFrameServerAddressEditDialog();
        bool SetMediaFrameServerAddress(string address);

        void ShowMediaFrameStatusDialog();

        void ShowTransferOptionsDialog();

        int GetCurrentUserActiveTransferJobCount();

        int GetAllActiveTransferJobCount();

        MenuGroups GetMenuGroups();

        ToolStripItem[] GetMenuItems(MenuGroups groups);

        void ShowAsset(string asset);

        void SetActiveAssetList(AssetListName name);

        #endregion
        
        #region Events

        event SynchronizeNotificationHandler OnSynchronize;
        event InitializationStatusChange OnInitStatusChange;
        event MenuChange OnMenuChange;

        #endregion
    }

    public delegate void InitializationStatusChange(string strInitStatus);

    /// <summary>
    /// Handlers hand back the address through the out parameter, not a return value.
    /// </summary>
    public delegate void GetDefaultServerAddress(out string strServerAddress);

    public delegate void GetServerAddressFromClient(out string strServerAddress);

    public delegate void SynchronizeNotificationHandler(string strAssetURI);

    /// <summary>
    /// Explicit numbers matter because COM clients see only the integer values, so renumbering
    /// would change their meaning.
    /// </summary>
    [ComVisible(true)]
    public enum MediaFrame_Role
    {
        BrowseView = 0,
        BrowseLogging = 1,
        BrowseEdit = 2,
        MediaManager = 3,
        Archive = 4,
        Restore = 5,
        Multisite = 6
    }

    [ComVisible(true)]
    public enum AssetListName
    {
        /// <summary>
        /// Unnumbered, so Explore is 0, Search 1 and Collections 2; inserting a member shifts the
        /// values COM callers rely on.
        /// </summary>
        Explore, Search, Collections
    }

    /// <summary>
    /// Carries no arguments, so handlers learn only that the menu changed.
    /// </summary>
    public delegate void MenuChange();
}
