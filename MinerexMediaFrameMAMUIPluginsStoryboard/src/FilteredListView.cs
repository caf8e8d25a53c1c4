using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;

namespace Minerex.MediaFrame.MAMUIPlugins.Storyboard
{
    /// <summary>
    /// The storyboard's thumbnail strip. Every item is kept, keyed by its frame number (the item's
    /// Name) with its ThumbnailInfo in Tag; only the items that pass the owner's filter are shown,
    /// in frame order.
    /// </summary>
    internal class FilteredListView : ListView, IFilteredList
    {
        private SortedList<int, ListViewItem> m_items = new SortedList<int, ListViewItem>();

        public event RequestFilterCheck OnRequestFilterCheck;

        #region IFilteredList Members

        public void Add(ListViewItem lvi)
        {
            Add(lvi, true);
        }

        /// <summary>
        /// An item with the key of a stored one replaces it.
        /// </summary>
        public void Add(ListViewItem lvi, bool applyFilter)
        {
            int key = int.Parse(lvi.Name);
            RemoveByKey(lvi.Name);
            m_items.Add(key, lvi);
            if (!applyFilter || Passes(lvi))
            {
                Show(key, lvi);
            }
        }

        public void AddRange(ListViewItem[] items, bool applyFilter)
        {
            BeginUpdate();
            foreach (ListViewItem lvi in items)
            {
                Add(lvi, applyFilter);
            }
            EndUpdate();
        }

        public int AddImage(Image img)
        {
            LargeImageList.Images.Add(img);
            return LargeImageList.Images.Count - 1;
        }

        public void AddImageRange(Image[] images)
        {
            LargeImageList.Images.AddRange(images);
        }

        public void Clear()
        {
            m_items.Clear();
            Items.Clear();
            LargeImageList.Images.Clear();
        }

        public bool ContainsKey(string key, bool filtered)
        {
            return filtered ? Items.ContainsKey(key) : m_items.ContainsKey(int.Parse(key));
        }

        public void SelectKey(string key, bool ensureVisible)
        {
            ListViewItem lvi = Items[key];
            if (lvi != null)
            {
                lvi.Selected = true;
                lvi.Focused = true;
                if (ensureVisible)
                {
                    lvi.EnsureVisible();
                }
            }
        }

        public void ClearSelection()
        {
            SelectedItems.Clear();
        }

        public int CountItems(bool filtered)
        {
            return filtered ? Items.Count : m_items.Count;
        }

        public void RemoveByKey(string key)
        {
            m_items.Remove(int.Parse(key));
            Items.RemoveByKey(key);
        }

        public void ReapplyFilter()
        {
            BeginUpdate();
            foreach (KeyValuePair<int, ListViewItem> pair in m_items)
            {
                Filter(pair.Key, pair.Value);
            }
            EndUpdate();
        }

        public void ReapplyFilter(string key)
        {
            ListViewItem lvi;
            if (m_items.TryGetValue(int.Parse(key), out lvi))
            {
                Filter(int.Parse(key), lvi);
            }
        }

        /// <summary>
        /// The frame numbers of all stored items, in order.
        /// </summary>
        public int[] ItemKeys
        {
            get
            {
                int[] keys = new int[m_items.Count];
                m_items.Keys.CopyTo(keys, 0);
                return keys;
            }
        }

        #endregion

        /// <summary>
        /// The stored item with this frame number, shown or not; null if none.
        /// </summary>
        public ListViewItem GetItem(int key)
        {
            ListViewItem lvi;
            return m_items.TryGetValue(key, out lvi) ? lvi : null;
        }

        private bool Passes(ListViewItem lvi)
        {
            RequestFilterCheck check = OnRequestFilterCheck;
            return check == null || check(lvi.Tag as ThumbnailInfo);
        }

        private void Filter(int key, ListViewItem lvi)
        {
            bool shown = Items.ContainsKey(lvi.Name);
            if (Passes(lvi))
            {
                if (!shown)
                {
                    Show(key, lvi);
                }
            }
            else if (shown)
            {
                Items.Remove(lvi);
            }
        }

        /// <summary>
        /// Inserts the item before the first shown item with a higher frame number.
        /// </summary>
        private void Show(int key, ListViewItem lvi)
        {
            int index = 0;
            while (index < Items.Count && int.Parse(Items[index].Name) < key)
            {
                index++;
            }
            Items.Insert(index, lvi);
        }
    }
}
