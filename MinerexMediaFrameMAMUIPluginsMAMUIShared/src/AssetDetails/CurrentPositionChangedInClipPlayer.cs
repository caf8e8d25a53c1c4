using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Event handler event for CurrentPositionChangedInClipPlayer.
    /// </summary>
    public delegate void CurrentPositionChangedInClipPlayer(TemporalPoint tPoint);
}
