/*
 * Lists the predefined metadata fields. Each one except Unknown is tagged with a MetadataFieldType
 * attribute giving a name string, a label, a MetadataFieldType, MetadataFieldProperties flags and
 * MediaFrameTable.Metadata. Only MetadataId has an explicit value; the rest count up from it, so
 * their order fixes each number.
 */
using System;
using Minerex.MediaFrame.Attributes;

namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// Identifies MediaFrame predefined metadata fields.
    /// </summary>
    [Serializable]
    public enum PredefinedMetadata
    {
        /// <summary>Not specified.</summary>
        Unknown = 0,

        /// <summary>
        /// MetadataId = 1 sets the base: Urn is 2, MetadataName is 3, and so on up to
        /// ExtendedComments at 15. Inserting a member in the middle of the list renumbers every
        /// member after it.
        /// </summary>
        [MetadataFieldType("metadataID", "Metadata ID", MetadataFieldType.Guid, MetadataFieldProperties.ReadOnly, MediaFrameTable.Metadata)]
        MetadataId = 1,

        /// <summary>
        /// The URN field is typed Guid, like metadataID, and both are ReadOnly.
        /// </summary>
        [MetadataFieldType("URN", "URN", MetadataFieldType.Guid, MetadataFieldProperties.ReadOnly, MediaFrameTable.Metadata)]
        Urn,

        [MetadataFieldType("metadataName", "Metadata Name", MetadataFieldType.String256, MetadataFieldProperties.Filterable | MetadataFieldProperties.Searchable, MediaFrameTable.Metadata)]
        MetadataName,

        /// <summary>
        /// The creation and modification dates are ReadOnly and Filterable but not Searchable.
        /// </summary>
        [MetadataFieldType("metadataCreated", "Creation Date", MetadataFieldType.DateTime, MetadataFieldProperties.ReadOnly | MetadataFieldProperties.Filterable, MediaFrameTable.Metadata)]
        MetadataCreated,

        [MetadataFieldType("metadataModified", "Modification Date", MetadataFieldType.DateTime, MetadataFieldProperties.ReadOnly | MetadataFieldProperties.Filterable, MediaFrameTable.Metadata)]
        MetadataModified,

        [MetadataFieldType("metadataThumbnailURL", "Thumbnail URL", MetadataFieldType.String256, MetadataFieldProperties.Filterable, MediaFrameTable.Metadata)]
        MetadataThumbnailUrl,

        [MetadataFieldType("metadataExpireDate", "Expiration Date", MetadataFieldType.DateTime, MetadataFieldProperties.Filterable, MediaFrameTable.Metadata)]
        MetadataExpireDate,

        [MetadataFieldType("metadataIsProtected", "Protected", MetadataFieldType.Boolean, MetadataFieldProperties.Filterable, MediaFrameTable.Metadata)]
        MetadataIsProtected,

        [MetadataFieldType("Description", "Description", MetadataFieldType.String, MetadataFieldProperties.Filterable | MetadataFieldProperties.Searchable, MediaFrameTable.Metadata)]
        Description,

        [MetadataFieldType("sourceID", "Source ID", MetadataFieldType.String256, MetadataFieldProperties.Filterable | MetadataFieldProperties.Searchable, MediaFrameTable.Metadata)]
        SourceId,

        /// <summary>
        /// This field and the two thumbnail fields after it are Internal only, with neither
        /// Filterable nor Searchable.
        /// </summary>
        [MetadataFieldType("metadataThumbnailStartPoint", "Thumbnail Start Point", MetadataFieldType.BigInteger, MetadataFieldProperties.Internal, MediaFrameTable.Metadata)]
        MetadataThumbnailStart,

        [MetadataFieldType("metadataThumbnailTicksPerSample", "Thumbnail Ticks Per Sample", MetadataFieldType.Float, MetadataFieldProperties.Internal, MediaFrameTable.Metadata)]
        MetadataThumbnailTicksPerSample,

        [MetadataFieldType("metadataThumbnailUserSpecified", "Thumbnail is User Specified", MetadataFieldType.Boolean, MetadataFieldProperties.Internal, MediaFrameTable.Metadata)]
        MetadataThumbnailUserSpecified,
        
        /// <summary>
        /// Typed Integer, which matches the numeric codes of the BroadcastVideoFormat enum; for
        /// example, HD_1080i50 is 0x20, or 32.
        /// </summary>
        [MetadataFieldType("broadcastVideoFormat", "Broadcast Video Format", MetadataFieldType.Integer, MetadataFieldProperties.Filterable, MediaFrameTable.Metadata)]
        BroadcastVideoFormat,

        /// <summary>
        /// ExtendedComments is String256 while Description is String; both are Filterable and
        /// Searchable.
        /// </summary>
        [MetadataFieldType("extendedComments", "Extended Comments", MetadataFieldType.String256, MetadataFieldProperties.Filterable | MetadataFieldProperties.Searchable, MediaFrameTable.Metadata)]
        ExtendedComments,
    }
}
