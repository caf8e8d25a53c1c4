using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Storyboard element selected 
	/// </summary>
	public delegate void StoryboardElementSelectedHandler(object sender,VideoTimeReference selectedStoryboardElement);
}
