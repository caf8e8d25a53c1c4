using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// Address of an asset or container without its registered type: domain, device, location
    /// (the folder path on the device) and asset id. The string form is used as a key (tree
    /// nodes, dictionaries), so ToString and Parse round-trip and equality is by value.
    /// </summary>
    [Serializable]
    [XmlType("URL")]
    public class URL
    {
        /// <summary>
        /// Written before every URL string; each part after it is escaped, so a raw '/' only
        /// separates parts.
        /// </summary>
        public const string Scheme = "mf://";

        protected string domain = string.Empty;
        protected string device = string.Empty;
        protected string location = string.Empty;
        protected string assetId = string.Empty;

        public URL()
        {
        }

        public URL(string domain, string device, string location)
            : this(domain, device, location, string.Empty)
        {
        }

        public URL(string domain, string device, string location, string assetId)
        {
            Domain = domain;
            Device = device;
            Location = location;
            AssetID = assetId;
        }

        [XmlElement("Domain")]
        public string Domain
        {
            get { return domain; }
            set { domain = value ?? string.Empty; }
        }

        [XmlElement("Device")]
        public string Device
        {
            get { return device; }
            set { device = value ?? string.Empty; }
        }

        [XmlElement("Location")]
        public string Location
        {
            get { return location; }
            set { location = value ?? string.Empty; }
        }

        [XmlElement("AssetId")]
        public string AssetID
        {
            get { return assetId; }
            set { assetId = value ?? string.Empty; }
        }

        /// <summary>
        /// The domain, the device and the location as string prefixes of ToString, so that a
        /// subscription on a domain, device or folder matches every address below it.
        /// </summary>
        [XmlIgnore]
        public string QualifiedDomain
        {
            get { return Scheme + Escape(domain); }
        }

        [XmlIgnore]
        public string QualifiedDevice
        {
            get { return QualifiedDomain + "/" + Escape(device); }
        }

        [XmlIgnore]
        public string QualifiedLocation
        {
            get { return QualifiedDevice + "/" + Escape(location); }
        }

        public override string ToString()
        {
            return QualifiedLocation + "/" + Escape(assetId);
        }

        public static URL Parse(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }
            if (!s.StartsWith(Scheme, StringComparison.OrdinalIgnoreCase))
            {
                throw new FormatException("'" + s + "' does not start with " + Scheme);
            }
            string[] parts = s.Substring(Scheme.Length).Split('/');
            if (parts.Length != 4)
            {
                throw new FormatException("'" + s + "' does not hold domain, device, location and asset id");
            }
            return new URL(Uri.UnescapeDataString(parts[0]), Uri.UnescapeDataString(parts[1]),
                           Uri.UnescapeDataString(parts[2]), Uri.UnescapeDataString(parts[3]));
        }

        internal static string Escape(string s)
        {
            return Uri.EscapeDataString(s ?? string.Empty);
        }

        /// <summary>
        /// Parts compare exactly, except that an asset id of "*" (a transfer pattern) matches
        /// any asset id.
        /// </summary>
        public override bool Equals(object obj)
        {
            URL other = obj as URL;
            if (other == null)
            {
                return false;
            }
            return domain == other.domain && device == other.device && location == other.location &&
                   (assetId == other.assetId || assetId == "*" || other.assetId == "*");
        }

        public override int GetHashCode()
        {
            return QualifiedLocation.GetHashCode();
        }
    }
}
