using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Raised when a thumbnail selected in the Clip Player
    /// </summary>
    public delegate void StoryboardItemSelectedInClipPlayer(ThumbnailInfo thumbnail);
}
