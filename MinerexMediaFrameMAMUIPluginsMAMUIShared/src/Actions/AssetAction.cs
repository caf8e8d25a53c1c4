/*
 * Gathers the static actions the UI runs on media assets: setting and resetting in/out marks,
 * cutting subclips, consolidating, renaming, pasting from the clipboard, creating folders,
 * deleting and scheduling proxies. Most actions call AssetManagerService, ResolverService,
 * MetadataService or ProxyManagerService, and report failures in a message box instead of
 * throwing. The Editor role checks are the exception: they throw a plain Exception, so callers
 * must catch it. Trim and UnTrim share one flow: collect the temporal URIs and container URNs,
 * change the marks on each online URI, then raise OnTrimmed once for each container. The static
 * handler list behind OnTrimmed is the only state the class keeps between calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.NewsBrowse.LicenseManager.Proxy;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    /// <summary>
    /// Holds only static members, so the class is used without ever being instantiated.
    /// </summary>
    public abstract class AssetAction
    {
        #region consts...
        /// <summary>
        /// Upper bound on subclip names built in CreateSubclip. A 70-character name is cut to its
        /// first 64 characters.
        /// </summary>
        const int MAX_ASSET_NAME_LENGTH = 64;
        #endregion

        /// <summary>
        /// Receives the URN of a container whose temporal marks were set or reset by Trim or
        /// UnTrim.
        /// </summary>
        public delegate void Trimmed(URN urn);

        /// <summary>
        /// Backing delegate for OnTrimmed. It is null while nobody is subscribed, which is why Trim
        /// and UnTrim test it before invoking it.
        /// </summary>
        private static Trimmed trimmedHandlers;
        /// <summary>
        /// Custom accessors marked Synchronized, so on these static accessors adds and removes are
        /// serialized on the type. Combine and Remove build new delegate instances, and removing
        /// the last handler sets the field back to null.
        /// </summary>
        public static event Trimmed OnTrimmed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                trimmedHandlers = (Trimmed)System.Delegate.Combine(trimmedHandlers, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                trimmedHandlers = (Trimmed)System.Delegate.Remove(trimmedHandlers, value);
            }
        }            

        /// <summary>
        /// Calculates the duration.
        /// </summary>
        /// <param name="inPoint">The in point.</param>
        /// <param name="outPoint">The out point.</param>
        public static TemporalSpan CalculateDuration(TemporalPoint inPoint, TemporalPoint outPoint)
        {
            // The span is whatever TemporalPoint.Subtract returns for outPoint minus inPoint; no
            // ordering of the two points is checked here.
            TemporalSpan temporalSpan = outPoint.Subtract(inPoint);
            return temporalSpan;
        }

        /// <summary>
        /// Creates the temporal segment.
        /// </summary>
        /// <param name="inPoint">The in point.</param>
        /// <param name="outPoint">The out point.</param>
        public static TemporalSegment CreateTemporalSegment(TemporalPoint inPoint, TemporalPoint outPoint)
        {
            // Used by both Trim and CreateSubclip, so any change to the segment layout affects
            // marks and subclips alike.
            TemporalSpan duration = CalculateDuration(inPoint, outPoint);
            // The segment starts at sample 0 at the duration's rate, carries the in point as its
            // offset at the in point's own rate, and spans the computed duration. For example, an
            // in point at 100 samples gives an offset of 100 samples.
            return new TemporalSegment(new TemporalPoint(0, duration.SampleRate), new TemporalSpan(inPoint.Samples, inPoint.SampleRate), duration);
        }

        /// <summary>
        /// Resets the marks of an AssetInfo or a LogicalAsset. Any other object leaves both lists
        /// empty, so the method changes nothing and raises no event.
        /// </summary>
        public static void UnTrim(object asset)
        {
            List<URI> associatedUris = new List<URI>();
            List<URN> trimmedContainers = new List<URN>();
            if (asset is AssetInfo)
            {
                // For a physical asset, every URN that resolves from its URI is a trimmed
                // container, and every temporal URI of those URNs in the asset's domain is reset.
                // If the marks can't be reset, the method returns without a message.
                if (AssetManagerService.GetInstance().CanResetMarks((asset as AssetInfo).URI))
                {
                    foreach (URN urn in ResolverService.GetInstance().GetURNListFromURI((asset as AssetInfo).URI))
                    {
                        associatedUris.AddRange(ResolverService.GetInstance().GetTemporalUris(urn, URI.CreateDomainUri((asset as AssetInfo).URI.Domain)));
                        trimmedContainers.Add(urn);
                    }
                }
                else
                {
                    return;
                }
            }
            else if (asset is LogicalAsset)
            {
                // For a logical asset, permission is judged on its primary physical asset alone,
                // but all of its associated URIs are reset, and its own URN is the only container
                // notified.
                if (AssetManagerService.GetInstance().CanResetMarks(MediaFrameLogicalAsset.GetPrimaryPhysicalAsset((asset as LogicalAsset).AssociatedUris)))
                {
                    trimmedContainers.Add((asset as LogicalAsset).urn);

                    associatedUris.AddRange((asset as LogicalAsset).AssociatedUris);
                }
                else
                {
                    return;
                }
            }

            // Only online material is touched. Each URI is checked again with CanResetMarks, so a
            // URI that can't be reset is skipped quietly rather than failing the whole call.
            URIClassificationHelper helper = new URIClassificationHelper();
            foreach (URI uriAssociated in associatedUris)
            {
                if (helper.IsOnlineMaterial(uriAssociated))
                {
                    try
                    {
                        if (AssetManagerService.GetInstance().CanResetMarks(uriAssociated))
                        {
                            TemporalSegment segment = AssetManagerService.GetInstance().ResetMarks(uriAssociated);
                            // The resolver's segment is updated only when ResetMarks returns one.
                            // A null result leaves the resolver record as it was.
                            if (segment != null)
                            {
                                ResolverService.GetInstance().UpdateTemporalSegment(uriAssociated, segment);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // The first failure shows an error and stops. URIs reset before it stay
                        // reset, later ones are not processed, and no OnTrimmed event fires.
                        MessageBoxEx.Show(Globals.GetTopLevelWindow(), String.Format(Resources.AssetActionError_UnableToTrim, uriAssociated), ex, Resources.AssetActionError_UnableToTrimTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            // Raised only after every URI was processed without error, once for each container
            // collected above. Duplicate URNs from the resolver would be notified more than once.
            foreach (URN trimmedContainerUrn in trimmedContainers)
            {
                if (trimmedHandlers != null)
                {
                    trimmedHandlers(trimmedContainerUrn);
                }
            }
        }

        /// <summary>
        /// Trims the specified asset.
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <param name="inPoint">The in point.</param>
        /// <param name="outPoint">The out point.</param>
        public static void Trim(object asset, TemporalPoint inPoint, TemporalPoint outPoint)
        {
            // Same collection and permission flow as UnTrim, but it checks CanSetMarks and applies
            // a new segment built from inPoint and outPoint.
            List<URI> associatedUris = new List<URI>();
            List<URN> trimmedContainers = new List<URN>();
            if (asset is AssetInfo)
            {
                if (AssetManagerService.GetInstance().CanSetMarks((asset as AssetInfo).URI))
                {
                    foreach (URN urn in ResolverService.GetInstance().GetURNListFromURI((asset as AssetInfo).URI))
                    {
                        associatedUris.AddRange(ResolverService.GetInstance().GetTemporalUris(urn, URI.CreateDomainUri((asset as AssetInfo).URI.Domain)));
                        trimmedContainers.Add(urn);
                    }
                }
                else
                {
                    return;
                }
            }
            else if (asset is LogicalAsset)
            {
                if (AssetManagerService.GetInstance().CanSetMarks(MediaFrameLogicalAsset.GetPrimaryPhysicalAsset((asset as LogicalAsset).AssociatedUris)))
                {
                    trimmedContainers.Add((asset as LogicalAsset).urn);

                    associatedUris.AddRange((asset as LogicalAsset).AssociatedUris);
                }
                else
                {
                    return;
                }
            }

            URIClassificationHelper helper = new URIClassificationHelper();
            foreach (URI uriAssociated in associatedUris)
            {
                // The segment is rebuilt for each URI from the same points, so every online URI
                // receives an equal segment.
                TemporalSegment tsUpdated = CreateTemporalSegment(inPoint, outPoint);

                if (helper.IsOnlineMaterial(uriAssociated))
                {
                    try
                    {
                        if (AssetManagerService.GetInstance().CanSetMarks(uriAssociated))
                        {
                            // The asset manager is updated first, and the resolver only after
                            // SetMarks returned, so a failing SetMarks leaves the resolver record
                            // unchanged.
                            AssetManagerService.GetInstance().SetMarks(uriAssociated, tsUpdated);
                            ResolverService.GetInstance().UpdateTemporalSegment(uriAssociated, tsUpdated);
                        }
                    }
                    catch (Exception ex)
                    {
                        // As in UnTrim, a failure stops the loop after the marks already set, and
                        // subscribers are not told about any container.
                        MessageBoxEx.Show(Globals.GetTopLevelWindow(), String.Format(Resources.AssetActionError_UnableToTrim, uriAssociated), ex, Resources.AssetActionError_UnableToTrimTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            foreach (URN trimmedContainerUrn in trimmedContainers)
            {
                if (trimmedHandlers != null)
                {
                    trimmedHandlers(trimmedContainerUrn);
                }
            }
        }

        /// <summary>
        /// Create a subclip
        /// </summary>
        /// <param name="uriPhysAsset">Source asset to create a sublclip of</param>
        /// <param name="nameSuffix">Suffix to add to the source physical asset name to create the name of the new subclip, source URL is used as the destination for the subclip.</param>
        /// <param name="strMessage">Reason subclip could not be created</param>
        public static Boolean CreateSubclip(URI uriPhysAsset, TemporalPoint inPoint, TemporalPoint outPoint, string nameSuffix, out string strMessage)
        {
			// Clean nameSuffix
			string nameSuffixClean = nameSuffix.Replace("<", "");
			// Strips the angle brackets from the suffix. A null nameSuffix makes Replace throw
			// before anything else runs.
			nameSuffixClean = nameSuffixClean.Replace(">", "");
            Boolean success = false;
            URIClassificationHelper helper = new URIClassificationHelper();
            // Subclips are only cut from online material. Otherwise the method returns false with
            // the not-online message.
            if (helper.IsOnlineMaterial(uriPhysAsset))
            {
                URI uripSubclip = null;
				// For example, AssetID "clip01" and suffix "<take2>" give "clip01_take2" before
				// the length cap is applied.
				string strSubclipName = uriPhysAsset.AssetID + "_" + nameSuffixClean;

                // A name of exactly 64 characters also passes through Substring unchanged, so only
                // longer names are shortened.
                if (strSubclipName.Length >= MAX_ASSET_NAME_LENGTH)
                {
                    strSubclipName = strSubclipName.Substring(0, MAX_ASSET_NAME_LENGTH);
                }
                try
                {
                    TemporalSegment tsSubclip = AssetAction.CreateTemporalSegment(inPoint, outPoint);
                    // The subclip goes to the source asset's own location, and its segment comes
                    // from CreateTemporalSegment. A null result means the asset manager made no
                    // subclip, which is reported as unsupported.
                    uripSubclip = AssetManagerService.GetInstance().CreateSubclip(uriPhysAsset, uriPhysAsset.Location, strSubclipName, tsSubclip, true);
                    if (uripSubclip != null)
                    {
                        // On success strMessage is not an error: it holds "location/assetID" of
                        // the new subclip for the caller to show. Every path assigns strMessage,
                        // as the out parameter requires.
                        strMessage = uripSubclip.Location + "/" + uripSubclip.AssetID;  // to which location it is going to
                        success = true;
                    }
                    else
                        strMessage = Resources.AssetActionError_SubclipNotSupported;
                }
                catch (Exception ex)
                {
                    // No dialog is shown here. The error text is built and handed by ref to
                    // MessageBoxEx.FormatMessage together with the exception, and the caller
                    // receives it through strMessage along with the false result.
                    strMessage = Resources.AssetActionError_CreatingSubclip + " '" + strSubclipName + "'.";
                    MessageBoxEx.FormatMessage(ex, ref strMessage);
                }
            }
            else
                strMessage = Resources.AssetActionError_SubclipNotOnline;

            return success;
        }

        /// <summary>
        /// Asks the asset manager to consolidate one physical asset. Failures are shown with the
        /// asset's location and ID and are not rethrown, so the caller cannot tell success from
        /// failure.
        /// </summary>
        public static void Consolidate(URI uriPhysAsset)
        {
            try
            {
                AssetManagerService.GetInstance().Consolidate(uriPhysAsset);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(Globals.GetTopLevelWindow(), 
                                    Resources.AssetActionError_UnableToConsolidate + " " + uriPhysAsset.Location + "/" + uriPhysAsset.AssetID + ".",
                                    ex,
                                    Resources.AssetActionError_UnableToConsolidateTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Renames a logical asset in two steps: first its primary physical asset, when there is
        /// one that may be renamed, then its Name metadata field.
        /// </summary>
        public static void Rename(LogicalAsset logical)
        {
            // user must be at least an Editor to rename an asset
            string blocked;
            // Throws a plain Exception when the user lacks the Editor role, before any dialog is
            // shown. The blocked text is not used.
            if (! LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.Editor, out blocked))
              throw new Exception("Insufficient privileges");
            
            //
            // prepare dialog to get new name
            //
            RenameAssetDlg dlg = new RenameAssetDlg();
            // if this asset does not have a physAsset yet (e.g. it is a virtual asset)
            // do not supply invalid chars list to the dialog 
            if (logical.AssociatedUris.Length > 0)
            {
                // get list of characters not supported from Asset Manager
                dlg.InvalidChars = AssetManagerService.GetInstance().GetInvalidChars();
            }
            // supply its original name to begin with
            dlg.Name = logical.Name;
            // Cancelling the dialog returns before anything is renamed.
            DialogResult res = dlg.ShowDialog(Globals.GetTopLevelWindow());
            if (res != DialogResult.OK)
                return;

            //
            // rename the physAsset
            //
            URI oldURI = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(logical.AssociatedUris);
            // The physical rename is skipped when there is no primary URI, when the URI has the
            // MediaFrame registered type, or, below, when it is a proxy. In those cases only the
            // metadata name changes.
            if ((oldURI != null) && (oldURI.RegisteredType != Minerex.MediaFrame.Definition.Metadata.MediaFrameRegisteredType))
            {
                // proxies are not renamed
                URIClassificationHelper helper = new URIClassificationHelper();
                if (!helper.IsProxy(oldURI))
                {
                    // construct new URI from new name
                    URI newUri = new URI(oldURI.Domain,
                                        oldURI.Device,
                                        oldURI.Location,
                                        dlg.Name,
                                        oldURI.RegisteredType);
                    //
                    // perform the actual rename
                    //
                    try
                    {
                        // The new URI keeps domain, device, location and type, and replaces only
                        // the asset ID with the entered name.
                        AssetManagerService.GetInstance().Rename(oldURI, newUri);
                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.Show(Globals.GetTopLevelWindow(),
                                            Resources.AssetActionError_UnableToRename + " " + ((object)oldURI.URL).ToString() + " to " + newUri + ".",
                                            ex,
                                            Resources.AssetActionError_UnableToRenameTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // After the error, the user chooses whether to continue with a
                        // metadata-only rename. Any answer but Yes ends the method, so the name
                        // field keeps its old value.
                        DialogResult res2 = MessageBox.Show(Globals.GetTopLevelWindow(),
                                                            Resources.AssetActionError_UnableToRenameContinueQuestion,
                                                            Resources.AssetActionError_RenameAsset,
                                                            MessageBoxButtons.YesNo,
                                                            MessageBoxIcon.Question);
                        //
                        // cancel asset metadata rename too, if physAsset could not be renamed
                        // and user does not want to continue to rename only metadata
                        //
                        if (res2 != DialogResult.Yes) return;
                    }
                }
            }

            //
            // update Name field for this asset
            //
            try
            {
                // Runs after a physical rename that succeeded or was skipped, and after a failed
                // one the user chose to continue past, so the metadata name can differ from the
                // physical asset ID.
                MetadataService.GetInstance().UpdateFieldValue(logical.urn, logical.uri, CoreMetadata.GetName(PredefinedMetadata.MetadataName), dlg.Name);
            }
            catch (Exception ex) 
            {
                MessageBoxEx.Show(Globals.GetTopLevelWindow(), Resources.AssetActionError_UnableToRenameNameField + " '" + dlg.Name + "'.", ex, Resources.AssetActionError_UnableToRenameTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Determines whether [can paste] [the specified target folder].
        /// </summary>
        /// <param name="target">The target folder.</param>
        /// <returns>
        /// 	<c>true</c> if [can paste] [the specified target folder]; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanPaste(AssetInfo target)
        {
            // True only when the clipboard holds logical assets or URIs and TransferHelper allows
            // copying them to the target URI. Logical assets are checked by their primary physical
            // URIs.
            bool bCanPaste = false;
            IDataObject ido = Clipboard.GetDataObject();
            if (ido != null)
            {
                object[] data = null;
                // The logical asset format is tested first, so when both formats are present the
                // URI array is ignored.
                if (ido.GetDataPresent(typeof(LogicalAsset[])))
                {
                    object[] oa = ido.GetData(typeof(LogicalAsset[])) as object[];
                    List<LogicalAsset> lst = new List<LogicalAsset>();
                    // Entries that are not LogicalAsset are skipped. If none remain, data stays
                    // null and the method returns false.
                    foreach (object obj in oa)
                    {
                        if (obj is LogicalAsset)
                        {
                            lst.Add(obj as LogicalAsset);
                        }
                    }
                    if (lst.Count > 0)
                    {
                        data = TransferHelper.GetPrimaryPhysicalAssetURIs(lst.ToArray());
                    }
                }
                else if (ido.GetDataPresent(typeof(URI[])))
                {
                    data = ido.GetData(typeof(URI[])) as URI[];
                }

                // A target without a URI also yields false.
                URI target_uri = target.URI;
                if ((data != null) && (target_uri != null))
                {
                    if (TransferHelper.CanTransfer(target_uri, data, TransferType.Copy))
                    {
                        bCanPaste = true;
                    }
                }
            }
            return bCanPaste;
        }

        /// <summary>
        /// Pastes the specified target.
        /// </summary>
        /// <param name="target">The target.</param>
        public static void Paste(AssetInfo target)
        {
            // Copies the clipboard contents into the target. The formats are tried in the same
            // order as in CanPaste, and empty arrays or a null target URI do nothing.
            IDataObject ido = Clipboard.GetDataObject();
            if (ido != null)
            {
                URI target_uri = target.URI;
                if (target_uri != null)
                {
                    if (ido.GetDataPresent(typeof(LogicalAsset[])))
                    {
                        LogicalAsset[] data = ido.GetData(typeof(LogicalAsset[])) as LogicalAsset[];
                        if (data.Length > 0)
                        {
                            // Unlike CanPaste, the logical assets are passed whole, not reduced to
                            // their primary physical URIs.
                            TransferHelper.TransferLogicalAssets(target_uri, data, TransferType.Copy);
                        }
                    }
                    else if (ido.GetDataPresent(typeof(URI[])))
                    {
                        URI[] data = ido.GetData(typeof(URI[])) as URI[];
                        if (data.Length > 0)
                        {
                            TransferHelper.TransferPhysicalAssets(target_uri, data, TransferType.Copy);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames the specified physical.
        /// </summary>
        /// <param name="physical">The physical.</param>
        public static void Rename(AssetInfo physical)
        {
            //
            // user must be at least an Editor to rename an asset
            //
            string blocked;
            // Same Editor check as the logical rename: it throws before the dialog opens.
            if (! LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.Editor, out blocked))
              throw new Exception("Insufficient privileges");

            // assuming physical assets that are not directories
            // physical.Text is most likely the various location from URI of the physical asset
            // so for renaming, we only need the AssetID of the physical asset URI
            string sCurrName = String.Empty;
            // Containers show the last segment of their URL as the current name, and other assets
            // show their AssetID.
            if (physical.URI.RegisteredType.Category == "container")
            {
                sCurrName = ExploreHelper.GetTerminalLocationSegment(((object)physical.URI.URL).ToString());
            }
            else
            {
                sCurrName = physical.URI.AssetID;
            }
            URI oldURI = physical.URI;
            RenameAssetDlg dlg = new RenameAssetDlg();
            dlg.InvalidChars = AssetManagerService.GetInstance().GetInvalidChars();
            dlg.Name = sCurrName;
            DialogResult res = dlg.ShowDialog(Globals.GetTopLevelWindow());
            if (res != DialogResult.OK)
                return;

            // GetNewURI decides whether the new name replaces the folder's last location segment
            // or the asset ID.
            URI newUri = GetNewURI(oldURI, dlg.Name);
            try
            {
                AssetManagerService.GetInstance().Rename(oldURI, newUri);
            }
            catch (Exception ex)
            {
                // The failure is shown with the old and new URLs and not rethrown, so the asset
                // keeps its old URI.
                MessageBoxEx.Show(Globals.GetTopLevelWindow(), String.Format(Resources.AssetActionError_UnableToRenameSpecific, ((object)oldURI.URL).ToString(), ((object)newUri.URL).ToString()), ex, Resources.AssetActionError_UnableToRenameTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the renamed URI, keeping domain, device and registered type.
        /// </summary>
        private static URI GetNewURI(URI oldURI, string newName)
        {
            URIClassificationHelper urichelper = new URIClassificationHelper();
            // A container with an empty asset ID is a folder whose name is the last segment of its
            // location.
            if (oldURI.RegisteredType.Category == "container" && oldURI.AssetID == "")
            {
                string sLocation = oldURI.Location;
                // The forward slash is searched first, and the backslash only when the location
                // has no forward slash at all.
                int iWhere = sLocation.LastIndexOf('/');
                if (iWhere == -1) iWhere = sLocation.LastIndexOf('\\');
                // Keeps everything up to and including the separator. "media/news/old" renamed to
                // "new" becomes "media/news/new", and "D:\clips\old" becomes "D:\clips\new". With
                // no separator iWhere is -1, Substring(0, 0) is empty, and the location becomes
                // just the new name.
                sLocation = sLocation.Substring(0, iWhere + 1);
                sLocation = sLocation + newName;

                string strAssetID;
                strAssetID = "";
                URI newUriForFolder = new URI(oldURI.Domain,
                                    oldURI.Device,
                                    sLocation,
                                    strAssetID,
                                    oldURI.RegisteredType);
                return newUriForFolder;
            }

            // Files and containers with an asset ID keep their location, and only the asset ID
            // becomes the new name.
            URI newUri = new URI(oldURI.Domain,
                        oldURI.Device,
                        oldURI.Location,
                        newName,
                        oldURI.RegisteredType);
            return newUri;
        }

        /// <summary>
        /// Creates a new folder in the specified container.
        /// </summary>
        /// <param name="a">A.</param>
        public static void NewFolder(AssetInfo a)
        {
            // Creates a child container under the given asset, but only where the asset manager
            // allows it. Otherwise, or when the dialog is cancelled, nothing happens.
            try
            {
                if (AssetManagerService.GetInstance().CanCreateContainer(a.URI))
                {                                        
                    RenameAssetDlg dlg = new RenameAssetDlg();
                    // get list of characters not supported from Asset Manager
                    dlg.InvalidChars = AssetManagerService.GetInstance().GetInvalidChars();
                    // The dialog is reused with folder captions and the default folder name
                    // prefilled as the editable name.
                    dlg.Text = Resources.New_Folder;
                    dlg.Prompt = Resources.New_Folder_Name;
                    dlg.Name = Resources.New_Folder;
                    // Unlike the other dialogs in this class, this one is shown without the
                    // top-level owner window.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        AssetManagerService.GetInstance().CreateContainer(a.URI, dlg.Name);
                    }                    
                }
            }
            catch (Exception ex)
            {
                // Any failure, including from CanCreateContainer, is shown as a warning and not
                // rethrown.
                MessageBoxEx.Show(Resources.Create_Folder_Error_Text, ex, Resources.Create_Folder_Error_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Deletes physical assets after one confirmation. It throws first if the user lacks the
        /// Editor role.
        /// </summary>
        public static void Delete(AssetInfo[] assets)
        {
            //
            // user must be at least an Editor to delete an asset
            //
            string blocked;
            if (! LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.Editor, out blocked))
               throw new Exception("Insufficient privileges");

            DialogResult dlgRes;
            // Exactly one asset gets the singular prompt. Every other count, including zero, gets
            // the plural prompt filled with the count.
            if (assets.Length == 1)
            {
                dlgRes = MessageBox.Show(Globals.GetTopLevelWindow(),
                                        Resources.AssetAction_ConfirmSinglePhysicalDeletion,
                                        Resources.AssetAction_ConfirmSinglePhysicalDeletionTitle,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                dlgRes = MessageBox.Show(Globals.GetTopLevelWindow(),
                                        String.Format(Resources.AssetAction_ConfirmMultiplePhysicalDeletion, assets.Length.ToString()),
                                        Resources.AssetAction_ConfirmMultiplePhysicalDeletionTitle,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            if (dlgRes == DialogResult.Yes)
            {
                // Runs only on Yes. Errors from the asset manager are not caught here and reach
                // the caller.
                AssetManagerService.GetInstance().Delete(assets, true);
            }
        }

        /// <summary>
        /// Deletes the specified assets.
        /// </summary>
        /// <param name="assets">The assets.</param>
        public static void Delete(LogicalAsset[] assets)
        {
            //
            // user must be at least an Editor to delete an asset
            //
            string blocked;
            if (! LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.Editor, out blocked))
                throw new Exception("Insufficient privileges");

            DeleteDlg deleteDialog = new DeleteDlg();
            if (deleteDialog.ShowDialog(Globals.GetTopLevelWindow()) == DialogResult.OK)
            {
                DialogResult res;
                // An option not listed here, or cancelling the first dialog, deletes nothing.
                switch (deleteDialog.Option)
                {
                    case DeleteDlg.DeleteOption.DeleteOnlineOnly:
                        if (assets.Length == 1)
                        {
                            res = MessageBox.Show(Globals.GetTopLevelWindow(),
                                                    Resources.AssetAction_ConfirmSingleOnlineDeletion,
                                                    Resources.AssetAction_ConfirmSingleOnlineDeletionTitle,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        else
                        {
                            res = MessageBox.Show(Globals.GetTopLevelWindow(),
                                                    String.Format(Resources.AssetAction_ConfirmMultipleOnlineDeletion, assets.Length.ToString()),
                                                    Resources.AssetAction_ConfirmMultipleOnlineDeletionTitle,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        if (res == DialogResult.Yes)
                        {
                            // Removes the online material of the logical assets.
                            AssetManagerService.GetInstance().DeleteOnlineMaterial(assets, true);
                        }
                        break;

                    case DeleteDlg.DeleteOption.DeleteAllComponents:
                        if (assets.Length == 1)
                        {
                            res = MessageBox.Show(Globals.GetTopLevelWindow(),
                                                    Resources.AssetAction_ConfirmSingleDeletion,
                                                    Resources.AssetAction_ConfirmSingleDeletionTitle,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        else
                        {
                            res = MessageBox.Show(Globals.GetTopLevelWindow(),
                                                    String.Format(Resources.AssetAction_ConfirmMultipleDeletion, assets.Length.ToString()),
                                                    Resources.AssetAction_ConfirmMultipleDeletionTitle,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        if (res == DialogResult.Yes)
                        {
                            // Removes the whole asset, the broadest of the three options.
                            AssetManagerService.GetInstance().DeleteAsset(assets, true);
                        }
                        break;

                    case DeleteDlg.DeleteOption.DeleteProxyOnly:
                        if (assets.Length == 1)
                        {
                            res = MessageBox.Show(Globals.GetTopLevelWindow(),
                                                    Resources.AssetAction_ConfirmSingleProxyDeletion,
                                                    Resources.AssetAction_ConfirmSingleProxyDeletionTitle,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        else
                        {
                            res = MessageBox.Show(Globals.GetTopLevelWindow(),
                                                    String.Format(Resources.AssetAction_ConfirmMultipleProxyDeletion, assets.Length.ToString()),
                                                    Resources.AssetAction_ConfirmMultipleProxyDeletionTitle,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        if (res == DialogResult.Yes)
                        {
                            // Removes only the proxies of the assets.
                            AssetManagerService.GetInstance().DeleteProxy(assets, true);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the proxy.
        /// </summary>
        /// <param name="uriPhysAsset">Physical asset to create a proxy for.</param>
        /// <returns>true if successful</returns>
        public static Boolean CreateProxy(URI uriPhysAsset)
        {
            //
            // user must be at least an Editor to make a proxy?
            //
            string blocked;
            if (!LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.Editor, out blocked))
                throw new Exception("Insufficient privileges");

            Boolean success = false;
            try
            {
                ProxyManagerService.GetInstance().ScheduleProxyObjectGeneration(uriPhysAsset);
                // The string "ProxyGenerationScheduled" is passed to OptionalMessageBox as the key
                // for this notice.
                OptionalMessageBox.Show(Globals.GetTopLevelWindow(), "ProxyGenerationScheduled", String.Format(Resources.AssetAction_ProxyGenerationScheduled, ((object)uriPhysAsset.URL).ToString()), Resources.AssetAction_ProxyGenerationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Set only after scheduling and the notice both returned. Any exception leaves the
                // result false and shows an error naming the asset URL.
                success = true;
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(Globals.GetTopLevelWindow(), String.Format(Resources.AssetActionError_SchedulingProxyCreation, ((object)uriPhysAsset.URL).ToString()), ex, Resources.AssetActionError_SchedulingProxyCreationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return success;
        }

        /// <summary>
        /// Goes through the same role check, scheduling and messages as CreateProxy, so the two
        /// differ only by name.
        /// </summary>
        public static Boolean RecreateProxy(URI uriPhysAsset)
        {
            return CreateProxy(uriPhysAsset);
        }
    }
}
