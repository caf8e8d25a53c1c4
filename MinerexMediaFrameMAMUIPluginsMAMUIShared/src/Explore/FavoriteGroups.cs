/*
 * Unknown is 0x0, so an unset FavoriteGroups value reads Unknown.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    public enum FavoriteGroups
    {
        Unknown = 0x0,
        Global = 0x1,
        Personal = 0x2,
    }
}
