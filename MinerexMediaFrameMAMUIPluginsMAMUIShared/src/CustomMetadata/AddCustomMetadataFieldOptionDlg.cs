/*
 * Asks the user for a single text value and hands it back through FieldOption. The OK button is
 * enabled only while the text box is non-empty, which is checked on each key release. Clicking OK
 * copies the text into FieldOption, and the DialogResult values set on the OK and Cancel buttons
 * close the form. Enter and Escape reach those buttons through AcceptButton and CancelButton.
 * Captions are loaded from resources after the layout is built.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;



namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CustomMetadata
{
	/// <summary>
	/// This class provides a dialog to add a custom metadata field option.
	/// </summary>
	public class AddCustomMetadataFieldOptionDlg : Form
	{
		/// <summary>
		/// Stays null after Cancel unless the caller set FieldOption beforehand.
		/// </summary>
		private string m_strFieldOption;

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TextBox m_textFieldOptionName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button m_btnCancel;
		/// <summary>
		/// Its DialogResult of OK closes the dialog, and OK_Click runs on that same click, so
		/// FieldOption is already filled when the caller sees OK.
		/// </summary>
		private System.Windows.Forms.Button m_btnOK;

		public string FieldOption
		{
			get { return m_strFieldOption; }
			set { m_strFieldOption = value; }
		}

		public AddCustomMetadataFieldOptionDlg()
		{
			// Set before InitializeComponent so the designer's resource lookups already use the
			// current culture.
			Resources.Culture = Application.CurrentCulture;

			InitializeComponent();

            // Reading the resources again here fetches the strings for the culture chosen above.
            label3.Text = Resources.AddCustomMetadataFieldOption_DialogDirections;
            label1.Text = Resources.AddCustomMetadataFieldOption_ValueLabel;

            m_btnCancel.Text = Resources.Button_Cancel;
            m_btnOK.Text = Resources.Button_OK;
            this.Text = Resources.AddCustomMetadataFieldOption_DialogLabel;

			// OK starts disabled so an empty option cannot be confirmed before any key is typed.
			m_btnOK.Enabled = false;
		}

		#region events

		private void OK_Click(object sender, EventArgs e)
		{
			// Text is taken as typed, without trimming, so whitespace-only values pass.
			this.FieldOption = m_textFieldOptionName.Text;
		}

		private void FieldOptionName_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void FieldOptionName_KeyUp(object sender, KeyEventArgs e)
		{
			// Recomputed only on key release; text changed without a keystroke leaves the button
			// state unchanged.
			m_btnOK.Enabled = m_textFieldOptionName.Text.Length > 0;
		}

		#endregion

		#region cleanup
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit Dispose, not during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region designer generated

		private void InitializeComponent()
		{
			this.m_textFieldOptionName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_textFieldOptionName
			// 
			this.m_textFieldOptionName.Location = new System.Drawing.Point(53, 31);
			this.m_textFieldOptionName.Name = "m_textFieldOptionName";
			this.m_textFieldOptionName.Size = new System.Drawing.Size(254, 20);
			this.m_textFieldOptionName.TabIndex = 0;
			this.m_textFieldOptionName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FieldOptionName_KeyUp);
			this.m_textFieldOptionName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FieldOptionName_KeyPress);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 9);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(199, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.AddCustomMetadataFieldOption_DialogDirections;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.AddCustomMetadataFieldOption_ValueLabel;
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(232, 65);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 2;
			this.m_btnCancel.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Button_Cancel;
			this.m_btnCancel.UseVisualStyleBackColor = true;
			// 
			// m_btnOK
			// 
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Location = new System.Drawing.Point(151, 65);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(75, 23);
			this.m_btnOK.TabIndex = 1;
			this.m_btnOK.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Button_OK;
			this.m_btnOK.UseVisualStyleBackColor = true;
			this.m_btnOK.Click += new System.EventHandler(this.OK_Click);
			// 
			// AddCustomMetadataFieldOptionDlg
			// 
			this.AcceptButton = this.m_btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(319, 100);
			this.Controls.Add(this.m_textFieldOptionName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddCustomMetadataFieldOptionDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.AddCustomMetadataFieldOption_DialogLabel;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
