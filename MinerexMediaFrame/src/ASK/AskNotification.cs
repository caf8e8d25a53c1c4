using System;

namespace Minerex.MediaFrame.ASK
{
    /// <summary>
    /// The notification of an ASK-related event.
    /// </summary>
    [Serializable]
    public class AskNotification : MediaFrameNotification
    {
        /// <summary>
        /// Both values are fixed at construction and have no setters.
        /// </summary>
        protected AskEventType type;
        protected Identity identity;

        /// <summary>
        /// Create an ASK event notification from the given parameters.
        /// </summary>
        public AskNotification (URI source, AskEventType type, Identity identity)
            : base(source)
        {
            this.type = type;
            this.identity = identity;
        }

        /// <summary>
        /// Which type of ASK event has taken place.
        /// </summary>
        public AskEventType EventType
        {
            get { return type; }
        }

        /// <summary>
        /// The Identity immediately affected by the ASK event.
        /// </summary>
        public Identity Identity
        {
            get { return identity; }
        }
    }
}
