/*
 * Delegates for the search notifications: logical results, physical results together with a flag,
 * and the start and end of a search, flagged as physical or not.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

    public delegate void LogicalAssetQueryCompletedHandler(object[] findResults);
    public delegate void PhysicalAssetQueryResultHandler(object[] findResults, bool bMore);
    public delegate void BeginSearchHandler(bool physical);
    public delegate void EndSearchHandler(bool physical);
}
