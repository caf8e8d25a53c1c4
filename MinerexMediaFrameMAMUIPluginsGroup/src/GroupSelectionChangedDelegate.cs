namespace Minerex.MediaFrame.MAMUIPlugins.Group
{
    /// <summary>
    /// Delegate for the <see cref="IGroupControl.SelectionChanged" /> event.
    /// </summary>
    /// <param name="sender">The control whose selection changed.</param>
    /// <param name="e">The selected collection.</param>
    public delegate void GroupSelectionChangedDelegate(object sender, GroupSelectionChangedEventArgs e);
}
