using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    #region Delegates

    /// <summary>
    /// Represents the method that will handle the PanelExpandedStateChanged event
    /// </summary>
    internal delegate void PanelExpandedStateChangedEventHandler(object sender, bool Expanded);

    /// <summary>
    /// Represents the method that will handle the PanelHeightChanging event
    /// </summary>
    internal delegate void PanelHeightChangingEventHandler(object sender, int NewHeight);

    #endregion

    /// <summary>
    /// A panel with a caption bar that can be expanded and collapsed.
    /// </summary>
    internal class ExpandablePanel : System.Windows.Forms.Panel 
    {

        #region LabelCaption Private Class

        /// <summary>
        /// The caption bar control of the panel.
        /// </summary>
        public class LabelCaption : System.Windows.Forms.Control
        {
            public LabelCaption()
            {
                SetStyle
                    (ControlStyles.UserPaint |
                    ControlStyles.ResizeRedraw |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.OptimizedDoubleBuffer,
                    true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // we don't actually want to paint anything ourselves
                base.OnPaint (e);
            }

            public new string Text
            {
                set
                {
                    base.Text = value;
                    Invalidate ();
                }
                get
                {
                    return base.Text;
                }
            }
        }

        #endregion

        #region Properties

        private int m_padding = 2;
        private int m_margin = 4;

        private bool m_expanded = true;
        /// <summary>
        /// Gets or sets a value indicating whether this panel's caption bar is in
        /// an expanded state or a collapsed state.
        /// </summary>
        public bool Expanded
        {
            get
            {
                return (m_expanded);
            }
            set
            {
                // Setting this only stores the flag. The panel is not resized and no event is
                // raised; SetExpandedState does both.
                m_expanded = value;
            }
        }

        private bool m_modified = false;
        /// <summary>
        /// Gets or sets a value indicating whether the form is modified
        /// </summary>
        public bool Modified
        {
            get { return m_modified; }
            set
            {
                m_modified = value;
                labelCaption.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the caption text.
        /// </summary>
        [
        Category("Appearance"),
        Description("The caption text.")
        ]
        public string Text
        {
            get
            {
                return labelCaption.Text;
            }
            set
            {
                labelCaption.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the foreground color used to display
        /// the caption text.
        /// </summary>
        [
        Category("Appearance"),
        Description("The foreground color used to display the caption text.")
        ]
        public Color CaptionForeColor
        {
            set
            {
                labelCaption.ForeColor = value;
            }
            get
            {
                return (labelCaption.ForeColor);
            }
        }

        /// <summary>
        /// Gets or sets the font used to display
        /// the caption text.
        /// </summary>
        [
        Category("Appearance"),
        Description("The font used to display the caption text.")
        ]
        public Font CaptionFont
        {
            set
            {
                labelCaption.Font = value;
            }
            get
            {
                return (labelCaption.Font);
            }
        }

        private Color m_captionColor = System.Drawing.SystemColors.ActiveCaption;
        /// <summary>
        /// Gets or sets the caption background color.
        /// </summary>
        [
        Category("Appearance"),
        Description("The caption background color.")
        ]
        public Color CaptionBackColor
        {
            set
            {
                m_captionColor = value;
                labelCaption.Invalidate();
            }
            get
            {
                return (m_captionColor);
            }
        }

        private Image m_captionImage = null;
        /// <summary>
        /// Gets or sets the image that will be displayed on the
        /// left hand side of the caption.
        /// </summary>
        [
        Category("Appearance"),
        Description("The image that will be displayed on the left hand side of the caption.")
        ]
        public Image CaptionImage
        {
            set
            {
                m_captionImage = value;

                // The caption height follows the image height plus padding above and below. For
                // example, a 16-pixel image gives a caption of 20 pixels. A null image leaves the
                // height as it is.
                if (value != null)
                    labelCaption.Height = value.Height + 2*m_padding;

                labelCaption.Invalidate();
            }
            get
            {
                return (m_captionImage);
            }
        }

        private Image m_hilightImage = null;
        /// <summary>
        /// Gets or sets the image that will appear when the form is modified
        /// </summary>
        [
        Category("Appearance"),
        Description("The image that will appear when the modified flag is set")
        ]
        public Image HilightImage
        {
            set
            {
                m_hilightImage = value;

                // Whichever of the caption or highlight images is set last decides the caption
                // height.
                if (value != null)
                    labelCaption.Height = value.Height + 2 * m_padding;
                labelCaption.Invalidate();

            }
            get
            {
                return (m_hilightImage);
            }
        }

        private bool m_useVisualStyles = true;
        /// <summary>
        /// Gets or sets a value indicating whether to use visual styles when rendering
        /// a panel. VisualStyles are an XP feature and will have no effect if running
        /// on another OS.
        /// </summary>
        [
        Category("Appearance"),
        Description("Whether or not to attempt to use Visual Styles in the rendering of this control")
        ]
        public bool UseVisualStyles
        {
            get
            {
                return (m_useVisualStyles);
            }
            set
            {
                m_useVisualStyles = value;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExpandablePanel()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            // Records the designer height as the full height that expanding returns to.
            // UpdateDisplayedExpandedState refreshes it before each collapse.
            m_currentPanelHeight = this.Height;

            SetStyle
                (ControlStyles.UserPaint |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);

            this.DoubleBuffered = true;

            m_useVisualStyles = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Expands or collapses this panel. Optionally animates the transition.
        /// </summary>
        /// <param name="expand">Specifies whether to expand or collapse the panel.</param>
        /// <param name="animate">Specifies whether to animate the transition.</param>
        public void SetExpandedState (bool expand, bool animate)
        {
            // Setting the same state again does nothing, so no animation runs and no event is
            // raised.
            if (m_expanded == expand)
                return;

            // The flag changes before any animation starts, so AnimationStep reads the new
            // direction from m_expanded.
            m_expanded = expand;

            UpdateDisplayedExpandedState (animate);
        }


        /// <summary>
        /// Updates the displayed expanded state to reflect the current value of
        /// Expanded.
        /// </summary>
        /// <param name="animate">Specifies whether to animate the state change.</param>
        private void UpdateDisplayedExpandedState (bool animate)
        {
            if (m_expanded == true)
            {
                if (animate)
                    animTimer.Start ();
                else
                {
                    // Jumping straight to the final step for this direction makes a single
                    // AnimationStep call apply the end height, stop the timer and raise the state
                    // event.
                    m_animStepNum = 0;
                    AnimationStep (this, System.EventArgs.Empty);
                }
            }
            else	// if we're collapsing...
            {
                // if the animation is playing, let it finish...
                if (!animTimer.Enabled)
                    m_currentPanelHeight = this.Height;
                
                if (animate)
                    animTimer.Start ();
                else
                {
                    m_animStepNum = m_numAnimSteps;
                    AnimationStep (this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Called when the animation timer ticks. Increases/decreases
        /// the panel size by the appropriate amounts.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnimationStep (object sender, System.EventArgs e)
        {
            // The step number maps to an angle from 0 to pi, so heightDelta follows a cosine ease
            // from 0 to 1. With 20 steps, step 10 gives theta pi/2 and heightDelta 0.5, halfway
            // between the full height and the caption height.
            double theta = ((double) m_animStepNum /
                            (double) m_numAnimSteps) * Math.PI;

            double heightDelta = (1 - Math.Cos(theta))/2;

            // Step 0 yields the full stored height and the last step yields the caption height.
            // For example, with a stored height of 224 and a caption of 24, step 10 gives 224 +
            // (24 - 224) * 0.5 = 124.
            int newHeight = m_currentPanelHeight + (int)
                ((double) (labelCaption.Height - m_currentPanelHeight) * heightDelta);

            // Clamps the result to the range from caption height to stored height, guarding
            // against rounding past either end.
            if (newHeight > m_currentPanelHeight)
                newHeight = m_currentPanelHeight;
            else if (newHeight < labelCaption.Height)
                newHeight = labelCaption.Height;

            if (PanelHeightChangingEvent != null)
                PanelHeightChangingEvent (this, newHeight);

            // Child controls other than the caption are shifted by the same amount the panel is
            // about to shrink or grow. This must happen before Height changes, because the shift
            // is computed from the current Height.
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                if (control == labelCaption)
                    continue;
                control.SetBounds (control.Location.X, control.Location.Y - (this.Height - newHeight), control.Width, control.Height);
            }

            this.Height = newHeight;

            // Expanding counts steps down to 0, and collapsing counts up to m_numAnimSteps. The
            // timer stops and the state event fires only when the step reaches the end for the
            // current direction.
            if (m_animStepNum == (m_expanded ? 0 : m_numAnimSteps))
            {
                animTimer.Stop ();
                OnPanelStateChanged ();
            }
            else
            {
                m_animStepNum += (m_expanded ? -1 : 1);
            }

            this.Invalidate (false);
        }

        /// <summary>
        /// Called when this panel changes state, between being expanded and collapsed.
        /// Fires PanelExpandedStateChanged.
        /// </summary>
        protected virtual void OnPanelStateChanged()
        {
            if (PanelExpandedStateChangedEvent != null)
                PanelExpandedStateChangedEvent (this, Expanded);
        }

        /// <summary>
        /// Draws the caption image.
        /// </summary>
        /// <param name="g"></param>
        /// <returns>The number of horizontal pixels this image drew over.</returns>
        private int DrawCaptionImage (Graphics g)
        {
            // Starts at the left padding, so the result is at least m_padding even with no image.
            int horizontalUsed = m_padding;

            Image capImg = m_captionImage;
            // The highlight image replaces the caption image only while the panel is modified and
            // a highlight image is set.
            if (m_modified && m_hilightImage != null)
                capImg = m_hilightImage;

            if (capImg != null)
            {
                horizontalUsed += capImg.Width + m_padding;
                g.DrawImage (capImg,
                    new Rectangle (new Point (m_padding, m_padding), capImg.Size),
                    new Rectangle (Point.Empty, capImg.Size),
                    GraphicsUnit.Pixel);
            }

            return (horizontalUsed);
        }

        /// <summary>
        /// Handles the Paint event of the LabelCaption control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelCaption_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.CompositingMode = CompositingMode.SourceOver;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            System.Drawing.Rectangle captionRect = labelCaption.Bounds;
            int yOffSet = 0;

            // increase the size of the caption bar to the height of the
            // caption image, if there is any, and if it's larger than the
            // caption bar currently is.
            if (m_captionImage != null)
            {
                // When an image is set, the part of the caption above the threshold height is
                // skipped. For example, a 32-pixel caption with a threshold of 24 gives an offset
                // of 8. Smaller captions use 0.
                yOffSet = labelCaption.Height - m_captionHeightThreshold;
                if (yOffSet < 0)
                    yOffSet = 0;

                captionRect.Offset (0, yOffSet);
                captionRect.Height -= yOffSet;
            }

            Font fnt;
            // A modified panel shows its caption underlined on top of its existing style. A new
            // Font is built in both cases, so the using block below can always dispose it.
            if (m_modified == true)
                fnt = new Font(labelCaption.Font, FontStyle.Underline | labelCaption.Font.Style);
            else
                fnt = new Font(labelCaption.Font, labelCaption.Font.Style);
            
            using (fnt)
            {
                if (VisualStyleRenderer.IsSupported && UseVisualStyles)
                {
                    // The themed caption draws the parent background through itself, so the
                    // panel's own back color is set to transparent.
                    this.BackColor = System.Drawing.Color.Transparent;
                    VisualStyleRenderer vsr = new VisualStyleRenderer
                        (VisualStyleElement.ExplorerBar.SpecialGroupHead.Normal);

                    // draw the background for the caption
                    vsr.DrawParentBackground (e.Graphics, captionRect, this);
                    vsr.DrawBackground (e.Graphics, captionRect, labelCaption.Bounds);

                    // draw the [<] or [>] button
                    if (m_expanded == true)
                    {
                        vsr = new VisualStyleRenderer ((m_amPressed ? VisualStyleElement.ExplorerBar.SpecialGroupCollapse.Pressed :
                            (m_amHot ? VisualStyleElement.ExplorerBar.SpecialGroupCollapse.Hot : VisualStyleElement.ExplorerBar.SpecialGroupCollapse.Normal)));
                    }
                    else
                    {
                        vsr = new VisualStyleRenderer
                            ((m_amPressed ? VisualStyleElement.ExplorerBar.SpecialGroupExpand.Pressed :
                             (m_amHot ? VisualStyleElement.ExplorerBar.SpecialGroupExpand.Hot : VisualStyleElement.ExplorerBar.SpecialGroupExpand.Normal)));
                    }

                    Size sz = vsr.GetPartSize (e.Graphics, captionRect, ThemeSizeType.True);
                    // The expand or collapse glyph is right-aligned inside the margin and centered
                    // vertically in the caption.
                    int caboosePosX = captionRect.Right - sz.Width - this.Margin.Horizontal;
                    int caboosePosY = captionRect.Top + (captionRect.Height/2 - sz.Height/2);
                    vsr.DrawBackground (e.Graphics, new Rectangle (caboosePosX, caboosePosY, sz.Width, sz.Height));

                    // draw the text for this caption bar
                    int horizontalUsed = DrawCaptionImage (e.Graphics);
                    Rectangle textRect = captionRect;
                    // The text width excludes the glyph, the margins on both sides and the area
                    // used by the image, so the ellipsis appears before the glyph.
                    textRect.Width = textRect.Width - (sz.Width + 2 * this.Margin.Horizontal + horizontalUsed);
                    textRect.X += horizontalUsed;
                    textRect.Y += textRect.Height/2 - labelCaption.Font.Height/2;
                    textRect.Height = labelCaption.Font.Height;

                    TextRenderer.DrawText (e.Graphics, labelCaption.Text, fnt, textRect, CaptionForeColor, 
                        TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
                }
                else
                {
                    // The non-themed path clears to the system control color first, because the
                    // rounded path leaves the corners unpainted.
                    e.Graphics.Clear (System.Drawing.SystemColors.Control);

                    // draw the background of the caption, with an XP-ish rounded upper-right hand corner.
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        // The path traces a caption with rounded upper corners using 10-pixel
                        // arcs, and a square bottom.
                        path.AddLine (captionRect.Left + 5, captionRect.Top, captionRect.Right - 10 - 1, captionRect.Top);		// top edge
                        path.AddArc (captionRect.Right - 10 - 1, captionRect.Top, 10, 10, 270, 90);				// rounded corner
                        path.AddLine (captionRect.Right, captionRect.Top + 5, captionRect.Right, captionRect.Bottom);	// right edge
                        path.AddLine (captionRect.Right, captionRect.Bottom, captionRect.Left - 1, captionRect.Bottom);	// bottom edge
                        path.AddArc (captionRect.Left, captionRect.Top, 10, 10, 180, 90);			// top left corner

                        using (SolidBrush brsh = new SolidBrush (m_captionColor))
                            e.Graphics.FillPath (brsh, path);
                    }

                    // now, draw the text
                    int horizontalUsed = DrawCaptionImage (e.Graphics);
                    // The text box spans from the end of the image to just before the
                    // expand/collapse image, with a height of the threshold minus both margins.
                    Rectangle textRect = new Rectangle (horizontalUsed, yOffSet + m_margin, labelCaption.Width - horizontalUsed - imageList.ImageSize.Width - m_margin, m_captionHeightThreshold - 2*m_margin);
                    TextRenderer.DrawText (e.Graphics, labelCaption.Text, fnt, textRect, CaptionForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);

                    // and draw the expand/collapse button
                    e.Graphics.DrawImage (imageList.Images[m_expanded ? 0 : 1],
                                          new Rectangle (captionRect.Right - imageList.ImageSize.Width - m_margin, captionRect.Top + m_margin - 1, imageList.ImageSize.Width, imageList.ImageSize.Height),
                                          new Rectangle (Point.Empty, imageList.ImageSize),
                                          GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// Handles the MouseUp event of the LabelCaption control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelCaption_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Releasing capture first ensures the caption stops receiving mouse input from outside
            // its area, whichever button was released.
            labelCaption.Capture = false;

            if (m_amPressed == true)
            {
                m_amPressed = false;
                labelCaption.Invalidate ();
            }

            if (e.Button == MouseButtons.Left)
            {
                // Toggling needs both the collapse and expand images in the list. The non-themed
                // caption paint indexes images 0 and 1.
                if (labelCaption.Bounds.Contains (e.X, e.Y) && imageList != null && imageList.Images.Count >= 2)
                {
                    SetExpandedState (!m_expanded, true);
                }
            }
        }

        /// <summary>
        /// Handles the MouseEnter event of the LabelCaption control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelCaption_MouseEnter(object sender, System.EventArgs e)
        {
            // make caption-bar label look "hot"...
            if (m_amHot == false)
            {
                m_amHot = true;
                labelCaption.Invalidate ();
            }

            // show an obvious cursor, so that it looks like it's a button
            labelCaption.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Handles the MouseLeave event of the LabelCaption control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelCaption_MouseLeave(object sender, System.EventArgs e)
        {
            // reset caption's look back to normal -- not hot...
            if (m_amHot == true)
            {
                m_amHot = false;
                labelCaption.Invalidate ();
            }

            // restore the cursor
            labelCaption.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Handles the MouseMove event of the LabelCaption control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelCaption_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (labelCaption.Capture)
            {
                Rectangle clip = labelCaption.Bounds;

                // While the mouse is captured, the pressed look follows whether the pointer is
                // over the caption, so dragging off it and back toggles the look.
                if (clip.Contains (e.X, e.Y) && m_amPressed == false)
                {
                    m_amPressed = true;
                    labelCaption.Invalidate ();
                }
                else if (labelCaption.Bounds.Contains(e.X, e.Y) == false && m_amPressed == true)
                {
                    m_amPressed = false;
                    labelCaption.Invalidate ();
                }
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the LabelCaption control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelCaption_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_amPressed == false)
            {
                m_amPressed = true;
                labelCaption.Invalidate();
                // Capture keeps MouseMove and MouseUp arriving at the caption even when the
                // pointer leaves it during a press.
                labelCaption.Capture = true;
            }
        }

        /// <summary>
        /// Walks all nested child controls so focus on any descendant can expand the panel. Passing
        /// on as false removes the same handler from each control.
        /// </summary>
        private void SetFocusHandler(Control parent, bool on)
        {
            foreach (Control child in parent.Controls)
            {
                if (on)
                    child.GotFocus += new System.EventHandler(c_GotFocus);
                else
                    child.GotFocus -= new System.EventHandler(c_GotFocus);

                if (child.Controls.Count > 0)
                    SetFocusHandler(child, on);
            }
        }

        /// <summary>
        /// Handles the VisibleChanged event of the Panel.
        /// </summary>
        /// <param name="e">An "EventArgs" that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged (e);
            // Handlers are attached when the panel becomes visible and detached when it is hidden.
            // Children added while visible are not hooked until the next visibility change.
            SetFocusHandler(this, this.Visible);
        }

        /// <summary>
        /// Handles the GotFocus event of child controls belonging to this panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c_GotFocus(object sender, EventArgs e)
        {
            // A child receiving focus while the panel is collapsed triggers an animated expand.
            if (!m_expanded)
                SetExpandedState (true, true);
        }

        /// <summary>
        /// Overrides WndProc.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Window message 0x0014 is dropped rather than passed to the base handler. OnPaint
            // fills the area below the caption itself.
            if (m.Msg == 0x0014)
                return;

            base.WndProc (ref m);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground (e);
        }

        /// <summary>
        /// Overrides the OnPaint method to draw the background and the outline.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle groupRect = this.ClientRectangle;
            Rectangle caption = labelCaption.Bounds;

            // The group area starts under the caption, which is docked at the top.
            groupRect.Y = caption.Bottom;
            groupRect.Height = groupRect.Height - labelCaption.Bounds.Bottom;

            if (VisualStyleRenderer.IsSupported && UseVisualStyles)
            {
                VisualStyleRenderer vsr = new VisualStyleRenderer (VisualStyleElement.ExplorerBar.NormalGroupBackground.Normal);
                vsr.DrawBackground (e.Graphics, groupRect);
            }
            else
            {
                // draw the background rectangle (minus the caption bar)
                using (System.Drawing.SolidBrush backBrush = new SolidBrush (this.BackColor))
                    e.Graphics.FillRectangle(backBrush, groupRect);

                // draw the border around this control -- in a 3d style...
                Pen penTop = System.Drawing.SystemPens.ButtonShadow;
                Pen penLeftRight = System.Drawing.SystemPens.ButtonHighlight;

                // Draws the left, right and bottom border lines. The top edge is covered by the
                // caption.
                e.Graphics.DrawLine (penTop, 0, 0, 0, this.Height - 1);
                e.Graphics.DrawLine (penTop, this.Width - 1, 0, this.Width - 1, this.Height - 1);
                e.Graphics.DrawLine (penTop, 0, this.Height - 1, this.Width - 1, this.Height - 1);
            }
            base.OnPaint (e);
        }
        #endregion

        #region Events

        private PanelExpandedStateChangedEventHandler PanelExpandedStateChangedEvent;
        private PanelHeightChangingEventHandler PanelHeightChangingEvent;

        [Category("State")]
        [Description("Called when panel changes from expanded to collapsed, or vice versa.")]
        public event PanelExpandedStateChangedEventHandler PanelExpandedStateChanged
        {
            // The add and remove accessors are synchronized, so concurrent subscriptions don't
            // lose handlers when combining delegates.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
            add { PanelExpandedStateChangedEvent = (PanelExpandedStateChangedEventHandler) System.Delegate.Combine(PanelExpandedStateChangedEvent, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
            remove { PanelExpandedStateChangedEvent = (PanelExpandedStateChangedEventHandler) System.Delegate.Remove(PanelExpandedStateChangedEvent, value); }
        }

        [Category("Appearance")]
        [Description("Called when the panel height is changing.")]
        public event PanelHeightChangingEventHandler PanelHeightChanging
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
            add { PanelHeightChangingEvent = (PanelHeightChangingEventHandler) System.Delegate.Combine(PanelHeightChangingEvent, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
            remove { PanelHeightChangingEvent = (PanelHeightChangingEventHandler) System.Delegate.Remove(PanelHeightChangingEvent, value); }
        }

        #endregion

        #region Windows Defined Code

        private System.ComponentModel.IContainer components;
        private LabelCaption labelCaption;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Timer animTimer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpandablePanel));
            this.labelCaption = new LabelCaption();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.animTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelCaption.ForeColor = System.Drawing.Color.Navy;
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(200, 24);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.Text = "Caption";
            this.labelCaption.TabStop = false;
            this.labelCaption.MouseLeave += new System.EventHandler(this.labelCaption_MouseLeave);
            this.labelCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelCaption_MouseDown);
            this.labelCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelCaption_MouseMove);
            this.labelCaption.MouseEnter += new System.EventHandler(this.labelCaption_MouseEnter);
            this.labelCaption.Paint += new System.Windows.Forms.PaintEventHandler(this.labelCaption_Paint);
            this.labelCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelCaption_MouseUp);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Collapse3.png");
            this.imageList.Images.SetKeyName(1, "Expand3.png");
            // 
            // animTimer
            // 
            this.animTimer.Interval = 10;
            this.animTimer.Tick += new System.EventHandler(this.AnimationStep);
            // 
            // ExpandablePanel
            // 
            this.Controls.Add(this.labelCaption);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Private Data
        private int m_currentPanelHeight;

        private bool m_amHot = false;
        private bool m_amPressed = false;

        private int m_animStepNum = 0;

        /// <summary>
        /// The number of timer ticks in a full transition. With the 10 ms interval, an animation
        /// lasts about 20 ticks.
        /// </summary>
        private int m_numAnimSteps = 20;
        /// <summary>
        /// The caption height used for text layout. It matches the designer height of the caption.
        /// </summary>
        private int m_captionHeightThreshold = 24;
        #endregion
    }
}
