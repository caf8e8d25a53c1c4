/*
 * A COM-visible Windows Forms control that hosts a clip player/metadata view, a physical-asset
 * metadata view and a load-status panel, all docked to fill the same area, and shows one of them
 * at a time. A host calls Initialize(server) to set up the services controller, which then calls
 * Initialize() to wire the two views; only after that do the load methods do any work.
 * LoadAssetURN remembers a local proxy URI, and the keyword, auto-mark and key-frame calls use its
 * sample rate, so they need a prior URN load. Public methods report failure by returning false and
 * storing text that GetLastError returns; they do not throw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.MAMUIPlugins.MDIMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata;

namespace AuroraClipPlayerMetadata
{
	// COM-visible UserControl hosting ClipPlayerAndMetadataView and MDIMetadataView
	[ClassInterface(ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ProgId("AuroraClipPlayerMetadata.ClipPlayerMetadata")]
    [System.Runtime.InteropServices.Guid("113B2314-4BAC-49ba-99A2-EF309E9B94CB")]
    [ComSourceInterfaces(typeof(IAuroraClipPlayerMetadataEvents))]
	[ComVisible(true)]
	public class ClipPlayerMetadata : System.Windows.Forms.UserControl, IAuroraClipPlayerMetadata
	{
		#region Public Members

		/// <summary>
		/// Raised through the COM source interface each time the player view raises MediaReloaded;
		/// see OnMediaReloaded.
		/// </summary>
		public event ReloadEventHandler OnReload;

        #endregion
        #region Internal Members

        /// <summary>
        /// Created by Initialize(string) and set back to null by Cleanup.
        /// </summary>
        private MediaFrameServicesController m_controller;
		/// <summary>
		/// Set by Initialize() from the designer view fields; the methods that use it treat null as
		/// not initialized and return false.
		/// </summary>
		private MDIMetadataView m_mdiMeta;
		/// <summary>
		/// Set by Initialize() and cleared by Cleanup; while it is null, the load, position, mark
		/// and playback methods return false, and they record no error when they do so.
		/// </summary>
		private ClipPlayerAndMetadataView m_playerMeta;
		/// <summary>
		/// The first local proxy-video URI found by the last successful LoadAssetURN; null after an
		/// unload, after a failed load, or when the asset has no local proxy. The keyword,
		/// auto-mark and key-frame calls read its sample rate.
		/// </summary>
		private TemporalURI m_uriProxy;

		#endregion
		#region Private Members

		/// <summary>
		/// Holds the most recent failure text; a later successful call does not clear it.
		/// </summary>
		private string m_strLastError = "";

		#endregion
		// ===========================================================================================
		#region Construction/Destruction

		public ClipPlayerMetadata()
		{
            // Any exception from building the designer controls is recorded rather than thrown, so
            // that creating the control through COM does not fail.
            try
            {                
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();

                // Both views stay hidden and the status panel stays visible until a load succeeds.
                m_playerMetaView.Visible = false;
                m_mdiMetaView.Visible = false;

                m_status.Visible = true;
            }
            catch (System.Exception ex)
            {
                SetLastError(ex.ToString());
            }
		}

        #endregion
        // ===========================================================================================
        #region IAuroraClipPlayerMetadata

        public bool Initialize(string strServer)
        {
            try
            {
                // Initialize
                m_controller = new MediaFrameServicesController();
                if (m_controller == null)
                    throw new System.Exception("Invalid MediaFrameServicesController");

                // Only GoodAddress_HasAsk is accepted; any other result aborts initialization and
                // the result is included in the error text.
                CheckAddress_Result res = m_controller.CheckServerAddress(strServer);
                if (res != CheckAddress_Result.GoodAddress_HasAsk)
                    throw new System.Exception(string.Format("CheckServerAddress returned {0}", res));

                // Always launch Player and Metadata in unlicensed mode.
                MediaFrame_Role[] UnlicensedRoles = new MediaFrame_Role[]
                {
                    MediaFrame_Role.BrowseView,
                    MediaFrame_Role.BrowseLogging
                };
                // The unlicensed roles are set before the server address is applied and the
                // services are started.
                m_controller.SetUnlicensedRoles( UnlicensedRoles );

                SetAddress_Result setAddressResult = m_controller.SetServerAddress(strServer, true);
                // An address that is already set counts as success, as does a verified one.
                if (setAddressResult != SetAddress_Result.Error_AddressAlreadySet &&
                    setAddressResult != SetAddress_Result.Success_AddressVerified)
                    throw new System.Exception(string.Format("SetServerAddress returned {0}", setAddressResult));

                // Don't initialize controller if it is already initialized
                if (!m_controller.IsControllerInitialized())
                {
                    // Error_AlreadyInitialized is also accepted, so calling this method again
                    // while the services are running is not an error.
                    Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.Initialize_Result initResult = m_controller.InitializeServices();
                    if (initResult != Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.Initialize_Result.Success &&
                        initResult != Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.Initialize_Result.Error_AlreadyInitialized)
                        throw new System.Exception(string.Format("InitializeServices returned {0}", initResult));
                }
            }
            catch (System.Exception ex)
            {
                // On any failure, Cleanup releases whatever part of the controller was set up, and
                // the view setup in Initialize() is skipped.
                SetLastError( string.Format("AuroraClipPlayerMetadata Initialize failed [{0}]", ex.ToString()) );
                Cleanup();
                return false;
            }

            // The services are ready at this point, so control passes to the view setup; its
            // result becomes this method's result.
            return Initialize();
        }

        /// <summary>
        /// Connects the designer-created views to the working fields, initializes them, and
        /// subscribes to the player's reload event. It can be called on its own when the services
        /// are already set up elsewhere.
        /// </summary>
        public bool Initialize()
        {
            try
            {
                m_playerMeta = m_playerMetaView;
                m_mdiMeta = m_mdiMetaView;

                if (m_playerMeta == null)
                    throw new System.Exception("Invalid ClipPlayerAndMetadataView");
                if (m_mdiMeta == null)
                    throw new System.Exception("Invalid MDIMetadataView");

                // Initialize player/metadata
                m_playerMeta.Initialize();

                // Initialize metadata
                m_mdiMeta.Initialize();

                // Cleanup removes this subscription with an equal delegate; each call to this
                // method adds one subscription.
                m_playerMeta.MediaReloaded += new MediaReloadedHandler(OnMediaReloaded);
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata Initialize failed [{0}]", ex.ToString()) );
                Cleanup();
                return false;
            }

            // After a successful setup the status panel shows NotLoaded.
            m_status.Status = LoadStatus.NotLoaded;
            m_status.Visible = true;

            return true;
        }

        /// <summary>
        /// UnloadAsset runs first, so the player is unloaded before its Cleanup. m_playerMeta is
        /// set to null, so later load and playback calls return false until Initialize() runs
        /// again.
        /// </summary>
        public bool Cleanup()
        {
            try
            {                
                UnloadAsset();

                if (m_playerMeta != null)
                {
                    m_playerMeta.MediaReloaded -= new MediaReloadedHandler(OnMediaReloaded);
                    m_playerMeta.Cleanup();
                    m_playerMeta = null;
                }

                if (m_controller != null)
                {
                    m_controller.Cleanup();
                    m_controller = null;
                }
            }
            catch (System.Exception ex)
            {
                // Cleanup stops at the first exception, so the controller may not be cleaned up if
                // the player cleanup throws.
                SetLastError( string.Format("AuroraClipPlayerMetadata Cleanup failed [{0}]", ex.ToString()) );
                return false;
            }

            return true;
		}

        /// <summary>
        /// Loads a logical asset, given by URN text, into the player view. The previous asset is
        /// unloaded first, whether or not this load succeeds.
        /// </summary>
        public bool LoadAssetURN(string strGuid)
        {
            UnloadAsset();

            try
            {
                if (m_playerMeta == null)
                    return false;

			    // Load
                ResolverService resolveSvc = ResolverService.GetInstance();
                if (resolveSvc == null)
                    throw new System.Exception("Invalid ResolverService");                    
                // URN.Parse is inside the try block, so malformed input ends up as a LoadFailed
                // status and a false return.
                URN urn = URN.Parse(strGuid);
			    TemporalURI[] uris = resolveSvc.GetTemporalUris(urn, URI.LocalDomain);
			    LogicalAsset logicalAsset = null;
			    TemporalURI uriProxy = null;
                URIClassificationHelper uriHelper = new URIClassificationHelper();
			    // A single pass over the temporal URIs fills two independent slots. The first URI
			    // of the MediaFrame registered type supplies the logical asset. The first local
			    // proxy-video URI supplies the proxy. The loop stops as soon as both are filled.
			    foreach (TemporalURI uri in uris)
			    {
				    if (logicalAsset == null && uri.RegisteredType == Minerex.MediaFrame.Definition.Metadata.MediaFrameRegisteredType)
				    {
					    logicalAsset = MetadataService.GetInstance().GetLogicalAsset(uri);
				    }

				    if (uriProxy == null && uriHelper.IsProxy(uri) && uri.IsLocal && uri.RegisteredType == Minerex.MediaFrame.Definition.ProxyAssets.AnyProxyVideo)
				    {
					    uriProxy = uri;
                    }

				    if (logicalAsset != null && uriProxy != null)
					    break;
			    }
                // A missing logical asset is a failure. A missing proxy is not, but the keyword,
                // auto-mark and key-frame calls then return false.
                if (logicalAsset == null)
                    throw new System.Exception("Invalid logical asset");

                // The status panel shows the asset name and Loading state while the player view
                // loads.
                m_status.Name = logicalAsset.Name;
                m_status.Status = LoadStatus.Loading;
                m_status.Visible = true;

                // The player view receives the original URN text, not the parsed URN.
                Load_Result res = m_playerMeta.LoadLogicalAsset(strGuid);
                if (res != Load_Result.Success)
                    throw new System.Exception(string.Format("LoadLogicalAsset returned {0}", res));
                // The proxy is stored only after the player load succeeds, so a failed load never
                // leaves a stale proxy.
                m_uriProxy = uriProxy;
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata LoadAssetURN failed [{0}]", ex.ToString()) );
                m_uriProxy = null;

                // On failure the status panel stays visible with LoadFailed and the player view
                // stays hidden.
                m_status.Status = LoadStatus.LoadFailed;
                m_status.Visible = true;
                return false;
            }

            // On success the status panel is hidden and the player view is shown in its place.
            m_status.Status = LoadStatus.Loaded;
            m_status.Visible = false;

            m_playerMetaView.Visible = true;

            return true;
        }

        /// <summary>
        /// Loads a physical asset, given by URI text, into the metadata view. It sets no proxy, so
        /// the keyword, auto-mark and key-frame calls return false while only this view is loaded.
        /// </summary>
        public bool LoadPhysicalAssetURI(string strUri)
        {
            UnloadAsset();

            try
            {
                if (m_mdiMeta == null)
                    return false;

			    // Load
                AssetManagerService assetManagerService = AssetManagerService.GetInstance();
                if (assetManagerService == null)
                    throw new System.Exception("Invalid AssetManagerService");
                URI uri = URI.Parse(strUri);
                AssetInfo assetInfo = assetManagerService.GetAssetInfo(uri);
                if (assetInfo == null)
                    throw new System.Exception("Invalid AssetInfo");

                // The status panel is labelled with the asset ID from the returned asset info.
                m_status.Name = assetInfo.URI.AssetID;
                m_status.Status = LoadStatus.Loading;
                m_status.Visible = true;

                m_mdiMeta.Load(assetInfo);
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata LoadPhysicalAssetURI failed [{0}]", ex.ToString()) );

                m_status.Status = LoadStatus.LoadFailed;
                m_status.Visible = true;
                return false;
            }

            m_status.Status = LoadStatus.Loaded;
            m_status.Visible = false;

            // Only the metadata view is shown; the player view remains hidden from the earlier
            // unload.
            m_mdiMetaView.Visible = true;

            return true;
        }

        /// <summary>
        /// Gives keyboard focus to the first child, three levels down, of the player view. This
        /// depends on the internal control layout of ClipPlayerAndMetadataView, and it returns
        /// false if any level has no children.
        /// </summary>
        public bool FocusPlayer() 
        {
            try
            {
                if (!m_playerMetaView.HasChildren)
                    return false;
                if (m_playerMetaView.Controls.Count == 0)
                    return false;
                Control c1 = m_playerMetaView.Controls[0];
                if (c1.Controls.Count == 0)
                    return false;
                Control c2 = c1.Controls[0];
                if (c2.Controls.Count == 0)
                    return false;
                Control c3 = c2.Controls[0];
                c3.Focus();
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata FocusPlayer failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unloads both views and returns the control to its NotLoaded state. If either Unload
        /// throws, the method returns false before the proxy, status and visibility are reset.
        /// </summary>
        public bool UnloadAsset()
        {
            try
            {                           
                if (m_playerMeta != null) m_playerMeta.Unload();
                if (m_mdiMeta != null) m_mdiMeta.Unload();
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata UnloadAsset failed [{0}]", ex.ToString()) );
                return false;
            }

            m_uriProxy = null;
            m_status.Status = LoadStatus.NotLoaded;
            m_status.Visible = true;

            m_playerMetaView.Visible = false;
            m_mdiMetaView.Visible = false;

            return true;
        }

        /// <summary>
        /// Reports the player's current position as a sample count. The out value is -1 on every
        /// failure path.
        /// </summary>
        public bool GetCurrentPosition(out int nPosition) 
        {
            nPosition = -1;
            try
            {
                if (m_playerMeta == null)
                    return false;

                // The `as` cast turns any result that is not a TemporalPoint into null, which is
                // reported as a failure.
                TemporalPoint tp = m_playerMeta.GetCurrentPosition() as TemporalPoint;
                if (tp == null)
                    throw new System.Exception("GetCurrentPosition returned null");

                nPosition = (int)tp.Samples;
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata GetCurrentPosition failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports only the timecode text; the numeric position returned with it is discarded.
        /// </summary>
        public bool GetCurrentTimecode(out string strTimecode)
        {
            strTimecode = "";
            try
            {
                if (m_playerMeta == null)
                    return false;

                long nPosition = -1;
                string sTimecode;
                if (!m_playerMeta.GetCurrentPositionTimeCode(out nPosition, out sTimecode))
                    throw new System.Exception("GetCurrentPositionTimeCode failed");

                strTimecode = sTimecode;
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata GetCurrentTimecode failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the pending keyword mark-in from the player view and returns its display timecode.
        /// The out value is an empty string on failure.
        /// </summary>
        public bool GetKeywordMarkInTimecode(out string strMarkIn) 
        {
            strMarkIn = "";
            try
            {
                if (m_playerMeta == null)
                    return false;

                object imageVideoTimeReferenceIn = m_playerMeta.GetNewKeywordMarkIn();     
                ImageVideoTimeReference vtIn = imageVideoTimeReferenceIn as ImageVideoTimeReference;
                if (vtIn == null)
                    throw new System.Exception("GetNewKeywordMarkIn returned null");

                strMarkIn = vtIn.TimecodeDisplayString;
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata GetKeywordMarkInTimecode failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the same mark-in as GetKeywordMarkInTimecode, but returns its sample count; the
        /// out value is -1 on failure.
        /// </summary>
        public bool GetKeywordMarkInPos(out int nMarkIn) 
        {
            nMarkIn = -1;
            try
            {
                if (m_playerMeta == null)
                    return false;

                object imageVideoTimeReferenceIn = m_playerMeta.GetNewKeywordMarkIn();        
                ImageVideoTimeReference vtIn = imageVideoTimeReferenceIn as ImageVideoTimeReference;
                if (vtIn == null)
                    throw new System.Exception("GetNewKeywordMarkIn returned null");

                nMarkIn = (int)vtIn.TemporalPoint.Samples;
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata GetKeywordMarkInPos failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mark-out is read as a VideoTimeReference, while mark-in is read as an
        /// ImageVideoTimeReference; a result of any other type is a failure.
        /// </summary>
        public bool GetKeywordMarkOutTimecode(out string strMarkOut) 
        {
            strMarkOut = "";
            try
            {
                if (m_playerMeta == null)
                    return false;

                VideoTimeReference vtOut = m_playerMeta.GetNewKeywordMarkOut() as VideoTimeReference;
                if (vtOut == null)
                    throw new System.Exception("GetNewKeywordMarkOut returned null");

                strMarkOut = vtOut.TimecodeDisplayString;
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata GetKeywordMarkOutTimecode failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        public bool GetKeywordMarkOutPos(out int nMarkOut) 
        {
            nMarkOut = -1;
            try
            {
                if (m_playerMeta == null)
                    return false;

                VideoTimeReference vtOut = m_playerMeta.GetNewKeywordMarkOut() as VideoTimeReference;
                if (vtOut == null)
                    throw new System.Exception("GetNewKeywordMarkOut returned null");
                
                nMarkOut = (int)vtOut.TemporalPoint.Samples;
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata GetKeywordMarkOutPos failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a keyword from the player's pending marks. It makes four separate queries, and
        /// the first failing one ends the call; the error text comes from that query.
        /// </summary>
        public bool AddKeyword(string strName)
        {
            int nMarkIn = 0;
            int nMarkOut = 0;
            if (!GetKeywordMarkInPos(out nMarkIn) || !GetKeywordMarkOutPos(out nMarkOut))
                return false;

            string strMarkInTC, strMarkOutTC;
            if (!GetKeywordMarkInTimecode(out strMarkInTC) || !GetKeywordMarkOutTimecode(out strMarkOutTC))
                return false;

            return AddKeyword(strName, nMarkIn, strMarkInTC, nMarkOut, strMarkOutTC);
        }

        /// <summary>
        /// Needs both an initialized player and a proxy from LoadAssetURN. The marks are widened to
        /// long, and the proxy's sample rate is mapped by ToSampleRate; for example, a 29.97 Hz
        /// proxy passes Ticks_29_97Hz.
        /// </summary>
        public bool AddKeyword(string strName, int nMarkIn, string strMarkInTimecode, int nMarkOut, string strMarkOutTimecode) 
        {
            try
            {
                if (m_playerMeta == null)
                    return false;
                if (m_uriProxy == null)
                    return false;

                // The first argument is always an empty string and the third is always zero.
                bool res = m_playerMeta.AddKeywordWithName("",
                            strName,
                            0,
                            (long)nMarkIn,
                            strMarkInTimecode,
                            (long)nMarkOut,
                            strMarkOutTimecode,
                            ToSampleRate( m_uriProxy.TemporalSegment.AbsoluteStart.SampleRate ));
                if (!res)
                    throw new System.Exception("AddKeywordWithName failed");
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata AddKeyword failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Marks from the current playhead position and timecode, not from the pending keyword
        /// marks.
        /// </summary>
        public bool AutoMark(string strName) 
        {
            int nMarkIn = -1;
            if (!GetCurrentPosition(out nMarkIn))
                return false;            

            string strMarkInTimecode;
            if (!GetCurrentTimecode(out strMarkInTimecode))
                return false;

            return AutoMark(strName, nMarkIn, strMarkInTimecode);
        }

        /// <summary>
        /// Same preconditions as AddKeyword: an initialized player and a stored proxy, whose sample
        /// rate is passed along.
        /// </summary>
        public bool AutoMark(string strName, int nMarkIn, string strMarkInTimecode) 
        {
            try
            {
                if (m_playerMeta == null)
                    return false;
                if (m_uriProxy == null)
                    return false;

                bool res = m_playerMeta.AutoMarkWithName("", 
                            strName, 
                            0,
                            (long)nMarkIn, 
                            strMarkInTimecode, 
                            ToSampleRate(m_uriProxy.TemporalSegment.AbsoluteStart.SampleRate));
                if (!res)
                    throw new System.Exception("AutoMarkWithName failed");
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata AutoMark failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts a key frame at the current playhead position and timecode; the first failing
        /// query ends the call.
        /// </summary>
        public bool InsertKeyFrame(string strName)
        {
            int nMarkIn = 0;            
             if (!GetCurrentPosition(out nMarkIn))
                return false;

            string strMarkInTimecode;
            if (!GetCurrentTimecode(out strMarkInTimecode))
                return false;

            return InsertKeyFrame(strName, nMarkIn, strMarkInTimecode);
        }

        /// <summary>
        /// Needs the player and a proxy from LoadAssetURN; the name, the mark and the mapped proxy
        /// sample rate go to the player view.
        /// </summary>
        public bool InsertKeyFrame(string strName, int nMarkIn, string strMarkInTimecode)
        {
            try
            {
                if (m_playerMeta == null)
                    return false;
                if (m_uriProxy == null)
                    return false;

                bool res = m_playerMeta.InsertKeyFrameWithName("",
                            strName,
                            0,
                            (long)nMarkIn,
                            strMarkInTimecode,
                            ToSampleRate(m_uriProxy.TemporalSegment.AbsoluteStart.SampleRate));
                if (!res)
                    throw new System.Exception("InsertKeyFrameWithName failed");
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata InsertKeyFrame failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the shuttle rate to the player view unchanged.
        /// </summary>
        public bool Shuttle(double dRate)
        {
            try
            {
                if (m_playerMeta == null)
                    return false;
                m_playerMeta.SetShuttle(dRate);
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata Shuttle failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turns keystroke processing of the player view on or off for an ActiveX host.
        /// </summary>
        public bool EnableActiveX(bool bEnable)
        {
	        try
            {
                if (m_playerMeta == null)
                    return false;
                m_playerMeta.EnableActiveXKeyStrokeProcessing(bEnable);
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata EnableActiveX failed [{0}]", ex.ToString()) );
                return false;
            }
            return true;
        }

		/// <summary>
		/// Returns the text from the most recent failure, even if later calls succeeded.
		/// </summary>
		public string GetLastError()
		{
			return m_strLastError;
		}
        #endregion
        #region Helpers

        /// <summary>
        /// Every failure passes through here, so the message is both kept for GetLastError and
        /// written to the trace listeners.
        /// </summary>
        private void SetLastError(string strError)
		{
			m_strLastError = strError;
			System.Diagnostics.Trace.WriteLine(strError);
		}

		/// <summary>
		/// Only 25, 29.97 and 30 Hz are mapped. Every other rate, including 50 and 59.94 Hz, gives
		/// Timecode.FPS_UNDEF (0).
		/// </summary>
		private int SampleRateToFps(TemporalSampleRate sampleRate)
		{
			if (sampleRate.Equals(TemporalSampleRate.SR_25Hz))
				return Timecode.FPS_50;
			if (sampleRate.Equals(TemporalSampleRate.SR_29_97Hz))
				return Timecode.FPS_5994;
			if (sampleRate.Equals(TemporalSampleRate.SR_30Hz))
				return Timecode.FPS_60;
			return Timecode.FPS_UNDEF;
		}

        /// <summary>
        /// Maps the proxy's sample rate by equality checks. Seven rates are mapped: 25, 29.97, 30,
        /// 50, 59.94 and 60 Hz, and 48 kHz. Any other rate gives Undefined, which is still passed
        /// on to the player view.
        /// </summary>
        private Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate ToSampleRate(TemporalSampleRate sampleRate)
		{
            if (sampleRate.Equals(TemporalSampleRate.SR_25Hz))
                return Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate.Ticks_25Hz;
            if (sampleRate.Equals(TemporalSampleRate.SR_29_97Hz))
                return Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate.Ticks_29_97Hz;
            if (sampleRate.Equals(TemporalSampleRate.SR_30Hz))
                return Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate.Ticks_30Hz;
            if (sampleRate.Equals(TemporalSampleRate.SR_48kHz))
                return Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate.Ticks_48kHz;
            if (sampleRate.Equals(TemporalSampleRate.SR_50Hz))
                return Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate.Ticks_50Hz;
            if (sampleRate.Equals(TemporalSampleRate.SR_59_94Hz))
                return Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate.Ticks_59_94Hz;
            if (sampleRate.Equals(TemporalSampleRate.SR_60Hz))
                return Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate.Ticks_60Hz;

            return Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate.Undefined;            
		}

        /// <summary>
        /// Forwards the player view's MediaReloaded event to COM subscribers of OnReload. An
        /// exception thrown by a subscriber is recorded and does not reach the view.
        /// </summary>
        private void OnMediaReloaded()
        {
            try
            {
                if (OnReload != null)
                    OnReload();
            }
            catch (System.Exception ex)
            {
                SetLastError( string.Format("AuroraClipPlayerMetadata OnMediaReloaded exception [{0}]", ex.ToString()) );
            }
        }
        #endregion
        #region COM Helpers
        // Adds the ActiveX control entries (Control, MiscStatus, TypeLib, Version)
        // to the class registration.
		[ComRegisterFunction()]
		private static void ComRegister(Type t)
		{
			// The "B" format writes the class GUID in braces, which is the form used for CLSID
			// registry keys.
			string keyPath = @"CLSID\" + t.GUID.ToString("B");

			using( RegistryKey rkCLSID = Registry.ClassesRoot.OpenSubKey( keyPath, true ) )
			{

				// The empty Control subkey marks the class as an ActiveX control for hosts that
				// list controls.
				rkCLSID.CreateSubKey("Control").Close();

				using( RegistryKey rkMS = rkCLSID.CreateSubKey("MiscStatus") )
				{
					rkMS.SetValue("", "131457");
				}

				using( RegistryKey rkTL = rkCLSID.CreateSubKey("TypeLib") )
				{
					// The TypeLib value is the type library GUID derived from this assembly.
					Guid libid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
					rkTL.SetValue("", libid.ToString("B"));
				}


				using( RegistryKey rkV = rkCLSID.CreateSubKey("Version") )
				{
					System.Version v = t.Assembly.GetName().Version;
					string version = string.Format("{0}.{1}", v.Major, v.Minor);
					if(version == "0.0")
						version = "1.0";
					rkV.SetValue("", version);
				}
			}
		}

		/// <summary>
		/// Removes the class's whole CLSID key tree, including the subkeys added by ComRegister.
		/// </summary>
		[ComUnregisterFunction()]
		private static void ComUnregister(Type t)
		{
			string keyPath = @"CLSID\" + t.GUID.ToString("B");
			Registry.ClassesRoot.DeleteSubKeyTree(keyPath);
		}
        #endregion
        #region Windows Form Designer generated code


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child controls in the Controls collection are disposed by the base Control.Dispose.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private IContainer components;
        private ClipPlayerAndMetadataView m_playerMetaView;
        private MDIMetadataView m_mdiMetaView;
        private AssetLoadStatus m_status;

        #region Code Generated by Visual Studio .Net
		/// <summary>
		/// All three controls are docked to fill the same area at the same size. Which one the user
		/// sees is set by Visible in the load and unload methods, not by layout.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_playerMetaView = new Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.ClipPlayerAndMetadataView();
            this.m_mdiMetaView = new Minerex.MediaFrame.MAMUIPlugins.MDIMetadata.MDIMetadataView();
            this.m_status = new AssetLoadStatus();
            this.SuspendLayout();
            this.m_playerMetaView.AllowDrop = true;
            this.m_playerMetaView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_playerMetaView.Location = new System.Drawing.Point(0, 0);
            this.m_playerMetaView.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_playerMetaView.MinimumSize = new System.Drawing.Size(368, 246);
            this.m_playerMetaView.Name = "m_playerMetaView";
            this.m_playerMetaView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_playerMetaView.Size = new System.Drawing.Size(750, 615);
            this.m_playerMetaView.TabIndex = 0;
            this.m_mdiMetaView.AllowDrop = true;
            this.m_mdiMetaView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mdiMetaView.Location = new System.Drawing.Point(0, 0);
            this.m_mdiMetaView.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_mdiMetaView.MinimumSize = new System.Drawing.Size(368, 246);
            this.m_mdiMetaView.Name = "m_mdiMetaView";
            this.m_mdiMetaView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_mdiMetaView.Size = new System.Drawing.Size(750, 615);
            this.m_mdiMetaView.TabIndex = 1;
            this.m_status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_status.Location = new System.Drawing.Point(0, 0);
            this.m_status.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_status.MinimumSize = new System.Drawing.Size(368, 246);
            this.m_status.Size = new System.Drawing.Size(750, 615);
            this.m_status.Name = "m_status";
            this.m_status.TabIndex = 2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_playerMetaView);
            this.Controls.Add(this.m_mdiMetaView);
            this.Controls.Add(this.m_status);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ClipPlayerMetadata";
            this.Size = new System.Drawing.Size(750, 615);
            this.ResumeLayout(false);
		}
        #endregion
		#endregion
	}
}
