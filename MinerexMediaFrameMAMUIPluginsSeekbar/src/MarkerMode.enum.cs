using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// Tracker Enums denoting which trackers are visible.
    /// </summary>
    [Flags]
    public enum MarkerMode : int
    {
        /// <summary>Show Nothing, All track markers hidden.</summary>
        None = 0x00,
        /// <summary>Show Storyboard markers only.</summary>
        Storyboard = 0x01,
        /// <summary>Show keyword markers only.</summary>
        Keyword = 0x02
    }
}
