namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
    /// <summary>
    /// A new group has been added
    /// </summary>
    public delegate void GroupAddedEventHandler(object sender, GroupChangedEventArgs e);
}
