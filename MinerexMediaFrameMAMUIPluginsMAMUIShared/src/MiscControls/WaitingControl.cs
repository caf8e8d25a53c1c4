using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// This class encapsulates a linear, waiting control that has a display
    /// similar to Apple's scanning indicator: a shiny little 'pip' that
    /// swipes across a track.
    /// </summary>
    public class WaitingControl : System.Windows.Forms.Control
    {

        // Pip bitmap for steady state (a small pip)
        private Bitmap m_SmallPip;
        // Pip bitmap for the neighbours of the active pip (a medium pip)
        private Bitmap m_MediumPip;
        // Pip bitmap for the active pip (a large pip)
        private Bitmap m_BigPip;
        // Timer to tick the control to animate the display
        private Timer m_TickTimer;

        /// <summary>
        /// Kind of display style
        /// </summary>
        public enum WaitStyle
        {
            /// <summary>
            /// The Style setter and OnResize use only Circular; any value other than Circular is
            /// drawn as Linear.
            /// </summary>
            Linear = 0,
            Circular = 1
        }

        /// <summary>
        /// Container for the components such as the tick timer.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // Currently active pip
        private int m_ActivePip;
        // Number of pips to display
        private int m_PipCount;

        // WaitStyle to use
        private WaitStyle m_WaitStyle;

        /// <summary>
        /// Start the wait control animating.
        /// </summary>
        public void Start()
        {
            m_TickTimer.Start();
        }

        /// <summary>
        /// Stop the wait control animating.
        /// </summary>
        public void Stop()
        {
            m_TickTimer.Stop();
        }

        public WaitStyle Style
        {
            get { return m_WaitStyle; }
            set
            {
                m_WaitStyle = value;
                // Switching back to Linear does not recompute the pip count; it keeps 12 until the
                // next resize.
                if( Style == WaitStyle.Circular )
                {
                    m_PipCount = 12;
                }

                Invalidate();
            }
        }


        /// <summary>
        /// Create the bitmaps to represent the pips.
        /// </summary>
        /// <param name="bmp">bitmap to draw the pip onto.</param>
        void RenderPip(Bitmap bmp)
        {
            Point offset = new Point(1, 1);
            Size bmpSize = bmp.Size;

            bmpSize.Width -= 2;
            bmpSize.Height -= 2;

            //
            // Create a liquid droplet gradient for our pip.
            //
            Color startColor = Color.FromArgb(190, 255, 190);
            Color endColor = Color.FromArgb(60, 180, 60);
            Color borderColor = Color.FromArgb(6, 20, 6);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                using (GraphicsPath p = new GraphicsPath())
                {
                    p.AddEllipse(new Rectangle(offset.X,
                                               offset.Y,
                                               bmpSize.Width - 1,
                                               bmpSize.Height - 1));

                    using (PathGradientBrush br = new PathGradientBrush(p))
                    { 
                        br.CenterColor = startColor;
                        br.SurroundColors = new Color[] { endColor };
                        br.CenterPoint = new PointF(bmpSize.Width / 3, bmpSize.Height / 3);
            
                                             
                        // Fill the pip and then draw the boundary.
                        Rectangle r = new Rectangle(offset.X,
                                                offset.Y,
                                                bmpSize.Width - 1,
                                                bmpSize.Height - 1);
                        g.FillEllipse(br, r);
                        using (Pen pen = new Pen(borderColor, 1))
                        {
                            g.DrawEllipse(pen, r);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Construct a WaitingControl.
        /// </summary>
        public WaitingControl()
        {
            // Set up auto tick and create timers/components
            InitializeComponent();
		    // Must follow InitializeComponent, which creates the timer and component container
		    // that the control depends on.
		    Globals.SwitchOffCompatibleTextRendering( this );

            // Set up styles for double buffer. Makes WaitingControl tolerable when watching movies.
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.SupportsTransparentBackColor |
                          ControlStyles.OptimizedDoubleBuffer |
                          ControlStyles.AllPaintingInWmPaint,
                          true);

            // Default look and feel is a linear style with nothing in motion.
            m_WaitStyle = WaitStyle.Linear;

            // The animation does not start here; Start() must be called.
            m_ActivePip = 0;   
            
            // Set pip count for default layout
            m_PipCount = Width / 20;
        }

        /// <summary>
        /// Create the bitmaps that represent the pips.
        /// </summary>
        private void RenderPips()
        {
            //
            // Create a small pip
            //
            if (m_SmallPip == null)
            {
                // The pips are rendered once, lazily, on first paint, and then reused on every
                // frame.
                m_SmallPip = new Bitmap(6, 6);
                RenderPip(m_SmallPip);
            }

            //
            // Create a medium pip
            //
            if (m_MediumPip == null)
            {
                m_MediumPip = new Bitmap(10, 10);
                RenderPip(m_MediumPip);
            }

            //
            // Create a big pip
            //
            if (m_BigPip == null)
            {
                m_BigPip = new Bitmap(16, 16);
                RenderPip(m_BigPip);
            }
        }

        /// <summary>
        /// Calculate the coordinates for moving the circular pips.
        /// </summary>
        /// <param name="center">central point for circular motion.</param>
        /// <param name="radius">radius for circular motion.</param>
        /// <param name="angle">angle to indicate point location on circle.</param>
        /// <returns>a point defining the coordinates for the next location</returns>
        private PointF GetCoordinate(PointF center, int radius, double angle)
        {
            // Converts degrees to radians. The callers step 30 degrees per pip, so 12 pips go
            // round a full circle.
            angle = Math.PI * angle / 180.0;
            return new PointF(center.X + radius * (float)Math.Cos(angle),
                center.Y + radius * (float)Math.Sin(angle));
        }

        /// <summary>
        /// Every time the WaitingControl is exptosed or repainted, render appropriately.
        /// </summary>
        /// <param name="e">Graphics object to render onto</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            RenderPips();

            // dump the pips out at the appropriate position (active pip drawn
            // as the biggest)
            for( int i = 0; i < m_PipCount; ++i)
            {
                // Tentatively render a small pip only
                Image pip = m_SmallPip;
                if (i == m_ActivePip)
                {
                    // Currently active, so display as big pips
                    pip = m_BigPip;
                }

                // If it is adjacent to the current active or its at the end of the axis and the active
                // is at the other, display with medium pips.
                if (Math.Abs(i - m_ActivePip) == 1 ||
                    (i == 0 && m_ActivePip == (m_PipCount - 1) ||
                     m_ActivePip == 0 && i == (m_PipCount - 1)))
                {
                    pip = m_MediumPip;
                }

                if (m_WaitStyle == WaitStyle.Linear)
                {
                    // Perform linear spacing
                    e.Graphics.DrawImage(pip, 
                        new Point((i * 20) + 10 - (pip.Width / 2), 
                            Height / 2 - (pip.Height / 2)));
                }
                else
                {
                    // The radius leaves half a big pip of margin so the largest pip stays inside
                    // the width; the height is not considered.
                    PointF point = GetCoordinate(new PointF(ClientRectangle.Width / 2,
                        ClientRectangle.Height / 2),
                        ClientRectangle.Width / 2 - this.m_BigPip.Width / 2,
                        i * 30);

                    e.Graphics.DrawImage(pip, point.X - pip.Width / 2, point.Y - pip.Height / 2);                    
                }
            }
        }

        /// <summary>
        /// When the control is resized, recalculate the appropriate number of pips to display.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Display 12 pips centered around the control. Clock style.
            if (m_WaitStyle == WaitStyle.Linear)
            {
                m_PipCount = Width / 20;
            }
            else
            {
                // Circular always shows 12 pips, matching 12 steps of 30 degrees.
                m_PipCount = 12;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_TickTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // 
            // tickTimer
            // 
            this.m_TickTimer.Interval = 60;
            this.m_TickTimer.Tick += new System.EventHandler(this.tickTimer_Tick);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Handle to the timer tick. For every tick,
        /// cycle the wait pips around linearly.
        /// </summary>
        private void tickTimer_Tick(object sender, System.EventArgs e)
        {
            // Tick count for m_ActivePip.
            m_ActivePip++;
            // if the count is over the maximum number of pips, just reset it.
            if (m_ActivePip >= this.m_PipCount)
            {
                // Also catches a pip count that shrank on resize. With a count of 0, the active
                // pip stays at 0.
                m_ActivePip = 0;
            }
            // Force the wait control to do an OnPaint
            Invalidate();
        }       
    }
}
