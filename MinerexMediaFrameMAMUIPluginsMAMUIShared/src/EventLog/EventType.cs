/*
 * Explicit values: None is 0, the default; User 1, Debug 2.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    public enum EventType
    {
        None    = 0,    

        User    = 1,    

        Debug   = 2
    }
}
