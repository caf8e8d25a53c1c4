using AuroraClipPlayer.Properties;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer;

namespace AuroraClipPlayer
{
    /// <summary>
    /// The trim button drawn over the player's lower right corner; ClipPlayer raises OnTrim with
    /// the marks when it is clicked.
    /// </summary>
    public class TrimBtn : HoverButton
    {
        public TrimBtn()
        {
            SetBitmaps(Resources.trimu, Resources.trimf, Resources.trimd, Resources.trimx);
            SetTip(Resources.btn_trim);
        }
    }
}
