using System;

namespace Minerex.MediaFrame.Asset
{
	/// <summary>
    /// Interfaces for editable media operations. Not all services and devices
    /// support such capabilities. In such case, a client should not call
    /// any methods on this interface.
	/// </summary>
	public interface IEditableMediaAssetService
	{
        /// <summary>
        /// Gets the desired editable media service capbilities of a device 
        /// managed by a MDI.
        /// </summary>
        /// <param name="mdiUri">The MDI of a managed device.</param>
        /// <returns>A capability flag defining the editable media 
        /// capabilities of that managed device. A return value of
        /// EDITABLE_MEDIA_SERVICE_NONE because the AssetService does
        /// not support editable media features, or because the service that
        /// the AssetService returned this capability flags from does not
        /// expose any editable media capabilities.</returns>
        EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG GetEditableMediaCapabilities(URI mdiUri);

		/// <summary>
		/// Implements Consolidate asset operation. This call to an
		/// asset photo-copies the contents of the asset to a
		/// newly created asset. This operation is supported by
		/// asset manager services that expose more than one strategy to 
		/// store/use asset content.
        /// IF the bMaintainIdentity flag is set, then the networkedMediaService will attempt to return a new asset
        /// that maintains the same MDIP server identiy or the same asset id.
		/// </summary>
		/// <param name="uriAsset">URI of the asset to copy</param>
        /// <param name="bMaintainIdentity">when set to true, NMS implementations should attempt to 
        /// maintain asset MDIP and Asset ID.</param> 
		void Consolidate( URI uriAsset, bool bMaintainIdentity );

		/// <summary>
		/// Implements the CreateReferencingObject as defined by NMWG.
		/// </summary>
		/// <param name="uriOriginalAsset">Source asset</param>
        /// <param name="location">Location/asset ID of the asset to be created.</param>
		/// <param name="newName">Name of the asset to be created.</param>
		/// <param name="MarkedArea">The marked area of the source asset</param>
        /// <param name="bRename">when set to true, any instance of marking in name of original asset is renamed to the new asset name</param>
        /// <returns>
        /// Returns the Uri of the created object.
        /// </returns>
		URI CreateReferencingObject( URI uriOriginalAsset, string location, string newName, TemporalSegment MarkedArea, bool bRename);

        /// <param name="uriAsset">API Object URI that.  The asset may be an editable media asset or a proxy asset.</param>
        void SetMarkIn(URI uriAsset, TemporalPoint MarkIn);
        /// <summary>
        /// Sets the mark-out point of the asset. It pairs with SetMarkIn.
        /// </summary>
        void SetMarkOut(URI uriAsset, TemporalPoint MarkOut);
        /// <summary>
        /// Sets both marks at once from a temporal segment.
        /// </summary>
        void SetMarks(URI uriAsset, TemporalSegment MarkedArea);
	}
} // namespace
