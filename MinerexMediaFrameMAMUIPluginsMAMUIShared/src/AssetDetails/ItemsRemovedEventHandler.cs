/*
 * Delegate that passes an array of ThumbnailInfo and returns nothing.
 */
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	public delegate void ItemsRemovedEventHandler(ThumbnailInfo[] thumbnails);
}
