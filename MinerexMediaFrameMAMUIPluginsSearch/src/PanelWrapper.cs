/*
 * Hosts a panel in a borderless-taskbar tool window that opens without taking focus, next to an
 * owner control and optionally at a given position. Show records the owner and position before the
 * window is created, so that OnCreateControl can apply the position. After the window is shown,
 * CheckZOrder places it directly above its owner's window. A user close only hides the window and
 * detaches the owner, so the same instance can be shown again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Native;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    public class PanelWrapper : Form
    {
        #region Fields
        private IContainer components;
        private Point m_initialPos;
        private Control m_owner;
        #endregion Fields

        #region Destructor
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Destructor

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 258);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PanelWrapper";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "PanelWrapper";
            this.ResumeLayout(false);
        }

        #region Constructors
        public PanelWrapper()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Takes the window just above the owner in z-order and inserts this form behind it, which
        /// puts the form directly above its owner. Position, size, activation and owned windows are
        /// left unchanged.
        /// </summary>
        private void CheckZOrder()
        {
            if (Owner != null)
            {
                IntPtr hWnd = NativeMethods.GetWindow(Owner.Handle, (uint)Win32Constants.eGetWindowCmd.GW_HWNDPREV);
                if (hWnd != IntPtr.Zero)
                {
                    NativeMethods.SetWindowPos(
                        this.Handle,
                        hWnd,
                        0,
                        0,
                        0,
                        0,
                        (uint)(Win32Constants.eSetWindowsPosFlags.SWP_NOACTIVATE
                        | Win32Constants.eSetWindowsPosFlags.SWP_NOSIZE
                        | Win32Constants.eSetWindowsPosFlags.SWP_NOMOVE
                        | Win32Constants.eSetWindowsPosFlags.SWP_NOOWNERZORDER));
                }
            }
        }

        /// <summary>
        /// Each assignment adds another control and docks it to fill the client area.
        /// </summary>
        public Panel Panel
        {
            set
            {
                this.Controls.Add(value);
                value.Dock = DockStyle.Fill;
            }
        }

        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The fields must be set before Show, because showing creates the window and runs
        /// OnCreateControl, which reads m_initialPos. CheckZOrder runs afterwards, when a handle
        /// and an owner exist.
        /// </summary>
        public void Show(Control owner, Point initialPos)
        {
            m_owner = owner;
            m_initialPos = initialPos;
            Show(owner);
            CheckZOrder();
        }

        /// <summary>
        /// A non-null value takes effect only while the form is visible, differs from the current
        /// owner and has a Form as its top-level control. In every other case it is ignored.
        /// </summary>
        public new Control Owner
        {
            get
            {
                return base.Owner;
            }
            set
            {
                if (value == null)
                {
                    base.Owner = null;
                    return;
                }

                if (Visible && value != base.Owner && value.TopLevelControl is Form)
                {
                    //Remove current owner
                    //Explanation: as a rule the form does not allow to change the owner, but it is possible to do it. We explicitly nullify the owner. 
                    base.Owner = null;

                    //set new owner
                    base.Owner = value.TopLevelControl as Form;
                    CheckZOrder();
                }
            }
        }
        #endregion Methods

        #region Event Handlers

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // A requested position of (0,0) equals Point.Empty, so it is treated as none and the
            // default location is kept.
            if (m_initialPos != Point.Empty)
            {
                Location = m_initialPos;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Focus goes back to the owner before the form hides, so the owner keeps the input.
        /// Clearing Owner lets a later Show attach a different owner.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            //preserve focus on owner
            if (m_owner != null)
            {
                m_owner.Select();
                m_owner.Focus();
            }
            Hide();
            Owner = null;
            base.OnClosing(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancelling a user close keeps the form alive; it is only hidden, so it can be shown again.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }
        #endregion Event Handlers
    }
}
