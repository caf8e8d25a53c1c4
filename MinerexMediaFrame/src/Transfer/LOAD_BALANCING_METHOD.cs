using System;
namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// LOAD_BALANCING_METHOD enumeration.
	/// </summary>
	[Serializable]
	public enum LOAD_BALANCING_METHOD
	{
		/// <summary>
		/// No load balancing.
		/// </summary>
		NONE,

		/// <summary>
		/// Load balance by MediaFrame domain.
		/// </summary>
		MEDIAFRAME,

		/// <summary>
		/// Load balance by device.
		/// </summary>
		DEVICE
	}
}
