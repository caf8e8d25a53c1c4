namespace Minerex.MediaFrame.ASK
{
    /// <summary>
    /// Interface used by the ASKService to made callbacks on the client to advise results of subscription events.
    /// </summary>
    public interface IASKResponseHandler
    {
        /// <summary>
        /// The callback from the ASKService indicating a Subscription event has occured.
        /// </summary>
        /// <param name="notification">The event notification.</param>
        void OnAskEvent(AskNotification notification);
    }
}
