using System;

using Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    /// <summary>
    /// The standard transfer options (StandardTransferOptions) the user saved; sent with every
    /// transfer. Stored as XML in the user's settings.
    /// </summary>
    [Serializable]
    public class SavedTransferOptions
    {
        private string m_copyDepth = StandardTransferOptions.CopyDepthValues.Deep;
        private PriorityEnum m_priority = PriorityEnum.Normal;

        /// <summary>
        /// StandardTransferOptions.CopyDepthValues.Deep or .Shallow.
        /// </summary>
        public string CopyDepth
        {
            get { return m_copyDepth; }
            set { m_copyDepth = value; }
        }

        public PriorityEnum Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }
    }
}
