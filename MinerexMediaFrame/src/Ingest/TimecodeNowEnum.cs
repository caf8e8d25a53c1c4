using System;

namespace Minerex.MediaFrame.Ingest
{
    /// <summary>
    /// Enum Type specifies the available options for timecode
    /// </summary>
    [Obsolete]
    [Serializable]
    public enum TimecodeNowEnum
    {
        /// <summary>Immediately</summary>
        ASAP = 0
    }
}
