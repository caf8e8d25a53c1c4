using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

namespace Minerex.MediaFrame.MAMUIPlugins.MDIMetadata
{
    /// <summary>
    /// What the asset details controller calls on the MDI metadata view: show the
    /// properties of a physical asset (an AssetInfo).
    /// A detail view: the controller keeps it by URI among its IMAMUIAssetDetailsControls.
    /// </summary>
    public interface IMDIMetadataControl : IMAMUIAssetDetailsControl
    {
        void Load(object assetInfo);
    }
}
