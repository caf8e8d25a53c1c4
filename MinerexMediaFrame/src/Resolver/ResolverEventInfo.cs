/*
 * Carries one resolver event: its event type, the URN it concerns and a growing list of per-URI
 * event records.
 */
namespace Minerex.MediaFrame.Resolver
{

    using System;
    using System.Collections.Generic;

    #region Public Classes

    [Serializable]
    public class ResolverEventInfo
    {
    #region Attributes

        protected URN           m_urn;
        protected ResolverEvent eventType;
        protected List<UriEventInfo> uriEventInfo;
    #endregion

    #region Constructors
        public ResolverEventInfo()
        {
            // Both constructors create the list, so AddURIEvent and the URIEvents accessors can
            // assume it is present.
            this.uriEventInfo = new List<UriEventInfo>();
        }

        public ResolverEventInfo(ResolverEvent eventType, URN urn)
        {
            this.uriEventInfo = new List<UriEventInfo>();
            this.eventType = eventType;
            this.m_urn = urn;
        }
    #endregion

    #region Property Accessors

        public ResolverEvent EventType
        {
            get
            {
                return eventType;
            }
            set
            {
                eventType = value;
            }
        }

        public URN URN
        {
            get { return m_urn; }
            set { m_urn = value; }
        }

        public UriEventInfo[] URIEvents
        {
            get
            {
                // ToArray returns a fresh copy on each call, so changing the returned array leaves
                // the stored list untouched.
                return this.uriEventInfo.ToArray();
            }
            set
            {
                // Clears before AddRange, so assignment replaces rather than appends; a null array
                // makes AddRange throw ArgumentNullException after the old entries are already
                // gone.
                this.uriEventInfo.Clear( );

                this.uriEventInfo.AddRange(value);
            }
        }
        #endregion

        #region Methods
        public void AddURIEvent(UriEventInfo eventInfo)
        {
            this.uriEventInfo.Add(eventInfo);
        }
        #endregion

    } // class
    #endregion

} // namespace
