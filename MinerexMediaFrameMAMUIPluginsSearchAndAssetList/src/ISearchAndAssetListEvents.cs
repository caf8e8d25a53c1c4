namespace Minerex.MediaFrame.MAMUIPlugins.SearchAndAssetList
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The events a COM host sinks from SearchAndAssetListView; the names match its events.
    /// </summary>
    [Guid("57BDC1C5-AE6E-4563-A717-518E75BBB68E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ISearchAndAssetListEvents
    {
        [DispId(1)]
        void AssetsActivatedAsXML(string listKey,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] activatedAssetsAsXML);

        [DispId(2)]
        void AssetsActivated(string listKey, object[] activatedAssets);
    }
}
