using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Raised when a keyword is selected in the Clip Player
    /// </summary>
    public delegate void KeywordSelectedInClipPlayer(KeywordInfo keyword);
}
