/*
 * Parameterless callback type for a set-to-current-frame notification.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    public delegate void SetToCurrentFrame();
}
