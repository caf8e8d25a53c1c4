using System;

namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// TRANSFER_PROTOCOL enumeration
	/// </summary>
	[Serializable()]
	[Flags]
	public enum TRANSFER_PROTOCOL
	{
		/// <summary>
		/// Unspecified.
		/// </summary>
		Unspecified = 0x01,

		/// <summary>
		/// Local Transfer.
		/// </summary>
		LocalTransfer = 0x02,

		/// <summary>
		/// File Transfer Protocol.
		/// </summary>
		FTP = 0x04,

		/// <summary>
		/// Common Internet File System (SMB is an alternate term).
		/// </summary>
		CIFS = 0x08,

		/// <summary>
		/// Document Conformance.
		/// </summary>
		Conformance = 0x10,

		/// <summary>
		/// Encoding via GXF.
		/// </summary>
		EncodingViaGXF = 0x20
	}
}
