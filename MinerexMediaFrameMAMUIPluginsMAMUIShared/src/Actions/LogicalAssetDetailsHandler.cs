using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
	/// <summary>
	/// Event handler event for Logical Asset Details.
	/// </summary>
	public delegate void LogicalAssetDetailsHandler(LogicalAsset logicalAsset);
}
