/*
 * Shows an array of logical assets in a single-select details list of name and creation time, and
 * gives back the chosen one once the dialog closes. The constructor fills the list and stores each
 * asset in its item's Tag, which SelectedLogicalAsset reads back. OK is enabled only while an item
 * is selected, and activating an item closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// Lets the user choose one of several logical assets (e.g. all those a physical asset
    /// belongs to). The first is selected at the start.
    /// </summary>
    public class LogicalAssetSelectionDlg : Form
    {
        private ListView m_list;
        private Button m_btnOK;
        private Button m_btnCancel;
        private LogicalAsset[] m_assets;

        public LogicalAssetSelectionDlg(LogicalAsset[] logicalAssets)
        {
            // A null array counts as empty, so the list is empty and OK starts disabled.
            m_assets = logicalAssets == null ? new LogicalAsset[0] : logicalAssets;
            InitializeComponent();
            m_btnOK.Text = Resources.Button_OK;
            m_btnCancel.Text = Resources.Button_Cancel;

            foreach (LogicalAsset asset in m_assets)
            {
                ListViewItem item = new ListViewItem(asset.Name);
                item.SubItems.Add(asset.Created.ToString());
                item.Tag = asset;
                m_list.Items.Add(item);
            }
            if (m_list.Items.Count > 0)
            {
                m_list.Items[0].Selected = true;
            }
            m_btnOK.Enabled = m_list.Items.Count > 0;
        }

        /// <summary>
        /// The chosen logical asset; null if none is selected.
        /// </summary>
        public LogicalAsset SelectedLogicalAsset
        {
            get
            {
                // Returns the asset the constructor put in the item's Tag. The as-cast gives null
                // rather than throwing if a Tag holds something else.
                return m_list.SelectedItems.Count > 0 ? m_list.SelectedItems[0].Tag as LogicalAsset : null;
            }
        }

        private void InitializeComponent()
        {
            this.m_list = new ListView();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.SuspendLayout();
            // 
            // m_list
            // 
            this.m_list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_list.Columns.Add(Resources.CoreMetadata_Standard_metadataName, 250);
            this.m_list.Columns.Add(Resources.CoreMetadata_Standard_metadataCreated, 150);
            this.m_list.FullRowSelect = true;
            this.m_list.HideSelection = false;
            this.m_list.Location = new Point(12, 12);
            this.m_list.MultiSelect = false;
            this.m_list.Size = new Size(420, 200);
            this.m_list.TabIndex = 0;
            this.m_list.View = View.Details;
            this.m_list.SelectedIndexChanged += new EventHandler(m_list_SelectedIndexChanged);
            this.m_list.ItemActivate += new EventHandler(m_list_ItemActivate);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Location = new Point(276, 222);
            this.m_btnOK.Size = new Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(357, 222);
            this.m_btnCancel.Size = new Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            // 
            // LogicalAssetSelectionDlg
            // 
            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(444, 257);
            this.Controls.Add(this.m_list);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void m_list_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_btnOK.Enabled = m_list.SelectedItems.Count > 0;
        }

        private void m_list_ItemActivate(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, just as a click on OK does.
            DialogResult = DialogResult.OK;
        }
    }
}
