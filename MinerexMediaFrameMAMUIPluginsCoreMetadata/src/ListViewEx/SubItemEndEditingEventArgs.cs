namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx
{
    /// <summary>
    /// Event delegate when edition of the subitem is finished.
    /// </summary>
    public delegate void SubItemEndEditingEventHandler(object sender,SubItemEndEditingEventArgs e);

}
