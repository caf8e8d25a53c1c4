using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Current Position.
	/// </summary>
	public delegate ImageVideoTimeReference CurrentPositionRequest();
}
