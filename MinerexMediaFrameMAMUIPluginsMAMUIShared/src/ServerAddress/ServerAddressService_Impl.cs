using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress
{
    /// <summary>
    /// 	<para>
    /// Implementation of IServerAddressService
    ///</para>
    /// </summary>
    public partial class ServerAddressService : SharedObjectsBase, IServerAddressService
    {
    }
}
