using System;

namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Specifies the aspect ratio
    /// </summary>
    [Serializable]
    public enum AspectRatio
    {
        /// <summary>
        /// Not determined
        /// </summary>
        Unknown,
        /// <summary>
        /// Standard aspect
        /// </summary>
        Standard,
        /// <summary>
        /// Wide screen
        /// </summary>
        Widescreen
    }
}
