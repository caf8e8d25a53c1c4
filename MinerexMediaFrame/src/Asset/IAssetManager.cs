using System;

namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Interface for the AssetManager service.
    /// </summary>
    public interface IAssetManager : IAssetBase, IEditableMediaAssetService, IAssetReferences
    {
        /// <summary>
        /// Returns a list of all managed devices that expose assets.
        /// </summary>
        /// <param name="domain">The domain in which to find the asset providers.</param>
        /// <returns>List of all managed devices that expose assets.</returns>
        MDI_Identity[] GetAssetProviders( URI domain );

        /// <summary>
        /// Gets the list of properties that can be retrieved for the assets exposed by a particular managed device.
        /// </summary>
        /// <param name="mdiUri">The MDI URI of the managed device in the domain. The URI should map to IMD:
        /// codename_HOST_MDP:port_MediaFrame_Asset. For example, "FASTlocalhost:8001/MediaFrame/Asset"
        /// 'FAST' is the codename of the managed device, localhost is where the service
        /// is running, and the 'Port' 8001is the port the MD is listening on for
        /// connections. </param>
        /// <returns>Array of PropertyDescription objects that represent the names and types
        /// of the properties that are exposed by all of the managed device's assets.</returns>
        PropertyDescription[] GetPropertyDescriptionsByProvider( URI mdiUri );

        /// <summary>
        /// Initializes the property filter to be used when calling the Get methods.
        /// </summary>
        /// <param name="mdiUri">MDI URI of the managed device.</param>
        /// <returns>A token to be used in subsequent calls to get properties and to end the
        /// search.</returns>
        Token InitPropertyFilterByProvider( URI mdiUri );

        /// <summary>
        /// Ends the use of a property filter on a particular managed device.
        /// </summary>
        /// <param name="mdiUri">MDI URI where MDI in this case is the managed device. URI taken from the MDI_identity.</param>
        /// <param name="propertyFilterToken">Property filter token.</param>
        void EndPropertyFilterByProvider( URI mdiUri, Token propertyFilterToken );
        
        /// <summary>
        /// Sets the desired properties that are to be retrieved for the different Get methods.
        /// </summary>
        /// <param name="mdiUri">MDI URI where MDI in this case is the managed device. URI taken from the MDI_identity.</param>
        /// <param name="activeToken">Property Filter token.</param>
        /// <param name="properties">Assets property description array.</param>
        void SetDesiredPropertiesByProvider( URI mdiUri, Token activeToken, PropertyDescription[] properties );

        /// <summary>
        /// Retrieves notification messages from the AssetService for events that occur on those assets.
        /// </summary>
        /// <param name="uriLocations">The asset URIs for which to register for asset events.</param>
        /// <param name="callbackUrl">The URL where the AssetService should send notification messages.</param>
        /// <param name="assetEvent">The asset event type to subscribe to.</param>
        /// <returns>An identifying token for the list of asset URIs used in the call. This token should be used in subsequent calls involving the asset token list.</returns>
        Token SubscribeToAssetEvents(URI[] uriLocations, string callbackUrl, ASSET_EVENT_TYPE assetEvent);


        /// <summary>
        /// Delete an asset given a URN. The is for ENPS offline. It will delete all assets which have the same URN. 
        /// The assets are specified using their Globally Unique Identifier, or GUID. 
        /// </summary>
        /// <param name="urn">Uniform Resource Name</param>
        void DeleteAsset(URN urn);
        /// <summary>
        /// Delete online media content only.
        /// </summary>
        /// <param name="urn">Uniform Resource Name</param>
        void DeleteOnlineMaterial(URN urn);
        /// <summary>
        /// Delete proxies only.
        /// </summary>
        /// <param name="urn">Uniform Resource Name</param>
        void DeleteProxy(URN urn);
        /// <summary>
        /// Delete any asset location given the URNand the URIs.
        /// </summary>
        /// <param name="urn">Uniform Resource Name</param>
        /// <param name="uris">Uniform Resource Identities</param>
        void DeleteURI(URN urn, URI[] uris);

        /// <summary>
        /// Gets all share locations in the system.
        /// </summary>
        /// <param name="domain">domain</param>
        /// <returns>An array of URI holding the share locations.</returns>
        URI[] GetSharedLocations(URI domain);
    }
}
