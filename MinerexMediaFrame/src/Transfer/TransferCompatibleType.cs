/*
 * Describes which transfers are compatible: a source URI pattern, a set of destination URI
 * patterns, compatibility flags, a load-balancing method, and the allowed transfer protocols and
 * network types. The enum-valued flags and arrays are hidden from XmlSerializer and exposed
 * instead as integers through XmlFlags, XmlProtocols and XmlNetworkTypes, which convert on every
 * get and set. Equals matches the source by string form, destinations regardless of order, flags
 * exactly, and protocols and network types position by position, leaving the load-balancing method
 * out. GetHashCode mirrors those choices.
 */
namespace Minerex.MediaFrame.Transfer
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    #endregion

    [Serializable]
    [XmlType("TransferCompatibleType")]
    [XmlInclude(typeof(URI))]
    public class TransferCompatibleType
    {
        #region Attributes

        private URI sourcePattern;
        private URI[] destinationPatterns;
        private COMPATIBLE_TYPE_FLAG compatibleTypeFlags;
        private LOAD_BALANCING_METHOD  loadBalancingMethod;
        /// <summary>
        /// Has no access modifier, so this field and networkTypes are private like the other
        /// fields.
        /// </summary>
        TRANSFER_PROTOCOL[] transferProtocols;
        NETWORK_TYPE[] networkTypes;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default, so the arrays are null until set; the Xml array
        /// getters and Equals need Protocols, NetworkTypes, SourcePattern and DestinationPatterns
        /// assigned first.
        /// </summary>
        public TransferCompatibleType()
        {
        }

        /// <summary>
        /// Does not set loadBalancingMethod, which stays at the enum's default value, whereas the
        /// constructor taking flags assigns NONE explicitly.
        /// </summary>
        public TransferCompatibleType(URI sourcePattern, URI[] destinationPatterns, TRANSFER_PROTOCOL[] protocols, NETWORK_TYPE[] nwTypes)
        {
            this.sourcePattern    = sourcePattern;
            this.destinationPatterns = destinationPatterns;
            this.compatibleTypeFlags = COMPATIBLE_TYPE_FLAG.NO_FLAGS;
            this.transferProtocols = protocols;
            this.networkTypes = nwTypes;
        }

        public TransferCompatibleType(URI sourcePattern, URI[] destinationPatterns, COMPATIBLE_TYPE_FLAG flags, TRANSFER_PROTOCOL[] protocols, NETWORK_TYPE[] networkTypes)
        {
            this.sourcePattern    = sourcePattern;
            this.destinationPatterns = destinationPatterns;
            this.compatibleTypeFlags = flags;
            this.transferProtocols = protocols;
            this.networkTypes      = networkTypes;
            this.loadBalancingMethod = LOAD_BALANCING_METHOD.NONE;
        }

        public TransferCompatibleType(URI sourcePattern, URI[] destinationPatterns, COMPATIBLE_TYPE_FLAG flags, TRANSFER_PROTOCOL[] protocols, NETWORK_TYPE[] networkTypes, LOAD_BALANCING_METHOD loadBalancing)
        {
            this.sourcePattern    = sourcePattern;
            this.destinationPatterns = destinationPatterns;
            this.compatibleTypeFlags = flags;
            this.transferProtocols = protocols;
            this.networkTypes      = networkTypes;
            this.loadBalancingMethod = loadBalancing;
        }

        #endregion

        #region Methods

        #region Accessors

        [XmlElement("SourcePattern")]
        public URI SourcePattern
        {
            get
            {
                return this.sourcePattern;
            }
            set
            {
                this.sourcePattern = value;
                return;
            }
        }

        [XmlArrayAttribute("DestinationPatterns")]
        public URI[] DestinationPatterns
        {
            get
            {
                return this.destinationPatterns;
            }
            set
            {
                this.destinationPatterns = value;
                return;
            }
        }

        [ XmlIgnore ]
        public COMPATIBLE_TYPE_FLAG Flags
        {
            get {
                return this.compatibleTypeFlags;
            }
            set {
                this.compatibleTypeFlags = value;
            }
        }

        /// <summary>
        /// Flags are written as one integer element; reading casts the integer back, keeping bit
        /// combinations that have no named member.
        /// </summary>
        [ XmlElement("CompatibleTypeFlags") ]
        public int XmlFlags
        {
            get {
                return (int)this.compatibleTypeFlags;
            }
            set {
                this.compatibleTypeFlags = (COMPATIBLE_TYPE_FLAG)value;
            }
        }

        [ XmlIgnore ]
        public TRANSFER_PROTOCOL[] Protocols
        {
            get {
                return this.transferProtocols;
            }
            set {
                this.transferProtocols = value;
            }
        }

        [ XmlArray("TransferProtocols") ]
        public int[] XmlProtocols
        {
            get {
                // Builds a new int array on each read, converting each protocol to its numeric
                // value in the same order.
                int[] protocols = new int[ this.transferProtocols.Length ];
                for (int index = 0; index < this.transferProtocols.Length; index++)
                {
                    protocols[index] = (int)this.transferProtocols[index];
                }

                return protocols;
            }
            set {
                // Replaces the stored array with one of the same length as the incoming ints, cast
                // back position by position.
                this.transferProtocols = new TRANSFER_PROTOCOL[ value.Length ];
                for (int index = 0; index < this.transferProtocols.Length; index++)
                {
                    this.transferProtocols[index] = (TRANSFER_PROTOCOL)value[index];
                }
            }
        }

        [XmlIgnore]
        public NETWORK_TYPE[] NetworkTypes
        {
            get {
                return this.networkTypes;
            }
            set {
                this.networkTypes = value;
                return;
            }
        }

        [XmlArray("NetworkTypes")]
        public int[] XmlNetworkTypes
        {
            get {
                // Same conversion as XmlProtocols, applied to the network types.
                int[] ntypes = new int[this.networkTypes.Length];
                for (int index = 0; index < this.networkTypes.Length; index++)
                {
                    ntypes[index] = (int)this.networkTypes[index];
                }

                return ntypes;
            }
            set {
                this.networkTypes = new NETWORK_TYPE[value.Length];
                for (int index = 0; index < this.networkTypes.Length; index++)
                {
                    this.networkTypes[index] = (NETWORK_TYPE)value[index];
                }
                return;
            }
        }

        [XmlElement("LoadBalancingMethod")]
        public LOAD_BALANCING_METHOD LoadBalancingMethod
        {
            get {
                return this.loadBalancingMethod;
            }
            set {
                this.loadBalancingMethod = value;
                return;
            }
        }
        #endregion

        #region Usual Suspects

        /// <summary>
        /// Overridden equivalence operator lets us compare transfer capability types
        /// </summary>
        public override bool Equals(object obj)
        {
            TransferCompatibleType otherTransferType = obj as TransferCompatibleType;
            if( otherTransferType == null)
            {
                return false;
            }

            // Check static stuff
            if (otherTransferType.sourcePattern.ToString() != this.sourcePattern.ToString())
            {
                return false;
            }

            if ( otherTransferType.destinationPatterns.Length == this.destinationPatterns.Length)
            {
                // Destination matching ignores order: once the lengths agree, each of the other's
                // patterns is looked up with List.Contains, which relies on URI.Equals, in a list
                // holding this object's patterns.
                List<URI> patternsOfOther = new List<URI>(this.destinationPatterns.Length);
                patternsOfOther.AddRange(this.destinationPatterns);

                foreach (URI pattern in otherTransferType.destinationPatterns)
                {
                    if (!patternsOfOther.Contains(pattern) )
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            // Flags must match exactly, bit for bit.
            if (otherTransferType.Flags != this.Flags)
            {
                return false;
            }

            // Protocols must match in the same order; for example, [A, B] and [B, A] are unequal
            // even though they hold the same values.
            if (otherTransferType.Protocols.Length == this.Protocols.Length)
            {
                for (int index = 0; index < otherTransferType.Protocols.Length; index++)
                {
                    if (otherTransferType.Protocols[ index ] != this.Protocols[ index ])
                    {
                        return false;
                    }
                }
            } else
            {
                return false;
            }

            // Network types follow the same ordered rule as protocols.
            if (otherTransferType.NetworkTypes.Length == this.NetworkTypes.Length)
            {
                for (int index = 0; index < otherTransferType.NetworkTypes.Length; index++)
                {
                    if (otherTransferType.NetworkTypes[ index ] != this.NetworkTypes[ index ])
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            // loadBalancingMethod is not examined, so types differing only in it compare equal.
            return true;
        } // Equals()

        /// <summary>
        /// Content-based hash over the fields Equals compares; destination patterns contribute only
        /// their count because they match regardless of order.
        /// </summary>
        public override int GetHashCode()
        {
            // Starts from the flags' integer value and folds each later part in as hash * 31 +
            // part, wrapping on overflow; null parts are skipped.
            int hash = (int)this.compatibleTypeFlags;
            if (this.sourcePattern != null)
            {
                string source = this.sourcePattern.ToString();
                // Uses the same string form that Equals compares, so sources equal by text hash
                // alike.
                hash = unchecked(hash * 31 + (source == null ? 0 : source.GetHashCode()));
            }
            if (this.destinationPatterns != null)
            {
                hash = unchecked(hash * 31 + this.destinationPatterns.Length);
            }
            if (this.transferProtocols != null)
            {
                // Each protocol is folded in order, matching the order-sensitive comparison; for
                // example, flags 0, no source or destinations, and protocols with values 1 then 2
                // give (0*31+1)*31+2 = 33.
                foreach (TRANSFER_PROTOCOL protocol in this.transferProtocols)
                {
                    hash = unchecked(hash * 31 + (int)protocol);
                }
            }
            if (this.networkTypes != null)
            {
                foreach (NETWORK_TYPE networkType in this.networkTypes)
                {
                    // Network types are folded in after protocols in the same ordered way.
                    hash = unchecked(hash * 31 + (int)networkType);
                }
            }
            return hash;
        }
        #endregion

        #endregion
    }
}
