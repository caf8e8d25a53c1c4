using System;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;

namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// SchedulingAssetEvent is an AssetEvent that indicates Asset creation or deletion.  In addition, this type of AssetEvent also contains
    /// so the sender and any RegisteredType's that may be present.  The Scheduling Service will check the SchedulingServiceProxies from 
    /// the RegisteredType's list to determine if the appropriate Proxy Service actions should take place.  This check is important
    /// in that the a newly created Asset may be "registered" as more than one type of Media which will force multiple Proxy actions.
    /// </summary>
    [Serializable]
    public class SchedulingAssetEvent : AssetEvent
    {
        protected URI sender;
        protected RegisteredType[] proxyTypes;

        /// <summary>
        /// Both constructors always record the CREATE_CLOSE event type, whatever the caller
        /// intends.
        /// </summary>
        public SchedulingAssetEvent(URI uri, URI sender) :
            base(ASSET_EVENT_TYPE.CREATE_CLOSE, uri)
        {
            this.sender = sender;
            // ProxyTypes is never null. With no types given, it is an empty array.
            this.proxyTypes = new RegisteredType[0];
        }

        public SchedulingAssetEvent(URI uri, URI sender, RegisteredType[] types) :
            base(ASSET_EVENT_TYPE.CREATE_CLOSE, uri)
        {
            this.sender = sender;
            if (types != null)
            {
                // The caller's array is copied, so later changes to it do not alter this event.
                // The ProxyTypes getter still returns the internal array itself.
                proxyTypes = new RegisteredType[types.Length];
                types.CopyTo(proxyTypes, 0);
            }
            else
                this.proxyTypes = new RegisteredType[0];
        }

        /// <summary>
        /// Returns true if the AssetEvent is a SchedulingAssetEvent.
        /// </summary>
        public override bool IsSchedulingEvent
        {
            get
            {
                // Always true for this class, which lets a handler pick out scheduling events from
                // plain AssetEvents.
                return true;
            }
        }

        /// <summary>
        /// The Sender of the AssetEvent. This value contains the App name of the Sender as well as the MDI Name of the Sender (if not SMS).
        /// </summary>
        public URI Sender
        {
            get
            {
                return sender;
            }
        }

        /// <summary>
        /// An array of RegisteredType objects.
        /// </summary>
        public RegisteredType[] ProxyTypes
        {
            get
            {
                return proxyTypes;
            }
        }
    }
}
