using System;
using System.Collections.Generic;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.Subscriptions;
using System.Threading;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Asset;


namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
    /// <summary>
    /// A singleton class representing a group manager.  It maintains a list of 
    /// all groups in the system and provides various operations on them.
    /// </summary>
    public class GroupsManager : IGroupManager // note lock order - settings service has to be locked before this class
    {
 
        /// <summary>
        /// An exception thrown if attempting to group assets with incompatible types.
        /// E.g., one cannot mix physical and logical groups.  For example,
        /// groups containing only logical assets may only have other logical assets 
        /// added to them, whereas a physical group may only have physical assets.
        /// </summary>
        public class AssetTypeMismatchException : Exception
        {           
            public AssetTypeMismatchException(Type assetType)
                : base("Specified asset has unacceptable type " + assetType.ToString())
            {
            }
        }

        /// <summary>
        /// An exception generated when an attempt is made to update a group
        /// which does not exist.
        /// </summary>
        public class GroupDoesNotExistException : Exception
        {
            
            public GroupDoesNotExistException(String groupName) : base("Collection " + groupName + " does not exist")
            {
            }
        }

        /// <summary>
        /// An exception generated when an attempt is made to create a group
        /// with a name that already exists
        /// </summary>
        public class GroupAlreadyExistsException : Exception
        {
            
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="groupName">The name of the existing group</param>
            public GroupAlreadyExistsException(String groupName) : base("Collection " + groupName + " already exists")
            {
            }
        }

        /// <summary>
        /// Key prefix for stored groups. Each group is kept under "UserGroups:" plus its Id, in
        /// either the local or the global store.
        /// </summary>
        private const string USERGROUPS = "UserGroups";

        private List<Group> m_groups;
        private List<Group> m_removed;
        /// <summary>
        /// Serialises storage writes and the sync pass. Always taken before m_groups.
        /// </summary>
        private Object m_settingsSync = new Object();


        // group change thread
        private Thread m_decodeThread;
        private ManualResetEvent m_decodeThreadKiller;
        private Thread m_updateThread;
        private ManualResetEvent m_updateThreadKiller;

        /// <summary>
        /// Event raised when a new group is created
        /// </summary>
        public event GroupAddedEventHandler OnGroupAdded;
        /// <summary>
        /// Event raised when a group is removed.
        /// </summary>
        public event GroupRemovedEventHandler OnGroupRemoved;
        /// <summary>
        /// Event raised when a group's name is changed.
        /// </summary>
        public event GroupRenamedEventHandler OnGroupRenamed;
        /// <summary>
        /// Event raised when a group's persistency status is changed
        /// </summary>
        public event GroupPersistenceChangedEventHandler OnGroupPersistenceChanged;
        /// <summary>
        /// Event raised when a group's contents are changed.
        /// </summary>
        public event GroupContentsChangedEventHandler OnGroupContentsChanged;

        /// <summary>
        /// Returns the list of all groups currently defined in the system.
        /// </summary>
        /// <returns>array of Group</returns>
        public Group[] Groups
        {
            get
            {
                // Returns a copy, so callers can iterate while other threads change the list.
                lock (m_groups)
                {
                    return m_groups.ToArray();
                }
            }
        }

        /// <summary>
        /// Constructs a new group manager instance.
        /// </summary>
        private GroupsManager()
        {
            // Sets the culture for every lookup through the shared Resources class, not just for
            // lookups made by this manager.
            Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
            m_groups = new List<Group>();
            m_removed = new List<Group>();
        }

        /// <summary>
        /// Disposes of resources.
        /// </summary>
        ~GroupsManager()
        {
            instance = null;
        }

        private static volatile GroupsManager instance;
        /// <summary>
        /// Retrieves the singleton instance.
        /// </summary>
        /// <returns>the group manager singleton instance</returns>
        public static GroupsManager GetInstance()
        {
            // Double-checked locking. The volatile field lets the first check run without the
            // lock, and the second check inside the lock stops two threads from both constructing
            // an instance.
            if (instance == null)
            {
                lock (typeof(GroupsManager))
                {
                    if (instance == null)
                    {
                        instance = new GroupsManager();
                    }
                }
            }

            return instance;
        }

        #region serialization

        /// <summary>
        /// Stores a group inside the settings service serializer.
        /// The group is stored into local settings when persistent is false,
        /// and goes into global settings when persistent is true.
        /// </summary>
        /// <param name="g">the group to put</param>
        private void SaveGroupToStorage(Group g)
        {
            SettingsService settings = SettingsService.GetInstance();
            // Both levels use the key "UserGroups:" plus the Id, and only the last argument picks
            // the global store. Transient groups match neither branch and are never written.
            if (g.Level == Group.GroupLevel.Local)
            {
                settings.Serialize(USERGROUPS + ":" + g.Id, SerializableGroup.FromGroup(g), false);
            }
            else if(g.Level == Group.GroupLevel.Global)
            {
                settings.Serialize(USERGROUPS + ":" + g.Id, SerializableGroup.FromGroup(g), true);
            }
        }

        /// <summary>
        /// Removes a group from readonly settings storage where it was stored by SaveGroupToStorage
        /// </summary>
        /// <param name="g">the group to remove</param>
        private void RemoveGroupFromStorage(Group g)
        {
            SettingsService settings = SettingsService.GetInstance();
            // Transient groups are never stored, so nothing is removed for them. Level must still
            // be the level the group was saved under.
            if (g.Level == Group.GroupLevel.Local)
            {
                settings.Remove(USERGROUPS + ":" + g.Id, false);
            }
            else if(g.Level == Group.GroupLevel.Global)
            {
                settings.Remove(USERGROUPS + ":" + g.Id, true);
            }
        }

        /// <summary>
        /// Loads groups from storage into the memory store.  Clears the memory store first
        /// </summary>
        public void LoadState()
        {
            // Cleared without raising OnGroupRemoved. Listeners only see an OnGroupAdded for each
            // loaded group.
            lock (m_groups)
            {
                m_groups.Clear();
            }

            SettingsService settings = SettingsService.GetInstance();

            List<object> local = settings.GetChildObjects(USERGROUPS, typeof(SerializableGroup), false);
            List<object> global = settings.GetChildObjects(USERGROUPS, typeof(SerializableGroup), true);

            // Global groups are added before local ones, so their OnGroupAdded events are raised
            // first.
            foreach (object o in global)
            {
                AddGroup((o as SerializableGroup).ToGroup(Group.GroupLevel.Global));
            }

            foreach (object o in local)
            {
                AddGroup((o as SerializableGroup).ToGroup(Group.GroupLevel.Local));
            }
        }

        #endregion

        #region background update thread

        // both existingGroup and newGroup must be Group instances because switch is on subclasses below this level
        /// <summary>
        /// Merges the contents of a group read from storage into the matching group
        /// held in memory: items missing from the existing group are added and
        /// items no longer in the new group are removed.
        /// </summary>
        /// <param name="existingGroup">the group held in memory</param>
        /// <param name="newGroup">the group read from storage</param>
        /// <returns>true if the contents of the existing group changed</returns>
        private bool MergeContent(Group existingGroup, Group newGroup)
        {
            // Both arrays are taken before any change, so adding items cannot affect the removal
            // scan. Example: existing {A, B} and storage {B, C} give C added, A removed, and a
            // result of true.
            URI[] existingContents = existingGroup.GetSymbolicContents();
            URI[] newContents = newGroup.GetSymbolicContents();
            
            List<URI> toAdd = new List<URI>();
            List<URI> toRemove = new List<URI>();

            foreach (URI newItem in newContents)
            {
                bool toAddItem = false;
                foreach (URI existingItem in existingContents)
                {
                    // A match means the item is already present. Only items that never match are
                    // queued for adding. Each check compares against every item with Equals.
                    if (existingItem.Equals(newItem))
                    {
                        toAddItem = true;
                        break;
                    }
                }
                if (toAddItem == false)
                {
                    toAdd.Add(newItem);
                }
            }

            foreach (URI existingItem in existingContents)
            {
                bool toRemoveItem = false;
                foreach (URI newItem in newContents)
                {
                    // A match means the item is still in storage. Only existing items with no
                    // match are queued for removal.
                    if (newItem.Equals(existingItem))
                    {
                        toRemoveItem = true;
                        break;
                    }
                }
                if (toRemoveItem == false)
                {
                    toRemove.Add(existingItem);
                }
            }

            foreach (URI newUri in toAdd)
            {
                existingGroup.Add( newUri );
            }

            foreach (URI oldUri in toRemove)
            {
                existingGroup.Remove( oldUri );
            }
           
            if (toAdd.Count > 0 || toRemove.Count > 0)
            {
                return true;
            }
            return false;            
        }
 
        /// <summary>
        /// A worker thread method intended to be kicked off in the background when the 
        /// application starts.
        /// It runs every minute until the application exits
        /// </summary>
        /// <param name="evt">Expecting a ManualResetEvent that can kill the thread</param>
        private void UpdateStateThread( object evt )
        {
            ManualResetEvent stopEvent = evt as ManualResetEvent;
            SettingsService settings = SettingsService.GetInstance();
            // WaitOne returns true once the killer event is set, which ends the loop. Otherwise
            // each pass starts one minute (60000 ms) after the previous one finished.
            while( !stopEvent.WaitOne( 60000, false ) )
            {
                try
                {
                        // Held for the whole sync pass so that user edits, which take the same
                        // lock, never interleave with reading storage and applying the
                        // differences.
                        lock (m_settingsSync)
                        {

                            List<object> local = settings.GetChildObjects(USERGROUPS, typeof(SerializableGroup), false);
                            List<object> global = settings.GetChildObjects(USERGROUPS, typeof(SerializableGroup), true);

                            List<Group> added = new List<Group>();
                            List<Group> removed = new List<Group>();
                            List<Group> settingsGroups = new List<Group>();

                            foreach (object o in global)
                            {
                                settingsGroups.Add((o as SerializableGroup).ToGroup(Group.GroupLevel.Global));
                            }

                            foreach (object o in local)
                            {
                                settingsGroups.Add((o as SerializableGroup).ToGroup(Group.GroupLevel.Local));
                            }

                            // Lock order is m_settingsSync first, then m_groups, as in every
                            // public mutator. Taking them the other way round anywhere can
                            // deadlock against this thread.
                            lock (m_groups)
                            {

                                foreach (Group group in settingsGroups)
                                {
                                    bool found = false;

                                    foreach (Group g in m_groups)
                                    {

                                        // Groups are matched by Id, not by name or reference, so a
                                        // rename in storage shows up here as a rename.
                                        if (group.Id == g.Id)
                                        {
                                            found = true;

                                            if (group.Name != g.Name)
                                            {
                                                string oldName = g.Name;
                                                g.Name = group.Name;
                                                // Rename, persistence and contents events here run
                                                // on this worker thread while m_groups is held.
                                                // Handlers must marshal to the UI thread themselves
                                                // and must not wait on another thread that needs
                                                // m_groups.
                                                if (OnGroupRenamed != null)
                                                {
                                                    OnGroupRenamed(this, new GroupRenamedEventArgs(g, oldName));
                                                }
                                            }
                                            if (group.Level != g.Level)
                                            {
                                                g.Level = group.Level;
                                                if (OnGroupPersistenceChanged != null)
                                                {
                                                    OnGroupPersistenceChanged(this, new GroupChangedEventArgs(g));
                                                }
                                            }

                                            // The in-memory contents are made to match storage.
                                            // Membership changes made in memory and never saved
                                            // are undone here.
                                            if (MergeContent(g, group))
                                            {
                                                if (OnGroupContentsChanged != null)
                                                {
                                                    OnGroupContentsChanged(this, new GroupChangedEventArgs(g));
                                                }

                                            }

                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        added.Add(group);
                                    }
                                }

                                foreach (Group g in m_groups)
                                {
                                    // Transient groups never reach storage, so their absence there
                                    // must not count as a removal.
                                    if (g.Level != Group.GroupLevel.Transient)
                                    {
                                        bool found = false;
                                        foreach (Group group in settingsGroups)
                                        {
                                            if (group.Id == g.Id)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }

                                        if (!found)
                                        {
                                            removed.Add(g);
                                        }
                                    }
                                }

                            }

                            // The scan above has released m_groups, so membership is checked again
                            // before each change. The added and removed events are raised outside
                            // the lock.
                            foreach (Group g in added)
                            {
                                lock (m_groups)
                                {
                                    if (m_groups.Contains(g))
                                        continue;
                                    m_groups.Add(g);
                                }
                                if (OnGroupAdded != null)
                                {
                                    OnGroupAdded(this, new GroupChangedEventArgs(g));
                                }
                            }

                            foreach (Group g in removed)
                            {
                                lock (m_groups)
                                {
                                    if (!m_groups.Contains(g))
                                        continue;
                                    m_groups.Remove(g);
                                }
                                if (OnGroupRemoved != null)
                                {
                                    OnGroupRemoved(this, new GroupChangedEventArgs(g));
                                }
                            }
                        }

                    // wait a bit and decode each group again
                    DoDecode( stopEvent );
                }
                catch
                {
                    // it's a background thread, ignore the exceptions
                    //     there's not much we can do anyway
                }
                
            }

        }
        #endregion
        #region serialize

        /// <summary>
        /// Shut down the background updating threads before exiting.
        /// </summary>
        public void Serialize()
        {
            // Unsubscribed first so no asset or metadata events arrive while the threads are being
            // stopped.
            UnsubscribeFromEvents();
            try
            {
                if (m_updateThread != null && m_updateThread.IsAlive)
                {
                    m_updateThreadKiller.Set();
                    // Waits at most 30 ms. A thread still running carries on until its next kill
                    // check. As a background thread it does not keep the process alive.
                    m_updateThread.Join(30);
                    m_updateThread = null;
                }

                if (m_decodeThread != null && m_decodeThread.IsAlive)
                {
                    m_decodeThreadKiller.Set();
                    m_decodeThread.Join(30);
                    m_decodeThread = null;
                }
            }
            catch
            {
                // it's a shutdown, ignore it
            }
        }

        /// <summary>
        /// Re-initialize everything.
        /// Spin up the background update and decode threads.  These
        /// will stay alive till the program exits or Serialize is called
        /// </summary>
        public void Deserialize()
        {
            lock (m_groups)
            {
                m_groups.Clear();
            }

            // load in from storage
            LoadState();

            SubscribeToEvents();

            // start the background decoder
            m_decodeThread = new Thread(new ParameterizedThreadStart(DoDecode));
            m_decodeThread.IsBackground = true;
            // The decode thread makes a single pass over the groups and then ends. Later passes
            // are run by the update thread after each sync.
            m_decodeThreadKiller = new ManualResetEvent(false);
            m_decodeThread.Priority = ThreadPriority.Lowest;
            m_decodeThread.Start(m_decodeThreadKiller);

            // now the background updater
            m_updateThread = new Thread(new ParameterizedThreadStart(UpdateStateThread));
            // The first sync pass runs one minute after start, because LoadState has already read
            // storage.
            m_updateThread.Priority = ThreadPriority.Lowest;
            m_updateThread.IsBackground = true;

            m_updateThreadKiller = new ManualResetEvent(false);
            m_updateThread.Start(m_updateThreadKiller);
        }

        #endregion
        #region subscriptions

        private void SubscribeToEvents()
        {
            SubscriptionService.GetInstance().AssetEvent += new AssetEventDelegate(GroupsManager_AssetEvent);
            SubscriptionService.GetInstance().MetadataEvent += new MetadataEventDelegate(GroupsManager_MetadataEvent);
        }

        private void UnsubscribeFromEvents()
        {
            SubscriptionService.GetInstance().AssetEvent -= new AssetEventDelegate(GroupsManager_AssetEvent);
            SubscriptionService.GetInstance().MetadataEvent -= new MetadataEventDelegate(GroupsManager_MetadataEvent);
        }

        /// <summary>
        /// handler for asset updates
        /// </summary>
        /// <param name="e">asset event</param>
        public void GroupsManager_AssetEvent(AssetEvent e)
        {
            URI uri;
            // After a move the groups still hold the old URI, so membership is looked up by
            // OldUri.
            if (e.Event == AssetEvent.AssetEventType.Renamed)
            {
                uri = e.OldUri;
            }
            else
            {
                uri = e.Uri;
            }
            if (uri == null)
            {
                return;
            }

            List<Group> groups = GetGroupMembershipSingle(uri);
            if (groups.Count == 0)
            {
                // If this asset wasn't already in a group, no need to take action.
                return;
            }

            // A removed or repointed member is saved at once, so the next sync pass does not
            // bring back the old URI from storage.
            if (e.Event == AssetEvent.AssetEventType.Deleted)
            {
                foreach (Group g in groups)
                {
                    g.Remove(uri);
                    SaveGroupToStorage(g);
                    GroupChangedEventArgs args = new GroupChangedEventArgs( g );
                    if (OnGroupContentsChanged != null)
                        OnGroupContentsChanged(this, args);
                }
            }
            else if (e.Event == AssetEvent.AssetEventType.Renamed)
            {
                foreach (Group g in groups)
                {
                    // Only physical groups are repointed to the new URI. Logical groups keep the
                    // old URI and are only refreshed.
                    if (g is PhysicalGroup)
                    {
                        g.ChangeURI(uri, e.Uri);
                        SaveGroupToStorage(g);
                    }

                    if (g.RefreshSingle(uri))
                    {
                        GroupChangedEventArgs args = new GroupChangedEventArgs(g);
                        if (OnGroupContentsChanged != null)
                            OnGroupContentsChanged(this, args);
                    }
                }
            }
            else // update
            {
                foreach (Group g in groups)
                {
                    if (g.RefreshSingle(uri))
                    {
                        GroupChangedEventArgs args = new GroupChangedEventArgs( g );
                        if (OnGroupContentsChanged != null)
                            OnGroupContentsChanged(this, args );
                    }
                }
            }
        }

        /// <summary>
        /// handler for metadata update events
        /// </summary>
        /// <param name="e">the metadata event</param>
        public void GroupsManager_MetadataEvent(MetadataEvent e)
        {
            if (e.Uri == null)
            {
                return;
            }

            List<Group> groups = GetGroupMembershipSingle(e.Uri);
            if (groups.Count == 0)
            {
                // If this asset wasn't already in a group, no need to take action.
                return;
            }

            // A deleted entry is removed from every group holding it. The event is raised for each
            // of those groups without checking whether the removal changed anything.
            if (e.Event == MetadataEventType.MetadataDeleted)
            {
                foreach (Group g in groups)
                {
                    g.Remove(e.Uri);
                    SaveGroupToStorage(g);
                    GroupChangedEventArgs args = new GroupChangedEventArgs( g );
                    if (OnGroupContentsChanged != null)
                        OnGroupContentsChanged(this, args);
                }
            }
            else // update
            {
                foreach (Group g in groups)
                {
                    if (g.RefreshSingle(e.Uri))
                    {
                        GroupChangedEventArgs args = new GroupChangedEventArgs(g);
                        if (OnGroupContentsChanged != null)
                            OnGroupContentsChanged(this, args);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Do a decode on groups in the background so next time the user try to view the group
        /// it'll take no time at all
        /// </summary>
        /// <param name="o">Expecting a ManualReset event that can kill the thread</param>
        private void DoDecode(Object o)
        {
            ManualResetEvent stopEvent = null;
            if (o != null && o is ManualResetEvent)
            {
                stopEvent = o as ManualResetEvent;
            }
            List<Group> localGroupList = new List<Group>();
            // Polls the killer without blocking, and a set event stops the pass before any work is
            // done.
            if (stopEvent != null && stopEvent.WaitOne(0, false) == true ) 
            { 
                return; // jump out - no need to decode if the item is about to die!
            }
            // Decoding works on a copy, so m_groups is not held during the GetDecodedContents
            // calls.
            lock (m_groups)
            {
                foreach (Group g in m_groups)
                {
                    localGroupList.Add(g);
                }
            }
            foreach (Group g in localGroupList)
            {
                // check before each decode loop if the item is being killed
                if (stopEvent != null && stopEvent.WaitOne(0, false) == true)
                {
                    break;
                }
                // A failing group is skipped so that the remaining groups are still decoded.
                try
                {
                    g.GetDecodedContents();
                }
                catch { }
            }
        }

        #region indexed accessors

        /// <summary>
        /// Returns true if a group with the given name already exists, false otherwise
        /// </summary>
        /// <param name="name">the name to check for existence</param>
        /// <returns>true if the name is already in use, false otherwise</returns>
        public bool GroupNameExists(String name)
        {
            return (FindGroup(name) != null);
        }

        /// <summary>
        /// Retrieves a group with the given name, or null if
        /// it doesn't exist.
        /// </summary>
        /// <param name="name">name of the group to retrieve</param>
        /// <returns>the group with given name, or null</returns>
        public Group FindGroup( String name )
        {
            lock (m_groups)
            {
                foreach (Group g in m_groups)
                {
                    // The first exact, case-sensitive match wins. A group with a null Name would
                    // throw here.
                    if (g.Name.Equals(name))
                        return g;
                }
            }

            return null;
        }

        #endregion

        #region group management operations

        /// <summary>
        /// Adds the given group to the internal group list.  Does nothing
        /// if the group is already in the list.
        /// </summary>
        /// <param name="grp">the group to add</param>
        private void AddGroup(Group grp)
        {
            Boolean newGroup = false;
            lock (m_groups)
            {
                // Events are raised after the lock is released, so handlers never run with
                // m_groups held here.
                if (m_groups.Contains(grp))
                    return;
                m_groups.Add(grp);
                newGroup = true;
            }
            // if its a new item, raise the event
            if (OnGroupAdded != null && newGroup == true)
            {
                GroupChangedEventArgs args = new GroupChangedEventArgs( grp );
                OnGroupAdded( this, args );
            }
        }

        /// <summary>
        /// Invokes the new group dialog to create a new group.  
        /// </summary>
        /// <param name="allowTypeSelection">true if the user should be prompted to
        /// select whether the group is physical or logical, false otherwise</param>
        /// <param name="physical">choice of whether the group is physical or
        /// logical if <i>allowTypeSelection</i> is false</param>
        /// <returns>the added group</returns>
        public Group AddNewGroup(Boolean allowTypeSelection, Boolean physical)
        {
            // m_settingsSync is held across the modal dialog, so the background sync pass waits
            // until the user confirms or cancels.
            lock (m_settingsSync)
            {
                NewGroupDialog newGroupDlog = new NewGroupDialog();
                newGroupDlog.EnableTypeSelection = allowTypeSelection;
                newGroupDlog.Physical = physical;
                //make sure the group name is valid
                while (true)
                {
                    DialogResult result = newGroupDlog.ShowDialog(Globals.GetTopLevelWindow());
                    // Returns null on cancel, and callers must allow for it.
                    if (result == DialogResult.Cancel)
                        return null;
                    // The dialog is shown again until the name is unused. Names compare
                    // case-sensitively, so "Clips" and "clips" can both exist.
                    if (GroupNameExists(newGroupDlog.GroupName) == true)
                    {
                        MessageBox.Show(
                            Globals.GetTopLevelWindow(),
                            String.Format(Resources.GroupError_Already_Exists, newGroupDlog.GroupName),
                            Resources.GroupError_Already_Exists_Title,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                    else
                        break;
                }
                Group grp;
                if (newGroupDlog.Physical)
                {
                    grp = new PhysicalGroup(newGroupDlog.GroupName, newGroupDlog.Level);
                }
                else
                {
                    grp = new LogicalGroup(newGroupDlog.GroupName, newGroupDlog.Level);
                }
                // The group is added to memory, raising OnGroupAdded, before it is written to
                // storage. A transient group is never written.
                AddGroup(grp);
                SaveGroupToStorage(grp);
                return grp;
            }
        }

        /// <summary>
        /// Removes a group from the list of all groups, notified other interested 
        /// subscribers, and removes the group from persistent storage.
        /// </summary>
        /// <param name="grp">the group to be removed</param>
        public void RemoveGroup(Group grp)
        {
            lock (m_settingsSync)
            {
                lock (m_groups)
                {
                    if (!m_groups.Contains(grp))
                        return;
                }
                // Only persisted groups ask for confirmation. A transient group is removed at
                // once.
                if (grp.Level == Group.GroupLevel.Local || grp.Level == Group.GroupLevel.Global)
                {
                    // prompt if the group is persistent, default to no
                    DialogResult result = MessageBox.Show(
                        Globals.GetTopLevelWindow(),
                        String.Format(Resources.GroupQuestion_Delete_Persistent_Group, grp.Name),
                        Resources.GroupQuestion_Delete_Persistent_Group_Title,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                        return;
                }
                lock (m_groups)
                {
                    m_groups.Remove(grp);
                    // Removed groups are kept in m_removed and marked Modified.
                    m_removed.Add(grp);
                    grp.Modified = true;
                }

                if (OnGroupRemoved != null)
                {
                    GroupChangedEventArgs args = new GroupChangedEventArgs( grp );
                    OnGroupRemoved( this, args );
                }
                // Level is unchanged here, so the entry is removed from the store it was saved in.
                RemoveGroupFromStorage(grp);
            }
        }


        /// <summary>
        /// Renames the given group, notifying all interested parties of the change.
        /// </summary>
        /// <param name="grp">the group to rename</param>
        /// <param name="newName">the new name for the group</param>
        /// <exception cref="GroupAlreadyExistsException">
        /// thrown if the new name is already in use</exception>
        public void RenameGroup(Group grp, String newName)
        {
            lock (m_settingsSync)
            {
                lock (m_groups)
                {
                    if (!m_groups.Contains(grp))
                        return;
                    if (grp.Name.Equals(newName))
                        return;
                    // GroupNameExists takes m_groups again. This works because Monitor locks are
                    // reentrant on the same thread.
                    if (GroupNameExists(newName))
                        throw new GroupAlreadyExistsException(newName);
                }
                String oldName = grp.Name;
                // Storage is keyed by Id, so saving afterwards overwrites the same entry instead
                // of creating a new one.
                grp.Name = newName;

                if (OnGroupRenamed != null)
                {
                    GroupRenamedEventArgs args = new GroupRenamedEventArgs( grp, oldName );
                    OnGroupRenamed( this, args );
                }

                // save the new name's internal settings
                SaveGroupToStorage(grp);
            }
        }

        /// <summary>
        /// Sets the group's persistence flags. Persistent groups are
        /// saved   and restored from settings. Transient groups are not
        /// persisted. Global groups are accessible from all machines
        /// connected to the same settings server. Local groups are only
        /// accessible on the machine on which they are created.
        /// </summary>
        /// <param name="grp">The group whose persistence is being changed.</param>
        /// <param name="persistent">True to persist, false to only keep
        /// transient.</param>
        /// <param name="global">True to keep globally, false to keep local
        /// to this machine only.  Only applies for persistent groups.</param>
        public void SetPersistence(Group grp, Boolean persistent, Boolean global)
        {
            lock (m_settingsSync)
            {
                lock (m_groups)
                {
                    if (!m_groups.Contains(grp))
                        return;
                }
                // This check comes after the membership test, so for a group not in the list the
                // invalid flag pair is ignored rather than rejected.
                if (global == true && persistent == false)
                {
                    throw new ArgumentException("Non-persistent global groups not supported");
                }
                // remove from the current settings
                RemoveGroupFromStorage(grp);

                // Level changes only after the entry in the old store is removed, because
                // RemoveGroupFromStorage picks the store from Level. Setting Level first would
                // leave the old entry behind. A Transient result is then not saved at all.
                if (persistent == true && global == true)
                {
                    grp.Level = Group.GroupLevel.Global;
                }
                else if (persistent == true && global == false)
                {
                    grp.Level = Group.GroupLevel.Local;
                }
                else
                {
                    grp.Level = Group.GroupLevel.Transient;
                }

                if (OnGroupPersistenceChanged != null)
                {
                    GroupChangedEventArgs args = new GroupChangedEventArgs( grp );
                    OnGroupPersistenceChanged( this, args );
                }

                // put it in now (and raise global/local events)
                SaveGroupToStorage(grp);
            }
        }

        /// <summary>
        /// Cause a refresh operation to occur on the given group.  Notifies
        /// any subscribers of the change.
        /// </summary>
        /// <param name="grp">the group to refresh</param>
        public void Refresh(Group grp)
        {
            lock (m_groups)
            {
                if (!m_groups.Contains(grp))
                    return;
            }
            grp.Refresh();
            // The event is raised after every refresh, whether or not anything changed, and
            // nothing is saved.
            if (OnGroupContentsChanged != null)
            {
                GroupChangedEventArgs args = new GroupChangedEventArgs( grp );
                OnGroupContentsChanged( this, args );
            }
        }


        /// <summary>
        /// Internal allow for adding a single item to an existing group.
        /// Items whose kind does not match the group (logical or physical) are skipped.
        /// </summary>
        /// <param name="grp">the group to add the asset to</param>
        /// <param name="item">the asset to add</param>
        /// <exception cref="AssetTypeMismatchException">Thrown when the item
        /// is not an asset type that can be grouped</exception>
        private void AddContentInner(Group grp, Object item)
        {
            Boolean isPhysical;
            URI uri = ExtractURI(item, out isPhysical);
            // An item whose kind differs from the group's is skipped without error. Only an item
            // of no known asset type throws, and it does so from ExtractURI.
            if ((isPhysical && (grp is PhysicalGroup)) ||
                (!isPhysical && (grp is LogicalGroup)))
            {
                grp.Add(uri, item);
            }
        }

        /// <summary>
        /// Adds a list of assets to the given group.
        /// Notifies any other subscribers.
        /// </summary>
        /// <param name="grp">the group to add to</param>
        /// <param name="content">the assets to add</param>
        /// <exception cref="AssetTypeMismatchException">Thrown when an item
        /// is not an asset type that can be grouped</exception>
        public void AddContent(Group grp, Object[] content)
        {
            lock (m_settingsSync)
            {
                lock (m_groups)
                {
                    if (!m_groups.Contains(grp))
                        return;
                }
                // If ExtractURI throws part-way, the earlier items stay added in memory. No event
                // is raised and nothing is saved for them.
                foreach (Object a in content)
                {
                    AddContentInner(grp, a);
                }
                if (OnGroupContentsChanged != null)
                {
                    GroupChangedEventArgs args = new GroupChangedEventArgs( grp );
                    OnGroupContentsChanged( this, args );
                }

                SaveGroupToStorage(grp);
            }
        }

        

        /// <summary>
        /// Removes a list of assets from the given group.
        /// Notifies any other subscribers.
        /// </summary>
        /// <param name="grp">the group to remove from</param>
        /// <param name="content">the assets to remove</param>
        public void RemoveContent(Group grp, Object[] content)
        {
            lock (m_settingsSync)
            {
                lock (m_groups)
                {
                    if (!m_groups.Contains(grp))
                        return;
                }

                foreach (Object a in content)
                {
                    bool isPhysical;
                    // Kind is not checked on removal. Any item whose URI is in the group is
                    // removed.
                    grp.Remove( ExtractURI( a, out isPhysical ) );
                }

                if (OnGroupContentsChanged != null)
                {
                    GroupChangedEventArgs args = new GroupChangedEventArgs( grp );
                    OnGroupContentsChanged( this, args );
                }

                SaveGroupToStorage( grp );
            }
        }

        private URI ExtractURI(Object asset, out Boolean isPhysical)
        {
            URI uri = null;
            if (asset is LogicalAsset)
            {
                uri = (asset as LogicalAsset).uri;
                isPhysical = false;
            }
            else if (asset is AssetInfo)
            {
                uri = (asset as AssetInfo).URI;
                isPhysical = true;
            }
            else if (asset is URI)
            {
                uri = (asset as URI);
                // A bare URI is logical only when its registered category is "metadata". Every
                // other category counts as physical.
                if (uri.RegisteredType.Category == "metadata")
                {
                    isPhysical = false;
                }
                else
                {
                    isPhysical = true;
                }
            }
            else
            {
                // A null asset also reaches this branch, and asset.GetType() then throws
                // NullReferenceException instead.
                throw new AssetTypeMismatchException(asset.GetType());
            }

            return uri;
        }

        /// <summary>
        /// Adds the given assets to the given group.
        /// </summary>
        /// <param name="groupName">the name of the group to add to</param>
        /// <param name="assets">the assets to add</param>
        /// <exception cref="GroupDoesNotExistException">Thrown when atempting to add
        /// to a group which does not exist</exception>
        /// <exception cref="AssetTypeMismatchException">Thrown when an asset
        /// is not of a type that can be grouped</exception>
        public void AddToExistingGroup(String groupName, Object[] assets)
        {
            // An empty array returns before the name is looked up, so a missing group is not
            // reported in that case.
            if (assets.Length == 0)
                return;
            Group group;
            group = FindGroup(groupName);
            if (group == null)
            {
                throw new GroupDoesNotExistException(groupName);
            }
            AddContent(group, assets);
        }


        /// <summary>
        /// Adds the given assets to a newly created group.  The name will be
        /// given by the user as specified in the new group dialog.
        /// </summary>
        /// <param name="assets">assets to be added to the group</param>
        /// <exception cref="AssetTypeMismatchException">
        /// Thrown when an asset is not of a type that can be grouped
        ///</exception>
        public void AddToNewGroup(Object[] assets)
        {
            if (assets.Length == 0)
                return;
            Boolean isPhysical;
            // Only the first asset decides whether the new group is physical or logical. Later
            // assets of the other kind are skipped by AddContent. An asset of unknown type throws
            // here, before the dialog is shown.
            ExtractURI(assets[0], out isPhysical);
            Group grp = AddNewGroup(false, isPhysical);
            // If the dialog was cancelled, grp is null. AddContent then finds no such group in the
            // list and returns without adding anything.
            AddContent( grp, assets );
        }

        /// <summary>
        /// Removes the given assets from the given group.
        /// </summary>
        /// <param name="groupName">the name of the group to remove from</param>
        /// <param name="assets">the assets to remove</param>
        /// <exception cref="GroupDoesNotExistException">Thrown when atempting to 
        /// remove from a group which does not exist</exception>
        public void RemoveFromGroup(String groupName, Object[] assets)
        {
            Group group = FindGroup(groupName);
            if (group == null)
            {
                throw new GroupDoesNotExistException(groupName);
            }
            RemoveContent(group, assets);
        }


        /// <summary>
        /// retrieve the list of groups by physical or logical
        /// </summary>
        /// <param name="physical">Returns names of physical groups if true, else
        /// logical groups if false</param>
        /// <returns>the list of group names</returns>
        public String[] GetGroups(Boolean physical)
        {
            List<String> groups = new List<String>();
            lock (m_groups)
            {
                foreach (Group g in m_groups)
                {
                    // A group that is neither a PhysicalGroup nor a LogicalGroup is never listed.
                    if ((g is PhysicalGroup) && physical)
                    {
                        groups.Add(g.Name);
                    }
                    else if ((g is LogicalGroup) && !physical)
                    {
                        groups.Add(g.Name);
                    }
                }
            }
            return groups.ToArray();
        }

        /// <summary>
        /// Find the list of groups not containing the provided set of assets
        /// </summary>
        /// <param name="assets">A single asset or a group of assets</param>
        /// <returns>The names of all the groups which do not contain this
        /// content</returns>
        public String[] GetInverseGroupMembership(Object[] assets)
        {
            List<Group> grpMembers = GetGroupMembershipInner(assets);
            List<String> groups = new List<String>();

            if (assets == null || assets.Length == 0)
                return groups.ToArray();
            Boolean isPhysical;
            ExtractURI(assets[0], out isPhysical);

            lock (m_groups)
            {
                foreach (Group g in m_groups)
                {
                    // Only groups of the first asset's kind are listed. Example: physical groups
                    // G1, G2 and G3, with A in G1 and B in G1 and G2, give G2 and G3.
                    if ((isPhysical && (g is PhysicalGroup)) ||
                        (!isPhysical && (g is LogicalGroup)))
                    {
                        if (!grpMembers.Contains(g))
                        {
                            groups.Add(g.Name);
                        }
                    }
                }
            }
            return groups.ToArray();
        }

        /// <summary>
        /// Returns the list of names of all groups which contain the 
        /// given set of assets.
        /// </summary>
        /// <param name="assets">A single asset or a group of assets</param>
        /// <returns>the names of all the groups which contain all of these assets
        /// </returns>
        public String[] GetGroupMembership(Object[] assets)
        {
            List<String> groups = new List<String>();

            List<Group> grps = GetGroupMembershipInner(assets);

            foreach (Group grp in grps)
            {
                // Every group holding the assets must be of the same class as the first. A URI
                // held by both a physical and a logical group throws here.
                if (!(grp.GetType().Equals(grps[0].GetType())))
                {
                    throw new AssetTypeMismatchException(assets[0].GetType());
                }
                groups.Add(grp.Name);
            }
            return groups.ToArray();
        }

        private List<Group> GetGroupMembershipInner(Object[] assets)
        {
            List<Group> groups = new List<Group>();
            Boolean first = true;
            if (assets == null || assets.Length == 0)
                return groups;
            // The result is the groups that hold every asset. Example: A in {G1, G2} and B in {G2,
            // G3} gives {G2}. The loop stops early once the set is empty.
            foreach (Object a in assets)
            {
                if (first)
                {
                    groups = GetGroupMembershipSingle(a);
                    first = false;
                }
                else
                {
                    groups = Intersection(groups, GetGroupMembershipSingle(a));
                }
                if (groups.Count == 0)
                {
                    break;
                }
            }
            return groups;
        }

        private List<Group> Intersection(List<Group> groupList1, List<Group> groupList2)
        {
            List<Group> intersection = new List<Group>();
            if (groupList1 == null || groupList2 == null)
            {
                return intersection;
            }
            // The result keeps the order of the first list.
            foreach (Group g1 in groupList1)
            {
                if (groupList2.Contains(g1))
                {
                    intersection.Add(g1);
                }
            }
            return intersection;
        }

        private List<Group> GetGroupMembershipSingle(Object o)
        {
            List<Group> groups = new List<Group>();
            Boolean isPhysical;
            URI uri = ExtractURI(o, out isPhysical);
            lock (m_groups)
            {
                foreach (Group grp in m_groups)
                {
                    // Matches on URI only, so groups of either kind are returned.
                    if (grp.Contains(uri))
                    {
                        groups.Add(grp);
                    }
                }
            }
            return groups;
        }

        #endregion

        /// <summary>
        /// Finds out if anybody is listening for group changed/added/removed events
        /// </summary>
        /// <returns>true if any group event has a subscriber</returns>
        public bool HasSubscribers()
        {
            return OnGroupAdded != null || 
                OnGroupContentsChanged != null ||
                OnGroupPersistenceChanged != null ||
                OnGroupRemoved != null ||
                OnGroupRenamed != null;
        }

        /// <summary>
        /// Finds out if a given set of assets contains anything that can be grouped.
        /// Devices, containers and metadata entries given as physical assets cannot be
        /// put in a group, so this method returns true as soon as one asset of a
        /// groupable kind is found, and false otherwise.
        /// </summary>
        /// <param name="assets">The assets to check for grouping</param>
        /// <returns>True if any of them can be grouped, false if none can</returns>
        public bool AreGroupableAssets( Object[] assets )
        {
            foreach (Object a in assets)
            {
                // The rules differ by form. An AssetInfo counts unless it is a device, container
                // or metadata entry. A LogicalAsset counts only if it is metadata. A bare URI
                // counts unless it is a device or container. An empty array gives false.
                if (a is AssetInfo)
                {
                    if ((a as AssetInfo).URI.RegisteredType.Category != "device" &&
                        (a as AssetInfo).URI.RegisteredType.Category != "container" &&
                        (a as AssetInfo).URI.RegisteredType.Category != "metadata")
                    {
                        return true;
                    }
                }
                else if (a is LogicalAsset)
                {
                    if ((a as LogicalAsset).uri.RegisteredType.Category == "metadata")
                    {
                        return true;
                    }
                }
                else if (a is URI)
                {
                    if ((a as URI).RegisteredType.Category != "device" &&
                        (a as URI).RegisteredType.Category != "container")
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
