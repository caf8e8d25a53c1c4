using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    /// <summary>Raised when focus enters a control; sender is the control.</summary>
    public delegate void ControlIsActive(object sender);

    /// <summary>Raised when focus leaves a control; sender is the control.</summary>
    public delegate void ControlIsInactive(object sender);

    /// <summary>Raised when the menu items a control offers have changed.</summary>
    public delegate void MenuUpdate(object sender);

    /// <summary>Raised at most every few seconds while a control receives messages.</summary>
    public delegate void ControlActive(object sender);

    /// <summary>
    /// A control whose menu items a host merges into its own menu bar: the host tracks the active
    /// control through OnControlIsActive/OnControlIsInactive and asks it for its items.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMAMUIManagedMenuControl
    {
        MenuGroups GetAvailableMenuGroups();

        ToolStripItem[] GetMenuItems(MenuGroups groups);

        event ControlIsActive OnControlIsActive;
        event ControlIsInactive OnControlIsInactive;
        event MenuUpdate OnMenuUpdate;
        event ControlActive OnControlActive;
    }
}
