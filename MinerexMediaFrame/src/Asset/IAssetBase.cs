using System;
using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Base asset-store contract shared by IAssetService and IAssetManager. It covers renaming,
    /// deletion, paged exploration, containers and properties. The explore tokens it returns must
    /// be passed to EndExplore, after which they are no longer valid.
    /// </summary>
    public interface IAssetBase
    {
        /// <summary>
        /// Renames an asset using an old uri to find the asset
        /// and the a new uri that will replace the old uri.
        /// </summary>
        /// <param name="oldUri">Uri of the asset to be renamed.</param>
        /// <param name="newUri">Uri uri to replace old uri.</param>
        void Rename(URI oldUri, URI newUri);

        /// <summary>
		/// This method determines the asset can be deleted.  It can be thought of as a validator for 
		/// being able to delete an asset.
		/// </summary>
		/// <param name="uri">The URI of the item to be tested.</param>
		/// <returns>Returns true if the asset can be deleted and false is the asset cannot be deleted.</returns>
		bool CanDelete( URI uri );

		/// <summary>
		/// Deletes a particular asset or container.
		/// This tries to do an atomic transaction for deleting.  Because security issues may exist in trying to
		/// get to the underlying system, this is not always possible.  However we tried to make this an all or nothing
		/// transaction.
		/// </summary>
		/// <param name="uri">The URI of the item to be deleted</param>
        void Delete( URI uri );
		
		/// <summary>
        /// Initializes the exploration of the asset store, using default exploration options.
		/// </summary>
		/// <param name="uriToExplore">This is the uri of the point of explore.  If this Uri points to an asset (leaf) then only 
		///	an properties for that asset are returned by the explore methods. </param>
		/// <param name="registeredTypeFilter">This is the desired type of asset. IE, we only
		///	want to see Show assets, or Clip assets.   An empty type RegisteredType will ignore
		///	any types.</param>
        /// <returns>An explore token that will be used to call explore and the end explore methods. The explore token is
        /// not valid once it has been passed to the EndExplore method.</returns>
        ExploreToken InitExplore( URI uriToExplore, RegisteredType[] registeredTypeFilter );


        /// <summary>
        /// Initialize the exploration of the asset store, with options to only explore direct children
        /// of the given URI, or to search recursively down the file system.
        /// </summary>
        /// <param name="uriToExplore">The path to explore.</param>
        /// <param name="registeredTypeFilter">The types of assets to look for. If null, all asset types are returned.</param>
        /// <param name="recursive">If true, all child containers will be recursively scanned.</param>
        /// <returns>An ExploreToken to be used for subsequent calls to explore and end explore methods.</returns>
        ExploreToken InitExplore(URI uriToExplore, RegisteredType[] registeredTypeFilter, bool recursive);

        /// <summary>
        /// Validates that a token has been set up for use in calling explore APIs.
        /// </summary>
        /// <param name="token">The explore token to validate.</param>
        /// <returns>Returns true if the token is valid.</returns>
        bool ValidateToken( ExploreToken token );

		/// <summary>
		/// Gets the next results from an explore action. Note: explore does not care about the order 
		/// in which elements are explored.
		/// </summary>
		/// <param name="activeExploreToken">This is the (opaque) token that was returned from the explore init method.</param>
		/// <param name="maxResults">This is the maximum number of results to return.</param>
		/// <param name="assetInfos">This is the array of asset descriptions (asset name, uri, type, properties).  Some
		/// access rights may prevent access of this by an user.  
		/// 
		/// If the asset infos array comes back as zero length, then either there is 
		/// no data to return, the end of the explore set has been hit (i.e., there's no more data to return).  Or the
		/// connection to the store could have been dropped (i.e. connection closed between EXPLORE operations)
		/// or the connection could have been lost before the action completed.</param>
		/// <param name="thereIsMoreToExplore">This value returns true when an asset info array is successfully received but the connection
		/// could not send all of the candidates and so another explore needs to be completed. In all other conditions it returns False.</param>
		void ExploreNext( ExploreToken activeExploreToken, uint maxResults, out AssetInfo[] assetInfos, out bool thereIsMoreToExplore );

		/// <summary>
		/// Closes any underlying resources that were used by the explore action in progress.
		/// </summary>
		/// <param name="exploreToken">The explore token returned by the InitExplore method for this explore action</param>
		void EndExplore( ExploreToken exploreToken );

		/// <summary>
		/// Creates a child container beneath the parentURI with the desired container name.
		/// </summary>
		/// <param name="parentUri">This is the URI of the parent container in which to create the new container.  The parent container should be the uri of a container already created or the default containers within a managed directory.</param>
		/// <param name="containerName">This is the name of the desired container name to be created.  </param>
		/// <returns>This returns the URI of the newly created container.  If the container could not be created
		/// then an empty (null) container is returned.</returns>
		URI CreateContainer( URI parentUri, string containerName );

		/// <summary>
		/// This method determines if a container can be created in the parent domain.  It can be thought of as a validator for 
		/// the creation of a new container about to be attempted.
		/// </summary>
		/// <param name="parentUri">This is the URI of the parent container in which to test the create.</param>
		/// <returns>This return true is the container can be create in the container identified in the parentUri.  It returns false otherwise.</returns>
		bool CanCreateContainer( URI parentUri );
		
		/// <summary>
		/// Tests to see if a particular object exists at the desired URI location.
		/// </summary>
		/// <param name="uri">This is the URI of the desired Asset object.</param>
		/// <returns>This returns true if the object exists at the URI, otherwise it returns false.</returns>
		bool AssetExists( URI uri );

		/// <summary>
		/// Gets all of the asset property definitions for the target asset.
        ///
		/// This method uses all of the default options.  The purpose of the default options
		/// is to prevent simple to use implementations from being complicated.  Generally all the desired
        /// properties are returned.
		/// </summary>
		/// <param name="uri">The target asset for which to retrieve metadata</param>
		/// <returns>Array of PropertyDescription objects holding the desired asset properties.</returns>
		PropertyList GetProperties( URI uri );

        /// <summary>
        /// Returns a list of all asset properties for the target assed as premultiplied by a 
        /// property filter. This is useful if a limited list of properties is required.
        /// </summary>
        /// <param name="propertyFilterToken">A set of desired properties retrieved via GetDesriedProperties.</param>
        /// <param name="uri">Uri of an asset</param>
        /// <returns>Array of PropertyDescription objects holding the desired asset properties.</returns>
        PropertyList GetProperties( Token propertyFilterToken, URI uri );

        /// <summary>
        /// Sets asset properties based on the values in a given information object.
        /// </summary>
        /// <param name="uri">Uri of an asset</param>
        /// <param name="properties">list of properties for the target asset</param>
        void SetProperties(URI uri, PropertyList properties);

        /// <summary>
        /// Utility method to determine if an asset create is allowed given an incomming container.
        /// </summary>
        /// <param name="containerUri">URI of the target container</param>
        /// <param name="exceptionObj">returns null if asset create is allowed exception obj if not allowed</param>
        bool CanCreateObjectInContainer(URI containerUri, out Exception exceptionObj);

        /// <summary>
        /// Unsubscribes from asset events
        /// </summary>
        /// <param name="activeToken">Subscription token</param>
        void UnsubscribeFromAssetEvents(Token activeToken);

        /// <summary>
        /// Returns the characters that may not be used in an asset ID at the given URI.
        /// </summary>
        char[] InvalidIdCharacters(URI uri);
    }
} // namespace
