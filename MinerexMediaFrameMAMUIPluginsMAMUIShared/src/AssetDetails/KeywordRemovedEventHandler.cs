using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event that is fired when a keyword is removed.
	/// </summary>
	public delegate void KeywordRemovedEventHandler(Guid kwGuid);
}
