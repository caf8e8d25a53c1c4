using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// Arguments of the <code>EndGetChildren</code> event: all of a location's children came.
    /// </summary>
    public class EndGetChildrenEventArgs : EventArgs
    {
        private string m_parentContainer;

        public EndGetChildrenEventArgs(string parentContainer)
        {
            m_parentContainer = parentContainer;
        }

        public string ParentContainer
        {
            get { return m_parentContainer; }
        }
    }
}
