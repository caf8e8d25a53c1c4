/*
 * Defines a HoverButton subclass whose constructor sets four resource bitmaps and a
 * resource-string tooltip.
 */
using System.Windows.Forms;


namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class Jog10BackBtn : HoverButton
    {
        public Jog10BackBtn()
        {
            this.SetBitmaps(Properties.Resources.jog10backu, Properties.Resources.jog10backf, Properties.Resources.jog10backd, Properties.Resources.jog10backx);
            this.SetTip(Properties.Resources.btn_JogBack10);
        }
    }
}
