using System;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer
{
    /// <summary>
    /// This class is internal to the TransferHelper. It serves as a container
    /// for a TransferType and a URI. When you request a TransferType of information,
    /// the URI is the information. However, when you request a TransferType of action,
    /// the URI is a "to" destination and the TransferType includes the additional bits
    /// for copy, move, partial copy, etc. along with potential inout/out point and 
    /// sampling rate parameters.
    /// </summary>
    internal class URITransferAction : URI
    {
        /// <summary>
        /// Only the action is stored here; the URL and the registered type are passed to the URI
        /// base, so the instance can be handed over wherever a destination URI is expected.
        /// </summary>
        private TransferType m_Action;

        /// <summary>
        /// Constructor. Pair a destination with the action to perform there.
        /// </summary>
        /// <param name="uri">Destination URI</param>
        /// <param name="action">Action to perform (copy/move/partial)</param>
        public URITransferAction(URI uri, TransferType action)
            :
            base(uri.URL, uri.RegisteredType)
        {
            // The action is fixed at construction; each transfer builds a new instance for the
            // destination it uses.
            m_Action = action;

        }

        public TransferType Action { get { return m_Action; } }

    }
}
