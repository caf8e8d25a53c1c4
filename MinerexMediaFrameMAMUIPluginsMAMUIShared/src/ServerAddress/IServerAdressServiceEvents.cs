using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress
{
    /// <summary>
    /// Events raised by the server address service
    /// </summary>
    [Guid("E4CA1E63-CC5D-4953-940F-67B7DD44D25C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IServerAdressServiceEvents
    {
        /// <summary>
        /// The server address has changed
        /// </summary>
        [DispId(1)]
        void ServerAddressChanged(Object sender, ServerAddressChangedEventArgs args);
    }
}
