namespace Minerex.MediaFrame.MAMUIPlugins.AssetDetails
{
    partial class NoAssetLoaded
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.waitingControl1 = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.WaitingControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.Location = new System.Drawing.Point(3, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(264, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "No Asset Loaded";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.UseMnemonic = false;
            // 
            // waitingControl1
            // 
            this.waitingControl1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.waitingControl1.Location = new System.Drawing.Point(98, 3);
            this.waitingControl1.Name = "waitingControl1";
            this.waitingControl1.Size = new System.Drawing.Size(76, 80);
            this.waitingControl1.Style = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.WaitingControl.WaitStyle.Linear;
            this.waitingControl1.TabIndex = 2;
            this.waitingControl1.Text = "waitingControl1";
            // 
            // NoAssetLoaded
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.waitingControl1);
            this.Controls.Add(this.label1);
            this.Name = "NoAssetLoaded";
            this.Size = new System.Drawing.Size(270, 188);
            this.ResumeLayout(false);

        }

        #endregion
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.WaitingControl waitingControl1;
        private System.Windows.Forms.Label label1;
        private SelriRen.DropTarget m_dropHelper;

    }
}
