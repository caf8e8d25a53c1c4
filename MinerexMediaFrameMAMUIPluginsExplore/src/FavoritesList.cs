/*
 * Keeps a list view in step with the FavoriteLocations singleton. Load fills it from the personal
 * and global lists, while NewFavorite and the Remove menu change both the store and the list. The
 * store's async added and removed events are moved onto the UI thread. Items are keyed by the
 * URI's string, which blocks duplicates and lets removal find an item. Initialize subscribes and
 * Cleanup unsubscribes; without Cleanup the singleton keeps a reference to the control and keeps
 * calling it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// The favourite locations of FavoriteLocations, the personal ones in the "Personal" group and
    /// the global ones in the "Global" group. Selecting one raises SelectedItemChanged with its
    /// URI (the item's Tag); the Explore view then selects that location in its tree.
    /// </summary>
    public class FavoritesList : ListView
    {
        public event SelectedItemChangedDelegate SelectedItemChanged;

        private string m_key;
        private int m_tipDuration = 3000;
        private ColumnHeader m_nameColumn;
        /// <summary>
        /// Kept in fields so Cleanup removes the same delegate instances that Initialize added.
        /// </summary>
        private FavoriteLocations.AsyncFavoriteAdded m_favoriteAdded;
        private FavoriteLocations.AsyncFavoriteRemoved m_favoriteRemoved;

        public FavoritesList()
        {
            m_nameColumn = new ColumnHeader();
            this.Columns.Add(m_nameColumn);
            this.FullRowSelect = true;
            this.ContextMenuStrip = new ContextMenuStrip();
            // The menu is rebuilt from the current selection each time it opens.
            this.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Opening);

            m_favoriteAdded = new FavoriteLocations.AsyncFavoriteAdded(FavoriteLocations_FavoriteAdded);
            m_favoriteRemoved = new FavoriteLocations.AsyncFavoriteRemoved(FavoriteLocations_FavoriteRemoved);
        }

        /// <summary>
        /// Key used to differentiate multiple instances of the list
        /// </summary>
        public string Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        /// <summary>
        /// When true, an item shows its full location as a tool tip.
        /// </summary>
        public bool UseToolTips
        {
            get { return this.ShowItemToolTips; }
            set { this.ShowItemToolTips = value; }
        }

        public int ToolTipDuration
        {
            get { return m_tipDuration; }
            set { m_tipDuration = value; }
        }

        /// <summary>
        /// Follows the changes that other clients make to the stored favourites.
        /// </summary>
        public bool Initialize()
        {
            // Calling this twice subscribes twice, so each async event would then be handled
            // twice. The result is always true.
            FavoriteLocations.GetInstance().OnAsyncFavoriteAdded += m_favoriteAdded;
            FavoriteLocations.GetInstance().OnAsyncFavoriteRemoved += m_favoriteRemoved;
            return true;
        }

        public void Load()
        {
            // Redrawing is held until both lists are in. Clearing first makes Load repeatable.
            BeginUpdate();
            Items.Clear();
            foreach (URI uri in FavoriteLocations.GetInstance().UserSpecificFavoriteLocations)
            {
                AddFavorite(uri, FavoriteGroups.Personal);
            }
            foreach (URI uri in FavoriteLocations.GetInstance().GlobalFavoriteLocations)
            {
                AddFavorite(uri, FavoriteGroups.Global);
            }
            EndUpdate();
        }

        public void Cleanup()
        {
            FavoriteLocations.GetInstance().OnAsyncFavoriteAdded -= m_favoriteAdded;
            FavoriteLocations.GetInstance().OnAsyncFavoriteRemoved -= m_favoriteRemoved;
            // After unsubscribing, changes made by other clients no longer reach the list until a
            // later Load reads the store again.
            Items.Clear();
        }

        /// <summary>
        /// Stores the location as a favourite of the group and lists it.
        /// </summary>
        public void NewFavorite(FavoriteGroups group, URI uri)
        {
            // The key check covers both groups, so a URI already listed as personal is not added
            // again as global.
            if (uri == null || Items.ContainsKey(uri.ToString()))
            {
                return;
            }
            // The store is written before the list. If the store also raises its async added event
            // for this change, that handler finds the key and adds nothing.
            FavoriteLocations.GetInstance().Add(uri, group == FavoriteGroups.Global);
            AddFavorite(uri, group);
        }

        /// <summary>
        /// The actions on the selected favourite (none without a selection).
        /// </summary>
        public ToolStripItem[] GetContextMenuItems()
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            if (SelectedItems.Count > 0)
            {
                ToolStripMenuItem remove = new ToolStripMenuItem(Properties.Resources.Menu_Text_Remove_Favorite, null, new EventHandler(Remove_Click));
                remove.Tag = MenuGroups.Selection;
                items.Add(remove);
            }
            return items.ToArray();
        }

        private ListViewItem AddFavorite(URI uri, FavoriteGroups group)
        {
            // The visible text is the formatted location, while Name, Tag and ToolTipText keep the
            // full URI. Name is the key used by ContainsKey and RemoveByKey.
            ListViewItem item = new ListViewItem(FavoriteLocations.FormatURIForDisplay(uri, false));
            item.Name = uri.ToString();
            item.Tag = uri;
            item.ToolTipText = uri.ToString();
            // If Groups has no group of that name, the indexer yields null and the item is listed
            // without a group.
            item.Group = Groups[group.ToString()];
            Items.Add(item);
            return item;
        }

        private void Remove_Click(object sender, EventArgs e)
        {
            if (SelectedItems.Count > 0)
            {
                ListViewItem item = SelectedItems[0];
                // Only the first selected favourite is removed, even when several are selected.
                FavoriteLocations.GetInstance().Remove(item.Tag as URI);
                Items.Remove(item);
            }
        }

        private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip.Items.Clear();
            ContextMenuStrip.Items.AddRange(GetContextMenuItems());
            // Cancelling when there are no items keeps an empty strip from opening without a
            // selection.
            e.Cancel = (ContextMenuStrip.Items.Count == 0);
        }

        /// <summary>
        /// Raised on the FavoriteLocations updater thread.
        /// </summary>
        private void FavoriteLocations_FavoriteAdded(URI uri, bool bGlobal)
        {
            // BeginInvoke needs a window handle, so events that come before the handle exists or
            // after it is gone are dropped.
            if (IsHandleCreated)
            {
                // BeginInvoke queues the change onto the UI thread without blocking the updater
                // thread.
                BeginInvoke((MethodInvoker)delegate
                {
                    // The key check runs on the UI thread, so an item added by NewFavorite or Load
                    // in the meantime is not listed twice.
                    if (!Items.ContainsKey(uri.ToString()))
                        AddFavorite(uri, bGlobal ? FavoriteGroups.Global : FavoriteGroups.Personal);
                });
            }
        }

        private void FavoriteLocations_FavoriteRemoved(URI uri)
        {
            if (IsHandleCreated)
            {
                // RemoveByKey does nothing when no item has that key.
                BeginInvoke((MethodInvoker)delegate { Items.RemoveByKey(uri.ToString()); });
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Deselecting also raises SelectedIndexChanged, with no item selected. That case is
            // not passed on, so handlers always receive a selected item's Tag.
            if (SelectedItems.Count > 0 && SelectedItemChanged != null)
            {
                SelectedItemChanged(SelectedItems[0].Tag);
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // DrawDefault only matters when OwnerDraw is set; the system then draws every item and
            // sub item as usual.
            e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The single column spans the client width so names are not cut off at a fixed column
            // width.
            m_nameColumn.Width = ClientSize.Width;
        }
    }
}
