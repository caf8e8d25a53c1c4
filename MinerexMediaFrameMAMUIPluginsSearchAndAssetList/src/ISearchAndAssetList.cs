namespace Minerex.MediaFrame.MAMUIPlugins.SearchAndAssetList
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// What a COM host calls on SearchAndAssetListView.
    /// </summary>
    [Guid("D7B8AE2A-646B-4CEE-A500-46F225766BCF"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ISearchAndAssetList
    {
        Initialize_Result Initialize();
        void Cleanup();
        void SupportsLogicalAssetDetails(bool bSupports);
    }
}
