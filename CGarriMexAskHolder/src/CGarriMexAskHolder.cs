/*
 * Holds one IASKService reference in a static field that all code shares.
 */
using Minerex.MediaFrame.ASK;

internal class CGarriMexAskHolder
{
    public static IASKService AskService;
    /// <summary>
    /// This empty static constructor still matters: with it, the runtime initializes the type
    /// exactly when a static member is first used.
    /// </summary>
    static CGarriMexAskHolder() {}
}
