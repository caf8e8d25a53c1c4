/*
 * Internal delegate taking one AssetEvent, visible only inside this assembly.
 */
using Minerex.MediaFrame.Subscriptions;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	internal delegate void AssetList_AssetEventDelegate(AssetEvent e);
}
