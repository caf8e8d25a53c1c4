namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    /// <summary>
    /// 	<para>
    /// Implementation of IEventService
    ///</para>
    /// </summary>
    public partial class EventService : SharedObjectsBase, IEventService
    {
    }
}
