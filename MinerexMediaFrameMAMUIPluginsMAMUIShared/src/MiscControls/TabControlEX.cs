using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// TabControl for TabPageEX pages: pages can be hidden (taken out of TabPages and kept in
    /// HiddenTabs) and put back at their old place, and disabled pages are skipped when the
    /// selection has to move. The colours and the theme flags are read by TabPageEX when it paints
    /// its background.
    /// </summary>
    public class TabControlEX : TabControl
    {
        private List<TabPage> m_hiddenTabs = new List<TabPage>();
        private bool m_bVisualStylesEnabled = Application.RenderWithVisualStyles;
        private bool m_bRotateThemedTabPageTexture;
        private Color m_hotColor = Color.Empty;
        private Color m_selectedTabColor = SystemColors.Control;
        private Color m_tabColor = SystemColors.Control;

        /// <summary>
        /// Pages hidden with TabPageEX.Hide; they are not in TabPages until shown again.
        /// </summary>
        [Browsable(false)]
        public List<TabPage> HiddenTabs
        {
            get { return m_hiddenTabs; }
        }

        /// <summary>
        /// Pages paint a themed background (only when the system draws with visual styles).
        /// </summary>
        public bool VisualStylesEnabled
        {
            get { return m_bVisualStylesEnabled && Application.RenderWithVisualStyles; }
            set { m_bVisualStylesEnabled = value; Invalidate(true); }
        }

        /// <summary>
        /// The themed page texture is turned to face the side the tabs are on.
        /// </summary>
        [DefaultValue(false)]
        public bool RotateThemedTabPageTexture
        {
            get { return m_bRotateThemedTabPageTexture; }
            set { m_bRotateThemedTabPageTexture = value; Invalidate(true); }
        }

        public Color HotColor
        {
            get { return m_hotColor; }
            set { m_hotColor = value; Invalidate(); }
        }

        public Color SelectedTabColor
        {
            get { return m_selectedTabColor; }
            set { m_selectedTabColor = value; Invalidate(); }
        }

        public Color TabColor
        {
            get { return m_tabColor; }
            set { m_tabColor = value; Invalidate(); }
        }

        /// <summary>
        /// The enabled page after (or before, when backward) the selected one; with wrap the
        /// search goes round the end. Null when no page is enabled.
        /// </summary>
        public TabPage GetNextEnabledTab(bool backward, bool wrap)
        {
            int count = TabPages.Count;
            if (count == 0)
            {
                return null;
            }
            int start = Math.Min(Math.Max(SelectedIndex, 0), count - 1);
            int step = backward ? -1 : 1;
            for (int i = 1; i <= count; i++)
            {
                int index = start + i * step;
                if (index < 0 || index >= count)
                {
                    if (!wrap)
                    {
                        break;
                    }
                    index = (index + count) % count;
                }
                if (TabPages[index].Enabled)
                {
                    return TabPages[index];
                }
            }
            return TabPages[start].Enabled ? TabPages[start] : null;
        }

        /// <summary>
        /// Puts the page back at index (at the end when index is past it).
        /// </summary>
        public void InsertTabPage(TabPage page, int index)
        {
            if (index < 0 || index > TabPages.Count)
            {
                index = TabPages.Count;
            }
            TabPages.Insert(index, page);
        }

        /// <summary>
        /// A disabled page cannot be selected.
        /// </summary>
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            if (e.TabPage != null && !e.TabPage.Enabled)
            {
                e.Cancel = true;
            }
            base.OnSelecting(e);
        }
    }
}
