namespace Minerex.MediaFrame
{
	/// <summary>
	/// Interface to be implemented by all MediaFrameServices.  This interface
	/// defines the "next generation" state management for a node in the
	/// distributed MediaFrame platform. This is just a suggested state and state
	/// management implementation: if a service does not fit requirements, then it
	/// should override these methods and provide a custom implementation. 
	/// <seealso cref="ServiceState"/>
	/// <seealso cref="ServiceStateProperty"/>
	/// </summary>
	public interface IMediaFrameService
	{
		/// <summary>
		/// This method retrieves general state information from the service.
		/// <seealso cref="ServiceState"/>
		/// </summary>
		/// <returns>The service state.</returns>
		ServiceState GetState();
		
		/// <summary>
		/// Collects a list of state messages which are more detailed than the ServiceState flags.
		/// <seealso cref="MediaFrameService"/>
		/// </summary>
		/// <returns>A list of alpha numeric state messages.</returns>
		string[] GetStateMessages();
		
		/// <summary>
		/// Collects a list of services running on the given host.
		/// <seealso cref="MediaFrameService"/>
		/// </summary>
		/// <returns>A list of MediaFrameServices running on the host the server is running on.</returns>
		MediaFrameService[] GetServices();

		/// <summary>
		/// Get the unique identity of the service.
		/// <seealso cref="MediaFrameService"/>
		/// <seealso cref="ServiceState"/>
		/// </summary>
		/// <returns>The MediaFrame service identity object.</returns>
		ServiceIdentity GetServiceIdentity();
		
		/// <summary>
		/// Retrieve the list of state properties describing this service.
		/// <seealso cref="ServiceStateProperty"/>
		/// </summary>
        /// <returns>Class containing the requested properties.</returns>
		ServiceStateProperty[] GetStateProperties();
		
		/// <summary>
		/// Retrieve a specific state property of this service.
		/// </summary>
		/// <param name="propertyName">State property name to retrieve.</param>
        /// <returns>Class containing the requested properties.</returns>
        ServiceStateProperty GetStateProperty(string propertyName);

		/// <summary>
		/// Returns a list of all of the MediaFrame common services supported by this service.
		/// </summary>
        /// <returns>An array of all the common MediaFrame services supported by the service.</returns>
		string[] GetSupportedStateProperties();
	}
}
