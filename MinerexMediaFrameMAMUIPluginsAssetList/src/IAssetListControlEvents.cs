using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetList
{
    /// <summary>
    /// Register events for the asset list.
    /// </summary>
    [Guid("2BB0C41D-CA47-4b5c-B1BC-1D8B29827D28"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAssetListControlEvents
    {
        /// <summary>
        /// Event signaling that the items have been activated and sending them 
        /// in an array of XML Asset Documents
        /// </summary>
        [DispId(1)]
        void OnAssetsActivatedAsXML(string listKey,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] activatedAssetsAsXML);

        /// <summary>
        /// Event signaling that the logical assets have been activated and sending 
        /// in an array of URN strings 
        /// </summary>
        [DispId(2)]
        void OnLogicalAssetsActivatedAsURNStrings(string listKey,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] activatedLogicalAssetsAsURNStrings);

        /// <summary>
        /// Event signaling that a custom item has been selected.
        /// 
        /// Custom Selected Menu Items are set externally with AddCustomSelectedContextMenuItem
        /// </summary>
        [DispId(3)]
        void OnCustomMenuItemSelected(string listKey, int menuItemID,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] activatedAssetsAsXML);

        /// <summary>
        /// Event signaling that the selection has changed and sending them 
        /// in an array of strings.
        /// </summary>
        [DispId(4)]
        void OnAssetsSelectedAsXML(string listKey,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] activatedAssetsAsXML);
    }
}
