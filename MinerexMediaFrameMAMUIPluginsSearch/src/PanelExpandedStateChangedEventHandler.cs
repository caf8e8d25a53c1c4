namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    /// <summary>
    /// Reports a panel's new expanded or collapsed state to listeners.
    /// </summary>
    internal delegate void PanelExpandedStateChangedEventHandler(object sender, bool expanded);
}
