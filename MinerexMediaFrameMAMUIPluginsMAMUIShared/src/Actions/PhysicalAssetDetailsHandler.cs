using Minerex.MediaFrame.Asset;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
	/// <summary>
	/// Event handler event for Physical Asset Details.
	/// </summary>
	public delegate void PhysicalAssetDetailsHandler(AssetInfo assetInfo);
}
