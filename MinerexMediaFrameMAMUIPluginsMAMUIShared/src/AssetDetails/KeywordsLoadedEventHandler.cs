using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Event that is called when keywords are loaded
    /// </summary>
    public delegate void KeywordsLoadedEventHandler(KeywordInfo[] keywords);
}
