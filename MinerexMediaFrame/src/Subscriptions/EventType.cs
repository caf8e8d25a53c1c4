using System;
namespace Minerex.MediaFrame.Subscriptions
{
	/// <summary>
	/// The EventType enumeration is used to determine which event type a MediaFrameEvent represents.
	/// </summary>
	[Serializable]
	public enum EventType
	{
		// Event types

		///<summary>
		/// An Ask Event. In reponse to this event, you would call IResolver.UrnToUri.
		/// </summary>
		Ask,

		/// <summary>
		/// Asset Event.
		/// </summary>
		Asset,

		/// <summary>
		/// Transfer Event.
		/// </summary>
		Transfer,

		/// <summary>
		/// Resolver Event.
		/// </summary>
		Resolver,

		/// <summary>
		/// Proxy Event.
		/// </summary>
		Proxy,

		/// <summary>
		/// Metadata Event.
		/// </summary>
		Metadata,

		/// <summary>
		/// Script Event.
		/// </summary>
		Script,

		/// <summary>
		/// Admin Event.
		/// </summary>
		Admin,

		/// <summary>
		/// Other Event.
		/// </summary>
		Other
	}
}
