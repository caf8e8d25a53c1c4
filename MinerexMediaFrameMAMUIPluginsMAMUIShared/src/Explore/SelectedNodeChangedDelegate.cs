namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// Indicates a folder in the explorer tree has been double clicked
    /// </summary>
    public delegate void SelectedNodeChangedDelegate(string displayText, object[] children, string parentContainer);
}
