using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

namespace Minerex.MediaFrame.MAMUIPlugins.ComponentSelector
{
    /// <summary>
    /// What the asset details controller calls on the component selector: one tab per
    /// component of the asset passed in, an AssetInfo or a LogicalAsset.
    /// </summary>
    public interface IComponentSelectorControl : IMAMUIManagedMenuControl
    {
        void LoadPhysicalAsset(object physicalAssetObj);
        void LoadLogicalAsset(object logicalAssetObj);
    }
}
