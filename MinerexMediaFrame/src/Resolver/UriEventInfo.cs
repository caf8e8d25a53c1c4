/*
 * Pairs a URI event with the temporal URI now current and, when one is known, the URI it replaced;
 * all three can be changed after construction.
 */
using System;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;

namespace Minerex.MediaFrame.Resolver
{
	[Serializable]
	public class UriEventInfo
    {
        protected UriEvent uriEvent;
        protected TemporalURI currentURI;
        protected URI oldUri;

        public UriEventInfo(UriEvent evt, TemporalURI currentURI, URI oldURI)
        {
            uriEvent = evt;
            this.currentURI = currentURI;
            oldUri = oldURI;
        }

        public UriEventInfo(UriEvent evt, TemporalURI currentURI)
        {
            uriEvent = evt;
            this.currentURI = currentURI;
            // Without an old URI, OldURI reads null until it is set, so readers must check for
            // null before using it.
            oldUri = null;
        }

        public UriEvent Event
        {
            get { return uriEvent; }
            set { uriEvent = value; }
        }

        public TemporalURI CurrentURI
        {
            get { return currentURI; }
            set { currentURI = value; }
        }

        public URI OldURI
        {
            get { return oldUri; }
            set { oldUri = value; }
        }
    }
}
