namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    partial class DeleteProgress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ColumnHeader columnHeader1;
            System.Windows.Forms.ColumnHeader columnHeader2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteProgress));
            this.m_errorList = new System.Windows.Forms.ListView();
            this.m_deleteProgress = new System.Windows.Forms.ProgressBar();
            this.m_currentFile = new System.Windows.Forms.Label();
            this.m_cancelBtn = new System.Windows.Forms.Button();
            this.m_abortBtn = new System.Windows.Forms.Button();
            this.m_animationImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_Animation = new TransparentAnimation();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Asset";
            columnHeader1.Width = 141;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = global::Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.DeleteProgress_Error;
            columnHeader2.Width = 267;
            // 
            // m_errorList
            // 
            this.m_errorList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_errorList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2});
            this.m_errorList.Location = new System.Drawing.Point(12, 153);
            this.m_errorList.Name = "m_errorList";
            this.m_errorList.Size = new System.Drawing.Size(417, 146);
            this.m_errorList.TabIndex = 0;
            this.m_errorList.UseCompatibleStateImageBehavior = false;
            this.m_errorList.View = System.Windows.Forms.View.Details;
            // 
            // m_deleteProgress
            // 
            this.m_deleteProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_deleteProgress.Location = new System.Drawing.Point(12, 110);
            this.m_deleteProgress.Name = "m_deleteProgress";
            this.m_deleteProgress.Size = new System.Drawing.Size(336, 14);
            this.m_deleteProgress.TabIndex = 1;
            // 
            // m_currentFile
            // 
            this.m_currentFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_currentFile.AutoEllipsis = true;
            this.m_currentFile.Location = new System.Drawing.Point(11, 84);
            this.m_currentFile.Name = "m_currentFile";
            this.m_currentFile.Size = new System.Drawing.Size(414, 13);
            this.m_currentFile.TabIndex = 2;
            this.m_currentFile.Text = "label1";
            // 
            // m_cancelBtn
            // 
            this.m_cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelBtn.Location = new System.Drawing.Point(354, 110);
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.m_cancelBtn.TabIndex = 3;
            this.m_cancelBtn.Text = global::Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.DeleteProgress_Close;
            this.m_cancelBtn.UseVisualStyleBackColor = true;
            // 
            // m_abortBtn
            // 
            this.m_abortBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_abortBtn.Location = new System.Drawing.Point(354, 124);
            this.m_abortBtn.Name = "m_abortBtn";
            this.m_abortBtn.Size = new System.Drawing.Size(75, 23);
            this.m_abortBtn.TabIndex = 4;
            this.m_abortBtn.Text = global::Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.DeleteProgress_Abort;
            this.m_abortBtn.UseVisualStyleBackColor = true;
            // 
            // m_animationImageList
            // 
            this.m_animationImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_animationImageList.ImageStream")));
            this.m_animationImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_animationImageList.Images.SetKeyName(0, "deleting_00046.png");
            this.m_animationImageList.Images.SetKeyName(1, "deleting_00000.png");
            this.m_animationImageList.Images.SetKeyName(2, "deleting_00001.png");
            this.m_animationImageList.Images.SetKeyName(3, "deleting_00002.png");
            this.m_animationImageList.Images.SetKeyName(4, "deleting_00003.png");
            this.m_animationImageList.Images.SetKeyName(5, "deleting_00004.png");
            this.m_animationImageList.Images.SetKeyName(6, "deleting_00005.png");
            this.m_animationImageList.Images.SetKeyName(7, "deleting_00006.png");
            this.m_animationImageList.Images.SetKeyName(8, "deleting_00007.png");
            this.m_animationImageList.Images.SetKeyName(9, "deleting_00008.png");
            this.m_animationImageList.Images.SetKeyName(10, "deleting_00009.png");
            this.m_animationImageList.Images.SetKeyName(11, "deleting_00010.png");
            this.m_animationImageList.Images.SetKeyName(12, "deleting_00011.png");
            this.m_animationImageList.Images.SetKeyName(13, "deleting_00012.png");
            this.m_animationImageList.Images.SetKeyName(14, "deleting_00013.png");
            this.m_animationImageList.Images.SetKeyName(15, "deleting_00014.png");
            this.m_animationImageList.Images.SetKeyName(16, "deleting_00015.png");
            this.m_animationImageList.Images.SetKeyName(17, "deleting_00016.png");
            this.m_animationImageList.Images.SetKeyName(18, "deleting_00017.png");
            this.m_animationImageList.Images.SetKeyName(19, "deleting_00018.png");
            this.m_animationImageList.Images.SetKeyName(20, "deleting_00019.png");
            this.m_animationImageList.Images.SetKeyName(21, "deleting_00020.png");
            this.m_animationImageList.Images.SetKeyName(22, "deleting_00021.png");
            this.m_animationImageList.Images.SetKeyName(23, "deleting_00022.png");
            this.m_animationImageList.Images.SetKeyName(24, "deleting_00023.png");
            this.m_animationImageList.Images.SetKeyName(25, "deleting_00024.png");
            this.m_animationImageList.Images.SetKeyName(26, "deleting_00025.png");
            this.m_animationImageList.Images.SetKeyName(27, "deleting_00026.png");
            this.m_animationImageList.Images.SetKeyName(28, "deleting_00027.png");
            this.m_animationImageList.Images.SetKeyName(29, "deleting_00028.png");
            this.m_animationImageList.Images.SetKeyName(30, "deleting_00029.png");
            this.m_animationImageList.Images.SetKeyName(31, "deleting_00030.png");
            this.m_animationImageList.Images.SetKeyName(32, "deleting_00031.png");
            this.m_animationImageList.Images.SetKeyName(33, "deleting_00032.png");
            this.m_animationImageList.Images.SetKeyName(34, "deleting_00033.png");
            this.m_animationImageList.Images.SetKeyName(35, "deleting_00034.png");
            this.m_animationImageList.Images.SetKeyName(36, "deleting_00035.png");
            this.m_animationImageList.Images.SetKeyName(37, "deleting_00036.png");
            this.m_animationImageList.Images.SetKeyName(38, "deleting_00037.png");
            this.m_animationImageList.Images.SetKeyName(39, "deleting_00038.png");
            this.m_animationImageList.Images.SetKeyName(40, "deleting_00039.png");
            this.m_animationImageList.Images.SetKeyName(41, "deleting_00040.png");
            this.m_animationImageList.Images.SetKeyName(42, "deleting_00041.png");
            this.m_animationImageList.Images.SetKeyName(43, "deleting_00042.png");
            this.m_animationImageList.Images.SetKeyName(44, "deleting_00043.png");
            this.m_animationImageList.Images.SetKeyName(45, "deleting_00044.png");
            this.m_animationImageList.Images.SetKeyName(46, "deleting_00045.png");
            // 
            // m_Animation
            // 
            this.m_Animation.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_Animation.BackColor = System.Drawing.Color.Transparent;
            this.m_Animation.FrameList = null;
            this.m_Animation.Location = new System.Drawing.Point(95, 12);
            this.m_Animation.Name = "m_Animation";
            this.m_Animation.Size = new System.Drawing.Size(240, 60);
            this.m_Animation.TabIndex = 5;
            this.m_Animation.Text = "transparentAnimation1";
            this.m_Animation.TickFreq = 0;
            // 
            // DeleteProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelBtn;
            this.ClientSize = new System.Drawing.Size(441, 311);
            this.ControlBox = false;
            this.Controls.Add(this.m_Animation);
            this.Controls.Add(this.m_abortBtn);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_currentFile);
            this.Controls.Add(this.m_deleteProgress);
            this.Controls.Add(this.m_errorList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Deleting...";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView m_errorList;
        private System.Windows.Forms.ProgressBar m_deleteProgress;
        private System.Windows.Forms.Label m_currentFile;
        private System.Windows.Forms.Button m_cancelBtn;
        private System.Windows.Forms.Button m_abortBtn;
        private System.Windows.Forms.ImageList m_animationImageList;
        private TransparentAnimation m_Animation;
    }
}
