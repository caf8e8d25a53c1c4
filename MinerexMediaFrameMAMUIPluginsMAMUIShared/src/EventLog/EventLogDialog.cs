/*
 * Status window that shows the shared EventLoggingService entries in a five-column list. It
 * attaches handlers to the service's user and debug events in the constructor. Each event rebuilds
 * the whole list from the service's current entries. The handlers are detached when the form
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    /// <summary>
    /// Status window: lists the events EventLoggingService keeps (newest first) and adds new ones
    /// while it is open.
    /// </summary>
    public class EventLogDialog : Form
    {
        private ListView m_eventList;
        private EventLoggingService m_loggingService;
        /// <summary>
        /// Kept in fields so the same delegate instances can be removed in OnFormClosed.
        /// </summary>
        private EventLoggingService.UserEventDelegate m_userEventHandler;
        private EventLoggingService.DebugEventDelegate m_debugEventHandler;

        public EventLogDialog()
        {
            Text = "Media Frame Status";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(800, 360);

            m_eventList = new ListView();
            m_eventList.Dock = DockStyle.Fill;
            m_eventList.View = View.Details;
            m_eventList.FullRowSelect = true;
            m_eventList.Columns.Add("Time", 130);
            m_eventList.Columns.Add("Type", 60);
            m_eventList.Columns.Add("Severity", 70);
            m_eventList.Columns.Add("Source", 150);
            m_eventList.Columns.Add("Description", 380);
            Controls.Add(m_eventList);

            // The service raises its events on its own (UI) thread, the same one as this window.
            m_loggingService = EventLoggingService.GetInstance();
            // Event arguments are ignored and the whole list is rebuilt from Entries. The 0 is
            // only the return value the delegate type requires.
            m_userEventHandler = delegate { FillList(); return 0; };
            m_debugEventHandler = delegate { FillList(); return 0; };
            m_loggingService.UserEvent += m_userEventHandler;
            m_loggingService.DebugEvent += m_debugEventHandler;
            FillList();
        }

        private void FillList()
        {
            EventLogEvent[] entries = m_loggingService.Entries;
            m_eventList.BeginUpdate();
            m_eventList.Items.Clear();
            // Walks the array from its end, so the last entry in Entries appears at the top.
            for (int i = entries.Length - 1; i >= 0; i--)
            {
                EventLogEvent entry = entries[i];
                m_eventList.Items.Add(new ListViewItem(new string[] {
                    entry.Timestamp.ToString("yyyy-MM-dd HH:mm:ss"), entry.Type.ToString(),
                    entry.Severity.ToString(), entry.Source, entry.Description }));
            }
            m_eventList.EndUpdate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Detaching stops the shared service from calling FillList on a closed form.
            m_loggingService.UserEvent -= m_userEventHandler;
            m_loggingService.DebugEvent -= m_debugEventHandler;
            base.OnFormClosed(e);
        }
    }
}
