using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// The kind of an asset or service as a category and a format, written "category/format".
    /// A format of "*" stands for every format of its category, and Any for every type. Types
    /// compare by value, since the ones that arrive from the server are compared with the static
    /// Definition instances.
    /// </summary>
    [Serializable]
    [XmlType("RegisteredType")]
    public class RegisteredType
    {
        public const string Wildcard = "*";

        public static readonly RegisteredType Any = new RegisteredType(Wildcard, Wildcard);

        protected string category = string.Empty;
        protected string format = string.Empty;

        public RegisteredType()
        {
        }

        public RegisteredType(string category, string format)
        {
            Category = category;
            Format = format;
        }

        [XmlElement("Category")]
        public string Category
        {
            get { return category; }
            set { category = value ?? string.Empty; }
        }

        [XmlElement("Format")]
        public string Format
        {
            get { return format; }
            set { format = value ?? string.Empty; }
        }

        public override string ToString()
        {
            return category + "/" + format;
        }

        /// <summary>
        /// Splits at the first '/': "text/file" gives category "text" and format "file".
        /// </summary>
        public static RegisteredType Parse(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }
            int slash = s.IndexOf('/');
            if (slash < 0)
            {
                throw new FormatException("'" + s + "' is not of the form category/format");
            }
            return new RegisteredType(s.Substring(0, slash), s.Substring(slash + 1));
        }

        public override bool Equals(object obj)
        {
            RegisteredType other = obj as RegisteredType;
            if ((object)other == null)
            {
                return false;
            }
            return Matches(category, other.category) && Matches(format, other.format);
        }

        private static bool Matches(string a, string b)
        {
            return a == b || a == Wildcard || b == Wildcard;
        }

        /// <summary>
        /// By category alone, so that a wildcard format hashes like the formats it matches.
        /// </summary>
        public override int GetHashCode()
        {
            return category.GetHashCode();
        }

        public static bool operator ==(RegisteredType a, RegisteredType b)
        {
            if ((object)a == null)
            {
                return (object)b == null;
            }
            return a.Equals(b);
        }

        public static bool operator !=(RegisteredType a, RegisteredType b)
        {
            return !(a == b);
        }
    }
}
