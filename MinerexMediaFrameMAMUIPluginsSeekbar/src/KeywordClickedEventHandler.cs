using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;

namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// Delegate definition for binding event handlers to respond to keyword events.
    /// </summary>
    public delegate void KeywordClickedEventHandler(object sender, KeywordInfo ki);
}
