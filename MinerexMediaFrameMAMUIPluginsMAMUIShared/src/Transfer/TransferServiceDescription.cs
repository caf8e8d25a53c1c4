/*
 * Pairs a transfer provider's identity with the array of types it is compatible with, both set
 * once by the constructor and exposed through read-only properties.
 */
using Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer
{
    public class TransferServiceDescription
    {
        private Identity m_TransferProviderIdentity;
        private Minerex.MediaFrame.Transfer.TransferCompatibleType[] m_CompatibleTypes;

        public TransferServiceDescription(Identity identity, Minerex.MediaFrame.Transfer.TransferCompatibleType[] compatibleTypes)
        {
            m_TransferProviderIdentity = identity;
            // The array reference is kept as passed, not copied, so a null argument stays null and
            // later changes to its elements show through CompatibleTypes.
            m_CompatibleTypes = compatibleTypes;
        }

        public Identity Identity
        {
            get { return m_TransferProviderIdentity; }
        }

        public Minerex.MediaFrame.Transfer.TransferCompatibleType[] CompatibleTypes
        {
            get { return m_CompatibleTypes; }
        }

    }
}
