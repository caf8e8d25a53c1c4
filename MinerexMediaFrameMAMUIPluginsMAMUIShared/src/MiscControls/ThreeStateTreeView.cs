using System;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// Tree node with a three-way check state: Indeterminate when only some of its children are
    /// checked.
    /// </summary>
    public class ThreeStateTreeNode : TreeNode
    {
        private CheckBoxState m_state = CheckBoxState.Unchecked;

        public ThreeStateTreeNode()
        {
        }

        public ThreeStateTreeNode(string text) : base(text)
        {
        }

        /// <summary>
        /// Setting it checks or unchecks the box (Indeterminate shows unchecked); it does not
        /// change children or parents, which ThreeStateTreeView does after a user check.
        /// </summary>
        public CheckBoxState State
        {
            get { return m_state; }
            set
            {
                m_state = value;
                // Indeterminate shows as an unchecked box.
                bool bChecked = (value == CheckBoxState.Checked);
                if (Checked != bChecked)
                {
                    // Inside a ThreeStateTreeView the box is set quietly, so OnAfterCheck does not
                    // cascade again. A node outside one sets Checked directly.
                    ThreeStateTreeView tree = TreeView as ThreeStateTreeView;
                    if (tree != null)
                    {
                        tree.SetCheckedQuietly(this, bChecked);
                    }
                    else
                    {
                        Checked = bChecked;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Check-box tree whose ThreeStateTreeNodes follow each other: checking a node checks all its
    /// children, and a parent becomes Checked, Unchecked or Indeterminate from its children.
    /// </summary>
    public class ThreeStateTreeView : TreeView
    {
        private bool m_bUpdating;

        public ThreeStateTreeView()
        {
            CheckBoxes = true;
        }

        internal void SetCheckedQuietly(TreeNode node, bool bChecked)
        {
            // Restores the earlier flag rather than clearing it, so a call made during
            // OnAfterCheck's cascade leaves the cascade guard set.
            bool bWasUpdating = m_bUpdating;
            m_bUpdating = true;
            try
            {
                node.Checked = bChecked;
            }
            finally
            {
                m_bUpdating = bWasUpdating;
            }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            ThreeStateTreeNode node = e.Node as ThreeStateTreeNode;
            // The guard makes the AfterCheck events raised by the cascade's own changes pass
            // straight to base; without it every child change would start a new cascade.
            if (!m_bUpdating && node != null)
            {
                m_bUpdating = true;
                try
                {
                    // A click only yields Checked or Unchecked. Indeterminate comes only from
                    // UpdateParents.
                    CheckBoxState state = node.Checked ? CheckBoxState.Checked : CheckBoxState.Unchecked;
                    node.State = state;
                    SetChildren(node, state);
                    UpdateParents(node.Parent as ThreeStateTreeNode);
                }
                finally
                {
                    // Cleared rather than restored: this branch is entered only while the flag is
                    // false.
                    m_bUpdating = false;
                }
            }
            // Called for every check, including the cascade's own, so AfterCheck handlers see each
            // change.
            base.OnAfterCheck(e);
        }

        private static void SetChildren(TreeNode node, CheckBoxState state)
        {
            foreach (TreeNode child in node.Nodes)
            {
                ThreeStateTreeNode threeState = child as ThreeStateTreeNode;
                if (threeState != null)
                {
                    threeState.State = state;
                }
                // Also recurses through plain TreeNodes, so three-state nodes beneath them still
                // follow.
                SetChildren(child, state);
            }
        }

        private static void UpdateParents(ThreeStateTreeNode parent)
        {
            while (parent != null)
            {
                bool bAnyChecked = false;
                bool bAnyUnchecked = false;
                foreach (TreeNode child in parent.Nodes)
                {
                    ThreeStateTreeNode threeState = child as ThreeStateTreeNode;
                    // Plain child nodes count by their box alone.
                    CheckBoxState state = threeState != null ? threeState.State : (child.Checked ? CheckBoxState.Checked : CheckBoxState.Unchecked);
                    // The bit tests count a child as checked or unchecked by the Checked and
                    // Unchecked bits its state holds.
                    bAnyChecked |= (state & CheckBoxState.Checked) != 0;
                    bAnyUnchecked |= (state & CheckBoxState.Unchecked) != 0;
                }
                // Mixed children give Indeterminate. A parent with no children ends up Unchecked.
                parent.State = bAnyChecked && bAnyUnchecked ? CheckBoxState.Indeterminate
                    : (bAnyChecked ? CheckBoxState.Checked : CheckBoxState.Unchecked);
                // Walks up to the root, stopping at the first ancestor that is not a three-state
                // node.
                parent = parent.Parent as ThreeStateTreeNode;
            }
        }
    }
}
