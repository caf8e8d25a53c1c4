/*
 * Declares the transfer kinds and a COM-exposed contract for starting copy, move and partial-copy
 * jobs, opening saved options and reading active job counts.
 */
using System;
using System.Runtime.InteropServices;
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer
{
    public enum TransferType
    {
        None,
        Copy,
        Move,
        PartialCopy
    }

    /// <summary>
    /// The fixed GUID keeps the interface identity stable for COM clients, and the dual type allows
    /// both early-bound vtable and late-bound IDispatch calls.
    /// </summary>
    [Guid("DA2A2E49-2156-4ac2-8CEC-0CF1568F0A75")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]

    public interface ITransferManagerControl
    {
        event ActiveTransferJobCountChangeHandler ActiveTransferJobCountChange;
        void Copy(Object[] srcURIs, Object destContainerURI);
        void Move(Object[] srcURIs, Object destContainerURI);
        /// <summary>
        /// Unlike Copy and Move, this takes a single source, plus a start point and a duration.
        /// </summary>
        void PartialCopy(Object srcURI, Object destContainerURI, Object startPoint, Object duration);
        void ShowSavedTransferOptionsDialog();
        int GetCurrentUserActiveTransferJobCount();
        int GetAllActiveTransferJobCount();
    }
}
