/*
 * Fast-forward image button that hands its four state images and tooltip from the resources to
 * HoverButton.
 */
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class FastFwdBtn : HoverButton
    {
        public FastFwdBtn()
            : base()
        {
            SetBitmaps(Resources.fastforwardu, Resources.fastforwardf, Resources.fastforwardd, Resources.fastforwardx);
            SetTip(Resources.btn_FastForward);
        }
    }
}
