/*
 * Defines serializable event data for ingest state and ingest results, and two wrapper objects
 * that receive event calls as remotable objects and re-raise them as local events. Each wrapper's
 * handle method forwards the sender and arguments unchanged to its local event.
 */
using System;

namespace Minerex.MediaFrame.Ingest
{
    /// <summary>
    /// Values are fixed in the constructor and exposed only through read-only properties, and the
    /// class is serializable so it can cross a remoting boundary.
    /// </summary>
    [Serializable]
    [System.Obsolete]
    public class IngestStateEventArgs : System.EventArgs
    {
        private string              m_ingestId;
        private IngestStateEnum     m_state;
        private int                 m_percentDone;

        public IngestStateEventArgs(string ingestId, IngestStateEnum state, int percentDone)
        {
            m_ingestId = ingestId;
            m_state = state;
            m_percentDone = percentDone;
        }

        public string IngestId
        {
            get { return m_ingestId; }
        }

        public IngestStateEnum State
        {
            get { return m_state; }
        }

        public int PercentDone
        {
            get { return m_percentDone; }
        }
    }

    [Serializable]
    public class IngestResultEventArgs : System.EventArgs
    {
        private string                      m_ingestId;
        private IngestResultEnum            m_result;
        private string                      m_info;
        
        public IngestResultEventArgs(string ingestId, IngestResultEnum result, string info)
        {
            m_ingestId = ingestId;
            m_result = result;
            m_info = info;
        }

        public string IngestId
        {
            get { return m_ingestId; }
        }

        public IngestResultEnum Result
        {
            get { return m_result; }
        }

        public string Info
        {
            get { return m_info; }
        }
    }

    public class IngestStateEventWrapper : MarshalByRefObject
    {
        public event IngestStateEventHandler IngestStateEventLocally;
    
        /// <summary>
        /// A handler must be attached to IngestStateEventLocally before this is called, because the
        /// event is invoked without a null check.
        /// </summary>
        public void LocallyHandleIngestStateEvent(object sender, IngestStateEventArgs e)
        {
            IngestStateEventLocally(sender, e);
        }
    	
        /// <summary>
        /// Returning null gives the remoted object an unlimited lease, so it is not disconnected
        /// while callbacks may still arrive.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public class IngestResultEventWrapper : MarshalByRefObject
    {
        public event IngestResultEventHandler IngestResultEventLocally;
    
        /// <summary>
        /// IngestResultEventLocally likewise needs a handler attached before this runs.
        /// </summary>
        public void LocallyHandleEncodeStateEvent(object sender, IngestResultEventArgs e )
        {
            IngestResultEventLocally( sender, e );
        }
    	
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
