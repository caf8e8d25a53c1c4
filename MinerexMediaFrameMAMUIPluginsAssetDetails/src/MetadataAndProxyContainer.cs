/*
 * A panel that arranges asset detail views in a fixed layout. A clip player sits on the left side
 * of a splitter, core metadata on the right, and a storyboard strip is docked along the bottom.
 * The constructor runs the designer setup and then InitializeView, which creates the three child
 * views and derives the minimum size from them. ShowControls scans a set of URIs to decide which
 * views are shown. Size changes re-apply the storyboard rule, which hides the strip whenever the
 * panel is 400 pixels high or less.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Minerex.MediaFrame.MAMUIPlugins.Storyboard;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.AssetDetails.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;


using Minerex.MediaFrame;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Definition;



 


namespace Minerex.MediaFrame.MAMUIPlugins.AssetDetails
{
    public class MetadataAndProxyContainer : MAMUIAssetDetailsControl
    {
        #region WinForm Designer Initiallized

        private System.ComponentModel.IContainer components = null;

        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.RealtimeSplitter m_splitContainer;
        StoryboardView m_storyboardView = null;
        ClipPlayerView m_clipPlayerView = null ;
        CoreMetadataView m_coreMetadataView = null ;

        /// <summary>
        /// This records whether the last ShowControls call found a local storyboard URI.
        /// UpdateLayoutForSize combines it with the current height, so the strip can hide and
        /// reappear on resize without rescanning the URIs.
        /// </summary>
        bool m_bStoryboardViewVisible = false;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()    //  Winform Designer Initallized
		{
            this.m_splitContainer = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.RealtimeSplitter();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.PreferredSplitDistance = -1;
            this.m_splitContainer.RealtimeUpdate = false;
            this.m_splitContainer.Size = new System.Drawing.Size(839, 513);
            this.m_splitContainer.SplitterDistance = 279;
            this.m_splitContainer.TabIndex = 0;

            // 
            // MetadataAndProxyContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_splitContainer);
            this.DoubleBuffered = true;
            this.Name = "MetadataAndProxyContainer";
            this.Size = new System.Drawing.Size(839, 513);
            this.SizeChanged += new System.EventHandler(this.MetadataAndProxyContainer_SizeChanged);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion
		#endregion 


 
        public MetadataAndProxyContainer( )
        {
            Resources.Culture = System.Windows.Forms.Application.CurrentCulture;   
            InitializeComponent();   // Winform Designer Initiallized
            // Must follow InitializeComponent because the child views are added into the splitter
            // that it creates.
            InitializeView(); 
        }


       #region Form Element & Action

        protected override void OnSizeChanged(EventArgs e)
        { 
            base.OnSizeChanged(e); 
            // Setting Size inside InitializeComponent reaches this override before InitializeView
            // has created the clip player. The null reference that results is swallowed here.
            // base.OnSizeChanged also raises SizeChanged, so the storyboard visibility is updated
            // first.
            try
            { 
                m_splitContainer.PreferredSplitDistance = m_clipPlayerView.GetPreferredWidth();     
            } 
            catch (System.Exception)
            {
                ;
            }
        }


        public ClipPlayerView GetClipPlayerView()
        {
               return m_clipPlayerView;
        }

        public CoreMetadataView GetCoreMetadataView()
        {
            return m_coreMetadataView;
        }

        public StoryboardView GetStoryboardView()
        {
            return m_storyboardView;
        }


        #region Public Descendant

        /// <summary>
        /// Each URI lands in at most one branch, in order: metadata type, then local storyboard,
        /// then proxy. A non-local storyboard or proxy URI turns nothing on. An empty array hides
        /// the clip player and the metadata view and clears the storyboard flag.
        /// </summary>
        public void ShowControls(URI[] uris)
        {
            bool hasCoreMetadata = false;
 
            m_bStoryboardViewVisible= false;
            bool hasClipProxy = false;

            URIClassificationHelper clsHelper = new URIClassificationHelper();

            foreach (URI uri in uris)
            {
                if (uri.RegisteredType == Definition.Metadata.MediaFrameRegisteredType)
                {
                    hasCoreMetadata = true;
                }
                else if ((uri.RegisteredType == ProxyAssets.StoryboardRegisteredType) && uri.IsLocal)
                {
                    m_bStoryboardViewVisible = true ;
                }
                else if (clsHelper.IsProxy(uri))
                {
                    if (uri.RegisteredType == ProxyAssets.AnyProxyVideo && uri.IsLocal)
                    {
                        hasClipProxy = true;
                    }
                }
            }

            // Called after the URI scan so the freshly computed storyboard flag takes effect at
            // the current height.
            UpdateLayoutForSize();  

            m_clipPlayerView.Visible  = hasClipProxy ;
            m_coreMetadataView.Visible  = hasCoreMetadata ;
 
            // A collapsed panel frees its space for the other view, instead of leaving a blank
            // area beside it.
            m_splitContainer.Panel1Collapsed = !hasClipProxy;  
            m_splitContainer.Panel2Collapsed = !hasCoreMetadata;

            // Keeps the metadata side at a fixed width when the container resizes, so width
            // changes go to the clip player side.
            m_splitContainer.FixedPanel = FixedPanel.Panel2;
            m_splitContainer.Invalidate();

            if (hasClipProxy)
            {
                // Only moves the splitter toward the clip player's preferred width when the player
                // is shown.
                m_splitContainer.PreferredSplitDistance = m_clipPlayerView.GetPreferredWidth();  
            }
        }


        #endregion


        private void MetadataAndProxyContainer_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayoutForSize();
        }

         

        #endregion 

        #region Private 
        /// <summary>
        /// The three initializers must run before the minimum-size lines, because they set
        /// Panel1MinSize and Panel2MinSize. The minimum width is both panel minimums plus the
        /// splitter width; the minimum height comes from the metadata view.
        /// </summary>
        public void InitializeView()
        {   // Control Group Management
            this.SuspendLayout();
  
            InitializeClipPlayerView();
            InitializeCoreMetadataView();
            InitializeStoryboardView(); 
 
            m_splitContainer.MinimumSize = new Size( (m_splitContainer.Panel1MinSize + m_splitContainer.Panel2MinSize + m_splitContainer.SplitterWidth), m_coreMetadataView.MinimumSize.Height);
            this.MinimumSize = new Size(m_splitContainer.MinimumSize.Width, m_splitContainer.MinimumSize.Height);
            this.ResumeLayout();
        }

        void InitializeClipPlayerView()
        {
            m_clipPlayerView = new ClipPlayerView();
            m_clipPlayerView.Dock = System.Windows.Forms.DockStyle.Fill;
            m_clipPlayerView.Location = new System.Drawing.Point(0, 0);
            m_clipPlayerView.Name = "ClipPlayerView";
            m_clipPlayerView.Size = new System.Drawing.Size(579, 475);
            m_clipPlayerView.TabIndex = 1;

            m_splitContainer.Panel1.Controls.Add(m_clipPlayerView);
            // The left panel cannot be dragged narrower than the clip player's own minimum width.
            m_splitContainer.Panel1MinSize = m_clipPlayerView.MinimumSize.Width;  
        }

        void InitializeCoreMetadataView()
        {
             

             m_coreMetadataView = new CoreMetadataView();
             m_coreMetadataView.Dock = System.Windows.Forms.DockStyle.Fill;
             m_coreMetadataView.Location = new System.Drawing.Point(580, 0);
             m_coreMetadataView.Margin = new System.Windows.Forms.Padding(0);
             // Sets the 320-pixel floor that becomes Panel2MinSize and the 240-pixel floor that
             // becomes the container's minimum height.
             m_coreMetadataView.MinimumSize = new System.Drawing.Size(320, 240);
             m_coreMetadataView.Name = "CoreMetadataView";
             m_coreMetadataView.Size = new System.Drawing.Size(335, 475);
             m_coreMetadataView.TabIndex = 2;
            m_splitContainer.Panel2.Controls.Add(m_coreMetadataView);
            m_splitContainer.Panel2MinSize = m_coreMetadataView.MinimumSize.Width;  

            // Gives the metadata side exactly its minimum width at first. With the designer width
            // of 839, the distance is 839 - 320 = 519.
            m_splitContainer.SplitterDistance = m_splitContainer.Width - m_coreMetadataView.MinimumSize.Width; 
        }

        void InitializeStoryboardView()
        {
             
            m_storyboardView = new StoryboardView();
            // Added to this control after the splitter rather than into it. Under WinForms docking
            // order it takes the bottom strip, and the fill-docked splitter gets what remains.
            this.Controls.Add(m_storyboardView);
            m_storyboardView.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_storyboardView.Location = new System.Drawing.Point(0, 476);
            m_storyboardView.Name = "StoryboardView";
            m_storyboardView.Size = new System.Drawing.Size(914, 160);
            m_storyboardView.MinimumSize = new Size(32, 160);
            m_storyboardView.TabIndex = 3; 
        }



        void UpdateLayoutForSize()
        {
            // Example: at a height of 401 the strip follows the flag; at 400 it is hidden even
            // when a local storyboard exists.
            if (this.Height > 400)
                m_storyboardView.Visible = m_bStoryboardViewVisible;
            else
                m_storyboardView.Visible = false;
        }
        #endregion   
     }

}
