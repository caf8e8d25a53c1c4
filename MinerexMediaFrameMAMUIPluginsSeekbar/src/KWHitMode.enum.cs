/*
 * Two keyword hit modes, selected through the ISeekbar.KWHitMode property.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    public enum KWHitMode : int
    {
        /// <summary>
        /// Zero, so an unassigned KWHitMode field defaults to Start.
        /// </summary>
        Start = 0,
        Center = 1
    }
}
