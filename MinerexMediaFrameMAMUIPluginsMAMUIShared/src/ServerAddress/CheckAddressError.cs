namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress
{
    /// <summary>
    /// Error code when passing a server address to a user when 
    /// parsing a server address fails or a connection cannot be made
    /// </summary>
    public enum CheckAddressError
    {
        /// <summary>
        /// Undefined is 0; EmptyAddress is for an empty address, NoPing and NoAsk for later
        /// failures.
        /// </summary>
        Undefined,

        EmptyAddress,

        NoPing,
        
        NoAsk
    }
}
