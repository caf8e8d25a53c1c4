using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event that is called when any items are added
	/// </summary>
	public delegate void ItemsAddedEventHandler(ThumbnailInfo[] thumbnails);
}
