/*
 * Reports one transfer status snapshot, with flags for whether the state changed and whether it is
 * the last update; the values are fixed at construction and exposed read-only.
 */
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;


namespace Minerex.MediaFrame.Transfer
{
    [Serializable]
    public class TransferNotification : MediaFrameNotification
    {
        protected TransferStatus status;
        protected bool stateChanged;
        protected bool lastUpdate;

        /// <summary>
        /// No source is passed on, so the base class is built through its parameterless
        /// constructor.
        /// </summary>
        public TransferNotification(TransferStatus status, bool stateChanged, bool lastUpdate)
        {
            this.status = status;
            this.stateChanged = stateChanged;
            this.lastUpdate = lastUpdate;
        }

        public TransferStatus Status
        {
            get { return status; }
        }
        public bool StateChanged
        {
            get { return stateChanged; }
        }
        public bool LastUpdate
        {
            get { return lastUpdate; }
        }
    }
}
