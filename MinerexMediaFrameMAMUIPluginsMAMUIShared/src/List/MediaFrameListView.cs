/*
 * A Details-view ListView that draws its own headers and cells. Each cell's look is chosen from
 * the subitem Tag: a location LED, a proxy or lock icon, hilighted search terms, or plain text.
 * The sort state lives in m_sortColumn and m_sortOrder, which SetSortColumn keeps consistent and a
 * header click drives. The same two fields decide where the header arrow is drawn. Drag support
 * builds tab-separated text and a magenta-keyed bitmap from the selected rows. Two notifications
 * are derived from raw events: selection changes are coalesced by a 50 ms timer, and item-count
 * changes are checked after sorting and after each paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
    /// <summary>
    /// ListView of the asset lists and detail views: click-to-sort columns (MediaFrameListSorter),
    /// a column chooser submenu, owner drawing with alternating rows, row separators, a selection
    /// highlight that keeps its colour without focus, search-term hilighting, header images and
    /// status cells (location, proxy, lock), and the text and image of a drag.
    /// </summary>
    public class MediaFrameListView : ListView
    {
        #region Nested types

        /// <summary>
        /// How a selected row is highlighted: not at all, on the first cell only, across the full
        /// row, or full row when FullRowSelect is on and first cell otherwise.
        /// </summary>
        public enum HilightingMode
        {
            Off,
            RowOnly,
            FullRow,
            Automatic
        }

        /// <summary>
        /// Put in a subitem's Tag: the cell's text is drawn with the current search terms of the
        /// named metadata field marked.
        /// </summary>
        public class HilightedField
        {
            private string m_fieldName;

            public HilightedField(string fieldName)
            {
                m_fieldName = fieldName;
            }

            public string FieldName
            {
                get { return m_fieldName; }
            }
        }

        /// <summary>
        /// The sender passed is the list view whose item count changed.
        /// </summary>
        public delegate void ItemsChanged(object sender);

        #endregion

        #region Member Variables

        /// <summary>
        /// Win32 message numbers and header notification codes; both the ANSI and the Unicode
        /// variant of the divider double-click are accepted in WndProc.
        /// </summary>
        private const int WM_PAINT = 0x000F;
        private const int WM_NOTIFY = 0x004E;
        private const int HDN_DIVIDERDBLCLICKA = -305;
        private const int HDN_DIVIDERDBLCLICKW = -325;

        private ImageList m_headerImageList;
        private ImageList m_overlayImageList;
        private bool m_bMultiLineText;
        private ColumnChooser m_columnChooser;
        /// <summary>
        /// Together with m_sortOrder, -1 and SortOrder.None mean unsorted; SetSortColumn always
        /// sets both of them as a pair.
        /// </summary>
        private int m_sortColumn = -1;
        private SortOrder m_sortOrder = SortOrder.None;
        private HilightingMode m_hilightMode = HilightingMode.Automatic;
        private bool m_bUseAlternatingRowColors;
        private bool m_bUseRowSeparators;
        private Color m_standardRowBackgroundColor = SystemColors.Window;
        private Color m_alternateRowBackgroundColor = SystemColors.Control;
        /// <summary>
        /// The pale green used for selected cells while another control has the focus.
        /// </summary>
        private Color m_noFocusHighlightColor = Color.FromArgb(220, 235, 210);
        private Color m_separatorLineColor = SystemColors.ControlDark;
        /// <summary>
        /// A pixel cap applied only when MultiLineText is on, after a divider double-click has
        /// auto-sized a column.
        /// </summary>
        private int m_maximumMultiLineTextAutoResizeWidth = 300;
        private bool m_bAutoResizeOnColumnDoubleClick;
        private bool m_bFocusRect = true;
        /// <summary>
        /// The count last reported by OnItemsChanged. It starts at 0, so the first paint of a list
        /// that already has items raises the event.
        /// </summary>
        private int m_lastItemCount;
        /// <summary>
        /// Restarted on every SelectedIndexChanged; it only ticks once the changes have stopped for
        /// one interval.
        /// </summary>
        private Timer m_selectionTimer;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the number of items changed (after an add batch is sorted, or seen at the
        /// next paint).
        /// </summary>
        public event ItemsChanged OnItemsChanged;

        /// <summary>
        /// One notification for a burst of SelectedIndexChanged (a multi-selection changes the
        /// selection once per item).
        /// </summary>
        public event EventHandler OnRolledUpSelectedIndexChanged;

        #endregion

        public MediaFrameListView()
        {
            View = View.Details;
            // With OwnerDraw on, every view raises the draw events; OnDrawItem sends non-Details
            // views back to default drawing.
            OwnerDraw = true;
            DoubleBuffered = true;
            m_selectionTimer = new Timer();
            // Example: selecting 200 rows raises 200 SelectedIndexChanged events in quick
            // succession, but if they come less than 50 ms apart, OnRolledUpSelectedIndexChanged
            // fires once.
            m_selectionTimer.Interval = 50;
            m_selectionTimer.Tick += new EventHandler(m_selectionTimer_Tick);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is nulled here, and OnSelectedIndexChanged checks for null, so selection
            // changes during teardown do not touch a disposed timer.
            if (disposing && m_selectionTimer != null)
            {
                m_selectionTimer.Dispose();
                m_selectionTimer = null;
            }
            base.Dispose(disposing);
        }

        #region Properties

        [Browsable(false)]
        public ImageList HeaderImageList
        {
            get { return m_headerImageList; }
            // Each appearance setter invalidates so the next paint uses the new value; the list is
            // not rebuilt.
            set { m_headerImageList = value; Invalidate(); }
        }

        [Browsable(false)]
        public ImageList OverlayImageList
        {
            get { return m_overlayImageList; }
            set { m_overlayImageList = value; Invalidate(); }
        }

        /// <summary>
        /// Cell text wraps onto several lines (thumbnail rows) instead of one line with ellipsis.
        /// </summary>
        [DefaultValue(false)]
        public bool MultiLineText
        {
            get { return m_bMultiLineText; }
            set { m_bMultiLineText = value; Invalidate(); }
        }

        [Browsable(false)]
        public ColumnChooser ColumnChooser
        {
            get { return m_columnChooser; }
            set { m_columnChooser = value; }
        }

        /// <summary>
        /// Index of the sorted column, -1 when unsorted.
        /// </summary>
        [Browsable(false)]
        public int SortColumn
        {
            get { return m_sortColumn; }
        }

        [Browsable(false)]
        public SortOrder SortOrder
        {
            get { return m_sortOrder; }
        }

        public HilightingMode HilightMode
        {
            get { return m_hilightMode; }
            set { m_hilightMode = value; Invalidate(); }
        }

        public bool UseAlternatingRowColors
        {
            get { return m_bUseAlternatingRowColors; }
            set { m_bUseAlternatingRowColors = value; Invalidate(); }
        }

        public bool UseRowSeparators
        {
            get { return m_bUseRowSeparators; }
            set { m_bUseRowSeparators = value; Invalidate(); }
        }

        public Color StandardRowBackgroundColor
        {
            get { return m_standardRowBackgroundColor; }
            set { m_standardRowBackgroundColor = value; Invalidate(); }
        }

        public Color AlternateRowBackgroundColor
        {
            get { return m_alternateRowBackgroundColor; }
            set { m_alternateRowBackgroundColor = value; Invalidate(); }
        }

        /// <summary>
        /// Background of selected rows while the list does not have the focus.
        /// </summary>
        public Color NoFocusHighlightColor
        {
            get { return m_noFocusHighlightColor; }
            set { m_noFocusHighlightColor = value; Invalidate(); }
        }

        public Color SeparatorLineColor
        {
            get { return m_separatorLineColor; }
            set { m_separatorLineColor = value; Invalidate(); }
        }

        /// <summary>
        /// Widest a column grows when auto-sized in multi-line mode.
        /// </summary>
        public int MaximumMultiLineTextAutoResizeWidth
        {
            get { return m_maximumMultiLineTextAutoResizeWidth; }
            set { m_maximumMultiLineTextAutoResizeWidth = value; }
        }

        /// <summary>
        /// A double click on a column divider fits the column to its content.
        /// </summary>
        public bool AutoResizeOnColumnDoubleClick
        {
            get { return m_bAutoResizeOnColumnDoubleClick; }
            set { m_bAutoResizeOnColumnDoubleClick = value; }
        }

        /// <summary>
        /// Draw a focus rectangle around the focused row.
        /// </summary>
        public bool FocusRect
        {
            get { return m_bFocusRect; }
            set { m_bFocusRect = value; Invalidate(); }
        }

        #endregion

        #region Sorting

        /// <summary>
        /// The current sort; false when the list is unsorted.
        /// </summary>
        public bool GetSortColumn(out int column, out SortOrder order)
        {
            column = m_sortColumn;
            order = m_sortOrder;
            // The stored column is checked against the current column count. If column 3 was
            // sorted and only two columns remain, this returns false even though the fields still
            // hold 3.
            return column >= 0 && column < Columns.Count && order != SortOrder.None;
        }

        /// <summary>
        /// Sorts by the column (-1 or SortOrder.None: unsorted, items keep their order).
        /// </summary>
        public void SetSortColumn(int column, SortOrder order)
        {
            // An out-of-range column or SortOrder.None resets to the unsorted state instead of
            // throwing.
            if (column < 0 || column >= Columns.Count || order == SortOrder.None)
            {
                m_sortColumn = -1;
                m_sortOrder = SortOrder.None;
                // Removing the sorter leaves the items in whatever order they are in now; nothing
                // restores their insertion order.
                ListViewItemSorter = null;
            }
            else
            {
                m_sortColumn = column;
                m_sortOrder = order;
                // A new sorter carries the column and direction, and Sort() reorders the existing
                // items right away.
                ListViewItemSorter = new MediaFrameListSorter(column, order == SortOrder.Ascending);
                Sort();
            }
            // Only a Details view with a created handle has a visible header arrow to repaint.
            if (View == View.Details && IsHandleCreated)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Re-sorts after items were added, if a sort is set, and reports the new item count.
        /// </summary>
        public void ConditionalSort()
        {
            int column;
            SortOrder order;
            if (GetSortColumn(out column, out order))
            {
                // The sorter is rebuilt from the stored state before sorting, so newly added items
                // are placed by the same column and direction.
                ListViewItemSorter = new MediaFrameListSorter(column, order == SortOrder.Ascending);
                Sort();
            }
            // Runs whether or not a sort is set, so an add batch always reports a changed count.
            CheckItemsChanged();
        }

        /// <summary>
        /// A click on a header sorts ascending by it; a click on the sorted header reverses.
        /// </summary>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            SortOrder order = SortOrder.Ascending;
            // Trace: with column 2 sorted ascending, a click on column 2 gives descending, and
            // another click gives ascending again. A click on column 1 always starts ascending.
            if (e.Column == m_sortColumn && m_sortOrder == SortOrder.Ascending)
            {
                order = SortOrder.Descending;
            }
            SetSortColumn(e.Column, order);
        }

        #endregion

        #region Columns

        /// <summary>
        /// The columns (key and width) in the order they are shown; null when there are none.
        /// </summary>
        public ColumnDescriptor[] GetColumnInfoInDisplayOrder()
        {
            // Callers get null rather than an empty array when there are no columns.
            if (Columns.Count == 0)
            {
                return null;
            }
            List<ColumnDescriptor> columns = new List<ColumnDescriptor>();
            // Display order follows the user's drag-reordering of headers, not the Columns index.
            foreach (ColumnHeader header in GetHeadersInDisplayOrder())
            {
                columns.Add(new ColumnDescriptor(GetColumnKey(header), header.Width));
            }
            return columns.ToArray();
        }

        /// <summary>
        /// The column texts in display order, tab-separated (a header line for copied rows).
        /// </summary>
        public string GetColumnsAsTabDelimitedText()
        {
            StringBuilder text = new StringBuilder();
            foreach (ColumnHeader header in GetHeadersInDisplayOrder())
            {
                if (text.Length > 0)
                {
                    text.Append('\t');
                }
                string headerText = header.Text;
                // Icon-only headers have empty text, so their descriptor's DisplayName is used to
                // keep the header line readable.
                if (string.IsNullOrEmpty(headerText) && header.Tag is ColumnTypeDescriptor)
                {
                    headerText = (header.Tag as ColumnTypeDescriptor).DisplayName;
                }
                text.Append(headerText);
            }
            return text.ToString();
        }

        /// <summary>
        /// The cells of the item in display order, tab-separated. Status cells give their states.
        /// </summary>
        public string GetDragText(int index)
        {
            // Items[index] throws for an index outside the list; callers pass indices of existing
            // items.
            ListViewItem item = Items[index];
            StringBuilder text = new StringBuilder();
            bool bFirst = true;
            foreach (ColumnHeader header in GetHeadersInDisplayOrder())
            {
                if (!bFirst)
                {
                    text.Append('\t');
                }
                bFirst = false;
                // A column with no matching subitem still gets its tab separator, so the field
                // count matches GetColumnsAsTabDelimitedText.
                if (header.Index < item.SubItems.Count)
                {
                    ListViewItem.ListViewSubItem subItem = item.SubItems[header.Index];
                    if (string.IsNullOrEmpty(subItem.Text) && subItem.Tag is GenericProperties)
                    {
                        // Status cells draw icons and carry no text, so their property strings are
                        // joined instead. For example, properties {"a","b"} become "a,b".
                        text.Append(string.Join(",", (subItem.Tag as GenericProperties).Properties));
                    }
                    else
                    {
                        text.Append(subItem.Text);
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Height of the column header as shown; 0 when the list shows no header.
        /// </summary>
        public int GetVisibleHeaderHeight()
        {
            if (View != View.Details || HeaderStyle == ColumnHeaderStyle.None || Columns.Count == 0)
            {
                return 0;
            }
            // The first visible row starts right under the header, so its top edge is the header
            // height. For example, a top item at y = 24 gives 24.
            if (Items.Count > 0 && TopItem != null)
            {
                return Math.Max(0, TopItem.Bounds.Top);
            }
            // With no rows to measure, the height is estimated. For example, a 13-pixel font gives
            // 21.
            return Font.Height + 8;
        }

        /// <summary>
        /// Adds the column chooser as a submenu (checked columns are shown; a click adds or
        /// removes one).
        /// </summary>
        public void AppendColumnChooserSubMenu(ToolStrip menu)
        {
            if (m_columnChooser == null)
            {
                // Without a chooser, no menu item is added at all.
                return;
            }
            ToolStripMenuItem chooserItem = new ToolStripMenuItem(Resources.MediaFrameListView_Choose_Columns);
            chooserItem.Name = "MediaFrameListView_Choose_Columns";
            // The chooser builds the drop-down; checking or unchecking its entries is handled
            // there.
            chooserItem.DropDown = m_columnChooser.GetContextMenu();
            menu.Items.Add(chooserItem);
        }

        private List<ColumnHeader> GetHeadersInDisplayOrder()
        {
            List<ColumnHeader> headers = new List<ColumnHeader>();
            foreach (ColumnHeader header in Columns)
            {
                headers.Add(header);
            }
            // DisplayIndex reflects the user's reordering, while Index keeps the creation order
            // used to look up SubItems.
            headers.Sort(delegate(ColumnHeader a, ColumnHeader b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
            return headers;
        }

        private static string GetColumnKey(ColumnHeader header)
        {
            // The key is the header's Name if set, else the descriptor's PropertyName, else the
            // visible text.
            if (!string.IsNullOrEmpty(header.Name))
            {
                return header.Name;
            }
            if (header.Tag is ColumnTypeDescriptor)
            {
                return (header.Tag as ColumnTypeDescriptor).PropertyName;
            }
            return header.Text;
        }

        #endregion

        #region Drag image

        /// <summary>
        /// Draws the selected rows that are in view (icon and first cell, or every cell when
        /// bFullRow) on magenta, the transparent colour of the drag. pt comes in as the client
        /// point of the mouse and leaves as the hot spot inside the image.
        /// </summary>
        public void MakeDragImage(out Bitmap dragImage, ref Point pt, bool bFullRow)
        {
            // The out parameter is assigned first, as C# requires before any return.
            dragImage = null;
            Rectangle bounds = Rectangle.Empty;
            List<ListViewItem> rows = new List<ListViewItem>();
            foreach (ListViewItem item in SelectedItems)
            {
                // A full-row drag measures the whole row; otherwise only the icon and label of the
                // first cell are measured.
                Rectangle rowBounds = bFullRow ? item.Bounds : item.GetBounds(ItemBoundsPortion.ItemOnly);
                // Rows scrolled out of view are left out of the image.
                if (!rowBounds.IntersectsWith(ClientRectangle))
                {
                    continue;
                }
                rows.Add(item);
                bounds = bounds.IsEmpty ? rowBounds : Rectangle.Union(bounds, rowBounds);
            }
            if (rows.Count == 0)
            {
                // With nothing visible selected, a 16×16 image at the mouse point is used so a
                // drag image always exists.
                bounds = new Rectangle(pt.X, pt.Y, 16, 16);
            }
            // The union is clipped to the client area, so a row that is partly scrolled off is
            // only partly drawn.
            bounds.Intersect(ClientRectangle);
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                // Clipping can leave an empty rectangle, for example a box that lies just outside
                // the client area. The 16×16 fallback then applies again.
                bounds = new Rectangle(pt.X, pt.Y, 16, 16);
            }

            dragImage = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(dragImage))
            {
                // Magenta fills everything outside the drawn rows, since it is the drag image's
                // transparent colour.
                g.Clear(Color.Magenta);
                foreach (ListViewItem item in rows)
                {
                    Rectangle row = bFullRow ? item.Bounds : item.GetBounds(ItemBoundsPortion.ItemOnly);
                    // The row is moved from client coordinates into bitmap coordinates by
                    // subtracting the image origin.
                    row.Offset(-bounds.X, -bounds.Y);
                    int x = row.X;
                    if (SmallImageList != null && item.ImageIndex >= 0 && item.ImageIndex < SmallImageList.Images.Count)
                    {
                        g.DrawImage(SmallImageList.Images[item.ImageIndex], x, row.Y);
                        // The text starts 2 pixels after the small icon.
                        x += SmallImageList.ImageSize.Width + 2;
                    }
                    // In the full-row image, tabs become spaces so each row is one line of text.
                    string text = bFullRow ? GetDragText(item.Index).Replace('\t', ' ') : item.Text;
                    TextRenderer.DrawText(g, text, Font, new Rectangle(x, row.Y, row.Right - x, row.Height), ForeColor,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                }
            }
            // Example: mouse at (50,40) with the image origin at (10,30) gives a hot spot of
            // (40,10).
            pt = new Point(pt.X - bounds.X, pt.Y - bounds.Y);
        }

        #endregion

        #region Owner drawing

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawBackground();
            Rectangle rect = e.Bounds;
            // 4 pixels of padding on the left and right of each header.
            rect.Inflate(-4, 0);
            if (m_headerImageList != null && e.Header.ImageIndex >= 0 && e.Header.ImageIndex < m_headerImageList.Images.Count)
            {
                Image image = m_headerImageList.Images[e.Header.ImageIndex];
                // A header with only an image centres it; with text, the image sits at the left
                // and the text moves right by the image width plus 2.
                int x = string.IsNullOrEmpty(e.Header.Text) ? rect.X + (rect.Width - image.Width) / 2 : rect.X;
                e.Graphics.DrawImage(image, x, rect.Y + (rect.Height - image.Height) / 2);
                if (!string.IsNullOrEmpty(e.Header.Text))
                {
                    rect.X += image.Width + 2;
                    rect.Width -= image.Width + 2;
                }
            }

            // The arrow is drawn only when more than 12 pixels remain after the image.
            if (e.ColumnIndex == m_sortColumn && m_sortOrder != SortOrder.None && rect.Width > 12)
            {
                // A small triangle at the right: up for ascending, down for descending.
                int cx = rect.Right - 5;
                int cy = rect.Y + rect.Height / 2;
                Point[] arrow = m_sortOrder == SortOrder.Ascending
                    ? new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
                    : new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
                e.Graphics.FillPolygon(SystemBrushes.ControlDark, arrow);
                // 12 pixels are reserved so the ellipsis-trimmed text stops before the arrow.
                rect.Width -= 12;
            }

            // NoPrefix makes '&' in header text show literally instead of becoming a mnemonic
            // underline.
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if (e.Header.TextAlign == HorizontalAlignment.Center)
                flags |= TextFormatFlags.HorizontalCenter;
            else if (e.Header.TextAlign == HorizontalAlignment.Right)
                flags |= TextFormatFlags.Right;
            TextRenderer.DrawText(e.Graphics, e.Header.Text, Font, rect, ForeColor, flags);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (View != View.Details)
            {
                // OwnerDraw applies to every view, so other views are handed back to the default
                // drawing here.
                e.DrawDefault = true;
            }
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            ListViewItem item = e.Item;
            // Whether a selected row colours this cell depends on HilightMode; other cells keep
            // the row colour.
            bool bSelected = item.Selected && HighlightsCell(e.ColumnIndex);
            Color back = GetRowBackColor(item);
            Color fore = item.ForeColor;
            if (bSelected)
            {
                // The focused list uses system highlight colours. Without focus, the background
                // becomes NoFocusHighlightColor and the text keeps the item's own colour.
                back = Focused ? SystemColors.Highlight : m_noFocusHighlightColor;
                fore = Focused ? SystemColors.HighlightText : item.ForeColor;
            }

            Rectangle cell = e.Bounds;
            using (SolidBrush brush = new SolidBrush(back))
            {
                // Every cell fills its full bounds first, including the area under images and
                // status icons.
                e.Graphics.FillRectangle(brush, cell);
            }

            Rectangle content = cell;
            if (e.ColumnIndex == 0)
            {
                // Only the first column draws the item's image, and its text starts after the
                // space the image reserves.
                content = DrawItemImage(e.Graphics, item, content);
            }

            object tag = e.SubItem != null ? e.SubItem.Tag : null;
            // The subitem's Tag type chooses how the cell looks. Status tags draw an icon or LED
            // instead of text.
            if (tag is LocationProperties)
            {
                DrawLocationCell(e.Graphics, tag as LocationProperties, content);
            }
            else if (tag is ProxyStatusProperties)
            {
                if ((tag as ProxyStatusProperties).Properties.Length > 0)
                {
                    // Header image 0 is shown whenever the proxy cell has any property at all.
                    DrawHeaderImageCentered(e.Graphics, 0, content);
                }
            }
            else if (tag is LockedStatusProperties)
            {
                string[] props = (tag as LockedStatusProperties).Properties;
                // The lock icon (header image 2) is shown only when the first property is "True",
                // compared case-insensitively.
                if (props.Length > 0 && string.Compare(props[0], bool.TrueString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    DrawHeaderImageCentered(e.Graphics, 2, content);
                }
            }
            else
            {
                TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
                // Multi-line cells wrap from the top; single-line cells are vertically centred
                // with an ellipsis.
                flags |= m_bMultiLineText ? TextFormatFlags.WordBreak | TextFormatFlags.Top : TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
                HorizontalAlignment align = Columns[e.ColumnIndex].TextAlign;
                if (align == HorizontalAlignment.Center)
                    flags |= TextFormatFlags.HorizontalCenter;
                else if (align == HorizontalAlignment.Right)
                    flags |= TextFormatFlags.Right;
                // 2 pixels of padding on each side of the text.
                content.Inflate(-2, 0);
                string text = e.SubItem != null ? e.SubItem.Text : string.Empty;
                if (tag is HilightedField)
                {
                    // A transparent background stops DrawText from filling again over the cell
                    // already painted. bSelected switches the mark colour from yellow to orange.
                    HilightingTextRenderer.Instance.DrawText(e.Graphics, text, item.Font, content, fore, Color.Transparent,
                        flags, bSelected, (tag as HilightedField).FieldName);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, text, item.Font, content, fore, flags);
                }
            }

            if (m_bUseRowSeparators)
            {
                using (Pen pen = new Pen(m_separatorLineColor))
                {
                    // The separator is drawn on the bottom pixel row inside each cell.
                    e.Graphics.DrawLine(pen, cell.Left, cell.Bottom - 1, cell.Right, cell.Bottom - 1);
                }
            }
            // The check runs only for the last column's cell, so the rectangle is drawn once per
            // row, around the whole row's bounds.
            if (m_bFocusRect && item.Focused && Focused && e.ColumnIndex == Columns.Count - 1)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, item.Bounds);
            }
        }

        private bool HighlightsCell(int columnIndex)
        {
            switch (m_hilightMode)
            {
                case HilightingMode.Off:
                    return false;
                case HilightingMode.RowOnly:
                    return columnIndex == 0;
                case HilightingMode.FullRow:
                    return true;
                default:
                    // Automatic: the full row when FullRowSelect is on, otherwise only column 0.
                    return FullRowSelect || columnIndex == 0;
            }
        }

        private Color GetRowBackColor(ListViewItem item)
        {
            // An item's own BackColor wins only if it differs from both the list's BackColor and
            // Window. Otherwise alternation applies, for example index 3 (odd) gets the alternate
            // colour.
            if (item.BackColor != BackColor && item.BackColor != SystemColors.Window && !item.BackColor.IsEmpty)
            {
                return item.BackColor;
            }
            if (m_bUseAlternatingRowColors && (item.Index % 2) == 1)
            {
                return m_alternateRowBackgroundColor;
            }
            return m_standardRowBackgroundColor;
        }

        /// <summary>
        /// Draws the item's small image and its overlay (StateImageIndex into OverlayImageList)
        /// and returns the room left for text.
        /// </summary>
        private Rectangle DrawItemImage(Graphics g, ListViewItem item, Rectangle cell)
        {
            ImageList images = SmallImageList;
            if (images == null)
            {
                return cell;
            }
            // Images are centred vertically. Math.Max(0, …) keeps an image taller than the row
            // aligned to the row's top.
            int y = cell.Y + Math.Max(0, (cell.Height - images.ImageSize.Height) / 2);
            if (item.ImageIndex >= 0 && item.ImageIndex < images.Images.Count)
            {
                g.DrawImage(images.Images[item.ImageIndex], new Rectangle(new Point(cell.X + 2, y), images.ImageSize));
            }
            if (m_overlayImageList != null && item.StateImageIndex >= 0 && item.StateImageIndex < m_overlayImageList.Images.Count)
            {
                // The overlay is aligned to the bottom edge of the small image at the same x
                // position.
                g.DrawImage(m_overlayImageList.Images[item.StateImageIndex], cell.X + 2, y + images.ImageSize.Height - m_overlayImageList.ImageSize.Height);
            }
            // Image width plus 4 pixels is reserved whenever a SmallImageList is set, even for
            // items with no image, so text in column 0 lines up.
            int used = images.ImageSize.Width + 4;
            return new Rectangle(cell.X + used, cell.Y, Math.Max(0, cell.Width - used), cell.Height);
        }

        /// <summary>
        /// Online is a green light, offline red, a mix of both amber.
        /// </summary>
        private static void DrawLocationCell(Graphics g, LocationProperties props, Rectangle cell)
        {
            bool bOnline = props.Contains("logical_online") || props.Contains("physical_online") || props.Contains("device_online");
            // A location with neither an online nor an offline flag draws nothing.
            bool bOffline = props.Contains("logical_offline") || props.Contains("physical_offline") || props.Contains("device_offline");
            if (!bOnline && !bOffline)
            {
                return;
            }
            // Example: logical_online together with device_offline gives amber; online flags alone
            // give green, offline flags alone give red.
            MAMUISharedResourceManager.LEDRenderer.LEDColors color = bOnline && bOffline
                ? MAMUISharedResourceManager.LEDRenderer.LEDColors.Amber
                : (bOnline ? MAMUISharedResourceManager.LEDRenderer.LEDColors.Green : MAMUISharedResourceManager.LEDRenderer.LEDColors.Red);
            const int diameter = 10;
            // The 10-pixel LED is centred in the cell.
            Point pt = new Point(cell.X + (cell.Width - diameter) / 2, cell.Y + (cell.Height - diameter) / 2);
            MAMUISharedResourceManager.LEDRenderer.DrawLED(g, pt, color, diameter);
        }

        private void DrawHeaderImageCentered(Graphics g, int index, Rectangle cell)
        {
            // Without a header image list, or with too few images, the status icon is simply not
            // drawn.
            if (m_headerImageList == null || index >= m_headerImageList.Images.Count)
            {
                return;
            }
            Image image = m_headerImageList.Images[index];
            g.DrawImage(image, cell.X + (cell.Width - image.Width) / 2, cell.Y + (cell.Height - image.Height) / 2);
        }

        #endregion

        #region Notifications

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (m_selectionTimer != null)
            {
                // Stop then Start restarts the full interval, so the tick waits for the last
                // change in a burst.
                m_selectionTimer.Stop();
                m_selectionTimer.Start();
            }
        }

        private void m_selectionTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so one burst raises exactly one event.
            m_selectionTimer.Stop();
            EventHandler handler = OnRolledUpSelectedIndexChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Selected cells use different colours with and without focus, so the whole list is
            // repainted on a focus change.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Repainting on focus loss switches selected rows to NoFocusHighlightColor.
            Invalidate();
        }

        private void CheckItemsChanged()
        {
            // The event fires only on a count difference; adding one item and removing another
            // before the check raises nothing.
            if (Items.Count != m_lastItemCount)
            {
                m_lastItemCount = Items.Count;
                ItemsChanged handler = OnItemsChanged;
                if (handler != null)
                {
                    handler(this);
                }
            }
        }

        /// <summary>
        /// Mirrors the Win32 NMHEADER layout: the NMHDR fields hwndFrom, idFrom and code, then
        /// iItem, iButton and pitem, in sequential order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct NMHEADER
        {
            public IntPtr hwndFrom;
            public IntPtr idFrom;
            public int code;
            public int iItem;
            public int iButton;
            public IntPtr pitem;
        }

        protected override void WndProc(ref Message m)
        {
            // The notification is decoded only when divider double-click resizing is enabled and
            // lParam points at data.
            if (m.Msg == WM_NOTIFY && m_bAutoResizeOnColumnDoubleClick && m.LParam != IntPtr.Zero)
            {
                NMHEADER header = (NMHEADER)Marshal.PtrToStructure(m.LParam, typeof(NMHEADER));
                if ((header.code == HDN_DIVIDERDBLCLICKW || header.code == HDN_DIVIDERDBLCLICKA) &&
                    header.iItem >= 0 && header.iItem < Columns.Count)
                {
                    // iItem is the column whose divider was double-clicked; it is checked against
                    // Columns.Count before this call.
                    AutoResizeColumn(header.iItem, ColumnHeaderAutoResizeStyle.ColumnContent);
                    if (m_bMultiLineText && Columns[header.iItem].Width > m_maximumMultiLineTextAutoResizeWidth)
                    {
                        // In multi-line mode, auto-sizing could widen a column to the full text
                        // width, so it is capped.
                        Columns[header.iItem].Width = m_maximumMultiLineTextAutoResizeWidth;
                    }
                    // Returning without calling base.WndProc keeps the default double-click
                    // handling from running after this resize.
                    return;
                }
            }
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                // Checking after each paint catches items added without a ConditionalSort call.
                CheckItemsChanged();
            }
        }

        #endregion
    }
}
