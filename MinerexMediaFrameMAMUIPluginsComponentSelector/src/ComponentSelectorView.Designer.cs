namespace Minerex.MediaFrame.MAMUIPlugins.ComponentSelector
{
	partial class ComponentSelectorView
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComponentSelectorView));
			this.imageListAssetTypes = new System.Windows.Forms.ImageList(this.components);
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.onlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.online1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.offlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.offline1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.remoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.remote1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.browseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tabControl1 = new ComponentSelectorTab();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.contextMenuStrip2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListAssetTypes
			// 
			this.imageListAssetTypes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAssetTypes.ImageStream")));
			this.imageListAssetTypes.TransparentColor = System.Drawing.Color.White;
			this.imageListAssetTypes.Images.SetKeyName(0, "");
			this.imageListAssetTypes.Images.SetKeyName(1, "");
			this.imageListAssetTypes.Images.SetKeyName(2, "");
			this.imageListAssetTypes.Images.SetKeyName(3, "");
			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.onlineToolStripMenuItem,
			this.offlineToolStripMenuItem,
			this.remoteToolStripMenuItem,
			this.browseToolStripMenuItem});
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			this.contextMenuStrip2.Size = new System.Drawing.Size(133, 92);
			// 
			// onlineToolStripMenuItem
			// 
			this.onlineToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.online1ToolStripMenuItem});
			this.onlineToolStripMenuItem.Name = "onlineToolStripMenuItem";
			this.onlineToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.onlineToolStripMenuItem.Text = "Online";
			// 
			// online1ToolStripMenuItem
			// 
			this.online1ToolStripMenuItem.Name = "online1ToolStripMenuItem";
			this.online1ToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
			this.online1ToolStripMenuItem.Text = "Online1";
			// 
			// offlineToolStripMenuItem
			// 
			this.offlineToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.offline1ToolStripMenuItem});
			this.offlineToolStripMenuItem.Name = "offlineToolStripMenuItem";
			this.offlineToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.offlineToolStripMenuItem.Text = "Offline";
			// 
			// offline1ToolStripMenuItem
			// 
			this.offline1ToolStripMenuItem.Name = "offline1ToolStripMenuItem";
			this.offline1ToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
			this.offline1ToolStripMenuItem.Text = "Offline1";
			// 
			// remoteToolStripMenuItem
			// 
			this.remoteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.remote1ToolStripMenuItem});
			this.remoteToolStripMenuItem.Name = "remoteToolStripMenuItem";
			this.remoteToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.remoteToolStripMenuItem.Text = "Remote";
			// 
			// remote1ToolStripMenuItem
			// 
			this.remote1ToolStripMenuItem.Name = "remote1ToolStripMenuItem";
			this.remote1ToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
			this.remote1ToolStripMenuItem.Text = "Remote1";
			// 
			// browseToolStripMenuItem
			// 
			this.browseToolStripMenuItem.Name = "browseToolStripMenuItem";
			this.browseToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.browseToolStripMenuItem.Text = "Browse...";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// tabControl1
			// 
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl1.ContextMenuStrip = this.contextMenuStrip1;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.HotTrack = true;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.ShowToolTips = true;
			this.tabControl1.Size = new System.Drawing.Size(579, 26);
			this.tabControl1.StateImageList = null;
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Location = new System.Drawing.Point(4, 26);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(571, 0);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "dummy";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// ComponentSelectorView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.tabControl1);
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Name = "ComponentSelectorView";
			this.Size = new System.Drawing.Size(579, 26);
			this.contextMenuStrip2.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ImageList imageListAssetTypes;
		private ComponentSelectorTab tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
		private System.Windows.Forms.ToolStripMenuItem onlineToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem online1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem offlineToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem offline1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem remoteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem remote1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem browseToolStripMenuItem;
	}
}
