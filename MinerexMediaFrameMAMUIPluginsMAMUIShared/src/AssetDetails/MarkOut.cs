using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Mark Out.
	/// </summary>
	public delegate void MarkOutChangeHandler(VideoTimeReference markOutFrame);
}
