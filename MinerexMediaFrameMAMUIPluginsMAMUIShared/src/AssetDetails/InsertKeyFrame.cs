/*
 * Delegate receiving one ImageVideoTimeReference and returning nothing, named InsertKeyFrame.
 */
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
	public delegate void InsertKeyFrame(ImageVideoTimeReference ivtr);
}
