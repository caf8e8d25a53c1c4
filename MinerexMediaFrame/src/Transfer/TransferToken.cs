/*
 * Identifies a transfer by pairing a URI with a Guid and gives it value semantics: two tokens are
 * equal when their Guids match and their URIs are both null or have the same string form. ToString
 * joins the two with a colon and GetHashCode hashes that string, so equal tokens hash alike. The
 * operators and both Equals overloads route to the static Equals, which handles null on either
 * side.
 */
using System;
using System.Xml.Serialization;
namespace Minerex.MediaFrame.Transfer
{
    [Serializable]
    [XmlType("TransferToken")]
    [XmlInclude(typeof(URI))]
    public class TransferToken
    {
        private URI mdi;

        private Guid token;

        /// <summary>
        /// Leaves mdi null and the token as Guid.Empty; XmlSerializer then fills Token and MdiUri.
        /// </summary>
        public TransferToken()
        {
        }

        public TransferToken(URI mdi)
        {
            this.mdi = mdi;
            this.token = System.Guid.NewGuid();


        }

        /// <summary>
        /// t must be a parseable Guid string; new Guid throws on null or a bad format.
        /// </summary>
        public TransferToken(URI mdi, string t)
        {
            this.mdi = mdi;
            this.token = new System.Guid(t);

        }


        public TransferToken(URI mdi, Guid guid)
        {
            this.mdi = mdi;
            this.token = guid;

        }


        [XmlAttribute("Token")]
        public Guid Token
        {
            get { return token; }
            set { token = value; }
        }

        /// <summary>
        /// Not serialized; reads and writes Device on the URI, so mdi must be set first.
        /// </summary>
        [XmlIgnore]
        public string MDIName
        {
            get { return (string)this.mdi.Device; }
            set { this.mdi.Device = value; }
        }

        [XmlElement("MdiName")]
        public URI MdiUri
        {
            get { return mdi; }
            set { mdi = value; }
        }

        public override string ToString()
        {
            // With no URI the result starts with the colon, e.g. ":" followed by the Guid.
            return (mdi == null ? string.Empty : mdi.ToString()) + ":" + token.ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            TransferToken t = obj as TransferToken;

            if (t == (TransferToken)null)
                return false;
            else 
                return Equals(this, t);

        }

        public bool Equals(TransferToken t)
        {
            return Equals(this, t);
        }

        public static bool Equals(TransferToken a, TransferToken b)
        {
            //if both tokens are null, set to equal
            if (a == (TransferToken)null && b == (TransferToken)null)
                return true;
            if (a == (TransferToken)null)
                return false;
            if (b == (TransferToken)null)
                return false;
            if (a.Token != b.Token)
                return false;
            if (a.mdi == (URI)null)
            {
                if (b.mdi != (URI)null)
                    return false;
            }
            else if (b.mdi == (URI)null || a.mdi.ToString() != b.mdi.ToString())
                return false;

            return true;
        }

        public static bool operator ==(TransferToken a, TransferToken b)
        {
            // Casting to object makes the null tests compare references instead of calling this
            // operator again, which would recurse without end.
            Object objA, objB;
            objA = (object)a;
            objB = (object)b;
            //if both tokens are null, set to equal
            if (objA == null && objB == null)
                return true;
            if (objA == null)
                return false;
            if (objB == null)
                return false;
            return Equals(a, b);
        }

        public static bool operator !=(TransferToken a, TransferToken b)
        {
            return !(a == b);
        }
    }
}
