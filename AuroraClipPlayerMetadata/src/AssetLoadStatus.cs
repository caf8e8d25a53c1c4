/*
 * Shows an asset's load state as a centered label above a circular waiting animation. Setting
 * either Status or Name re-renders through ShowStatus, which takes the label text from the
 * localized resources and runs the animation only while Loading. The resource culture is set
 * before the child controls are built so the first label text is localized.
 */
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

namespace AuroraClipPlayerMetadata
{
    public enum LoadStatus
    {
        NotLoaded,
        Loading,
        Loaded,
        LoadFailed
    };

    // UI Control to indicate asset load status
    public class AssetLoadStatus : Control
    {
        WaitingControl m_waitControl;
        Label m_label;
        private LoadStatus m_eStatus = LoadStatus.NotLoaded;
        private string m_strName;

        public AssetLoadStatus()
        {
            // Must come before InitializeComponent, which reads Resources.NotLoaded for the
            // initial label text.
            AuroraClipPlayerMetadata.Properties.Resources.Culture = Application.CurrentCulture;
            InitializeComponent();

            // Hidden at start to match the NotLoaded state; ShowStatus is not called here.
            m_waitControl.Visible = false;
        }

        // Controls
        private void InitializeComponent()
        {
            this.m_label = new System.Windows.Forms.Label();
            this.m_waitControl = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.WaitingControl();
            this.SuspendLayout();
            // 
            // m_label
            // 
            this.m_label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_label.Location = new System.Drawing.Point(3, 86);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(264, 17);
            this.m_label.TabIndex = 1;
            this.m_label.Text = AuroraClipPlayerMetadata.Properties.Resources.NotLoaded;
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_waitControl
            // 
            this.m_waitControl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_waitControl.Location = new System.Drawing.Point(98, 3);
            this.m_waitControl.Name = "m_waitControl";
            this.m_waitControl.Size = new System.Drawing.Size(76, 80);
            this.m_waitControl.Style = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.WaitingControl.WaitStyle.Circular;
            this.m_waitControl.TabIndex = 2;
            this.m_waitControl.Text = "m_waitControl";
            // 
            // AssetLoadStatus
            // 
            this.Controls.Add(this.m_waitControl);
            this.Controls.Add(this.m_label);
            this.Name = "AssetLoadStatus";
            this.Size = new System.Drawing.Size(270, 188);
            this.ResumeLayout(false);

        }

        // Get/Set current load status
        public LoadStatus Status
        {
            get
            {
                return m_eStatus;
            }

            set
            {
                m_eStatus = value;
                ShowStatus();
            }
        }

        /// <summary>
        /// Hides Control.Name with a write-only setter that leaves Control.Name unchanged; with
        /// name "Clip1" and Loading status the label reads the Loading text, a space, then
        /// "Clip1...".
        /// </summary>
        public new string Name
        {
            set
            {
                m_strName = value;
                ShowStatus();
            }
        }

        private void ShowStatus()
        {
            if (m_eStatus == LoadStatus.NotLoaded)
            {
                m_label.Text = AuroraClipPlayerMetadata.Properties.Resources.NotLoaded;
            }
            else if (m_eStatus == LoadStatus.Loading)
            {
                m_label.Text = AuroraClipPlayerMetadata.Properties.Resources.Loading + " " + m_strName + "...";
            }
            else if (m_eStatus == LoadStatus.LoadFailed)
            {
                m_label.Text = AuroraClipPlayerMetadata.Properties.Resources.LoadFailed;
            }
            else
            {
                // Loaded shows an empty label.
                m_label.Text = "";
            }

            // Every change outside Loading stops and hides the animation, so it never keeps
            // running after loading ends or fails.
            if (m_eStatus == LoadStatus.Loading)
            {
                m_waitControl.Start();
                m_waitControl.Visible = true;
            }
            else
            {
                m_waitControl.Stop();
                m_waitControl.Visible = false;
            }
        }
    }
}
