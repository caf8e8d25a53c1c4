using System;
namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// The TransferState enumeration is the primary tracking method of the overall
	/// progress of a transfer.
	///
	/// The TransferState property of a Transfer Subscription, as well as the TransferStateChange
	/// event both indicate the most common ways to determine how far along the transfer is.
	/// </summary>
	[Serializable()]
	public enum TransferState
	{
		/// <summary>
		/// The Transfer is waiting to be processed in its Resolver's / Controller's queue.
		/// </summary>
		PENDING,

		/// <summary>
		/// The Transfer is waiting in a Transfer Engine's internal queue.
		/// </summary>
		QUEUED,

		/// <summary>
		/// The Transfer Engine is attempting to start the transfer.
		/// </summary>
		SUBMITTING,

		/// <summary>
		/// The transfer is in progress.
		/// </summary>
		TRANSFERRING,

		/// <summary>
		/// The transfer is ended with an ERROR.
		/// </summary>
		ERROR,

		/// <summary>
		/// The transfer ended successfully.
		/// </summary>
		DONE,

		/// <summary>
		/// The Transfer is paused.
		/// </summary>
		PAUSED,

		/// <summary>
		/// The Transfer ended because cancellation occurred.
		/// </summary>
		CANCELLED,

		/// <summary>
		/// No information regarding this transfer's state is available for the Transfer Engine.
		/// </summary>
		UNKNOWN
	}
}
