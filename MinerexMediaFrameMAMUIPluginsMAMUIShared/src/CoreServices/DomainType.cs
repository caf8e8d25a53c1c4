/*
 * Two-member enum: Local is 0 and Remote is 1 by default.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    public enum DomainType
    {
        Local,
        Remote,
    }
}
