using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings
{
    #region SettingsServerErrorEventArgs

    /// <summary> This event will be raised when ever an error occurs related to MAM plugin when connecting to settings server </summary>
    public class SettingsServerErrorEventArgs : EventArgs
    {
        // ************************************************** Data ******************************************************
        #region Data
        public String _message;
        #endregion

        // *********************************************** Constructor **************************************************
        #region Constructor
        public SettingsServerErrorEventArgs( String message )
            : base()
        {
            // The message is kept as given, including null, and is exposed as a public field
            // rather than a property.
            _message = message;
        }

        #endregion
    }
    #endregion

}
