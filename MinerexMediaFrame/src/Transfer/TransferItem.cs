namespace Minerex.MediaFrame.Transfer
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Security.Principal;
    using System.Text;
    using System.Xml.Serialization;

    using Minerex.MediaFrame.Metadata;

    #endregion

    /// <summary>
    /// The TransferItem encapsulates all of the information required
    /// to perform a specified transfer service operation - move, copy, and query.
    /// </summary>
    [Serializable]
    [XmlType("TransferItem")]
    [XmlInclude(typeof(TransferGoal))]
    [XmlInclude(typeof(TransferOption))]
    [XmlInclude(typeof(TransferServer))]
    public class TransferItem
    {
        #region Constants

        public const String unknown = "UNKNOWN";

        #endregion

        #region Attributes

        #region Core Attributes

        private TransferGoal transferGoal = null;
        private TransferOption[] transferOptions = null;
        private String submittingUser;
        private String submittingHost;
        private DateTime submittingDateTime;
        private String applicationName;
        #endregion

        #region Optional Attributes

        private PropertyList sourceAssetProperties;

        private TransferServer[] potentialTransferServers;
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for XML deserialization; it leaves the goal null and records
        /// no submitter, host or time.
        /// </summary>
        public TransferItem()
        {
            this.transferOptions           = new TransferOption[0];
            this.potentialTransferServers = new TransferServer[0];
            this.sourceAssetProperties    = new PropertyList();
            this.submittingUser           = string.Empty;
            this.submittingHost           = string.Empty;
            this.submittingDateTime       = DateTime.MinValue;
            this.applicationName          = string.Empty;
        }

        /// <summary>
        /// Stamps the item with the current Windows user, host name and local time at construction.
        /// </summary>
        public TransferItem(TransferGoal goal, TransferOption[] options)
        {
            this.transferGoal = goal;
            this.transferOptions = options;
            this.potentialTransferServers = new TransferServer[0];
            this.sourceAssetProperties = new PropertyList();

            // Identity or DNS lookup failures are not allowed to stop construction; the field
            // falls back to "UNKNOWN" instead.
            try
            {
                this.submittingUser = WindowsIdentity.GetCurrent( ).Name;
            }
            catch
            {
                this.submittingUser = TransferItem.unknown;
            }

            try
            {
                this.submittingHost = Dns.GetHostName( );
            }
            catch
            {
                this.submittingHost = TransferItem.unknown;
            }

            // Local time rather than UTC, so items built on machines in different time zones carry
            // different clock values.
            this.submittingDateTime = DateTime.Now;

            this.ApplicationName = "Unspecified";
        }

        #endregion

        #region Methods

        #region Accessors

        /// <summary>
        /// Specifies the tranfer goal - source URI, destination URI, and transfer parameters
        /// </summary>
        [XmlElement("Goal")]
        public TransferGoal Goal
        {
            get
            {
                return this.transferGoal;
            }
            set
            {
                this.transferGoal = value;
                return;
            }
        } // Goal


        [XmlArrayAttribute("Options", IsNullable=true)]
        /// <summary>
        /// Specifies an array of TransferOptions which are MDI names and UID/value pairs
        /// for device-specific transfer options
        /// </summary>
        public TransferOption[] Options
        {
            get
            {
                return this.transferOptions;
            }
            set
            {
                this.transferOptions = value;
                return;
            }
        } // Options

        [XmlAttribute("Submitter")]
        /// <summary>
        /// The user name of the person submitting this TransferItem, for authentication and security purposes
        /// </summary>
        public String SubmittingUser
        {
            get
            {
                return this.submittingUser;
            }
            set
            {
                this.submittingUser = value;
                return;
            }
        } // SubmittingUser

        [XmlAttribute("Host")]
        /// <summary>
        /// The host name of the computer submitting this TransferItem, for authentication and security purposes
        /// </summary>
        public String SubmittingHost
        {
            get
            {
                return this.submittingHost;
            }
            set
            {
                this.submittingHost = value;
                return;
            }
        } // SubmittingHost

        [XmlElement("SubmittalTime")]
        /// <summary>
        /// The date/time of submission of this TransferItem, for authentication and security purposes
        /// </summary>
        public DateTime SubmittingDateTime
        {
            get
            {
                return this.submittingDateTime;
            }
            set
            {
                this.submittingDateTime = value;
                return;
            }
        } // SubmittingDateTime

        [XmlElement("ApplicationName", IsNullable=true)]
        /// <summary>
        /// The name of the application which launched this transfer
        /// </summary>
        public String ApplicationName
        {
            get
            {
                return this.applicationName;
            }
            set
            {
                this.applicationName = value;
                return;
            }
        } // ApplicationName

        [XmlElement("SourceProperties", IsNullable=true)]
        /// <summary>
        /// Specifies an array of source asset properties which the Transfer service could use
        /// to pick an optimal transfer server
        /// </summary>
        public PropertyList SourceAssetProperties
        {
            get
            {
                return this.sourceAssetProperties;
            }
            set
            {
                this.sourceAssetProperties = value;
                return;
            }
        } // SourceAssetProperties

        [XmlArray("Servers")]
        public TransferServer[] PotentialTransferServers
        {
            get
            {
                return this.potentialTransferServers;
            }
            set
            {
                this.potentialTransferServers = value;
                return;
            }
        }
        #endregion // Accessors

        #region Usual Suspects

        /// <summary>
        /// Overridden equivalence operator lets us compare transfer items
        /// </summary>
        public override bool Equals(object obj)
        {
            /// We can only compare this item to other transfer items
            TransferItem otherTransferItem = obj as TransferItem;
            // Only another TransferItem can be equal; null and other types give false.
            if (otherTransferItem == null)
            {
                return false;
            }

            /// Here's the core stuff - if transfer goals, options, and the user are all the same,
            /// we simply won't do it again
            if (!Object.Equals(this.transferGoal, otherTransferItem.transferGoal)
                || this.submittingUser  != otherTransferItem.submittingUser
                || this.submittingHost  != otherTransferItem.submittingHost
                || this.submittingDateTime.Ticks != otherTransferItem.submittingDateTime.Ticks
                || this.applicationName != otherTransferItem.applicationName)
            {
                return false;
            }

            // Optional stuff
            if (this.sourceAssetProperties != null)
            {
                if (!this.sourceAssetProperties.Equals(otherTransferItem.sourceAssetProperties))
                {
                    return false;
                }
            }
            else if (this.sourceAssetProperties != otherTransferItem.sourceAssetProperties)
            {
                // Well, one was null, but not both
                return false;
            }

            // Servers and options are compared as sets of the same length: order is ignored, and
            // each of ours only has to be present somewhere in theirs.
            if (this.potentialTransferServers == null)
            {
                if (otherTransferItem.potentialTransferServers != null)
                {
                    return false;
                }
            }
            else if (otherTransferItem.potentialTransferServers != null
                     && this.potentialTransferServers.Length == otherTransferItem.potentialTransferServers.Length)
            {
                // With equal lengths, duplicates can still make unequal lists compare equal, e.g.
                // {A, A} against {A, B}.
                List <TransferServer> theirServers = new List <TransferServer>( this.potentialTransferServers.Length );
                theirServers.AddRange(otherTransferItem.potentialTransferServers);

                foreach (TransferServer ts in this.potentialTransferServers)
                {
                    if (!theirServers.Contains(ts))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            if (this.transferOptions == null)
            {
                if (otherTransferItem.transferOptions != null)
                {
                    return false;
                }
            }
            else if (otherTransferItem.transferOptions != null
                     && this.transferOptions.Length == otherTransferItem.transferOptions.Length)
            {
                List<TransferOption> theirOptions = new List<TransferOption>( this.transferOptions.Length );
                theirOptions.AddRange(otherTransferItem.transferOptions);

                foreach (TransferOption option in this.transferOptions)
                {
                    if (!theirOptions.Contains(option))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            return true;
        } // Equals()

        /// <summary>
        /// Hash code is built from the submitter, host, time and application, which Equals
        /// also compares, so equal items land in the same hash bucket.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = this.submittingDateTime.Ticks.GetHashCode();
            hash ^= (this.submittingUser == null) ? 0 : this.submittingUser.GetHashCode();
            hash ^= (this.submittingHost == null) ? 0 : this.submittingHost.GetHashCode();
            hash ^= (this.applicationName == null) ? 0 : this.applicationName.GetHashCode();
            return hash;
        }

        /// <summary>
        /// Output looks like "{ goal }; { options }; { user }; { host }; { time }; { app }", each
        /// part wrapped in braces.
        /// </summary>
        public override String ToString()
        {
            StringBuilder transferOptionsDescription = new StringBuilder();
            transferOptionsDescription.Append("{ ");
            // Throws when Options is null, which XML with an absent Options element or the
            // two-argument constructor can produce.
            foreach (TransferOption option in this.transferOptions)
            {
                transferOptionsDescription.AppendFormat ("{0}, ", option.ToString());
            }
            transferOptionsDescription.Append(" }");

            return String.Format("{0} {2} {1}; {0} {3} {1}; {0} {4} {1}; {0} {5} {1}; {0} {6} {1}; {0} {7} {1}",
                                '{',
                                '}',
                                this.Goal.ToString(),
                                transferOptionsDescription.ToString(),
                                this.SubmittingUser.ToString(),
                                this.SubmittingHost.ToString(),
                                this.SubmittingDateTime.ToString(),
                                this.ApplicationName.ToString() );
        } // ToString

        #endregion

        #endregion
    }
}
