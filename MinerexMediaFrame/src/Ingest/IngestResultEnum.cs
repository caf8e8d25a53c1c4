using System;

namespace Minerex.MediaFrame.Ingest
{
    /// <summary>
    /// Specifies the various states of ResultEnum.
    /// </summary>
    [Obsolete]
    [Serializable]
    public enum IngestResultEnum
    {
        /// <summary>The Result is UNKNOWN</summary>
        UNKNOWN,
        /// <summary>The Result indicates that the transaction was successful</summary> 
        SUCCEEDED,
        /// <summary>The Result indicates that the transaction was successful - with warning</summary> 
        SUCCEEDED_WARNING,
        /// <summary>The Result indicates that the transaction request failed</summary> 
        FAILED,
        /// <summary>The Result indicates that the transaction request was stopped</summary> 
        STOPPED,
    }
}
