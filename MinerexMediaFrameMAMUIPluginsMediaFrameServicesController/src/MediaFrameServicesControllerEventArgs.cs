/*
 * Hold the data passed to the sender-style URN-change and transfer-job-count event handlers, each
 * value set once in the constructor and only read afterwards.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController
{
    public class UrnChangedArgs : System.EventArgs
    {
        UrnEvent_Type m_type;
        String m_strUrn;

        public UrnChangedArgs(UrnEvent_Type type, String strUrn)
        {
            m_type = type;
            m_strUrn = strUrn;
        }

        public String UrnString
        {
            // Calling ToString here throws if the args were built with a null URN.
            get {return m_strUrn.ToString();}
        }

        public UrnEvent_Type Type
        {
            get { return m_type; }
        }
    }
    
    public class TransferJobsCountChangedArgs
    {
        int m_count;

        public TransferJobsCountChangedArgs(int count)
        {
            m_count = count;
        }

        public int Count
        {
            get { return m_count; }
        }
    }
}
