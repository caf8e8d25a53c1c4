using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Transfer
{
    /// <summary>
    /// TransferServer provides TransferEndpoint end point transfer information about
    /// the various transfer captilities supported.
    /// NetworkType could any one of these NETWORK_TYPE.ALL, NETWORK_TYPE.LOCAL_ONLY & NETWORK_TYPE.WAN_ONLY,
    /// any combinational bitwise "|" of these these are meaningless.
    /// </summary>
    [Serializable]
    [XmlType("TransferServer")]
    public class TransferServer
    {
        private string serverIp;
        private NETWORK_TYPE networkType;
        private TransferEndpoint[] transferProtocols; // supported transfer protocols by this server

        public TransferServer()
        {
        }

        /// <summary>
        /// The protocols array is kept as given, including null or an empty array, and is not
        /// copied.
        /// </summary>
        public TransferServer(string serverHostName, NETWORK_TYPE nwType, TransferEndpoint[] supportedProtocols)
        {
            serverIp = serverHostName;
            networkType = nwType;
            //Assume no point in sending empty supported protocols            
            transferProtocols = supportedProtocols;
        } 

        /// <summary>
        /// ServerHostname Attributename
        /// </summary>
        [XmlAttribute("Address")]
        public string IPAddress
        {
            get { return serverIp; }
            set { serverIp = value; }
        }

        /// <summary>
        /// NetworkType is hidden from XML serialization and written instead through XmlNetworkType,
        /// as its integer value in the Network attribute.
        /// </summary>
        [XmlIgnore()]
        public NETWORK_TYPE NetworkType
        {
            get { return networkType; }
            set { networkType = value; }
        }

        /// <summary>
        /// Network Attributename
        /// </summary>
        [XmlAttribute("Network")]
        public int XmlNetworkType
        {
            get { return (int)networkType; }
            // Any integer is cast without range checking, so an unknown value read from XML
            // becomes an undefined NETWORK_TYPE.
            set { networkType = (NETWORK_TYPE)value; }
        }

        /// <summary>
        /// Protocols Elementname
        /// </summary>
        [XmlArray("Protocols")]
        public TransferEndpoint[] SupportedProtocols
        {
            get { return transferProtocols; }
            set { transferProtocols = value; }
        }

        public override bool Equals(object obj)
        {
            bool equal = true;
            TransferServer other = obj as TransferServer;
            if (other == null)
                return false;

            if (this.serverIp != other.serverIp || this.networkType != other.networkType)
                return false;

            // If either protocol array is null, the servers are equal only when both are null.
            if (this.transferProtocols == null || other.transferProtocols == null)
                return this.transferProtocols == other.transferProtocols;

            if (this.transferProtocols.Length == other.transferProtocols.Length)
            {
                // Endpoints are compared ignoring order, each one matched through
                // TransferEndpoint.Equals. Duplicates are not counted, so with equal lengths [A,
                // A] matches [A, B].
                List<TransferEndpoint> lst = new List<TransferEndpoint>(this.transferProtocols.Length);
                lst.AddRange(other.transferProtocols);
                foreach (TransferEndpoint ep in this.transferProtocols)
                {
                    if(!lst.Contains(ep))
                    {
                        equal = false;
                        break;
                    }
                }
                if (!equal)
                    return equal;
            }
            else //count mismatch, forget detailed mismatch
                return false;

            return true;
        }

        /// <summary>
        /// This falls back to the base hash, which stays reference-based unless overridden, so
        /// servers that Equals calls equal are not guaranteed matching hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
