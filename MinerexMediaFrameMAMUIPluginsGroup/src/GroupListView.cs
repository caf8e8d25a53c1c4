using System;
using System.Drawing;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.Group
{
    /// <summary>
    /// The collections as large icons on a fixed grid, drawn by the view itself: each icon with
    /// its overlay (from getOverlayImage) and the name below it. While something is dragged over
    /// the view, the item under the pointer can be highlighted instead of the selection.
    /// </summary>
    class GroupListView : System.Windows.Forms.ListView
    {
        /// <summary>
        /// How an item is drawn: plain, selected, or as the target of a drop.
        /// </summary>
        public enum DrawItemState
        {
            Default,
            Selected,
            DropHighlight
        }

        /// <summary>
        /// Gives the image laid over an item's icon, or null for none.
        /// </summary>
        public delegate Image GetOverlayImage(ListViewItem item);

        /// <summary>
        /// Set by the owner; every view asks it for its items' overlays.
        /// </summary>
        public static GetOverlayImage getOverlayImage = null;

        ListViewItem m_dropHighlight = null;
        bool m_selectionHighlightHidden = false;

        public GroupListView()
        {
            this.View = System.Windows.Forms.View.LargeIcon;
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// True when the view is wider than high: the icons then fill columns and the view
        /// scrolls sideways, otherwise they fill rows and it scrolls down.
        /// </summary>
        public bool HorizontalLayout
        {
            get { return ClientSize.Width > ClientSize.Height; }
        }

        /// <summary>
        /// One grid square: the icon with two lines of text below.
        /// </summary>
        Size CellSize
        {
            get
            {
                Size icon = (LargeImageList != null) ? LargeImageList.ImageSize : new Size(32, 32);
                return new Size(Math.Max(icon.Width + 16, 80), icon.Height + 2 * Font.Height + 10);
            }
        }

        /// <summary>
        /// Puts the items in their order at the start of consecutive grid squares.
        /// </summary>
        public void PositionIcons()
        {
            Size cell = CellSize;
            bool horizontal = HorizontalLayout;
            int perLine = Math.Max(1, horizontal ? ClientSize.Height / cell.Height : ClientSize.Width / cell.Width);
            for (int i = 0; i < Items.Count; i++)
            {
                int along = i % perLine;
                int across = i / perLine;
                Items[i].Position = horizontal ? new Point(across * cell.Width, along * cell.Height)
                                               : new Point(along * cell.Width, across * cell.Height);
            }
        }

        /// <summary>
        /// Highlights the item a drop would go to; null highlights none.
        /// </summary>
        public void SetDropHighlight(ListViewItem item)
        {
            if (item != m_dropHighlight)
            {
                m_dropHighlight = item;
                Invalidate();
            }
        }

        public void HideSelectionHighlight()
        {
            m_selectionHighlightHidden = true;
            Invalidate();
        }

        public void RestoreSelectionHighlight()
        {
            m_selectionHighlightHidden = false;
            Invalidate();
        }

        /// <summary>
        /// Draws the item as the view shows it, with its top left corner at pt.
        /// </summary>
        public void DrawItemIntoGfx(Graphics g, ListViewItem item, Point pt, DrawItemState state)
        {
            Rectangle bounds = new Rectangle(pt, item.GetBounds(ItemBoundsPortion.Entire).Size);
            Size iconSize = (LargeImageList != null) ? LargeImageList.ImageSize : Size.Empty;
            Rectangle icon = new Rectangle(bounds.X + (bounds.Width - iconSize.Width) / 2, bounds.Y + 2, iconSize.Width, iconSize.Height);
            if (LargeImageList != null && item.ImageIndex >= 0 && item.ImageIndex < LargeImageList.Images.Count)
            {
                g.DrawImage(LargeImageList.Images[item.ImageIndex], icon);
            }
            Image overlay = (getOverlayImage != null) ? getOverlayImage(item) : null;
            if (overlay != null)
            {
                g.DrawImage(overlay, icon.Left, icon.Bottom - overlay.Height, overlay.Width, overlay.Height);
            }

            Rectangle label = Rectangle.FromLTRB(bounds.Left, icon.Bottom + 2, bounds.Right, bounds.Bottom);
            Color textColor = ForeColor;
            if (state != DrawItemState.Default)
            {
                using (Brush back = new SolidBrush(state == DrawItemState.Selected ? SystemColors.Highlight : SystemColors.HotTrack))
                {
                    g.FillRectangle(back, label);
                }
                textColor = SystemColors.HighlightText;
            }
            TextRenderer.DrawText(g, item.Text, Font, label, textColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            DrawItemState state = DrawItemState.Default;
            if (e.Item == m_dropHighlight)
            {
                state = DrawItemState.DropHighlight;
            }
            else if (e.Item.Selected && !m_selectionHighlightHidden)
            {
                state = DrawItemState.Selected;
            }
            DrawItemIntoGfx(e.Graphics, e.Item, e.Bounds.Location, state);
            base.OnDrawItem(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PositionIcons();
        }
    }
}
