namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Interface for the Proxy asset notification from the Proxy Manager to the Asset Manager
    /// </summary>
    public interface IProxyAssetNotificiation
    {
        /// <summary>
        /// Proxy created notification
        /// </summary>
        /// <param name="uri">URI of the asset that has been created. e.g. {URN:UMID:1234567890/2B?mdip=codename}c:\minerex\mediaframe\asset\Show\Library\ClipB.mpg</param>
        void AssetCreated(URI uri);

        /// <summary>
        /// Proxy deleted notification.
        /// </summary>
        /// <param name="uri">URI of the asset that has been deleted. e.g. {URN:UMID:1234567890/2B?mdip=codename}c:\minerex\mediaframe\asset\Show\Library\ClipB.mpg</param>
        void AssetDeleted(URI uri);

        /// <summary>
        /// Proxy renamed notification
        /// </summary>
        /// <param name="oldUri">URI of the asset before having been renamed. e.g. {URN:UMID:1234567890/2B?mdip=codename}c:\minerex\mediaframe\asset\Show\Library\ClipB.mpg</param>
        /// <param name="newUri">URI of the asset after having been renamed. e.g. {URN:UMID:1234567890/2B?mdip=codename}c:\minerex\mediaframe\asset\Show\Library\ClipB.mpg</param>
        void AssetRenamed(URI oldUri, URI newUri);
    }
}
