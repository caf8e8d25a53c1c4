using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web.Services;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer
{
    /// <summary>
    /// This is a transfer utility that wraps the TransferManagerControl. It supports
    /// copy, move, partial copy, and browse/transfer actions for physical and/or logical assets
    /// </summary>
    public class TransferHelper
    {
        /// <summary>
        /// Determine if all of the assets (physical or logical) can be transfered
        /// with the requested action
        /// </summary>
        /// <param name="destinationUri">Uri to target destination host</param>
        /// <param name="assets">Physical/logical assets to test</param>
        /// <param name="transferAction">Action to test for (copy, move, partial.. etc)</param>
        /// <returns>true if all assets can be transfered, false if assets can't be transfered to destination
        /// or there is no transfer provider or one or more of the assets cannot be copied</returns>
        static public bool CanTransfer(URI destinationUri, object[] assets, TransferType transferAction)
        {
            // When there is no service instance, every asset is reported as transferable and the
            // method returns true.
            TransferManagerService tms = TransferManagerService.GetInstance();
            if (tms != null)
            {
                URI uri = null;
                foreach( object oref in assets )
                {
                    // Reset on each pass, so an object that is neither a URI nor a LogicalAsset is
                    // checked as a null source and does not reuse the previous asset's URI.
                    uri = null;
                    if (oref is URI)
                    {
                        uri = oref as URI;
                    }
                    else if (oref is LogicalAsset)
                    {
                        uri = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset((oref as LogicalAsset).AssociatedUris);
                        // A logical asset with no primary physical asset makes the whole set fail
                        // at once; the later assets are not checked.
                        if (uri == null)
                            return false;
                    }
                    // Any single refusal ends the check with false; an empty assets array gives
                    // true.
                    if (!tms.CanTransfer(transferAction, destinationUri, uri))
                        return false;

                }
            }
            return true;
        }

        /// <summary>
        /// Tranfer physical/logical assets to a destination, with in/out point and sampling rate. Resultant
        /// action is defined by transferAction.
        /// </summary>
        /// <param name="destinationUri">Uri to target destination host</param>
        /// <param name="assets">Physical/logical assets to transfer (copy/move/partialCopy)</param>
        /// <param name="transferAction">Action to take when transfering (copy/move/partial)</param>
        /// <param name="tpIn">Tempotralpoint for in point to take over a subset of material (partial only)</param>
        /// <param name="tpOut">Temporalpoint for  the end of the partial copy region (partial only)</param>
        static public void TransferAssets(URI destinationUri, object[] assets, TransferType transferAction,
            TemporalPoint tpIn, TemporalPoint tpOut)
        {
            // List to keep track of physical Urls
            List<URI> physicalUris = new List<URI>();
            // List to keep track of logical assets
            List<LogicalAsset> logicalAssets = new List<LogicalAsset>();

            // Sort the assets.
            foreach (object oref in assets)
            {
                // Objects of any other type are dropped silently and are not transferred.
                if (oref is URI)
                {
                    physicalUris.Add(oref as URI);
                }
                else if (oref is LogicalAsset)
                {
                    logicalAssets.Add(oref as LogicalAsset);
                }
            }

            if (physicalUris.Count > 0)
            {
                // Physical URIs are sent before logical assets, and each group goes as one
                // separate request with the same destination and action.
                TransferPhysicalAssets(destinationUri, physicalUris.ToArray(), transferAction, tpIn, tpOut);
            }

            if (logicalAssets.Count > 0) 
            {
                TransferLogicalAssets(destinationUri, logicalAssets.ToArray(), transferAction, tpIn, tpOut);
            }
        }

        /// <summary>
        /// Tranfer physical/logical assets to a destination. Resultant action is defined by transferAction.
        /// </summary>
        /// <param name="destinationUri">Uri to target destination host</param>
        /// <param name="assets">Physical/logical assets to transfer (copy/move/partialCopy)</param>
        /// <param name="transferAction">Action to take when transfering (copy/move/partial)</param>
        static public void TransferAssets(URI destinationUri, object[] assets, TransferType transferAction)
        {
            // Null in and out points suit Copy and Move; for a PartialCopy they leave the region
            // unspecified.
            TransferAssets(destinationUri, assets, transferAction, null, null);
        }

        /// <summary>
        /// Perform a Copy/Move/PartialCopy with the given physical assets to the host specified by destinationUri
        /// </summary>
        /// <param name="destinationUri">Uri to target destination host</param>
        /// <param name="assets">Physical assets to transfer (copy/move/partial)</param>
        /// <param name="transferAction">Action to take when transering (copy/move/partial)</param>
        /// <param name="tpIn">Tempotralpoint for in point to take over a subset of material (partial only)</param>
        /// <param name="tpOut">Temporalpoint for  the end of the partial copy region (partial only)</param>
        static public void TransferPhysicalAssets(URI destinationUri, object[] assets, TransferType transferAction, 
            TemporalPoint tpIn, TemporalPoint tpOut)
        {
            // The type test is on the array itself, so an object[] holding URIs returns here
            // without doing anything. TransferAssets passes List<URI>.ToArray(), which is a URI[].
            if (!(assets is URI[]))
            {
                return;
            }

            TransferManagerService tms = TransferManagerService.GetInstance();
            ITransferManagerControl tmc = tms.TransferProvider;

            if (tmc != null)
            {
                // The destination is wrapped together with the action, so the provider gets both
                // in one argument.
                URITransferAction uriActions = new URITransferAction(destinationUri, transferAction);
                URI[] physicalUrisW32 = assets as URI[];
                try
                {
                    // The TransferType of a destinationUri is either Copy, Move, or PartialCopy
                    switch (uriActions.Action)
                    {
                        case TransferType.Copy:
                            tmc.Copy(physicalUrisW32, uriActions);
                            break;
                        case TransferType.Move:
                            tmc.Move(physicalUrisW32, uriActions);
                            break;
                        case TransferType.PartialCopy:
                            // Only the first URI is partially copied; any further assets are
                            // ignored, and an empty array throws, which the catch below reports.
                            tmc.PartialCopy(physicalUrisW32[0], uriActions, tpIn, tpOut);
                            break;
                    }
                }
                catch( Exception e )
                {
                    // Errors from the provider are shown to the user and not rethrown, so callers
                    // cannot tell that the transfer failed. The message names only the first
                    // asset.
                    MessageBoxEx.Show(
                        Globals.GetTopLevelWindow(),
                        String.Format(MAMUIShared.Properties.Resources.TransferHelperError_Invoking_Transfer, uriActions.Action.ToString(), physicalUrisW32[0], uriActions.URL.ToString()), 
                        e,
                        MAMUIShared.Properties.Resources.TransferHelperError_Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(
                    Globals.GetTopLevelWindow(),
                    MAMUIShared.Properties.Resources.TransferHelperError_No_Provider,
                    MAMUIShared.Properties.Resources.TransferHelperError_Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning );
            }
        }

        /// <summary>
        /// Perform a Copy/Move/PartialCopy with the given physical assets to the host specified by destinationUri
        /// </summary>
        /// <param name="destinationUri">Uri to target destination host</param>
        /// <param name="assets">Physical assets to transfer (copy/move/partial)</param>
        /// <param name="transferAction">Action to take when transering (copy/move/partial)</param>
        static public void TransferPhysicalAssets(URI destinationUri, object[] assets, TransferType transferAction)
        {
            TransferPhysicalAssets(destinationUri, assets, transferAction, null, null);
        }

        /// <summary>
        /// Perform the action indicated by transferAction on logical assets in destinationUri, with the given
        /// tpIn/tpOut points.
        /// </summary>
        /// <param name="destinationUri">Uri to target destination host</param>
        /// <param name="assets">logical assets with associated physical Uris to transfer (copy/move/partial)</param>
        /// <param name="transferAction">Action to take when transering (copy/move/partial)</param>
        /// <param name="tpIn">Tempotralpoint for in point to take over a subset of material (partial only)</param>
        /// <param name="tpOut">Temporalpoint for  the end of the partial copy region (partial only)</param>
        static public void TransferLogicalAssets(URI destinationUri, object[] assets, 
            TransferType transferAction, TemporalPoint tpIn, TemporalPoint tpOut)
        {
            // As with physical assets, only a true LogicalAsset[] is accepted; any other array
            // type returns without a message.
            if (!(assets is LogicalAsset[]))
            {
                return;
            }

            TransferManagerService tms = TransferManagerService.GetInstance();
            ITransferManagerControl tmc = tms.TransferProvider;

            if (tmc != null)
            {
                LogicalAsset[] logicalAssetsW32 = assets as LogicalAsset[];
                URITransferAction uriActions = new URITransferAction(destinationUri, transferAction);
                // Logical assets with no primary physical URI are dropped here, so the provider
                // may receive fewer URIs than assets, or none at all. This path has no try/catch,
                // so provider exceptions reach the caller.
                URI[] physicalUris = GetPrimaryPhysicalAssetURIs(logicalAssetsW32);
                switch (uriActions.Action)
                {
                    case TransferType.Copy:
                        tmc.Copy(physicalUris, uriActions);
                        break;
                    case TransferType.Move:
                        tmc.Move(physicalUris, uriActions);
                        break;
                    case TransferType.PartialCopy:
                        // Converts the out point into a length measured from the in point, at the
                        // in point's sample rate. For example, tpIn 1000 and tpOut 4000 samples
                        // give a span of 3000. This assumes both points use the same sample rate.
                        TemporalSpan tSpan = null;
                        if (tpIn != null && tpOut != null)
                        {
                            long duration = tpOut.Samples - tpIn.Samples;
                            tSpan = new TemporalSpan(duration, tpIn.SampleRate);
                        }
                        // Unlike the physical path, the whole URI array is sent with an in point
                        // and a span, not with two points.
                        tmc.PartialCopy(physicalUris, uriActions, tpIn, tSpan);
                        break;
                }
            }
            else
            {
                MessageBox.Show(
                    Globals.GetTopLevelWindow(),
                    MAMUIShared.Properties.Resources.TransferHelperError_No_Provider,
                    MAMUIShared.Properties.Resources.TransferHelperError_Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

            }
        }

        /// <summary>
        /// Perform a Copy/Move/PartialCopy with the given logical assets to the host specified by destinationUri
        /// </summary>
        /// <param name="destinationUri">Uri to target destination host</param>
        /// <param name="assets">Logical assets to transfer (copy/move/partial)</param>
        /// <param name="transferAction">Action to take when transering (copy/move/partial)</param>
        static public void TransferLogicalAssets(URI destinationUri, object[] assets, 
            TransferType transferAction)
        {
            TransferLogicalAssets(destinationUri, assets, transferAction, null, null);
        }

        /// <summary>
        /// Given an array of logical assets, find the primary physical asset for each
        /// logical asset.
        /// </summary>
        /// <param name="logicalAssets">Array of logical assets</param>
        /// <returns>Physical URIs that represent the collection of logical assets</returns>
        static public URI[] GetPrimaryPhysicalAssetURIs(LogicalAsset[] logicalAssets)
        {
            // The result keeps the order of the input but skips assets that have no primary
            // physical asset, so indexes need not match the input.
            List<URI> physicalUris = new List<URI>();
            foreach (LogicalAsset la in logicalAssets)
            {
                URI[] uris = la.AssociatedUris;
                URI physicalUri = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(uris);
                if (physicalUri != null)
                {
                    physicalUris.Add(physicalUri);
                }
            }
            return physicalUris.ToArray();
        }
        
        /// <summary>
        /// Browse to a destination for a given set of physical assets, and transfer them.
        /// PartialCopy supported, and specifying the region is optional.
        /// </summary>
        /// <param name="assets">URI's to copy/move/partial</param>
        static public void BrowseTransfer(URI[] assets, TransferType action, TemporalPoint tpIn, TemporalPoint tpOut)
        {
            LocationBrowser lb = new LocationBrowser();

            switch (action)
            {
                case TransferType.Copy:
                case TransferType.PartialCopy:
                    // PartialCopy shares the Copy label; any other action leaves PendingAction
                    // unset.
                    lb.PendingAction = MAMUIShared.Properties.Resources.PendingAction_CopyTo;
                    break;
                case TransferType.Move:
                    lb.PendingAction = MAMUIShared.Properties.Resources.PendingAction_MoveTo;
                    break;
            }

            URI destinationURI = null;
            // Cancelling the dialog leaves the destination null, and the method then does nothing.
            if (lb.ShowDialog(Globals.GetTopLevelWindow()) == DialogResult.OK)
            {
                destinationURI = lb.SelectedURI;
            }

            if (destinationURI != null)
            {
                TransferManagerService tms = TransferManagerService.GetInstance();
                ITransferManagerControl tmc = tms.TransferProvider;
                if (tmc != null)
                {
                    switch (action)
                    {
                        case TransferType.Copy:
                            tmc.Copy(assets, new URITransferAction(destinationURI, TransferType.Copy));
                            break;
                        case TransferType.Move:
                            tmc.Move(assets, new URITransferAction(destinationURI, TransferType.Move));
                            break;
                        case TransferType.PartialCopy:
                            // Only assets[0] is partially copied, and an empty array throws. This
                            // method does not catch provider exceptions.
                            tmc.PartialCopy(assets[0], new URITransferAction(destinationURI, TransferType.PartialCopy), tpIn, tpOut);
                            break;
                    }
                }
                else
                {
                    MessageBox.Show(
                        Globals.GetTopLevelWindow(), 
                        MAMUIShared.Properties.Resources.TransferHelperError_No_Provider,
                        MAMUIShared.Properties.Resources.TransferHelperError_Title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning );
                }
            }
        }
    }
}
