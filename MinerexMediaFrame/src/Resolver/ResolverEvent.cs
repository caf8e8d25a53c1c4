using System;

namespace Minerex.MediaFrame.Resolver
{
	/// <summary>
	/// Values follow declaration order, so reordering changes the value sent for each event.
	/// </summary>
	[Serializable]
	public enum UriEvent
	{
		/// <summary>
		/// These are URI changes, separate from the resolver events below.
		/// </summary>
		UriAdded,
		UriRenamed,
		TemporalReferenceUpdated,
		UriDeleted
	}

	// <summary>
	//  Resolver Events 
	// </summary>
	[Serializable()]
	public enum ResolverEvent
	{
		/// <summary>
		/// Fired when the URI associated with a URN has been modified or removed.
		/// </summary>
		UriModified,

		/// <summary>
		/// Fired when the URN has been removed from Resolver.
		/// </summary>
		UrnDeleted
	}
}
