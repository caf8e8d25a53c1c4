/*
 * A dialog form that fills its client area with one AssetDetailsView. Callers drive that view
 * through the Controller property. The constructor sets the resource culture before it builds the
 * controls.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.Storyboard;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer;
using Minerex.MediaFrame.MAMUIPlugins.ForeignMetadata;
using Minerex.MediaFrame.MAMUIPlugins.AssetDetails.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;

using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Definition;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetDetails
{
    public class AssetDetailsViewDlg : Form 
    {
   
		#region Member
        private System.ComponentModel.IContainer components = null ;
        private AssetDetailsView assetDetailsView1;

        /// <summary>
        /// Returns the hosted AssetDetailsView typed as the controller interface, so callers use
        /// the view through the interface rather than the concrete control. It is non-null once the
        /// constructor has run InitializeComponent.
        /// </summary>
        public IMAMUIAssetDetailViewsController Controller
        {
            get
            {
                return assetDetailsView1;
            }

        }

        #region WinForm Designer Initiallized
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()     //  Winform Designer Initallized
		{
            this.assetDetailsView1 = new Minerex.MediaFrame.MAMUIPlugins.AssetDetails.AssetDetailsView();
            this.SuspendLayout();
            // 
            // assetDetailsView1
            // 
            this.assetDetailsView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.assetDetailsView1.Location = new System.Drawing.Point(0, 0);
            this.assetDetailsView1.Name = "assetDetailsView1";
            this.assetDetailsView1.Size = new System.Drawing.Size(713, 436);
            this.assetDetailsView1.TabIndex = 0;
            // 
            // AssetDetailsViewDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 436);
            this.Controls.Add(this.assetDetailsView1);
            this.Name = "AssetDetailsViewDlg";
            this.Text = "AssetDetailsViewDlg";
            this.ResumeLayout(false);

		}

		#endregion
        #endregion

        #endregion

        #region Public
		public AssetDetailsViewDlg()
		{
            // This runs before InitializeComponent so that any localized resources loaded while
            // the controls are built resolve against the application's current culture.
            Resources.Culture = System.Windows.Forms.Application.CurrentCulture;   
			InitializeComponent();      //  Winform Designer Initallized
		}

        
        #endregion Public
   }

}
