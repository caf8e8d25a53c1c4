using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;

namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// Delegate definition for binding handlers to responf to storyboard marker events.
    /// </summary>
    public delegate void SBMarkerClickedEventHandler(object sender, ThumbnailInfo ti);
}
