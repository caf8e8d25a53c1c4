using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared
{
    /// <summary>
    /// Edits a long text value (of the named field) in a multi-line box of limited length.
    /// </summary>
    public class TextEditor : Form
    {
        private TextBox m_text;
        private Button m_btnOK;
        private Button m_btnCancel;

        public TextEditor(string name, string text, int maxLen)
        {
            // Must run first: it creates the controls set below.
            InitializeComponent();
            this.Text = name;
            // Zero or a negative maxLen means no limit.
            m_text.MaxLength = maxLen > 0 ? maxLen : int.MaxValue;
            // Null is shown as an empty text.
            m_text.Text = text == null ? string.Empty : text;
            m_btnOK.Text = Resources.Button_OK;
            m_btnCancel.Text = Resources.Button_Cancel;
        }

        /// <summary>
        /// The text as edited.
        /// </summary>
        public string TextVal
        {
            get { return m_text.Text; }
        }

        /// <summary>
        /// No AcceptButton is set, so Enter in the multi-line box (AcceptsReturn) starts a new line
        /// instead of closing the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_text = new TextBox();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.SuspendLayout();
            // 
            // m_text
            // 
            this.m_text.AcceptsReturn = true;
            this.m_text.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_text.Location = new Point(12, 12);
            this.m_text.Multiline = true;
            this.m_text.ScrollBars = ScrollBars.Vertical;
            this.m_text.Size = new Size(400, 220);
            this.m_text.TabIndex = 0;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Location = new Point(256, 242);
            this.m_btnOK.Size = new Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(337, 242);
            this.m_btnCancel.Size = new Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            // 
            // TextEditor
            // 
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(424, 277);
            this.Controls.Add(this.m_text);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
