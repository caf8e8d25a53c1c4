namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    /// <summary>
    /// The logging calls EventLoggingService offers.
    /// </summary>
    public interface IEventLoggingService
    {
        bool LogEvent(object sender, EventType type, EventSeverity severity, string description);
        bool LogDebugError(object sender, string description);
    }
}
