namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	/// <summary>
	/// Event handler event for CopyTo.
	/// </summary>
	public delegate void CopyToHandler(URI destContainerURI);
}
