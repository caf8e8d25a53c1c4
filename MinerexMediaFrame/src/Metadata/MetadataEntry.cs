using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Minerex.MediaFrame.Asset;

namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// MetadataEntry is a container object wrapping resource information
    /// Its main functionality is to map the debug name of a resource, given by
    /// the URN to a physical address
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(URI))]
    [XmlInclude(typeof(URN))]
    [XmlInclude(typeof(PropertyList))]
    [XmlType("MetadataEntry")]
    public class MetadataEntry
    {
        /// <summary>
        /// The URI that is the uniform identifier of the resource
        /// </summary>
        protected URI            m_uri;
        
        /// <summary>
        /// Field debug Info describing the meta data this object maintains
        /// </summary>
        protected PropertyList  fields;

        /// <summary>
        /// Default constructor
        /// needed for serialization
        /// </summary>
        public MetadataEntry()
        {
            // Starts with an empty list because every helper property indexes into fields.
            this.fields = new PropertyList();
        }

        /// <summary>
        /// Initializes a new instance of the MetadataEntry class.
        /// </summary>
        /// <param name="uri">The URI for the object being managed</param>
        /// <param name="fields">The PropertyList matching the URI</param>
        public MetadataEntry(URI uri, PropertyList fields)
        {
            // fields is stored as given, without a null check. The helper properties index into
            // it, so they need a non-null list.
            this.uri    = uri;
            this.fields = fields;
        }

        /// <summary>
        /// Initializes a new instance of the MetadataEntry class.
        /// </summary>
        /// <param name="urn">The urn of the asset.</param>
        /// <param name="uri">The URI for the object being managed</param>
        public MetadataEntry(URN urn, URI uri, DateTime created, DateTime modified, PropertyList fieldList)
        {
            // A null list is replaced by an empty one here, unlike in the two-argument
            // constructor.
            if (fieldList != null)
            {
                this.fields = fieldList;
            }
            else
            {
                this.fields = new PropertyList();
            }
            // fields must be set before these lines, because urn, Created and Modified are stored
            // as entries in it rather than in their own members.
            this.urn = urn;
            this.uri = uri;
            // Created has no setter, so it is written straight into the list. Any value the
            // supplied list already had under this key is overwritten.
            this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataCreated)] = created;
            this.Modified = modified;
        }

        /// <summary>
        /// The URN that is the logical name of the resource.
        /// Note this is a helper property based off the metadata
        /// </summary>
        [XmlIgnore]
        public URN urn
        {
            // A view onto the Urn entry in fields, so it is serialized only through Fields. A
            // stored value that is not a URN reads as null.
            get {return (this.fields[CoreMetadata.GetName(PredefinedMetadata.Urn)] as URN);}
            set { this.fields[CoreMetadata.GetName(PredefinedMetadata.Urn)] = value; }
        }
        
        /// <summary>
        /// The URI that is the uniform identifier of the resouce
        /// </summary>
        [XmlElement("Uri")]
        public URI uri
        {
            // uri is the only value kept outside fields, which is why it is serialized as its own
            // "Uri" element.
            get {return m_uri;}
            set { m_uri = value; }
        }

        /// <summary>
        /// The date this MetadataEntry was created.
        /// </summary>
        [XmlIgnore]
        public DateTime Created
        {
            get {
                // A missing value reads as DateTime.MinValue. Any other non-DateTime value throws
                // InvalidCastException on the unboxing cast.
                object timeValue = this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataCreated)];
                if ( timeValue != null )
                {
                    return (DateTime) timeValue;
                }
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// The last date this MetadataEntry was modified.
        /// </summary>
        [XmlIgnore]
        public DateTime Modified
        {
            get
            {
                // Same rule as Created: null gives DateTime.MinValue, and any other non-DateTime
                // value throws on the cast.
                object timeValue = this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataModified)];
                if ( timeValue != null )
                {
                    return (DateTime) timeValue;
                }
                return DateTime.MinValue;
            }
            set { this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataModified)] = value; }
        }
        
        /// <summary>
        /// tag field describing the meta data this object maintains
        /// </summary>
        [XmlElement("Fields",IsNullable=true)]
        public PropertyList  Fields
        {
            get { return this.fields; }
            set { this.fields = value; }
        }

        /// <summary>
        /// The name of the media asset, retrieved from the Metadata.
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            // Returns null when the entry holds something other than a string.
            get { return this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataName)] as string; }
            set { this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataName)] = value; }
        }

        [XmlIgnore]
        [Obsolete]
        public static int GroupMask
        {
            // Static and obsolete: it always reads -1, and the setter discards its value, so it
            // holds no per-entry state.
            get { return -1; }
            set { }
        }

        /// <summary>
        /// The URL to a representative thumbnail for this asset.
        /// </summary>
        [XmlIgnore]
        public string ThumbnailURL
        {
            get
            {
                // "as string" yields null for a missing or non-string value, and both come back as
                // String.Empty, never null.
                string thumbnailUrl = this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataThumbnailUrl)] as string;
                if ( thumbnailUrl == null )
                {
                    return String.Empty;
                }
                return thumbnailUrl;
            }
            set { this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataThumbnailUrl)] = value; }
        }

        /// <summary>
        /// The expiration date for this metadata.
        /// </summary>
        [XmlIgnore]
        public DateTime ExpireDate
        {
            get
            {
                Object date = this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataExpireDate)];
                if ( date != null )
                {                
                    return (DateTime)date;
                }
                return DateTime.MinValue;
            }
            set { this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataExpireDate)] = value; }
        }

        /// <summary>
        /// True if this item is protected.
        /// </summary>
        [XmlIgnore]
        public bool IsProtected
        {
            get
            {
                // A missing entry reads as false. A non-bool value throws InvalidCastException on
                // the unbox.
                Object isProtected = this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataIsProtected)];
                if ( isProtected == null)
                {
                    return false;
                }
                return (bool)isProtected;
            }
            set { this.fields[CoreMetadata.GetName(PredefinedMetadata.MetadataIsProtected)] = value; }
        }

        /// <summary>
        /// True if the video of the asset is high definition.
        /// </summary>
        [XmlIgnore]
        public Boolean IsHighDefinition
        {
            get
            {
                // Recomputed on every read from BroadcastVideoFormat, which reads as Unknown when
                // no format is stored.
                return AssetClassifier.GetVideoQuality(this.BroadcastVideoFormat) == VideoQuality.HighDefinition;
            }
        }

        /// <summary>
        /// Get the video quality of this asset
        /// </summary>
        [XmlIgnore]
        public VideoQuality VideoQuality
        {
            get
            {
                return AssetClassifier.GetVideoQuality(this.BroadcastVideoFormat);
            }
        }

        /// <summary>
        /// Get the aspect ratio of the video of this asset
        /// </summary>
        [XmlIgnore]
        public AspectRatio AspectRatio
        {
            get
            {
                return AssetClassifier.GetAspectRatio(this.BroadcastVideoFormat);
            }
        }

        /// <summary>
        /// True if the video is wide screen.
        /// </summary>
        [XmlIgnore]
        public Boolean IsWidescreen
        {
            get
            {
                AspectRatio ratio = this.AspectRatio;
                return (ratio == Minerex.MediaFrame.Asset.AspectRatio.Widescreen);
            }
        }

        /// <summary>
        /// The format of this video. The format indicates information about new, legacy, 
        /// aspect ratio, scanning mode.
        /// </summary>
        [XmlIgnore]
        public BroadcastVideoFormat BroadcastVideoFormat
        {
            get
            {
                string key = CoreMetadata.GetName(PredefinedMetadata.BroadcastVideoFormat);
                BroadcastVideoFormat format = BroadcastVideoFormat.Unknown;
                object val = null;
                // TryGetValue plus the type test mean a missing key or a value of another type
                // yields Unknown instead of throwing, unlike the DateTime and bool getters.
                if(this.fields.TryGetValue(key, out val) && (val is BroadcastVideoFormat))
                {
                    format = (BroadcastVideoFormat)val;
                }
                return format;
            }
            set { this.fields[CoreMetadata.GetName(PredefinedMetadata.BroadcastVideoFormat)] = value; }
        }

        public override bool Equals(object obj)
        {
            MetadataEntry p = obj as MetadataEntry;
            if (p == null) { return false; }
            // URIs are compared by their ToString text, so two distinct URI objects with the same
            // text count as equal, and two null URIs match.
            if ((this.uri == null ? null : this.uri.ToString()) != (p.uri == null ? null : p.uri.ToString())) { return false; }
            // Entries whose fields are both null are equal. Otherwise equality is delegated to
            // PropertyList.Equals.
            if (this.fields == null)
            {
                if (p.fields != null) { return false; }
            }
            else if (!this.fields.Equals(p.fields)) { return false; }
            return true;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            if (this.uri != null)
            {
                builder.Append(this.uri.ToString());
            }
            else
            {
                builder.Append("null");
            }
            builder.Append(": {");
            // Example: a null uri with fields a=1 and b=null gives "null: {a: 1,b: null}".
            foreach(KeyValuePair<string,object> entry in this.Fields)
            {
                if (!String.IsNullOrEmpty(entry.Key))
                {
                    builder.Append(entry.Key);
                }
                else
                {
                    builder.Append("empty");
                }
                builder.Append(": ");
                if(entry.Value != null)
                {
                    builder.Append(entry.Value.ToString());
                }
                else
                {
                    builder.Append("null");
                }
                builder.Append(",");
            }
            // The trailing comma is removed only if at least one field was written, so an empty
            // list gives "null: {}" or "uri: {}".
            if (this.Fields.Count > 0)
            {
                //Remove extra ","
                builder.Remove(builder.Length-1, 1);
            }
            builder.Append("}");
            return builder.ToString();
        }

        public override int GetHashCode()
        {
            // Hashes only the URI text. Entries equal under Equals have the same URI text, so they
            // also get the same hash.
            return this.uri != null ? this.uri.ToString().GetHashCode() : 0;
        }
    }
}
