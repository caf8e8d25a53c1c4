/*
 * Parameterless void delegate; handlers get no data with the call.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	public delegate void MediaReloaded();
}
