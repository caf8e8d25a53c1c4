/*
 * Play image button that hands its four state images and tooltip from the resources to
 * HoverButton.
 */
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class PlayBtn : HoverButton
    {
        public PlayBtn()
            : base()
        {
            SetBitmaps(Resources.playu, Resources.playf, Resources.playd, Resources.playx);
            SetTip(Resources.btn_Play);
        }
    }
}
