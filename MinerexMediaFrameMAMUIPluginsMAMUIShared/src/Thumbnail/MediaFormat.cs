/*
 * Three formats; PAL_SD is 0, so it is the default value.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail
{
    public enum MediaFormat
    {
        PAL_SD,

        NTSC_SD,

        HD,
    }
}
