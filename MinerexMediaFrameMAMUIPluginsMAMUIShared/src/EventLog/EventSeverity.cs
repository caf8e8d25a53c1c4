/*
 * Explicit values 0 to 3 rise from None through Error.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    public enum EventSeverity
    {
        None        = 0,  

        Info        = 1,  

        Warning     = 2,

        Error       = 3
    }
} 
