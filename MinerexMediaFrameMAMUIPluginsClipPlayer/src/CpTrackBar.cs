/*
 * A horizontal slider control that draws, in order, a track image stretched to the control's
 * width, optional tick marks and a thumb image, all over a copy of the parent's background. The
 * user drags the thumb with the mouse, and each move sets the value directly. Notification is
 * delayed: a drag starts a 20 ms timer, and its tick raises ValueChanged once with whatever the
 * value is by then, so several moves inside one interval produce one event. OnPaint stores the
 * thumb rectangle, and OnMouseDown later hit-tests against it. Setting Value from code only
 * repaints and raises no event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Native;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ActiveX;


namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class CpTrackBar : Control, IActiveXKeyStrokeProcessing
    {
        #region IActiveXKeyStrokeProcessing Members

        /// <summary>
        /// When true, WndProc sends WM_KEYUP to the parent window instead of handling it here.
        /// </summary>
        bool m_bEnableActiveXKeyStrokeProcessing;
        public bool ActiveXKeyStrokeProcessingEnabled
        {
            get { return m_bEnableActiveXKeyStrokeProcessing; }
            set { m_bEnableActiveXKeyStrokeProcessing = value; }
        }

        #endregion

        /// <summary>
        /// Style bits that the CreateParams override clears from the window style.
        /// </summary>
        private const int WS_CLIPCHILDREN = 0x02000000;
        private const int WS_CLIPSIBLINGS = 0x04000000;

        /// <summary>
        /// Raised only from the timer tick after a mouse drag, never by the Value setter.
        /// </summary>
        public event ValueChangedHandler ValueChanged;
        public event EventHandler Scroll;
        #region Designer Variables

        int m_value;
        /// <summary>
        /// Minimum must stay below Maximum, because the thumb position, the tick spacing and the
        /// drag mapping all divide by their difference.
        /// </summary>
        int m_minimum = -10;
        int m_maximum = 10;
        int m_tickHeight = 2;
        int m_majorTickHeight = 3;
        int m_tickFrequency = 1;
        Color m_tickColor = Color.Gray;
        /// <summary>
        /// The field starts at TickStyle.None, so by default no ticks are drawn and the thumb is
        /// not pushed down.
        /// </summary>
        TickStyle m_tickStyle; //see Properties for default value
        /// <summary>
        /// Horizontal distance from the thumb's left edge to the point where the drag began, so the
        /// thumb keeps that grip offset while it moves.
        /// </summary>
        float mouseStartPos = -1;
        #endregion
        bool leftButtonDown;//to keep track of whether the left mouse button is down or not.

        //For custom drawing of the Track bar control
        #region Rectangle Variables

        Rectangle m_trackRect; //the slider rectangle

        Rectangle m_thumbRect; //the button rectangle

        /// <summary>
        /// The track image is scaled to the control's width, while the thumb is drawn at its own
        /// size unless it has to be clipped vertically.
        /// </summary>
        Image m_slider = Resources.ShuttleBar;
        Image m_thumb = Resources.ShuttleBarCursor;

        /// <summary>
        /// Groups the drag's value changes into at most one ValueChanged per interval.
        /// </summary>
        Timer m_valueChangeTimer;

        #endregion

        public TickStyle TickStyle
        {
            // Does not invalidate, so a new style shows only at the next repaint.
            set { m_tickStyle = value; }
            get { return m_tickStyle; }
        }

        public int Minimum
        {
            // Neither bound setter clamps the current value into the new range.
            set { m_minimum = value; Invalidate(); }
            get { return m_minimum; }
        }
        public int Maximum
        {
            set { m_maximum = value; Invalidate(); }
            get { return m_maximum; }
        }

        /// <summary>
        /// Public changed to force a re-draw when the value changes on the player.
        /// </summary>
        public int Value
        {
            set { m_value = value; Invalidate(); }
            get { return m_value; }
        }
        public int TickFrequency
        {
            set
            {
                // The tick loop steps by this value, so it has to be positive.
                m_tickFrequency = value;
            }
            get { return m_tickFrequency; }
        }

        public CpTrackBar():base()
        {
            // User painting with a transparent back colour, so the parent background drawn in
            // OnPaintBackground shows through around the images.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffered = true;
            this.BackColor = Color.Transparent;
            //For generating change events on timer.
            m_valueChangeTimer = new Timer();
            m_valueChangeTimer.Interval = 20;
            m_valueChangeTimer.Tick += new EventHandler(m_valueChangeTimer_Tick);
        }
        /// <summary>
        /// Fires once after a drag move started the timer, reports the latest value and stops. The
        /// next changed move starts it again, and a pending tick still delivers the final value
        /// after the drag ends.
        /// </summary>
        void m_valueChangeTimer_Tick(object sender, EventArgs e)
        {
            if (this.ValueChanged != null)
            {
                ValueChanged(this, m_value);
            }
            m_valueChangeTimer.Stop();
        }

        /// <summary>
        /// Needed to suppress some of the default window styles applied to contols
        /// when a transparent background is specified - since we are using a user draw control.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Turn off clip children and siblings.
                // This will cause some flicker during re-paints.
                cp.Style &= ~WS_CLIPCHILDREN;
                cp.Style &= ~WS_CLIPSIBLINGS;
                // Clearing ExStyle drops every extended window style, not just the two clip bits.
                cp.ExStyle = 0;
                return cp;
            }
        }
        /// <summary>
        /// Needed to suppress a standard Windows message that interferes with drawing the control background.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Returning 1 reports the background as already erased, so Windows does not paint
                // over what OnPaintBackground draws.
                case 0x0014://WM_ERASEBKGND
                    m.Result = (IntPtr)1;
                    break;
                case 0x0101://WM_KEYUP:
                    // The forwarded message's result is the one the parent returns.
                    if (m_bEnableActiveXKeyStrokeProcessing)
                        m.Result = NativeMethods.SendMessage(this.Parent.Handle, m.Msg, m.WParam, m.LParam);
                    else
                        base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// Draw transparent background only - no other painting to avoid flicker
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            TransparentBackgroundRenderer.DrawParentBackground(this, pevent.Graphics, this.ClientRectangle);
        }
        /// <summary>
        /// Draws the slider track.
        /// </summary>
        private void DrawSliderTrack(Graphics g)
        {
            CalcTrackRect();
            g.DrawImage(m_slider, m_trackRect, new Rectangle(0, 0, m_slider.Width,
                m_slider.Height), GraphicsUnit.Pixel);
        }
        private void CalcTrackRect()
        {
            // Full width and vertically centred. For example, a 30 px high control with a 10 px
            // slider image gives a track top of 15 - 5 = 10.
            m_trackRect = new Rectangle(0, (ClientRectangle.Height / 2) - (m_slider.Height / 2),
                ClientRectangle.Width, m_slider.Height);
        }
        private void CalcThumbRect()
        {
            CalcTrackRect();
            double ratio;
            double thumbOffset;
            int thumbWidth = m_thumb.Width;
            int thumbHeight = m_thumb.Height;

            // Integer halving; a 15 px thumb gives 7 + 1 = 8.
            thumbOffset = (thumbWidth / 2) + 1;

            //5 is the pixel offset set in the bitmap for the thumb.
            ratio = (m_trackRect.Width - thumbWidth - 5) / (double)(m_maximum - m_minimum);

            // Worked example: track 200 px, thumb 15 px, range -10..10. The ratio is (200 - 15 -
            // 5) / 20 = 9 px per unit, so value 0 gives nX = 10 * 9 + 8 = 98.
            int nX = (int)((m_value - m_minimum) * ratio + thumbOffset);

            //vertical position of the thumb
            int nY = m_trackRect.Top + (m_trackRect.Height / 2) - (m_thumb.Height / 2);
            // Any tick style moves the thumb down by 4 + tickHeight (6 px by default), TopLeft
            // included.
            if (m_tickStyle != TickStyle.None)
            {
                nY += 4 + m_tickHeight;
            }
            // If the thumb sticks out above the control, its height shrinks by twice the overflow,
            // it is pinned at y = 1, and its width becomes half the new height.
            if (nY < 1)
            {
                thumbHeight -= 2 * -nY;
                nY = 1;
                thumbWidth = thumbHeight / 2;
            }
            else if (nY + m_thumb.Height >= this.ClientRectangle.Height)
            {
                // If it sticks out below, the height shrinks by the overflow. Only when Minimum is
                // non-zero is the thumb also lifted, so that its bottom sits 6 px above the
                // control's bottom.
                thumbHeight -= (nY + m_thumb.Height - this.ClientRectangle.Height);
                // Workaround to make sure thumb looks good
                // in shuttle variable speed mode.
                if (this.Minimum != 0)
                {
                    nY = this.ClientRectangle.Height - thumbHeight - 6;
                }
            }

            // nX is the thumb centre, so half the width is subtracted. Continuing the example: 1 +
            // 0 + 98 - 7 = 92.
            m_thumbRect = new Rectangle(1 + m_trackRect.Left + nX - (thumbWidth / 2), nY,
                thumbWidth, thumbHeight);

        }

        private void DrawThumb(Graphics g)
        {
            CalcThumbRect();
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // Pixels of magenta (255, 0, 255) in the thumb image are drawn as transparent. The
            // interpolation mode is restored afterwards because the Graphics object belongs to the
            // paint call.
            ImageDraw.DrawTransparentImageAt(g, m_thumb, m_thumbRect.Location, m_thumbRect.Size, Color.FromArgb(255, 0, 255));
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
        }
        /// <summary>
        /// Drawing the track bar ticks based on the 
        /// TickStyle, TickFrequency, and TickHeight properties
        /// </summary>
        private void DrawTicks(Graphics g)
        {
            try
            {
                int y1, y2, y3, y4;
                // y1 to y2 is a minor tick and y3 to y4 a major one. BottomRight starts 4 px below
                // the track and grows downward; TopLeft ends 4 px above it and grows upward.
                if (m_tickStyle == TickStyle.BottomRight)
                {
                    y1 = m_trackRect.Bottom + 4;
                    y2 = y1 + m_tickHeight;
                    y3 = y1;
                    y4 = y1 + m_majorTickHeight;
                }
                else if (m_tickStyle == TickStyle.TopLeft)
                {
                    y2 = m_trackRect.Top - 4;
                    y1 = y2 - m_tickHeight;
                    y4 = y2;
                    y3 = y2 - m_majorTickHeight;
                }
                else
                {
                    // Other styles would give zero-length lines at the top, but OnPaint only calls
                    // this method for TopLeft or BottomRight.
                    y1 = 0;
                    y2 = 0;
                    y3 = 0;
                    y4 = 0;
                }

                // A track 201 px wide with range -10..10 gives 200 / 20 = 10 px per unit, which
                // puts the last tick at the track's left edge + 201.
                double ratio = (double)(m_trackRect.Width - 1) / (m_maximum - m_minimum);

                int x1 = m_trackRect.Left, lineY, startY;

                // If Maximum - Minimum is not a multiple of the frequency, the loop stops short of
                // Maximum and no tick is drawn there.
                for (int i = m_minimum; i <= m_maximum; i += m_tickFrequency)
                {
                    // Minimum, Maximum and zero get the longer major tick. Zero is only drawn when
                    // stepping from Minimum lands on it exactly.
                    if ((i == m_minimum) || (i == m_maximum) || (i == 0))
                    {
                        lineY = y4;
                        startY = y3;
                    }
                    else
                    {
                        lineY = y2;
                        startY = y1;
                    }
                    g.DrawLine(new Pen(m_tickColor),
                        new Point(x1 + (int)((i - m_minimum) * ratio) + 1, startY),
                        new Point(x1 + (int)((i - m_minimum) * ratio) + 1, lineY));
                }
            }
            catch { }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Repaints so the focus rectangle appears or disappears.
            Invalidate();
        }
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            CalcThumbRect();
            //draw the track
            DrawSliderTrack(e.Graphics);
            //draw the ticks
            if (m_tickStyle == TickStyle.TopLeft || m_tickStyle == TickStyle.BottomRight)
            {
                DrawTicks(e.Graphics);
            }
            //draw the Thumb
            DrawThumb(e.Graphics);
            // The focus rectangle is inset 1 px so it stays inside the client area.
            if (this.Focused && this.ShowFocusCues)
            {
                Rectangle rect = this.ClientRectangle;
                rect.Inflate(-1,-1);
                ControlPaint.DrawFocusRectangle(e.Graphics, rect);
            }
        }
        //mouse events
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
            Point mouseHit = new Point(e.X, e.Y);
            // Only a press inside the thumb rectangle from the last paint starts a drag. Which
            // mouse button was pressed is not checked.
            if (m_thumbRect.Contains(mouseHit) && !leftButtonDown)
            {
                leftButtonDown = true;
                // Capture keeps move and up messages coming while the pointer is outside the
                // control.
                Capture = true;
                mouseStartPos = mouseHit.X - m_thumbRect.X;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any button release ends the drag.
            leftButtonDown = false;
            Capture = false;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point mouseHit = new Point(e.X, e.Y);
            int maxRange, offset = 0;
            int oldValue;
            if (leftButtonDown)
            {
                // The same travel width that CalcThumbRect uses, so pointer pixels map onto values
                // at the thumb's own scale.
                maxRange = m_trackRect.Width - m_thumb.Width - 5;
                if (maxRange != 0)
                {
                    // The new thumb left edge is scaled to the range. With range 20, maxRange 180,
                    // grip 5 and the pointer at x = 95: (95 - 5) * 20 / 180 = 10, so the value is
                    // -10 + 10 = 0. The fraction is truncated toward zero.
                    offset = (int)((mouseHit.X - mouseStartPos) *
                        (m_maximum - m_minimum) / maxRange);
                }
                oldValue = m_value;
                m_value = m_minimum + offset;
                // The value is clamped so that dragging past either end pins it at the bound.
                if (m_value < m_minimum)
                    m_value = m_minimum;
                if (m_value > m_maximum)
                    m_value = m_maximum;
                if (oldValue != m_value)
                {
                    // The timer is not restarted while it runs, so the pending tick keeps its
                    // original 20 ms deadline.
                    if (!m_valueChangeTimer.Enabled)
                    {
                        m_valueChangeTimer.Start();
                    }
                    Invalidate();
                }
            }
        }
    }
}
