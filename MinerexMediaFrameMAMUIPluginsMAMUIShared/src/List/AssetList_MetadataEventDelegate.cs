/*
 * Internal delegate taking a MetadataEvent and a LogicalAsset, returning nothing.
 */
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	internal delegate void AssetList_MetadataEventDelegate(MetadataEvent e, LogicalAsset la);
}
