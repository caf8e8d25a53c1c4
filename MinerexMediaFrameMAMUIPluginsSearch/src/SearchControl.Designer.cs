using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.ComponentModel;

using Minerex.MediaFrame.ASK;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CustomMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    partial class SearchControl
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
            this.searchView1 = new Minerex.MediaFrame.MAMUIPlugins.Search.SearchView();
            this.SuspendLayout();
            // 
            // searchView1
            // 
            this.searchView1.AnimationEnabled = false;
            this.searchView1.AutoExpand = false;
            this.searchView1.AutoSize = true;
            this.searchView1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.searchView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchView1.Location = new System.Drawing.Point(0, 0);
            this.searchView1.MinimumSize = new System.Drawing.Size(118, 16);
            this.searchView1.Name = "searchView1";
            this.searchView1.Size = new System.Drawing.Size(274, 512);
            this.searchView1.TabIndex = 0;
            // 
            // SearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.searchView1);
            this.Name = "SearchControl";
            this.Size = new System.Drawing.Size(274, 512);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private MDI_Identity[] GetPhysicalAssetProviders()
        {
            MDI_Identity[] rval = this.searchView1.GetCurrentPhysicalAssetProviders();
            return rval;
        }

        #endregion

        private SearchView searchView1;
    }
}
