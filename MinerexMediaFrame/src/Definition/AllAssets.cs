/*
 * Gathers the asset types of ten asset families into one array by appending each family's
 * GetAllRegisteredTypes result in a fixed order, NTFS first and NRCS last. Entries keep that order
 * and nothing is de-duplicated, so a type listed by two families appears twice.
 */
namespace Minerex.MediaFrame.Definition
{
    /// <summary>
    /// Pseudo-enumeration of all registered asset types.
    /// </summary>
	public class AllAssets
	{
        /// <summary>
        /// Returns all registered asset types.
        /// </summary>
		public static RegisteredType[] GetAllRegisteredTypes()
		{
			System.Collections.Generic.List<RegisteredType> returnedTypes = new System.Collections.Generic.List<RegisteredType>();

			returnedTypes.AddRange(NTFSAssets.GetAllRegisteredTypes());
			returnedTypes.AddRange(Metadata.GetAllRegisteredTypes());
			returnedTypes.AddRange(EDLAssets.GetAllRegisteredTypes());
			returnedTypes.AddRange(NewsAssets.GetAllRegisteredTypes());
			returnedTypes.AddRange(ProxyAssets.GetAllRegisteredTypes());
			returnedTypes.AddRange(MSeriesAssets.GetAllRegisteredTypes());
			returnedTypes.AddRange(ProfileAssets.GetAllRegisteredTypes());
			returnedTypes.AddRange(ArchiveAssets.GetAllRegisteredTypes());
			returnedTypes.AddRange(K2Assets.GetAllRegisteredTypes());
			returnedTypes.AddRange(NRCSAssets.GetAllRegisteredTypes());

			// ToArray copies the list, so each call returns its own array.
			return returnedTypes.ToArray();
		}
	}
}
