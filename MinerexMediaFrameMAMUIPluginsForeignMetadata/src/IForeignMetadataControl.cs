using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

namespace Minerex.MediaFrame.MAMUIPlugins.ForeignMetadata
{
    /// <summary>
    /// What the asset details controller calls on the foreign metadata view: show the
    /// metadata XML, transformed by the given stylesheet, or by the view's own when it is null.
    /// A detail view: the controller keeps it by URI among its IMAMUIAssetDetailsControls.
    /// </summary>
    public interface IForeignMetadataControl : IMAMUIAssetDetailsControl
    {
        void Load(string xml, string transform);
    }
}
