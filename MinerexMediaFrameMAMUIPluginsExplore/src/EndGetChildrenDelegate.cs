using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// Delegate for <code>EndGetChildren</code> event.
    /// </summary>
    /// <param name="sender">The object that generated the event.</param>
    /// <param name="args">The event arguments.</param>
    public delegate void EndGetChildrenDelegate(object sender, EndGetChildrenEventArgs args);
}
