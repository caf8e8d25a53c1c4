/*
 * Holds a shared communication state and passes log messages to the event logging singleton.
 * LogEvent raises the state to Warning or Error by severity, LogSuccessfulCommunication sets it to
 * OK, and Initialize and Cleanup reset it to Unknown.
 */
using System;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared
{
    /// <summary>
    /// Class providing pseudo-singleton style access and some convenience in common tasks
    /// </summary>
    public class SharedObjectsBase
    {
        /// <summary>
        /// Starts as Unknown because that is the enum's first member, value 0.
        /// </summary>
        private CommunicationState m_communicationState; 

        #region Service Connection etc.

        /// <summary>
        /// Convenience logging proxy; warnings and errors also update the communication state
        /// </summary>
        public bool LogEvent(object sender, EventLog.EventType type, EventSeverity severity, string eventString)
        {
            EventLoggingService svc = EventLoggingService.GetInstance();
            // With no logging service, nothing is logged, CommState is left as it was, and false
            // is returned.
            if (svc != null)
            {
                CommunicationState reportedState = CommState;
                // Info and None keep the current state. An earlier Error therefore stays until a
                // Warning, Error or LogSuccessfulCommunication replaces it.
                switch (severity)
                {
                    case EventSeverity.Warning:
                        reportedState = CommunicationState.Warning;
                        break;
                    case EventSeverity.Error:
                        reportedState = CommunicationState.Error;
                        break;
                    case EventSeverity.Info:
                    case EventSeverity.None:
                    default:
                        break;
                }
                // The state is updated before the service logs, whatever the logging result is.
                CommState = reportedState;

                return svc.LogEvent(sender, type, severity, eventString);
            }

            return false;
        }

        public virtual void Initialize()
        {
            CommState = CommunicationState.Unknown;
        } 
        public virtual void Cleanup()
        {
            CommState = CommunicationState.Unknown;
        }

        /// <summary>
        /// Helper to set the comm state to successful whenever a comm event succeeds.  Useful as
        /// derived classes evolve
        /// </summary>
        protected void LogSuccessfulCommunication()
        {
            CommState = CommunicationState.OK;
        }
        #endregion


        #region Public objects

        public CommunicationState CommState
        {
            get { return m_communicationState; }
            set { m_communicationState = value; }
        }

        public enum CommunicationState
        {
            Unknown,
            OK,
            Warning,
            Error
        }

        #endregion

        public class ServiceConnectionException : Exception
        {
            public ServiceConnectionException(string message, Exception inner)
                : base(message, inner)
            {

            }
        }
    }
}
