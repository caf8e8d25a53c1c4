namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// Delegate defining the signature of ScrollEvent handlers.  Allows user of Trackbar to request it
    /// occur "silently" i.e. not fire a timebase event upon the user releasing the mouse over the trackbar.
    /// </summary>
    /// <param name="sender">Trackbar sending the Scroll event.</param>
    /// <param name="complete">if false, event was from invalid change (i.e. the change had an offset before mark-in or after mark-out)</param>
    public delegate void ScrollEventHandler(object sender, bool complete);
}
