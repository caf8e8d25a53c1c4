using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;

namespace MAMUIHost
{
    /// <summary>
    /// What the windows hosting one wrapper control share: the control filling the window, a
    /// status bar, a File menu with Exit beside the control's own menu, and the reporting of a
    /// call's result.
    /// </summary>
    public class WrapperForm : Form
    {
        protected readonly ToolStripStatusLabel m_statusLabel = new ToolStripStatusLabel();
        protected readonly StatusStrip m_statusStrip = new StatusStrip();
        private Func<string> m_lastError;

        protected WrapperForm(string title, Size clientSize)
        {
            Text = title;
            ClientSize = clientSize;
            m_statusLabel.Spring = true;
            m_statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_statusStrip.Items.Add(m_statusLabel);
        }

        /// <summary>
        /// Shows the control with its menu; lastError is the control's GetLastError.
        /// </summary>
        protected void Host(Control view, ToolStripMenuItem viewMenu, Func<string> lastError)
        {
            m_lastError = lastError;
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("E&xit", null, delegate { Close(); });
            menu.Items.AddRange(new ToolStripItem[] { file, viewMenu });

            view.Dock = DockStyle.Fill;
            Controls.Add(view);
            Controls.Add(m_statusStrip);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        /// <summary>
        /// The edited text, or null when the user cancels.
        /// </summary>
        protected string Edit(string field, string value)
        {
            using (TextEditor editor = new TextEditor(field, value, 0))
                return editor.ShowDialog(this) == DialogResult.OK ? editor.TextVal : null;
        }

        /// <summary>
        /// Shows what a call did; a failed call's error, from GetLastError, also in a message box.
        /// </summary>
        protected bool Check(bool succeeded, string done)
        {
            m_statusLabel.Text = succeeded ? done : "Failed: " + m_lastError().Split('\n')[0];
            if (!succeeded)
                MessageBox.Show(this, m_lastError(), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return succeeded;
        }
    }
}
