using System;


namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// An enumeration that defines the MetadataEvent types that can be specified when setting up an event subscription filter.
    /// </summary>
    [Serializable]
    [Flags]
    public enum MetadataEventType
    {
        /// <summary>Metadata has been added.</summary>
        MetadataAdded   = (1 << 0),

        /// <summary>Metadata has been modified.</summary>
        MetadataUpdated = (1 << 1),

        /// <summary>Metadata has been deleted.</summary>
        MetadataDeleted = (1 << 2),

        /// <summary>Represents any type of MetadataEvent.</summary>
        Any = MetadataAdded | MetadataUpdated | MetadataDeleted,
    }
}
