/*
 * COM-visible dual interface that exposes the four search events, so COM clients as well as .NET
 * code can subscribe to search start, results and end.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    using System.Runtime.InteropServices;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

    [Guid("A4435B5A-4E8D-43ef-9BEB-6D37D74698C0"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ISearchControl
    {
        event LogicalAssetQueryCompletedHandler LogicalAssetQueryCompleted;
        event PhysicalAssetQueryResultHandler PhysicalAssetQueryResult;
        event BeginSearchHandler BeginSearch;
        event EndSearchHandler EndSearch;
    }
}
