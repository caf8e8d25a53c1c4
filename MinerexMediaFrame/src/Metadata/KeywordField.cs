/*
 * Lists the keyword fields, each tagged with a MetadataFieldType attribute that places it in
 * MediaFrameTable.Keywords, which is "KeywordTbl".
 */
using Minerex.MediaFrame.Attributes;

namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// Identifies Keywords.
    /// </summary>
    [System.Serializable]
    public enum KeywordField
    {
        /// <summary>
        /// Unknown carries no attribute. The other members count up from it, so MetadataId is 1 and
        /// ImagePath is 9.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Uses the same "metadataID" name string as PredefinedMetadata.MetadataId but a different
        /// table, so the table is needed to tell the two apart.
        /// </summary>
        [MetadataFieldType("metadataID", "Metadata ID", MetadataFieldType.Guid, MetadataFieldProperties.ReadOnly, MediaFrameTable.Keywords)]
        MetadataId,

        [MetadataFieldType("keywordID", "Keyword ID", MetadataFieldType.Guid, MetadataFieldProperties.ReadOnly, MediaFrameTable.Keywords)]
        KeywordId,

        /// <summary>
        /// Phrase is the only keyword field marked Searchable.
        /// </summary>
        [MetadataFieldType("phrase", "Phrase", MetadataFieldType.String, MetadataFieldProperties.Filterable | MetadataFieldProperties.Searchable, MediaFrameTable.Keywords)]
        Phrase,

        [MetadataFieldType("timecodeStart", "Starting Timecode", MetadataFieldType.ShortString, MetadataFieldProperties.Filterable, MediaFrameTable.Keywords)]
        TimecodeStart,

        [MetadataFieldType("timecodeEnd", "Ending Timecode", MetadataFieldType.ShortString, MetadataFieldProperties.Filterable, MediaFrameTable.Keywords)]
        TimecodeEnd,

        /// <summary>
        /// StartPoint and Duration are BigInteger and TicksPerSample is Float, the same types as
        /// the thumbnail start point and ticks-per-sample fields in PredefinedMetadata.
        /// </summary>
        [MetadataFieldType("StartPoint", "Starting Point", MetadataFieldType.BigInteger, MetadataFieldProperties.Filterable, MediaFrameTable.Keywords)]
        StartPoint,

        [MetadataFieldType("Duration", "Duration", MetadataFieldType.BigInteger, MetadataFieldProperties.Filterable, MediaFrameTable.Keywords)]
        Duration,

        [MetadataFieldType("TicksPerSample", "Ticks Per Sample", MetadataFieldType.Float, MetadataFieldProperties.Filterable, MediaFrameTable.Keywords)]
        TicksPerSample,

        [MetadataFieldType("imagePath", "Image Path", MetadataFieldType.String256, MetadataFieldProperties.Filterable, MediaFrameTable.Keywords)]
        ImagePath,
    }
}
