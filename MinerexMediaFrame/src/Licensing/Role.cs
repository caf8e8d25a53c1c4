/*
 * Lists licensing roles with explicit values 0 through 8, so each member's number stays fixed.
 */
using System;


namespace Minerex.MediaFrame.Licensing
{
    [Serializable]
    public enum Role
    {
        BrowseView = 0,
        BrowseLogging = 1,
        BrowseEdit = 2,
        MediaManager = 3,
        Archive = 4,
        Restore = 5,
        Multisite = 6,
        Transfer = 7,
        Encoder = 8,
    }
}
