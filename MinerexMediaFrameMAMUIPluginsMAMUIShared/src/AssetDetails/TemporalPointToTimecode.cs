namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Event handler event for converting a TemporalPoint to a timecode string.
    /// </summary>
    public delegate string TemporalPointToTimecode( TemporalPoint tp );
}
