namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    /// <summary>
    /// Event handler event for Physical Asset Copy to Clipboard.
    /// </summary>
    public delegate void PhysicalAssetCopyToClipboardHandler();
	
}
