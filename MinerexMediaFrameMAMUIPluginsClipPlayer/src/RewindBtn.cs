/*
 * Defines a HoverButton subclass that takes its four bitmaps and its tooltip text from the project
 * resources.
 */
using System.Windows.Forms;


namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class RewindBtn : HoverButton
    {
        public RewindBtn()
        {
            this.SetBitmaps(Properties.Resources.rewindu, Properties.Resources.rewindf,
                            Properties.Resources.rewindd, Properties.Resources.rewindx);
            this.SetTip(Properties.Resources.btn_Rewind);
        }
    }
}
