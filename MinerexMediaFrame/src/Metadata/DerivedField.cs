/*
 * Lists derived Boolean metadata fields; each one is Filterable, ReadOnly and Derived.
 */
using Minerex.MediaFrame.Attributes;

namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// Identifies derived fields.
    /// </summary>
    [System.Serializable]
    public enum DerivedField
    {
        /// <summary>
        /// Passes the literal "MetadataTbl" instead of a constant; that string equals both
        /// MediaFrameTable.Metadata and MediaFrameTable.Derived.
        /// </summary>
        [MetadataFieldType("isOffline", "Offline Status", MetadataFieldType.Boolean, MetadataFieldProperties.Filterable | MetadataFieldProperties.ReadOnly | MetadataFieldProperties.Derived, "MetadataTbl")]
        IsOffline = 0,

        [MetadataFieldType("hasContent", "Asset has content", MetadataFieldType.Boolean, MetadataFieldProperties.Filterable | MetadataFieldProperties.ReadOnly | MetadataFieldProperties.Derived, "MetadataTbl")]
        HasContent = 1,
    }
}
