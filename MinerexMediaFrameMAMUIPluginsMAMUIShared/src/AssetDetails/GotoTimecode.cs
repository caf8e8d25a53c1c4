namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for Go To timecode.
	/// </summary>
	public delegate void GotoTimecode(string timecode);
}
