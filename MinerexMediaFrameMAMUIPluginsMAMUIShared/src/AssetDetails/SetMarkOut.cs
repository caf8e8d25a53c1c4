using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Set Mark Out.
	/// </summary>
	public delegate void SetMarkOutHandler(VideoTimeReference markOutPoint);
}
