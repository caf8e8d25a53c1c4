namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// The signature of the event handler that is used to handle MarkIn and MarkOut changes.
    /// </summary>
    /// <param name="sender">Seekbar object sending the event.</param>
    /// <param name="frame">Mark position (in frames)</param>
    public delegate void MarkChangedEventHandler(object sender, long frame);
}
