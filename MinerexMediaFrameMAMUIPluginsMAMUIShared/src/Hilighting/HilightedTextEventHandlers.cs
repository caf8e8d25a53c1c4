/*
 * Parameterless void delegate; handlers receive no details of the change.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting
{
    public delegate void HilightChangedHandler();
}
