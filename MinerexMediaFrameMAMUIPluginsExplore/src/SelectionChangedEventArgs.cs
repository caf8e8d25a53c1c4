using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// Arguments of the <code>SelectionChanged</code> event: the selected location and its
    /// first children, which a host shows in its asset list.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        private string m_sourceKey;
        private string m_displayText;
        private object[] m_children;
        private string m_parent;

        /// <summary>
        /// Null children and parent mean that no location is selected.
        /// </summary>
        public SelectionChangedEventArgs(string sourceKey, string displayText, object[] children, string parent)
        {
            m_sourceKey = sourceKey;
            m_displayText = displayText;
            m_children = children;
            m_parent = parent;
        }

        /// <summary>
        /// Key of the control the selection was made in.
        /// </summary>
        public string SourceKey
        {
            get { return m_sourceKey; }
        }

        /// <summary>
        /// Text to show for the selected location.
        /// </summary>
        public string DisplayText
        {
            get { return m_displayText; }
        }

        /// <summary>
        /// The first batch of the location's children; more follow with <code>MoreChildren</code>.
        /// </summary>
        public object[] Children
        {
            get { return m_children; }
        }

        /// <summary>
        /// Name of the selected location, the container the children belong to.
        /// </summary>
        public string Parent
        {
            get { return m_parent; }
        }
    }
}
