using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Set Thumbnail.
	/// </summary>
	public delegate void SetThumbnailHandler(ImageVideoTimeReference thumbnailFrame);
}
