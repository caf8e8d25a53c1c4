using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress
{
    /// <summary>
    /// Summary description for ServerAddressService
    /// </summary>
    [GuidAttribute("CEE10AFC-1F7B-4040-A1A1-9482872E0591")]
    [ComSourceInterfaces(typeof(IServerAdressServiceEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public partial class ServerAddressService : IServerAddressService
    {
        #region Private Members
        private const string ISOLATED_FILE_NAME = "MediaFrameServerAddress.txt";

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static volatile ServerAddressService instance;

        /// <summary>
        /// Private member variable to hold the event delegates (handlers)
        /// Used for the ServerAddressChanged event.
        /// </summary>
        private ServerAddressChangedEventHandler m_serverAddressChangedHandlers;

        /// <summary>
        /// Private member variable to hold the IP address server
        /// </summary>
        private string m_serverAddress;

        /// <summary>
        /// Private member variable to hold the default IP address server
        /// </summary>
        private string m_defaultServerAddress;

        /// <summary>
        /// Private member variable to hold the seconds allowed for check to contact server
        /// </summary>
        private int m_timeout;
        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Static method to retrieve the singleton instance
        /// If one doesn't exist, it's created. If one does exist, then the instance is returned.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public static ServerAddressService GetInstance()
        {
            // Double-checked locking: the volatile field lets the unlocked read skip the lock once
            // the instance exists, and the second check inside the lock stops two threads from
            // both creating one.
            if (instance == null)
            {
                // Locking on the Type object means any other code that locks the same type shares
                // this lock.
                lock (typeof(ServerAddressService))
                {
                    if (instance == null)
                    {
                        instance = new ServerAddressService();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Cleans up everything when called from PlugInServices
        /// </summary>
        public void Cleanup()
        {
            // Reset the server address 
            ServerAddress = "";

            // Fire the ServerAddressChanged event
            if (null != m_serverAddressChangedHandlers)
            {
                // The event carries the address after setter normalisation, here the empty string.
                ServerAddressChangedEventArgs args = new ServerAddressChangedEventArgs(ServerAddress);
                m_serverAddressChangedHandlers(this, args);
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ServerAddressService()
        {
            // Synchronize the culture of the current thread with the thread from main DLL that called LoadServerAddress
            // when the dialog box were created.
            Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture ;

            ServerAddress = string.Empty;
            m_defaultServerAddress = string.Empty;
        }

        /// <summary>
        /// Default Destructor
        /// </summary>
        ~ServerAddressService()
        {
            // Clearing the static reference, when it points to this instance, lets the next
            // GetInstance call create a fresh instance.
            if (ReferenceEquals(instance, this))
            {
                instance = null;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the server address
        /// </summary>
        public string GetServerAddress()
        {
            return ServerAddress;
        }

        /// <summary>
        /// Sets the default server address
        /// </summary>
        public void SetDefaultServerAddress(string defaultServerAddress)
        {
            m_defaultServerAddress = defaultServerAddress;
        }

        /// <summary>
        /// Sets the server address
        /// </summary>
        public void SetServerAddress(string serverAddress)
        {
            // Set the property
            ServerAddress = serverAddress;

            // Fire the ServerAddressChanged event
            if (null != m_serverAddressChangedHandlers)
            {
                // The handler field is read without the lock the event accessors take, so a
                // handler added or removed on another thread during this call may or may not be
                // invoked.
                ServerAddressChangedEventArgs args = new ServerAddressChangedEventArgs(ServerAddress);
                m_serverAddressChangedHandlers(this, args);
            }
        }

        /// <summary>
        /// Check that the address given is reachable and if it is a MediaFrameServer.
        /// </summary>
        /// <param name="proposedAddress">Server Address proposed</param>
        /// <returns>False if checked failed</returns>
        public static bool CheckAddress(string proposedAddress, out CheckAddressError error)
        {
            // Overwritten on every failing path; it stays Undefined only when the method returns
            // true.
            error = CheckAddressError.Undefined;

            // Address must not be null
            if (string.IsNullOrEmpty(proposedAddress))
            {
                error = CheckAddressError.EmptyAddress;
                return (false);
            }

            // The server must answer a ping
            if (!CanPing(proposedAddress))
            {
                error = CheckAddressError.NoPing;
                return (false);
            }

            // The server must also be running an ASK
            if (!CoreServices.AskService.IsMediaFrameServer(proposedAddress))
            {
                error = CheckAddressError.NoAsk;
                return (false);
            }

            return(true);
        }

        /// <summary>
        /// Loads the address of the server from isolated storage
        /// </summary>
        public void LoadServerAddress()
        {
            // The stored value goes through the setter, so a persisted "\\host" loads as "host". A
            // blank result opens the dialog and stores the new address when the user confirms a
            // changed one.
            ServerAddress = LoadServerAddressFromStore();
            if (string.IsNullOrEmpty(ServerAddress))
            {
                // Display the dialog
                GetServerAddressFromUser(true);
            }
        }

        /// <summary>
        /// Stores the address of the server to isolated storage
        /// </summary>
        public void StoreServerAddress()
        {
            SaveServerAddressToStore(ServerAddress);
        }

        /// <summary>
        /// Gets the address of the server from the user and (optionally) updates isolated storage
        /// </summary>
        /// <param name="storeAddress">True, to update the address in isolated storage</param>
        public void GetServerAddressFromUser(bool storeAddress)
        {
            // Get server address off the user
            string serverAddress = GetServerAddressFromUserHelper();

            // Do stuff, only if the server address changed.
            if (serverAddress == ServerAddress || string.IsNullOrEmpty(serverAddress))
            {
                return;
            }

            // Check Server address
            CheckAddressError error;
            // A failed check only warns the user; execution falls through and the address is still
            // set and stored. An EmptyAddress result cannot reach here because empty input has
            // already returned above.
            if (!CheckAddress(serverAddress, out error))
            {
                ShowCheckAddressError(serverAddress, error);
            }

            // Update the server address
            SetServerAddress(serverAddress);

            // Should we store it, too?
            if (storeAddress)
            {
                StoreServerAddress();
            }
        }

        /// <summary>
        /// Tells the user why the check of an address failed (no ping, or no ASK answering);
        /// other errors are not shown.
        /// </summary>
        public static void ShowCheckAddressError(string serverAddress, CheckAddressError error)
        {
            switch (error)
            {
                case CheckAddressError.NoPing:
                    MessageBox.Show(string.Format(Properties.Resources.ServerAddressError_Address_Unreachable, serverAddress),
                                   Properties.Resources.ServerAddressError_Address_Unreachable_Title,
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case CheckAddressError.NoAsk:
                    MessageBox.Show(string.Format(Properties.Resources.ServerAddressError_Unable_To_Contact_ASK, serverAddress),
                                   Properties.Resources.ServerAddressError_Unable_To_Contact_ASK_Title,
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Delegate (Event Handler) - used for the ServerAddressChanged event.
		/// 
		/// In this scenario we don't need a .NET Framework style event. 
		/// It's far easier to just use our own custom delegate.
		/// </summary>
		public delegate void ServerAddressChangedEventHandler(object sender, ServerAddressChangedEventArgs args);

		/// <summary>
		/// Custom delegate.
		/// </summary>
		public event ServerAddressChangedEventHandler ServerAddressChanged
		{
            // Synchronized accessors lock on this instance, serialising subscriptions against each
            // other but not against the raising code.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{ m_serverAddressChangedHandlers = (ServerAddressChangedEventHandler)System.Delegate.Combine( m_serverAddressChangedHandlers, value ) ;}
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{ m_serverAddressChangedHandlers = (ServerAddressChangedEventHandler)System.Delegate.Remove( m_serverAddressChangedHandlers, value ) ;}
		}
        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the address a the server from isolated storage
        /// </summary>
        private string LoadServerAddressFromStore()
        {
            string address = "";

            System.IO.IsolatedStorage.IsolatedStorageFile isolatedFile = null;
            try
            {
                try
                {
                    // The application-scoped machine store fails when no application identity is
                    // available, so the assembly-scoped machine store is used instead; load and
                    // save use the same fallback so they resolve to the same store.
                    isolatedFile = System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForApplication();
                }
                catch
                {
                    isolatedFile = System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForAssembly();
                }

                // Open existing file for reading
                using (System.IO.IsolatedStorage.IsolatedStorageFileStream stream =
                    new System.IO.IsolatedStorage.IsolatedStorageFileStream(ISOLATED_FILE_NAME,
                                                        System.IO.FileMode.Open,
                                                        System.IO.FileAccess.Read,
                                                        isolatedFile))
                {

                    using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                    {
                        // Only the first line is taken, matching the single WriteLine in
                        // SaveServerAddressToStore. A missing file throws on open and is swallowed
                        // below, leaving the result empty.
                        string line = reader.ReadLine();
                        if (line != null)
                        {
                            address = line;
                        }
                    }
                }

            }
            catch
            {
                // Unable to access isolated storage
            }
            finally
            {
                if (isolatedFile != null)
                {
                    isolatedFile.Dispose();
                }
            }

            return address;
        }

        /// <summary>
        /// Stores the address of the server in isolated storage
        /// </summary>
        private static bool SaveServerAddressToStore(string serverAddress)
        {
            System.IO.IsolatedStorage.IsolatedStorageFile isolatedFile = null;
            bool saved = true;
            try
            {
                try
                {
                    isolatedFile = System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForApplication();
                }
                catch
                {
                    isolatedFile = System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForAssembly();
                }

                // Create File for writing
                using (System.IO.IsolatedStorage.IsolatedStorageFileStream stream =
                    new System.IO.IsolatedStorage.IsolatedStorageFileStream(ISOLATED_FILE_NAME,
                                                        System.IO.FileMode.OpenOrCreate,
                                                        System.IO.FileAccess.ReadWrite,
                                                        isolatedFile))
                {

                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                    {
                        // Save line to file
                        writer.WriteLine(serverAddress);
                    }
                }
            }
            catch
            {
                // Unable to save to isolated storage
                saved = false;
            }
            finally
            {
                if (isolatedFile != null)
                {
                    isolatedFile.Dispose();
                }
            }

            return saved;
        }

        /// <summary>
        /// Allows the user to specify the address of the Media Frame Server
        /// </summary>
        /// <returns>A string containing the server address</returns>
        private string GetServerAddressFromUserHelper()
        {
            using (ServerAddressDialog dlg = new ServerAddressDialog())
            {
                if (!string.IsNullOrEmpty(ServerAddress))
                {
                    dlg.ServerAddress = ServerAddress;
                }
                else
                {
                    // With no current address the dialog is flagged to require a change, and the
                    // default address, when one was set, is offered as the starting value.
                    dlg.ForceChange = true;
                    if (!string.IsNullOrEmpty(m_defaultServerAddress))
                    {
                        dlg.ServerAddress = m_defaultServerAddress;
                    }
                }

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    return dlg.ServerAddress;
                }
            }

            // A cancelled dialog returns the unchanged current address, which the caller treats as
            // "no change".
            return ServerAddress;
        }

        /// <summary>
        /// Tells if the server address can be pinged or not
        /// </summary>
        /// <param name="serverAddress">The address of the server</param>
        /// <returns>True if the server address can be pinged</returns>
        private static bool CanPing(string serverAddress)
        {
            System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
            // Fixed at 500 ms; the Timeout property is not consulted here.
            int timeout = 500;
            try
            {
                // Send the ping request (to the host of a "host:port" address)
                System.Net.NetworkInformation.PingReply reply = pingSender.Send(serverAddress.Split(':')[0], timeout);
                return (reply.Status == System.Net.NetworkInformation.IPStatus.Success) ;
            }
            catch { }
            return (false);            
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Gets or Sets the IP address server
        /// </summary>
        private string ServerAddress
        {
            get
            {
                return m_serverAddress;
            }
            set
            {
                string address = value;
                // Strip off the leading two slashes if they are self-imposed
                if ((address.Length > 2) && (address.Substring(0, 2) == @"\\") )
                {
                    address = address.Substring(2);
                }
                m_serverAddress = address;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or Sets the time out specified by the caller
        /// </summary>
        public int Timeout
        {
            get
            {
                return m_timeout;
            }
            set
            {
                m_timeout = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Custom EventArgs class that we'll use to pass additional information to the ServerAddressChanged Event Handler.
    /// The CustomEventArgs class does nothing but encapsulate the new server address. 
    /// </summary>
    public class ServerAddressChangedEventArgs : System.EventArgs
    {
        private string m_serverAddress;

        public ServerAddressChangedEventArgs()
        {
            ServerAddress = "";
        }

        public ServerAddressChangedEventArgs(string serverAddress)
        {
            ServerAddress = serverAddress;
        }

        public string ServerAddress
        {
            get
            {
                return m_serverAddress;
            }
            set
            {
                m_serverAddress = value;
                // Strip off the leading two slashes if they are self-imposed
                if ((m_serverAddress.Length > 2) && (m_serverAddress.Substring(0, 2) == @"\\"))
                {
                    m_serverAddress = m_serverAddress.Substring(2);
                }
            }
        }
    }
}
