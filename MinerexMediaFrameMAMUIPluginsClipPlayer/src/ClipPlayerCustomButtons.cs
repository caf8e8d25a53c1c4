/*
 * Defines clip player buttons that differ from their HoverButton base only in the bitmaps and
 * tooltip each constructor passes to SetBitmaps and SetTip, plus a static ImageDraw helper.
 * ImageDraw's methods are independent and paint images stretched into a target rectangle on the
 * caller's Graphics.
 */
using System.Drawing;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    //====================================================
    // The PlayFromStartBtn class represents defines a
    // PlayFromStart button
    //====================================================
    class PlayFromStartBtn : HoverButton
    {
        public PlayFromStartBtn()
        {
            SetBitmaps(
                Resources.playfromstartu,
                Resources.playfromstartf,
                Resources.playfromstartd,
                Resources.playfromstartx
            );
            SetTip(Resources.btn_PlayFromStart);
        }
    }

    class CTLTrackBtn : HoverButton
    {
        public CTLTrackBtn()
        {
            // This overload takes eight bitmaps. The last four reuse the first four images in the
            // order d, d, u, x, which is the same pattern LoopOnPlaybackBtn uses.
            SetBitmaps(
                Resources.ctltracku,
                Resources.ctltrackf,
                Resources.ctltrackd,
                Resources.ctltrackx,
                Resources.ctltrackd,
                Resources.ctltrackd,
                Resources.ctltracku,
                Resources.ctltrackx
            );
            SetTip(Resources.btn_ToggleCtrlTrack);
        }
    }

    /// <summary>
    /// These helpers are stateless. Each one maps source pixels onto a rectangle at pt with size
    /// sz, so the image is scaled whenever sz differs from the source size.
    /// </summary>
    public class ImageDraw
    {
        public static void DrawImageAt(Graphics g, Image img, Point pt)
        {
            DrawImageAt(g, img, pt, img.Size);
        }
        public static void DrawCroppedImageAt(Graphics g, Image img, Rectangle crop, Point pt, Size sz)
        {
            // The crop rectangle is given in source pixels and is scaled to fill sz. For example,
            // a 10x10 crop drawn with sz 20x20 appears at double size.
            g.DrawImage(img, new Rectangle(pt.X, pt.Y, sz.Width, sz.Height), crop, GraphicsUnit.Pixel);
        }

        public static void DrawImageAt(Graphics g, Image img, Point pt, Size sz)
        {
            // When the target is wider or taller than the image, the source is shortened by one
            // pixel on that axis. For example, a 16x16 image drawn at 32x16 gives adjW 1 and adjH
            // 0, so the source (0,0,15,16) is stretched across 32x16.
            int adjW = (sz.Width > img.Width) ? 1 : 0;
            int adjH = (sz.Height > img.Height) ? 1 : 0;
            // Bilinear interpolation is set on the caller's Graphics and stays set after this call
            // returns.
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
            g.DrawImage(img,
                new Rectangle(pt.X, pt.Y, sz.Width, sz.Height),
                new Rectangle(0, 0, img.Width - adjW, img.Height - adjH),
                GraphicsUnit.Pixel);
        }

        public static void DrawTransparentImageAt(Graphics g, Image img, Point pt, Size sz, Color trans)
        {
            // Only the exact colour trans becomes fully transparent; near matches are drawn
            // unchanged. The whole image is stretched to sz using whatever interpolation mode the
            // Graphics already has.
            System.Drawing.Imaging.ColorMap[] remap = new System.Drawing.Imaging.ColorMap[1];
            remap[0] = new System.Drawing.Imaging.ColorMap();
            remap[0].OldColor = trans;
            remap[0].NewColor = Color.Transparent;
            System.Drawing.Imaging.ImageAttributes attr = new System.Drawing.Imaging.ImageAttributes();
            attr.SetRemapTable(remap);
            g.DrawImage(img,
                new Rectangle(pt.X, pt.Y, sz.Width, sz.Height),
                0, 0, img.Width, img.Height,
                GraphicsUnit.Pixel, attr);
        }

    }


    class LoopOnPlaybackBtn : HoverButton
    {
        public LoopOnPlaybackBtn()
        {
            SetBitmaps(
                Resources.looponplaybacku,
                Resources.looponplaybackf,
                Resources.looponplaybackd,
                Resources.looponplaybackx,
                Resources.looponplaybackd,
                Resources.looponplaybackd,
                Resources.looponplaybacku,
                Resources.looponplaybackx
            );
            SetTip(Resources.btn_LoopPlayback);
        }

    }

    class MarkInBtn : HoverButton
    {
        public MarkInBtn()
        {
            SetBitmaps(
                Resources.markinu,
                Resources.markinf,
                Resources.markind,
                Resources.markinx
            );
            SetTip(Resources.btn_MarkIn);

            // Optimized is cleared for this button only, while the other buttons keep their
            // HoverButton default.
            Optimized = false;
        }
    }

    class Jog1FwdBtn : HoverButton
    {
        public Jog1FwdBtn()
        {
            SetBitmaps(
                Resources.jog1forwardu,
                Resources.jog1forwardf,
                Resources.jog1forwardd,
                Resources.jog1forwardx
            );
            SetTip(Resources.btn_JogFwd1);
        }

    }

}
