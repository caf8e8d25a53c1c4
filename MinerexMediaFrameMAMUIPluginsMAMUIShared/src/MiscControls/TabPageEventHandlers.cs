/*
 * Three event signatures: a change handler taking TabPageChangeEventArgs, and closing and closed
 * handlers sharing TabCloseEventArgs.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    public delegate void TabPageChangeEventHandler(object sender, TabPageChangeEventArgs e);

    public delegate void TabPageClosingEventHandler(object sender, TabCloseEventArgs e);

    public delegate void TabPageClosedEventHandler(object sender, TabCloseEventArgs e);

}
