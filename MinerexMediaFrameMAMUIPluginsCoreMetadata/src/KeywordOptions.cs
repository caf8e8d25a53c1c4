/*
 * A modal dialog that shows an AutoKeywordOptions value in its three controls and builds a fresh
 * one from them when asked. It keeps no state other than the controls themselves, so the value
 * returned depends only on what the user left in them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    /// <summary>
    /// Edits the options for new keywords: automatic numbered names from a root ('%' stands for
    /// the number) and the length of an auto-marked keyword as a timecode. Options gives a copy;
    /// the caller's object is not changed.
    /// </summary>
    public class KeywordOptions : Form
    {
        private CheckBox m_chkAutoName;
        private TextBox m_txtRoot;
        private MaskedTextBox m_txtDuration;
        private Button m_btnOK;
        private Button m_btnCancel;

        public KeywordOptions()
        {
            InitializeComponent();
            // Setting Options needs the controls to exist, so this assignment comes after
            // InitializeComponent; it fills them from a default AutoKeywordOptions.
            Options = new CoreMetadataView.AutoKeywordOptions();
        }

        public CoreMetadataView.AutoKeywordOptions Options
        {
            get
            {
                CoreMetadataView.AutoKeywordOptions options = new CoreMetadataView.AutoKeywordOptions();
                options.AutoKeywordName = m_chkAutoName.Checked;
                options.KeywordRoot = m_txtRoot.Text;
                // With the default TextMaskFormat, Text holds the mask's literal colons but no
                // prompt characters; a fully typed value looks like 00:00:05:00.
                options.MarkOutDuration = m_txtDuration.Text;
                return options;
            }
            set
            {
                m_chkAutoName.Checked = value.AutoKeywordName;
                m_txtRoot.Text = value.KeywordRoot;
                m_txtDuration.Text = value.MarkOutDuration;
            }
        }

        private void m_chkAutoName_CheckedChanged(object sender, EventArgs e)
        {
            // The root is only used for automatic names, so it can be typed only while the box is
            // checked.
            m_txtRoot.Enabled = m_chkAutoName.Checked;
        }

        private void InitializeComponent()
        {
            Label lblRoot = new Label();
            Label lblDuration = new Label();
            this.m_chkAutoName = new CheckBox();
            this.m_txtRoot = new TextBox();
            this.m_txtDuration = new MaskedTextBox();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.SuspendLayout();

            this.m_chkAutoName.Location = new Point(12, 12);
            this.m_chkAutoName.Size = new Size(300, 20);
            this.m_chkAutoName.Text = "Name new keywords automatically";
            this.m_chkAutoName.CheckedChanged += new EventHandler(this.m_chkAutoName_CheckedChanged);
            lblRoot.Location = new Point(12, 42);
            lblRoot.Size = new Size(150, 20);
            lblRoot.Text = "Name (% = number):";
            this.m_txtRoot.Location = new Point(170, 40);
            this.m_txtRoot.Size = new Size(150, 20);
            lblDuration.Location = new Point(12, 72);
            lblDuration.Size = new Size(150, 20);
            lblDuration.Text = "Auto mark duration:";
            this.m_txtDuration.Location = new Point(170, 70);
            this.m_txtDuration.Size = new Size(150, 20);
            this.m_txtDuration.Mask = "00:00:00:00";
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Location = new Point(164, 108);
            this.m_btnOK.Size = new Size(75, 23);
            this.m_btnOK.Text = "OK";
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(245, 108);
            this.m_btnCancel.Size = new Size(75, 23);
            this.m_btnCancel.Text = "Cancel";

            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(332, 143);
            this.Controls.AddRange(new Control[] { this.m_chkAutoName, lblRoot, this.m_txtRoot, lblDuration, this.m_txtDuration, this.m_btnOK, this.m_btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Keyword Options";
            this.ResumeLayout(false);
        }
    }
}
