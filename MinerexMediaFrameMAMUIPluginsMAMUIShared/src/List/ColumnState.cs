using System.Collections.Generic;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
	/// <summary>
	/// Specifies the state of columns
	/// </summary>
	public enum ColumnState
	{
		/// <summary>
		/// Normal is the default state at 0.
		/// </summary>
		Normal,

		Checked,

		Disabled
	}
}
