namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    /// <summary>
    /// Event handler event for Logical Asset Copy to Clipboard.
    /// </summary>
    public delegate void LogicalAssetCopyToClipboardHandler();

}
