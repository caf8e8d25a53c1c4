using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Mark In.
	/// </summary>
	public delegate void MarkInChangeHandler(ImageVideoTimeReference markInFrame);
}
