/*
 * Holds the metadata table name strings that the field attributes pass, each tagged with a
 * matching StringId.
 */
using System;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Attributes;

namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// Identifies MediaFrame Metadata tables.
    /// </summary>
    [Serializable]
    public static class MediaFrameTable
    {
        /// <summary>
        /// Unknown is the only constant here with no StringId.
        /// </summary>
        public const string Unknown = "Unknown";

        [StringId("MetadataTbl")]
        public const string Metadata = "MetadataTbl";

        [StringId("KeywordTbl")]
        public const string Keywords = "KeywordTbl";

        [StringId("URN2URI")]
        public const string Urn2Uri = "URN2URI";

        /// <summary>
        /// Derived is an alias of Metadata, so derived fields resolve to "MetadataTbl".
        /// </summary>
        [StringId("MetadataTbl")]
        public const string Derived = Metadata;
    }
}
