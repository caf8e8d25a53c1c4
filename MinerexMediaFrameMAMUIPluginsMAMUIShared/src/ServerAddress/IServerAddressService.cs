using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress
{
    /// <summary>
    /// Used to manage the server address
    /// </summary>
    [Guid("0CFE458C-2DE9-4992-A2F3-C0FB110D7DAC")]
    public interface IServerAddressService
    {
        /// <summary>
        /// Sets the server address
        /// </summary>
        void SetServerAddress(string serverAddress);

        /// <summary>
        /// Sets the default address to use... storeAddress and LoadServerAddress() will attempt to use this address
        /// before looking at things like the mmam registry key.  If they fail to find a valid address then LoadServerAddress()
        /// will use this default instead.
        /// </summary>
        void SetDefaultServerAddress(string defaultServerAddress);

        /// <summary>
        /// Gets the server address
        /// </summary>
        string GetServerAddress();

        /// <summary>
        /// Stores the curretn server address to registry and user settings
        /// </summary>
        void StoreServerAddress();

        /// <summary>
        /// Load teh server address from registry and user settings
        /// </summary>
        void LoadServerAddress();

        /// <summary>
        /// Shows a dialog to the user to ask for an address
        /// </summary>
        void GetServerAddressFromUser(bool storeAddress);

        /// <summary>
        /// determines how long we will wait before consider the server unreachable
        /// </summary>
        int Timeout { get; set; }
    }
}
