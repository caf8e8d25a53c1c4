using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Event handler event for Keyword Updated.
    /// </summary>
    public delegate void KeywordUpdatedEventHandler(KeywordInfo keyword);
}
