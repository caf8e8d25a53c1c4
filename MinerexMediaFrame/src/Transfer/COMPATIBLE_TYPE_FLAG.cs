using System;

namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// COMPATIBLE_TYPE_FLAG enumeration.
	/// </summary>
	[Serializable()]
	[Flags]
	public enum COMPATIBLE_TYPE_FLAG
	{
		/// <summary>
		/// No Flags. Standard transfer.
		/// </summary>
		NO_FLAGS = 0x00,

		/// <summary>
		/// Transfer while source asset is still encoding.
		/// </summary>
		TRANSFER_WHILE_SOURCE_IS_ENCODING = 0x01,

		/// <summary>
		/// Partial media transfer.
		/// </summary>
		PARTIAL_TRANSFER = 0x02,

		/// <summary>
		/// Destination asset ID will be the same as the source.
		/// </summary>
		DESTINATION_ASSET_ID_SAME_AS_SOURCE = 0x04,

		/// <summary>
		/// Transfer will occur in active transfer control mode.
		/// </summary>
		ACTIVE_TRANSFER_CONTROL_MODE = 0x08,

		/// <summary>
		/// Transfer will occur in passive transfer control mode.
		/// </summary>
		PASSIVE_TRANSFER_CONTROL_MODE = 0x10,

		/// <summary>
		/// A partial transfer with a marks range limits the marks to the given range.
		/// </summary>
		MARKS_UPDATE_ON_PARTIAL_RESTORE = 0x20,

		/// <summary>
		/// Transfer can be paused.
		/// </summary>
		CAN_PAUSE = 0x40,

		/// <summary>
		/// Transfer can be cancelled.
		/// </summary>
		CAN_CANCEL = 0x80,

		/// <summary>
		/// Transfer supports auto-renaming of URIs
		/// </summary>
		AUTO_RENAME = 0x100
	}
}
