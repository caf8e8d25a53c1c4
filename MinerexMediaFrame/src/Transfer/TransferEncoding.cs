using System;
namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// TransferEncoding enumeration
	/// </summary>
	[Serializable()]
	[Flags]
	public enum TransferEncoding
	{
		/// <summary>
		/// None.
		/// </summary>
		None = 0x00,

		/// <summary>
		/// ASCII encoding.
		/// </summary>
		ASCII = 0x01,

		/// <summary>
		/// Unicode encoding
		/// </summary>
		Unicode = 0x02,

		/// <summary>
		/// UTF7 encoding
		/// </summary>
		UTF7 = 0x04,

		/// <summary>
		/// UTF8 encoding.
		/// </summary>
		UTF8 = 0x08
	}
}
