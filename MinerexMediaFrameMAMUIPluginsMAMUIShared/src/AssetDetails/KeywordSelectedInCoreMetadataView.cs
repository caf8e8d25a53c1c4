using System;
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event raised when a keyword is selected in a core metadata display
	/// </summary>
	public delegate void KeywordSelectedInCoreMetadataViewEventHandler(Guid kwGuid, TemporalPoint tp);
}
