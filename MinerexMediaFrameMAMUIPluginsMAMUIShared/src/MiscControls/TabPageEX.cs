/*
 * Extends TabPage with a themed background, its own hiding and showing, a one-time Load event and
 * a closeable flag. The private tc property holds the owning TabControlEX, taken from Parent on
 * handle creation or on the first Hide, and keeps one Resize subscription on it. Painting builds a
 * texture lazily from the visual style renderer, shared by all pages through static fields, and
 * SetBackBrush turns it into a brush; resizing rebuilds that brush. Hide moves the page from the
 * control's TabPages into HiddenTabs and records its index, and Show reinserts it at that index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms.VisualStyles;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    public class TabPageEX : TabPage
    {
        /// <summary>
        /// Gets or sets whether the tab page is enabled.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new bool Enabled
        {
            // Passes straight through to the base property; the new declaration only adds
            // attributes so the property is listed in the designer and the editor.
            get { return base.Enabled; } 
            set { base.Enabled = value; } 
        }

        /// <summary>Creates a new Load event.</summary>
        public event EventHandler Load;
        /// <summary>
        /// This is the owning control. It is read and written through the tc property so its Resize
        /// subscription follows it.
        /// </summary>
        private TabControlEX m_tabControl;
        /// <summary>
        /// Hide records this position and Show uses it to reinsert the page; it is 0 if Show runs
        /// before any Hide.
        /// </summary>
        private int m_pageIndex;
        /// <summary>
        /// These are static, so one brush, texture and fallback colour are shared by all TabPageEX
        /// instances. Clearing or disposing them forces the next SetBackBrush to rebuild them.
        /// </summary>
        private static Brush m_backBrush;
        private static Bitmap m_brushTexture;
        private static Color m_backColor;
        /// <summary>
        /// The placeholder is int.MaxValue, which lets the setters tell it apart from an index a
        /// caller assigns.
        /// </summary>
        private const int m_dummyImageIndex = int.MaxValue;
        private bool m_closeable = false;

        /// <summary>
        /// Gets or sets whether the tab page is closeable.
        /// </summary>
        [Category("Behavior"), Description("Indicates whether the tab page is closeable."), DefaultValue(typeof(bool),"false")]
        public bool Closeable
        {
            get { return m_closeable; }
            set
            {
                // Turning Closeable on swaps an unset index (-1) for the placeholder, and turning
                // it off swaps the placeholder back to -1. A real index such as 2 is left alone in
                // both directions.
                m_closeable = value;
                if (m_closeable && base.ImageIndex == -1)
                    base.ImageIndex = TabPageEX.m_dummyImageIndex;

                else if (!m_closeable && base.ImageIndex == TabPageEX.m_dummyImageIndex)
                    base.ImageIndex = -1;
            }
        }

        /// <summary>Gets or sets the image index for the TabPgae.</summary>
        public new int ImageIndex
        {
            get { return base.ImageIndex; }
            set
            {
                // Assigning -1 to a closeable page stores the placeholder instead, so the getter
                // then returns int.MaxValue rather than -1.
                if (value == -1 && this.Closeable)
                    base.ImageIndex = TabPageEX.m_dummyImageIndex;
                else
                    base.ImageIndex = value;
            }
        }

        /// <summary>The constructor for the class.</summary>
        public TabPageEX()
        {
            InitializeComponent();
            // User painting with double buffering and ResizeRedraw makes the page draw its own
            // background through OnPaintBackground and repaint fully on each resize.
            this.SetStyle(ControlStyles.ContainerControl |
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer , true);
            // Clears the shared texture so the next SetBackBrush regenerates it, for this page and
            // every other page.
            m_brushTexture = null;
        }

        /// <summary>The DTOR for the class.</summary>
        /// <param name="disposing">Indicates whether to dispose of certain resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The shared brush and texture are released only on explicit disposal, and both are
            // nulled so later painting by another page rebuilds them.
            if (disposing)
            {
                if (m_backBrush != null)
                    m_backBrush.Dispose();
                m_backBrush = null;
                if (m_brushTexture != null)
                    m_brushTexture.Dispose();
                m_brushTexture = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>Gets the brush texture from a VisualStyleRenderer.</summary>
        internal void GetBrushTexture()
        {
            // Renders the themed tab body part once, at its true size, into a bitmap that becomes
            // the shared texture.
            if (tc.VisualStylesEnabled)
            {
                VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.Tab.Body.Normal);

                Size size;
                using (Graphics g = this.CreateGraphics())
                    size = renderer.GetPartSize(g, this.ClientRectangle, ThemeSizeType.True);

                m_brushTexture = new Bitmap(size.Width, size.Height);

                using (Graphics g = Graphics.FromImage(m_brushTexture))
                    renderer.DrawBackground(g, new Rectangle(Point.Empty, size));

                // The top-left pixel becomes the solid colour used for non-top alignments when
                // rotation is off.
                m_backColor = m_brushTexture.GetPixel(0, 0);

                if (this.Parent != null)
                {
                    if (tc == null)
                        tc = (TabControlEX)this.Parent;
                    // With rotation on, the texture is turned to match the tab side: 180 degrees
                    // for Bottom, 270 for Left and 90 for Right. Top keeps the renderer's
                    // orientation.
                    if (tc.RotateThemedTabPageTexture)
                    {
                        if (tc.Alignment == TabAlignment.Bottom)
                            m_brushTexture.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        else if (tc.Alignment == TabAlignment.Left)
                            m_brushTexture.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        else if (tc.Alignment == TabAlignment.Right)
                            m_brushTexture.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                }
            }
        }

        /// <summary>Hides the TabPage.</summary>
        public new void Hide()
        {
            // The index and the selected tab are read before Remove, because removing the page
            // shifts later indexes and can move the selection.
            base.Hide();
            if (this.Parent != null)
            {
                if (tc == null)
                    tc = (TabControlEX)this.Parent;
                if (tc.TabPages.Contains(this))
                {
                    TabPage tp = tc.SelectedTab;
                    m_pageIndex = tc.TabPages.IndexOf(this);
                    tc.HiddenTabs.Add(this);
                    tc.TabPages.Remove(this);
                    // If the hidden page was selected, the control picks the next enabled tab;
                    // otherwise the previous selection is restored.
                    if (tp == this)
                        tc.SelectedTab = tc.GetNextEnabledTab(false, true);
                    else
                        tc.SelectedTab = tp;
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.UseVisualStyleBackColor = true;
            this.ResumeLayout(false);
        }

        /// <summary>Raises the BackColorChanged event.</summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            // The parent is invalidated so it redraws with the new colour; nothing happens while
            // the page has no parent.
            base.OnBackColorChanged(e);
            if (this.Parent != null)
                this.Parent.Invalidate();
        }

        /// <summary>Raises the ForeColorChanged event.</summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            if (this.Parent != null)
                this.Parent.Invalidate();
        }

        /// <summary>Raises the HandleCreated event.</summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Hooking runs only while tc is unset, so Load is wired once. The cast throws
            // InvalidCastException if the parent is not a TabControlEX, and leaves tc null when
            // there is no parent.
            if (this.tc == null)
            {
                this.VisibleChanged += new EventHandler(OnLoad);
                this.tc = (TabControlEX)this.Parent;
            }
        }

        /// <summary>Raises the Load event.</summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private void OnLoad(object sender, EventArgs e)
        {
            // Load fires on the first VisibleChanged after the hook, then the handler unhooks
            // itself. A delegate built from the same method and target compares equal, so removing
            // a new instance works.
            if (Load != null)
                Load(this, EventArgs.Empty);
            this.VisibleChanged -= new EventHandler(this.OnLoad);
        }

        /// <summary>Raises the PaintBackground event.</summary>
        /// <param name="pevent">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The themed brush is used only when visual styles are on, no background image is set,
            // and the back colour matches the control's or is fully transparent (alpha 0).
            if (tc != null && tc.VisualStylesEnabled && this.BackgroundImage == null &&
                (BackColor.Equals(tc.BackColor) || BackColor.A == 0))
            {
                SetBackBrush();
                pevent.Graphics.FillRectangle(m_backBrush, pevent.Graphics.VisibleClipBounds);
            }
            else
            {
                // Otherwise the parent's background is painted under the page. Translating by
                // -Left and -Top maps parent coordinates onto this page, and the container
                // restores the transform afterwards.
                GraphicsContainer c = pevent.Graphics.BeginContainer();
                PaintEventArgs e = new PaintEventArgs(pevent.Graphics, this.Bounds);
                pevent.Graphics.TranslateTransform(-this.Left, -this.Top);
                InvokePaintBackground(this.Parent, e);
                pevent.Graphics.EndContainer(c);
            }
        }

        /// <summary>Raises the Resize event.</summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The brush is rebuilt on resize only for a created, themed page with the control's
            // colour and no background image, because the rotated brush's size depends on the page
            // size.
            if (tc != null && this.Created)
                if (tc.VisualStylesEnabled)
                {
                    Color c = this.BackColor;
                    if (c.Equals(tc.BackColor) && this.BackgroundImage == null)
                        SetBackBrush();
                }
        }

        /// <summary>Sets the brush for the TabPage.</summary>
        private void SetBackBrush()
        {
            // No brush is built without a live owning control.
            if (tc == null || tc.IsDisposed)
                return;

            // The texture is created lazily on first use, or after the constructor or Dispose
            // cleared it, and the old brush is disposed before it is replaced.
            if (m_brushTexture == null)
                GetBrushTexture();
            if (m_backBrush != null)
                m_backBrush.Dispose();
            // Without rotation, Top alignment tiles the texture and every other alignment fills
            // with the sampled solid colour.
            if (!tc.RotateThemedTabPageTexture)
            {
                if (tc.Alignment == TabAlignment.Top)
                    m_backBrush = new TextureBrush(m_brushTexture);
                else
                    m_backBrush = new SolidBrush(m_backColor);
            }
            else
            {
                Bitmap b;
                // With rotation, the bitmap is stretched along the axis away from the tabs to at
                // least the page size: the height grows for Top or Bottom, the width for Left or
                // Right.
                if (tc.Alignment == TabAlignment.Top || tc.Alignment == TabAlignment.Bottom)
                    b = new Bitmap(m_brushTexture.Width, Math.Max(m_brushTexture.Height, this.Height));
                else
                    b = new Bitmap(Math.Max(m_brushTexture.Width, this.Width), m_brushTexture.Height);
                using (Graphics g = Graphics.FromImage(b))
                {
                    switch (tc.Alignment)
                    {
                        case TabAlignment.Bottom:
                            // Bottom aligns the texture with the page's bottom edge. For a
                            // 400-pixel texture on a 300-pixel page the bitmap is 400 high and is
                            // drawn at y = 300 - 400 = -100; when the page is taller the offset is
                            // 0.
                            g.DrawImage(m_brushTexture, 0, this.Height - b.Height, b.Width, b.Height + 1);
                            break;
                        case TabAlignment.Left:
                            g.DrawImage(m_brushTexture, 0, 0, b.Width + 1, b.Height);
                            break;
                        case TabAlignment.Right:
                            // Right aligns with the page's right edge in the same way, using width
                            // instead of height.
                            g.DrawImage(m_brushTexture, this.Width - b.Width, 0, b.Width + 1, b.Height);
                            break;
                        default:
                            g.DrawImage(m_brushTexture, 0, 0, b.Width, b.Height);
                            break;
                    }
                }
                m_backBrush = new TextureBrush(b);
                b.Dispose();
            }
        }

        /// <summary>Displays the TabPage.</summary>
        public new void Show()
        {
            // The parameterless Show always passes select as true.
            Show(true);
        }

        /// <summary>Displays the TabPage.</summary>
        /// <param name="select">Indicates whether to focus the TabPage.</param>
        public new void Show(bool select)
        {
            // Nothing happens without a live control, or when the page is already in TabPages.
            if (tc == null || tc.IsDisposed)
                return;
            TabPage tp = tc.SelectedTab;
            if (!tc.TabPages.Contains(this))
            {
                if (tc.HiddenTabs.Contains(this))
                    tc.HiddenTabs.Remove(this);
                // Reinsertion uses the index Hide recorded. With select false the earlier
                // selection is put back; with select true the selection is left as InsertTabPage
                // sets it.
                tc.InsertTabPage(this, m_pageIndex);
                if (!select)
                    tc.SelectedTab = tp;
            }
        }

        /// <summary>Handles the Resize event of the TabControlEX when the TabControlEX
        /// has VisualStylesEnabled.</summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">An EventArgs that contains the event data</param>
        private void tc_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>Gets or sets the TabControl.</summary>
        private TabControlEX tc
        {
            get { return m_tabControl; }
            set
            {
                // The old control's Resize handler is removed before switching, so a page keeps at
                // most one subscription.
                if (m_tabControl != null)
                    m_tabControl.Resize -= new EventHandler(this.tc_Resize);
                m_tabControl = value;
                if (m_tabControl != null)
                    m_tabControl.Resize += new EventHandler(this.tc_Resize);
            }
        }
    }
}
