namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    /// <summary>
    /// Marker interface of EventService (which has no members).
    /// </summary>
    public interface IEventService
    {
    }
}
