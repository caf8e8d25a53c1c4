/*
 * Defines a HoverButton subclass whose constructor sets four resource bitmaps and a
 * resource-string tooltip.
 */
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class Jog1BackBtn : HoverButton
    {
        public Jog1BackBtn()
        {
            this.SetBitmaps (Properties.Resources.jog1backu, Properties.Resources.jog1backf, Properties.Resources.jog1backd, Properties.Resources.jog1backx);
            this.SetTip(Properties.Resources.btn_JogBack1);
        }
    }
}
