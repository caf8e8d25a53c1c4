namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
    /// <summary>
    /// A group has been renamed
    /// </summary>
    public delegate void GroupRenamedEventHandler(object sender, GroupRenamedEventArgs e);
}
