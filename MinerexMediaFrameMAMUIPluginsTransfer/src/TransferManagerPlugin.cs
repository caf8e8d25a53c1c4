using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Windows.Forms;

using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.WebApi.Proxy;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    /// <summary>
    /// The transfer provider registered with TransferManagerService: hands copies, moves and
    /// partial copies to the server's transfer manager with the user's saved transfer options,
    /// and counts the active transfer jobs it reports.
    /// </summary>
    public class TransferManagerPlugin : MAMUIControl, ITransferManagerControl
    {
        /// <summary>
        /// User setting that holds the saved transfer options.
        /// </summary>
        private const string SAVED_TRANSFER_OPTIONS = "TransferManager:SavedTransferOptions";

        private SavedTransferOptions m_savedOptions = new SavedTransferOptions();

        public event ActiveTransferJobCountChangeHandler ActiveTransferJobCountChange;

        #region IMAMUIControl Members

        /// <summary>
        /// Reads the saved transfer options; the defaults stay when none are saved.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            SavedTransferOptions saved = SettingsService.GetInstance().Deserialize(SAVED_TRANSFER_OPTIONS, typeof(SavedTransferOptions), false) as SavedTransferOptions;
            if (saved != null)
                m_savedOptions = saved;
        }

        #endregion

        #region ITransferManagerControl Members

        public void Copy(Object[] srcURIs, Object destContainerURI)
        {
            Submit(srcURIs, destContainerURI, TRANSFER_FLAG.NO_FLAGS, null, null);
        }

        public void Move(Object[] srcURIs, Object destContainerURI)
        {
            Submit(srcURIs, destContainerURI, TRANSFER_FLAG.DELETE_SOURCE_AFTER_TRANSFER, null, null);
        }

        /// <summary>
        /// srcURI is one URI (physical assets) or an array of them (logical assets); duration is
        /// the end point (physical) or the length from startPoint (logical).
        /// </summary>
        public void PartialCopy(Object srcURI, Object destContainerURI, Object startPoint, Object duration)
        {
            TemporalPoint start = startPoint as TemporalPoint;
            TemporalPoint end = duration as TemporalPoint;
            if (end == null && start != null && duration is TemporalSpan)
                end = start.Add((TemporalSpan)duration);

            Object[] sources = srcURI as Object[];
            if (sources == null)
                sources = new Object[] { srcURI };
            Submit(sources, destContainerURI, TRANSFER_FLAG.NO_FLAGS, start, end);
        }

        public void ShowSavedTransferOptionsDialog()
        {
            using (TransferOptionsDialog dlg = new TransferOptionsDialog(m_savedOptions))
            {
                if (dlg.ShowDialog(Globals.GetTopLevelWindow()) == DialogResult.OK)
                {
                    m_savedOptions = dlg.Options;
                    SettingsService.GetInstance().Serialize(SAVED_TRANSFER_OPTIONS, m_savedOptions, false);
                }
            }
        }

        public int GetCurrentUserActiveTransferJobCount()
        {
            return CountActive(true);
        }

        public int GetAllActiveTransferJobCount()
        {
            return CountActive(false);
        }

        #endregion

        #region Transfer Manager Calls

        /// <summary>
        /// Jobs are submitted under the same name TransferItem records as the submitting user.
        /// </summary>
        private static string Initiator
        {
            get
            {
                try
                {
                    return WindowsIdentity.GetCurrent().Name;
                }
                catch
                {
                    return Environment.UserName;
                }
            }
        }

        /// <summary>
        /// One transfer item per source, all in one call; a failure of the call reaches the
        /// caller (TransferHelper reports it).
        /// </summary>
        private void Submit(Object[] srcURIs, Object destContainerURI, TRANSFER_FLAG flags, TemporalPoint start, TemporalPoint end)
        {
            URI destination = (URI)destContainerURI;
            TransferWebInterface transferService = TransferManagerService.GetInstance().TransferService;
            if (transferService == null)
                throw new InvalidOperationException("The transfer manager is not available: no server address is set.");

            List<TransferOption> options = new List<TransferOption>();
            options.Add(new TransferOption(null, StandardTransferOptions.CopyDepth, m_savedOptions.CopyDepth));
            // Sent by name: the option value travels as an untyped XML element.
            options.Add(new TransferOption(null, StandardTransferOptions.Priority, m_savedOptions.Priority.ToString()));
            if (start != null)
                options.Add(new TransferOption(null, StandardTransferOptions.PartialTransfer_Start, start.ToString()));
            if (end != null)
                options.Add(new TransferOption(null, StandardTransferOptions.PartialTransfer_End, end.ToString()));

            List<TransferItem> items = new List<TransferItem>();
            foreach (Object src in srcURIs)
            {
                TransferItem item = new TransferItem(new TransferGoal((URI)src, destination, flags), options.ToArray());
                item.ApplicationName = Application.ProductName;
                items.Add(item);
            }

            transferService.Transfer(items.ToArray(), Initiator);

            if (ActiveTransferJobCountChange != null)
                ActiveTransferJobCountChange();
        }

        /// <summary>
        /// Counts the jobs the transfer manager reports as not yet ended; 0 (and a log entry)
        /// when it cannot be asked.
        /// </summary>
        private int CountActive(bool currentUserOnly)
        {
            TransferManagerService service = TransferManagerService.GetInstance();
            try
            {
                TransferWebInterface transferService = service.TransferService;
                if (transferService == null)
                    return 0;

                TransferStatus[] jobs = currentUserOnly ? transferService.GetTransferStatusByInitiator(Initiator) : transferService.GetTransferStatus();
                int count = 0;
                foreach (TransferStatus job in jobs ?? new TransferStatus[0])
                {
                    switch (job.State)
                    {
                        case TransferState.PENDING:
                        case TransferState.QUEUED:
                        case TransferState.SUBMITTING:
                        case TransferState.TRANSFERRING:
                        case TransferState.PAUSED:
                            count++;
                            break;
                    }
                }
                return count;
            }
            catch (Exception e)
            {
                service.LogEvent(this, EventType.User, EventSeverity.Warning, "Unable to get the active transfer jobs from the Transfer Manager.  " + e.Message);
                return 0;
            }
        }

        #endregion
    }
}
