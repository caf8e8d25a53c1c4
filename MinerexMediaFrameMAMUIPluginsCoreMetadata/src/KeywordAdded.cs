/*
 * Callback type carrying a keyword's in point as an image time reference, plus its out point.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

    public delegate void KeywordAdded(ImageVideoTimeReference keywordInPoint, VideoTimeReference keywordOutPoint);
}
