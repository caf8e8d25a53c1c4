/*
 * Defines a HoverButton subclass that takes its four bitmaps and its tooltip text from the project
 * resources.
 */
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class ReloadBtn : HoverButton
    {
        public ReloadBtn()
        {
            this.SetBitmaps(Properties.Resources.reloadu, Properties.Resources.reloadf,
                            Properties.Resources.reloadd, Properties.Resources.reloadx);
            this.SetTip(Properties.Resources.btn_ReloadMedia);
        }
    }
}
