using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Group
{
    /// <summary>
    /// Event for when the selected group has changed
    /// </summary>
    public class GroupSelectionChangedEventArgs : EventArgs
    {
        private string m_sourceControlName;
        /// <summary>
        /// Display name of control invoking the event
        /// </summary>
        public string SourceControlName
        {
            get { return m_sourceControlName; }
            set { m_sourceControlName = value; }
        }

        private string m_selectedItemKey;
        /// <summary>
        /// Value of key of selected item
        /// </summary>
        public string SelectedItemKey
        {
            get { return m_selectedItemKey; }
            set { m_selectedItemKey = value; }
        }

        /// <summary>
        /// The array is stored by reference, not copied, so changes made to it by the sender or any
        /// handler are seen by everyone holding these arguments.
        /// </summary>
        private object[] m_assets;
        /// <summary>
        /// Collection of assets in the select item
        /// </summary>
        public object[] Assets
        {
            get { return m_assets; }
            set { m_assets = value; }
        }

        private bool m_physical;
        /// <summary>
        /// True if the selected item is a physical collection
        /// </summary>
        public bool Physical
        {
            get { return m_physical; }
            set { m_physical = value; }
        }

        /// <summary>
        /// Note the order: physical comes before assets here, unlike the fields. No argument is
        /// checked, so null strings or a null asset array pass through unchanged.
        /// </summary>
        public GroupSelectionChangedEventArgs(string sourceControlName, string selectedItemKey, bool physical, object[] assets)
        {
            m_sourceControlName = sourceControlName;
            m_selectedItemKey = selectedItemKey;
            m_assets = assets;
            m_physical = physical;
        }
    }
}
