namespace Minerex.MediaFrame.Asset
{
	/// <summary>
	/// Interface for the AssetService.
	/// </summary>
	public interface IAssetService : IAssetProperty, IAssetBase
	{	
		/// <summary>
		/// Performs the next explore in a series of asynchronous explore calls.  The callback URL
		/// must support the IAssetResponseHandler interface.
		/// </summary>
		/// <param name="activeExploreToken">This is an existing (active) search token that was 
		/// returned from the InitExplore method  </param>
		/// <param name="maxResults">The maximum number of matches </param>
		/// <param name="callbackUrl">The URL that the asset service should use to call ExploreNext 
		/// method (see Remarks). </param>
		void ExploreNext( ExploreToken activeExploreToken, uint maxResults, 
			string callbackUrl );

		/// <summary>
		/// Performs the next explore in a series of asynchronous explore calls.  The callback URL
		/// must support the IAssetResponseHandler interface.
		/// </summary>
		/// <param name="activeExploreToken">This is an existing (active) search token that was 
		/// returned from the InitExplore method  </param>
		/// <param name="maxResults">The maximum number of matches </param>
		/// <param name="autoResponseIntervalInSeconds">Number of seconds to wait between sending asynchronous 
        /// responses sent via the callback..</param>
		/// <param name="callbackUrl">The URL that the asset service should use to call ExploreNext 
		/// method (see Remarks). </param>
        void ExploreNext(ExploreToken activeExploreToken, uint maxResults,
			int autoResponseIntervalInSeconds, string callbackUrl );
        
        /// <summary>
        /// Gets a list of host names by which the target managed device can be accessed. 
        /// </summary>
        /// <returns>An array of strings holding the host names which the managed device can be accessed by.</returns>
        string[] GetDeviceHostNames();
        
        /// <summary>
        /// Updates the resolver with any URIs given in the SetProperties call that
        /// point to a valid asset. Bad URIs are filtered.
        /// </summary>
        /// <param name="uri">URI to resolve</param>
        void UpdateResolver(URI uri);

        /// <summary>
        /// Determines whether the domain has been created
        /// </summary>
        /// <returns>true if domain is available or false if 
        /// domain is offline</returns>
        bool IsManagedDeviceOnline();

        /// <summary>
        /// Retrieves notification messages from the AssetService for events that occur on those assets.
        /// </summary>
        /// <param name="callBackUrl">The URL where the AssetService should send notification messages.</param>
        /// <param name="assetEvent">The asset event type to subscribe to.</param>
        /// <returns>An identifying token for the URI used in the call.
        ///This token should be used in subsequent calls to unsubscribe.</returns>
        Token SubscribeToAssetEvents(string callBackUrl, ASSET_EVENT_TYPE assetEvent);
	}
} // namespace
