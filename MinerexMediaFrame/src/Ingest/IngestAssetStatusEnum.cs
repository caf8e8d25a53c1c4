using System;

namespace Minerex.MediaFrame.Ingest
{
    /// <summary>
    /// Specifies the various states of AssetStatus property in IngestAssetInfo 
    /// </summary>
	[Obsolete]
    [Serializable]
    public enum IngestAssetStatusEnum
    {
        /// <summary>UNKNOWN Status</summary>
        UNKNOWN,

        /// <summary>Creating Status</summary>
        CREATING,

        /// <summary>Created File is empty and doesn't have any data</summary>
        CREATED,

        /// <summary>Growing File's sizing is still in progress</summary>
        GROWING,

        /// <summary>File has been ingested successfully </summary>
        COMPLETE_OK,

        /// <summary>File ingestion failed </summary>
        COMPLETE_FAILED,

        /// <summary>File ingestion completed with warning</summary>
        COMPLETE_WARNING,

        /// <summary>File ingestion stopped</summary>
        COMPLETE_STOPPED,
    }
}
