using System;


namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// Identifies additional properties of a metadata field.
    /// </summary>
    /// <remarks>
    /// Multiple properties can be combined using OR.
    /// </remarks>
    [Serializable]
    public enum MetadataFieldProperties
    {
        /// <summary>
        /// None is zero, so a field with None cannot be searched or filtered.
        /// </summary>
        None = 0,

        /// <summary>Field can be searched.</summary>
        Searchable    = (1 << 0),

        /// <summary>Field can be filtered.</summary>
        Filterable    = (1 << 1),

        /// <summary>Field is for internal use only.</summary>
        Internal      = (1 << 2),

        /// <summary>Field cannot be set.</summary>
        ReadOnly      = (1 << 3),

        /// <summary>Field is derived from other sources.</summary>
        Derived       = (1 << 4),

        /// <summary>
        /// No summary is given, but Custom takes a separate bit and is part of All.
        /// </summary>
        Custom        = (1 << 5),
        /// <summary>Field must be given a value.</summary>
        Required      = (1 << 6),

        /// <summary>
        /// All must be widened when a new bit is added.
        /// </summary>
        All = Searchable | Filterable | Internal | ReadOnly | Derived | Custom | Required,
    }
}
