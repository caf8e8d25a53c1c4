/*
 * Describes a list of ListViewItem entries and their images that a filter can narrow. Items can be
 * added with or without filtering, and counts and key lookups can cover either the filtered set or
 * the full set.
 */
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;

namespace Minerex.MediaFrame.MAMUIPlugins.Storyboard
{
    internal delegate bool RequestFilterCheck(ThumbnailInfo ti);

    interface IFilteredList
    {
        void Add(ListViewItem lvi);
        void Add(ListViewItem lvi, bool applyFilter);
        void AddRange(ListViewItem[] items, bool applyFilter);
        int AddImage(System.Drawing.Image img);
        void AddImageRange(System.Drawing.Image[] images);
        void Clear();
        void Refresh();

        bool ContainsKey(string key, bool filtered);
        void SelectKey(string key, bool ensureVisible);
        void ClearSelection();
        int CountItems(bool filtered);
        void RemoveByKey(string key);
        void ReapplyFilter();
        void ReapplyFilter(string key);

        int[] ItemKeys { get; }
        /// <summary>
        /// Handlers return a bool for each ThumbnailInfo, so the filter decision comes from whoever
        /// subscribes.
        /// </summary>
        event RequestFilterCheck OnRequestFilterCheck;
    }
}
