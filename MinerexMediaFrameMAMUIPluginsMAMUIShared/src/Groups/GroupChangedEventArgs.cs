/*
 * Two argument holders for group notifications. One carries only the affected Group, and the other
 * also keeps the name the group had before it was renamed; both take their values in the
 * constructor and expose them read-only.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
    /// <summary>
    /// Summary description for GroupChangedEventArgs.
    /// </summary>
    public class GroupChangedEventArgs
    {
        private Group m_group;

        public Group GroupChanged { get { return m_group; } }

        public GroupChangedEventArgs(Group group)
        {
            m_group = group;
        }
    }

    public class GroupRenamedEventArgs
    {
        private Group m_group;
        private string m_oldName;

        public Group GroupChanged { get { return m_group; } }

        public string OldName { get { return m_oldName; } }

        public GroupRenamedEventArgs(Group group, string oldName)
        {
            m_group = group;
            m_oldName = oldName;
        }
    }
}
