using System;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Keyword End Changed.
	/// </summary>
	public delegate void KeywordEndChangedInClipPlayer(Guid g, VideoTimeReference vtr);
}
