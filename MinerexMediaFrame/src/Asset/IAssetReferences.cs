using System.Runtime.Serialization.Formatters.Binary;

namespace Minerex.MediaFrame.Asset
{
	/// <summary>
	/// Interface for AssetManagers that want to expose inter-asset relationships.
	/// Clients using this interface should verify that it is supported on a given
	/// AssetManager using the CanCreateReferencingObject API.
	/// </summary>
	public interface IAssetReferences
	{
		/// <summary>
		/// Gets related material. This is for ENPS offline, and will return
		/// online media content only.
		/// </summary>
		/// <param name="forUri">Query URI</param>
        /// <param name="forUriTemporalUri">return the related asset based on the forUri</param>
		/// <param name="relatedAssets">return other related assets</param>
		void GetRelatedMaterial( URI forUri, 
			out TemporalURI forUriTemporalUri, out TemporalURI[] relatedAssets);
	}
} // namespace
