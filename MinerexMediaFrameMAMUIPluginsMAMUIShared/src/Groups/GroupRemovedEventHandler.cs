namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
    /// <summary>
    /// A group has been deleted
    /// </summary>
    public delegate void GroupRemovedEventHandler(object sender, GroupChangedEventArgs e);
}
