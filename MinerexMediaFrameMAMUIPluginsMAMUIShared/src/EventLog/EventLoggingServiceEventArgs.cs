/*
 * Holds one logged event as four values. The constructor stores the sender, type, severity and
 * description unchecked, so a null sender or description is kept as null, and the read-only
 * properties return exactly what was passed.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    /// <summary>
    /// One logged event, as raised by EventLoggingService.UserEvent/DebugEvent.
    /// </summary>
    public class EventLoggingServiceEventArgs : EventArgs
    {
        private object m_sender;
        private EventType m_eventType;
        private EventSeverity m_eventSeverity;
        private string m_strDescription;

        public EventLoggingServiceEventArgs(object sender, EventType eventType, EventSeverity eventSeverity, string description)
        {
            m_sender = sender;
            m_eventType = eventType;
            m_eventSeverity = eventSeverity;
            m_strDescription = description;
        }

        public object Sender { get { return m_sender; } }
        public EventType Type { get { return m_eventType; } }
        public EventSeverity Severity { get { return m_eventSeverity; } }
        public string Description { get { return m_strDescription; } }
    }
}
