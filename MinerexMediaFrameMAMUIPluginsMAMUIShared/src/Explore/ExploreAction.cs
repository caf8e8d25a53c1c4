/*
 * Explicit values 0 through 10 fix each member's number, so reordering members leaves every value
 * unchanged.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    public enum ExploreAction
    {
        Rename = 0,

        Delete = 1,

        NewFolder = 2,

        MoveUp = 3,

        MoveDown = 4,

        Remove = 5,

        Properties = 6,

        AddToPersonalFavorites = 7,

        AddToGlobalFavorites = 8,

        Explore = 9,

        Paste = 10
    }
}
