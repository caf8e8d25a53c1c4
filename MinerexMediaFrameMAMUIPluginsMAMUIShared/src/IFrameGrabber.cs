/*
 * Declares an empty class with no state and only a parameterless constructor.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared
{
    public class IFrameGrabber
    {
        public IFrameGrabber()
        {
        }
    }
}
