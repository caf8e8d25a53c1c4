namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// Asynch callback delegate to display Load Children results
    /// </summary>
    public delegate void MoreChildrenDelegate(object[] children, string parentContainer);
}
