using System;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx
{
    /// <summary>
    /// A cell of a ListViewEx: the row and the index of the sub item.
    /// </summary>
    public class SubItemEventArgs : EventArgs
    {
        private ListViewItem m_item;
        private int m_subItem;

        public SubItemEventArgs(ListViewItem item, int subItem)
        {
            m_item = item;
            m_subItem = subItem;
        }

        public ListViewItem Item
        {
            get { return m_item; }
        }

        public int SubItem
        {
            get { return m_subItem; }
        }
    }

    /// <summary>
    /// The cell whose in-place edit has ended; the cell already holds the accepted text.
    /// </summary>
    public class SubItemEndEditingEventArgs : SubItemEventArgs
    {
        public SubItemEndEditingEventArgs(ListViewItem item, int subItem)
            : base(item, subItem)
        {
        }
    }
}
