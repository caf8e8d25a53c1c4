using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Interface for the Media Frame information store (MFIS) holding information about
    /// asset  relationships in the system.
    /// </summary>
    public interface IMFAsset
    {
        /// <summary>
        /// Delete an asset given a URN. This is for ENPS offline.  
        /// It will delete all assets which have the same URN.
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
    }
} // namespace
