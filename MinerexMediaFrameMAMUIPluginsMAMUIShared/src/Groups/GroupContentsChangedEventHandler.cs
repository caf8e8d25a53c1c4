namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
    /// <summary>
    /// Group membership has changed
    /// </summary>
    public delegate void GroupContentsChangedEventHandler(object sender, GroupChangedEventArgs e);
}
