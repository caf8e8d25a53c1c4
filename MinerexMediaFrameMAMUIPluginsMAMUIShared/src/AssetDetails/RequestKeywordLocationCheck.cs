using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Event handler event for Request Keyword Location Check
    /// </summary>
    public delegate bool RequestKeywordLocationCheck(TemporalPoint tp);
}
