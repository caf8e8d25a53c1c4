using System;
using Minerex.MediaFrame.Resolver;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// This class is used to represent Notification information 
    /// exchanged between Resolver Server and clients.
    /// </summary>
    [Serializable]
    public class ResolverNotification : MediaFrameNotification
    {
        #region Members
        /// <summary>
        /// Stays null when the single-argument constructor is used, so readers of ResolverEvents
        /// must allow for null.
        /// </summary>
        protected ResolverEventInfo[] resolverEvents;
        #endregion

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="sourceUri"> URI represeting the source of notifications.</param>
        public ResolverNotification(URI sourceUri)
            : base(sourceUri)
        {
        }

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="sourceUri">URI representing the source of notifications.</param>
        /// <param name="infos">Event instance information objects</param>
        public ResolverNotification(URI sourceUri, ResolverEventInfo[] infos)
            : base(sourceUri)
        {
            // The caller's array is kept as is; the property hands back this same array, so
            // changes to its elements are seen by every holder.
            resolverEvents = infos;
        }

        #region Properties
        /// <summary>
        /// Property to get the Event instance data
        /// </summary>
        public ResolverEventInfo[] ResolverEvents
        {
            get { return resolverEvents; }
        }
        #endregion
    }
}
