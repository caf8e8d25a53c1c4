namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// When an async request has completed delegate used
    /// internally to execute on the UI thread
    /// </summary>
    public delegate void EndGetChildrenDelegate(string parentContainer);
}
