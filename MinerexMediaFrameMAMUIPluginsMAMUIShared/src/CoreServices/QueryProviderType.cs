/*
 * Three-member enum; LocalDatabase is 0, so it is the default.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    public enum QueryProviderType
    {
        LocalDatabase,
        RemoteDatabase,
        Device
    }
}
