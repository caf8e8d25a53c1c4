/*
 * Holds the display text and container name it is constructed with and exposes them read-only.
 * Hosts learn from it which location's children are about to arrive.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// Arguments of the <code>BeginGetChildren</code> event: a location's children start to come.
    /// </summary>
    public class BeginGetChildrenEventArgs : EventArgs
    {
        private string m_displayText;
        private string m_parentContainer;

        /// <summary>
        /// Neither string is checked, so either may be null.
        /// </summary>
        public BeginGetChildrenEventArgs(string displayText, string parentContainer)
        {
            m_displayText = displayText;
            m_parentContainer = parentContainer;
        }

        public string DisplayText
        {
            get { return m_displayText; }
        }

        public string ParentContainer
        {
            get { return m_parentContainer; }
        }
    }
}
