using System;
namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// Transfer priority.
	/// </summary>
	[Serializable]
	public enum PriorityEnum
	{
		/// <summary>
		/// Highest priority transfer.
		/// </summary>
		TimeCritical,
		/// <summary>
		/// High priority transfer.
		/// </summary>
		High,
		/// <summary>
		/// Above normal priority transfer.
		/// </summary>
		AboveNormal,
		/// <summary>
		/// Normal priority transfer.
		/// </summary>
		Normal,
		/// <summary>
		/// Below normal priority transfer.
		/// </summary>
		BelowNormal,
		/// <summary>
		/// Low priority transfer.
		/// </summary>
		Low
	};
}
