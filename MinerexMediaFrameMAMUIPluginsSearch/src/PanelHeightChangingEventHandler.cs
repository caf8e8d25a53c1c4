namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    /// <summary>
    /// Reports a panel's intended height as it is changing.
    /// </summary>
    internal delegate void PanelHeightChangingEventHandler(object sender, int newHeight);
}
