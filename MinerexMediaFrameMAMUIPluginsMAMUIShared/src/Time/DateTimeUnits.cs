/*
 * Four units numbered 0 to 3: Day, Week, Month, Year.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time
{
    public enum DateTimeUnits
    {
        Day,

        Week,

        Month,

        Year
    }
}
