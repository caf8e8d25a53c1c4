using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings
{
    /// <summary>
    /// Events raised by the settings service
    /// </summary>
    [Guid("ED7808B0-B258-4c4c-A653-A168C2766338")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISettingsServiceEvents
    {
        /// <summary>
        /// The settings server reported an error
        /// </summary>
        [DispId(1)]
        bool SettingsServerError(Object sender, SettingsServerErrorEventArgs args);
    }
}
