using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Set Mark In.
	/// </summary>
	public delegate void SetMarkInHandler(ImageVideoTimeReference markInPoint);
}
