using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.ComponentSelector
{
    /// <summary>
    /// TabControl class
    /// </summary>
    public class ComponentSelectorTab : TabControl
    {
        public const UInt32 TCM_FIRST = 0x1300;
        public const UInt32 TCM_GETITEMRECT = TCM_FIRST + 10;

        public const int DROPDOWN_BUTTON_WIDTH = 8;
        public const int DROPDOWN_BUTTON_HEIGHT = 8;
        public const int LED_WIDTH = 12;

        /// <summary>
        /// Holds the index of the currently hot tab
        /// </summary>
        public int m_HotTab = -1;

        private ImageList m_StateImageList = null;

        /// <summary>
        /// public Component Designer generated variables
        /// </summary>
        private System.ComponentModel.IContainer components;
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ComponentSelectorTab()
        {
            InitializeComponent();
            DrawMode = TabDrawMode.Normal;

            MouseDown += new MouseEventHandler(
                ComponentSelectorTab_MouseDown);

            // Prevent flickering - prevent drawing background 2 times
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer,
                true);
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// OnHandleCreated
        /// </summary>
        /// <param name="e">eventargs</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The renderer's event is static, so the subscription is tied to the handle's
            // lifetime. Without removing it in OnHandleDestroyed, the static event would keep this
            // control reachable and keep invalidating it.
            HilightingTextRenderer.OnHilightChanged +=
                new HilightChangedHandler(
                    HilightingTextRenderer_OnHilightChanged);
        }

        /// <summary>
        /// OnHandleDestroyed
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // A new delegate for the same instance method compares equal, so this removes the one
            // added in OnHandleCreated.
            HilightingTextRenderer.OnHilightChanged -=
                new HilightChangedHandler(
                    HilightingTextRenderer_OnHilightChanged);
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// OnCreateControl
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // OnFontChanged needs a window handle. Calling it here pushes the initial font to the
            // native control as soon as the control is created.
            OnFontChanged(EventArgs.Empty);
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(
            IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);


        private const int WM_SETFONT = 0x30;
        private const int WM_FONTCHANGE = 0x1D;

        /// <summary>
        /// Calls WM_SETFONT and WM_FONTCHANGE
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // The font is handed to the native tab control so that its own tab sizing measures
            // with the same font used for drawing and for padding the captions. An lParam of -1 is
            // non-zero, which asks the control to redraw.
            IntPtr hFont = this.Font.ToHfont();
            SendMessage(this.Handle,
                WM_SETFONT,
                hFont,
                new IntPtr(-1));

            SendMessage(this.Handle,
                WM_FONTCHANGE,
                IntPtr.Zero,
                IntPtr.Zero);

            UpdateStyles();
        }

        /// <summary>
        /// HilightingTextRenderer_OnHilightChanged
        /// </summary>
        private void HilightingTextRenderer_OnHilightChanged()
        {
            // A highlight change affects captions drawn through HilightingTextRenderer, so the
            // whole strip is repainted.
            Invalidate();
        }

        /// <summary>
        /// ComponentSelectorTab_MouseDown
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">eventargs</param>
        private void ComponentSelectorTab_MouseDown(
            object sender,
            MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y); // mouse coordinates
            MouseButtons buttons = e.Button;
            if (buttons == MouseButtons.Left)
            {
                for (int i = 0; i < TabPages.Count; i++)
                {
                    Rectangle r = GetTabRect(i);
                    GetDrawRect(ref r);

                    // Check if the drop down arow has been clicked
                    if (CalcDropDownArrow(i, r).Contains(point))
                    {
                        TabPage tabPage = TabPages[i];
                        if ((tabPage != null) &&
                           (this.ContextMenuStrip != null))
                        {
                            // The menu opens directly under the tab's draw rectangle, left-aligned
                            // with it. The loop stops at the first tab whose arrow contains the
                            // click.
                            this.ContextMenuStrip.Show(
                                this,
                                new Point(r.Left, r.Bottom + 1));
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the ImageList containing the StateImage
        /// </summary>
        public ImageList StateImageList
        {
            get
            {
                return m_StateImageList;
            }
            set
            {
                m_StateImageList = value;
            }
        }

        /// <summary>
        /// Decreases the width of the tabRect by the Padding size
        /// </summary>
        /// <param name="tabRect">the rect of the tabpage</param>
        protected void GetDrawRect(ref Rectangle tabRect)
        {
            // Inflate with -Padding.X shrinks both sides, so the width drops by 2 * Padding.X. A
            // 100 px slot with Padding.X 6 becomes 88 px, starting 6 px further right.
            tabRect.Inflate(
                -Padding.X,
                0);
        }

        /// <summary>
        /// Decreases the width of the tabRect after drawing the Image, the
        /// drop-down arrow and the state LED, and draws the Tab text.
        /// </summary>
        /// <param name="graphics">Graphics object</param>
        /// <param name="tabIndex">index of the tabpage</param>
        /// <param name="tabRect">the rect of the tabpage</param>
        /// <param name="decorated">Whether the tabpage is selected or hot</param>
        private void DrawComponents(
            Graphics graphics,
            int tabIndex,
            Rectangle tabRect,
            bool decorated)
        {
            // Each part returns the width it used. The text rectangle is cut down by those widths
            // so the centred caption stays between the image on the left and the arrow and LED on
            // the right. A part that draws nothing returns Size.Empty and takes no room.
            Rectangle textRect = tabRect;
            Size size = DrawTabImage(
                graphics,
                tabIndex,
                tabRect);
            textRect.X += size.Width;
            textRect.Width -= size.Width;

            size = DrawDropDownArrow(
                graphics,
                tabIndex,
                tabRect,
                decorated);

            textRect.Width -= size.Width;

            size = DrawStateImage(
                graphics,
                tabIndex,
                tabRect);

            textRect.Width -= size.Width;

            DrawTabText(
                graphics,
                tabIndex,
                textRect);
        }

        /// <summary>
        /// Draw the Tab Text. Uses Hilighting Renderer
        /// </summary>
        /// <param name="graphics">Graphics object</param>
        /// <param name="index">Index of Tab Page</param>
        /// <param name="tabRect">rect of the tabpage</param>
        protected virtual void DrawTabText(
            Graphics graphics,
            int index,
            Rectangle tabRect)
        {
            URI uri = TabPages[index].Tag as URI;
            String hilightProperty = string.Empty;
            // Trim removes the spaces added by UpdateTabWidth, so the caption centres in the text
            // area instead of the padded width.
            String tabText = TabPages[index].Text.Trim();
            URIClassificationHelper iclass;
            // Pages tagged with a "metadata" URI highlight on the time code name. Material URIs
            // highlight on "Name". Every other page, including one without a URI tag, is drawn
            // with plain TextRenderer.
            if (uri != null)
            {
                if (uri.RegisteredType.Category == "metadata")
                {
                    hilightProperty = CoreMetadata.GetName(
                        PredefinedMetadata.MetadataName);
                }
                else
                {
                    iclass = new URIClassificationHelper();
                    if (iclass.IsMaterial(uri))
                    {
                        hilightProperty = "Name";
                    }
                }
            }

            TextFormatFlags txtFlags =
                TextFormatFlags.HorizontalCenter |
                TextFormatFlags.VerticalCenter |
                TextFormatFlags.NoPrefix |
                TextFormatFlags.SingleLine;
            if (hilightProperty.Length > 0)
            {
                HilightingTextRenderer.Instance.DrawText(
                    graphics,
                    tabText,
                    Font,
                    tabRect,
                    Color.Black,
                    Color.Transparent,
                    txtFlags,
                    false,
                    hilightProperty);
            }
            else
            {
                TextRenderer.DrawText(
                    graphics,
                    tabText,
                    Font,
                    tabRect,
                    Color.Black,
                    Color.Transparent,
                    txtFlags);
            }
        }

        /// <summary>
        /// Draws the tab's image
        /// </summary>
        /// <param name="graphics">Graphics object</param>
        /// <param name="index">Index of Page</param>
        /// <param name="tabRect">Tab Rectangle</param>
        /// <returns>size of the image</returns>
        protected virtual Size DrawTabImage(
                    Graphics graphics,
                    int index,
                    Rectangle tabRect)
        {
            Size sizeTabImage = Size.Empty;
            // Without an ImageList no icon is drawn and the text keeps the full left side.
            if (ImageList != null)
            {
                int imageIndex = TabPages[index].ImageIndex;
                // ImageIndex -1 means no image. The icon is drawn Padding.X inside the left edge.
                // Its reported width adds Padding.X of space before the text.
                if (imageIndex != -1)
                {
                    /*
                     * Draw the Image vertically centered.
                     * tabRect.Top is the start of the Tab Control, + tabRect.height/2  is the vertical center
                     * +ImageList.ImageSize.height/2 is half the imagelist height.
                     */
                    Point p = new Point(
                        tabRect.X + Padding.X,
                        tabRect.Top
                        + (tabRect.Height / 2 - ImageList.ImageSize.Height / 2));
                    ImageList.Draw(graphics, p, imageIndex);
                    sizeTabImage = ImageList.ImageSize;
                    sizeTabImage.Width += Padding.X;
                }
            }
            return sizeTabImage;
        }

        /// <summary>
        /// Draws the Tab's Image State
        /// </summary>
        /// <param name="graphics">Graphics object</param>
        /// <param name="index">Index of TabPage</param>
        /// <param name="tabRect">Rectangle</param>
        /// <returns>Size</returns>
        protected virtual Size DrawStateImage(
            Graphics graphics,
            int index,
            Rectangle tabRect)
        {
            // position the image away from the drop-down arrow
            Rectangle dropRect = CalcDropDownArrow(index, tabRect);
            if (dropRect.IsEmpty)
            {
                // No arrow: the LED takes the right edge of the tab instead.
                dropRect.X = tabRect.Right;
            }
            else if (VisualStyleRenderer.IsSupported && Application.RenderWithVisualStyles)
            {
                // With visual styles the arrow area is widened to the left by Padding.X - 1, as in
                // DrawDropDownArrow. This keeps the LED clear of the etched separator line drawn
                // there.
                dropRect.X -= Padding.X - 1;
                dropRect.Width += Padding.X - 1;
            }

            Size sizeTabStateImage = Size.Empty;
            if (StateImageList != null)
            {
                //// Get the tab page of that index and
                //// find its display state.
                ComponentSelectorTabPage cspage =
                        TabPages[index] as ComponentSelectorTabPage;
                //// if the display is not ignored, paint the LED
                if ((cspage != null) && (cspage.State != ComponentSelectorTabPage.DisplayState.None))
                {
                    /*
                     * Draw the LED vertically centered.
                     * tabRect.Top is the start of the Tab Control, + tabRect.height/2  is the vertical center
                     */

                    Point p = new Point(
                      dropRect.Left - Padding.X - LED_WIDTH,
                      tabRect.Y + (tabRect.Height / 2 - 6) - 1);
                    MAMUISharedResourceManager.LEDRenderer.LEDColors ledcolor =
                        MAMUISharedResourceManager.LEDRenderer.LEDColors.Red;
                    // Any state other than Online, which here can only be Offline, is drawn red.
                    if (cspage.State == ComponentSelectorTabPage.DisplayState.Online)
                    {
                        ledcolor = MAMUISharedResourceManager.LEDRenderer.LEDColors.Green;
                    }
                    else
                    {
                        ledcolor = MAMUISharedResourceManager.LEDRenderer.LEDColors.Red;
                    }

                    MAMUISharedResourceManager.LEDRenderer.DrawLED(
                        graphics,
                        p, ledcolor, LED_WIDTH);

                    // The reported width includes one Padding.X of spacing, to match the LED space
                    // reserved in UpdateTabWidth.
                    sizeTabStateImage = new Size(LED_WIDTH + Padding.X, LED_WIDTH);
                }
            }
            return sizeTabStateImage;
        }

        /// <summary>
        /// Calculate Dropdown Arrow
        /// </summary>
        /// <param name="index">Index of tab</param>
        /// <param name="tabRect">tap rect</param>
        /// <returns>rectangle</returns>
        protected virtual Rectangle CalcDropDownArrow(
            int index,
            Rectangle tabRect)
        {
            // A page without an image gets no arrow. Rectangle.Empty has zero size, so Contains is
            // false for it and clicks on such a tab never open the menu.
            if (TabPages[index].ImageIndex == -1)
            {
                return Rectangle.Empty;
            }
            Rectangle dropRect = new Rectangle();

            // The arrow box is 8 x 8. It sits Padding.X in from the right edge of the draw
            // rectangle and is centred vertically. For a 24 px tall rectangle at Top 0, Y is 12 -
            // 4 = 8.
            dropRect.Width = DROPDOWN_BUTTON_WIDTH;
            dropRect.Height = DROPDOWN_BUTTON_HEIGHT;

            // Arrow is placed at the right edge of the tab.
            dropRect.X = tabRect.Right - Padding.X - dropRect.Width;

            /*
            * Draw the dropdown vertically centered.
            * tabRect.Top is the start of the Tab Control, + tabRect.height/2  is the vertical center
            */
            dropRect.Y = tabRect.Top + (tabRect.Height / 2 - dropRect.Height / 2);
            return dropRect;
        }

        /// <summary>
        /// Draw the Dropdown arrow
        /// </summary>
        /// <param name="decorated">if tapbar is active</param>
        /// <param name="index">Index of Page</param>
        /// <param name="graphics">Graphics object</param>
        /// <param name="tabRect">Tap Rect</param>
        /// <returns>Size</returns>
        protected virtual Size DrawDropDownArrow(
            Graphics graphics,
            int index,
            Rectangle tabRect,
            bool decorated)
        {
            if (TabPages[index].ImageIndex == -1)
            {
                return Size.Empty;
            }
            Rectangle dropRect = CalcDropDownArrow(index, tabRect);

            // draw triangle
            GraphicsPath arrowPath = new GraphicsPath();
            // The triangle runs from Top+2 to Bottom-2. In the 8 px box that makes a down-pointing
            // arrow 4 px tall and 8 px wide.
            arrowPath.AddLine(
                new Point(
                    dropRect.Left,
                    dropRect.Top + 2),
                new Point(
                    dropRect.Right,
                    dropRect.Top + 2));
            arrowPath.AddLine(
                new Point(
                    dropRect.Right,
                    dropRect.Top + 2),
                new Point(
                    dropRect.Left + dropRect.Width / 2,
                    dropRect.Bottom + -2));
            arrowPath.AddLine(
                new Point(
                    dropRect.Left + dropRect.Width / 2,
                    dropRect.Bottom + -2),
                new Point(
                    dropRect.Left,
                    dropRect.Top + 2));
            graphics.FillPath(Brushes.Black, arrowPath);

            // The returned width includes the Padding.X gap between arrow and text. With Padding.X
            // 6 that is 8 + 6 = 14. With visual styles the separator area adds Padding.X - 1 more,
            // giving 19.
            dropRect.Width += Padding.X;

            if (VisualStyleRenderer.IsSupported && Application.RenderWithVisualStyles)
            {
                Rectangle sepRect = dropRect;
                sepRect.X -= Padding.X - 1;
                sepRect.Width += Padding.X - 1;
                sepRect.Y -= 1;
                sepRect.Height += 2;
                // draw normal border + line
                if (decorated)
                {
                    ControlPaint.DrawBorder3D(
                        graphics,
                        sepRect.Left,
                        sepRect.Top,
                        2,
                        sepRect.Height,
                        Border3DStyle.Etched,
                        Border3DSide.Left);
                }
                return sepRect.Size;
            }

            return dropRect.Size;
        }

        /// <summary>
        /// Draw Separator
        /// </summary>
        /// <param name="graphics">Graphics object</param>
        /// <param name="tabCtr">index of the tab</param>
        protected virtual void DrawSeparator(
            Graphics graphics,
            int tabCtr)
        {
            // With fewer than two tabs there is no gap to measure, so no separator is drawn.
            if (TabPages.Count < 2)
            {
                return;
            }
            ////as TabLength is changed the seperator
            ////has to be adjusted. It uses the diff between
            ////the left of new Tab and the Right of earlier tab
            ////to adjust the placement of the seperator.

            int placementDifference;
            // The gap between the first two native tab slots is taken as the spacing for all tabs.
            // Half of it places each separator in the middle of the gap to the right of its tab.
            // With tab 0 ending at 100 and tab 1 starting at 104, the line is drawn at Right + 2.
            Rectangle rect2 = GetTabRect(1);
            placementDifference =
                (rect2.Left - GetTabRect(0).Right) / 2;

            Rectangle tabRect = GetTabRect(tabCtr);

            ControlPaint.DrawBorder3D(
                graphics,
                tabRect.Right + placementDifference,
                tabRect.Top + 4,
                2,
                tabRect.Height - 8,
                Border3DStyle.Etched,
                Border3DSide.Left);
        }

        /// <summary>
        /// Draws flat button for the tabs
        /// </summary>
        /// <param name="graphics">Graphics object</param>
        protected virtual void DrawFlatButtonTabs(Graphics graphics)
        {
            using (SolidBrush backBrush =
                new SolidBrush(BackColor))
            {
                for (int i = 0; i < TabCount; i++)
                {
                    Border3DStyle b3dstyle;

                    Rectangle tabRect = GetTabRect(i);
                    GetDrawRect(ref tabRect);

                    VisualStyleElement elementToUse;
                    if (SelectedIndex == i)
                    {
                        b3dstyle = Border3DStyle.Sunken;
                        elementToUse = VisualStyleElement.Button.PushButton.Pressed;
                    }
                    else if (m_HotTab == i)
                    {
                        b3dstyle = Border3DStyle.RaisedInner;
                        elementToUse = VisualStyleElement.Button.PushButton.Normal;
                    }
                    else
                    {
                        b3dstyle = Border3DStyle.Flat;
                        elementToUse = VisualStyleElement.Button.PushButton.Normal;
                    }

                    backBrush.Color = SystemColors.ButtonFace;

                    // With visual styles, flat (neither selected nor hot) tabs get no background
                    // at all, so the cleared control background shows through. Without visual
                    // styles every tab is filled with ButtonFace.
                    if (VisualStyleRenderer.IsSupported && Application.RenderWithVisualStyles)
                    {
                        if (b3dstyle != Border3DStyle.Flat)
                        {
                            VisualStyleRenderer visualStyleRenderer = new VisualStyleRenderer(elementToUse);
                            visualStyleRenderer.DrawBackground(graphics, tabRect);
                        }
                    }
                    else
                    {
                        graphics.FillRectangle(backBrush, tabRect);
                        if (b3dstyle != Border3DStyle.Flat)
                        {
                            ControlPaint.DrawBorder3D(graphics, tabRect, b3dstyle);
                        }
                    }
                    // Selected and hot tabs count as decorated, which turns on the separator line
                    // beside the arrow.
                    DrawComponents(graphics, i, tabRect, b3dstyle != Border3DStyle.Flat);
                    DrawSeparator(graphics, i);
                }
            }
        }

        /// <summary>
        /// OnPaintBackground
        /// </summary>
        /// <param name="pevent">PaintEventArgs</param>
        protected override void OnPaintBackground(
            PaintEventArgs pevent)
        {
            // Because of UserPaint and AllPaintingInWmPaint, all tab drawing happens here, once
            // per paint. Clear is skipped for a transparent BackColor so the parent's background
            // stays visible.
            base.OnPaintBackground(pevent);
            if (!BackColor.Equals(Color.Transparent))
            {
                pevent.Graphics.Clear(BackColor);
            }
            DrawFlatButtonTabs(pevent.Graphics);
        }

        /// <summary>
        /// OnMouseMove event
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool foundHot = false;
            for (int i = 0; i < TabPages.Count; i++)
            {
                Rectangle tabRect = GetTabRect(i);
                GetDrawRect(ref tabRect);

                if (tabRect.Contains(e.X, e.Y))
                {
                    // The strip is invalidated only when the hot tab changes, not on every mouse
                    // move within the same tab.
                    if (m_HotTab != i)
                    {
                        m_HotTab = i;
                        Invalidate();
                    }
                    foundHot = true;
                    break;
                }
            }
            // Moving over the gaps between buttons, or off the tabs entirely, clears the hot
            // state.
            if (!foundHot && m_HotTab != -1)
            {
                m_HotTab = -1;
                Invalidate();
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// OnMouseLeave event
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            m_HotTab = -1;
            Invalidate();

            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Pads the tab text so that the tab leaves room for the image,
        /// the drop-down arrow and the state LED
        /// </summary>
        public void UpdateTabWidth(Control c)
        {
            if (c is ComponentSelectorTabPage)
            {
                ComponentSelectorTabPage page =
                    c as ComponentSelectorTabPage;

                // get the right side of the Image ans some space
                int tabLength = (ImageList != null ? ImageList.ImageSize.Width : 0) + Padding.X;
                // Space for the Down arrow and Padding.X on each side
                tabLength += DROPDOWN_BUTTON_WIDTH + Padding.X;

                // The LED space is reserved only if State is already set when the page is added.
                // Setting State later does not widen the tab.
                if (page.State != ComponentSelectorTabPage.DisplayState.None)
                {
                    tabLength += LED_WIDTH + Padding.X;
                }

                // The target is computed before measuring, so it is an absolute width. Running
                // UpdateTabWidth again on already padded text adds the room a second time.
                float tabLengthOffset = tabLength;

                StringFormat format = new StringFormat();
                format.Trimming = StringTrimming.None;
                // MeasureTrailingSpaces is needed, or the appended spaces would not add to the
                // measured width and the loop would never end.
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

                using (Graphics graphics = Graphics.FromHwnd(this.Handle))
                {
                    string paddedText = page.Text;
                    float stringLength =
                        graphics.MeasureString(paddedText,
                        this.Font,
                        int.MaxValue,
                        format).Width;

                    tabLengthOffset += stringLength;

                    // TabControl sizes a tab by its caption, so the caption is padded with spaces
                    // until its measured width reaches the text width plus the room for image,
                    // arrow and LED. With ImageSize.Width 16, Padding.X 6 and a state set,
                    // tabLength is 16+6 + 8+6 + 12+6 = 54. A 40 px caption then grows until it
                    // measures at least 94 px.
                    while (stringLength < tabLengthOffset)
                    {
                        paddedText += " ";
                        stringLength =
                            graphics.MeasureString(paddedText,
                            this.Font, int.MaxValue,
                            format).Width;
                    }

                    page.Text = paddedText;
                }

            }
            else if (c is TabPage)
            {
                (c as TabPage).Text += "        ";
            }
        }

        private void ComponentSelectorTab_ControlAdded(object sender, ControlEventArgs e)
        {
            // Padding is applied once, when the page is added as a child. Captions changed
            // afterwards are not padded again.
            UpdateTabWidth(e.Control);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // ComponentSelectorTab
            //
            this.ControlAdded += new ControlEventHandler(ComponentSelectorTab_ControlAdded);
            ResumeLayout(false);

        }
        #endregion
    }


    /// <summary>
    /// ComponentSelectorTabPage
    /// </summary>
    public class ComponentSelectorTabPage : TabPage
    {
        DisplayState m_DisplayState;

        /// <summary>
        /// ComponentSelectorTabPage
        /// </summary>
        public ComponentSelectorTabPage()
            : base()
        {
            m_DisplayState = DisplayState.None;
        }

        /// <summary>
        /// ComponentSelectorTabPage
        /// </summary>
        /// <param name="strText"></param>
        public ComponentSelectorTabPage(string strText)
            : base(strText)
        {
            m_DisplayState = DisplayState.None;
        }

        /// <summary>
        /// Get and set the visible state (shown as an LED on the tab)
        /// </summary>
        public DisplayState State
        {
            get { return m_DisplayState; }
            set { m_DisplayState = value; }
        }

        /// <summary>
        /// State of the LED next to each Tab.
        /// </summary>
        public enum DisplayState { None, Online, Offline };
    }
}
