using Minerex.MediaFrame.Asset;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    /// <summary>
    /// Event handler for Synchronize action
    /// </summary>
    public delegate void SynchronizeHandler(AssetInfo physicalAssetToSynchronize);
}
