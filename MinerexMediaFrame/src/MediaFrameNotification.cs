using System;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// Base of the notifications that the MediaFrame services deliver; each one carries the URI
    /// of the service it came from.
    /// </summary>
    [Serializable]
    public abstract class MediaFrameNotification
    {
        protected URI sourceUri;

        protected MediaFrameNotification()
        {
        }

        protected MediaFrameNotification(URI source)
        {
            this.sourceUri = source;
        }
    }
}
