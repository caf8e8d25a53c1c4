/*
 * ToString writes the URL's string, a '#', then the escaped category and format joined by '/'.
 * Parse undoes this by splitting at the first '#' and then at the first '/', which works because
 * escaping turns any '#' or '/' inside a part into %23 or %2F. Equality delegates to URL.Equals
 * and RegisteredType.Equals, so an asset id or format of "*" matches any value. The static
 * LocalDomain is shared by every instance and read by IsLocal.
 */
using System;
using System.Xml.Serialization;
using Minerex.MediaFrame.Definition;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// The address of an asset, container, device or domain: a URL and the asset's registered
    /// type. It crosses the SOAP interfaces, is saved in settings and its string form is used as a
    /// key, so ToString and Parse round-trip ("mf://domain/device/location/assetid#category/format",
    /// each part escaped) and equality is by value.
    /// </summary>
    [Serializable]
    [XmlType("URI")]
    [XmlInclude(typeof(TemporalURI))]
    public class URI
    {
        /// <summary>
        /// Separates the URL from the registered type in the string form.
        /// </summary>
        public const char TypeSeparator = '#';

        /// <summary>
        /// The constructors and setters keep both fields non-null, so the forwarding properties
        /// below dereference them without checks.
        /// </summary>
        protected URL url;
        protected RegisteredType type;

        private static URI localDomain;

        public URI()
        {
            url = new URL();
            type = new RegisteredType();
        }

        public URI(string domain, string device, string location, string assetId, RegisteredType type)
            : this(new URL(domain, device, location, assetId), type)
        {
        }

        public URI(string domain, string device, string location, string assetId, string category, string format)
            : this(domain, device, location, assetId, new RegisteredType(category, format))
        {
        }

        public URI(URL url, RegisteredType type)
        {
            // The URL is stored by reference, so the Domain and Device setters below also change
            // the caller's URL object.
            this.url = url ?? new URL();
            this.type = type ?? new RegisteredType();
        }

        /// <summary>
        /// The domain this client works in, set once the ASK service has answered.
        /// </summary>
        public static URI LocalDomain
        {
            get { return localDomain; }
            // Until this is set, IsLocal is false for every address.
            set { localDomain = value; }
        }

        public static URI CreateDomainUri(string domain)
        {
            return new URI(domain, string.Empty, string.Empty, string.Empty,
                           RegisteredTypeReflector.GetRegisteredType(MediaFrameRegisteredType.Domain));
        }

        [XmlElement("Url")]
        public URL URL
        {
            get { return url; }
            set { url = value ?? new URL(); }
        }

        [XmlElement("Type")]
        public RegisteredType RegisteredType
        {
            get { return type; }
            set { type = value ?? new RegisteredType(); }
        }

        [XmlIgnore]
        public string Domain
        {
            get { return url.Domain; }
            set { url.Domain = value; }
        }

        [XmlIgnore]
        public string Device
        {
            get { return url.Device; }
            set { url.Device = value; }
        }

        [XmlIgnore]
        public string Location
        {
            get { return url.Location; }
        }

        [XmlIgnore]
        public string AssetID
        {
            get { return url.AssetID; }
        }

        /// <summary>
        /// True when the address is in the local domain.
        /// </summary>
        [XmlIgnore]
        public bool IsLocal
        {
            // The domain match here ignores case, whereas Equals compares domains exactly.
            get { return localDomain != null && string.Equals(Domain, localDomain.Domain, StringComparison.OrdinalIgnoreCase); }
        }

        public override string ToString()
        {
            // For example, category "text" and format "file" give "...#text/file", and a format "a
            // b" would be written "a%20b".
            return url.ToString() + TypeSeparator + URL.Escape(type.Category) + "/" + URL.Escape(type.Format);
        }

        public static URI Parse(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }
            int hash = s.IndexOf(TypeSeparator);
            if (hash < 0)
            {
                throw new FormatException("'" + s + "' has no registered type");
            }
            // RegisteredType.Parse throws FormatException when the text after '#' has no '/'.
            RegisteredType rt = RegisteredType.Parse(s.Substring(hash + 1));
            return new URI(URL.Parse(s.Substring(0, hash)),
                           new RegisteredType(Uri.UnescapeDataString(rt.Category), Uri.UnescapeDataString(rt.Format)));
        }

        public static bool TryParse(string s, out URI uri)
        {
            uri = null;
            if (s == null)
            {
                return false;
            }
            try
            {
                // Only null and FormatException give false; any other exception from Parse
                // propagates.
                uri = Parse(s);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public virtual bool Equals(URI other)
        {
            if ((object)other == null)
            {
                return false;
            }
            // URL.Equals and RegisteredType.Equals both accept wildcards, so "*" on either side
            // matches.
            return url.Equals(other.url) && type.Equals(other.type);
        }

        public override bool Equals(object obj)
        {
            // Routes through the virtual overload, so a TemporalURI also compares its segment.
            return Equals(obj as URI);
        }

        public override int GetHashCode()
        {
            // URL hashes only its qualified location and leaves out the asset id and the type, so
            // addresses that match by wildcard still hash alike.
            return url.GetHashCode();
        }

        public static bool operator ==(URI a, URI b)
        {
            if ((object)a == null)
            {
                return (object)b == null;
            }
            return a.Equals(b);
        }

        public static bool operator !=(URI a, URI b)
        {
            return !(a == b);
        }
    }
}
