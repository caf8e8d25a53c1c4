namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    using System.Windows.Forms;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

    /// <summary>
    /// Drop-down content of PopupTree: a check-box tree filling the drop-down.
    /// </summary>
    public class PopupTreeViewDropDown : UserControl
    {
        private ThreeStateTreeView m_treeView;

        public PopupTreeViewDropDown()
        {
            // Three-state, so checking a table node checks its fields and a table follows its
            // fields.
            m_treeView = new ThreeStateTreeView();
            m_treeView.Dock = DockStyle.Fill;
            Controls.Add(m_treeView);
            Size = new System.Drawing.Size(200, 160);
        }

        public ThreeStateTreeView TreeView
        {
            // The owner fills and reads the nodes directly through this.
            get { return m_treeView; }
        }
    }
}
