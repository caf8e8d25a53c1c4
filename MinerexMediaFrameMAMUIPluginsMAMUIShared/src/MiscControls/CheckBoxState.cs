/*
 * Flags enum where Indeterminate sets both bits, value 0x3.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    [Flags()]
    public enum CheckBoxState
    {
        Unchecked       = 0x1,
        Checked         = 0x2,
        Indeterminate   = Unchecked | Checked
    }
} 
