using System;

namespace Minerex.MediaFrame.Ingest
{
    /// <summary>
    /// Specifies the State of the asset.
    /// </summary>
    [Obsolete]
    [Serializable]
    public enum IngestStateEnum
    {
        /// <summary>The Status is UNKNOWN</summary>
        UNKNOWN,

        /// <summary>The Status indicates idle conditions</summary>
        IDLE,

        /// <summary>The Status indicates active condition</summary>  
        PREPARING,

        /// <summary>The Status that the ingest element is waiting to start ingesting.</summary>
        SCHEDULED,

        /// <summary>The Status indicates that the ingest element is currently ingesting.</summary>
        ENCODING,

        /// <summary>The Status indicates that the ingest element is currently stopping.</summary>
        STOPPING,

        /// <summary>The Status that the ingest element has no scheduled time of day tasks.</summary>
        NOTIMEOFDAY,
    }
}
