/*
 * Builds the fixed layout of the device properties dialog: a panel holding the device icon and the
 * type, location and status rows, then used, free and capacity rows shown both in bytes and in a
 * scaled unit, with an OK button at the bottom right. LoadDeviceProperties fills these labels
 * later, and the panel's Paint handler draws extra graphics positioned from some of these
 * controls.
 */
using System.Windows.Forms;
using System.Drawing;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties
{
    public partial class DevicePropertiesDlg : Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Its OK DialogResult and its role as AcceptButton let both a click and Enter close the
        /// dialog.
        /// </summary>
        private System.Windows.Forms.Button m_btnOK;
        /// <summary>
        /// panel1_Paint draws separators at y 75 and 140 and the pie from y 190, so control rows
        /// must stay between them.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label m_statusLabel;
        private System.Windows.Forms.Label m_locationLabel;
        private System.Windows.Forms.PictureBox m_deviceIcon;
        private Label m_locationText;
        private Label m_usedSpaceLabel;
        private Label m_statusText;
        private Label m_freeGBText;
        private Label m_usedGBText;
        private Label m_freeBytesText;
        private Label m_usedBytesText;
        private Label m_freeSpaceLabel;
        private Label m_capacityGBText;
        private Label m_capacityBytesText;
        private Label m_capacityLabel;
        private Label m_deviceTypeText;
        private Label m_deviceTypeLabel;

        #region Windows Form Designer generated code

        /// <summary>
        /// panel1_Paint places the colour boxes and LED at fixed offsets left of m_usedSpaceLabel,
        /// m_freeSpaceLabel and m_statusText, so moving those labels moves them.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_deviceTypeText = new System.Windows.Forms.Label();
            this.m_deviceTypeLabel = new System.Windows.Forms.Label();
            this.m_capacityGBText = new System.Windows.Forms.Label();
            this.m_capacityBytesText = new System.Windows.Forms.Label();
            this.m_capacityLabel = new System.Windows.Forms.Label();
            this.m_freeGBText = new System.Windows.Forms.Label();
            this.m_usedGBText = new System.Windows.Forms.Label();
            this.m_freeBytesText = new System.Windows.Forms.Label();
            this.m_usedBytesText = new System.Windows.Forms.Label();
            this.m_freeSpaceLabel = new System.Windows.Forms.Label();
            this.m_usedSpaceLabel = new System.Windows.Forms.Label();
            this.m_statusText = new System.Windows.Forms.Label();
            this.m_locationText = new System.Windows.Forms.Label();
            this.m_statusLabel = new System.Windows.Forms.Label();
            this.m_locationLabel = new System.Windows.Forms.Label();
            this.m_deviceIcon = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_deviceIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Location = new System.Drawing.Point(265, 335);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 0;
            this.m_btnOK.Text = Properties.Resources.Button_OK;
            this.m_btnOK.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(243)))), ((int)(((byte)(238)))));
            this.panel1.Controls.Add(this.m_deviceTypeText);
            this.panel1.Controls.Add(this.m_deviceTypeLabel);
            this.panel1.Controls.Add(this.m_capacityGBText);
            this.panel1.Controls.Add(this.m_capacityBytesText);
            this.panel1.Controls.Add(this.m_capacityLabel);
            this.panel1.Controls.Add(this.m_freeGBText);
            this.panel1.Controls.Add(this.m_usedGBText);
            this.panel1.Controls.Add(this.m_freeBytesText);
            this.panel1.Controls.Add(this.m_usedBytesText);
            this.panel1.Controls.Add(this.m_freeSpaceLabel);
            this.panel1.Controls.Add(this.m_usedSpaceLabel);
            this.panel1.Controls.Add(this.m_statusText);
            this.panel1.Controls.Add(this.m_locationText);
            this.panel1.Controls.Add(this.m_statusLabel);
            this.panel1.Controls.Add(this.m_locationLabel);
            this.panel1.Controls.Add(this.m_deviceIcon);
            this.panel1.Location = new System.Drawing.Point(13, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(327, 308);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // m_deviceTypeText
            // 
            this.m_deviceTypeText.AutoSize = true;
            this.m_deviceTypeText.Location = new System.Drawing.Point(181, 15);
            this.m_deviceTypeText.Name = "m_deviceTypeText";
            this.m_deviceTypeText.Size = new System.Drawing.Size(53, 13);
            this.m_deviceTypeText.TabIndex = 15;
            this.m_deviceTypeText.Text = Properties.Resources.Device_Unknown;
            // 
            // m_deviceTypeLabel
            // 
            this.m_deviceTypeLabel.AutoSize = true;
            this.m_deviceTypeLabel.Location = new System.Drawing.Point(101, 15);
            this.m_deviceTypeLabel.Name = "m_deviceTypeLabel";
            this.m_deviceTypeLabel.Size = new System.Drawing.Size(67, 13);
            this.m_deviceTypeLabel.TabIndex = 14;
            this.m_deviceTypeLabel.Text = Properties.Resources.Device_TypeLabel;
            // 
            // m_capacityGBText
            // 
            this.m_capacityGBText.Location = new System.Drawing.Point(252, 154);
            this.m_capacityGBText.Name = "m_capacityGBText";
            this.m_capacityGBText.Size = new System.Drawing.Size(55, 13);
            this.m_capacityGBText.TabIndex = 13;
            this.m_capacityGBText.Text = "0.0 GB";
            this.m_capacityGBText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_capacityBytesText
            // 
            this.m_capacityBytesText.Location = new System.Drawing.Point(85, 154);
            this.m_capacityBytesText.Name = "m_capacityBytesText";
            this.m_capacityBytesText.Size = new System.Drawing.Size(164, 23);
            this.m_capacityBytesText.TabIndex = 12;
            this.m_capacityBytesText.Text = "0 bytes";
            this.m_capacityBytesText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_capacityLabel
            // 
            this.m_capacityLabel.AutoSize = true;
            this.m_capacityLabel.Location = new System.Drawing.Point(38, 154);
            this.m_capacityLabel.Name = "m_capacityLabel";
            this.m_capacityLabel.Size = new System.Drawing.Size(51, 13);
            this.m_capacityLabel.TabIndex = 11;
            this.m_capacityLabel.Text = Properties.Resources.Device_CapacityLabel;
            // 
            // m_freeGBText
            // 
            this.m_freeGBText.Location = new System.Drawing.Point(255, 112);
            this.m_freeGBText.Name = "m_freeGBText";
            this.m_freeGBText.Size = new System.Drawing.Size(52, 13);
            this.m_freeGBText.TabIndex = 10;
            this.m_freeGBText.Text = "0.0 GB";
            this.m_freeGBText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_usedGBText
            // 
            this.m_usedGBText.Location = new System.Drawing.Point(255, 89);
            this.m_usedGBText.Name = "m_usedGBText";
            this.m_usedGBText.Size = new System.Drawing.Size(52, 13);
            this.m_usedGBText.TabIndex = 9;
            this.m_usedGBText.Text = "0.0 GB";
            this.m_usedGBText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_freeBytesText
            // 
            this.m_freeBytesText.Location = new System.Drawing.Point(98, 112);
            this.m_freeBytesText.Name = "m_freeBytesText";
            this.m_freeBytesText.Size = new System.Drawing.Size(151, 23);
            this.m_freeBytesText.TabIndex = 8;
            this.m_freeBytesText.Text = "0 bytes";
            this.m_freeBytesText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_usedBytesText
            // 
            this.m_usedBytesText.Location = new System.Drawing.Point(104, 89);
            this.m_usedBytesText.Name = "m_usedBytesText";
            this.m_usedBytesText.Size = new System.Drawing.Size(145, 23);
            this.m_usedBytesText.TabIndex = 7;
            this.m_usedBytesText.Text = "0 bytes";
            this.m_usedBytesText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_freeSpaceLabel
            // 
            this.m_freeSpaceLabel.AutoSize = true;
            this.m_freeSpaceLabel.Location = new System.Drawing.Point(38, 112);
            this.m_freeSpaceLabel.Name = "m_freeSpaceLabel";
            this.m_freeSpaceLabel.Size = new System.Drawing.Size(63, 13);
            this.m_freeSpaceLabel.TabIndex = 6;
            this.m_freeSpaceLabel.Text = Properties.Resources.Device_FreeSpaceLabel;
            // 
            // m_usedSpaceLabel
            // 
            this.m_usedSpaceLabel.AutoSize = true;
            this.m_usedSpaceLabel.Location = new System.Drawing.Point(38, 89);
            this.m_usedSpaceLabel.Name = "m_usedSpaceLabel";
            this.m_usedSpaceLabel.Size = new System.Drawing.Size(67, 13);
            this.m_usedSpaceLabel.TabIndex = 5;
            this.m_usedSpaceLabel.Text = Properties.Resources.Device_UsedSpaceLabel;
            // 
            // m_statusText
            // 
            this.m_statusText.AutoSize = true;
            this.m_statusText.Location = new System.Drawing.Point(198, 53);
            this.m_statusText.Name = "m_statusText";
            this.m_statusText.Size = new System.Drawing.Size(53, 13);
            this.m_statusText.TabIndex = 4;
            this.m_statusText.Text = Properties.Resources.Device_Unknown;
            // 
            // m_locationText
            // 
            this.m_locationText.AutoSize = true;
            this.m_locationText.Location = new System.Drawing.Point(181, 34);
            this.m_locationText.Name = "m_locationText";
            this.m_locationText.Size = new System.Drawing.Size(53, 13);
            this.m_locationText.TabIndex = 3;
            this.m_locationText.Text = Properties.Resources.Device_Unknown;
            // 
            // m_statusLabel
            // 
            this.m_statusLabel.AutoSize = true;
            this.m_statusLabel.Location = new System.Drawing.Point(101, 53);
            this.m_statusLabel.Name = "m_statusLabel";
            this.m_statusLabel.Size = new System.Drawing.Size(40, 13);
            this.m_statusLabel.TabIndex = 2;
            this.m_statusLabel.Text = Properties.Resources.Device_StatusLabel;
            // 
            // m_locationLabel
            // 
            this.m_locationLabel.AutoSize = true;
            this.m_locationLabel.Location = new System.Drawing.Point(101, 34);
            this.m_locationLabel.Name = "m_locationLabel";
            this.m_locationLabel.Size = new System.Drawing.Size(51, 13);
            this.m_locationLabel.TabIndex = 1;
            this.m_locationLabel.Text = Properties.Resources.Device_LocationLabel;
            // 
            // m_deviceIcon
            // 
            this.m_deviceIcon.Location = new System.Drawing.Point(27, 17);
            this.m_deviceIcon.Name = "m_deviceIcon";
            this.m_deviceIcon.Size = new System.Drawing.Size(48, 48);
            this.m_deviceIcon.TabIndex = 0;
            this.m_deviceIcon.TabStop = false;
            // 
            // DevicePropertiesDlg
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 370);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DevicePropertiesDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = Properties.Resources.Device_PropertiesTitle;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_deviceIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
