/*
 * Defines a HoverButton subclass that is configured entirely in its constructor with four resource
 * bitmaps and a tooltip string.
 */
using System.Windows.Forms;


namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class Jog10FwdBtn : HoverButton
    {
        public Jog10FwdBtn()
        {
            this.SetBitmaps(Properties.Resources.jog10forwardu, Properties.Resources.jog10forwardf,
                Properties.Resources.jog10forwardd, Properties.Resources.jog10forwardx);
            this.SetTip(Properties.Resources.btn_JogFwd10);
        }
    }
}
