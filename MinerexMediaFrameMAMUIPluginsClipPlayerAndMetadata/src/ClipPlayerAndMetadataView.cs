/*
 * Places a clip player and a metadata editor side by side in a splitter and exposes them to COM as
 * one ActiveX control. A COM client first calls Initialize, which wires the two inner views to
 * each other and re-publishes the metadata view's _com events as this control's own events. It
 * then calls LoadLogicalAsset with a URN string, which resolves the asset through the shared core
 * services, loads a local proxy video into the player and gives the asset to the metadata view.
 * After that, marks, keywords and thumbnails picked in the player go to the metadata view, and the
 * player answers the metadata view's keyword changes and position requests while it has media
 * loaded. Cleanup undoes the wiring that Initialize set up, and Unload empties both views.
 */
using System;

using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata
{
	// the product id must be unique for every instance of an activex plugin on MAM
	[ProgId("MAMUIPlugins.ClipPlayerAndMetadata"), 
	ComVisible(true), 
	Guid("A2D8C99D-4A05-4c35-A464-C98A41BD676B"), 
	ComSourceInterfaces(typeof(IClipPlayerAndMetadataEvents)), 
	ClassInterface(ClassInterfaceType.None)]
    public class ClipPlayerAndMetadataView : System.Windows.Forms.UserControl, IClipPlayerAndMetadata
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the player in Panel1 and the metadata view in Panel2. LoadLogicalAsset collapses
        /// Panel1 when no playable proxy is found, which gives the metadata view the whole width.
        /// </summary>
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.RealtimeSplitter splitContainer1;
        /// <summary>
        /// The player raises the mark, keyword and thumbnail events and serves the metadata view's
        /// keyword and position requests. Most members check it for null before using it.
        /// </summary>
        private ClipPlayerView m_clipPlayer;
        /// <summary>
        /// Receives the player's marks and keywords, and raises the _com events that this control
        /// re-publishes as its own events.
        /// </summary>
        private CoreMetadataView m_coreMetadata;


        /// <summary>
        /// Disposes only the designer container. The inner views sit in the Controls tree, and the
        /// base Control disposal disposes that tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Lays out a 738 by 430 splitter that fills the control, with the player docked in the
        /// left panel at 410 pixels and the metadata view docked in the right panel. Layout is
        /// suspended while children are added and resumed without forcing a layout pass. Initialize
        /// turns off the player's ShowStoryboardMenuItems again after this sets it to true.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.RealtimeSplitter();
            this.m_clipPlayer = new Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.ClipPlayerView();
            this.m_coreMetadata = new Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.CoreMetadataView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_clipPlayer);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_coreMetadata);
            this.splitContainer1.Size = new System.Drawing.Size(738, 430);
            this.splitContainer1.SplitterDistance = 410;
            this.splitContainer1.TabIndex = 0;
            // 
            // m_clipPlayer
            // 
            this.m_clipPlayer.AllowDrop = true;
            this.m_clipPlayer.BackColor = System.Drawing.SystemColors.Control;
            this.m_clipPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_clipPlayer.Location = new System.Drawing.Point(0, 0);
            this.m_clipPlayer.MinimumSize = new System.Drawing.Size(276, 200);
            this.m_clipPlayer.Name = "m_clipPlayer";
            this.m_clipPlayer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_clipPlayer.ShowStoryboardMenuItems = true;
            this.m_clipPlayer.Size = new System.Drawing.Size(410, 430);
            this.m_clipPlayer.TabIndex = 0;
            // 
            // m_coreMetadata
            // 
            this.m_coreMetadata.AllowDrop = true;
            this.m_coreMetadata.BackColor = System.Drawing.SystemColors.Control;
            this.m_coreMetadata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_coreMetadata.Location = new System.Drawing.Point(0, 0);
            this.m_coreMetadata.Margin = new System.Windows.Forms.Padding(0);
            this.m_coreMetadata.MinimumSize = new System.Drawing.Size(160, 100);
            this.m_coreMetadata.Name = "m_coreMetadata";
            this.m_coreMetadata.Size = new System.Drawing.Size(324, 430);
            this.m_coreMetadata.TabIndex = 0;
            // 
            // ClipPlayerAndMetadataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ClipPlayerAndMetadataView";
            this.Size = new System.Drawing.Size(738, 430);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        #region Wiring up inner control's events to outer control events.
        // ---------------------------------------------------------------------
        // -- [Event handling for IMediaMetadataView]
        // ---------------------------------------------------------------------

        public event KeywordsLoadedEventHandler KeywordsLoaded;

        /// <summary>
        /// Each of these events mirrors one event of an inner view and is raised by a matching
        /// private handler below, but only after Initialize has hooked that handler. A COM source
        /// interface binds to .NET events by member name.
        /// </summary>
        public event KeywordSelectedEventHandler KeywordSelected;

        public event KeywordAddedEventHandler KeywordAdded;

        public event KeywordRemovedEventHandler KeywordRemoved;

        public event KeywordUpdatedEventHandler KeywordUpdated;

        public event MetadataChangedHandler MetadataChanged;

        // the PlayerView media reloaded event
        public event MediaReloadedHandler MediaReloaded;
        #endregion


        #region ClipPlayerAndMetadataView Constructor.
        /// <summary>
        /// The panel minimum sizes are set after InitializeComponent has made the splitter 738
        /// pixels wide, and 280 plus 160 fits inside that width. The 280-pixel left minimum is
        /// larger than the player's own minimum width of 276.
        /// </summary>
        public ClipPlayerAndMetadataView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            splitContainer1.Panel1MinSize = 280;
            splitContainer1.Panel2MinSize = 160;
		}
        #endregion


        #region IClipPlayerAndMetadataEvents re-wiring of inner control events

        // wiring up the metadata view's event to the event of this control.
        private void m_coreMetadata_KeywordsLoadedEvent_com(string[] kwdGuids, string[] descriptions, long[] starts, long[] durations, int size)
        {
            // Raising is skipped when no client has subscribed, because invoking a null delegate
            // would throw. The arrays and the size count are passed on as they arrived.
            if (KeywordsLoaded != null)
                KeywordsLoaded.Invoke(kwdGuids, descriptions, starts, durations, size);
        }

        // wiring up the metadata view's event to the event of this control.
        private void m_coreMetadata_KeywordSelectedEvent_com(string kwdGuid)
        {
            if (KeywordSelected != null)
                KeywordSelected.Invoke(kwdGuid);
        }

        // wiring up the metadata view's event to the event of this control.
        private void m_coreMetadata_KeywordAddedEvent_com(string kwdGuid, string description, long startPoint, long duration)
        {
            if (KeywordAdded != null)
                KeywordAdded.Invoke(kwdGuid, description, startPoint, duration);
        }

        // wiring up the metadata view's event to the event of this control.
        private void m_coreMetadata_KeywordRemovedEvent_com(string kwdGuid)
        {
            if (KeywordRemoved != null)
                KeywordRemoved.Invoke(kwdGuid);
        }

        // wiring up the metadata view's event to the event of this control.
        private void m_coreMetadata_KeywordUpdatedEvent_com(string kwdGuid, string description, long startPoint, long duration)
        {
            if (KeywordUpdated != null)
                KeywordUpdated.Invoke(kwdGuid, description, startPoint, duration);
        }

        // wiring up the metadata view's event to the event of this control.
        private void m_coreMetadata_MetadataChanged_com(string guid, string name, string description)
        {
            if (MetadataChanged != null)
                MetadataChanged.Invoke(guid, name, description);
        }

        // wiring up the ClipPlayerView's event to the event of this control.
        private void m_clipPlayer_OnMediaReloaded_com()
        {
            // This handler is hooked to the player's OnMediaReloaded inside the metadata-view
            // branch of Initialize. It is therefore raised only if both inner views existed when
            // Initialize ran.
            if (MediaReloaded != null)
                MediaReloaded.Invoke();
        }

        #endregion


        #region Register/Unregister Com
        // The COM component registration functions.
        [ComRegisterFunction]
        private static void ComRegister(Type t)
        {
            // Runs during COM registration of the assembly and adds extra entries under
            // HKEY_CLASSES_ROOT\CLSID\{guid}. Format "B" writes the GUID in braces, which is the
            // form CLSID keys use. The key is opened for writing.
            string strGuid = "CLSID\\" + t.GUID.ToString("B");
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(strGuid, true);
            try
            {
                // An empty Control subkey marks the class as an ActiveX control for containers
                // that list controls. Close releases the handle at once because the subkey is not
                // used again.
                rk.CreateSubKey("Control").Close();
                using (RegistryKey rkTmp = rk.CreateSubKey("MiscStatus"))
                    rkTmp.SetValue("", "131457");
                using (RegistryKey rkTmp = rk.CreateSubKey("TypeLib"))
                {
                    // Points TypeLib at the type library GUID that the runtime derives for this
                    // assembly, so a container can find the method and event descriptions.
                    Guid idTypeLib = System.Runtime.InteropServices.Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    rkTmp.SetValue("", idTypeLib.ToString("B"));
                }
                using (RegistryKey rkTmp = rk.CreateSubKey("Version"))
                {
                    Version version = t.Assembly.GetName().Version;
                    string strVersion = string.Format("{0}.{1}", version.Major, version.Minor);
                    if (strVersion == "0.0") strVersion = "1.0";
                    rkTmp.SetValue("", strVersion);
                }
            }
            finally
            {
                // Closing in finally releases the CLSID handle even if one of the subkey writes
                // throws.
                rk.Close();
            }
        }

        /// <summary>
        /// Deletes the whole CLSID key, including every subkey written above. DeleteSubKeyTree
        /// throws if the key does not exist.
        /// </summary>
        [ComUnregisterFunction]
        private static void ComUnregister(Type t)
        {
            string strGuid = "CLSID\\" + t.GUID.ToString("B");
            Registry.ClassesRoot.DeleteSubKeyTree(strGuid);
        }
        #endregion


        #region Wiring up inner control's events to outer control events.

        /// <summary>
        /// use those wired up events to wire up to events in IMediaMetadataView interface
        /// </summary>
        [ComVisible(true)]
        public Initialize_Result Initialize()
        {
            // The result starts as Success and error flags are OR-ed in, so a missing player and a
            // missing metadata view can both be reported in one value. Each view is initialized
            // before its events are hooked.
            Initialize_Result result = Initialize_Result.Success;

            // setting up the clipPlayerView
            if (m_clipPlayer == null)
                result |= Initialize_Result.Error_NoClipPlayer;
            else
            {
                // Turns the storyboard menu items off after the player's own Initialize,
                // overriding the true value the designer set.
                m_clipPlayer.Initialize();
                m_clipPlayer.ShowStoryboardMenuItems = false;

                // wire up events from the clipPlayerView
                m_clipPlayer.OnAddKeyword += new AddKeywordHandler(m_clipPlayer_OnAddKeyword);
                // Each of these player events is forwarded to the metadata view by a handler in
                // the ClipPlayerView controller region. Calling Initialize twice without Cleanup
                // in between would subscribe every handler twice, and each event would then be
                // forwarded twice.
                m_clipPlayer.OnSetThumbnail += new SetThumbnailHandler(m_clipPlayer_OnSetThumbnail);
                m_clipPlayer.OnMarkInChanged += new MarkInChangeHandler(m_clipPlayer_OnMarkInChanged);
                m_clipPlayer.OnMarkOutChanged +=new MarkOutChangeHandler(m_clipPlayer_OnMarkOutChanged);
                m_clipPlayer.OnKeywordSelected +=new KeywordSelectedInClipPlayer(m_clipPlayer_OnKeywordSelected);
                m_clipPlayer.OnKeywordStartChanged +=new KeywordStartChangedInClipPlayer(m_clipPlayer_OnKeywordStartChanged);
                m_clipPlayer.OnKeywordEndChanged+=new KeywordEndChangedInClipPlayer(m_clipPlayer_OnKeywordEndChanged);
                m_clipPlayer.OnInsertKeyFrame+=new InsertKeyFrame(m_clipPlayer_OnInsertKeyFrame);
                m_clipPlayer.OnAutoMark +=new AutoMark(m_clipPlayer_OnAutoMark);
            }

            // setting up the coreMetadataView
            if (m_coreMetadata == null)
                result |= Initialize_Result.Error_NoCoreMetadata;
            else
            {
                // The _com events feed this control's public events. The remaining events are
                // requests and notifications that the player answers through the handlers in the
                // CoreMetadataView controller region.
                m_coreMetadata.Initialize();
                // wire up the event
                m_coreMetadata.KeywordsLoadedEvent_com += new KeywordsLoadedEventHandler_com(m_coreMetadata_KeywordsLoadedEvent_com);
                m_coreMetadata.KeywordSelectedEvent_com += new KeywordSelectedEventHandler_com(m_coreMetadata_KeywordSelectedEvent_com);
                m_coreMetadata.KeywordAddedEvent_com += new KeywordAddedEventHandler_com(m_coreMetadata_KeywordAddedEvent_com);
                m_coreMetadata.KeywordRemovedEvent_com += new KeywordRemovedEventHandler_com(m_coreMetadata_KeywordRemovedEvent_com);
                m_coreMetadata.KeywordUpdatedEvent_com += new KeywordUpdatedEventHandler_com(m_coreMetadata_KeywordUpdatedEvent_com);
                m_coreMetadata.MetadataChanged_com += new MetadataChangedHandler_com(m_coreMetadata_MetadataChanged_com);
                m_coreMetadata.OnKeywordsLoaded += new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordsLoadedEventHandler(m_coreMetadata_OnKeywordsLoaded);
                m_coreMetadata.OnTemporalPointToTimecode += new TemporalPointToTimecode(m_coreMetadata_OnTemporalPointToTimecode);
                m_coreMetadata.OnGotoTimecode += new GotoTimecode(m_coreMetadata_OnGotoTimecode);
                m_coreMetadata.OnCurrentPositionRequest += new CurrentPositionRequest(m_coreMetadata_OnCurrentPositionRequest);
                m_coreMetadata.OnKeywordChangeMarksRequest += new KeywordChangeMarksRequestHandler(m_coreMetadata_OnKeywordChangeMarksRequest);
                m_coreMetadata.OnKeywordSelected += new KeywordSelectedInCoreMetadataViewEventHandler(m_coreMetadata_OnKeywordSelected);
                m_coreMetadata.OnKeywordUpdated += new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordUpdatedEventHandler(m_coreMetadata_OnKeywordUpdated);
                m_coreMetadata.OnKeywordAdded2 += new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordAddedEventHandler(m_coreMetadata_OnKeywordAdded2);
                m_coreMetadata.OnKeywordRemoved += new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordRemovedEventHandler(m_coreMetadata_OnKeywordRemoved);
                m_coreMetadata.OnSetToCurrentFrame += new CoreMetadata.SetToCurrentFrame(m_coreMetadata_OnSetToCurrentFrame);

                m_clipPlayer.OnMediaReloaded += new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.MediaReloaded(m_clipPlayer_OnMediaReloaded_com);
            }

            return result;
        }

        /// <summary>
        /// call the inner controls' unload
        /// </summary>
        [ComVisible(true)]
        public void Unload()
        {
            // Empties both views but leaves the event wiring in place. LoadLogicalAsset relies on
            // this: it unloads and then loads again without calling Initialize.
            if (m_clipPlayer!=null)
                m_clipPlayer.Unload();

            if (m_coreMetadata!=null)
                m_coreMetadata.Unload();
        }


        [ComVisible(true)]
        public void Cleanup()
        {
            // Handlers are removed using freshly created delegates. Delegate removal matches on
            // target and method, so these lines undo the subscriptions that Initialize made. Each
            // view's own Cleanup runs after its handlers have been detached.
            if (m_clipPlayer != null)
            {
                m_clipPlayer.OnAddKeyword -= new AddKeywordHandler(m_clipPlayer_OnAddKeyword);
                m_clipPlayer.OnSetThumbnail -= new SetThumbnailHandler(m_clipPlayer_OnSetThumbnail);
                m_clipPlayer.OnMarkInChanged -= new MarkInChangeHandler(m_clipPlayer_OnMarkInChanged);
                m_clipPlayer.OnMarkOutChanged -= new MarkOutChangeHandler(m_clipPlayer_OnMarkOutChanged);
                m_clipPlayer.OnKeywordSelected -= new KeywordSelectedInClipPlayer(m_clipPlayer_OnKeywordSelected);
                m_clipPlayer.OnKeywordStartChanged -= new KeywordStartChangedInClipPlayer(m_clipPlayer_OnKeywordStartChanged);
                m_clipPlayer.OnKeywordEndChanged -= new KeywordEndChangedInClipPlayer(m_clipPlayer_OnKeywordEndChanged);
                m_clipPlayer.OnInsertKeyFrame -= new InsertKeyFrame(m_clipPlayer_OnInsertKeyFrame);
                m_clipPlayer.OnAutoMark -= new AutoMark(m_clipPlayer_OnAutoMark);
                m_clipPlayer.Cleanup();
            }

            if (m_coreMetadata != null)
            {
                // unwire the events
                m_coreMetadata.KeywordsLoadedEvent_com -= new KeywordsLoadedEventHandler_com(m_coreMetadata_KeywordsLoadedEvent_com);
                m_coreMetadata.KeywordSelectedEvent_com -= new KeywordSelectedEventHandler_com(m_coreMetadata_KeywordSelectedEvent_com);
                m_coreMetadata.KeywordAddedEvent_com -= new KeywordAddedEventHandler_com(m_coreMetadata_KeywordAddedEvent_com);
                m_coreMetadata.KeywordRemovedEvent_com -= new KeywordRemovedEventHandler_com(m_coreMetadata_KeywordRemovedEvent_com);
                m_coreMetadata.KeywordUpdatedEvent_com -= new KeywordUpdatedEventHandler_com(m_coreMetadata_KeywordUpdatedEvent_com);
                m_coreMetadata.MetadataChanged_com -= new MetadataChangedHandler_com(m_coreMetadata_MetadataChanged_com);
                m_coreMetadata.OnKeywordsLoaded -= new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordsLoadedEventHandler(m_coreMetadata_OnKeywordsLoaded);
                m_coreMetadata.OnTemporalPointToTimecode -= new TemporalPointToTimecode(m_coreMetadata_OnTemporalPointToTimecode);
                m_coreMetadata.OnGotoTimecode -= new GotoTimecode(m_coreMetadata_OnGotoTimecode);
                m_coreMetadata.OnCurrentPositionRequest -= new CurrentPositionRequest(m_coreMetadata_OnCurrentPositionRequest);
                m_coreMetadata.OnKeywordChangeMarksRequest -= new KeywordChangeMarksRequestHandler(m_coreMetadata_OnKeywordChangeMarksRequest);
                m_coreMetadata.OnKeywordSelected -= new KeywordSelectedInCoreMetadataViewEventHandler(m_coreMetadata_OnKeywordSelected);
                m_coreMetadata.OnKeywordUpdated -= new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordUpdatedEventHandler(m_coreMetadata_OnKeywordUpdated);
                m_coreMetadata.OnKeywordAdded2 -= new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordAddedEventHandler(m_coreMetadata_OnKeywordAdded2);
                m_coreMetadata.OnKeywordRemoved -= new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordRemovedEventHandler(m_coreMetadata_OnKeywordRemoved);

                m_coreMetadata.Cleanup();
            }
        }
        #endregion


        protected override void OnSizeChanged(EventArgs e)
        {
            // After the base handling, the player's preferred width is stored in the splitter only
            // when the left panel is shown and the player exists and is visible. Otherwise the
            // previously stored value stays in place.
            base.OnSizeChanged(e);
            // judging from profiling, splitter.Preferred gets called thousands of times. So we're storing the preferred value when we do have to change it
            if (!splitContainer1.Panel1Collapsed)
                if (m_clipPlayer != null)
                    if (m_clipPlayer.Visible)
                        splitContainer1.PreferredSplitDistance = m_clipPlayer.GetPreferredWidth();
        }


        [ComVisible(true)]
        public Load_Result LoadLogicalAsset(string stringUrn)
        {
            // Flags are OR-ed in, but every failure path returns right after setting its flag, so
            // at most one error flag is ever set. Each failure is also shown to the user in a
            // message box.
            Load_Result result = Load_Result.Success;

            // unloading the loaded media, and releasing a lock on its resolver.
            if (m_clipPlayer!=null)
                m_clipPlayer.Unload();

            if (m_coreMetadata!=null)
                m_coreMetadata.Unload();

            // creating the URN with from the passed in string
            URN urn = null;
            try
            {
                // URN.Parse throws on a malformed string. At that point both views have already
                // been unloaded and stay empty.
                urn = URN.Parse(stringUrn);
            }
            catch (Exception ex)
            {
                string message = "Error - incorrectly formatted URN: " + stringUrn + " - " + ex.Message;
                MessageBox.Show(message);
                result |= Load_Result.Error_Bad_Urn;
                return result;
            }

            LogicalAsset la = new LogicalAsset();

            // trying to resolve the metadata from the urn
            URI[] metadataUris = null;

            try
            {
                // get the local domain
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.DomainDescription domain = MAMUIShared.CoreServices.AskService.GetInstance().GetLocalDomain();
                // Looks up the metadata records for the URN in the local domain, filtered to the
                // registered metadata type. When several records come back, only the first one is
                // used below.
                metadataUris = MAMUIShared.CoreServices.ResolverService.GetInstance().GetURIListByType(urn, Minerex.MediaFrame.Definition.Metadata.MediaFrameRegisteredType, domain.Uri);
            }
            catch (Exception ex)
            {
                string message = "Error retrieving metadata records for asset:" + urn.ToString() + " " + ex.Message;
                MessageBox.Show(message);
                result |= Load_Result.Error_Bad_Metadata;
                return result;
            }

            // A missing or empty record list is shown to the user, and the method returns Success
            // with both views left unloaded.
            if (metadataUris == null || metadataUris.Length == 0 )
            {
                string message = "No LogicalAsset for URN: " + urn.ToString();
                MessageBox.Show(message);
                return result;
            }

            // loading the logical asset from the metadata uri I just resolved
            try
            {
                // Replaces the empty LogicalAsset created above. If this call throws, no asset is
                // passed on to either view.
                la = MAMUIShared.CoreServices.MetadataService.GetInstance().GetLogicalAsset(metadataUris[0]);
            }
            catch (Exception ex)
            {
                string message = "Error in MetadataService retrieving Logical Asset for URI: " + ex.Message;
                MessageBox.Show(message);
                result |= Load_Result.Error_Bad_LogicalAsset;
                return result;
            }

            // passing that logical asset onto the clip player
            try
            {
                // True means a local proxy video was found and loaded, so Panel1 is shown and the
                // splitter takes the player's preferred width. False collapses Panel1 so that only
                // the metadata view is visible, and the metadata is still loaded below.
                if (LoadClipPlayer(la))
                {
                    splitContainer1.Panel1Collapsed = false;
                    splitContainer1.PreferredSplitDistance = m_clipPlayer.GetPreferredWidth();
                }
                else
                {
                    splitContainer1.Panel1Collapsed = true;
                }
            }
            catch (Exception ex)
            {
                string message = "Error loading ClipPlayerView(" + stringUrn + "): " + ex.Message;
                MessageBox.Show(message);
                result |= Load_Result.Error_Loading_ClipPlayer;
                return result;
            }

            // The metadata view receives the same asset whether or not the player loaded media.
            // Its keyword events reach the player only while the player's MediaLoaded is true.
            try
            {
                // passing that same logical asset onto the Core Metadata
                m_coreMetadata.Load(la);
            }
            catch (Exception ex)
            {
                string message = "Error loading CoreMetadatView(" + stringUrn + "): " + ex.Message;
                MessageBox.Show(message);
                result |= Load_Result.Error_Loading_CoreMetadata;
                return result;
            }
            return result;
        }

        [ComVisible(true)]
        public void ReadOnlyCoreMetadataView(bool bReadOnly)
        {
            // Passes the read-only flag straight to the metadata view, and does nothing when that
            // view is absent.
            if (m_coreMetadata != null)
            {
                m_coreMetadata.ReadOnly_com(bReadOnly);
            }
        }

        [ComVisible(true)]
        public void EnableCoreMetadataView(bool bEnable)
        {
            if (m_coreMetadata != null)
            {
                m_coreMetadata.Enable_com(bEnable);
            }
        }

        [ComVisible(true)]
		public bool GetExpireDate(out int year, out int month, out int day)
		{
			if (m_coreMetadata != null)
			{
				return m_coreMetadata.GetExpireDate(out year, out month, out day);
			}
			// Without a metadata view, the out values are zeroed and false is returned. C#
			// requires every out parameter to be assigned before the method returns.
			year = month = day = 0;
			return false;
		}

		[ComVisible(true)]
		public bool SetExpireDate(int year, int month, int day)
		{
			if (m_coreMetadata != null)
			{
				// Returns the metadata view's own result, or false when there is no metadata view.
				return m_coreMetadata.SetExpireDate(year, month, day);
			}
			return false;
		}

		[ComVisible(true)]
		public bool AddKeywordWithName(string strProxyUri, string strName, long hBitmap, long inPointSamples, string inPointTimecode, long outPointSamples, string outPointTimecode, MediaFrame_SampleRate sampleRate)
		{
			// Forwards to the metadata view's COM entry point. The bitmap handle arrives as a long
			// and is passed on together with the in and out points, each given both in samples and
			// as a timecode string.
			return m_coreMetadata.AddKeywordWithName_com(strProxyUri, strName, hBitmap, inPointSamples, inPointTimecode, outPointSamples, outPointTimecode, sampleRate);
		}

		[ComVisible(true)]
		public bool InsertKeyFrameWithName(string strProxyUri, string strName, long hBitmap, long inPointSamples, string inPointTimecode, MediaFrame_SampleRate sampleRate)
		{
			// Takes only an in point, unlike AddKeywordWithName, which takes both an in and an out
			// point.
			return m_coreMetadata.InsertKeyFrameWithName_com(strProxyUri, strName, hBitmap, inPointSamples, inPointTimecode, sampleRate);
		}

		[ComVisible(true)]
		public bool AutoMarkWithName(string strProxyUri, string strName, long hBitmap, long inPointSamples, string inPointTimecode, MediaFrame_SampleRate sampleRate)
		{
			return m_coreMetadata.AutoMarkWithName_com(strProxyUri, strName, hBitmap, inPointSamples, inPointTimecode, sampleRate);
		}

		[ComVisible(true)]
		public object GetNewKeywordMarkIn()
		{
			// Returns object so that a COM client receives a VARIANT. The metadata view gets its
			// mark values from the player through m_clipPlayer_OnMarkInChanged and
			// m_clipPlayer_OnMarkOutChanged.
			return m_coreMetadata.GetNewKeywordMarkIn();
		}

		[ComVisible(true)]
		public object GetNewKeywordMarkOut()
		{
			return m_coreMetadata.GetNewKeywordMarkOut();
		}

		[ComVisible(true)]
		public object GetCurrentPosition()
		{
			// Returns the player's position as an object, so a COM client receives it as a
			// VARIANT.
			return m_clipPlayer.GetCurrentPosition();
		}

		[ComVisible(true)]
		public bool GetCurrentPositionTimeCode(out long currentPosition, out string timeCode)
		{
			bool bRet = false;
			if (m_clipPlayer.GetCurrentPositionTimeCode(out currentPosition, out timeCode))
				bRet = true;
			else
			{
				// When the player reports failure, the outputs are reset to 0 and null no matter
				// what the player wrote into them.
				currentPosition = 0;
				timeCode = null;
				bRet = false;
			}
			return bRet;
		}

		[ComVisible(true)]
		public void EnableActiveXKeyStrokeProcessing(bool bEnable)
		{
			if (m_clipPlayer != null)
			{
				// Tells the player whether to process keystrokes. Nothing happens when there is no
				// player.
				m_clipPlayer.EnableActiveXKeyStrokeProcessing(bEnable);
			}
		}

		[ComVisible(true)]
		public void SetShuttle(double rate)
		{
			// The shuttle rate is passed to the player unchanged.
			if (m_clipPlayer != null)
				m_clipPlayer.SetShuttle(rate);
		}

        /// <summary>
        /// Maps Standard to 4/3 (about 1.333) and Widescreen to 16/9 (about 1.778). A null asset or
        /// any other value gives -1, which LoadClipPlayer passes to the player as is.
        /// </summary>
        private double GetAspectRatio(LogicalAsset la)
        {
            switch ((la == null) ? AspectRatio.Unknown : la.AspectRatio)
            {
                case AspectRatio.Standard:
                    return 4.0 / 3.0;
                case AspectRatio.Widescreen:
                    return 16.0 / 9.0;
            }
            return -1;
        }

            

        /// <summary>
        /// HACK: If the sample rates don't match, correct the ending temporal segment's temporal point
        /// by reducing the scale of the temporal point, and converting the units to HQ sample rate.
        /// </summary>
        private URI NormalizeSampleRate( URI uri, TemporalSampleRate sr )
        {
            // Only a temporal URI carries a segment that can be rescaled. Any other URI, including
            // null, is returned as given.
            if (uri is TemporalURI)
            {
                TemporalURI tempURI = uri as TemporalURI;

                // Converts sample counts from the segment's own rate to sr. With 1000 ticks per
                // sample in the segment and 500 in sr, scale is 2, so 100 segment samples become
                // 200 samples at sr.
                double scale = tempURI.TemporalSegment.MaterialStart.SampleRate.TicksPerSample / sr.TicksPerSample;

                // The start, offset and duration are each multiplied by scale and then truncated
                // toward zero by the long cast.
                TemporalPoint startPt = new TemporalPoint((long)(tempURI.TemporalSegment.AbsoluteStart.Samples * scale), new TemporalSampleRate(sr.TicksPerSample));

                TemporalSpan materialStart = new TemporalSpan((long)(tempURI.TemporalSegment.MaterialOffset.Samples * scale), sr.TicksPerSample);

                TemporalSpan materialDuration = new TemporalSpan((long)(tempURI.TemporalSegment.MaterialDuration.Samples * scale), sr.TicksPerSample);

                TemporalSegment newSegment = new TemporalSegment(startPt, materialStart, materialDuration);

                TemporalURI temporalURI = new TemporalURI(uri, newSegment);
                
                return temporalURI;
            }
            return uri;
        }


        private bool LoadClipPlayer(LogicalAsset logicalAsset)
        {
            // Returns true only after LoadMedia has been called with a proxy. It returns false
            // when no associated URI qualifies, when no temporal URI can be formed for any
            // qualifying proxy, or when there is no player.
            bool bRet = false;

            // determining the aspect ratio
            double aspectRatio = GetAspectRatio(logicalAsset);

            URI[] associatedUris = logicalAsset.AssociatedUris;

            // The primary physical asset supplies the reference segment that is used below to
            // clamp the proxy's segment or to build one for it. It stays null when there is no
            // asset.
            URI primaryPhysical = null;
            if (logicalAsset != null)
                primaryPhysical = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(logicalAsset.AssociatedUris);
            URIClassificationHelper urlch = new URIClassificationHelper();

            // it has to be a proxy, and it has to be local (not to send any MAMProxyView stuff over the wire).
            foreach (URI tmpUri in associatedUris)
            {
                // The first proxy that is local, registered as AnyProxyVideo and yields a temporal
                // URI gets loaded. A qualifying proxy that yields no temporal URI lets the loop
                // move on to the next candidate.
                if (urlch.IsProxy(tmpUri))
                {
                    if (tmpUri.IsLocal && tmpUri.RegisteredType == Minerex.MediaFrame.Definition.ProxyAssets.AnyProxyVideo )
                    {
                        TemporalURI tuTmp = tmpUri as TemporalURI;
                        TemporalURI temporalURI = tuTmp;
                        // Rescales the primary asset's segment to the proxy's sample rate so that
                        // both durations are compared in the same units. A non-temporal proxy gets
                        // the primary asset unchanged.
                        URI primaryPhysicalAdjusted = (tuTmp == null) ? primaryPhysical : NormalizeSampleRate( primaryPhysical, tuTmp.TemporalSegment.MaterialStart.SampleRate );

                        if (tuTmp != null && primaryPhysicalAdjusted != null
                            && primaryPhysicalAdjusted is TemporalURI
                            && (primaryPhysicalAdjusted as TemporalURI).TemporalSegment != null)
                        {
                            // Example: a proxy of 3000 samples and a rescaled primary of 2500
                            // samples means the proxy is loaded with the primary's whole segment
                            // (start, offset and duration). If the primary is as long as the proxy
                            // or longer, the proxy keeps its own segment.
                            if ( ( primaryPhysicalAdjusted as TemporalURI ).TemporalSegment.MaterialDuration.Samples < tuTmp.TemporalSegment.MaterialDuration.Samples )
                            {
                                temporalURI = new TemporalURI( tmpUri, ( primaryPhysicalAdjusted as TemporalURI ).TemporalSegment );
                            }
                        }
                        else if (temporalURI == null && primaryPhysicalAdjusted != null)
                        {
                            // Bug 13306- if logical asset has a proxy Material without temporal segment AND the logical asset has a primary physical
                            AssetInfo assetInfo = MAMUIShared.CoreServices.AssetManagerService.GetInstance().GetAssetInfo(primaryPhysical);
                            // This branch is reached only when the proxy is not temporal, so the
                            // duration test below reduces to checking that a Duration property is
                            // present. The new segment starts at sample 0 and uses the duration's
                            // own rate.
                            if (assetInfo != null)
                            {
                                Minerex.MediaFrame.TemporalSpan duration = assetInfo.AssetProperties["Duration"] as Minerex.MediaFrame.TemporalSpan;
                                // The fallback duration comes from the asset's "Duration"
                                // property. It is used only when it is present and, if the proxy
                                // has a duration, shorter than it.
                                if ( duration != null && (tuTmp == null || duration.Samples < tuTmp.TemporalSegment.MaterialDuration.Samples) )
                                {
                                    TemporalPoint absoluteStart = new TemporalPoint(0, duration.SampleRate);
                                    TemporalSpan materialStart = new TemporalSpan(0, duration.SampleRate);
                                    temporalURI = new TemporalURI(tmpUri, new TemporalSegment(absoluteStart, materialStart, duration));
                                }
                            }
                        }

                        if (temporalURI != null)
                        {
                            // verifying the ClipPlayerView expectations.
                            if (m_clipPlayer == null)
                                break;

                            // Loads the proxy with its possibly replaced segment, the primary
                            // asset (rescaled when the proxy is temporal) and the aspect ratio.
                            // The break stops the loop at the first proxy that is loaded.
                            m_clipPlayer.LoadMedia( temporalURI, primaryPhysicalAdjusted, aspectRatio);
                            bRet = true;
                            break;
                        }
                    }
                }
            }
            return bRet;
        }


        #region ClipPlayerView controller

        /// <summary>
        /// Each player-side handler forwards one player action to the metadata view and does
        /// nothing when that view is absent.
        /// </summary>
        private void m_clipPlayer_OnAddKeyword(ImageVideoTimeReference inPoint, VideoTimeReference outPoint)
        {
            if (m_coreMetadata!=null)
                m_coreMetadata.AddKeyword(inPoint, outPoint);
        }

        private void m_clipPlayer_OnSetThumbnail(ImageVideoTimeReference thumbnailFrame)
        {
            if (m_coreMetadata != null)
                m_coreMetadata.SetThumbnail(thumbnailFrame);
        }

        private void m_clipPlayer_OnMarkOutChanged(VideoTimeReference markOutFrame)
        {
            if (m_coreMetadata != null)
                m_coreMetadata.SetNewKeywordMarkOut(markOutFrame);
        }

        private void m_clipPlayer_OnMarkInChanged(ImageVideoTimeReference markInFrame)
        {
            if (m_coreMetadata != null)
                m_coreMetadata.SetNewKeywordMarkIn(markInFrame);
        }

        private void m_clipPlayer_OnKeywordSelected(Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo keyword)
        {
            // A null keyword is passed on as Guid.Empty.
            if (m_coreMetadata != null)
                m_coreMetadata.SetSelectedKeyword(keyword == null ? Guid.Empty : keyword.Id);
        }

        private void m_clipPlayer_OnKeywordStartChanged(Guid id, ImageVideoTimeReference ivtr)
        {
            // A start change passes an ImageVideoTimeReference and an end change passes a
            // VideoTimeReference, both to ModifyKeyword under the same keyword id.
            if (m_coreMetadata != null)
                m_coreMetadata.ModifyKeyword(id, ivtr);
        }

        private void m_clipPlayer_OnKeywordEndChanged(Guid id, VideoTimeReference vtr)
        {
            if (m_coreMetadata != null)
                m_coreMetadata.ModifyKeyword(id, vtr);
        }

        private void m_clipPlayer_OnInsertKeyFrame(ImageVideoTimeReference ivtr)
        {
            if (m_coreMetadata != null)
                m_coreMetadata.InsertKeyFrame(ivtr);
        }

        private void m_clipPlayer_OnAutoMark(ImageVideoTimeReference ivtr)
        {
            if (m_coreMetadata != null)
                m_coreMetadata.AutoMark(ivtr);
        }

        #endregion

        #region CoreMetadataView controller

        /// <summary>
        /// The metadata-side handlers act on the player only while it has media loaded. Otherwise
        /// notifications are dropped, and requests are answered with null or an empty string.
        /// </summary>
        private void m_coreMetadata_OnKeywordRemoved(Guid kwGuid)
        {
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
                m_clipPlayer.RemoveKeywordInfo(kwGuid);
        }

        private void m_coreMetadata_OnKeywordAdded2(KeywordInfo keyword)
        {
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
                m_clipPlayer.AddKeywordInfo(keyword);
        }

        private void m_coreMetadata_OnKeywordUpdated(KeywordInfo keyword)
        {
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
                m_clipPlayer.UpdateKeywordInfo(keyword);
        }

        private void m_coreMetadata_OnKeywordSelected(Guid kwGuid, TemporalPoint tp)
        {
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
                m_clipPlayer.SetSelectedKeyword(kwGuid);
        }

        private void m_coreMetadata_OnKeywordChangeMarksRequest(Guid g, string markIn, string markOut)
        {
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
                m_clipPlayer.KeywordChangeMarksRequest(g, markIn, markOut);
        }

        private ImageVideoTimeReference m_coreMetadata_OnCurrentPositionRequest()
        {
            // The player returns an object. The as cast yields null if it is not an
            // ImageVideoTimeReference, and the caller cannot tell that null apart from having no
            // media.
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
                return m_clipPlayer.GetCurrentImageVideoTimeReference() as ImageVideoTimeReference;
            return null;
        }

        private void m_coreMetadata_OnGotoTimecode(string timecode)
        {
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
                m_clipPlayer.SetCurrentTimecodePosition(timecode);
        }

        private string m_coreMetadata_OnTemporalPointToTimecode(TemporalPoint tp)
        {
            // Converts a temporal point to a timecode string using the player's loaded media.
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
                return m_clipPlayer.GetTimecode(tp);
            return "";
        }

        private void m_coreMetadata_OnKeywordsLoaded(KeywordInfo[] keywords)
        {
            // LoadLogicalAsset loads the player before the metadata view. If this event is raised
            // during that metadata load, it reaches a player that already has media whenever a
            // proxy was found.
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
                m_clipPlayer.LoadKeywordInfo(keywords);
        }

        private void m_coreMetadata_OnSetToCurrentFrame()
        {
            if (m_clipPlayer != null && m_clipPlayer.MediaLoaded)
            {
                try
                {
                    // Uses the player's current frame as the thumbnail. SetThumbnail is not called
                    // when the player returns null or when there is no metadata view.
                    object obj = m_clipPlayer.GetCurrentImageVideoTimeReference();
                    if (obj != null && m_coreMetadata != null)
                        m_coreMetadata.SetThumbnail(obj);
                }
                catch (System.NullReferenceException)
                {
                    // A NullReferenceException from this block is reported as missing proxy
                    // material with a warning. Any other exception gets an error box that includes
                    // the exception. Both boxes are owned by the top-level window.
                    System.Windows.Forms.MessageBox.Show(Globals.GetTopLevelWindow(),
                        Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.Properties.Resources.Error_Text_No_Proxy_Material,
                        Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.Properties.Resources.Error_Text_Failed_To_Create_Thumbnail_Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (System.Exception exception)
                {
                    MAMUIShared.MiscControls.MessageBoxEx.Show(Globals.GetTopLevelWindow(),
                        Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.Properties.Resources.Error_Text_Failed_To_Create_Thumbnail,
                        exception,
                        Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.Properties.Resources.Error_Text_Failed_To_Create_Thumbnail_Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

    }//end of class
}//end of namespace
