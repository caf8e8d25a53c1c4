/*
 * Delegate taking a ThumbnailInfo array, the same signature as ItemsRemovedEventHandler.
 */
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	public delegate void LoadedEventHandler(ThumbnailInfo[] thumbnails);
}
