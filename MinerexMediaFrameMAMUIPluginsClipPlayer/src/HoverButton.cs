using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ActiveX;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Native;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    /// <summary>
    /// Button with images, and hover/click states etc
    /// </summary>
    public class HoverButton : Control, IActiveXKeyStrokeProcessing
    {
        /// <summary>
        /// When true, the parent background is captured once into a bitmap and reused on every
        /// paint. When false, it is redrawn from the parent on each paint.
        /// </summary>
        public bool Optimized
        {
            get { return m_optimized; }
            set { m_optimized = value; }
        }
        /// <summary>
        /// Enumerate button states
        /// </summary>
        enum HoverButtonState
        {
            /// <summary>
            /// Each value is an index into m_images and must match the order SetBitmaps adds them.
            /// The toggled states are the base state plus 4, so hover (1) while toggled draws image
            /// 5.
            /// </summary>
            normal = 0,
            hover = 1,
            pressed = 2,
            disabled = 3,
            togglednormal = 4,
            toggledhover = 5,
            toggledpressed = 6,
            toggleddisabled = 7
        }
        /// <summary>
        /// Images for different states of the button
        /// </summary>
        private List<Image> m_images;
        /// <summary>
        /// Current mouse state for the button
        /// </summary>
        private HoverButtonState m_state;
        /// <summary>
        /// The setter invalidates, so every state change repaints the button.
        /// </summary>
        private HoverButtonState State
        {
            get { return m_state; }
            set { m_state = value; Invalidate(); }
        }
        /// <summary>
        /// Button constructor
        /// </summary>
        public HoverButton()
            : base()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.StandardClick | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // With double click turned off, two quick clicks raise two Click events instead of one
            // Click and one DoubleClick.
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
            this.DoubleBuffered = true;
            m_toggled = false;
            m_tip = new ToolTip();
            m_tip.ShowAlways = true;
            this.BackColor = Color.Transparent;
        }
        /// <summary>
        /// Set the tooltip text we want to associate with this button
        /// </summary>
        /// <param name="str">What we want to display in the tooltip</param>
        /// <returns>valid if it set okay, false if it failed</returns>
        public bool SetTip(string str)
        {
            m_tip.SetToolTip(this, str);

            // Always returns true.
            return (true);
        }
        bool m_optimized = true;
        /// <summary>
        /// Toggled state of the button
        /// </summary>
        private bool m_toggled;
        /// <summary>
        /// Optional tooltip associated with this button
        /// </summary>
        private ToolTip m_tip;
        /// <summary>
        /// This is a snapshot of the parent background at the client size when it was first
        /// painted. It is rebuilt only after ResetBackgroundCache clears it, so call that when the
        /// size or the parent's look changes.
        /// </summary>
        private Image m_cachedBg;
        public void ResetBackgroundCache()
        {
            m_cachedBg = null;
            this.Invalidate();
        }

        /// <summary>
        /// Set the normal buttons bitmaps into the button
        /// </summary>
        /// <param name="normal"></param>
        /// <param name="hover"></param>
        /// <param name="pressed"></param>
        /// <param name="disabled"></param>
        /// <returns></returns>
        public bool SetBitmaps(Bitmap normal, Bitmap hover, Bitmap pressed, Bitmap disabled)
        {
            // Passes nulls for the toggled set, so only the four base images are stored.
            return (SetBitmaps(normal, hover, pressed, disabled, null, null, null, null));
        }
        /// <summary>
        /// Set the bitmaps of the toggled state for the button
        /// </summary>
        /// <param name="normal"></param>
        /// <param name="hover"></param>
        /// <param name="pressed"></param>
        /// <param name="disabled"></param>
        /// <param name="togglednormal"></param>
        /// <param name="toggledhover"></param>
        /// <param name="toggledpressed"></param>
        /// <param name="toggleddisabled"></param>
        /// <returns></returns>
        public bool SetBitmaps(Bitmap normal, Bitmap hover, Bitmap pressed, Bitmap disabled, Bitmap togglednormal, Bitmap toggledhover, Bitmap toggledpressed, Bitmap toggleddisabled)
        {
            // All four base bitmaps must be non-null and the same size. Otherwise nothing is
            // replaced and false is returned. The toggled set is added only when togglednormal is
            // non-null, and only that one is checked.
            if (ValidateBitmaps(normal, hover, pressed, disabled))
            {
                // A new list replaces any images set earlier.
                m_images = new List<Image>();
                m_images.Add(normal);
                m_images.Add(hover);
                m_images.Add(pressed);
                m_images.Add(disabled);
                if (togglednormal != null)
                {
                    m_images.Add(togglednormal);
                    m_images.Add(toggledhover);
                    m_images.Add(toggledpressed);
                    m_images.Add(toggleddisabled);
                }
                // The control takes the size of the normal bitmap.
                this.Width = normal.Width;
                this.Height = normal.Height;
                return (true);
            }
            else
                return (false);
        }
        /// <summary>
        /// Simple validation of the bitmaps used in this button to ensure they are the same size
        /// </summary>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <param name="b4"></param>
        /// <returns></returns>
        private bool ValidateBitmaps(Bitmap b1, Bitmap b2, Bitmap b3, Bitmap b4)
        {
            if (b1 != null && b2 != null && b3 != null && b4 != null && b1.Width == b2.Width && b1.Width == b3.Width && b1.Width == b4.Width && b1.Height == b2.Height && b1.Height == b3.Height && b1.Height == b4.Height)
                return (true);
            else
                return (false);
        }
        /// <summary>
        /// Draw background
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (m_optimized)
            {
                if (m_cachedBg == null)
                {
                    // The bitmap is sized to the current client area. Later paints copy it pixel
                    // for pixel at that size.
                    m_cachedBg = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
                    using (Graphics g = Graphics.FromImage(m_cachedBg))
                        TransparentBackgroundRenderer.DrawParentBackground(this, g, this.ClientRectangle);
                }
                pevent.Graphics.DrawImage(m_cachedBg, ClientRectangle, new Rectangle(Point.Empty, ClientRectangle.Size), GraphicsUnit.Pixel);
            }
            else
                TransparentBackgroundRenderer.DrawParentBackground(this, pevent.Graphics, ClientRectangle);
        }
        /// <summary>
        /// Draw the button based on the current state
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Falls back to the base paint until at least four images are set. m_toggled moves the
            // index up by 4.
            if (m_images != null && m_images.Count >= 4)
                pevent.Graphics.DrawImage(m_images[(int)m_state + (m_toggled ? 4 : 0)], this.ClientRectangle, new Rectangle(Point.Empty, this.Size), GraphicsUnit.Pixel);
            else
                base.OnPaint(pevent);

            // The focus rectangle sits 2 px inside the edge and is skipped while the button is
            // pressed.
            if (m_state != HoverButtonState.pressed && this.Focused && this.ShowFocusCues)
            {
                Rectangle rect = this.ClientRectangle;
                rect.Inflate(-2, -2);
                ControlPaint.DrawFocusRectangle(pevent.Graphics, rect);
            }
        }
        /// <summary>
        /// Set the state to pressed when we hit the mouse down
        /// </summary>
        /// <param name="mevent"></param>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            Focus();
            State = HoverButtonState.pressed;
            // Capture keeps MouseMove and MouseUp coming when the pointer leaves. OnMouseMove
            // reads it to show pressed again when the pointer returns.
            Capture = true;
        }

        /// <summary>
        /// Change the state back to hover if the mouse is over the button else back to normal
        /// </summary>
        /// <param name="mevent"></param>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Releasing outside the button ends in normal, releasing inside ends in hover.
            if (this.ClientRectangle.Contains(mevent.Location))
                State = HoverButtonState.hover;
            else
                State = HoverButtonState.normal;
            Capture = false;
            base.OnMouseUp(mevent);
        }
        /// <summary>
        /// Change state to hover if mouse if over, or back to normal if not
        /// </summary>
        /// <param name="mevent"></param>
        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);
            // Moving outside changes nothing here. OnMouseLeave resets the state to normal.
            if (this.ClientRectangle.Contains(mevent.Location))
            {
                if (Capture)
                    State = HoverButtonState.pressed;
                else
                    State = HoverButtonState.hover;
            }
        }
        /// <summary>
        /// Back to normal when the mouse leaves the button
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            State = HoverButtonState.normal;
        }
        /// <summary>
        /// Back to normal when we lose focus
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            State = HoverButtonState.normal;
        }
        /// <summary>
        /// Force a re-draw after we get focus to draw focus rect - wont get drawn by default since this is a user draw control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            // The focus rectangle is drawn by OnPaint, so gaining focus must repaint.
            Invalidate();
            base.OnGotFocus(e);
        }
        /// <summary>
        /// Show the right draw state when we get enabled/disabled
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // While disabled, toggling still adds 4, which gives toggleddisabled.
            if (Enabled)
                State = HoverButtonState.normal;
            else
                State = HoverButtonState.disabled;
        }
        /// <summary>
        /// True selects the upper four images on the next paint.
        /// </summary>
        public void Toggle(bool toggle)
        {
            m_toggled = toggle;
            this.Invalidate();
        }
        /// <summary>
        /// Auto size the button
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoSize = true;
            this.ResumeLayout(false);
        }
        #region IActiveXKeyStrokeProcessing Members

        bool m_bEnableActiveXKeyStrokeProcessing;
        public bool ActiveXKeyStrokeProcessingEnabled
        {
            get { return m_bEnableActiveXKeyStrokeProcessing; }
            set { m_bEnableActiveXKeyStrokeProcessing = value; }
        }

        #endregion
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x0014:// WM_ERASEBKGND
                    // Returning 1 marks the background as erased, so Windows does not clear it
                    // before OnPaintBackground draws the parent's image.
                    m.Result = (IntPtr)1;
                    break;
                case 0x0101://WM_KEYUP:
                    // When enabled, key-up goes to the parent window and its result is returned,
                    // so a parent with a handle is required.
                    if (m_bEnableActiveXKeyStrokeProcessing)
                        m.Result = NativeMethods.SendMessage(Parent.Handle, m.Msg, m.WParam, m.LParam);
                    else
                        base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
