namespace Minerex.MediaFrame.Transfer
{
	using System;

	/// <summary>
	/// TRANSFER_FLAG enumeration.
	/// </summary>
	[Serializable()]
	[Flags]
	public enum TRANSFER_FLAG
	{
		/// <summary>
		/// No flags.
		/// </summary>
		NO_FLAGS = 0x00,

		/// <summary>
		/// Transfer should be auto-renamed if target exists.
		/// </summary>
		AUTO_RENAME = 0x01,

		/// <summary>
		/// Transfer is a move. Delete source after successful transfer.
		/// </summary>
		DELETE_SOURCE_AFTER_TRANSFER = 0x02
  	}
}
