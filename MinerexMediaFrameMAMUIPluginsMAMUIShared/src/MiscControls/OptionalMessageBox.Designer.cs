namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    partial class OptionalMessageBox
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.dontShowAgain = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();

            // 
            // dontShowAgain
            // 
            this.dontShowAgain.AutoSize = true;
            this.dontShowAgain.Location = new System.Drawing.Point(40, 110);
            this.dontShowAgain.Name = "dontShowAgain";
            this.dontShowAgain.Size = new System.Drawing.Size(172, 17);
            this.dontShowAgain.TabIndex = 0;
            this.dontShowAgain.Text = "Don\'t show this message again";
            this.dontShowAgain.UseVisualStyleBackColor = true;
            
            this.Controls.Add(this.dontShowAgain);

            this.ResumeLayout(false);
            this.PerformLayout();
        
        }
    }
}
