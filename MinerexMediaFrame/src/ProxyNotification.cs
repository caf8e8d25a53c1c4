using System;
using System.Xml.Serialization;
using Minerex.MediaFrame;
using System.Collections.Generic;

namespace Minerex.MediaFrame
{
	/// <summary>
	/// ProxyNotification is a MediaFrameNotification that is delivered from the RTXClip.ProxyServer to 
	/// RTXConductor and consequently to users. It's primary use is to provide user interfaces with details
    /// about the modified storyboards following a proxy change event.
	/// </summary>
	[Serializable]
	public class ProxyNotification : MediaFrameNotification
    {
        private List<URI> changedStoryboards;

        /// <summary>
        /// Returns the live list, so callers can change it. GetStoryboardList returns a copy
        /// instead.
        /// </summary>
        public List<URI> ChangedStoryboards
        {
            get
            {
                return changedStoryboards;
            }
        }

        public ProxyNotification()
            : base ()
        {
            changedStoryboards = new List<URI>();
        }

        public ProxyNotification(URI source)
            : base(source)
        {
            changedStoryboards = new List<URI>();
        }

        /// <summary>
        /// Duplicates and nulls are both accepted, and insertion order is kept.
        /// </summary>
        public void AddStoryboardURI(URI storyboardURI)
        {
            changedStoryboards.Add(storyboardURI);
        }

        public URI[] GetStoryboardList()
        {
            return changedStoryboards.ToArray();
        }
    }
}
