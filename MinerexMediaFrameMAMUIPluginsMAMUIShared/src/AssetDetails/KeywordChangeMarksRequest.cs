using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event that was fired by a user to change a Keyword's Time Period.
	/// </summary>
	public delegate void KeywordChangeMarksRequestHandler(Guid g, string markIn, string markOut);
}
