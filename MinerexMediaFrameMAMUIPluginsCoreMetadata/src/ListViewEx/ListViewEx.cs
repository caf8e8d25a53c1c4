using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx
{
    /// <summary>
    /// A MediaFrameListView whose cells can be edited in place: a double click on a cell raises
    /// SubItemClicked, the handler calls StartEditing with an editor control, which is laid over
    /// the cell. Enter or leaving the editor writes its text into the cell, Escape keeps the old
    /// text; either way the editor is hidden and SubItemEndEditing is raised.
    /// </summary>
    public class ListViewEx : MediaFrameListView
    {
        private Control m_editor;
        private ListViewItem m_editItem;
        private int m_editSubItem;

        public event SubItemEventHandler SubItemClicked;
        public event SubItemEndEditingEventHandler SubItemEndEditing;

        /// <summary>
        /// True while an editor is shown over a cell.
        /// </summary>
        public bool AmEditing
        {
            get { return m_editor != null; }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            if (hit.Item != null && hit.SubItem != null && SubItemClicked != null)
            {
                SubItemClicked(this, new SubItemEventArgs(hit.Item, hit.Item.SubItems.IndexOf(hit.SubItem)));
            }
        }

        /// <summary>
        /// Shows editor over the cell, with the cell's text. The editor keeps its parent; it is
        /// placed in its parent's coordinates.
        /// </summary>
        public void StartEditing(Control editor, ListViewItem item, int subItem)
        {
            if (AmEditing)
            {
                EndEditing(true);
            }
            Rectangle row = item.GetBounds(ItemBoundsPortion.Entire);
            int left = row.Left;
            for (int i = 0; i < subItem && i < Columns.Count; i++)
            {
                left += Columns[i].Width;
            }
            int width = subItem < Columns.Count ? Columns[subItem].Width : row.Width;
            Rectangle cell = RectangleToScreen(new Rectangle(left, row.Top, width, row.Height));
            Control parent = editor.Parent ?? this;
            editor.Bounds = parent.RectangleToClient(cell);
            editor.Text = item.SubItems[subItem].Text;

            m_editor = editor;
            m_editItem = item;
            m_editSubItem = subItem;
            editor.KeyDown += editor_KeyDown;
            editor.Leave += editor_Leave;
            editor.Visible = true;
            editor.BringToFront();
            editor.Focus();
        }

        /// <summary>
        /// Ends an edit in progress: accept writes the editor's text into the cell.
        /// </summary>
        public void EndEditing(bool accept)
        {
            if (!AmEditing)
            {
                return;
            }
            Control editor = m_editor;
            ListViewItem item = m_editItem;
            int subItem = m_editSubItem;
            m_editor = null;
            editor.KeyDown -= editor_KeyDown;
            editor.Leave -= editor_Leave;
            if (accept)
            {
                item.SubItems[subItem].Text = editor.Text;
            }
            editor.Visible = false;
            if (SubItemEndEditing != null)
            {
                SubItemEndEditing(this, new SubItemEndEditingEventArgs(item, subItem));
            }
        }

        private void editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = e.SuppressKeyPress = true;
                EndEditing(e.KeyCode == Keys.Enter);
                Focus();
            }
        }

        private void editor_Leave(object sender, EventArgs e)
        {
            EndEditing(true);
        }
    }
}
