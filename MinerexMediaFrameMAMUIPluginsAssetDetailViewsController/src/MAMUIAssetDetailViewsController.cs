/*
 * Coordinates a set of asset detail views (component selector, clip player, storyboard, core
 * metadata, MDI metadata, script and foreign metadata) behind one COM-visible controller. A host
 * registers each view through the Add*Control methods, then calls Initialize to connect view
 * events to the relay handlers here, which pass positions, marks, keywords and thumbnails between
 * the views. Every load path unloads first, wraps the asset as the current asset and runs
 * LoadURIViews, which classifies the asset's URIs, feeds each view and records the loaded URIs in
 * per-load dictionaries that Unload clears. The controller also acts as a single managed-menu
 * control by forwarding menu queries to whichever monitored view last reported itself active.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.MAMUIPlugins;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

using Minerex.MediaFrame.MAMUIPlugins.ComponentSelector;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer;
using Minerex.MediaFrame.MAMUIPlugins.Storyboard;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MDIMetadata;
using Minerex.MediaFrame.MAMUIPlugins.Script;
using Minerex.MediaFrame.MAMUIPlugins.ForeignMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetDetails
{
    /// <summary>
    /// Exposed to COM under a fixed class identifier and ProgId. ClassInterfaceType.None means no
    /// class interface is generated, so COM clients reach the object only through the interfaces it
    /// implements.
    /// </summary>
    [ComVisible(true),
     ClassInterface(ClassInterfaceType.None),
     Guid("57590B73-7079-4ca8-A003-CCA31B695920"),
     ProgId("MAMUIPlugins.MAMUIAssetDetailViewsController"),]
    public class MAMUIAssetDetailViewsController : IMAMUIAssetDetailViewsController, IMAMUIManagedMenuControl
    {
        #region Private Data Members
        // View Interfaces
        private IComponentSelectorControl m_ComponentSelectorView = null;
        /// <summary>
        /// Each view reference holds the last view passed to its Add method, and a later call
        /// replaces it. A reference stays null when its Add method is never called.
        /// </summary>
        private IClipPlayerControl m_ClipPlayerView = null;
        private IStoryboardControl m_StoryboardView = null;
        private ICoreMetadataControl m_CoreMetadataView = null;
        private IMDIMetadataControl m_MDIMetadataView = null;
        private IScriptControl m_ScriptView = null;
        private IForeignMetadataControl m_ForeignMetadataView = null;

        /// <summary>
        /// Wrapper around the asset currently loaded. The Load methods set it, Unload clears it,
        /// and IsAssetLoaded reads it.
        /// </summary>
        private MediaFrameAsset m_CurrentAsset = null;
        /// <summary>
        /// Per-load record of which view displays each URI. Dictionary.Add throws on a key that is
        /// already present, so material URIs are checked with ContainsKey before they are added.
        /// Unload clears this map so that the next load starts empty.
        /// </summary>
        private Dictionary<URI, IMAMUIAssetDetailsControl> m_ControlsByURI = new Dictionary<URI, IMAMUIAssetDetailsControl>();
        /// <summary>
        /// Physical asset info for each distinct material URI found during the load. It is kept so
        /// that SetCurrentMDIMetadata can switch the MDI view between them without fetching them
        /// again.
        /// </summary>
        private Dictionary<URI, AssetInfo> m_AssetInfoByURI = new Dictionary<URI, AssetInfo>();
        /// <summary>
        /// Foreign metadata XML for each URI, filled during the load so that
        /// SetCurrentForeignMetadata can redisplay an entry without calling the metadata service
        /// again.
        /// </summary>
        private Dictionary<URI, ForeignMetadataDisplay> m_ForeignMetadataByURI = new Dictionary<URI, ForeignMetadataDisplay>();
        #endregion
        #region IMAMUIManagedMenuControl Members
        // This member allows us to emulate the behavior of a user control
        // with respect to the shared menu.
        private IMAMUIManagedMenuControl m_activeControl;
        /// <summary>
        /// The activity and menu events are raised with this controller as the sender, so the host
        /// sees one control in place of the individual views.
        /// </summary>
        public event ControlIsActive OnControlIsActive;
        public event ControlIsInactive OnControlIsInactive;
        public event MenuUpdate OnMenuUpdate;
        public event ControlActive OnControlActive;
        #endregion
        #region Private Delegate Implementations (User Control Intercepts)
        /// <summary>
        /// URIs last shown in the MDI metadata view and in the foreign metadata view. Both are
        /// reset to null at the start of every LoadURIViews and are set again as views are filled
        /// or switched.
        /// </summary>
        private URI m_currentMDIURI;
        private URI m_currentForeignMetadataURI;
        #endregion
        #region Constructor / Destructor
        /// <summary>
        /// Points the resource lookups at the application's current culture, so the localized error
        /// texts used below follow that culture.
        /// </summary>
        public MAMUIAssetDetailViewsController()
        {
            // Default culture for translation to other languages.
            Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
        }
        #endregion
        #region Private Methods
        // Private Methods
        private double GetAspectRatio(LogicalAsset la)
        {
            // Returns -1 for a missing asset or for any aspect ratio other than the two known
            // ones. The result is passed to the clip player unchanged.
            if (la == null)
                return -1;

            switch (la.AspectRatio)
            {
                case Asset.AspectRatio.Standard:
                    // 4:3 written as a decimal.
                    return (double)1.3333333333333333;
                case Asset.AspectRatio.Widescreen:
                    // 16:9 written as a decimal.
                    return (double)1.7777777777777777;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// Rescales a temporal URI's segment to another sample rate. The factor is the material
        /// start's ticks per sample divided by the target's, and the start, offset and duration
        /// sample counts are each multiplied by it and truncated to whole samples. Example: a
        /// source at 400000 ticks per sample and a target at 200000 give a factor of 2, so a
        /// 1000-sample duration becomes 2000. Input that is not temporal, including null, is
        /// returned as it is.
        /// </summary>
        private URI NormalizeSampleRate(URI uri, TemporalSampleRate sr)
        {
            if (uri is TemporalURI)
            {
                TemporalURI temporalUri = uri as TemporalURI;

                double difference = temporalUri.TemporalSegment.MaterialStart.SampleRate.TicksPerSample / sr.TicksPerSample;
                // The new start is built from the absolute start's sample count, not the material
                // start's.
                TemporalPoint start = new TemporalPoint((long)(temporalUri.TemporalSegment.AbsoluteStart.Samples * difference), new TemporalSampleRate(sr.TicksPerSample));
                TemporalSpan materialOffset = new TemporalSpan((long)(temporalUri.TemporalSegment.MaterialOffset.Samples * difference), sr.TicksPerSample);
                TemporalSpan materialDuration = new TemporalSpan((long)(temporalUri.TemporalSegment.MaterialDuration.Samples * difference), sr.TicksPerSample);
                TemporalSegment ts = new TemporalSegment(start, materialOffset, materialDuration);
                // Keeps the original URI and swaps in the rescaled segment.
                TemporalURI newTemporalURI = new TemporalURI(uri, ts);

                return newTemporalURI;
            }
            return uri;
        }
        /// <summary>
        /// Fills the views for one load: a physical asset (assetInfo set, logicalAsset null) or a
        /// logical asset (the reverse). It makes three passes over the URI list. The first usable
        /// proxy video goes to the clip player, the first usable storyboard proxy goes to the
        /// storyboard, and then every URI is checked for script, material or foreign metadata
        /// content. Callers run Unload first, because the dictionary Adds here throw on keys left
        /// over from a previous load.
        /// </summary>
        private void LoadURIViews(AssetInfo assetInfo, LogicalAsset logicalAsset)
        {               
            // Ensures that only the first material asset found is loaded into the MDI view; any
            // later ones are only recorded.
            bool hasMDI = false;

            m_currentMDIURI = null;
            m_currentForeignMetadataURI = null;

            // Is -1 for a physical asset, since GetAspectRatio then receives null.
            double aspectRatio = GetAspectRatio(logicalAsset);

            URI[] UriList;
            if (assetInfo != null)
            {
                // A physical asset contributes only its own URI.
                UriList = new URI[1] { assetInfo.URI };
                if (m_ComponentSelectorView != null)
                {
                    ((IMAMUIAssetDetailsControl)m_ComponentSelectorView).HideErrorPanel();
                    m_ComponentSelectorView.LoadPhysicalAsset(assetInfo);
                }
            }
            else
            {
                // A logical asset contributes every URI associated with it.
                UriList = logicalAsset.AssociatedUris;
                if (m_ComponentSelectorView != null)
                {
                    ((IMAMUIAssetDetailsControl)m_ComponentSelectorView).HideErrorPanel();
                    m_ComponentSelectorView.LoadLogicalAsset(logicalAsset);
                }
            }

            URIClassificationHelper helper = new URIClassificationHelper();
            // Fetched once here and matched against each script URI in the third pass.
            RegisteredType[] nrcsTypes = Minerex.MediaFrame.Definition.NRCSAssets.GetAllRegisteredTypes();

            // Stays null for a physical asset, which makes the proxy normalization below yield
            // null.
            URI mainMaterial = null;
            if (logicalAsset != null)
            {
                // Determine which uri's are of the primary physical asset type based on the
                // URI's associated with the logical asset.
                mainMaterial = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(logicalAsset.AssociatedUris);
            }
            
            // Check for Proxies types in which the MAMUI can handle
            foreach (URI uri in UriList)
            {
                // Only show viewable proxies (locally accessible with single TemporalSegment)
                if (helper.IsProxy(uri) && uri.IsLocal && (uri.RegisteredType == Definition.ProxyAssets.AnyProxyVideo))
                {
                    // Only a local proxy of the any-proxy-video type reaches this point. The main
                    // material's segment is rescaled to the proxy's sample rate so that the two
                    // durations can be compared in the same units.
                    TemporalURI temporalUri = uri as TemporalURI;
                    // Is null when there is no main material or when the proxy URI has no temporal
                    // segment. It is still passed to the clip player either way.
                    URI normalizedUri = (temporalUri != null) ? NormalizeSampleRate(mainMaterial, temporalUri.TemporalSegment.MaterialStart.SampleRate) : null;
                    TemporalURI newTemporalUri = normalizedUri as TemporalURI;
                    if (newTemporalUri != null && newTemporalUri.TemporalSegment != null)
                    {
                        // If the main material is shorter than the proxy, the proxy is trimmed to
                        // the main material's segment. Example: a 1200-sample proxy whose main
                        // material normalizes to 900 samples is played with the 900-sample
                        // segment. If the main material were 1500 samples, the proxy would keep
                        // its own segment.
                        if (newTemporalUri.TemporalSegment.MaterialDuration.Samples < temporalUri.TemporalSegment.MaterialDuration.Samples)
                        {
                            temporalUri = new TemporalURI(uri, newTemporalUri.TemporalSegment);
                        }
                    }
                    else if (temporalUri == null && assetInfo != null)
                    {
                        // A physical proxy without a temporal segment gets one that starts at
                        // sample 0 and spans its whole Duration property. Without that property
                        // the proxy is skipped.
                        TemporalSpan assetTemporalSpan = assetInfo.AssetProperties["Duration"] as TemporalSpan;
                        if (assetTemporalSpan != null)
                        {
                            TemporalPoint materialStart = new TemporalPoint(0, assetTemporalSpan.SampleRate);
                            TemporalSpan materialOffset = new TemporalSpan(0, assetTemporalSpan.SampleRate);
                            temporalUri = new TemporalURI(uri, new TemporalSegment(materialStart, materialOffset, assetTemporalSpan));
                        }
                    }

                    // A proxy that yields no temporal URI is skipped, and the search continues
                    // with the next URI.
                    if (temporalUri != null)
                    {
                        if (m_ClipPlayerView != null)
                        {
                            ((IMAMUIAssetDetailsControl)m_ClipPlayerView).HideErrorPanel();
                            // The clip player receives the proxy URI, the main material rescaled
                            // to the proxy's rate, and the aspect ratio (-1 when unknown).
                            m_ClipPlayerView.LoadMedia(temporalUri, normalizedUri, aspectRatio);
                            m_ControlsByURI.Add(temporalUri, (IMAMUIAssetDetailsControl)m_ClipPlayerView);
                        }
                        // The loop stops at the first proxy that yields a temporal URI, even when
                        // no clip player is registered, so at most one proxy is offered.
                        break;
                    }
                }
            }

            foreach (URI uri in UriList)
            {
                if (helper.IsProxy(uri) && uri.IsLocal && (uri.RegisteredType == Definition.ProxyAssets.StoryboardRegisteredType))
                {
                    TemporalURI temporalUri = uri as TemporalURI;
                    // For a logical asset with temporal main material, the storyboard uses the
                    // main material's segment in place of any segment on the proxy URI.
                    if (mainMaterial != null && mainMaterial is TemporalURI)
                    {
                        temporalUri = new TemporalURI(uri, (mainMaterial as TemporalURI).TemporalSegment);
                    }
                    else if (temporalUri == null && assetInfo != null)
                    {
                        // A physical storyboard proxy without a temporal segment is loaded with no
                        // segment at all.
                        temporalUri = new TemporalURI(uri, null);
                    }

                    // The result is null only for a logical asset's non-temporal proxy when there
                    // is no temporal main material; in that case the next URI is tried.
                    if (temporalUri != null)
                    {
                        if (m_StoryboardView != null)
                        {
                            ((IMAMUIAssetDetailsControl)m_StoryboardView).HideErrorPanel();
                            m_StoryboardView.Load(temporalUri);
                            m_ControlsByURI.Add(temporalUri, (IMAMUIAssetDetailsControl)m_StoryboardView);
                        }
                        // As with the clip player, only the first matching storyboard proxy is
                        // used.
                        break;
                    }
                }
            }

            // Check for additional Information 
            foreach (URI uri in UriList)
            {
                // Handle Script (nrcs) 
                if (uri.RegisteredType.Category == "nrcsScript")
                {
                    // A script URI is loaded only if its type equals one of the registered NRCS
                    // types. A URI whose category matches but whose type is not in that list is
                    // ignored.
                    foreach (RegisteredType registeredType in nrcsTypes)
                    {
                        if (uri.RegisteredType == registeredType)
                        {
                            if (m_ScriptView != null)
                            {
                                try
                                {
                                    string metadataXML = string.Empty;
                                    // The script XML comes from the metadata service. A failure
                                    // here or in the view is shown to the user, and the loop
                                    // continues with the next URI.
                                    metadataXML = MetadataService.GetInstance().GetMetadataXML(uri);

                                    ((IMAMUIAssetDetailsControl)m_ScriptView).HideErrorPanel();
                                    m_ScriptView.Load("StoryID", metadataXML);
                                    m_ControlsByURI.Add(uri, (IMAMUIAssetDetailsControl)m_ScriptView);
                                }
                                catch (Exception exc)
                                {
                                    MessageBoxEx.Show(Globals.GetTopLevelWindow(),
                                        string.Format(Properties.Resources.Error_Text_Unable_To_Retrieve_Script, uri.ToString()),
                                        exc,
                                        Properties.Resources.Error_Text_Unable_To_Retrieve_Script_Title,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
                else if (helper.IsMaterial(uri) || uri.RegisteredType == Definition.NTFSAssets.NTFSFileRegisteredType || uri.RegisteredType == Definition.NTFSAssets.WavRegisteredType || uri.RegisteredType == RegisteredType.Parse("text/file"))
                {
                    try
                    {
                        // For a logical asset, each material URI is looked up in the asset manager
                        // to get its physical asset info, and the result is stored in the
                        // assetInfo parameter. For a physical asset, the AssetInfo passed in is
                        // used directly.
                        if (m_MDIMetadataView != null && logicalAsset != null)
                        {
                            try
                            {
                                // If this lookup throws, assetInfo keeps its value from the
                                // previous material URI (null for the first one). The duplicate
                                // check below normally stops that earlier value from being added
                                // again.
                                assetInfo = AssetManagerService.GetInstance().GetAssetInfo(uri);
                            }
                            catch (Exception exc)
                            {
                                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance().LogEvent(this,
                                            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User,
                                            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Warning,
                                            "Failed to acquire physical asset metadata (" + uri.ToString() + ").  " + exc.Message);

                                // Physical Asset Not Available in AssetManager or the URI requested was not a physical component URI type
                                m_MDIMetadataView.ShowErrorPanel(Properties.Resources.Error_Text_Physical_Asset_Not_Available);
                            }
                        }
                        if (assetInfo != null)
                        {
                            // A material URI that resolves to a physical URI already registered is
                            // logged as a duplicate instead of making Dictionary.Add throw.
                            if (!m_ControlsByURI.ContainsKey(assetInfo.URI))
                            {
                                // Only the first distinct physical asset is displayed; the others
                                // stay selectable through SetCurrentMDIMetadata.
                                if (!hasMDI)
                                {
                                    m_MDIMetadataView.HideErrorPanel();
                                    m_MDIMetadataView.Load(assetInfo);
                                    m_currentMDIURI = assetInfo.URI;
                                    hasMDI = true;
                                }

                                // Every distinct physical asset is recorded, including the one on
                                // display.
                                m_AssetInfoByURI.Add(assetInfo.URI, assetInfo);
                                m_ControlsByURI.Add(assetInfo.URI, m_MDIMetadataView);
                            }
                            else
                            {
                                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService svc = MAMUIShared.EventLog.EventLoggingService.GetInstance();
                                if (svc != null)
                                {
                                    svc.LogEvent(this,
                                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User,
                                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Warning,
                                        "Attempted to load duplicate URI: " + assetInfo.URI);
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any other failure for this URI is reported to the user, and the
                        // remaining URIs are still processed.
                        MessageBoxEx.Show(Globals.GetTopLevelWindow(),
                            string.Format(Properties.Resources.Error_Text_Unable_To_Retrieve_Physical_Asset, uri.ToString()),
                            exc,
                            Properties.Resources.Error_Text_Unable_To_Retrieve_Physical_Asset_Title,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (uri.RegisteredType.Category == "foreignMetadata")
                {
                    try
                    {
                        // Handle Foreign Metadata
                        string foreignXml = MetadataService.GetInstance().GetMetadataXML(uri);
                        // No transform is supplied, so both the view and the stored entry receive
                        // a null XSLT.
                        string xslt = null;

                        m_ForeignMetadataView.HideErrorPanel();
                        // Each foreign metadata URI is loaded into the view in turn, so the last
                        // one that succeeds is the one left on screen. The MDI view, in contrast,
                        // keeps the first.
                        m_ForeignMetadataView.Load(foreignXml, xslt);
                        m_currentForeignMetadataURI = uri;

                        // Dictionary.Add throws on a repeated URI, and the catch below turns that
                        // into an error message.
                        m_ControlsByURI.Add(uri, m_ForeignMetadataView);
                        m_ForeignMetadataByURI.Add(uri, new ForeignMetadataDisplay(foreignXml, xslt));
                    }
                    catch (Exception exc)
                    {
                        MessageBoxEx.Show(Globals.GetTopLevelWindow(),
                            string.Format(Properties.Resources.Error_Text_Unable_To_Retrieve_Foreign_Metadata, uri.ToString()),
                            exc,
                            Properties.Resources.Error_Text_Unable_To_Retrieve_Foreign_Metadata_Title,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        #endregion
        #region Public API
        #region Additional Specified API functions
        /// <summary>
        /// Switches the foreign metadata view to an entry recorded during the last load. A URI not
        /// recorded in this load shows the not-available panel and leaves the current URI
        /// unchanged. A recorded entry that is null shows the deleted-item message. A null uri
        /// makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public void SetCurrentForeignMetadata(URI uri)
        {
            if (m_ForeignMetadataByURI.ContainsKey(uri))
            {
                // The error panel is hidden first so that a panel left by an earlier selection
                // does not cover the new content.
                m_ForeignMetadataView.HideErrorPanel();
                ForeignMetadataDisplay fmd = m_ForeignMetadataByURI[uri];
                if (fmd == null)
                {
                    m_ForeignMetadataView.ShowErrorPanel(string.Format(Properties.Resources.Error_Text_Item_Was_Deleted, uri.URL.ToString()));
                }
                else
                {
                    m_ForeignMetadataView.Load(fmd.Xml, fmd.Xslt);
                }
                // The current URI is updated even when the deleted-item message is shown.
                m_currentForeignMetadataURI = uri;
            }
            else
            {
                m_ForeignMetadataView.ShowErrorPanel(Properties.Resources.Error_Text_Foreign_Metadata_Not_Available);
            }
        }

        /// <summary>
        /// Uses the same selection logic as SetCurrentForeignMetadata, applied to the physical
        /// asset infos recorded for material URIs during the last load.
        /// </summary>
        public void SetCurrentMDIMetadata(URI uri)
        {
            if (m_AssetInfoByURI.ContainsKey(uri))
            {
                m_MDIMetadataView.HideErrorPanel();
                AssetInfo ai = m_AssetInfoByURI[uri];
                if (ai == null)
                {
                    m_MDIMetadataView.ShowErrorPanel(string.Format(Properties.Resources.Error_Text_Item_Was_Deleted, uri.URL.ToString()));
                }
                else
                {
                    m_MDIMetadataView.Load(m_AssetInfoByURI[uri]);
                }
                m_currentMDIURI = uri;
            }
            else
            {
                m_MDIMetadataView.ShowErrorPanel(Properties.Resources.Error_Text_Physical_Asset_Not_Available);
            }
        }

        /// <summary>
        /// Loads the logical asset that a URN names in the given domain. The views are cleared
        /// first, and they stay empty when no metadata record is found. OnMenuUpdate is raised in
        /// both cases so the host refreshes its menus. Errors from parsing or retrieval propagate
        /// to the caller.
        /// </summary>
        public void LoadLogicalAssetByURN(string urn, string domain)
        {
            this.Unload();
            URN urnObj = URN.Parse(urn);
                
            LogicalAsset temp = RetrieveLogicalAsset(domain, urnObj);
            if (temp != null)
            {
                // Resolves to the LogicalAsset overload, which loads the retrieved asset without
                // fetching it again.
                LoadLogicalAsset(temp);
            }

            if (OnMenuUpdate != null)
                OnMenuUpdate(this);
        }

        /// <summary>
        /// Asks the resolver for the URN's URIs of the MediaFrame metadata type within the domain,
        /// then fetches the logical asset from the first one. Returns null when there are none.
        /// Failures are rethrown inside an Exception whose message names the URN or URI, with the
        /// original kept as the inner exception.
        /// </summary>
        private LogicalAsset RetrieveLogicalAsset(string domain, URN urnObj)
        {
            LogicalAsset rc = null;
            URI[] uriList = null;
            try
            {
                uriList = ResolverService.GetInstance().GetURIListByType(urnObj, Definition.Metadata.MediaFrameRegisteredType, URI.CreateDomainUri(domain));
            }
            catch (Exception exc)
            {
                throw new Exception("Error retrieving metadata records for asset '" + urnObj.ToString() + "'.  ", exc);
            }
            if (uriList != null && uriList.Length > 0)
            {
                try
                {
                    // Only the first metadata URI is used when several exist.
                    rc = MetadataService.GetInstance().GetLogicalAsset(uriList[0]);
                }
                catch (Exception exc)
                {
                    throw new Exception("Error retrieving Logical Asset for URI '" + uriList[0].URL.ToString() + "'.  ", exc);
                }
            }
            return rc;
        }

        /// <summary>
        /// Loads the logical asset behind a URI. A single URN loads directly, several URNs let the
        /// user choose in a dialog, and none throws after the views have already been cleared.
        /// </summary>
        public void LoadLogicalAssetByURI(string uriObjID)
        {
            Unload();
            URI uriObj = URI.Parse(uriObjID);
            URN[] urnList = ResolverService.GetInstance().GetURNListFromURI(uriObj);
            // Each URN's asset is retrieved before the dialog opens, and an entry can be null when
            // a URN has no metadata record. Cancelling the dialog leaves the views unloaded.
            if (urnList.Length > 1)
            {
                List<LogicalAsset> logAssetList = new List<LogicalAsset>();
                foreach (URN urn in urnList)
                {
                    logAssetList.Add(RetrieveLogicalAsset(uriObj.Domain, urn));
                }
                LogicalAsset[] logAssetArray = logAssetList.ToArray();

                LogicalAssetSelectionDlg dlg = new LogicalAssetSelectionDlg(logAssetArray);
                if (dlg.ShowDialog(Globals.GetTopLevelWindow()) == DialogResult.OK)
                {
                    LoadLogicalAsset(dlg.SelectedLogicalAsset);
                }
            }
            else if (urnList.Length == 0)
            {
                throw new Exception(String.Format("The specified URI ({0}) is not associated with any URN.", uriObjID));
            }
            else
            {
                // This path unloads again and raises OnMenuUpdate itself, so the event below fires
                // a second time.
                LoadLogicalAssetByURN(urnList[0].ToString(), uriObj.Domain);
            }

            if (OnMenuUpdate != null)
                OnMenuUpdate(this);
        }
        #endregion
        #region IMAMUIAssetDetailViewsController API
        /// <summary>
        /// True once a Load method has set the current asset, until Unload clears it.
        /// </summary>
        public bool IsAssetLoaded
        {
            get { return (m_CurrentAsset != null); }
        }

        public MediaFrameAsset CurrentAsset
        {
            get { return m_CurrentAsset; }
        }
        #endregion
        #region Control Add/Set API
        /// <summary>
        /// Menu updates are forwarded only from the view currently marked active; updates from
        /// other views are dropped. The host always receives this controller as the sender.
        /// </summary>
        private void control_OnMenuUpdate(object sender)
        {
            // Trap the areas of interest and delegate the remaining out to our client.
            if (m_activeControl == sender && OnMenuUpdate != null)
                OnMenuUpdate(this);
        }

        /// <summary>
        /// An inactive notice from a view that is not the active one is ignored, so a late event
        /// from a previously active view cannot clear a newer selection.
        /// </summary>
        private void control_OnControlIsInactive(object sender)
        {
            if (m_activeControl == sender)
            {
                m_activeControl = null;
                if (OnControlIsInactive != null)
                    OnControlIsInactive(this);
            }
        }

        /// <summary>
        /// The last view to report activity becomes the active control, replacing any earlier one,
        /// and menu queries are then delegated to it. The cast yields null if the sender is not a
        /// managed menu control.
        /// </summary>
        private void control_OnControlIsActive(object sender)
        {
            m_activeControl = sender as IMAMUIManagedMenuControl;
            if (OnControlIsActive != null)
                OnControlIsActive(this);
        }

        /// <summary>
        /// Subscribes the three activity and menu handlers on a view, and ignores null. Nothing
        /// here unsubscribes, so monitoring the same view twice runs each handler twice per event.
        /// </summary>
        public void ApplyControlMonitor(IMAMUIManagedMenuControl control)
        {
            if (control != null)
            {
                control.OnControlIsActive += new ControlIsActive(control_OnControlIsActive);
                control.OnControlIsInactive += new ControlIsInactive(control_OnControlIsInactive);
                control.OnMenuUpdate += new MenuUpdate(control_OnMenuUpdate);
            }
        }

        /// <summary>
        /// Adds a ClipPlayer view to this controller. Only one ClipPlayer
        /// can be used with this controller. If multiple ClipPlayers are
        /// added, only the last added will be used.
        /// </summary>
        /// <param name="view"></param>
        public void AddClipPlayerControl(IClipPlayerControl view)
        {
            // Must be called before Initialize, which connects the clip player's events to this
            // controller.
            m_ClipPlayerView = view;
            // IClipPlayerControl converts implicitly here, so a non-null clip player is always
            // monitored for activity and menu changes.
            this.ApplyControlMonitor(view);
        }

        /// <summary>
        /// Adds a Storyboard view to this controller. Only one Storyboard
        /// can be used with this controller. If multiple Storyboards are
        /// added, only the last added will be used.
        /// </summary>
        /// <param name="view"></param>
        public void AddStoryboardControl(IStoryboardControl view)
        {
            // Register the storyboard before Initialize so that its events get connected.
            m_StoryboardView = view;
            this.ApplyControlMonitor(view);
        }

        /// <summary>
        /// Adds a Component Selector view to this controller. Only one Component Selector
        /// can be used with this controller. If multiple Component Selectors are
        /// added, only the last added will be used.
        /// </summary>
        /// <param name="view"></param>
        public void AddComponentSelectorControl(IComponentSelectorControl view)
        {
            // The component selector raises no relayed events; it only receives the asset in
            // LoadURIViews.
            m_ComponentSelectorView = view;
            this.ApplyControlMonitor(view);
        }

        private void ShowViewByURI(URI uriToShow)
        {
            URIClassificationHelper helper = new URIClassificationHelper();

            if (!(uriToShow.RegisteredType == Definition.Metadata.MediaFrameRegisteredType))
            {
                helper.IsProxy(uriToShow);
            }
        }

        /// <summary>
        /// Adds a CoreMetadata view to this controller. Only one CoreMetadata
        /// can be used with this controller. If multiple CoreMetadatas are
        /// added, only the last added will be used.
        /// </summary>
        /// <param name="view"></param>
        public void AddCoreMetadataControl(ICoreMetadataControl view)
        {
            // Register before Initialize, which subscribes the core metadata handlers.
            m_CoreMetadataView = view;
            this.ApplyControlMonitor(view);
        }

        /// <summary>
        /// Adds a MDIMetadata view to this controller. Only one MDIMetadata
        /// can be used with this controller. If multiple MDIMetadatas are
        /// added, only the last added will be used.
        /// </summary>
        /// <param name="view"></param>
        public void AddMDIMetadataControl(IMDIMetadataControl view)
        {
            m_MDIMetadataView = view;
            // Because of the as cast, an MDI view that does not implement the managed menu
            // interface gets no activity monitoring, since ApplyControlMonitor ignores null.
            ApplyControlMonitor(view as IMAMUIManagedMenuControl);
        }

        /// <summary>
        /// Adds a Script view to this controller. Only one Script
        /// can be used with this controller. If multiple Scripts are
        /// added, only the last added will be used.
        /// </summary>
        /// <param name="view"></param>
        public void AddScriptControl(IScriptControl view)
        {
            m_ScriptView = view;
            ApplyControlMonitor(view as IMAMUIManagedMenuControl);
        }

        /// <summary>
        /// Adds a ForeignMetadata view to this controller. Only one ForeignMetadata
        /// can be used with this controller. If multiple ForeignMetadatas are
        /// added, only the last added will be used.
        /// </summary>
        /// <param name="view"></param>
        public void AddForeignMetadataControl(IForeignMetadataControl view)
        {
            m_ForeignMetadataView = view;
            ApplyControlMonitor(view as IMAMUIManagedMenuControl);
        }
        #endregion
        #region IMAMUIAssetDetailsController API
        /// <summary>
        /// Initializes each registered view and subscribes the relay handlers to the clip player,
        /// core metadata and storyboard events. It sees only the views registered so far, so all
        /// Add*Control calls must come first. Calling it twice subscribes every handler twice.
        /// </summary>
        public void Initialize()
        {
            // Hook controller events to view events.

            // ClipPlayer
            if (m_ClipPlayerView != null)
            {
                (m_ClipPlayerView as IMAMUIAssetDetailsControl).Initialize();

                // Clip player events feed marks, keywords and thumbnails to the core metadata
                // view, and frames and playback position to the storyboard.
                m_ClipPlayerView.OnAddKeyword += new AddKeywordHandler(ClipPlayerView_OnAddKeyword);
                m_ClipPlayerView.OnAddToStoryboard += new AddToStoryboardHandler(ClipPlayerView_OnAddToStoryboard);
                m_ClipPlayerView.OnSetThumbnail += new SetThumbnailHandler(ClipPlayerView_OnSetThumbnail);
                m_ClipPlayerView.OnMarkInChanged += new MarkInChangeHandler(ClipPlayerView_OnMarkInChanged);
                m_ClipPlayerView.OnMarkOutChanged += new MarkOutChangeHandler(ClipPlayerView_OnMarkOutChanged);
                m_ClipPlayerView.OnStoryboardItemSelected += new StoryboardItemSelectedInClipPlayer(ClipPlayerView_OnStoryboardItemSelected);
                m_ClipPlayerView.OnKeywordSelected += new KeywordSelectedInClipPlayer(ClipPlayerView_OnKeywordSelected);
                m_ClipPlayerView.OnCurrentPositionChanged += new CurrentPositionChangedInClipPlayer(ClipPlayerView_OnCurrentPositionChanged);
                m_ClipPlayerView.OnKeywordStartChanged += new KeywordStartChangedInClipPlayer(ClipPlayerView_OnKeywordStartChanged);
                m_ClipPlayerView.OnKeywordEndChanged += new KeywordEndChangedInClipPlayer(ClipPlayerView_OnKeywordEndChanged);
                m_ClipPlayerView.OnInsertKeyFrame += new InsertKeyFrame(m_ClipPlayerView_OnInsertKeyFrame);
                m_ClipPlayerView.OnAutoMark += new AutoMark(m_ClipPlayerView_OnAutoMark);
            }
            // CoreMetadata
            if (m_CoreMetadataView != null)
            {
                (m_CoreMetadataView as IMAMUIAssetDetailsControl).Initialize();

                // Core metadata events ask the clip player for positions and timecodes, and push
                // keyword changes to the clip player and storyboard.
                m_CoreMetadataView.OnSetToCurrentFrame += new SetToCurrentFrame(CoreMetadataView_OnSetToCurrentFrame);
                m_CoreMetadataView.OnKeywordAdded += new KeywordAdded(CoreMetadataView_OnKeywordAdded);
                m_CoreMetadataView.OnKeywordsLoaded += new KeywordsLoadedEventHandler(CoreMetadataView_OnKeywordsLoaded);
                m_CoreMetadataView.OnKeywordAdded2 += new KeywordAddedEventHandler(CoreMetadataView_OnKeywordAdded2);
                m_CoreMetadataView.OnKeywordRemoved += new KeywordRemovedEventHandler(CoreMetadataView_OnKeywordRemoved);
                m_CoreMetadataView.OnKeywordUpdated += new KeywordUpdatedEventHandler(CoreMetadataView_OnKeywordUpdated);
                m_CoreMetadataView.OnKeywordSelected += new KeywordSelectedInCoreMetadataViewEventHandler(CoreMetadataView_OnKeywordSelected);
                m_CoreMetadataView.OnKeywordChangeMarksRequest += new KeywordChangeMarksRequestHandler(m_CoreMetadataView_OnKeywordChangeMarksRequest);
                m_CoreMetadataView.OnCurrentPositionRequest += new CurrentPositionRequest(m_CoreMetadataView_OnCurrentPositionRequest);
                m_CoreMetadataView.OnAddToStoryboard += new AddToStoryboardHandler(m_CoreMetadataView_OnAddToStoryboard);
                m_CoreMetadataView.OnGotoTimecode += new GotoTimecode(m_CoreMetadataView_OnGotoTimecode);
                m_CoreMetadataView.OnTemporalPointToTimecode += new TemporalPointToTimecode(m_CoreMetadataView_OnTemporalPointToTimecode);
            }
            // Storyboard
            if (m_StoryboardView != null)
            {
                (m_StoryboardView as IMAMUIAssetDetailsControl).Initialize();

                // Storyboard events move the clip player's position and marks, and forward keyword
                // and thumbnail requests to the core metadata view.
                m_StoryboardView.OnAddKeyword += new AddKeywordHandler(StoryboardView_OnAddKeyword);
                m_StoryboardView.OnSetThumbnail += new SetThumbnailHandler(StoryboardView_OnSetThumbnail);
                m_StoryboardView.OnStoryboardElementSelected += new StoryboardElementSelectedHandler(m_StoryboardView_OnStoryboardElementSelected);
                m_StoryboardView.OnSetMarkIn += new SetMarkInHandler(StoryboardView_OnSetMarkIn);
                m_StoryboardView.OnSetMarkOut += new SetMarkOutHandler(StoryboardView_OnSetMarkOut);
                m_StoryboardView.OnLoaded += new LoadedEventHandler(StoryboardView_OnLoaded);
                m_StoryboardView.OnItemsAdded += new ItemsAddedEventHandler(StoryboardView_OnItemsAdded);
                m_StoryboardView.OnItemsRemoved += new ItemsRemovedEventHandler(StoryboardView_OnItemsRemoved);
                m_StoryboardView.OnTemporalPointToTimecode += new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.TemporalPointToTimecode(StoryboardView_OnTemporalPointToTimecode);
                m_StoryboardView.OnRequestKeywordLocationCheck += new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.RequestKeywordLocationCheck(StoryboardView_OnRequestKeywordLocationCheck);
            }

            // The remaining views raise no events that this controller handles, so they are only
            // initialized.
            if (m_ComponentSelectorView != null)
            {
                (m_ComponentSelectorView as IMAMUIAssetDetailsControl).Initialize();
            }
            if (m_ForeignMetadataView != null)
            {
                m_ForeignMetadataView.Initialize();
            }
            if (m_MDIMetadataView != null)
            {
                m_MDIMetadataView.Initialize();
            }
            if (m_ScriptView != null)
            {
                (m_ScriptView as IMAMUIAssetDetailsControl).Initialize();
            }
        }

        /// <summary>
        /// Sets the asset thumbnail to the frame the clip player is showing, and does nothing
        /// without loaded media. A NullReferenceException during the call is reported as a warning
        /// about missing proxy material; any other exception is shown as a thumbnail failure.
        /// </summary>
        void CoreMetadataView_OnSetToCurrentFrame()
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                try
                {
                    object currentImageVideoTimeReference = m_ClipPlayerView.GetCurrentImageVideoTimeReference();
                    if (currentImageVideoTimeReference != null && m_CoreMetadataView != null)
                    {
                        m_CoreMetadataView.SetThumbnail(currentImageVideoTimeReference);
                    }
                }
                catch (NullReferenceException)
                {
                    MessageBox.Show(Globals.GetTopLevelWindow(),
                        Properties.Resources.Error_Text_No_Proxy_Material,
                        Properties.Resources.Error_Text_Failed_To_Create_Thumbnail_Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception exc)
                {
                    MessageBoxEx.Show(Globals.GetTopLevelWindow(),
                        Properties.Resources.Error_Text_Failed_To_Create_Thumbnail,
                        exc,
                        Properties.Resources.Error_Text_Failed_To_Create_Thumbnail_Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Answers the storyboard's question of whether a point is a keyword location. The answer
        /// is false when there is no core metadata view.
        /// </summary>
        bool StoryboardView_OnRequestKeywordLocationCheck(TemporalPoint tp)
        {
            return (m_CoreMetadataView != null && m_CoreMetadataView.IsKeywordLocation(tp));
        }
        /// <summary>
        /// A mark out from the storyboard moves the clip player's mark (only while media is loaded)
        /// and also the core metadata view's pending keyword out point.
        /// </summary>
        void StoryboardView_OnSetMarkOut(VideoTimeReference markOutPoint)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.SetMarkOut(markOutPoint.TemporalPoint);
            }
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.SetNewKeywordMarkOut(markOutPoint);
            }
        }
        /// <summary>
        /// A mark in follows the same pattern as a mark out, with the clip player updated only
        /// while media is loaded.
        /// </summary>
        void StoryboardView_OnSetMarkIn(ImageVideoTimeReference markInPoint)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.SetMarkIn(markInPoint.TemporalPoint);
            }
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.SetNewKeywordMarkIn(markInPoint);
            }
        }
        /// <summary>
        /// Seeks the clip player to the selected storyboard element.
        /// </summary>
        void m_StoryboardView_OnStoryboardElementSelected(object sender, VideoTimeReference selectedStoryboardElement)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.SetCurrentPosition(selectedStoryboardElement.TemporalPoint);
            }
        }
        /// <summary>
        /// Timecode conversion depends on the clip player, so without loaded media an empty string
        /// is returned instead of a timecode.
        /// </summary>
        string StoryboardView_OnTemporalPointToTimecode(TemporalPoint tp)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                return m_ClipPlayerView.GetTimecode(tp);
            }
            return "";
        }
        void StoryboardView_OnSetThumbnail(ImageVideoTimeReference thumbnailFrame)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.SetThumbnail(thumbnailFrame);
            }
        }
        void StoryboardView_OnAddKeyword(ImageVideoTimeReference inPoint, VideoTimeReference outPoint)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.AddKeyword(inPoint, outPoint);
            }
        }
        /// <summary>
        /// Storyboard item changes are mirrored into the clip player's storyboard markers only
        /// while media is loaded; otherwise they are dropped.
        /// </summary>
        void StoryboardView_OnItemsRemoved(ThumbnailInfo[] thumbnails)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.RemoveStoryboardItems(thumbnails);
            }
        }
        void StoryboardView_OnItemsAdded(ThumbnailInfo[] thumbnails)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.AddStoryboardItems(thumbnails);
            }
        }
        void StoryboardView_OnLoaded(ThumbnailInfo[] thumbnails)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.LoadStoryboardInfo(thumbnails);
            }
        }
        /// <summary>
        /// Auto-mark and key-frame requests from the clip player are handled by the core metadata
        /// view.
        /// </summary>
        void m_ClipPlayerView_OnAutoMark(ImageVideoTimeReference ivtr)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.AutoMark(ivtr);
            }
        }
        void m_ClipPlayerView_OnInsertKeyFrame(ImageVideoTimeReference ivtr)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.InsertKeyFrame(ivtr);
            }
        }
        void ClipPlayerView_OnSetThumbnail(ImageVideoTimeReference thumbnailFrame)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.SetThumbnail(thumbnailFrame);
            }
        }
        /// <summary>
        /// Frames picked in the clip player are added to the storyboard through the single-argument
        /// overload.
        /// </summary>
        void ClipPlayerView_OnAddToStoryboard(ImageVideoTimeReference storyboardFrame)
        {
            if (m_StoryboardView != null)
            {
                m_StoryboardView.AddStoryboardElement(storyboardFrame);
            }
        }
        void ClipPlayerView_OnAddKeyword(ImageVideoTimeReference inPoint, VideoTimeReference outPoint)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.AddKeyword(inPoint, outPoint);
            }
        }
        void ClipPlayerView_OnMarkOutChanged(VideoTimeReference markOutFrame)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.SetNewKeywordMarkOut(markOutFrame);
            }
        }
        void ClipPlayerView_OnMarkInChanged(ImageVideoTimeReference markInFrame)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.SetNewKeywordMarkIn(markInFrame);
            }
        }
        void ClipPlayerView_OnStoryboardItemSelected(ThumbnailInfo thumbnail)
        {
        }
        /// <summary>
        /// Keeps the storyboard synchronized with the playback position as it changes.
        /// </summary>
        void ClipPlayerView_OnCurrentPositionChanged(TemporalPoint tp)
        {
            if (m_StoryboardView != null)
            {
                m_StoryboardView.Synchronize(tp);
            }
        }
        /// <summary>
        /// A null keyword clears the selection by passing Guid.Empty.
        /// </summary>
        void ClipPlayerView_OnKeywordSelected(KeywordInfo keyword)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.SetSelectedKeyword(keyword == null ? Guid.Empty : keyword.Id);
            }
        }
        /// <summary>
        /// A changed keyword start updates the keyword and also adds the new start frame to the
        /// storyboard. A changed end only updates the keyword.
        /// </summary>
        void ClipPlayerView_OnKeywordStartChanged(Guid id, ImageVideoTimeReference ivtr)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.ModifyKeyword(id, ivtr);
            }
            if (m_StoryboardView != null)
            {
                m_StoryboardView.AddStoryboardElement(ivtr, false);
            }
        }
        void ClipPlayerView_OnKeywordEndChanged(Guid id, VideoTimeReference vtr)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.ModifyKeyword(id, vtr);
            }
        }
        /// <summary>
        /// Uses the same empty-string fallback as the storyboard's timecode request.
        /// </summary>
        string m_CoreMetadataView_OnTemporalPointToTimecode(TemporalPoint tp)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                return m_ClipPlayerView.GetTimecode(tp);
            }
            return "";
        }
        void m_CoreMetadataView_OnGotoTimecode(string timecode)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.SetCurrentTimecodePosition(timecode);
            }
        }
        /// <summary>
        /// Adds the frame to the storyboard and then synchronizes the storyboard to it.
        /// </summary>
        void m_CoreMetadataView_OnAddToStoryboard(ImageVideoTimeReference storyboardFrame)
        {
            if (m_StoryboardView != null)
            {
                m_StoryboardView.AddStoryboardElement(storyboardFrame, false);
                m_StoryboardView.Synchronize(storyboardFrame.TemporalPoint);
            }
        }
        /// <summary>
        /// Returns null when no media is loaded, and also when the clip player's reference is not
        /// an ImageVideoTimeReference.
        /// </summary>
        ImageVideoTimeReference m_CoreMetadataView_OnCurrentPositionRequest()
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                return m_ClipPlayerView.GetCurrentImageVideoTimeReference() as ImageVideoTimeReference;
            }
            return null;
        }
        void m_CoreMetadataView_OnKeywordChangeMarksRequest(Guid g, string markIn, string markOut)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.KeywordChangeMarksRequest(g, markIn, markOut);                
            }
        }
        /// <summary>
        /// With media loaded, the keyword is selected in the clip player; otherwise the storyboard
        /// is synchronized to the keyword's time point instead.
        /// </summary>
        void CoreMetadataView_OnKeywordSelected(Guid kwGuid, TemporalPoint tp)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.SetSelectedKeyword(kwGuid);
            }
            else if (m_StoryboardView != null)
            {
                m_StoryboardView.Synchronize(tp);
            }
        }
        /// <summary>
        /// Keyword updates and removals refresh the clip player's markers and make the storyboard
        /// reapply its filter.
        /// </summary>
        void CoreMetadataView_OnKeywordUpdated(KeywordInfo keyword)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.UpdateKeywordInfo(keyword);
            }
            if (m_StoryboardView != null)
            {
                m_StoryboardView.ReapplyFilter();
            }
        }
        void CoreMetadataView_OnKeywordRemoved(Guid kwGuid)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.RemoveKeywordInfo(kwGuid);
            }
            if (m_StoryboardView != null)
            {
                m_StoryboardView.ReapplyFilter();
            }
        }
        /// <summary>
        /// Newly added and freshly loaded keywords reach the clip player only while media is
        /// loaded.
        /// </summary>
        void CoreMetadataView_OnKeywordAdded2(KeywordInfo keyword)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.AddKeywordInfo(keyword);
            }
        }
        void CoreMetadataView_OnKeywordsLoaded(KeywordInfo[] keywords)
        {
            if (m_ClipPlayerView != null && m_ClipPlayerView.MediaLoaded)
            {
                m_ClipPlayerView.LoadKeywordInfo(keywords);
            }
        }
        /// <summary>
        /// Only keywords whose in point has a thumbnail image are added to the storyboard.
        /// </summary>
        void CoreMetadataView_OnKeywordAdded(ImageVideoTimeReference keywordInPoint, VideoTimeReference keywordOutPoint)
        {
            if (m_StoryboardView != null && keywordInPoint.ThumbnailImage != null)
            {
                m_StoryboardView.AddStoryboardElement(keywordInPoint, false);
            }
        }

        /// <summary>
        /// Unloads the current asset and then lets each view release its resources. The view
        /// references are kept, so their event subscriptions remain.
        /// </summary>
        public void Cleanup()
        {
            Unload();
            if (m_ComponentSelectorView != null)
            {
                (m_ComponentSelectorView as IMAMUIAssetDetailsControl).Cleanup();
            }
            if (m_ForeignMetadataView != null)
            {
                m_ForeignMetadataView.Cleanup();
            }
            if (m_MDIMetadataView != null)
            {
                m_MDIMetadataView.Cleanup();
            }
            if (m_ScriptView != null)
            {
                (m_ScriptView as IMAMUIAssetDetailsControl).Cleanup();
            }
            if (m_CoreMetadataView != null)
            {
                (m_CoreMetadataView as IMAMUIAssetDetailsControl).Cleanup();
            }
            if (m_StoryboardView != null)
            {
                (m_StoryboardView as IMAMUIAssetDetailsControl).Cleanup();
            }
            if (m_ClipPlayerView != null)
            {
                (m_ClipPlayerView as IMAMUIAssetDetailsControl).Cleanup();
            }
        }

        /// <summary>
        /// Unloads every registered view, clears the per-load URI dictionaries and the current
        /// asset, and then raises OnMenuUpdate. The active control and the current MDI and foreign
        /// metadata URIs are not reset here.
        /// </summary>
        public void Unload()
        {
            //release the current media player
            if (m_ClipPlayerView != null)
            {
                (m_ClipPlayerView as IMAMUIAssetDetailsControl).Unload();
            }
            if (m_StoryboardView != null)
            {
                (m_StoryboardView as IMAMUIAssetDetailsControl).Unload();
            }
            if (m_CoreMetadataView != null)
            {
                (m_CoreMetadataView as IMAMUIAssetDetailsControl).Unload();
            }
            if (m_MDIMetadataView != null)
            {
                m_MDIMetadataView.Unload();
            }
            if (m_ScriptView != null)
            {
                (m_ScriptView as IMAMUIAssetDetailsControl).Unload();
            }
            if (m_ForeignMetadataView != null)
            {
                m_ForeignMetadataView.Unload();
            }
            if (m_ComponentSelectorView != null)
            {
                (m_ComponentSelectorView as IMAMUIAssetDetailsControl).Unload();
            }

            // Clearing these maps lets the next LoadURIViews add the same URIs again without
            // Dictionary.Add throwing.
            m_ControlsByURI.Clear();
            m_AssetInfoByURI.Clear();
            m_ForeignMetadataByURI.Clear();

            m_CurrentAsset = null;

            // Notify anyone who is interested that our state has changed.
            if (OnMenuUpdate != null)
                OnMenuUpdate(this);
        }

        /// <summary>
        /// Untyped entry point. An AssetInfo is loaded through the typed overload; anything else,
        /// including null, only unloads. OnMenuUpdate is raised afterwards so the host sees the
        /// loaded state.
        /// </summary>
        public void LoadPhysicalAsset(object physicalAsset)
        {
            AssetInfo assetInfo = physicalAsset as AssetInfo;
            if (assetInfo != null)
            {
                // Overload resolution picks LoadPhysicalAsset(AssetInfo), since assetInfo is typed
                // as AssetInfo.
                LoadPhysicalAsset(assetInfo);
            }
            else
            {
                this.Unload();
            }
            if (OnMenuUpdate != null)
                OnMenuUpdate(this);
        }

        /// <summary>
        /// Untyped entry point. A LogicalAsset is fetched again from the metadata service by its
        /// URI and loaded through the typed overload; anything else unloads. The typed overload has
        /// already set the current asset, which is replaced here by a new wrapper around the same
        /// fetched asset.
        /// </summary>
        public void LoadLogicalAsset(object logicalAsset)
        {
            LogicalAsset la = logicalAsset as LogicalAsset;
            if (la != null)
            {
                // The asset passed in is used only for its URI; the fresh copy from the metadata
                // service is the one that gets loaded.
                LogicalAsset logAssetFromMDS = MetadataService.GetInstance().GetLogicalAsset(la.uri);
                LoadLogicalAsset(logAssetFromMDS);
                m_CurrentAsset = new MediaFrameLogicalAsset(logAssetFromMDS);
            }
            else
            {
                this.Unload();
            }

            if (OnMenuUpdate != null)
                OnMenuUpdate(this);
        }

        /// <summary>
        /// Unload must come first, because it clears the dictionaries that LoadURIViews adds to and
        /// resets the current asset, which is then set before the views are filled. No OnMenuUpdate
        /// is raised after loading; the untyped overload does that.
        /// </summary>
        public void LoadPhysicalAsset(AssetInfo newAsset)
        {
            Unload();

            m_CurrentAsset = new MediaFramePhysicalAsset(newAsset);
            LoadURIViews(newAsset, null);
        }

        /// <summary>
        /// The core metadata view is loaded after the URI views, and then the host is told that the
        /// state changed.
        /// </summary>
        public void LoadLogicalAsset(LogicalAsset newAsset)
        {
            Unload();
            m_CurrentAsset = new MediaFrameLogicalAsset(newAsset);
            LoadURIViews(null, newAsset);
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.Load(newAsset);
            }
            if (OnMenuUpdate != null)
                OnMenuUpdate(this);
        }
        /// <summary>
        /// Works like LoadLogicalAsset, but first sets the asset's Keywords to the supplied array,
        /// which changes the caller's object.
        /// </summary>
        private void LoadLogicalAssetInternal(LogicalAsset logAsset, Keyword[] keywords)
        {
            Unload();
            logAsset.Keywords = keywords;
            m_CurrentAsset = new MediaFrameLogicalAsset(logAsset);
            LoadURIViews(null, logAsset);
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.Load(logAsset);
            }
            if (OnMenuUpdate != null)
                OnMenuUpdate(this);
        }

        /// <summary>
        /// Builds an in-memory logical asset with five URIs and four keywords and loads it through
        /// LoadLogicalAssetInternal. The asset itself is not resolved or fetched from the services.
        /// </summary>
        public void LoadDummyAsset()
        {
            URI[] uris = new URI[] {
                new URI("DEFAULTDOMAIN", "MediaFrameServer", "", "1234-1234-1234-1234", Definition.Metadata.MediaFrameRegisteredType),
                new URI("DEFAULTDOMAIN", "PROXY1", @"\Server1\Media", "Proxy1", (RegisteredType)Definition.ProxyAssets.MPEGRegisteredType),
                new URI("DEFAULTDOMAIN", "PROXY1", @"\Server1\Media", "Proxy1", (RegisteredType)Definition.ProxyAssets.StoryboardRegisteredType),
                new URI("DEFAULTDOMAIN", "PROFILE1", "V:/default", "Clip1", (RegisteredType)Definition.ProfileAssets.ProfilePDRMovieRegisteredType),
                new URI("DEFAULTDOMAIN", "ARCHIVE1", "/Root/Storage", "Clip1", (RegisteredType)Definition.ArchiveAssets.ProfileGXFMovieRegisteredType)
            };

            // All five temporal URIs share one segment: a start and offset of 0, and a duration of
            // 333667 samples at 333667 ticks per sample.
            TemporalSampleRate sr = new TemporalSampleRate(333667d);
            TemporalPoint start = new TemporalPoint(0, sr);
            TemporalSpan moffset = new TemporalSpan(0, sr);
            TemporalSpan mduration = new TemporalSpan(333667L, sr);
            TemporalSegment ts = new TemporalSegment(start, moffset, mduration);
            TemporalURI[] tUris = new TemporalURI[]
            {
                new TemporalURI(uris[0], ts),
                new TemporalURI(uris[1], ts),
                new TemporalURI(uris[2], ts),
                new TemporalURI(uris[3], ts),
                new TemporalURI(uris[4], ts)
            };

            // The metadata entry gets a new random URN on every call, so each dummy load is a
            // distinct asset.
            MetadataEntry me = new MetadataEntry(new URN(Guid.NewGuid()), new URI("DEFAULTDOMAIN", "DEFAULTMetadataSvc", "", "12786E61-3BD6-423C-80BA-BC8ECC3E0733", "metadata", "MediaFrame"), DateTime.Today, DateTime.Today, new PropertyList());
            me.Name = "TestAsset";
            me.IsProtected = true;
            // Expires two days after today.
            me.ExpireDate = DateTime.Today + TimeSpan.FromDays(2);
            me.ThumbnailURL = "\\\\nas.example\\media\\sample\\sample_0000.jpg";
            me.Fields.Add("Journalist", "Sam Example");
            me.Fields.Add("Number of Days to Keep", 3);
            me.Fields.Add("Content Source", "Camera 1");
            me.Fields.Add("Suggested Purge Date", DateTime.Today);
            me.Fields.Add("Description", "This is the asset's description.");
            me.Fields.Add("sourceID", "Encoder1");

            // The logical asset takes the entry's URI, fields and URN, with the five temporal URIs
            // as its associated URIs.
            LogicalAsset logAsset = new LogicalAsset(me.uri, me.Fields);
            logAsset.urn = me.urn;
            logAsset.AssociatedUris = tUris;

            TemporalSampleRate sr2 = new TemporalSampleRate(333667d);
            // Sample positions: markIn is 30 * 30 = 900 and duration is 60 * 30 = 1800. That gives
            // mark2 = 2700, mark3 = 2700, mark4 = 4500, mark5 = 4500, mark6 = 6300, mark7 = 6300
            // and mark8 = 8100. The four keywords therefore cover 900 to 8100 back to back, each
            // ending where the next starts.
            TemporalPoint markIn = new TemporalPoint(30 * 30, sr2);
            TemporalSpan duration = new TemporalSpan(60 * 30, sr2);
            TemporalPoint mark1 = markIn;
            TemporalPoint mark2 = new TemporalPoint(mark1.Samples + duration.Samples, sr2);
            TemporalPoint mark3 = new TemporalPoint(mark1.Samples + 60 * 30, sr2);
            TemporalPoint mark4 = new TemporalPoint(mark3.Samples + duration.Samples, sr2);
            TemporalPoint mark5 = new TemporalPoint(mark3.Samples + 60 * 30, sr2);
            TemporalPoint mark6 = new TemporalPoint(mark5.Samples + duration.Samples, sr2);
            TemporalPoint mark7 = new TemporalPoint(mark5.Samples + 60 * 30, sr2);
            TemporalPoint mark8 = new TemporalPoint(mark7.Samples + duration.Samples, sr2);
            Keyword[] keywords = new Keyword[]
            {
                new Keyword(Guid.NewGuid(), "Keyword1", mark1, duration, mark1.ToTimecode().ToString(), mark2.ToTimecode().ToString()),
                new Keyword(Guid.NewGuid(), "Keyword2", mark3, duration, mark3.ToTimecode().ToString(), mark4.ToTimecode().ToString()),
                new Keyword(Guid.NewGuid(), "Keyword3", mark5, duration, mark5.ToTimecode().ToString(), mark6.ToTimecode().ToString()),
                new Keyword(Guid.NewGuid(), "Keyword4", mark7, duration, mark7.ToTimecode().ToString(), mark8.ToTimecode().ToString())
            };
            // Every keyword gets the same image path, and then the first and third keywords are
            // given their own images.
            foreach (Keyword k in keywords)
            {
                k.ImagePath = "\\\\nas.example\\media\\sample\\sample_0000.jpg";
            }
            keywords[0].ImagePath = @"C:\CCaseViews\user_laptop_NewsBrowse_Main\NewsBrowse\MAMUIPluginsSDK\Components\MAMUIPlugins\Graphics\Storyboard_0000.jpg";
            keywords[2].ImagePath = @"C:\CCaseViews\user_laptop_NewsBrowse_Main\NewsBrowse\MAMUIPluginsSDK\Components\MAMUIPlugins\Graphics\Storyboard_0017.jpg";

            LoadLogicalAssetInternal(logAsset, keywords);
        }

        /// <summary>
        /// Returns the handle the core metadata view gives for the new tab page, or IntPtr.Zero
        /// when no core metadata view is registered.
        /// </summary>
        public IntPtr AddCustomTabPageToCoreMetadataView(string strTabPageName)
        {
            IntPtr control = IntPtr.Zero;
            if (m_CoreMetadataView != null)
            {
                control = m_CoreMetadataView.AddTabPage(strTabPageName);
            }
            return control;
        }
        /// <summary>
        /// Does nothing when no core metadata view is registered.
        /// </summary>
        public void RemoveCustomTabPageFromCoreMetadataView(string strTabPageName)
        {
            if (m_CoreMetadataView != null)
            {
                m_CoreMetadataView.RemoveTabPage(strTabPageName);
            }
        }
        #endregion
        #endregion
        #region IMAMUIManagedMenuControl Members
        /// <summary>
        /// Menu queries are answered by the active view; with none active, no groups are offered.
        /// </summary>
        public MenuGroups GetAvailableMenuGroups()
        {
            if (m_activeControl != null)
            {
                return m_activeControl.GetAvailableMenuGroups();
            }
            return MenuGroups.None;
        }
        /// <summary>
        /// Returns an empty array rather than null when no view is active.
        /// </summary>
        public ToolStripItem[] GetMenuItems(MenuGroups groups)
        {
            if (m_activeControl != null)
            {
                return m_activeControl.GetMenuItems(groups);
            }
            return new ToolStripItem[] {};
        }
        #endregion
        #region ForeignMetadataDisplay
        /// <summary>
        /// Immutable pair of foreign metadata XML and its optional XSLT, stored per URI so that an
        /// entry can be redisplayed later.
        /// </summary>
        private class ForeignMetadataDisplay
        {
            private string m_xml;
            private string m_xslt;

            public ForeignMetadataDisplay(string xml, string xslt)
            {
                m_xml = xml;
                m_xslt = xslt;
            }

            public string Xml
            {
                get { return m_xml; }
            }

            public string Xslt
            {
                get { return m_xslt; }
            }
        }
        #endregion
    }
}
