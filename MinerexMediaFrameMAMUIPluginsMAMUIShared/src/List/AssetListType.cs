using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	/// <summary>
	///  Specifies the types of asset lists
	/// </summary>
    [ComVisible(true)]
	public enum AssetListType
	{
		/// <summary>
		/// None is 0, the default for an unset list type.
		/// </summary>
		None,
		Physical,
		Logical,
		URI,
		TemporalURI,
	}
}
