using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Add to Storyboard
	/// </summary>
	public delegate void AddToStoryboardHandler(ImageVideoTimeReference storyboardFrame);
}
