/*
 * Network kinds as single-bit flags that can be combined.
 */
using System;

namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// NETWORK_TYPE enumeration
	/// </summary>
	[Serializable()]
	[Flags]
	public enum NETWORK_TYPE
	{
		/// <summary>
		/// Unspecified is a set bit, so zero names no member.
		/// </summary>
		Unspecified = 0x01,

		IntraMachine = 0x02,

		Ethernet = 0x04,

		FibreChannel = 0x08
	}
}
