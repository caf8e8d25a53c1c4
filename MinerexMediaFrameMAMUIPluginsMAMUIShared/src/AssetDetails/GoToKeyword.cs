using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Go To Keyword.
	/// </summary>
	public delegate void GoToKeyword(Keyword keyword);
}
