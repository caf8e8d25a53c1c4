/*
 * Image button that hands its four state images and tooltip from the resources to HoverButton.
 */
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class ResetCTLBtn : HoverButton
    {
        public ResetCTLBtn()
            : base()
        {
            SetBitmaps(Resources.resetctlu, Resources.resetctlf, Resources.resetctld, Resources.resetctlx);
            SetTip(Resources.btn_ResetCtrlTrack);
        }
    }
}
