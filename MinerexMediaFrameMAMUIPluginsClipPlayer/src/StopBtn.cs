/*
 * Stop image button that hands its four state images and tooltip from the resources to
 * HoverButton.
 */
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class StopBtn : HoverButton
    {
        public StopBtn()
            : base()
        {
            SetBitmaps(Resources.stopu, Resources.stopf, Resources.stopd, Resources.stopx);
            SetTip(Resources.btn_Stop);
        }
    }
}
