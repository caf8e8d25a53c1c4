using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// This class keeps track of the state of a particular treenode in a
    /// LocationBrowser. e.g. is it expanding? is the state unknown? is there an
    /// existing error state at this node?
    /// </summary>
    public class NodeStateInfo
    {
        /// <summary>
        /// Both fields are set only in the constructor and are exposed read-only, so a changed node
        /// state needs a new instance.
        /// </summary>
        private TreeNode m_node;
        private NodeState m_state;

        /// <summary>
        /// Create an instance
        /// </summary>
        /// <param name="node">TreeNode in the LocationBrowser.</param>
        /// <param name="state">State of the node.</param>
        public NodeStateInfo(TreeNode node, NodeState state)
        {
            // Stores the node reference itself, so the instance follows that TreeNode and not a
            // snapshot of it.
            m_node = node;
            m_state = state;
        }

        /// <summary>
        /// Get the node associated with this instance.
        /// </summary>
        public TreeNode Node
        {
            get { return m_node; }
        }

        /// <summary>
        /// Get the node state.
        /// </summary>
        public NodeState State
        {
            get { return m_state; }
        }
    }
}
