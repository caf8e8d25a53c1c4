/*
 * Describes one requested transfer: a source URI, a destination URI, transfer flags, a desired
 * protocol and a network type. XmlSerializer sees the URIs as elements and the three enum values
 * as integer elements through the Xml-prefixed properties. Equals compares the URIs by text, plus
 * protocol and network type, but not the flags. GetHashCode uses the same four parts, so goals
 * that differ only in flags are equal and hash alike.
 */
namespace Minerex.MediaFrame.Transfer
{
    #region Using Directives

	using System;
	using System.Xml.Serialization;

    #endregion

    [Serializable]
    [XmlType("TransferGoal")]
    [XmlInclude(typeof(URI))]
    public class TransferGoal
    {
        #region Attributes

        private URI          sourceURI;
        private URI          destinationURI;
        private TRANSFER_FLAG transferFlag;
        private TRANSFER_PROTOCOL protocol;
        private NETWORK_TYPE networkType;
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves both URIs null; Equals and ToString call ToString on them, so they must be
        /// assigned before either is used.
        /// </summary>
        public TransferGoal()
        {

        }

        /// <summary>
        /// Flags, protocol and network type that are not given fall back to NO_FLAGS and
        /// Unspecified.
        /// </summary>
        public TransferGoal(URI sourceURI, URI destinationURI)
        {
            this.sourceURI      = sourceURI;
            this.destinationURI = destinationURI;
            this.transferFlag  = TRANSFER_FLAG.NO_FLAGS;
            this.protocol       = TRANSFER_PROTOCOL.Unspecified;
            this.networkType    = NETWORK_TYPE.Unspecified;
        }

        /// <summary>
        /// Same as the two-URI form but keeps the given flags.
        /// </summary>
        public TransferGoal(URI sourceURI, URI destinationURI, TRANSFER_FLAG flags)
        {
            this.sourceURI      = sourceURI;
            this.destinationURI = destinationURI;
            this.transferFlag  = flags;
            this.protocol       = TRANSFER_PROTOCOL.Unspecified;
            this.networkType    = NETWORK_TYPE.Unspecified;
        }

        /// <summary>
        /// The only constructor that takes a protocol and network type; the others leave them
        /// Unspecified.
        /// </summary>
        public TransferGoal(URI sourceURI, URI destinationURI, TRANSFER_FLAG flags, TRANSFER_PROTOCOL desiredProtocol, NETWORK_TYPE networkType)
        {
            this.sourceURI      = sourceURI;
            this.destinationURI = destinationURI;
            this.transferFlag   = flags;
            this.protocol       = desiredProtocol;
            this.networkType    = networkType;
        }
        #endregion

        #region Methods

        #region Accessors

        [XmlElement("Source")]
        public URI SourceURI
        {
            get
            {
                return this.sourceURI;
            }
            set
            {
                this.sourceURI = value;
                return;
            }
        }

        [XmlElement("Destination")]
        public URI DestinationURI
        {
            get
            {
                return this.destinationURI;
            }
            set
            {
                this.destinationURI = value;
                return;
            }
        }

        [XmlIgnore]
        public TRANSFER_FLAG Flags
        {
            get {
                return this.transferFlag;
            }
            set {
                this.transferFlag = value;
                return;
            }
        }

        /// <summary>
        /// The flag set is written as a single integer element named Flag and cast back on reading.
        /// </summary>
        [XmlElement("Flag")]
        public int XmlFlags
        {
            get {
                return (int)this.transferFlag;
            }
            set {
                this.transferFlag = (TRANSFER_FLAG)value;
                return;
            }
        }

        [XmlIgnore]
        public TRANSFER_PROTOCOL Protocol
        {
            get {
                return this.protocol;
            }
            set {
                this.protocol = value;
                return;
            }
        }

        /// <summary>
        /// Protocol and network type are stored in XML as their numeric enum values.
        /// </summary>
        [XmlElement("Protocol")]
        public int XmlProtocol
        {
            get {
                return (int)this.protocol;
            }
            set {
                this.protocol = (TRANSFER_PROTOCOL)value;
                return;
            }
        }

        [XmlIgnore]
        public NETWORK_TYPE NetworkType
        {
            get {
                return this.networkType;
            }
            set {
                this.networkType = value;
                return;
            }
        }

        [XmlElement("Network")]
        public int XmlNetworkType
        {
            get {
                return (int)this.networkType;
            }
            set {
                this.networkType = (NETWORK_TYPE)value;
                return;
            }
        }
        #endregion

        #region Usual Suspects

        /// <summary>
        /// Overridden equivalence operator lets us compare
        /// </summary>
        public override bool Equals(object obj)
        {
            TransferGoal otherGoal = obj as TransferGoal;
            if (otherGoal == null)
            {
                return false;
            }

            // Flags are not compared, so two goals with the same endpoints, protocol and network
            // but different flags are equal.
            if (otherGoal.SourceURI.ToString() != this.SourceURI.ToString()
                || otherGoal.DestinationURI.ToString() != this.DestinationURI.ToString()
                || otherGoal.Protocol   != this.Protocol
                || otherGoal.NetworkType != this.NetworkType)
            {
                return false;
            }

            return true;
        } // Equals()

        public override int GetHashCode()
        {
            unchecked
            {
                // Seed 17 and multiplier 31, wrapping on overflow; each URI adds its text hash, or
                // 0 when null, matching the text comparison in Equals, and flags stay out as they
                // do there.
                int hash = 17;
                hash = hash * 31 + (this.sourceURI == null ? 0 : this.sourceURI.ToString().GetHashCode());
                hash = hash * 31 + (this.destinationURI == null ? 0 : this.destinationURI.ToString().GetHashCode());
                hash = hash * 31 + this.protocol.GetHashCode();
                hash = hash * 31 + this.networkType.GetHashCode();
                return hash;
            }
        }

        public override String ToString()
        {
            // Braces are passed as arguments 0 and 1 so they print literally; the result reads "{
            // source }; { destination }; { flags }; { network }; { protocol }", with network type
            // placed before protocol.
            return String.Format("{0} {2} {1}; {0} {3} {1}; {0} {4} {1}; {0} {5} {1}; {0} {6} {1}",
                                '{',
                                '}',
                                this.SourceURI.ToString(),
                                this.DestinationURI.ToString(),
                                this.Flags.ToString(),
                                this.NetworkType.ToString(),
                                this.Protocol.ToString());
        } // ToString
        #endregion

        #endregion
    } // class
}
