using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    class AboutControl : BaseAboutControl
    {
        private PictureBox pictureBox1;
        private Label appName;
        private GroupBox groupBox1;
        private Label copyright;
        private Label version;

        public override string AppName
        {
            get { return Application.ProductName; }
        }

        public override string Copyright
        {
            get 
            {
                FileVersionInfo fileVerInfo = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);

                return fileVerInfo.LegalCopyright + " " + fileVerInfo.CompanyName;
            }
        }
        public override string Version
        {
            get 
            {
                return Resources.Version + ": " + Application.ProductVersion; 
            }
        }
       
        public AboutControl()
        {
            // Set before any control is built, so Resources.Version comes back in the current
            // culture.
            Resources.Culture = Application.CurrentCulture;
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.appName = new System.Windows.Forms.Label();
            this.version = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.copyright = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(39, 45);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // appName
            // 
            this.appName.AutoSize = true;
            this.appName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.appName.Location = new System.Drawing.Point(104, 61);
            this.appName.Name = "appName";
            this.appName.Size = new System.Drawing.Size(54, 19);
            this.appName.TabIndex = 1;
            this.appName.Text = "label1";
            // 
            // version
            // 
            this.version.AutoSize = true;
            this.version.Location = new System.Drawing.Point(105, 80);
            this.version.Name = "version";
            this.version.Size = new System.Drawing.Size(35, 13);
            this.version.TabIndex = 2;
            this.version.Text = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.copyright);
            this.groupBox1.Controls.Add(this.version);
            this.groupBox1.Controls.Add(this.appName);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Location = new System.Drawing.Point(34, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 153);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // copyright
            // 
            this.copyright.AutoSize = true;
            this.copyright.Location = new System.Drawing.Point(36, 105);
            this.copyright.Name = "copyright";
            this.copyright.Size = new System.Drawing.Size(35, 13);
            this.copyright.TabIndex = 3;
            this.copyright.Text = "label1";
            // 
            // AboutControl
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Name = "AboutControl";
            this.Size = new System.Drawing.Size(399, 221);
            this.Load += new System.EventHandler(this.AboutControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private void FillVersionInfo()
        {
            appName.Text = AppName;
            version.Text = Version;
            copyright.Text = Copyright;

            // The box is made as wide as the name label's right edge plus the picture's left
            // offset, giving equal left and right margins; with the picture at 39 and the label
            // ending at 158 the box is 197 wide.
            groupBox1.Width = appName.Right + pictureBox1.Left;
            // Needs Parent to be set, which is why this runs on Load and not in the constructor.
            groupBox1.Left = this.Parent.Width / 2 - groupBox1.Width / 2;

            copyright.Left = groupBox1.Width / 2 - copyright.Width / 2;
            copyright.Top = groupBox1.Height - copyright.Height - 10;

            // Takes the first open form's icon at 48x48 to match the picture box size, so at least
            // one form must be open.
            Icon icon = new Icon(Application.OpenForms[0].Icon, 48, 48);
            pictureBox1.Image = icon.ToBitmap();
            pictureBox1.Top = groupBox1.Height / 2 - pictureBox1.Height / 2;

            // Centres the name and version pair vertically as one block; the version then sits
            // directly under the name.
            appName.Top = groupBox1.Height / 2 - (appName.Height+version.Height) / 2;
            version.Top = appName.Bottom;
        }

        private void AboutControl_Load(object sender, EventArgs e)
        {
            FillVersionInfo();
        }
    }
}
