using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// Delegate for <code>SelectionChanged</code> event.
    /// </summary>
    /// <param name="sender">The object that generated the event.</param>
    /// <param name="args">The event arguments.</param>
    public delegate void SelectionChangedDelegate(object sender, SelectionChangedEventArgs args);
}
