/*
 * Implements a skinned clip player control that wraps a native player and forwards the user's
 * transport, marking, keyword and storyboard actions to subscribers as events. InitializeComponent
 * builds the child controls and wires their events to this class's handlers. The fields below hold
 * the state of one loaded clip. LoadMedia fills them and UnloadMedia resets them. Frame grabs,
 * timecode text and mark points all read m_proxyURI's sample rate, so they rely on a clip being
 * loaded. The role properties decide which context-menu items are enabled each time the menu is
 * built.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;

using SelriRen;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
	/// <summary>
	/// Displays the ClipPlayer.
	/// </summary>
	public partial class ClipPlayerView : MAMUIControlBase.MAMUIAssetDetailsControl, IClipPlayerControl, MAMUIControlBase.IMAMUIManagedMenuControl
	{
		/// <summary>
		/// States reported by the player's PlaystateChanged event.
		/// </summary>
		private enum PLAY_STATE : int
		{
			/// <summary>
			/// Numbered from 1 for Stopped, so these values are one higher than PlayState (Stopped
			/// = 0). e.state from PlaystateChanged is compared with this enum, while the PlayState
			/// property is compared with PlayState. Mixing the two would confuse Paused with
			/// Playing.
			/// </summary>
			State_Undefined = 0       ,
			State_Stopped           ,
			State_Paused            ,
			State_Playing           ,
			State_ScanForward       ,
			State_ScanReverse       ,
			State_Buffering         ,
			State_Waiting           ,
			State_MediaEnded        ,
			State_Transitioning     ,
			State_Ready             ,
			State_Reconnecting
		}

		/// <summary>
		/// Bit flags that can be combined. The values are the Win32 MK_ bits that mouse messages
		/// carry in wParam.
		/// </summary>
		[Flags()]
		private enum MouseKeys : int
		{
			MK_LBUTTON = 0x0001,
			MK_RBUTTON = 0x0002,
			MK_SHIFT = 0x0004,
			MK_CONTROL = 0x0008,
			MK_MBUTTON = 0x0010,
			MK_XBUTTON1 = 0x0020,
			MK_XBUTTON2 = 0x0040
		}

		#region raised events

		public event MAMUIShared.AssetDetails.SetThumbnailHandler OnSetThumbnail;

		public event MAMUIShared.AssetDetails.AddToStoryboardHandler OnAddToStoryboard;

		public event MAMUIShared.AssetDetails.AddKeywordHandler OnAddKeyword;

		/// <summary>
		/// Carries an ImageVideoTimeReference with the mark-in frame's thumbnail, so it is raised
		/// only when the frame grab succeeds.
		/// </summary>
		public event MAMUIShared.AssetDetails.MarkInChangeHandler OnMarkInChanged;

		/// <summary>
		/// Carries a VideoTimeReference without an image. Its position is already one past the
		/// marked frame.
		/// </summary>
		public event MAMUIShared.AssetDetails.MarkOutChangeHandler OnMarkOutChanged;

		public event MAMUIPlugins.MAMUIShared.AssetDetails.StoryboardItemSelectedInClipPlayer OnStoryboardItemSelected;

		public event MAMUIPlugins.MAMUIShared.AssetDetails.KeywordSelectedInClipPlayer OnKeywordSelected;

		public event MAMUIPlugins.MAMUIShared.AssetDetails.KeywordStartChangedInClipPlayer OnKeywordStartChanged;

		public event MAMUIPlugins.MAMUIShared.AssetDetails.KeywordEndChangedInClipPlayer OnKeywordEndChanged;

		/// <summary>
		/// Raised only when the frame differs from the last one reported. LoadMedia clears that
		/// record so the first position after a load is always sent.
		/// </summary>
		public event MAMUIPlugins.MAMUIShared.AssetDetails.CurrentPositionChangedInClipPlayer OnCurrentPositionChanged;

		/// <summary>
		/// Raised with the current frame, and only when the frame and its image can be read.
		/// </summary>
		public event MAMUIPlugins.MAMUIShared.AssetDetails.AutoMark OnAutoMark;

		public event MAMUIPlugins.MAMUIShared.AssetDetails.InsertKeyFrame OnInsertKeyFrame;

		/// <summary>
		/// Raised at the end of ReloadMedia, after the earlier position is restored.
		/// </summary>
		public event MAMUIPlugins.MAMUIShared.AssetDetails.MediaReloaded OnMediaReloaded;
		
		#endregion

		#region pinvoke functions

		/// <summary>
		/// Frees the bitmap handle from the player once Image.FromHbitmap has built a GDI+ copy.
		/// Without it each grabbed frame would leak a GDI handle.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("GDI32.dll")]
		private static extern bool DeleteObject(IntPtr objectHandle);

		/// <summary>
		/// Shuttle app-commands post 0x8001/0x8002 back to this window, and WndProc turns them into
		/// one-frame jogs. The jog runs after the current message returns.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("User32.dll")]
		private static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		#endregion

		#region Resx resources

		#region Graphics Resources references
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// BuildContextMenu clears and refills these items whenever the menu opens or GetMenuItems
		/// is called. The items added here serve only as defaults until then.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip m_contextMenu;
		private MAMUIPlugins.MAMUIShared.Actions.ClipPlayerPhysicalAssetActionMenu m_assetMenu;
		private System.Windows.Forms.ToolStripMenuItem menuItem_SetAsThumbnail;
		private System.Windows.Forms.ToolStripMenuItem menuItem_SetMarkIn;
		private System.Windows.Forms.ToolStripMenuItem menuItem_MarkOut;
		private System.Windows.Forms.ToolStripMenuItem menuItem_AddToStoryboard;
		private System.Windows.Forms.ToolStripMenuItem menuItem_PartialCopyTo;
		private System.Windows.Forms.ToolStripMenuItem menuItem_AddKeyword;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuItem_AudioSettings;
		private PlayBtn m_playBtn;
		private RewindBtn m_rewindBtn;
		private StopBtn m_stopBtn;
		private PlayFromStartBtn m_playFromStartBtn;
		private Jog10FwdBtn m_jog10FwdBtn;
		private Jog1BackBtn m_jog1BackBtn;
		private Jog10BackBtn m_jog10BackBtn;
		private Jog1FwdBtn m_jog1FwdBtn;
		private FastFwdBtn m_fastFwdBtn;
		private CTLTrackBtn m_ctlTrackBtn;
		private ResetCTLBtn m_resetCTLBtn;
		private LoopOnPlaybackBtn m_loopOnPlaybackBtn;
		private ReloadBtn m_reloadBtn;
		private MediaTimeControl m_progressTime;
		private MediaTimeControl m_markinTime;
		private MediaTimeControl m_markoutTime;
		private MarkInBtn m_markInBtn;
		private MarkOutBtn m_markOutBtn;
		/// <summary>
		/// Its range is -10 to 10, with 0 in the middle. A negative value shuttles in reverse and a
		/// positive value shuttles forward. StopScrub sets it back to 0 and pauses.
		/// </summary>
		private CpTrackBar m_scrubBar;
		/// <summary>
		/// The constructor initializes it with this control's window handle. It is disposed in the
		/// finalizer, not in Dispose.
		/// </summary>
		private AxClipPlayerLibrary.AxCClipPlayer m_axPlayer;
		/// <summary>
		/// Ticks every 60 ms to refresh the time display. Play, FastForward and Reverse start it.
		/// Pause, StopScrub, the bound events and a final MediaComplete stop it.
		/// </summary>
		private System.Windows.Forms.Timer m_currentPositionUpdateTimer;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuItem_CopyTo;
		private System.Windows.Forms.ToolStripMenuItem menuItem_MoveTo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private RecordIndicator m_recordIndicator;
		/// <summary>
		/// Ticks every 5 s. DoLoad starts it only for media still being recorded, and UnloadMedia
		/// stops it.
		/// </summary>
		private System.Windows.Forms.Timer m_recordStatusUpdateTimer;
		/// <summary>
		/// Hidden here. The constructor makes it visible, and Initialize restores the saved marker
		/// mode.
		/// </summary>
		private Seekbar.Seekbar m_seekbar;
		/// <summary>
		/// Holds the last width band (280, 355, 525 or int.MaxValue). When the band changes, button
		/// background caches are reset. It starts at 0, so the first layout always resets them.
		/// </summary>
		private int m_lastTransportAreaSizeRange;
		private bool m_bEnableActiveXKeyStrokeProcessing;
		/// <summary>
		/// Set when a ".mpg.lock" file exists. The duration is then cut by 50,000,000 divided by
		/// ticks per sample, floored at 0. For example, 400,000 ticks per sample cuts 125 frames.
		/// While it is set, MediaComplete reloads the media.
		/// </summary>
		private bool m_durationCropped;
		private TimeCodeFileReader m_tcReader;
		private bool m_bHaveTimeCodes;
		private TemporalURI m_proxyURI;
		/// <summary>
		/// Rescaled to the proxy's sample rate, so its frame counts match the proxy's frames and
		/// those of the seekbar spans.
		/// </summary>
		private TemporalURI m_highResURI;
		private TemporalPoint m_markInTemporalPoint;
		/// <summary>
		/// Exclusive: one frame past the last marked frame. Mark-out capture adds 1, and clicking
		/// the mark-out time shows Samples - 1.
		/// </summary>
		private TemporalPoint m_markOutTemporalPoint;
		private Bitmap m_markInImage;
		/// <summary>
		/// The playable area comes from the proxy segment. Without a segment, it is read back from
		/// the player after loading.
		/// </summary>
		private long m_startFrame;
		private long m_durationFrames;
		private long m_materialOffset;
		/// <summary>
		/// Location\AssetID\AssetID with no extension. The ".mpg", ".tc" and ".mpg.lock" suffixes
		/// are added where each file is used.
		/// </summary>
		private string m_fileName;
		private bool m_bMediaLoaded;
		/// <summary>
		/// While true, FrameToTimecode shows frames relative to m_ctlTrackBtnTrackFrameStart
		/// instead of the timecode file's values.
		/// </summary>
		private bool m_ctlTrackBtnTrack;
		/// <summary>
		/// Origin frame for relative timecode while CTL tracking is on. Earlier frames show with a
		/// leading "-".
		/// </summary>
		private int m_ctlTrackBtnTrackFrameStart;
		/// <summary>
		/// Set by the first MarkIn/MarkOutChanging of a drag, so the position and play state are
		/// saved once. The Changed handlers restore them and clear it.
		/// </summary>
		private bool m_bMiMoChanging;
		private long m_curPosToRestoreAfterMiMoChanged;
		/// <summary>
		/// Records whether the drag paused playback. The Changed handlers call Play again when it
		/// is true.
		/// </summary>
		private bool m_bResumePlaybackAfterMiMoChanged;
		/// <summary>
		/// Stays set once a clip was seen recording. Only MediaComplete on finished media clears
		/// it, so later completions keep reloading.
		/// </summary>
		private bool m_bWasUnderConstruction;
		/// <summary>
		/// Its Move event makes a non-playing player seek to its own position. The field is cleared
		/// when the form's handle is destroyed.
		/// </summary>
		private Control m_topLevelControl;
		
		#endregion

		#region Resx based UI controls
		/// <summary>
		/// The player must sit between BeginInit and EndInit for its saved OcxState to be applied.
		/// The seekbar starts hidden with no marker mode until the constructor adjusts it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClipPlayerView));
			this.m_contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItem_SetAsThumbnail = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_SetMarkIn = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_MarkOut = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_CopyTo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_MoveTo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_PartialCopyTo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_AddToStoryboard = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_AddKeyword = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_AudioSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.m_scrubBar = new CpTrackBar();
			this.m_axPlayer = new AxClipPlayerLibrary.AxCClipPlayer();
			this.m_currentPositionUpdateTimer = new System.Windows.Forms.Timer(this.components);
			this.m_recordStatusUpdateTimer = new System.Windows.Forms.Timer(this.components);
			this.m_seekbar = new MAMUIPlugins.Seekbar.Seekbar();
			this.m_markOutBtn = new MarkOutBtn();
			this.m_markInBtn = new MarkInBtn();
			this.m_markoutTime = new MediaTimeControl();
			this.m_markinTime = new MediaTimeControl();
			this.m_progressTime = new MediaTimeControl();
			this.m_loopOnPlaybackBtn = new LoopOnPlaybackBtn();
			this.m_reloadBtn = new ReloadBtn();
			this.m_resetCTLBtn = new ResetCTLBtn();
			this.m_recordIndicator = new RecordIndicator();
			this.m_ctlTrackBtn = new CTLTrackBtn();
			this.m_fastFwdBtn = new FastFwdBtn();
			this.m_jog1FwdBtn = new Jog1FwdBtn();
			this.m_jog10BackBtn = new Jog10BackBtn();
			this.m_jog1BackBtn = new Jog1BackBtn();
			this.m_jog10FwdBtn = new Jog10FwdBtn();
			this.m_playFromStartBtn = new PlayFromStartBtn();
			this.m_stopBtn = new StopBtn();
			this.m_rewindBtn = new RewindBtn();
			this.m_playBtn = new PlayBtn();
			this.m_contextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_axPlayer)).BeginInit();
			this.SuspendLayout();
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_SetAsThumbnail,
            this.menuItem_SetMarkIn,
            this.menuItem_MarkOut,
            this.toolStripSeparator2,
            this.menuItem_CopyTo,
            this.menuItem_MoveTo,
            this.menuItem_PartialCopyTo,
            this.toolStripSeparator1,
            this.menuItem_AddToStoryboard,
            this.menuItem_AddKeyword,
            this.toolStripSeparator4,
            this.menuItem_AudioSettings});
			this.m_contextMenu.Name = "contextMenuStripClipPlayer";
			this.m_contextMenu.Size = new System.Drawing.Size(164, 220);
			this.m_contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenu_Opening);
			// 
			// menuItem_SetAsThumbnail
			// 
			this.menuItem_SetAsThumbnail.Name = "menuItem_SetAsThumbnail";
			this.menuItem_SetAsThumbnail.Size = new System.Drawing.Size(163, 22);
			this.menuItem_SetAsThumbnail.Text = global::Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties.Resources.contextMenu_SetAsThumbnail;
			// 
			// menuItem_SetMarkIn
			// 
			this.menuItem_SetMarkIn.Name = "menuItem_SetMarkIn";
			this.menuItem_SetMarkIn.Size = new System.Drawing.Size(163, 22);
			this.menuItem_SetMarkIn.Text = global::Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties.Resources.contextMenu_SetAsMarkIn;
			// 
			// menuItem_MarkOut
			// 
			this.menuItem_MarkOut.Name = "menuItem_MarkOut";
			this.menuItem_MarkOut.Size = new System.Drawing.Size(163, 22);
			this.menuItem_MarkOut.Text = global::Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties.Resources.contextMenu_SetAsMarkOut;
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(160, 6);
			// 
			// menuItem_CopyTo
			// 
			this.menuItem_CopyTo.Name = "menuItem_CopyTo";
			this.menuItem_CopyTo.Size = new System.Drawing.Size(163, 22);
			this.menuItem_CopyTo.Text = global::Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties.Resources.contextMenu_CopyTo;
			// 
			// menuItem_MoveTo
			// 
			this.menuItem_MoveTo.Name = "menuItem_MoveTo";
			this.menuItem_MoveTo.Size = new System.Drawing.Size(163, 22);
			this.menuItem_MoveTo.Text = global::Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties.Resources.contextMenu_MoveTo;
			// 
			// menuItem_PartialCopyTo
			// 
			this.menuItem_PartialCopyTo.Name = "menuItem_PartialCopyTo";
			this.menuItem_PartialCopyTo.Size = new System.Drawing.Size(163, 22);
			this.menuItem_PartialCopyTo.Text = global::Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties.Resources.contextMenu_PartialCopyTo;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(160, 6);
			// 
			// menuItem_AddToStoryboard
			// 
			this.menuItem_AddToStoryboard.Name = "menuItem_AddToStoryboard";
			this.menuItem_AddToStoryboard.Size = new System.Drawing.Size(163, 22);
			this.menuItem_AddToStoryboard.Text = global::Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties.Resources.contextMenu_AddToStoryboard;
			// 
			// menuItem_AddKeyword
			// 
			this.menuItem_AddKeyword.Name = "menuItem_AddKeyword";
			this.menuItem_AddKeyword.Size = new System.Drawing.Size(163, 22);
			this.menuItem_AddKeyword.Text = global::Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties.Resources.contextMenu_AddKeyword;
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(160, 6);
			// 
			// menuItem_AudioSettings
			// 
			this.menuItem_AudioSettings.Name = "menuItem_AudioSettings";
			this.menuItem_AudioSettings.Size = new System.Drawing.Size(163, 22);
			this.menuItem_AudioSettings.Text = global::Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.Properties.Resources.contextMenu_AudioSettings;
			// 
			// m_scrubBar
			// 
			this.m_scrubBar.BackColor = System.Drawing.Color.Transparent;
			this.m_scrubBar.Location = new System.Drawing.Point(224, 442);
			this.m_scrubBar.Maximum = 10;
			this.m_scrubBar.Minimum = -10;
			this.m_scrubBar.Name = "m_scrubBar";
			this.m_scrubBar.Size = new System.Drawing.Size(149, 21);
			this.m_scrubBar.TabIndex = 3;
			this.m_scrubBar.TickFrequency = 1;
			this.m_scrubBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.m_scrubBar.Value = 0;
			this.m_scrubBar.ValueChanged += new ValueChangedHandler(this.m_scrubBar_ValueChanged);
			this.m_scrubBar.MouseCaptureChanged += new System.EventHandler(this.m_scrubBar_MouseCaptureChanged);
			// 
			// m_axPlayer
			// 
			this.m_axPlayer.Enabled = true;
			this.m_axPlayer.Location = new System.Drawing.Point(14, 12);
			this.m_axPlayer.Name = "m_axPlayer";
			this.m_axPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("m_axPlayer.OcxState")));
			this.m_axPlayer.Size = new System.Drawing.Size(192, 192);
			this.m_axPlayer.TabIndex = 0;
			this.m_axPlayer.MouseMoveEvent += new AxClipPlayerLibrary._IClipPlayerEvents_MouseMoveEventHandler(this.OnPlayerMouseMoveEvent);
			this.m_axPlayer.MediaComplete += new System.EventHandler(this.m_axPlayer_MediaComplete);
			this.m_axPlayer.MouseButtonDown += new AxClipPlayerLibrary._IClipPlayerEvents_MouseButtonDownEventHandler(this.OnPlayerMouseButtonDown);
			this.m_axPlayer.MouseButtonUp += new AxClipPlayerLibrary._IClipPlayerEvents_MouseButtonUpEventHandler(this.OnPlayerMouseButtonUp);
			this.m_axPlayer.PlaystateChanged += new AxClipPlayerLibrary._IClipPlayerEvents_PlaystateChangedEventHandler(this.m_axPlayer_PlaystateChanged);
			this.m_axPlayer.ReachedForwardBound += new System.EventHandler(this.m_axPlayer_ReachedForwardBound);
			this.m_axPlayer.ReachedReverseBound += new System.EventHandler(this.m_axPlayer_ReachedReverseBound);
			// 
			// m_currentPositionUpdateTimer
			// 
			this.m_currentPositionUpdateTimer.Interval = 60;
			this.m_currentPositionUpdateTimer.Tick += new System.EventHandler(this.m_currentPositionUpdateTimer_Tick);
			// 
			// m_recordStatusUpdateTimer
			// 
			this.m_recordStatusUpdateTimer.Interval = 5000;
			this.m_recordStatusUpdateTimer.Tick += new System.EventHandler(this.m_recordStatusUpdateTimer_Tick);
			// 
			// m_seekbar
			// 
			this.m_seekbar.BackColor = System.Drawing.Color.Transparent;
			this.m_seekbar.Keywords = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo[0];
			this.m_seekbar.LimitCurValToMiMo = false;
			this.m_seekbar.Location = new System.Drawing.Point(110, 380);
			this.m_seekbar.MarkerMode = MAMUIPlugins.Seekbar.MarkerMode.None;
			this.m_seekbar.MarkerTrackVisible = true;
			this.m_seekbar.MarkIn = ((long)(0));
			this.m_seekbar.MarkOut = ((long)(0));
			this.m_seekbar.Name = "m_seekbar";
			this.m_seekbar.Size = new System.Drawing.Size(383, 30);
			this.m_seekbar.StoryboardItems = new MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[0];
			this.m_seekbar.TabIndex = 6;
			this.m_seekbar.Text = "seekbar1";
			this.m_seekbar.Value = ((long)(0));
			this.m_seekbar.Visible = false;
			this.m_seekbar.MarkInChanging += new System.EventHandler(this.m_seekbar_MarkInChanging);
			this.m_seekbar.SBMarkerClicked += new MAMUIPlugins.Seekbar.SBMarkerClickedEventHandler(this.m_seekbar_SBMarkerClicked);
			this.m_seekbar.ValueChanged += new System.EventHandler(this.m_seekbar_ValueChanged);
			this.m_seekbar.MarkOutChanging += new System.EventHandler(this.m_seekbar_MarkOutChanging);
			this.m_seekbar.Scroll += new MAMUIPlugins.Seekbar.ScrollEventHandler(this.m_seekbar_Scroll);
			this.m_seekbar.MarkInChanged += new MAMUIPlugins.Seekbar.MarkChangedEventHandler(this.m_seekbar_MarkInChanged);
			this.m_seekbar.MarkOutChanged += new MAMUIPlugins.Seekbar.MarkChangedEventHandler(this.m_seekbar_MarkOutChanged);
			this.m_seekbar.KeywordClicked += new MAMUIPlugins.Seekbar.KeywordClickedEventHandler(this.m_seekbar_KeywordClicked);
			// 
			// m_markOutBtn
			// 
			this.m_markOutBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_markOutBtn.Location = new System.Drawing.Point(374, 439);
			this.m_markOutBtn.Name = "m_markOutBtn";
			this.m_markOutBtn.Optimized = false;
			this.m_markOutBtn.Size = new System.Drawing.Size(18, 17);
			this.m_markOutBtn.TabIndex = 4;
			this.m_markOutBtn.Click += new System.EventHandler(this.m_markOutBtn_Click);
			// 
			// m_markInBtn
			// 
			this.m_markInBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_markInBtn.Location = new System.Drawing.Point(182, 441);
			this.m_markInBtn.Name = "m_markInBtn";
			this.m_markInBtn.Optimized = false;
			this.m_markInBtn.Size = new System.Drawing.Size(18, 17);
			this.m_markInBtn.TabIndex = 2;
			this.m_markInBtn.Text = "markInBtn1";
			this.m_markInBtn.Click += new System.EventHandler(this.m_markInBtn_Click);
			// 
			// m_markoutTime
			// 
			this.m_markoutTime.AllowDrop = true;
			this.m_markoutTime.BackColor = System.Drawing.Color.Black;
			this.m_markoutTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_markoutTime.CausesValidation = false;
			this.m_markoutTime.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_markoutTime.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.m_markoutTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(125)))), ((int)(((byte)(59)))));
			this.m_markoutTime.Location = new System.Drawing.Point(483, 438);
			this.m_markoutTime.Mask = "-00:00:00:00";
			this.m_markoutTime.MaximumSize = new System.Drawing.Size(98, 17);
			this.m_markoutTime.MinimumSize = new System.Drawing.Size(98, 17);
			this.m_markoutTime.Name = "m_markoutTime";
			this.m_markoutTime.Size = new System.Drawing.Size(90, 17);
			this.m_markoutTime.TabIndex = 5;
			this.m_markoutTime.TabStop = false;
			this.m_markoutTime.Text = "00000000";
			this.m_markoutTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_markoutTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_markoutTime_MouseClick);
			// 
			// m_markinTime
			// 
			this.m_markinTime.AllowDrop = true;
			this.m_markinTime.BackColor = System.Drawing.Color.Black;
			this.m_markinTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_markinTime.CausesValidation = false;
			this.m_markinTime.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_markinTime.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.m_markinTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(125)))), ((int)(((byte)(59)))));
			this.m_markinTime.Location = new System.Drawing.Point(18, 440);
			this.m_markinTime.Mask = "-00:00:00:00";
			this.m_markinTime.MaximumSize = new System.Drawing.Size(98, 17);
			this.m_markinTime.MinimumSize = new System.Drawing.Size(98, 17);
			this.m_markinTime.Name = "m_markinTime";
			this.m_markinTime.Size = new System.Drawing.Size(90, 17);
			this.m_markinTime.TabIndex = 1;
			this.m_markinTime.TabStop = false;
			this.m_markinTime.Text = "00000000";
			this.m_markinTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_markinTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_markinTime_MouseClick);
			// 
			// m_progressTime
			// 
			this.m_progressTime.AllowDrop = true;
			this.m_progressTime.BackColor = System.Drawing.Color.Black;
			this.m_progressTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_progressTime.CausesValidation = false;
			this.m_progressTime.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.m_progressTime.Font = new System.Drawing.Font("Verdana", 17F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.m_progressTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(125)))), ((int)(((byte)(59)))));
			this.m_progressTime.Location = new System.Drawing.Point(9, 402);
			this.m_progressTime.Mask = "-00:00:00:00";
			this.m_progressTime.MaximumSize = new System.Drawing.Size(130, 22);
			this.m_progressTime.MinimumSize = new System.Drawing.Size(130, 22);
			this.m_progressTime.Name = "m_progressTime";
			this.m_progressTime.Size = new System.Drawing.Size(130, 22);
			this.m_progressTime.TabIndex = 7;
			this.m_progressTime.Text = "00000000";
			this.m_progressTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// m_loopOnPlaybackBtn
			// 
			this.m_loopOnPlaybackBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_loopOnPlaybackBtn.Location = new System.Drawing.Point(538, 380);
			this.m_loopOnPlaybackBtn.Name = "m_loopOnPlaybackBtn";
			this.m_loopOnPlaybackBtn.Optimized = true;
			this.m_loopOnPlaybackBtn.Size = new System.Drawing.Size(27, 19);
			this.m_loopOnPlaybackBtn.TabIndex = 20;
			this.m_loopOnPlaybackBtn.Text = "loopOnPlaybackBtn2";
			this.m_loopOnPlaybackBtn.Click += new System.EventHandler(this.m_loopOnPlaybackBtn_Click);
			// 
			// m_reloadBtn
			// 
			this.m_reloadBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_reloadBtn.Location = new System.Drawing.Point(508, 380);
			this.m_reloadBtn.Name = "m_reloadBtn";
			this.m_reloadBtn.Optimized = true;
			this.m_reloadBtn.Size = new System.Drawing.Size(27, 19);
			this.m_reloadBtn.TabIndex = 19;
			this.m_reloadBtn.Text = "reloadBtn";
			this.m_reloadBtn.Click += new System.EventHandler(this.m_reloadBtn_Click);
			// 
			// m_resetCTLBtn
			// 
			this.m_resetCTLBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_resetCTLBtn.Location = new System.Drawing.Point(48, 380);
			this.m_resetCTLBtn.Name = "m_resetCTLBtn";
			this.m_resetCTLBtn.Optimized = true;
			this.m_resetCTLBtn.Size = new System.Drawing.Size(27, 19);
			this.m_resetCTLBtn.TabIndex = 9;
			this.m_resetCTLBtn.Text = "resetCTLBtn1";
			this.m_resetCTLBtn.Click += new System.EventHandler(this.m_resetCTLBtn_Click);
			// 
			// m_recordIndicator
			// 
			this.m_recordIndicator.BackColor = System.Drawing.Color.Transparent;
			this.m_recordIndicator.Location = new System.Drawing.Point(480, 380);
			this.m_recordIndicator.Margin = new System.Windows.Forms.Padding(0);
			this.m_recordIndicator.Name = "m_recordIndicator";
			this.m_recordIndicator.Recording = false;
			this.m_recordIndicator.Size = new System.Drawing.Size(18, 18);
			this.m_recordIndicator.TabIndex = 21;
			this.m_recordIndicator.TabStop = false;
			this.m_recordIndicator.Text = "recordIndicator";
			// 
			// m_ctlTrackBtn
			// 
			this.m_ctlTrackBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_ctlTrackBtn.Location = new System.Drawing.Point(14, 380);
			this.m_ctlTrackBtn.Name = "m_ctlTrackBtn";
			this.m_ctlTrackBtn.Optimized = true;
			this.m_ctlTrackBtn.Size = new System.Drawing.Size(27, 19);
			this.m_ctlTrackBtn.TabIndex = 8;
			this.m_ctlTrackBtn.Text = "ctlTrackBtn1";
			this.m_ctlTrackBtn.Click += new System.EventHandler(this.m_ctlTrackBtn_Click);
			// 
			// m_fastFwdBtn
			// 
			this.m_fastFwdBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_fastFwdBtn.Location = new System.Drawing.Point(360, 339);
			this.m_fastFwdBtn.Name = "m_fastFwdBtn";
			this.m_fastFwdBtn.Optimized = true;
			this.m_fastFwdBtn.Size = new System.Drawing.Size(26, 23);
			this.m_fastFwdBtn.TabIndex = 16;
			this.m_fastFwdBtn.Text = "fastFwdBtn1";
			this.m_fastFwdBtn.Click += new System.EventHandler(this.m_fastFwdBtn_Click);
			// 
			// m_jog1FwdBtn
			// 
			this.m_jog1FwdBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_jog1FwdBtn.Location = new System.Drawing.Point(412, 339);
			this.m_jog1FwdBtn.Name = "m_jog1FwdBtn";
			this.m_jog1FwdBtn.Optimized = true;
			this.m_jog1FwdBtn.Size = new System.Drawing.Size(26, 23);
			this.m_jog1FwdBtn.TabIndex = 18;
			this.m_jog1FwdBtn.Text = "jog1FwdBtn1";
			this.m_jog1FwdBtn.Click += new System.EventHandler(this.m_jog1FwdBtn_Click);
			// 
			// m_jog10BackBtn
			// 
			this.m_jog10BackBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_jog10BackBtn.Location = new System.Drawing.Point(163, 339);
			this.m_jog10BackBtn.Name = "m_jog10BackBtn";
			this.m_jog10BackBtn.Optimized = true;
			this.m_jog10BackBtn.Size = new System.Drawing.Size(26, 23);
			this.m_jog10BackBtn.TabIndex = 11;
			this.m_jog10BackBtn.Text = "jog10BackBtn1";
			this.m_jog10BackBtn.Click += new System.EventHandler(this.m_jog10BackBtn_Click);
			// 
			// m_jog1BackBtn
			// 
			this.m_jog1BackBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_jog1BackBtn.Location = new System.Drawing.Point(137, 339);
			this.m_jog1BackBtn.Name = "m_jog1BackBtn";
			this.m_jog1BackBtn.Optimized = true;
			this.m_jog1BackBtn.Size = new System.Drawing.Size(26, 23);
			this.m_jog1BackBtn.TabIndex = 10;
			this.m_jog1BackBtn.Text = "jog1BackBtn1";
			this.m_jog1BackBtn.Click += new System.EventHandler(this.m_jog1BackBtn_Click);
			// 
			// m_jog10FwdBtn
			// 
			this.m_jog10FwdBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_jog10FwdBtn.Location = new System.Drawing.Point(386, 339);
			this.m_jog10FwdBtn.Name = "m_jog10FwdBtn";
			this.m_jog10FwdBtn.Optimized = true;
			this.m_jog10FwdBtn.Size = new System.Drawing.Size(26, 23);
			this.m_jog10FwdBtn.TabIndex = 17;
			this.m_jog10FwdBtn.Text = "jog10FwdBtn2";
			this.m_jog10FwdBtn.Click += new System.EventHandler(this.m_jog10FwdBtn_Click);
			// 
			// m_playFromStartBtn
			// 
			this.m_playFromStartBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_playFromStartBtn.Location = new System.Drawing.Point(243, 339);
			this.m_playFromStartBtn.Name = "m_playFromStartBtn";
			this.m_playFromStartBtn.Optimized = true;
			this.m_playFromStartBtn.Size = new System.Drawing.Size(29, 29);
			this.m_playFromStartBtn.TabIndex = 13;
			this.m_playFromStartBtn.Text = "playFromStartBtn1";
			this.m_playFromStartBtn.Click += new System.EventHandler(this.m_playFromStartBtn_Click);
			// 
			// m_stopBtn
			// 
			this.m_stopBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_stopBtn.Location = new System.Drawing.Point(303, 339);
			this.m_stopBtn.Name = "m_stopBtn";
			this.m_stopBtn.Optimized = true;
			this.m_stopBtn.Size = new System.Drawing.Size(29, 29);
			this.m_stopBtn.TabIndex = 15;
			this.m_stopBtn.Text = "stopBtn1";
			this.m_stopBtn.Click += new System.EventHandler(this.m_stopBtn_Click);
			// 
			// m_rewindBtn
			// 
			this.m_rewindBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_rewindBtn.Location = new System.Drawing.Point(189, 339);
			this.m_rewindBtn.Name = "m_rewindBtn";
			this.m_rewindBtn.Optimized = true;
			this.m_rewindBtn.Size = new System.Drawing.Size(26, 23);
			this.m_rewindBtn.TabIndex = 12;
			this.m_rewindBtn.Text = "rewindBtn2";
			this.m_rewindBtn.Click += new System.EventHandler(this.m_rewindBtn_Click);
			// 
			// m_playBtn
			// 
			this.m_playBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_playBtn.Location = new System.Drawing.Point(273, 339);
			this.m_playBtn.Name = "m_playBtn";
			this.m_playBtn.Optimized = true;
			this.m_playBtn.Size = new System.Drawing.Size(29, 29);
			this.m_playBtn.TabIndex = 14;
			this.m_playBtn.Text = "playBtn1";
			this.m_playBtn.Click += new System.EventHandler(this.m_playBtn_Click);
			// 
			// ClipPlayerView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_seekbar);
			this.Controls.Add(this.m_axPlayer);
			this.Controls.Add(this.m_scrubBar);
			this.Controls.Add(this.m_markOutBtn);
			this.Controls.Add(this.m_markInBtn);
			this.Controls.Add(this.m_markoutTime);
			this.Controls.Add(this.m_markinTime);
			this.Controls.Add(this.m_progressTime);
			this.Controls.Add(this.m_loopOnPlaybackBtn);
			this.Controls.Add(this.m_reloadBtn);
			this.Controls.Add(this.m_resetCTLBtn);
			this.Controls.Add(this.m_recordIndicator);
			this.Controls.Add(this.m_ctlTrackBtn);
			this.Controls.Add(this.m_fastFwdBtn);
			this.Controls.Add(this.m_jog1FwdBtn);
			this.Controls.Add(this.m_jog10BackBtn);
			this.Controls.Add(this.m_jog1BackBtn);
			this.Controls.Add(this.m_jog10FwdBtn);
			this.Controls.Add(this.m_playFromStartBtn);
			this.Controls.Add(this.m_stopBtn);
			this.Controls.Add(this.m_rewindBtn);
			this.Controls.Add(this.m_playBtn);
			this.MinimumSize = new System.Drawing.Size(426, 344);
			this.Name = "ClipPlayerView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Size = new System.Drawing.Size(579, 475);
			this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.ClipPlayerView_QueryContinueDrag);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ClipPlayerView_MouseUp);
			this.m_contextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_axPlayer)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#endregion

		/// <summary>
		/// The timers and the context menu were created with the components container, so disposing
		/// it stops and frees them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Asks the license service on every read. The out name is discarded.
        /// </summary>
        internal static bool UserHasMediaManagerRole
        {
            get
            {
                string strName;
                return MAMUIPlugins.MAMUIShared.Licensing.LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.MediaManager, out strName);
            }
        }

        internal static bool UserHasBrowseLoggingRole
        {
            get
            {
                string strName;
                // Media manager also grants browse logging. It is queried on every menu build and
                // not cached.
                return MAMUIPlugins.MAMUIShared.Licensing.LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.BrowseLogging, out strName) || UserHasMediaManagerRole;
            }
        }
    }
}
