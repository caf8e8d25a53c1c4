using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// Arguments of the <code>MoreChildren</code> event: a further batch of a location's children.
    /// </summary>
    public class MoreChildrenEventArgs : EventArgs
    {
        private object[] m_children;
        private string m_parentContainer;

        public MoreChildrenEventArgs(object[] children, string parentContainer)
        {
            m_children = children;
            m_parentContainer = parentContainer;
        }

        public object[] Children
        {
            get { return m_children; }
        }

        /// <summary>
        /// The location the children belong to.
        /// </summary>
        public string ParentContainer
        {
            get { return m_parentContainer; }
        }
    }
}
