namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx
{
    /// <summary>
    /// Event delegate when edition of the subitem is starting.
    /// </summary>
    public delegate void SubItemEventHandler(object sender,SubItemEventArgs e);

}
