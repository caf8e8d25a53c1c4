using System;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    /// <summary>
    /// What a CoreMetadataViewEventHandler is told: which request the view makes of its host.
    /// </summary>
    public class CoreMetadataViewEventArgs : EventArgs
    {
        private CoreMetadataViewEventType m_eventType;

        public CoreMetadataViewEventArgs(CoreMetadataViewEventType eventType)
        {
            m_eventType = eventType;
        }

        public CoreMetadataViewEventType EventType
        {
            get { return m_eventType; }
        }
    }
}
