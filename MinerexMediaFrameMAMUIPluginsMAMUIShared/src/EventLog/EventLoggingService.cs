/*
 * Keeps a bounded history of log events and hands each new event to listeners by type. The private
 * constructor creates the control's window handle, and `LogEvent` and `LogDebugError` then post
 * every event through `BeginInvoke` to `ForegroundLogEvent`. That method runs on the thread that
 * owns the handle. It stores an `EventLogEvent` in the queue, trims the oldest entry past the cap,
 * and raises `DebugEvent` or `UserEvent`. `Entries` returns a snapshot of the queue, and
 * `GetInstance` supplies the one shared instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    /// <summary>
    /// Read-only record of one logged event; every value is fixed by the constructor and only
    /// exposed through getters.
    /// </summary>
    public class EventLogEvent
    {
        private EventType m_eventType;
        private string m_strEventSource;
        private DateTime m_TimeStamp;
        private string m_strDescription;
        private EventSeverity m_eventSeverity;

        public EventLogEvent(EventType eventType, EventSeverity eventSeverity, DateTime timeStamp,
            string strEventSource, string strDescription)
        {
            m_eventType = eventType;
            m_eventSeverity = eventSeverity;
            m_strEventSource = strEventSource;
            m_strDescription = strDescription;
            m_TimeStamp = timeStamp;
        }

        public EventType Type
        {
            get
            {
                return m_eventType;
            }
        }

        public EventSeverity Severity
        {
            get
            {
                return m_eventSeverity;
            }
        }

        public string Source
        {
            get
            {
                return m_strEventSource;
            }
        }

        public DateTime Timestamp
        {
            get
            {
                return m_TimeStamp;
            }
        }

        public string Description
        {
            get
            {
                return m_strDescription;
            }
        }
    }


    public class EventLoggingService : UserControl, IEventLoggingService
    {
        /// <summary>
        /// Cap on the stored history, exposed through `EventHistory`; the queue never holds more
        /// than this many entries after a log call completes.
        /// </summary>
        private static int MAX_EVENTS = 500; // Provides the capability to view the last 500+ user notices.

        private static volatile EventLoggingService instance = null;
        private Queue<EventLogEvent> m_eventLogEntries;

        #region Constructor and Destructor

        /// <summary>
        /// Lazy double-checked creation: the outer check skips the lock once the instance exists,
        /// and the inner check stops a second thread that passed the first check from building
        /// another instance.
        /// </summary>
        public static EventLoggingService GetInstance()
        {
            if (instance == null)
            {
                lock (typeof(EventLoggingService))
                {
                    if (instance == null)
                    {
                        instance = new EventLoggingService();
                    }
                }
            }
            return (instance);
        }

        public static int EventHistory
        {
            get
            {
                return (MAX_EVENTS);
            }
        }

        private EventLoggingService()
        {
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Culture = Application.CurrentCulture;
            m_eventLogEntries = new Queue<EventLogEvent>();
            // Built once and reused for every `BeginInvoke` post.
            m_logEventDelegate = new LogEventDelegate(ForegroundLogEvent);
            try
            {
                // `CreateControl` creates the handle that `BeginInvoke` marshals onto; if it
                // throws, the error is only traced and construction still completes.
                CreateControl();
            }
            catch (Exception exn)
            {
                System.Diagnostics.Trace.WriteLine("Failed to create control for foreground communication.  " 
                    + exn.Message);
            }
        }

        /// <summary>
        /// Clears the static reference so a later `GetInstance` call would build a new instance.
        /// </summary>
        ~EventLoggingService()
        {
            instance = null;
        }

        #endregion

        #region User Event Handling

        /// <summary>
        /// The handlers' int results are discarded by `ForegroundLogEvent`.
        /// </summary>
        public delegate int UserEventDelegate(object sender, EventLoggingServiceEventArgs args);
        public event UserEventDelegate UserEvent;

        public delegate int DebugEventDelegate(object sender, EventLoggingServiceEventArgs args);
        public event DebugEventDelegate DebugEvent;

        #endregion

        #region Log Event

        private LogEventDelegate m_logEventDelegate;

        public delegate void LogEventDelegate(object sender, EventType type, EventSeverity severity, DateTime timeStamp,
            string description);

        /// <summary>
        /// The timestamp is taken here on the caller's thread, so it records when the event was
        /// posted rather than when it was stored. The call returns without waiting for the post to
        /// run and returns true even when posting fails.
        /// </summary>
        public bool LogEvent(object sender, EventType type, EventSeverity severity, string description)
        {
            try
            {
                BeginInvoke(m_logEventDelegate, sender, type, severity, DateTime.Now, description);
            }
            catch (InvalidOperationException)
            {
                System.Diagnostics.Trace.WriteLine("ErrorLoggingService:  Event logged without Foreground Communication"
                    + " window.  Event:  " + description);
                // HRESULT -2146233079: "Control.BeginInvoke - Parameter_BadBeginInvokeHandle: Error preparing invoke: " 
                // Thrown when an invoke is attempted on a handle that doesn't exist."
            }
            return true;
        }

        /// <summary>
        /// Checks `IsHandleCreated` up front instead of catching, and always logs with type `Debug`
        /// and severity `Error`.
        /// </summary>
        public bool LogDebugError(object sender, string description)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(m_logEventDelegate, sender, EventType.Debug, EventSeverity.Error, DateTime.Now, description);
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("ErrorLoggingService:  Event logged before Foreground Communication"
                    + " window was created.  Error:  " + description);
            }
            return true;
        }


        /// <summary>
        /// Reached only through `BeginInvoke`, so it runs on the thread that owns the control's
        /// handle.
        /// </summary>
        private void ForegroundLogEvent(object sender, EventType type, EventSeverity severity, DateTime timeStamp, string description)
        {
            System.Diagnostics.Trace.WriteLine(description);

            // The source is stored as the sender's type name, so a null sender throws here.
            m_eventLogEntries.Enqueue(new EventLogEvent(
                type, severity, timeStamp, sender.GetType().Name, description));
            // Example: the queue holds 500 entries and a 501st is enqueued, so the count of 501
            // exceeds 500 and the oldest entry is removed, leaving 500.
            if (m_eventLogEntries.Count > MAX_EVENTS)
            {
                m_eventLogEntries.Dequeue();
            }

            EventLoggingServiceEventArgs argsFire = new EventLoggingServiceEventArgs(
                sender, type, severity, description);
            // Only `Debug` and `User` types raise an event; an event of any other type is just
            // traced and stored.
            if (type == EventType.Debug && DebugEvent != null)
            {
                DebugEvent(this, argsFire);
            }
            if (type == EventType.User && UserEvent != null)
            {
                UserEvent(this, argsFire);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// `ToArray` returns a new array ordered oldest first, so later logging does not change an
        /// array a caller already holds.
        /// </summary>
        public EventLogEvent[] Entries
        {
            get
            {
                return m_eventLogEntries.ToArray();
            }
        }

        #endregion

    }
}
