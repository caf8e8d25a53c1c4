using System;
using Minerex.MediaFrame;

namespace Minerex.MediaFrame.ASK
{
	/// <summary>
	/// Interface for the ASKService.
	/// </summary>
	public interface IASKService
	{
        /// <summary>
        /// Add a new managed device Identity to the domain.
        /// </summary>
        /// <param name="mdiIdentity">The MDI identifier to add.</param>
        void AddManagedDevice(MDI_Identity mdiIdentity);

        /// <summary>
        /// Removes a managed device from the domain.
        /// </summary>
        /// <param name="mdi">The URI of the managed device.</param>
        void RemoveManagedDevice(URI mdi);

        /// <summary>
        /// Changes the managed device identity.
        /// </summary>
        /// <param name="uri">The URI of the managed device.</param>
        /// <param name="identity">The new identity of the managed device.</param>
        void ChangeManagedDevice(URI uri, MDI_Identity identity);

        /// <summary>
        /// Adds a new core service identity to the domain.
        /// </summary>
        /// <param name="identity">The new service identity.</param>
        void AddService(ServiceIdentity identity);

        /// <summary>
        /// Removes a core service from the domain.
        /// </summary>
        /// <param name="service">The URI of the core service being removed from the domain.</param>
        void RemoveService(URI service);

        /// <summary>
        /// Changes the identity of a core service in the domain.
        /// </summary>
        /// <param name="uri">The URI of the core service.</param>
        /// <param name="identity">The new identity of the core service.</param>
        void ChangeService(URI uri, ServiceIdentity identity);

		/// <summary>
		/// This method returns all of the core services in the domain
        /// This list is built by aggregating service states from all managed devices.
		/// </summary>
        /// <returns>An array of ServiceIdentities of all MediaFrame services in the domain.
        /// of MediaFrameServices and their unique identities.  This list is built by 
        /// aggregating service states from all managed devices.</returns>
		ServiceIdentity[] GetCoreServicesList();
			
		/// <summary>
		/// Gets the core service in the MediaFrame domain of a given service type.
		/// 
		/// Viewed from the system managers perspective, each service type will only
		/// be managed once by a given NMS domain.
		/// </summary>
		/// <param name="type">The core service type.</param>
		/// <returns>The ServiceIdentity that matches the service type.</returns>
		ServiceIdentity GetCoreService( RegisteredType type );

		/// <summary>
		/// Gets a list of all domains to which this service can now or used to communicate.
		/// </summary>
		/// <returns>A list of all supported MediaFrame domain identities.</returns>
		DomainIdentity[] GetDomainList();

		/// <summary>
		/// Gets a list of all managed device that are accessable from this ASKService.
		/// </summary>
        /// <returns>An array of MDI_identites of all managed devices.</returns>
		MDI_Identity[] GetMDIList();

        /// <summary>
        /// Gets the list of managed devices that are of a particular type.
        /// </summary>
        /// <param name="deviceType">The device type to search for.</param>
        /// <returns>An array of MDI identities that match the given type.</returns>
        MDI_Identity[] GetMDIsOfType(RegisteredType deviceType);

        /// <summary>
        /// Gets the identity of a managed device.
        /// </summary>
        /// <param name="device">The URI of the managed device.</param>
        /// <param name="service">The service type that the managed device is to provide.</param>
        /// <returns>The corresponding MDI identity.</returns>
        MDI_Identity GetMDI(URI device, Type service);

        /// <summary>
        /// Gets the domain name of the MediaFrame domain managed by this ASK service.
        /// </summary>
        /// <returns>the domain name identity as know by this service.  For a logical
        /// representation of a MediaFrame Domain see DomainIdentity.
        /// </returns>
        DomainIdentity GetDomainName();

        /// <summary>
        /// Makes a Subscription to the ASK service to receive subscribed events.
        /// </summary>
        /// <param name="callBackUrl">Where to send the notification of the subscription.</param>
        /// <param name="askeventtype">The event for which to subscribe.</param>
        /// <returns>the registration token for subscription. This token is unique to the subscription
        /// and is expected to be used when cancelling a subscription or updating a subscription.</returns>
        Token SubscribeToASKEvents(string callBackUrl, AskEventType askeventtype);

