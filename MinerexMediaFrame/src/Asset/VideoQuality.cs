using System;

namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Specify the type of video quality
    /// </summary>
    [Serializable]
    public enum VideoQuality
    {
        /// <summary>The Video Quality is unknown.</summary>
        Unknown,
        /// <summary>Standard Definition Quality.</summary>
        StandardDefinition,
        /// <summary>Enhanced Definition Quality.</summary>
        EnhancedDefinition,
        /// <summary>High Definition Quality.</summary>
        HighDefinition
    }
}
