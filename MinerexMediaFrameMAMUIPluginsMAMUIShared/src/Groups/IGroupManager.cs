using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
    /// <summary>
    /// Management interface for asset grouping
    /// </summary>
    [ComVisible(true)]
    [Guid("6375365E-0214-401f-8798-BB1964D30E16")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    interface IGroupManager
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
        /// A groups contents has changed (one or more assets added or removed from the group)
        /// </summary>
        event GroupContentsChangedEventHandler OnGroupContentsChanged;

        /// <summary>
        /// Add the designated assets to an existing group (by name).
        /// </summary>
        void AddToExistingGroup(string groupName, object[] assets);

        /// <summary>
        /// Add the designated list of assets to a new group and get a name.
        /// </summary>
        void AddToNewGroup(object[] assets);

        /// <summary>
        /// Remove the designated assets out of a group (by name).
        /// </summary>
        void RemoveFromGroup(string groupName, object[] assets);

        /// <summary>
        /// Return a list of groups a user can pick from when choosing an existing group.
        /// </summary>
        string[] GetGroups(bool physical);

        /// <summary>
        /// Determine if the designated assets are already in one or more groups - returning
        /// those group names.
        /// </summary>
        string[] GetGroupMembership(object[] assets);

        /// <summary>
        /// Determine if at least one, but not all of the designated assets are in a group: returning
        /// those group names.
        /// </summary>
        string[] GetInverseGroupMembership(object[] assets);

        /// <summary>
        /// Do we have any subscribers listening to our group manager's events?
        /// </summary>
        bool HasSubscribers();

        /// <summary>
        /// Check if sssets are of the type that should be grouped.
        /// We may pass an array of mixed physicals and logicals.
        /// </summary>
        bool AreGroupableAssets(object[] assets);
    }
} 
