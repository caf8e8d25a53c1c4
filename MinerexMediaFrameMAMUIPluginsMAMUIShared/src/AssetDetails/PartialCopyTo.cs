using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for partial CopyTo.
	/// </summary>
	public delegate void PartialCopyToHandler(VideoTimeReference inPoint, VideoTimeReference outPoint, URI destContainerURI);
}
