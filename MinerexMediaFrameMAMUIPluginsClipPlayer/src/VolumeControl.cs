/*
 * Declares a delegate for handlers that receive a timecode as object.
 */
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    public delegate void ChangeTimecodeHandler(object timecode);
}
