using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Event handler event for AutoMark Point.
    /// </summary>
    public delegate void AutoMark(ImageVideoTimeReference ivtr);
}
