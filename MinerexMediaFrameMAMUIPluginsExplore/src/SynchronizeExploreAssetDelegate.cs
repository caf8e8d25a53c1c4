using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// Delegate for <see cref="SynchronizeExploreAsset" /> event.
    /// </summary>
    /// <param name="sender">Object generating the event.</param>
    /// <param name="asset">The item being sycnhronized. This parameter is NULL when the
    /// item no longer exists.</param>
    public delegate void SynchronizeExploreAssetDelegate(object sender, object asset);
}
