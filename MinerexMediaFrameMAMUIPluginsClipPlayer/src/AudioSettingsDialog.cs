/*
 * Shows a fixed-size dialog with a volume trackbar (0 to 100) and a balance trackbar (-100 to
 * 100), raising an event with the new value on every scroll step. Callers can preset or read both
 * values through Volume and Balance, and OK, Cancel or losing focus ends the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
	public class AudioSettingsDialog : Form
	{
		private VolumeChangedHandler volumeChanged;
		private BalanceChangedHandler balanceChanged;

		private IContainer components;
		private TrackBar m_volume;
		private TrackBar m_balance;
		private Label m_volumeLabel;
		private Label m_balanceLabel;
		private Button btnOK;
		private Button btnCancel;

		#region properties

		public event VolumeChangedHandler OnChangeVolume
		{
			add { volumeChanged += value; }
			remove { volumeChanged -= value; }
		}

		public event BalanceChangedHandler OnChangeBalance
		{
			add { balanceChanged += value; }
			remove { balanceChanged -= value; }
		}

		/// <summary>
		/// Resource texts are applied after InitializeComponent because the labels exist only once
		/// it has run.
		/// </summary>
		public AudioSettingsDialog()
		{
			this.InitializeComponent();
			this.m_volumeLabel.Text   = Resources.label_Volume;
			this.m_balanceLabel.Text  = Resources.label_Balance;
			this.Text                 = Resources.title_AudioSettings;
		}

		/// <summary>
		/// TrackBar rejects values outside 0 to 100 with ArgumentOutOfRangeException.
		/// </summary>
		public int Volume
		{
			get { return m_volume.Value; }
			set { m_volume.Value = value; }
		}

		public int Balance
		{
			get { return m_balance.Value; }
			set { m_balance.Value = value; }
		}

		/// <summary>
		/// Setting DialogResult also ends a modal ShowDialog call.
		/// </summary>
		private void AudioSettingsDialog_Leave(object sender, EventArgs e)
		{
			this.Hide();
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Fires on each step while dragging, so subscribers see intermediate values before the
		/// dialog closes.
		/// </summary>
		private void m_volume_Scroll(object sender, EventArgs e) 
		{
			if (volumeChanged != null) 
				volumeChanged(this.m_volume.Value);
		}

		private void m_balance_Scroll(object sender, EventArgs e)
		{
			if (balanceChanged != null)
				balanceChanged(this.m_balance.Value);
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_volume = new TrackBar();
			this.m_balance = new TrackBar();
			this.m_volumeLabel = new Label();
			this.m_balanceLabel = new Label();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((ISupportInitialize)this.m_volume).BeginInit();
			((ISupportInitialize)this.m_balance).BeginInit();
			this.SuspendLayout();
			// 
			// m_volume
			// 
			this.m_volume.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_volume.AutoSize = false;
			this.m_volume.LargeChange = 10;
			this.m_volume.Location = new Point(73, 6);
			this.m_volume.Maximum = 100;
			this.m_volume.Name = "m_volume";
			this.m_volume.Size = new Size(228, 39);
			this.m_volume.TabIndex = 0;
			this.m_volume.TickFrequency = 0;
			this.m_volume.TickStyle = TickStyle.TopLeft;
			this.m_volume.Value = 100;
			this.m_volume.Scroll += new EventHandler(this.m_volume_Scroll);
			// 
			// m_balance
			// 
			this.m_balance.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_balance.AutoSize = false;
			this.m_balance.LargeChange = 10;
			this.m_balance.Location = new Point(73, 44);
			this.m_balance.Maximum = 100;
			this.m_balance.Minimum = -100;
			this.m_balance.Name = "m_balance";
			this.m_balance.Size = new Size(228, 39);
			this.m_balance.TabIndex = 1;
			this.m_balance.TickFrequency = 100;
			this.m_balance.TickStyle = TickStyle.TopLeft;
			this.m_balance.Scroll += new EventHandler(this.m_balance_Scroll);
			// 
			// m_volumeLabel
			// 
			this.m_volumeLabel.AutoSize = true;
			this.m_volumeLabel.Location = new Point(13, 19);
			this.m_volumeLabel.Name = "m_volumeLabel";
			this.m_volumeLabel.Size = new Size(42, 13);
			this.m_volumeLabel.TabIndex = 2;
			this.m_volumeLabel.Text = "Volume";
			this.m_volumeLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_balanceLabel
			// 
			this.m_balanceLabel.AutoSize = true;
			this.m_balanceLabel.Location = new Point(13, 57);
			this.m_balanceLabel.Name = "m_balanceLabel";
			this.m_balanceLabel.Size = new Size(46, 13);
			this.m_balanceLabel.TabIndex = 3;
			this.m_balanceLabel.Text = "Balance";
			this.m_balanceLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(145, 86);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(226, 86);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// AudioSettingsDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(313, 121);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.m_balanceLabel);
			this.Controls.Add(this.m_volumeLabel);
			this.Controls.Add(this.m_balance);
			this.Controls.Add(this.m_volume);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AudioSettingsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Audio Settings";
			this.Leave += new EventHandler(this.AudioSettingsDialog_Leave);
			((ISupportInitialize)this.m_volume).EndInit();
			((ISupportInitialize)this.m_balance).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
