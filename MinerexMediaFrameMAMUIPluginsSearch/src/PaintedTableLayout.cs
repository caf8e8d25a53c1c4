using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    /// <summary>
    /// A table layout panel that paints its background in the visual style colour.
    /// </summary>
    internal class PaintedTableLayout : TableLayoutPanel
    {
        private Brush styleBrush;

        /// <summary>
        /// Indicates whether the control paints its background in the visual style colour
        /// when Visual Styles are supported.  The default is TRUE
        /// </summary>
        public bool UseVisualStyles {
            get { return useVisualStyles; }
            set { useVisualStyles = value; }
        }

        /// <summary>
        /// User sets this property TRUE if we use X-Style /Visual style
        /// This property is used in OnPaint function.
        /// </summary>
        private bool useVisualStyles = true;

        /// <summary>
        /// Constructor for this Class
        /// </summary>
        public PaintedTableLayout()
        {
            // UserPaint with Opaque means the default background erase is skipped. OnPaint has to
            // fill every clip rectangle itself, or stale pixels remain.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);

        }
        
        /// <summary>
        /// Disposes of the brush whenever the theme changed message has arrived,
        /// which tells us that the user has changed the Theme setting.
        /// </summary>
        /// <param name="m">An instance  holding information about the Windows message to be processed.</param>
        protected override void WndProc(ref Message m) {
            // This is the theme-change message. The cached brush holds a colour sampled from the
            // old theme, so it is dropped and rebuilt on the next paint.
            if (m.Msg == 0x31a) {
                //User has changed the theme setting. So dispoing brush and we will create new brush in OnPaint.
                if (styleBrush != null)
                {
                    styleBrush.Dispose();
                }
                styleBrush = null;

                //Invalidating control so that control is repainted.
                Invalidate();


            }
            base.WndProc (ref m);
        }

        /// <summary>
        /// Overrides mehod called by the system to render the contents of the drawing Surface
        /// </summary>
        /// <param name="e">a PaintEventArgs that contiains the event data</param>
        protected override void OnPaint(PaintEventArgs e) {
            
            //If we use X-Style then need to care about X-Styled painting.
            if ( VisualStyleRenderer.IsSupported && useVisualStyles ) {
                // Size of the scratch bitmap the theme background is rendered into. Only one pixel
                // of it is sampled.
                int size=16;

                //need to create new brush if null
                if (styleBrush==null) {
                    using (Bitmap BackHorizontalGradient = new Bitmap(size, size)) {
                        using( Graphics g = Graphics.FromImage(BackHorizontalGradient) ) {
                            VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.ExplorerBar.HeaderBackground.Normal);
                            renderer.DrawBackground(g, new Rectangle(0, 0, size, size));
                        }
                        // Samples the top-centre pixel, which is (8, 0) for size 16, and uses it
                        // as a flat colour. The gradient rendered into the bitmap is reduced to
                        // that single colour.
                        styleBrush = new SolidBrush(BackHorizontalGradient.GetPixel(size/2, 0));
                    }
                }
                // The brush is kept between paints and is released only on a theme change.
                e.Graphics.FillRectangle(styleBrush, e.ClipRectangle);
            } else {
                //We are not using X-Style so we need to take back-color for filling in background.
                using (Brush normalBackBrush = new SolidBrush(BackColor)) {
                    e.Graphics.FillRectangle(normalBackBrush, e.ClipRectangle);
                }
            }
            // Runs after the fill so that base painting and Paint handlers draw on top of the
            // background.
            base.OnPaint (e);
        }
    }
}
