namespace Minerex.MediaFrame.Asset
{
    /// This interface contains the event handlers and object model to receive event notifificaiton when a asset has been add/changed or deleted.
    /// <remarks>
    /// The implementation of this interface is platform-specific so we can leverage platform services that might even use platform
    /// specific notification mechanisms.
    /// </remarks>
    public interface INTFSAssetNotificiation
    {
        /// Called when an asset is created.
        /// <param name="path">This is the full path to the asset that has been created. e.g. C:\Minerex\MediaFrame\Asset\Show\Block\Segment1.mpg</param>
        /// <remarks>
        /// If the asset is filtered out becuase it does not have proper metadata to correctlry describe an asset to the 
        /// system, then a null URI is returned.
        /// </remarks>
        /// <returns>The entire uri reperesentation of the path</returns>
        URI AssetCreated( string path );
        
        /// Called when an asset is deleted.
        /// <param name="path">This is the full path to the asset that has been deleted. e.g. C:\Minerex\MediaFrame\Asset\Show\Block\Segment1.mpg</param>
        void AssetDeleted( string path );
        
        /// Called when an asset is renamed.
        /// <param name="oldPath">the full path of the asset before the rename occurred.</param>
        /// <param name="newPath">the full path of the asset after the rename occurred.</param>
        URI AssetRenamed( string oldPath, string newPath);
    }
}
