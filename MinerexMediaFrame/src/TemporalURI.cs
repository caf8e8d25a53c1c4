using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// A URI with a temporal segment of the material it addresses (null for the whole asset).
    /// Its string form is the URI's followed by '@' and the segment's own string form.
    /// </summary>
    [Serializable]
    [XmlType("TemporalURI")]
    public class TemporalURI : URI
    {
        public const char SegmentSeparator = '@';

        protected TemporalSegment segment;

        public TemporalURI()
        {
        }

        public TemporalURI(URI uri, TemporalSegment segment)
            : base(new URL(uri.Domain, uri.Device, uri.Location, uri.AssetID), uri.RegisteredType)
        {
            this.segment = segment;
        }

        [XmlElement("Segment", IsNullable = true)]
        public TemporalSegment TemporalSegment
        {
            get { return segment; }
            set { segment = value; }
        }

        public override string ToString()
        {
            if (segment == null)
            {
                return base.ToString();
            }
            return base.ToString() + SegmentSeparator + segment.ToString();
        }

        /// <summary>
        /// Takes the string form of a TemporalURI or of a plain URI (no segment).
        /// </summary>
        public static new TemporalURI Parse(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }
            int at = s.IndexOf(SegmentSeparator);
            if (at < 0)
            {
                return new TemporalURI(URI.Parse(s), null);
            }
            return new TemporalURI(URI.Parse(s.Substring(0, at)), TemporalSegment.Parse(s.Substring(at + 1)));
        }

        public override bool Equals(URI other)
        {
            TemporalURI t = other as TemporalURI;
            if ((object)t == null)
            {
                return base.Equals(other);
            }
            return base.Equals(other) && TemporalSegment.Equals(segment, t.segment);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(TemporalURI a, TemporalURI b)
        {
            if ((object)a == null)
            {
                return (object)b == null;
            }
            return a.Equals(b);
        }

        public static bool operator !=(TemporalURI a, TemporalURI b)
        {
            return !(a == b);
        }
    }
}
