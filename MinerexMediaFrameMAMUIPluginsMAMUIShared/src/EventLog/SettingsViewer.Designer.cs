namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
    partial class SettingsViewer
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.settingsTabCtrl = new TabControlEX();
            this.tabPage1 = new TabPageEX();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.userSettingsTree = new System.Windows.Forms.TreeView();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.userXmlViewer = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.XmlViewer();
            this.tabPage2 = new TabPageEX();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.globalSettingsTree = new System.Windows.Forms.TreeView();
            this.globalXmlViewer = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.XmlViewer();
            this.settingsTabCtrl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsTabCtrl
            // 
            this.settingsTabCtrl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.settingsTabCtrl.Controls.Add(this.tabPage1);
            this.settingsTabCtrl.Controls.Add(this.tabPage2);
            this.settingsTabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsTabCtrl.HotColor = System.Drawing.Color.Empty;
            this.settingsTabCtrl.HotTrack = true;
            this.settingsTabCtrl.Location = new System.Drawing.Point(0, 0);
            this.settingsTabCtrl.Name = "settingsTabCtrl";
            this.settingsTabCtrl.RotateThemedTabPageTexture = false;
            this.settingsTabCtrl.SelectedIndex = 0;
            this.settingsTabCtrl.SelectedTabColor = System.Drawing.SystemColors.Control;
            this.settingsTabCtrl.Size = new System.Drawing.Size(536, 282);
            this.settingsTabCtrl.TabColor = System.Drawing.SystemColors.Control;
            this.settingsTabCtrl.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.splitContainer1);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(528, 253);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "User";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.userSettingsTree);
            this.splitContainer1.Panel1.Controls.Add(this.deleteBtn);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.userXmlViewer);
            this.splitContainer1.Size = new System.Drawing.Size(522, 247);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 2;
            // 
            // userSettingsTree
            // 
            this.userSettingsTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userSettingsTree.HideSelection = false;
            this.userSettingsTree.Location = new System.Drawing.Point(0, 0);
            this.userSettingsTree.Margin = new System.Windows.Forms.Padding(0);
            this.userSettingsTree.Name = "userSettingsTree";
            this.userSettingsTree.PathSeparator = ":";
            this.userSettingsTree.Size = new System.Drawing.Size(250, 218);
            this.userSettingsTree.TabIndex = 0;
            this.userSettingsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.userSettingsTree_AfterSelect);
            // 
            // deleteBtn
            // 
            this.deleteBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteBtn.Location = new System.Drawing.Point(172, 221);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(75, 23);
            this.deleteBtn.TabIndex = 1;
            this.deleteBtn.Text = "Delete";
            this.deleteBtn.UseVisualStyleBackColor = true;
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            // 
            // userXmlViewer
            // 
            this.userXmlViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.userXmlViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userXmlViewer.Location = new System.Drawing.Point(0, 0);
            this.userXmlViewer.Name = "userXmlViewer";
            this.userXmlViewer.Size = new System.Drawing.Size(268, 247);
            this.userXmlViewer.TabIndex = 0;
            this.userXmlViewer.XML = null;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.splitContainer2);
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(528, 253);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Shared";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.globalSettingsTree);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.globalXmlViewer);
            this.splitContainer2.Size = new System.Drawing.Size(522, 247);
            this.splitContainer2.SplitterDistance = 249;
            this.splitContainer2.TabIndex = 1;
            // 
            // globalSettingsTree
            // 
            this.globalSettingsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalSettingsTree.HideSelection = false;
            this.globalSettingsTree.Location = new System.Drawing.Point(0, 0);
            this.globalSettingsTree.Name = "globalSettingsTree";
            this.globalSettingsTree.PathSeparator = ":";
            this.globalSettingsTree.Size = new System.Drawing.Size(249, 247);
            this.globalSettingsTree.TabIndex = 0;
            this.globalSettingsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.globalSettingsTree_AfterSelect);
            // 
            // globalXmlViewer
            // 
            this.globalXmlViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.globalXmlViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalXmlViewer.Location = new System.Drawing.Point(0, 0);
            this.globalXmlViewer.Name = "globalXmlViewer";
            this.globalXmlViewer.Size = new System.Drawing.Size(269, 247);
            this.globalXmlViewer.TabIndex = 0;
            this.globalXmlViewer.XML = null;
            // 
            // SettingsViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.settingsTabCtrl);
            this.Name = "SettingsViewer";
            this.Size = new System.Drawing.Size(536, 282);
            this.settingsTabCtrl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Holds settings tab control.
        /// </summary>
        private TabControlEX settingsTabCtrl;
        /// <summary>
        /// Holds user tab.
        /// </summary>
        private TabPageEX tabPage1;
        /// <summary>
        /// Holds split container.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Holds userSettingsTree.
        /// </summary>
        private System.Windows.Forms.TreeView userSettingsTree;
        private System.Windows.Forms.Button deleteBtn;
        /// <summary>
        /// Holds shared tab.
        /// </summary>
        private TabPageEX tabPage2;
        /// <summary>
        /// Holds split container.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer2;
        /// <summary>
        /// Holds globalSettingsTree.
        /// </summary>
        private System.Windows.Forms.TreeView globalSettingsTree;
        /// <summary>
        /// Holds global xml viewer.
        /// </summary>
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.XmlViewer globalXmlViewer;
        /// <summary>
        /// Holds user xml viewer.
        /// </summary>
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.XmlViewer userXmlViewer;
    }
}
