using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Event handler event for Keyword Mark In.
    /// </summary>
    public delegate void AddKeywordHandler(ImageVideoTimeReference inPoint, VideoTimeReference outPoint);
}
