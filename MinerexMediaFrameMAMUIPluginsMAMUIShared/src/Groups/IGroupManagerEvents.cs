using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
	/// <summary>
	/// Group event notifications
	/// </summary>
	[ComVisible(true)]
	[Guid("8002F1AD-1259-4595-B555-9100E8739CAB")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IGroupManagerEvents 
	{
		/// <summary>
		/// A new group has been added
		/// </summary>
		event GroupAddedEventHandler OnGroupAdded;

		/// <summary>
		/// A group has been removed
		/// </summary>
		event GroupRemovedEventHandler OnGroupRemoved;

		/// <summary>
		/// A group has been renamed
		/// </summary>
		event GroupRenamedEventHandler OnGroupRenamed;

		/// <summary>
		/// A group has been marked as persistent
		/// </summary>
		event GroupPersistenceChangedEventHandler OnGroupPersistenceChanged;

		/// <summary>
		/// A group's contents has changed (members added or removed)
		/// </summary>
		event GroupContentsChangedEventHandler OnGroupContentsChanged;
	}
}
