namespace Minerex.MediaFrame.Asset
{
	/// <summary>
	/// Interface which defines how notification messages will be sent to
	/// a query service client when they use ... Find as opposed to Explore.
	/// </summary>
	public interface IQueryServiceResponseHandler
	{
		/// <summary>
		/// Called by a QUERY service to asynchronously send assets to a client.
		/// </summary>
		/// <param name="token">The query token of the find transaction that matches these assets.</param>
		/// <param name="assetInfos">The assets that matched on of the searches for the find sequence.</param>
		void OnFind( Token token, AssetInfo[] assetInfos );

		/// <summary>
		/// Called by a QUERY service to asynchronously to notify the client that
		/// the asynchronous find operation has completed. No more assets will be 
		/// communicated to the client.
		/// </summary>
		/// <param name="token">The query that has completed.</param>
		void OnFindEnd( Token token );

		/// <summary>
		/// Called by a QUERY service to asynchronously to notify the client that
		/// there has been a recoverable error in the asynchronous find operation. The client
		/// is expected to take some sort of action in response to this method call.
		/// </summary>
		/// <param name="token">The query that has an error</param>
		/// <param name="errorMsg">A human readable error message.</param>
		void OnFindError( Token token, string errorMsg );
	}
} // namespace
