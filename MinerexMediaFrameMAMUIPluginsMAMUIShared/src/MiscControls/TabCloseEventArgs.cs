/*
 * Passed to handlers before a tab closes. It carries the page and a Cancel flag, which starts
 * false and which a handler can set to true.
 */
using System;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    public class TabCloseEventArgs : EventArgs
    {
        private TabPage m_tabPage;
        private bool    m_cancel;

        public TabCloseEventArgs(TabPage closeTab)
        {
            m_tabPage = closeTab;
            m_cancel = false;
        }

        public TabPage CloseTab
        {
            get { return (m_tabPage); }
        }

        public bool Cancel
        {
            get { return (m_cancel); }
            set { m_cancel = value; }
        }

    }
}
