/*
 * Four members; Today is 0, so an unset value reads Today.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time
{
    public enum DateTimeSpecificationType
    {
        Today,
        PastRelativeRange,
        FutureRelativeRange,
        SpecificDate
    }
}
