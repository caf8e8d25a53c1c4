using System.Drawing;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    /// <summary>
    /// A recording lamp that shows the on or off LED image scaled to the control.
    /// </summary>
    class RecordIndicator : Control
    {
        /// <summary>
        /// On and Off LED
        /// </summary>
        bool m_recording;

        /// <summary>
        /// Toggles the state on - off (red - blank)
        /// </summary>
        public bool Recording
        {
            get { return m_recording; }
            // Setting it repaints the lamp.
            set { m_recording = value; this.Invalidate(); }
        }

        /// <summary>
        /// Indicatir constructor
        /// </summary>
        public RecordIndicator()
            : base()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BackColor = Color.Transparent;
            this.DoubleBuffered = true;
        }
        /// <summary>
        /// Just paint the right LED
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The source rectangle comes from LED_off, so LED_on is expected to be the same size.
            e.Graphics.DrawImage(Recording ? Resources.LED_on : Resources.LED_off, this.ClientRectangle, new Rectangle(Point.Empty, Resources.LED_off.Size), GraphicsUnit.Pixel);
        }
    }
}
