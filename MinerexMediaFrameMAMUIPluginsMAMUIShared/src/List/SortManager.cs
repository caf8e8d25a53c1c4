/*
 * Sorts a MediaFrameListView by the clicked column, switching direction when the same column is
 * clicked again. SortManager holds the current column and order, seeded from the list's saved
 * sort, stores each new choice back through SetSortColumn and installs a fresh
 * MediaFrameListSorter. The sorter compares the sub-items in that column by their Tag type:
 * location, proxy-status or locked-status properties, DateTime, int, and otherwise the text.
 * Descending order is produced by negating the ascending result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	class SortManager
	{
		private MediaFrameListView m_list;
		private SortOrder      m_sortOrder;
		private int              m_sortColumn;

        public SortManager(MediaFrameListView list) 
		{
			// With no list it asserts in debug builds and returns without subscribing, so no
			// column click is ever handled.
			if(list == null)
			{
				Debug.Assert(list!=null);
				return;
			}
			m_list = list;
			
			// get the last order
			m_list.GetSortColumn(out m_sortColumn, out m_sortOrder);

            // From here on every header click goes through Sort(int), which picks the direction.
            m_list.ColumnClick += new ColumnClickEventHandler(m_list_ColumnClick);
		}

		/// <summary>
		/// The list view column has been clicked
		/// </summary>
		private void m_list_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			Sort(e.Column);
        }
		/// <summary>
		/// Sort base on the column
		/// </summary>
        /// <param name="column"></param>
        public void Sort(int column)
        {
            // determine if we are sorting ascending/descending or changing columns
            SortOrder order = SortOrder.Ascending;

            // Same column flips the stored order, while a new column always starts ascending;
            // column 2 ascending clicked on 2 gives descending, and clicked on 3 gives ascending.
            if (column == m_sortColumn)
            {
                order = m_sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }

            // sort
            Sort(column, order);
        }
		/// <summary>
		/// Sort by column
		/// </summary>
		/// <param name="column"></param>
		/// <param name="order"></param>
		public void Sort(int column, SortOrder order)
		{
			// A header without a Tag marks the column as not sortable, so the stored column and
			// order stay unchanged.
			if(m_list.Columns[column].Tag == null)
			{
				// no SortType specified
				return;
			}

			// save the values
			if(column != m_sortColumn)
			{
				m_sortColumn = column;
			}
			// None is stored as the order, but no sorter is installed, so the list keeps its
			// current sorter and arrangement.
			m_sortOrder = order;

			// sort
			if(order != SortOrder.None)
			{
				//If you want to save the sorted info
				m_list.SetSortColumn(m_sortColumn, order);
				// A new sorter is built every time, so the assignment always replaces the previous
				// comparer and the list is sorted again.
				MediaFrameListSorter sorter = new MediaFrameListSorter(m_sortColumn, order == SortOrder.Ascending);
				m_list.ListViewItemSorter = sorter;
			}
		}

		/// <summary>
		/// Setting this does not re-sort; it only changes which column the next Sort(int) treats as
		/// the current one.
		/// </summary>
		public int Column
		{
			get {return m_sortColumn;}
			set {m_sortColumn = value;}
		}

		public SortOrder Order
		{
			get {return m_sortOrder;}
			set {m_sortOrder = value;}
		}
	}

	/// <summary>
    /// MediaFrameListSorter class is used by the SortManager to compare items stored
	/// in the list view.
	/// </summary>
    public class MediaFrameListSorter : System.Collections.IComparer
	{
		/// <summary>
		/// Index into each item's SubItems; column 0 is the item's own text.
		/// </summary>
		private int     m_sortColumn;
		/// <summary>
		/// True sorts ascending; false makes Compare negate its result.
		/// </summary>
		private bool    m_sortUp;

		/// <summary>
        /// MediaFrameListSorter constructor
		/// </summary>
		/// <param name="sortColumn"> the column being sorted</param>
		/// <param name="sortUp"> the direction of the sort</param>
        public MediaFrameListSorter(int sortColumn, bool sortUp)
		{
			m_sortColumn = sortColumn;
			m_sortUp = sortUp;
		}

		/// <summary>
		/// Compare specified column between lhs and rs
		/// </summary>
		/// <param name="lhs"></param>
		/// <param name="rhs"></param>
		/// <returns></returns>
		public int Compare(Object lhs, Object rhs)
		{
			System.Windows.Forms.ListViewItem item1 = lhs as System.Windows.Forms.ListViewItem;
			System.Windows.Forms.ListViewItem item2 = rhs as System.Windows.Forms.ListViewItem;
			// Anything that is not a ListViewItem compares as equal.
			if(item1 == null || item2 == null)
			{
				return 0;
			}
			ListViewItem.ListViewSubItemCollection subLeft = item1.SubItems;
			ListViewItem.ListViewSubItemCollection subRight = item2.SubItems;
			// A column beyond either item's sub-items makes the two items compare as equal.
			if ((m_sortColumn > subLeft.Count-1) || (m_sortColumn > subRight.Count-1))
			{
				// no sub items
				return 0;
			}
			
            int retVal = 0;
            // Both tags must have the same type to use a typed comparison; mixed or missing tags
            // fall through to the text comparison.
            if ((subLeft[m_sortColumn].Tag is LocationProperties)
                && (subRight[m_sortColumn].Tag is LocationProperties))
            {
                LocationProperties leftLocationProperty = subLeft[m_sortColumn].Tag as LocationProperties;
                LocationProperties rightLocationProperty = subRight[m_sortColumn].Tag as LocationProperties;
                retVal = this.CompareLocationProperties(leftLocationProperty, rightLocationProperty);
            }
            else if ((subLeft[m_sortColumn].Tag is ProxyStatusProperties) && (subRight[m_sortColumn].Tag is ProxyStatusProperties))
            {
                ProxyStatusProperties leftLocationProperty = subLeft[m_sortColumn].Tag as ProxyStatusProperties;
                ProxyStatusProperties rightLocationProperty = subRight[m_sortColumn].Tag as ProxyStatusProperties;
                retVal = this.CompareProxyStatusProperties(leftLocationProperty, rightLocationProperty);
            }
            else if ((subLeft[m_sortColumn].Tag is LockedStatusProperties) && (subRight[m_sortColumn].Tag is LockedStatusProperties))
            {
                LockedStatusProperties leftLocationProperty = subLeft[m_sortColumn].Tag as LockedStatusProperties;
                LockedStatusProperties rightLocationProperty = subRight[m_sortColumn].Tag as LockedStatusProperties;
                retVal = this.CompareLockStatusProperties(leftLocationProperty, rightLocationProperty);
            }
            else if ((subLeft[m_sortColumn].Tag is DateTime) && (subRight[m_sortColumn].Tag is DateTime))
            {
                DateTime d1 = (DateTime)subLeft[m_sortColumn].Tag;
                DateTime d2 = (DateTime)subRight[m_sortColumn].Tag;

                retVal = d1.CompareTo(d2);
            }
            else if ((subLeft[m_sortColumn].Tag is int) && (subRight[m_sortColumn].Tag is int))
            {
                int d1 = (int)subLeft[m_sortColumn].Tag;
                int d2 = (int)subRight[m_sortColumn].Tag;

                // Only the sign of the difference matters; 5 against 3 gives 2, so the first item
                // sorts later.
                retVal = d1 - d2;
            }
            else
            {
                string   left = subLeft.Count <= m_sortColumn ? string.Empty : subLeft[m_sortColumn].Text;
                string    right = subRight.Count <= m_sortColumn ? string.Empty : subRight[m_sortColumn].Text;
                
                // An empty text uses the plain CompareTo, so empty sorts before non-empty; two
                // non-empty texts go through the overridable OnCompare.
                if (left.Length == 0 || right.Length == 0)
                {
                    retVal = left.CompareTo(right);
                }
                else
                {
                    retVal = OnCompare(left, right);
                }
            }

			// Negating the result reverses the order for descending sorts without a second
			// comparison path.
			if (!m_sortUp)
			{
				retVal = -retVal;
			}
			return retVal;
		}

        /// <summary>
        /// An empty Properties sorts before a non-empty one; when both have entries only their
        /// first entries are compared.
        /// </summary>
        private int CompareProxyStatusProperties(ProxyStatusProperties left, ProxyStatusProperties right)
        {
            //empty < offline < online
            if (left.Properties.Length == 0 && right.Properties.Length > 0)
            {
                return -1;
            }
            else if (left.Properties.Length > 0 && right.Properties.Length == 0)
            {
                return 1;
            }
            else if (left.Properties.Length > 0 && right.Properties.Length > 0)
            {
                return left.Properties[0].CompareTo(right.Properties[0]);
            }
            return 0;
        }

        private int CompareLockStatusProperties(LockedStatusProperties left, LockedStatusProperties right)
        {
            int retVal;
            // An empty left list returns -1 whatever the right holds, and an empty right list then
            // returns 1.
            if (left.Properties.Length == 0)
            {
                retVal = -1;
            }
            else if (right.Properties.Length == 0)
            {
                retVal = 1;
            }
            else
            {
                try
                {
                    // The first entry must parse as a boolean, ignoring case; a value that does
                    // not parse ends in the catch and the items compare as equal.
                    bool lhs = bool.Parse(left.Properties[0]);
                    bool rhs = bool.Parse(right.Properties[0]);

                    //Locked first
                    if (lhs && !rhs)
                    {
                        // A true (locked) value sorts ahead of a false one in ascending order.
                        return -1;
                    }
                    else if (!lhs && rhs)
                    {
                        return 1;
                    }
                }
                catch
                { }

                return 0;
            }

            return retVal;
        }

        private int CompareLocationProperties(LocationProperties left, LocationProperties right)
        {
            int retVal = 0;

            // Each side scores 1 for any online key and 2 for any offline key, so none gives 0 and
            // both give 3; online only (1) against online and offline (3) returns -1.
            int lhs = 0, rhs = 0;
            //Calculate online/offline numbers
            if (left.Contains("physical_online")
                || left.Contains("logical_online")
                || left.Contains("device_online"))
            {
                lhs = lhs + 1;
            }

            if (left.Contains("physical_offline")
                || left.Contains("logical_offline")
                || left.Contains("device_offline"))
            {
                lhs = lhs + 2;
            }

            if (right.Contains("physical_online")
                || right.Contains("logical_online")
                || right.Contains("device_online"))
            {
                rhs = rhs + 1;
            }

            if (right.Contains("physical_offline")
                || right.Contains("logical_offline")
                || right.Contains("device_offline"))
            {
                rhs = rhs + 2;
            }

            if (lhs > rhs)
            {
                retVal = 1;
            }
            else if (lhs == rhs)
            {
                retVal = 0;
            }
            else
            {
                retVal = -1;
            }

            return retVal;

        }

		/// <summary>
		/// Default case-sensitive, culture-aware text comparison; subclasses can override it to
		/// compare non-empty texts differently.
		/// </summary>
		protected virtual int OnCompare(string lhs, string rhs)
		{
			return String.Compare(lhs, rhs, false);
		}
	}
}
