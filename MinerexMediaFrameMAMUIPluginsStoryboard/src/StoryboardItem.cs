/*
 * Pairs a ListViewItem with its Bitmap thumbnail. Both are set once in the constructor and exposed
 * read-only, but the referenced objects stay shared with the caller.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Minerex.MediaFrame.MAMUIPlugins.Storyboard
{
    public class StoryboardItem
    {
        private ListViewItem m_item;
        private Bitmap m_thumbnail;

        public StoryboardItem(ListViewItem item, Bitmap thumbnail)
        {
            m_item = item;
            m_thumbnail = thumbnail;
        }

        public ListViewItem Item
        {
            get { return m_item; }
        }

        public Bitmap Thumbnail
        {
            get { return m_thumbnail; }
        }
    }
}
