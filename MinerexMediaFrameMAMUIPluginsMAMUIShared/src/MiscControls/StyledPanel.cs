/*
 * Draws a one-pixel border in BorderColor around the panel's edge, after the normal panel
 * painting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// Panel with a flat one-pixel border (children sit inside it when Padding is 1).
    /// </summary>
    public class StyledPanel : Panel
    {
        private Color m_borderColor = SystemColors.ControlDark;

        public StyledPanel()
        {
            // ResizeRedraw repaints the whole panel on resize, so an old border line is not left
            // inside it. Double buffering stops the border from flickering.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(m_borderColor))
            {
                // DrawRectangle covers width plus one pixels, so a 100x50 panel is outlined from 0
                // to 99 and from 0 to 49.
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
