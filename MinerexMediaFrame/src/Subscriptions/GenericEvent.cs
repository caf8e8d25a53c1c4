/*
 * Carries a subscription event identified by a string key, with match strings, key/value data
 * items and a list of keys of events it subsumes, and serializes it to XML. XmlSerializer builds
 * it through the parameterless constructor and fills it through XmlKey, XmlMatches and Data, while
 * the Key, Matches and Cause overrides expose the same state to the base type. SubsumedBy lets an
 * older event ask whether a newer one replaces it by checking its own key against the newer
 * event's subsumed list.
 */
namespace Minerex.MediaFrame.Subscriptions
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [ XmlType("GenericEvent") ]
    [ Serializable ]
    [ XmlInclude( typeof ( KeyValuePair ) ) ]
    [ XmlInclude( typeof ( MediaFrameEvent ) ) ]
    public class GenericEvent : MediaFrameEvent
    {
        protected string                key;
        protected List<string>          matches;
        protected List<KeyValuePair>    data;
        /// <summary>
        /// Keys of earlier events that this event replaces; SubsumedBy on an older event looks up
        /// its own key in the newer event's list.
        /// </summary>
        protected List<string>          subsumedEvents;

        /// <summary>
        /// XmlSerializer uses this constructor before setting XmlKey, XmlMatches and Data;
        /// SubsumedEvents is not serialized, so a deserialized event starts with an empty list and
        /// subsumes nothing.
        /// </summary>
        public GenericEvent() : base( "GenericEvent" )
        {
            key             = string.Empty;
            matches         = new List<string>();
            data            = new List<KeyValuePair>();
            subsumedEvents  = new List<string>();
        }
        
        public GenericEvent( string eventType, string key ) : base( eventType )
        {
            this.key        = key;
            matches         = new List<string>();
            data            = new List<KeyValuePair>();
            subsumedEvents  = new List<string>();
        }

        /// <summary>
        /// Adds the event's own key to subsumedEvents, so a newer event made this way replaces any
        /// older event with the same key; the five-argument overload takes the given list as is.
        /// AddRange requires matches and data to be non-null.
        /// </summary>
        public GenericEvent( string eventType, string key, string[] matches, KeyValuePair[] data ) : base( eventType )
        {
            this.key        = key;
            this.matches    = new List<string>();
            this.matches.AddRange( matches );
            this.data       = new List<KeyValuePair>();
            this.data.AddRange(data);

            subsumedEvents  = new List<string>();
            subsumedEvents.Add(key);
        }

        public GenericEvent( string eventType, string key, string[] matches, KeyValuePair[] data, string[] subsumedEvents ) : base( eventType )
        {
            this.key        = key;
            this.matches    = new List<string>();
            this.matches.AddRange( matches );
            this.data       = new List<KeyValuePair>();
            this.data.AddRange(data);

            this.subsumedEvents  = new List<string>();
            this.subsumedEvents.AddRange(subsumedEvents);
        }

        [ XmlIgnore ]
        public override List<string> Matches
        {
            get { return matches; }
        }

        /// <summary>
        /// The setter replaces the list rather than appending, and reads value.Length, so it needs
        /// a non-null array.
        /// </summary>
        [ XmlArray("Matches") ]
        public string[] XmlMatches
        {
            get { return matches.ToArray(); }
            set 
            { 
                matches = new List<string>( value.Length );
                matches.AddRange(value);
            }
        }

        /// <summary>
        /// The getter returns a copy, so changing the returned array leaves the event unchanged;
        /// add entries with AddDataItem. The setter does not check for repeated keys.
        /// </summary>
        [ XmlArray("Data") ]
        public KeyValuePair[] Data
        {
            get { return data.ToArray(); }
            set 
            { 
                data = new List<KeyValuePair>( value.Length );
                data.AddRange(value);
            }
        }
        
        [ XmlIgnore ]
        public override string Key { get { return key; } }

        /// <summary>
        /// Key is read-only, so this read-write twin carries the key through XML as an Event
        /// element.
        /// </summary>
        [ XmlElement("Event") ]
        public string XmlKey
        {
            get { return key; }
            set { key = value; }
        }

        [ XmlIgnore ]
        public override string Cause
        {
            get
            {
                return key;
            }
        }
        
        [ XmlIgnore ]
        public List<string> SubsumedEvents
        {
            get { return subsumedEvents; }
            set { subsumedEvents = value; }
        }

        /// <summary>
        /// Example: an older event with key "A" is subsumed by a newer GenericEvent built with key
        /// "A" through the four-argument constructor, since its list is ["A"]; an event that is not
        /// a GenericEvent never subsumes it.
        /// </summary>
        public override bool SubsumedBy( MediaFrameEvent newEvent )
        {
            GenericEvent newGenericEvent = newEvent as GenericEvent;

            if ( newGenericEvent == null )
                return false;

            if (newGenericEvent.subsumedEvents.Contains(key))
            {
                return true;
            }

            return false;
        }
            
        /// <summary>
        /// Scans linearly and keeps the first value for a key: adding "x" twice returns false the
        /// second time and leaves the old value. Keys compare ordinally and case-sensitively.
        /// </summary>
        public bool AddDataItem( string key, string value )
        {
            foreach ( KeyValuePair kvp in data )
            {
                if ( kvp.Key == key )
                    return false;
            }

            data.Add( new KeyValuePair( key, value ) );

            return true;
        }

        /// <summary>
        /// On a miss value is set to string.Empty rather than null; if Data or a constructor
        /// brought in repeated keys, the first match wins.
        /// </summary>
        public bool TryGetDataItem( string key, out string value )
        {
            if ( key == null )
                throw new ArgumentNullException( "key", "The key argument cannot be null" );

            foreach ( KeyValuePair kvp in data )
            {
                if ( kvp.Key == key )
                {
                    value = kvp.Value;
                    return true;
                }
            }

            value = string.Empty;
            return false;
        }

        [ Serializable ]
        [ XmlType("KeyValuePair") ]
        public struct KeyValuePair
        {
            [ XmlElement("Key") ]
            public string Key;
            [ XmlElement("Value") ]
            public string Value;

            public KeyValuePair( string key, string value )
            {
                this.Key    = key;
                this.Value  = value;
            }
        }
        #region --CODE NOT VALID FOR GENERIC EVENTS--
        /// <summary>
        /// Equality is by reference only, so two events with the same key and data are unequal.
        /// </summary>
        public override bool Equals( object obj )
        {
            GenericEvent genericEvent = obj as GenericEvent;

            if ( genericEvent == null )
                return false;

            return ReferenceEquals( this, genericEvent );
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
