/*
 * Carries the state of one transfer job as plain XML-serializable properties with no logic of
 * their own, so Token, Initiator, Item and Error stay null and LastStateChange stays
 * DateTime.MinValue until set.
 */
namespace Minerex.MediaFrame.Transfer
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The state of one transfer job as the transfer service reports it.
    /// </summary>
    [Serializable]
    [XmlType("TransferStatus")]
    public class TransferStatus
    {
        [XmlElement("Token")]
        public TransferToken Token { get; set; }

        [XmlElement("Initiator")]
        public string Initiator { get; set; }

        [XmlElement("State")]
        public TransferState State { get; set; }

        /// <summary>
        /// Nothing here limits the value to 0 to 100.
        /// </summary>
        [XmlElement("PercentComplete")]
        public int PercentComplete { get; set; }

        [XmlElement("Item")]
        public TransferItem Item { get; set; }

        [XmlElement("Error")]
        public string Error { get; set; }

        [XmlElement("LastStateChange")]
        public DateTime LastStateChange { get; set; }
    }
}
