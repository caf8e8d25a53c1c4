using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.ForeignMetadata.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

namespace Minerex.MediaFrame.MAMUIPlugins.ForeignMetadata
{
    partial class ForeignMetadataView
    {
        private System.ComponentModel.IContainer components;
        private MediaFrameListView mediaFrameListView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private WebBrowser webBrowser;
        private StyledPanel panel1;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.mediaFrameListView = new MediaFrameListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.webBrowser = new WebBrowser();
            this.panel1 = new StyledPanel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mediaFrameListView
            // 
            this.mediaFrameListView.AllowColumnReorder = true;
            this.mediaFrameListView.AlternateRowBackgroundColor = SystemColors.Control;
            this.mediaFrameListView.ColumnChooser = null;
            this.mediaFrameListView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2});
            this.mediaFrameListView.Dock = DockStyle.Fill;
            this.mediaFrameListView.FocusRect = true;
            this.mediaFrameListView.FullRowSelect = true;
            this.mediaFrameListView.HilightMode = MediaFrameListView.HilightingMode.FullRow;
            this.mediaFrameListView.Location = new Point(0, 0);
            this.mediaFrameListView.MaximumMultiLineTextAutoResizeWidth = 300;
            this.mediaFrameListView.Name = "mediaFrameListView";
            this.mediaFrameListView.NoFocusHighlightColor = Color.FromArgb(220, 235, 210);
            this.mediaFrameListView.OverlayImageList = null;
            this.mediaFrameListView.OwnerDraw = true;
            this.mediaFrameListView.SeparatorLineColor = SystemColors.ControlDark;
            this.mediaFrameListView.Size = new Size(437, 384);
            this.mediaFrameListView.StandardRowBackgroundColor = SystemColors.Window;
            this.mediaFrameListView.TabIndex = 0;
            this.mediaFrameListView.UseAlternatingRowColors = true;
            this.mediaFrameListView.UseCompatibleStateImageBehavior = false;
            this.mediaFrameListView.UseRowSeparators = false;
            this.mediaFrameListView.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Tag = "System.String";
            this.columnHeader1.Text = Resources.Listview_Header_Property;
            this.columnHeader1.Width = 203;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = Resources.Listview_Header_Value;
            this.columnHeader2.Width = 228;
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new Point(1, 1);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new Size(435, 382);
            this.webBrowser.TabIndex = 1;
            this.webBrowser.Visible = false;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.webBrowser);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(1);
            this.panel1.Size = new Size(437, 384);
            this.panel1.TabIndex = 2;
            // 
            // ForeignMetadataView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.mediaFrameListView);
            this.Name = "ForeignMetadataView";
            this.Size = new Size(437, 384);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
