namespace Minerex.MediaFrame.Asset
{
	using Minerex.MediaFrame.Subscriptions;

	/// <summary> 
    /// Interface which defines how notification messages will be sent by the AssetService.
    /// </summary>
	public interface IAssetResponseHandler
	{
        /// <summary>
        /// This method receives one time response messages from the AssetService.
        /// </summary>
        /// <param name="exploreToken">This is the token that was originally returned from the initial explore end explore methods.</param>
        /// <param name="assetInfos">An array of AssetInfos, corresponding to assets found at that URI.</param>
        void OnExploreNext( ExploreToken exploreToken, AssetInfo[] assetInfos );

        /// <summary>
        /// This method receives a response indicating that all exploration has completed.
        /// </summary>
        /// <param name="exploreToken">The subscription token used in the original InitExplore call.</param>
		void OnExploreEnd(ExploreToken exploreToken);

        /// <summary>
        /// Reports an error for the explore identified by the token, with a human-readable message.
        /// </summary>
        void OnExploreError(ExploreToken exploreToken, string errorMsg);

		/// <summary>
		/// Receives notifications from the AssetService that a particular asset 
		/// has been updated and include metadata describing the update.
		/// </summary>
		/// <param name="assetEvents">This is an array of AssetEvent objects.  Multiple events are
        /// communicated only when the state of multiple assets on the same subscription changes.</param>
		void OnAssetUpdate( AssetEvent[] assetEvents );
	}
} // namespace
