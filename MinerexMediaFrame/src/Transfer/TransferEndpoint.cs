/*
 * Holds the settings for one transfer endpoint (protocol, port, login, password, stream count,
 * encoding and public address) in a struct that XmlSerializer writes as attributes. Protocol and
 * Encoding are not written directly: the XmlProtocol and XmlEncoding properties carry them as
 * integers. Equality and hashing use only UniqueId, so endpoints with different settings but the
 * same Guid compare equal.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Transfer
{
    [Serializable]
    [XmlType("TransferProtocol")]
    [XmlInclude(typeof(TRANSFER_PROTOCOL))]
    public struct TransferEndpoint
    {
        [XmlIgnore]
        public TRANSFER_PROTOCOL Protocol;
        [XmlAttribute("Port")]
        public Int32 Port;
        [XmlAttribute("Login")]
        public String Login;
        [XmlAttribute("Password")]
        public String Password;
        [XmlAttribute("Streams")]
        public Int32 Streams;
        [XmlIgnore]
        private TransferEncoding Encoding;
        [XmlAttribute("PublicAddress")]
        public String PublicAddress;
        [XmlAttribute("UniqueId")]
        public Guid UniqueId;

        /// <summary>
        /// construct with an empty Guid
        /// </summary>
        public TransferEndpoint(TRANSFER_PROTOCOL protocol, Int32 port, String login, String password, Int32 streams, TransferEncoding encoding, String address)
        {
            Protocol = protocol;
            Port = port;
            Login = login;
            Password = password;
            Streams = streams;
            Encoding = encoding;
            PublicAddress = address;
            // new Guid() gives Guid.Empty, so all endpoints built by this constructor share one id
            // and compare equal to each other.
            UniqueId = new Guid();
        }

        public TransferEndpoint(TRANSFER_PROTOCOL protocol, Int32 port, String login, String password, Int32 streams, TransferEncoding encoding, String address, Guid guid)
        {
            Protocol = protocol;
            Port = port;
            Login = login;
            Password = password;
            Streams = streams;
            Encoding = encoding;
            PublicAddress = address;
            UniqueId = guid;
        }

        [XmlAttribute("Encoding")]
        public Int32 XmlEncoding
        {
            get
            {
                return (Int32)Encoding;
            }
            set
            {
                // The cast does not check its input, so any integer is kept, even one matching no
                // named TransferEncoding value.
                Encoding = (TransferEncoding)value;
            }
        }

        [XmlAttribute("Protocol")]
        public Int32 XmlProtocol
        {
            get
            {
                return (Int32)Protocol;
            }
            set
            {
                // As with XmlEncoding, any integer read from XML is accepted as the protocol.
                Protocol = (TRANSFER_PROTOCOL)value;
            }
        }

        public override bool Equals(object obj)
        {
            // Null or any other type yields false.
            if (!(obj is TransferEndpoint))
            {
                return false;
            }


            TransferEndpoint value = (TransferEndpoint)obj;
            if (UniqueId == value.UniqueId)
            {
                return true;
            }


            return false;

        }

        public override int GetHashCode()
        {
            // Hashes the same field Equals compares, so equal endpoints always share a hash code.
            return UniqueId.GetHashCode();
        }
    }
}
