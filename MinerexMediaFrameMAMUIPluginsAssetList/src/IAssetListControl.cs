using System;
using System.Collections.Generic;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetList
{
    /// <summary>
    /// Exposes Asset List methods that appear complicated and intimidating to automation host applications (e.g. Visual Basic)
    /// </summary>
    [Guid("2A8ADB8F-EAD3-4edc-9386-4E4E098A0ABC"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAssetListControl : IMAMUIManagedMenuControl
    {
        /// <summary>
        /// Add a list to the AssetListView
        /// </summary>
        /// <param name="listKey">A key unique among lists in this assetListView, typically URN for managed source containers</param>
        /// <param name="displayText">Friendly text to show to user for this list, typically Title</param>
        /// <param name="bEnableNavigateUp">Indicates whether this list supports the operation of up-level navigation (like to a parent folder or such)</param>
        /// <param name="listType">Indicates whether this is the equivalent of a source list (file system, project explorer, or similar) for which "Match Source" will work</param>
        /// <returns>listKey if list was added successfully or null if error occurs</returns>
        string AddList(string listKey, string displayText, bool bEnableNavigateUp, AssetListType listType);

        /// <summary>
        /// Remove a list from the AssetListView
        /// </summary>
        /// <param name="listKey">Key of list being removed</param>
        /// <returns>true if removed successfully, false if error occurs</returns>
        bool RemoveList(string listKey);

        /// <summary>
        /// Retrieve the requested list
        /// </summary>
        /// <param name="listKey">Key of list to be retrieved</param>
        /// <returns>Reference to the aslist, or null if an error occurs</returns>
        MAMUIShared.List.AssetList GetList(string listKey);

        /// <summary>
        /// Clear the contents of a list, but keeps the list itself preserved
        /// </summary>
        /// <param name="listKey">Key of list being modified</param>
        /// <returns>True if successful, false if error occurs</returns>
        bool ClearAssets(string listKey);


        /// <summary>
        /// Add a collection of assets to a List within the AssetListView
        /// </summary>
        /// <param name="listKey">Key of list being modified</param>
        /// <param name="fromWhere">Host friendly indication of where this set of assets came from</param>
        /// <param name="assets">Object-smart assets</param>
        /// <param name="parentContainer">Generic container name in which to group freestanding assets like recording slots or other "folders" </param>
        /// <param name="clearCurrentContents">Whether to empty the existing assets first</param>
        /// <returns>True if successful, false if error occurs</returns>
        bool AddAssets(string listKey, string fromWhere, object[] assets, string parentContainer, bool clearCurrentContents);

        /// <summary>
        /// Add a collection of assets to a List within the AssetListView
        /// </summary>
        /// <param name="listKey">Key of list being modified</param>
        /// <param name="fromWhere">Host friendly indication of where this set of assets came from</param>
        /// <param name="assets">Object-smart assets</param>
        /// <param name="groupName">Generic container name in which to group freestanding assets like recording slots or other "folders" </param>
        /// <returns>True if successful, false if error occurs</returns>
        bool AddAssets(string listKey, string fromWhere, object[] assets, string groupName);

        /// <summary>
        /// Retrieve any selected assets from the list
        /// </summary>
        /// <param name="listKey">Key of list where we want selected assets</param>
        /// <returns></returns>
        string[] GetSelectedAssets(string listKey);

        /// <summary>
        /// Set the selected assets for the selected list
        /// </summary>
        /// <param name="listKey">Key of list being modified</param>
        /// <param name="assets">Objects we want to make active in the list</param>
        /// <param name="clearPreviousSelections">True to clear previous selections, not retain them</param>
        /// <returns>True if the assets are part of this list and are able to be selected, false if error or if they are not</returns>
        bool SetSelectedAssets(string listKey, object[] assets, bool clearPreviousSelections);

        /// <summary>
        /// Find the indicated list in the view and display it
        /// </summary>
        string CurrentList { get; set; }

        /// <summary>
        /// Set the display text (title) to shown for this list
        /// </summary>
        /// <param name="listKey">Key of list being modified</param>
        /// <param name="displayText">Text show to user</param>
        void SetDisplayText(string listKey, string displayText);

        /// <summary>
        /// Retrieve the display text (title) currently displayed for this list
        /// </summary>
        /// <param name="listKey">Key of list being modified</param>
        /// <returns>Text being displayed, or null if an error occurs</returns>
        string GetDisplayText(string listKey);

        /// <summary>
        /// Set the display mode for assets in list, e.g. thumbnail or details
        /// </summary>
        /// <param name="listKey">Key of list being modified</param>
        /// <param name="set">Mode (ViewMode) to show</param>
        void SetThumbnailMode(string listKey, ViewMode set);

        /// <summary>
        /// Call before asynchronously adding items.  
        /// Executes BeginUpdate() on internal list view box.  This locks the user interface
        /// so that user cannot interact with the list until the EndAsyncAdd is called.
        /// This also clears the current selection.  The host is responsible for 
        /// re-setting the selection after completing asynchronous list creation.
        /// </summary>
        /// <param name="listKey">Key to which this call is directed</param>
        void BeginAsyncAdd(string listKey);

        /// <summary>
        /// Call after asynchronously adding items.  
        /// Executes EndUpdate() on listView.  This synchronous call locks the user interface
        /// until the list build is complete.  This also clears the current selection.  
        /// Host is responsible for setting the selection again by calling SetSelectedAssets().
        /// </summary>
        /// <param name="listKey">Key of list being found</param>
        void EndAsyncAdd(string listKey);

        /// <summary>
        /// Add a custom item to the context menu displayed by the list.
        /// </summary>
        /// <param name="addToListTypes">Types of lists to which this item should be added, like only All Selected Asset lists</param>
        /// <param name="group">Group beneath which to display the item</param>
        /// <param name="menuItemId">Integer that becomes the ID returns in OnCustomMenuSelected event, if this item is selected</param>
        /// <param name="menuItemText">Text string to show in menu for this item</param>
        void AddCustomMenuItem(AssetListType addToListTypes, MenuGroups group, int menuItemId, string menuItemText);

        /// <summary>
        /// Remove an extra/custom contextual menu item that was set previously
        /// </summary>
        /// <param name="menuItemId">Integer previously associated with a custom item that we now want to remove</param>
        void RemoveCustomMenuItem(int menuItemId);

        /// <summary>
        /// This List Host claims to an readily able to interrogate the Logical Asset Data Store for information about assets.
        /// </summary>
        void SupportsLogicalAssetDetails(bool bSupports);
    }
}
