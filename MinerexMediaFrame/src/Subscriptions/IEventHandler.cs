namespace Minerex.MediaFrame.Subscriptions
{
	/// <summary>
	/// Interface definition for Remote Events (i.e. out of process event notifications)
	/// </summary>
	public interface IEventHandler
	{
		/// <summary>
		/// This method is called when an event occurs.
		/// </summary>
		/// <param name="evt">The event that occurred.</param>
		void HandleMediaFrameEvent(MediaFrameEvent evt);

		/// <summary>
		/// This method is called when an event occurs.
		/// </summary>
		/// <param name="evts">The events that occurred.</param>
		void HandleMediaFrameEvents(MediaFrameEvent[] evts);

		/// <summary>
		/// A method to call each N seconds to keep the connection open. Implementor can
		/// set a timer to detect subscribers who fail to call Ping.
		/// </summary>
		bool Ping();
	}


    /// <summary>
    /// The Media Frame event delegate.
    /// </summary>
    public delegate void MediaFrameEventDelegate(MediaFrameEvent e);

    /// <summary>
    /// The Media Frame ask event delegate.
    /// </summary>
    public delegate void AskEventDelegate(AskEvent e);

    /// <summary>
    /// The Media Frame Media event delegate.
    /// </summary>
    public delegate void AssetEventDelegate(AssetEvent e);

    /// <summary>
    /// The Media Frame proxy event delegate.
    /// </summary>
    public delegate void ProxyEventDelegate(ProxyEvent e);

    /// <summary>
    /// The Media Frame metadata event delegate.
    /// </summary>
    public delegate void MetadataEventDelegate(MetadataEvent e);

    /// <summary>
    /// The Media Frame resolver event delegate.
    /// </summary>
    public delegate void ResolverEventDelegate(ResolverEvent e);

    /// <summary>
    /// The Media Frame transfer event delegate.
    /// </summary>
    public delegate void TransferEventDelegate(TransferEvent e);

}
