/*
 * Mark-out image button with resource images and tooltip; Optimized is false, so the parent
 * background is redrawn on every paint instead of cached.
 */
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    public class MarkOutBtn:HoverButton
    {
        public MarkOutBtn()
            : base()
        {
            SetBitmaps(Resources.markoutu, Resources.markoutf, Resources.markoutd, Resources.markoutx);
            SetTip(Resources.btn_MarkOut);
            Optimized = false;
        }
    }
}
