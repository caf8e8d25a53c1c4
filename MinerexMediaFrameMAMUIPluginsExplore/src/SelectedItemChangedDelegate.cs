using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// Delegate for <see cref="SelectionChanged" /> event.
    /// </summary>
    /// <param name="selectedItem">New selected item.</param>
    public delegate void SelectedItemChangedDelegate(object selectedItem);
}
