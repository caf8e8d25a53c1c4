/*
 * Modal prompt for a new name: the caller sets InvalidChars, Name and optionally Prompt, shows the
 * form and reads Name after OK. Invalid characters are blocked twice: KeyPress discards typed ones
 * and TextChanged strips any that arrive otherwise, for instance by paste. Set InvalidChars before
 * Name, since the Name setter raises TextChanged, which strips only the characters known then. OK
 * stays enabled only while the trimmed text is not empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    /// <summary>
    /// Asks for the new name of an asset or folder. Characters the asset manager does not accept
    /// cannot be typed or pasted, and OK needs a name that is not blank.
    /// </summary>
    public class RenameAssetDlg : Form
    {
        private Label m_labelPrompt;
        private TextBox m_textName;
        private Button m_btnOK;
        private Button m_btnCancel;
        /// <summary>
        /// Starts empty, so nothing is blocked until InvalidChars is set.
        /// </summary>
        private List<char> m_invalidChars = new List<char>();

        public RenameAssetDlg()
        {
            InitializeComponent();
            this.Text = Resources.RenameAsset_Title;
            m_labelPrompt.Text = Resources.RenameAsset_Label;
            m_btnOK.Text = Resources.Button_OK;
            m_btnCancel.Text = Resources.Button_Cancel;
            // The box starts empty, so OK starts disabled.
            UpdateButtons();
        }

        /// <summary>
        /// Characters that may not appear in the name.
        /// </summary>
        public char[] InvalidChars
        {
            get { return m_invalidChars.ToArray(); }
            // Null becomes an empty list; the getter returns a copy, so changing that array does
            // not change the list.
            set { m_invalidChars = new List<char>(value == null ? new char[0] : value); }
        }

        /// <summary>
        /// The name shown for editing; after OK, the name entered.
        /// </summary>
        public new string Name
        {
            // Hides Form.Name with the text box contents; code reaching the form as a Control
            // still gets the control name.
            get { return m_textName.Text; }
            set { m_textName.Text = value; }
        }

        /// <summary>
        /// The text above the name box.
        /// </summary>
        public string Prompt
        {
            get { return m_labelPrompt.Text; }
            set { m_labelPrompt.Text = value; }
        }

        private void InitializeComponent()
        {
            this.m_labelPrompt = new Label();
            this.m_textName = new TextBox();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.SuspendLayout();
            // 
            // m_labelPrompt
            // 
            this.m_labelPrompt.Location = new Point(12, 9);
            this.m_labelPrompt.Size = new Size(330, 18);
            // 
            // m_textName
            // 
            this.m_textName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_textName.Location = new Point(12, 30);
            this.m_textName.Size = new Size(330, 20);
            this.m_textName.TabIndex = 0;
            this.m_textName.TextChanged += new EventHandler(m_textName_TextChanged);
            this.m_textName.KeyPress += new KeyPressEventHandler(m_textName_KeyPress);
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Location = new Point(186, 62);
            this.m_btnOK.Size = new Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(267, 62);
            this.m_btnCancel.Size = new Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            // 
            // RenameAssetDlg
            // 
            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(354, 97);
            this.Controls.Add(this.m_labelPrompt);
            this.Controls.Add(this.m_textName);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void m_textName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only characters in the list are swallowed; Backspace and other keys pass unless
            // listed.
            if (m_invalidChars.Contains(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Also strips invalid characters that arrive by paste.
        /// </summary>
        private void m_textName_TextChanged(object sender, EventArgs e)
        {
            string text = m_textName.Text;
            foreach (char c in m_invalidChars)
            {
                // Removes every occurrence of each invalid character.
                text = text.Replace(c.ToString(), string.Empty);
            }
            // Reassigning raises TextChanged again, but that pass finds nothing to strip, so the
            // recursion stops after one level.
            if (text != m_textName.Text)
            {
                // Clamped to the shorter text: "ab/c" with the caret at 4 and '/' invalid becomes
                // "abc" with the caret at 3.
                int caret = Math.Min(m_textName.SelectionStart, text.Length);
                m_textName.Text = text;
                m_textName.SelectionStart = caret;
            }
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // A name of only spaces leaves OK disabled.
            m_btnOK.Enabled = m_textName.Text.Trim().Length > 0;
        }
    }
}
