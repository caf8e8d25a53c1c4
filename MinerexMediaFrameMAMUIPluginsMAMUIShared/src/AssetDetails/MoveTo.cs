namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for MoveTo.
	/// </summary>
	public delegate void MoveToHandler(URI destContainerURI);
}
