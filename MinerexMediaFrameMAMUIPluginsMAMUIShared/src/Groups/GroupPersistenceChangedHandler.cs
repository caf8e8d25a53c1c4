namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
    /// <summary>
    /// A group has become persistent (in the db)
    /// </summary>
    public delegate void GroupPersistenceChangedEventHandler(object sender, GroupChangedEventArgs e);
}
