/*
 * A modal dialog in which the user picks where a copy or move should go. The dialog shows an
 * ExploreTree of domains that allows no dragging. The tree is initialized and loaded when the form
 * loads and cleaned up when it closes. Each selection in the tree recomputes SelectedURI from the
 * node's Tag, and OK is enabled only while that URI is non-null. A caller reads SelectedURI after
 * ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// Lets the user pick a destination (a device or a folder) for a copy or move, in an explore
    /// tree of the domains. PendingAction names the action above the tree.
    /// </summary>
    public class LocationBrowser : Form
    {
        private Label m_labelAction;
        private ExploreTree m_tree;
        private Button m_btnOK;
        private Button m_btnCancel;
        private URI m_selectedURI;

        public LocationBrowser()
        {
            InitializeComponent();
            this.Text = Resources.LocationBrowser_Title;
            m_labelAction.Text = Resources.LocationBrowser_Label_Text;
            m_btnOK.Text = Resources.Button_OK;
            m_btnCancel.Text = Resources.Button_Cancel;
            // OK stays disabled until m_tree_AfterSelect finds a choosable node, so accepting with
            // nothing chosen is not possible.
            m_btnOK.Enabled = false;
        }

        /// <summary>
        /// What will be done with the chosen location (e.g. "Copy to").
        /// </summary>
        public string PendingAction
        {
            get { return m_labelAction.Text; }
            set { m_labelAction.Text = value; }
        }

        /// <summary>
        /// The chosen device or folder; null until one is selected.
        /// </summary>
        public URI SelectedURI
        {
            get { return m_selectedURI; }
        }

        private void InitializeComponent()
        {
            this.m_labelAction = new Label();
            this.m_tree = new ExploreTree();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.SuspendLayout();
            // 
            // m_labelAction
            // 
            this.m_labelAction.Location = new Point(12, 9);
            this.m_labelAction.Size = new Size(360, 18);
            // 
            // m_tree
            // 
            this.m_tree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_tree.AllowDrag = false;
            this.m_tree.ContainerSelector = true;
            this.m_tree.HideSelection = false;
            this.m_tree.Location = new Point(12, 30);
            this.m_tree.Size = new Size(360, 300);
            this.m_tree.TabIndex = 0;
            this.m_tree.AfterSelect += new TreeViewEventHandler(m_tree_AfterSelect);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Location = new Point(216, 340);
            this.m_btnOK.Size = new Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(297, 340);
            this.m_btnCancel.Size = new Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            // 
            // LocationBrowser
            // 
            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(384, 375);
            this.Controls.Add(this.m_labelAction);
            this.Controls.Add(this.m_tree);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Initialize runs before Load, and both run after base.OnLoad, so the tree is filled
            // only once the form is loading.
            m_tree.Initialize();
            m_tree.Load();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The tree is cleaned up before the base close handling raises FormClosed. SelectedURI
            // stays readable afterwards because it is held in this form's own field.
            m_tree.Cleanup();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Devices (Identity) and folders (AssetInfo) can be chosen; domains and roots cannot.
        /// </summary>
        private void m_tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The URI is reset on every selection, so moving from a folder to a domain or root
            // node clears the earlier choice and disables OK again.
            m_selectedURI = null;
            object tag = e.Node != null ? e.Node.Tag : null;
            if (tag is AssetInfo)
            {
                m_selectedURI = (tag as AssetInfo).URI;
            }
            else if (tag is Identity && !(tag is CoreServices.DomainDescription))
            {
                // A DomainDescription is also an Identity, which is why the condition above
                // excludes it: only non-domain identities (devices) give their Uri here.
                m_selectedURI = (tag as Identity).Uri;
            }
            // Only an AssetInfo tag or a non-domain Identity tag produces a URI. Any other tag, or
            // a null node, leaves OK disabled.
            m_btnOK.Enabled = (m_selectedURI != null);
        }
    }
}
