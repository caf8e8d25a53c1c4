/*
 * A clickable strip drawn over a copy of its parent's background, with a picture scaled to full
 * height on the left and, along its bottom 21 pixels, a coloured band holding a text label and a
 * right-aligned state image. Mouse, focus, key and enabled events update a private State, and
 * every State change repaints the control. Toggle picks the expanded or collapsed variant of the
 * state image. SetModified swaps the left picture and underlines the label. The parent background
 * is captured once into a bitmap, and that bitmap is rebuilt only after ResetBackgroundCache,
 * which a size change also calls.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    public class AdvancedSettingsButton : Control
    {
        /// <summary>
        /// Chooses the "_c" variants of the state images in OnPaint; it is set only through Toggle.
        /// </summary>
        private bool m_toggled;
        /// <summary>
        /// When true, OnPaint draws the label underlined.
        /// </summary>
        private bool m_mod;
        /// <summary>
        /// Parent background captured at the current client size; it is null until the first
        /// background paint after a reset.
        /// </summary>
        private Image m_cachedBg;
        private AdvancedSettingsButtonState m_state;
        /// <summary>
        /// Computed on the first paint and then kept for the control's lifetime, so later theme
        /// changes do not update it.
        /// </summary>
        private Brush m_brushColor;

        /// <summary>
        /// Every assignment repaints the control, even when the value has not changed.
        /// </summary>
        private AdvancedSettingsButtonState State
        {
            get { return m_state; }
            set
            {
                m_state = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Assigns BackgroundImage, which OnPaint scales to full height, so this or another
        /// assignment must happen before the first paint.
        /// </summary>
        public void SetModified(bool mod)
        {
            if (mod)
            {
                BackgroundImage = Minerex.MediaFrame.MAMUIPlugins.Search.Properties.Resources.binoculars_hi;
            }
            else
            {
                BackgroundImage = Minerex.MediaFrame.MAMUIPlugins.Search.Properties.Resources.binoculars;
            }
            m_mod = mod;
        }

        /// <summary>
        /// When true, the parent background is copied once into m_cachedBg rather than fetched from
        /// the parent on every paint.
        /// </summary>
        private bool m_optimized = true;
        public AdvancedSettingsButton()
        {
            // UserPaint with double buffering lets OnPaint draw everything flicker-free, and
            // SupportsTransparentBackColor is what allows the Transparent BackColor set below.
            SetStyle(ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw |
                     ControlStyles.StandardClick |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);
            // Quick repeated clicks are not treated as double-clicks.
            SetStyle(ControlStyles.StandardDoubleClick, false);
            DoubleBuffered = true;

            m_toggled = false;
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Call this whenever the parent's appearance under the control changes; otherwise the
        /// stale bitmap keeps being drawn.
        /// </summary>
        public void ResetBackgroundCache()
        {
            if (m_cachedBg != null)
            {
                m_cachedBg.Dispose();
            }
            m_cachedBg = null;
            Invalidate();
        }

        public void Toggle(bool toggle)
        {
            m_toggled = toggle;
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (m_optimized == true)
            {
                // The bitmap takes the client size at that moment, which is why OnSizeChanged
                // clears it.
                if (m_cachedBg == null)
                {
                    m_cachedBg = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);

                    using (Graphics g = Graphics.FromImage(m_cachedBg))
                    {
                        TransparentBackgroundRenderer.DrawParentBackground(this, g, ClientRectangle);
                    }
                }
                pevent.Graphics.DrawImage(m_cachedBg, ClientRectangle, new Rectangle(Point.Empty, ClientRectangle.Size), GraphicsUnit.Pixel);
            }
            else
            {
                // Uncached path: the parent is asked to draw straight onto this paint surface each
                // time.
                TransparentBackgroundRenderer.DrawParentBackground(this, pevent.Graphics, ClientRectangle);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Rectangle rcStrechChildControl = ClientRectangle;
            // The band covers the bottom 21 pixels; with a client height of 50 it starts at Y 29.
            rcStrechChildControl.Y = rcStrechChildControl.Bottom - 21;
            rcStrechChildControl.Height = 21;
            Rectangle rc = rcStrechChildControl;

            if (m_brushColor == null)
            {
                // Paints a themed group header into a 16x16 bitmap and samples its centre pixel to
                // get a flat fill colour.
                if (Application.RenderWithVisualStyles == true)
                {
                    Color colorPixel;
                    using (Bitmap bmp = new Bitmap(16, 16))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.ExplorerBar.SpecialGroupHead.Normal);
                            renderer.DrawBackground(g, new Rectangle(0, 0, 16, 16));
                        }
                        colorPixel = bmp.GetPixel(8, 8);
                    }
                    m_brushColor = new SolidBrush(colorPixel);
                }
                else
                {
                    // Without visual styles a shared system brush is used instead of a new one.
                    m_brushColor = SystemBrushes.ActiveCaption;
                }
            }

            pevent.Graphics.FillRectangle(m_brushColor, rcStrechChildControl);

            Image img = Minerex.MediaFrame.MAMUIPlugins.Search.Properties.Resources.nh_nc;

            // Hover picks the "h_" images and every other state, pressed and disabled included,
            // picks "nh_"; m_toggled then selects "_c" or "_nc".
            if (m_state == AdvancedSettingsButtonState.hover)
            {
                if (m_toggled == true)
                {
                    img = Minerex.MediaFrame.MAMUIPlugins.Search.Properties.Resources.h_c;
                }
                else
                {
                    img = Minerex.MediaFrame.MAMUIPlugins.Search.Properties.Resources.h_nc;
                }
            }
            else
            {
                if (m_toggled == true)
                {
                    img = Minerex.MediaFrame.MAMUIPlugins.Search.Properties.Resources.nh_c;
                }
                else
                {
                    img = Minerex.MediaFrame.MAMUIPlugins.Search.Properties.Resources.nh_nc;
                }
            }
            // Right-aligned 2 pixels from the band's right edge and centred vertically in the
            // band.
            pevent.Graphics.DrawImage(img, new Rectangle(rc.Right - (img.Width + 2), rc.Top + rc.Height / 2 - img.Height / 2, img.Width, img.Height), new Rectangle(Point.Empty, img.Size), GraphicsUnit.Pixel);

            // Reserves the left 40 and right 20 pixels; in a band 200 wide the text spans x 40 to
            // 180 and is cut off with an ellipsis.
            rc.X += 40;
            rc.Width -= 60;

            Font font = null;
            if (m_mod == true)
            {
                // A new Font is made on every paint and disposed right after drawing, so the
                // control's own Font is left untouched.
                font = new Font(Font, Font.Style | FontStyle.Underline);
            }
            else
            {
                font = new Font(Font, Font.Style);
            }
            using (font)
            {
                TextRenderer.DrawText(pevent.Graphics, Text, font, rc, ForeColor, Color.Transparent, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }

            // The focus rectangle is drawn 1 pixel inside the band, and only when not pressed.
            if (m_state != AdvancedSettingsButtonState.pressed && Focused == true && ShowFocusCues == true)
            {
                rcStrechChildControl.Inflate(-1, -1);
                ControlPaint.DrawFocusRectangle(pevent.Graphics, rcStrechChildControl);
            }

            // Scaled to the full client height with its aspect ratio kept; a 32x32 image on a
            // 48-high control is drawn 48x48 at the top-left.
            pevent.Graphics.DrawImage(BackgroundImage, new Rectangle(0, 0, (int)(BackgroundImage.Width * ((float)ClientRectangle.Height / (float)BackgroundImage.Height)), ClientRectangle.Height), new Rectangle(Point.Empty, BackgroundImage.Size), GraphicsUnit.Pixel);

            base.OnPaint(pevent);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A new size invalidates the cached background bitmap.
            ResetBackgroundCache();
            base.OnSizeChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            State = AdvancedSettingsButtonState.pressed;
            // Capturing the mouse means OnMouseUp arrives even if the button is released outside
            // the control.
            Capture = true;
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Releasing inside leaves the control hovered; releasing outside returns it to normal.
            if (ClientRectangle.Contains(mevent.Location) == true)
            {
                State = AdvancedSettingsButtonState.hover;
            }
            else
            {
                State = AdvancedSettingsButtonState.normal;
            }
            Capture = false;
            base.OnMouseUp(mevent);
        }

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);
            // Moves outside the bounds change nothing here, so a captured drag keeps its last
            // state until mouse up or leave.
            if (ClientRectangle.Contains(mevent.Location) == true)
            {
                if (Capture == true)
                {
                    State = AdvancedSettingsButtonState.pressed;
                }
                else
                {
                    State = AdvancedSettingsButtonState.hover;
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            State = AdvancedSettingsButtonState.normal;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Losing focus also clears a pressed or hover look.
            State = AdvancedSettingsButtonState.normal;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Repaints so the focus rectangle appears.
            Invalidate();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Enter and Space raise Click, which gives keyboard activation.
            if ((e.KeyChar == '\r') || (e.KeyChar == ' '))
            {
                base.OnClick(EventArgs.Empty);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (Enabled == true)
            {
                State = AdvancedSettingsButtonState.normal;
            }
            else
            {
                State = AdvancedSettingsButtonState.disabled;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // For the erase-background message, returning 1 reports the erase as done, so the
            // background is drawn only in OnPaintBackground during painting.
            if (m.Msg == 0x0014)
            {
                m.Result = new IntPtr(1);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        private enum AdvancedSettingsButtonState
        {
            normal,
            hover,
            pressed,
            disabled,
            togglednormal,
            toggledhover,
            toggledpressed,
            toggleddisabled
        }
    }
}
