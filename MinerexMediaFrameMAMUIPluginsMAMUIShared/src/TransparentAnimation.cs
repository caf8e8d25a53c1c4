/*
 * Plays the images of an ImageList as a looping animation on a WinForms timer. Each frame is drawn
 * stretched over the whole control, on a transparent background. Start begins ticking at TickFreq
 * milliseconds, but only when a list is set. Each tick advances the frame index, wraps it and
 * repaints. Stop returns to frame 0.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared
{
    class TransparentAnimation : Control
    {
        private System.Windows.Forms.ImageList m_frameList;
        private int m_tickFreq;
        private System.Windows.Forms.Timer m_animTimer;
        private int m_frameCtr;

        public TransparentAnimation()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.Transparent;
            m_animTimer = new Timer();
            m_animTimer.Tick += new EventHandler(m_animTimer_Tick);
            m_frameCtr = 0;
        }

        void m_animTimer_Tick(object sender, EventArgs e)
        {
            // Wraps to the first frame after the last one: with 4 images the index runs 0, 1, 2,
            // 3, 0.
            m_frameCtr++;
            if (m_frameCtr >= m_frameList.Images.Count)
            {
                m_frameCtr = 0;
            }
            Invalidate();
        }

        public System.Windows.Forms.ImageList FrameList
        {
            get { return m_frameList; }
            set { 
                // Clearing the list stops the timer first. Any assignment resets to frame 0 but
                // does not start the animation.
                if (value == null)
                {
                    Stop();
                }
                m_frameList = value;
                m_frameCtr = 0;
            }
        }

        /// <summary>
        /// Interval in milliseconds. It is read only by Start, so a change takes effect on the next
        /// Start, and Timer.Interval rejects values below 1.
        /// </summary>
        public int TickFreq
        {
            get { return m_tickFreq; }
            set { m_tickFreq = value; }
        }

        public void Start()
        {
            if (m_frameList == null)
            {
                return;
            }
            m_animTimer.Interval = m_tickFreq;
            m_animTimer.Start();
        }

        public void Stop()
        {
            // The frame is reset and repainted only when a list exists. The timer is always
            // stopped.
            if (m_frameList != null)
            {
                m_frameCtr = 0;
                Invalidate();
            }
            m_animTimer.Stop();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Fills with BackColor first so the previous frame is cleared. Transparent-color
            // support lets the parent's background show through.
            using (System.Drawing.Brush b = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(b, e.ClipRectangle);
            }
            if (m_frameList != null &&
                m_frameList.Images.Count > 0)
            {
                m_frameList.Draw(e.Graphics, 0, 0, Width, Height, m_frameCtr);
            }
            base.OnPaint(e);
        }

        



    }
}
