using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetList
{
    /// <summary>
    /// Display mode for the assets in the List
    /// </summary>
    [ComVisible(true)]
    public enum ViewMode { Details, Thumbnail, TiledThumbnail }

    /// <summary>
    /// Signature of event sent when the internal asset list (that the user is browsing) 
    /// requests navigation "up" a folder or level.  
    /// </summary>
    /// <param name="listKey">List to which the navigation request applies</param>
    public delegate void NavigateUpEventHandler(string listKey);

    /// <summary>
    /// Signature of the event indicating that the indicated assets have been activated, passed back as array of objects
    /// </summary>
    /// <param name="listKey">List to which the event applies</param>
    /// <param name="activatedAssets">Assets upon which the caller has indicated satisfaction</param>
    public delegate void AssetsActivatedEventHandler(string listKey,
        object[] activatedAssets);

    /// <summary>
    /// Signature of the event indicating that the indicated assets have been activated, passed back as array of XML documents
    /// </summary>
    /// <param name="listKey">List to which the event applies</param>
    /// <param name="activatedAssetsAsXML">Assets upon which the caller has indicated satisfaction</param>
    public delegate void AssetsActivatedAsXMLEventHandler(string listKey,
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] activatedAssetsAsXML);

    /// <summary>
    /// Signature of the event indicating that the indicated assets have been activated, passed back as array of URN strings
    /// </summary>
    /// <param name="listKey">List to which the event applies</param>
    /// <param name="activatedLogicalAssetsAsURNStrings">Assets upon which the caller has indicated satisfaction</param>
    public delegate void LogicalAssetsActivatedAsURNStringsEventHandler(string listKey,
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] activatedLogicalAssetsAsURNStrings);

    /// <summary>
    /// Signature of the event indicating that the indicated assets have been activated via a custom selected menu item, passed back as array of XML documents
    /// </summary>
    /// <param name="listKey">List to which the event applies</param>
    /// <param name="menuItemID">integer indicating which custom menu item the user selected</param>
    /// <param name="activatedAssetsAsXML">Assets upon which the caller has indicated satisfaction</param>
    public delegate void CustomMenuItemSelectedEventHandler(string listKey, int menuItemID,
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] activatedAssetsAsXML);

    /// <summary>
    /// Signature of the event indicating that the indicated assets have been selected, passed back as array of XML documents
    /// </summary>
    /// <param name="listKey">List to which the event applies</param>
    /// <param name="activatedAssetsAsXML">Assets upon which the caller has indicated satisfaction</param>
    public delegate void AssetsSelectedAsXMLEventHandler(string listKey,
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] activatedAssetsAsXML);

}