        /// <summary>
        /// Cancels a subscription on the ASK service.
        /// </summary>
        /// <param name="token">the token for the subscription that is to be cancelled.</param>
        void UnsubscribeFromASKEvents(Token token);

        /// <summary>
        /// Gets the list of managed devices on the network that are exposed by a provider.
        /// </summary>
        /// <param name="service">The service type to be exposed.</param>
        /// <returns>Identities of all managed devices on the network which expose
        /// that service.</returns>
        MDI_Identity[] DiscoverProviders(Type service);

        /// <summary>
        /// Returns the host names by which a device at a given URI can be accessed.
        /// </summary>
        /// <param name="device">The URI of the device.</param>
        /// <returns>A list of host names that the device can be accessed by.</returns>
        string[] GetDeviceHostNames(URI device);

        /// <summary>
        /// Resolves all URIs for a given host name.
        /// </summary>
        /// <param name="hostname">The hostname to match.</param>
        /// <returns>An array containing all MDI URIs representing a managed
        /// device with the given host name. </returns>
        URI[] GetMdiForDevice(string hostname);

        /// <summary>
        /// Add a new registered type to the list of core services known by the
        /// MediaFrame domain.
        /// </summary>
        /// <param name="registeredTypeDescriptor">The descriptor to be added.</param>
        /// <returns>true if the type was successfully added.</returns>
        bool AddRegisteredType(RegisteredTypeDescriptor registeredTypeDescriptor);

        /// <summary>
        /// Removes a registered type from the list of core services known by the
        /// MediaFrame domain.
        /// </summary>
        /// <param name="registeredType">The type to remove.</param>
        /// <returns>true if the type was successfully removed.</returns>
        bool RemoveRegisteredType(string registeredType);

        /// <summary>
        /// Gets the Current Registered Type Descriptors installed in the MediaFrame domain.
        /// </summary>
        /// <param name="registeredType">The type of service for which the descriptor is
        /// being requested.</param>
        /// <returns>the descriptor corresponding to a given registeredType. If the descriptor
        /// does not exist the return value is null.</returns>
        RegisteredTypeDescriptor GetRegisteredTypeDescriptor(string registeredType);

        /// <summary>
        /// Gets a list of all registered type descriptors known by the MediaFrame domain.
        /// </summary>
        /// <returns>An array of all the registered type descriptors in the domain.</returns>
        RegisteredTypeDescriptor[] GetRegisteredTypeDescriptors();

        /// <summary>
        /// Updates a registered type descriptor in the list of core services known by the
        /// MediaFrame domain.
        /// </summary>
        /// <param name="registeredType">The registered type to modify.</param>
        /// <param name="newDescriptor">The descriptor to which the registered type is
        /// to be mapped.</param>
        /// <returns>true if the type was successfully modified.</returns>
        bool ModifyRegisteredTypeDescriptor(string registeredType, RegisteredTypeDescriptor newDescriptor);

        /// <summary>
        /// Identifies the version of the installed MediaFrame domain.
        /// </summary>
        /// <returns>An object returning the desired version of a MediaFrame domain.</returns>
        Version GetInstalledVersion();

        /// <summary>
        /// This method returns all of the core services in the a given domain
        /// </summary>
        /// <param name="domain">The URI of the domain</param>
        /// <returns>An array of ServiceIdentities of all MediaFrame services in the domain. 
        /// of MediaFrameServices and their unique identities.</returns>
        ServiceIdentity[] GetCoreServicesList(URI domain);

        /// <summary>
        /// Get the latest TimeStamp of when a RegisteredTypeDescriptor was added/deleted/modified/or otherwise changed
        /// </summary>
        /// <returns>Date/Time</returns>
        DateTime GetRegisteredTypeDescriptorTimeStamp( );
    }
} // namespace
