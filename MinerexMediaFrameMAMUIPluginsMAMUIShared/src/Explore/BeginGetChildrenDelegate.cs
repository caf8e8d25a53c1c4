namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// Helper delegate for placing Asynch Load Children calls on the main thread
    /// </summary>
    public delegate void BeginGetChildrenDelegate(string displayText, string parentContainer);
}
