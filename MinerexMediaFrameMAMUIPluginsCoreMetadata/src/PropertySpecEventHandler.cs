/*
 * Event handler type taking a sender and property spec event arguments.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
