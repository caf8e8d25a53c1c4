using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
    /// <summary>
    ///  Specifies the display modes of asset lists
    /// </summary>
    [ComVisible(true)]
    public enum AssetListDisplayMode
    {
		/// <summary>
		/// Unknown is 0, the default when no mode is set.
		/// </summary>
		Unknown,

		Details,

		Thumbnail,

        TiledThumbnail
    }
}
