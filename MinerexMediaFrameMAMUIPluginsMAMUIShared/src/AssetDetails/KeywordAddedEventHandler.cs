using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event that a Keyword was added.
	/// </summary>
	public delegate void KeywordAddedEventHandler(KeywordInfo keyword);
}
