using System;
using System.Drawing;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    /// <summary>
    /// A plug-in control with a life cycle (Initialize after creation, Cleanup before disposal)
    /// and an error panel that covers its content with a message.
    /// </summary>
    public class MAMUIControl : MAMUIManagedMenuControl
    {
        /// <summary>
        /// The error panel; null until first shown, and in Controls only while shown. A subclass
        /// that adds child controls keeps it in front (SetChildIndex 0).
        /// </summary>
        protected Control m_ErrorPanel;
        private Label m_errorLabel;

        #region IMAMUIControl Members

        public virtual void Initialize()
        {
        }

        public virtual void Cleanup()
        {
        }

        #endregion

        #region Error panel

        /// <summary>
        /// Shows message in a panel docked over the control's content, in front of every child.
        /// Calling it again while shown only changes the message.
        /// </summary>
        public void ShowErrorPanel(string message)
        {
            if (m_ErrorPanel == null)
            {
                m_errorLabel = new Label();
                m_errorLabel.Dock = DockStyle.Fill;
                m_errorLabel.TextAlign = ContentAlignment.MiddleCenter;
                m_errorLabel.ForeColor = SystemColors.GrayText;

                m_ErrorPanel = new Panel();
                m_ErrorPanel.Name = "m_ErrorPanel";
                m_ErrorPanel.Dock = DockStyle.Fill;
                m_ErrorPanel.BackColor = SystemColors.Window;
                m_ErrorPanel.Controls.Add(m_errorLabel);
            }
            m_errorLabel.Text = message;

            if (!this.Controls.Contains(m_ErrorPanel))
            {
                this.Controls.Add(m_ErrorPanel);
            }
            this.Controls.SetChildIndex(m_ErrorPanel, 0);
            m_ErrorPanel.Visible = true;
        }

        public void HideErrorPanel()
        {
            if (m_ErrorPanel != null && this.Controls.Contains(m_ErrorPanel))
            {
                this.Controls.Remove(m_ErrorPanel);
            }
        }

        #endregion

        /// <summary>
        /// The panel is disposed here too, since while hidden it is not among the children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_ErrorPanel != null)
            {
                m_ErrorPanel.Dispose();
                m_ErrorPanel = null;
            }
            base.Dispose(disposing);
        }
    }
}
