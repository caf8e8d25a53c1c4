/*
 * Four appearance styles; Normal is 0 and therefore the default.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    public enum TabAppearanceEX
    {
        Normal, 
        Button,
        FlatButton,
        FlatTab
    }
}
