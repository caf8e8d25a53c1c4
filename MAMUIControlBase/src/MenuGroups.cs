using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    /// <summary>
    /// The groups of a host's menu that a control can fill. Flags: a control offers a combination
    /// (GetAvailableMenuGroups), a host asks for a combination (GetMenuItems), and each menu item
    /// carries its single group in ToolStripItem.Tag.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    public enum MenuGroups
    {
        None = 0,
        File = 0x0001,
        Edit = 0x0002,
        Editing = 0x0004,
        View = 0x0008,
        Appearance = 0x0010,
        Selection = 0x0020,
        Nav = 0x0040,
        Operations = 0x0080,
        Print = 0x0100,
        Resource = 0x0200,
        RefreshButton = 0x0400,
        MoveUpDown = 0x0800,
        Actions = 0x1000,
        APNPath = 0x2000,
        AssetListViewModeGroup = 0x4000,
        All = 0x7FFF
    }
}
