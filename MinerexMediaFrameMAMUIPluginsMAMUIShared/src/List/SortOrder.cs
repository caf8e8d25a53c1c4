/*
 * None is 0 and the default, ahead of Ascending and Descending.
 */
using System.Collections.Generic;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	public enum SortOrder
	{
		None,

		Ascending,

		Descending
	}
}
