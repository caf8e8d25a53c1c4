using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using SelriRen;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.Subscriptions;
using ResourceManager = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
	/// <summary>
	/// Displays the ClipPlayer.
	/// </summary>
	public partial class ClipPlayerView
	{
		/// <summary>
		/// Enumeration of the three values returned by CClipPlayer.PlayState
		/// *** note these are not the same as the ActiveMovie WMP states.
		/// </summary>
		enum PlayState
		{
			Stopped,
			Paused,
			Playing
		}

		#region Non-Designer Non-Settings
		System.Drawing.Image m_topLeft = Properties.Resources.top_lft_cnr;
		System.Drawing.Image m_topRight = Properties.Resources.top_rgt_cnr;
		System.Drawing.Image m_top = Properties.Resources.top;
		System.Drawing.Image m_bottomScaleable = Properties.Resources.bottom_scaleable;
		System.Drawing.Image m_bottomLeftLeft = Properties.Resources.bottom_lft_cnr;
		System.Drawing.Image m_bottomRightRight = Properties.Resources.bottom_rgt_cnr;
		System.Drawing.Image m_bottomBig = Properties.Resources.Bottom_centre493;
		System.Drawing.Image m_bottomMedium = Properties.Resources.Bottom_centre320;
		System.Drawing.Image m_bottomSmall = Properties.Resources.Bottom_centre240;
		System.Drawing.Image m_screenLeft = Properties.Resources.lft_side;
		System.Drawing.Image m_screenRight = Properties.Resources.rgt_side;
		System.Drawing.Image m_bg = Properties.Resources.bg;
		System.Drawing.Image m_alphaLayerLeft = Properties.Resources.alphalayerleft;
		System.Drawing.Image m_alphaLayerRight = Properties.Resources.alphalayerright;
		#endregion
		#region Non-Designer Settings
		private bool m_bShowStoryboardMenuItems = true;
		private bool m_bUpdatePlayState = true;
		private DateTime m_lastLoad = DateTime.MinValue;
		private long? m_mostRecentCurrentFrame = null;
		private double m_aspectRatio = -1;
		#endregion

        public ClipPlayerView()
		{
			// Set the prefered language 
			Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;

			// Initialize GUI components.
			InitializeComponent();



			// special case resx for video menu items because they cant handle csqp conversion
			this.menuItem_SetAsThumbnail.Text = Properties.Resources.contextMenu_SetAsThumbnail;
			this.menuItem_SetMarkIn.Text = Properties.Resources.contextMenu_SetAsMarkIn;
			this.menuItem_MarkOut.Text = Properties.Resources.contextMenu_SetAsMarkOut;
			this.menuItem_CopyTo.Text = Properties.Resources.contextMenu_CopyTo;
			this.menuItem_MoveTo.Text = Properties.Resources.contextMenu_MoveTo;
			this.menuItem_PartialCopyTo.Text = Properties.Resources.contextMenu_PartialCopyTo;
			this.menuItem_AddToStoryboard.Text = Properties.Resources.contextMenu_AddToStoryboard;
			this.menuItem_AddKeyword.Text = Properties.Resources.contextMenu_AddKeyword;
			this.menuItem_AudioSettings.Text = Properties.Resources.contextMenu_AudioSettings;


			// Set flag to invoke OnPaint override for custom painting resizing
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			// Set the player's parent handle to this control - makes mouse and key events still work
			int nHorzSize = this.Width - this.ClientRectangle.Width;
			int nVertSize = this.Height - this.ClientRectangle.Height;
			this.MaximumSize = new System.Drawing.Size(0, 0);
			this.MinimumSize = new System.Drawing.Size(276 + nHorzSize, 200 + nVertSize);
			IntPtr nCtrlHandle = (this).Handle;
			long hWnd = (long)nCtrlHandle;
			m_axPlayer.Initialize(hWnd);
			m_axPlayer.ScaleVideoToFitWindow = 1;
			m_axPlayer.Error += new AxClipPlayerLibrary._IClipPlayerEvents_ErrorEventHandler(m_axPlayer_Error);
			
			PositionVideo();

			// Create Time Code Displayer.
			m_tcReader = new TimeCodeFileReader();
			m_bHaveTimeCodes = false;
			m_ctlTrackBtnTrack = false;

			m_markInTemporalPoint = null;
			m_markOutTemporalPoint = null;
			m_markInImage = null;

			m_topLevelControl = null;			
			m_fileName = string.Empty;

			m_contextMenu.ImageList = ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.ImageList;

			m_markinTime.OnChangeTimecode += new ChangeTimecodeHandler(m_markinTime_OnChangeTimecode);
			m_markoutTime.OnChangeTimecode += new ChangeTimecodeHandler(m_markoutTime_OnChangeTimecode);
			m_progressTime.OnChangeTimecode += new ChangeTimecodeHandler(m_progressTime_OnChangeTimecode);

			m_bMediaLoaded = false;

			m_seekbar.MarkerTrackVisible = true;
			m_seekbar.Visible = true;
			m_seekbar.MarkerMode = MAMUIPlugins.Seekbar.MarkerMode.Storyboard;

			m_bMiMoChanging = false;

			m_bMiMoChanging = false;
			m_curPosToRestoreAfterMiMoChanged = 0;
			m_bResumePlaybackAfterMiMoChanged = false;
			this.AllowDrop = true;

		}

        /// <summary>
        /// Clean up.
        /// </summary>
        ~ClipPlayerView()
        {
            if (null != m_axPlayer && !m_axPlayer.IsDisposed)
            {
                m_axPlayer.Dispose();
            }
        }

		private void m_axPlayer_Error(object sender, AxClipPlayerLibrary._IClipPlayerEvents_ErrorEvent e)
		{
			if ( e.errorLevel == 0 )
			{
				// ignore debug errors.
				return;
			}
			
			MAMUIShared.EventLog.EventSeverity eventSeverity =  MAMUIShared.EventLog.EventSeverity.Info;

			switch ( e.errorLevel )
			{
				case 1:
					eventSeverity = MAMUIShared.EventLog.EventSeverity.Warning;
					break;
				case 2:
					eventSeverity = MAMUIShared.EventLog.EventSeverity.Error;
					break;
				case 3:
					eventSeverity = MAMUIShared.EventLog.EventSeverity.Error;
					break;
			}

			MAMUIShared.EventLog.EventLoggingService.GetInstance().LogEvent(m_axPlayer,
				MAMUIShared.EventLog.EventType.User,
				eventSeverity, e.errorDescription);
		}

		///
		/// IMAMUIControl METHODS
		///
		public override void Initialize()
		{
			// Create action menu's for asset operations.
			m_assetMenu = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions.ClipPlayerPhysicalAssetActionMenu();
			m_assetMenu.OnPhysicalAssetCopyToClipboard +=new MAMUIShared.Actions.PhysicalAssetCopyToClipboardHandler(m_assetMenu_OnPhysicalAssetCopyToClipboard);
			Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.AssetManagerService.GetInstance().OnBeforeDeleteAsset += new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.AssetManagerService.BeforeDeleteAsset(OnBeforeDeleteAsset);

			if (m_seekbar != null)
			{
				// Restore seekbar marker mode
				try
				{
					MAMUIPlugins.Seekbar.MarkerMode markerMode = (MAMUIPlugins.Seekbar.MarkerMode)MAMUIPlugins.MAMUIShared.Settings.SettingsService.GetInstance().Deserialize(SEEKBAR_MARKER_MODE,
						typeof(MAMUIPlugins.Seekbar.MarkerMode), false);
					
					m_seekbar.MarkerMode = markerMode;
				}
				catch (Exception) { }
			}

			try
			{
				m_axPlayer.Balance = (int)MAMUIPlugins.MAMUIShared.Settings.SettingsService.GetInstance().Deserialize(PLAYER_BALANCE, 
					typeof(int), false);

				m_axPlayer.Volume = (int)MAMUIPlugins.MAMUIShared.Settings.SettingsService.GetInstance().Deserialize(PLAYER_VOLUME, 
					typeof(int), false);

			}
			catch (Exception) { }

		}

		void m_assetMenu_OnPhysicalAssetCopyToClipboard()
		{
			Copy_Click(this, new EventArgs());
		}


		public override void Unload()
		{
			// Unload all resources as opposed to just stopping the player.
			UnloadMedia();
		}

		public override void Cleanup()
		{
			// Stop the Clip Player if its playing
			// Creating new ClipPlayer libray object throw exception if we 
			// do not stop it. 
			if (this.MediaLoaded)
			{
				Unload();
			}

			MAMUIPlugins.MAMUIShared.CoreServices.AssetManagerService.GetInstance().OnBeforeDeleteAsset -= new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.AssetManagerService.BeforeDeleteAsset(OnBeforeDeleteAsset);

			if (m_seekbar != null)
			{
				// Save seekbar marker mode preference
				MAMUIShared.Settings.SettingsService.GetInstance().Serialize(SEEKBAR_MARKER_MODE,
					m_seekbar.MarkerMode, false);
			}
		}

		private const string SEEKBAR_MARKER_MODE = "ClipPlayer:Seekbar:MarkerMode";
		private const string PLAYER_BALANCE = "ClipPlayer:Balance";
		private const string PLAYER_VOLUME = "ClipPlayer:Volume";

		public bool MediaLoaded
		{
			get
			{
				return m_bMediaLoaded;
			}
		}

		public bool ShowStoryboardMenuItems
		{
			get
			{
				return m_bShowStoryboardMenuItems;
			}
			set
			{
				m_bShowStoryboardMenuItems = value;
				if (m_seekbar != null)
				{
					m_seekbar.ShowStoryboardMenuItems = value;
				}
			}
		}

		/// <summary>
		/// Gets the width at which media may be played dependant upon the 
		/// current control height.
		/// </summary>
		/// <returns></returns>
		public  int GetPreferredWidth()
		{
			int x;
			int y;
			int w;
			int h;
			int pw;

			try
			{
				int nControlHeight = this.ClientRectangle.Height - m_bottomBig.Height;
				x = m_topLeft.Width;
				y = m_top.Height - 8;
				w = int.MaxValue;
				h = nControlHeight - m_top.Height + 12;
				m_axPlayer.CalcPreferredPositionAndSize(ref x, ref y, ref w, ref h);

				pw = w + m_screenLeft.Width + m_screenRight.Width;
			}
			catch (Exception)
			{
				pw = this.Width;
			}
			return pw;
		}

		/// <summary>
		/// Gets the preferred height for the manager.
		/// </summary>
		/// <returns></returns>
		public int GetPreferredHeight()
		{
			try
			{
				return (int)m_axPlayer.PreferredHeight + m_top.Height + m_bottomBig.Height;
			}
			catch (Exception)
			{
				return  this.Height;
			}
		}

		private void m_topLevelControl_Move(object sender, EventArgs e)
		{
			if (m_topLevelControl != null && m_topLevelControl.IsHandleCreated &&
				m_axPlayer.IsHandleCreated)
			{
				try
				{
					int previousPlayState = m_axPlayer.PlayState;
					if (previousPlayState != (int)PlayState.Playing)
					{
						// NOTE - this seeks to ensure that the window is moved off the title bar to fix the observed bug
						m_axPlayer.CurrentPositionInFrames = m_axPlayer.CurrentPositionInFrames;
					}
				}
				catch (Exception ex)
				{
					ReportError("Failed to move ActiveMovie window in ClipPlayerView.m_topLevelControl_Move - " + ex.Message);
				}
			}
		}

		private void m_topLevelControl_HandleDestroyed(object sender, EventArgs e)
		{
			m_topLevelControl = null;
		}

		private bool GetTopLevelControl()
		{
			bool doWeHaveTopLevelControl = false;

			// release the old form if it is different
			if (this.TopLevelControl != null && this.TopLevelControl.IsHandleCreated &&
				m_topLevelControl != null && m_topLevelControl != this.TopLevelControl)
			{
				m_topLevelControl.Move -= new EventHandler(m_topLevelControl_Move);
				m_topLevelControl.HandleDestroyed -= new EventHandler(m_topLevelControl_HandleDestroyed);
				m_topLevelControl = null;
			}

			if (this.TopLevelControl != null && this.TopLevelControl.IsHandleCreated &&
				m_topLevelControl == null)
			{
				// get new form
				m_topLevelControl = this.TopLevelControl;
				m_topLevelControl.HandleDestroyed += new EventHandler(m_topLevelControl_HandleDestroyed);
				m_topLevelControl.Move += new EventHandler(m_topLevelControl_Move);
				doWeHaveTopLevelControl = true;
			}

			return doWeHaveTopLevelControl;
		}

		/// <summary>
		/// Loads media into the manager
		/// </summary>
		private void DoLoad(object proxyURI, object primaryHiResAssetURI, double aspectRatio)
		{
			if (InitializeProxyInfo(proxyURI))
			{
				if (LoadPlayer(aspectRatio))
				{
					m_bMediaLoaded = true;
					if (m_tcReader != null)
					{					
						m_tcReader.BeginLoad(m_fileName + ".tc",0);
						while (!m_tcReader.EndLoad(25, out m_bHaveTimeCodes))
						{
							System.Windows.Forms.Application.DoEvents();
						}
						m_progressTime.Text = FrameToTimecode(m_startFrame);
					}
					// Determine recording status
					if (m_axPlayer.IsUnderConstruction == 1)
					{
						m_bWasUnderConstruction = true;

						// Bug 1266: because MMv4 may not know if a clip is currently being recorded to, one should 
						// assume that the media may be live. Thus we should always show status if a clip has been
						// loaded into the player.
						m_recordIndicator.Recording = true;
						m_recordStatusUpdateTimer.Start();
					}
					else
					{
						m_recordIndicator.Recording = false;
					}
				}
			}
			BuildContextMenu(true);
			m_lastLoad = DateTime.Now;
		}

		// unload current media, and attempt to load new media
		public void LoadMedia(object proxyURI, object primaryHiResAssetURI, double aspectRatio)
		{
			lock (this)
			{
				this.Enabled = true;
				m_aspectRatio = aspectRatio;
				PreloadHousekeeping();	// prepare for loads - unload media, resize video, etc.
				DoLoad(proxyURI, primaryHiResAssetURI, aspectRatio);
				PositionVideo();
				
				if (m_bMediaLoaded)
				{
					// Setup seekbar - WARNING you cannot do this prior to activemovie load or it can cause it to hang
					// on specific click codes (e.g. thumbnail clicking - order dependent on some things).
					if (m_seekbar != null)
					{
						InitializeHiresInfo(primaryHiResAssetURI);

						long materialStart = 0;
						long materialDuration = 0;

						if (m_highResURI != null)
						{
							materialStart = m_highResURI.TemporalSegment.MaterialStart.Samples;
							materialDuration = m_highResURI.TemporalSegment.MaterialDuration.Samples;
						}

						m_seekbar.SetSpans(materialStart, materialDuration, m_startFrame, m_durationFrames, true);
					}

					InitMarkInAndOut();

					m_mostRecentCurrentFrame = null;
					try
					{
						SetCurrentPosition(GetCurrentPosition());
					}
					catch
					{}
				}
				else
				{
                    // Disable the player should media fail to fetch.
					this.Enabled = false;

				}
			}
		}


		// Reload media to be used after clip is updated - properly tries to keep the current position after
		// we do a hard reload.
		public void ReloadMedia()
		{
			long oldPos = 0;
			GetCurrentPositionFrames(out oldPos);
			DoLoad(m_proxyURI, m_highResURI, m_aspectRatio);

			if (m_seekbar != null)
			{
				InitializeHiresInfo(m_highResURI);

				long materialStart = 0;
				long materialDuration = 0;

				if (m_highResURI != null)
				{
					materialStart = m_highResURI.TemporalSegment.MaterialStart.Samples;
					materialDuration = m_highResURI.TemporalSegment.MaterialDuration.Samples;
				}

				m_seekbar.SetSpans(materialStart, materialDuration, m_startFrame, m_durationFrames, false);
			}
			SetCurrentPositionFrames(oldPos);
			UpdateCurrentPositionDisplay();
			
			if ( OnMediaReloaded != null )
			{
				OnMediaReloaded();
			}
		}

		private void PreloadHousekeeping()
		{
			if (m_bMediaLoaded)
			{
				UnloadMedia();
			}

			PositionVideo();
			if (m_topLevelControl == null)
			{
				GetTopLevelControl();
			}
		}

		private bool InitializeProxyInfo(object proxyURI)
		{
			bool bRet = false;

			m_durationCropped = false;

			if (proxyURI is TemporalURI)
			{
				m_proxyURI = proxyURI as TemporalURI;
			}
			else if (proxyURI is string)
			{
				try
				{
					m_proxyURI = TemporalURI.Parse(proxyURI as string);
				}
				catch (Exception e)
				{
					ReportError("ClipPlayerView failed to LoadMedia, could not parse string representation of proxy TemporalUri:" + e.Message);
					m_proxyURI = null;
				}
			}
			else
			{
				ReportError("ClipPlayerView failed to LoadMedia, supplied proxyURI was not a TemproalURI or a string object.");
				m_proxyURI = null;
			}

			if (m_proxyURI != null && m_proxyURI.TemporalSegment != null)
			{
				m_startFrame = m_proxyURI.TemporalSegment.MaterialStart.Samples;
				m_durationFrames = m_proxyURI.TemporalSegment.MaterialDuration.Samples;
				m_materialOffset = m_proxyURI.TemporalSegment.MaterialOffset.Samples;
				m_fileName = m_proxyURI.Location + "\\" + m_proxyURI.AssetID + "\\" + m_proxyURI.AssetID;

				// Check for crop due to lockfile.
				if (System.IO.File.Exists(m_fileName + ".mpg.lock"))
				{
					m_durationFrames -= 
						50000000 / (long)m_proxyURI.TemporalSegment.MaterialDuration.SampleRate.TicksPerSample;
					// 50 million refTU

					if (m_durationFrames < 0)
					{
						m_durationFrames = 0;
					}

					m_durationCropped = true;
				}


				bRet = true;
			}
			return bRet;
		}

		private bool InitializeHiresInfo(object primaryHiResAssetURI)
		{
			bool bRet = true;
			if (primaryHiResAssetURI is TemporalURI)
			{
				m_highResURI = primaryHiResAssetURI as TemporalURI;

				// Dont allow null temporal values
				if (m_highResURI.TemporalSegment == null ||
					m_highResURI.TemporalSegment.MaterialDuration == null ||
					m_highResURI.TemporalSegment.MaterialStart == null)  
				{
					ReportError("ClipPlayerView failed to set highresURI, supplied hiresURI contained null temporal values.");
					m_highResURI = null;
				}
				bRet = true;
			}
			else if (primaryHiResAssetURI is string)
			{
				try
				{
					m_highResURI = TemporalURI.Parse(primaryHiResAssetURI as string);
					bRet = true;
				}
				catch (Exception e)
				{
					ReportError("ClipPlayerView failed to set m_highResURI, could not parse string representation of hires TemporalUri - " + e.Message);
					m_highResURI = null;
				}
			}
			else
			{
				ReportError("ClipPlayerView failed to set highresURI, supplied hiresURI was not a TemproalURI or a string object.");
				m_highResURI = null;
			}

			// Normalize sample rates.
			if (m_highResURI != null && m_proxyURI != null)
			{
				m_highResURI = NormalizeSampleRate(m_highResURI, m_proxyURI.TemporalSegment.MaterialStart.SampleRate);
			}

			return bRet;
		}

		private bool LoadPlayer(double aspectRatio)
		{
			bool bRet = false;

			if (m_proxyURI != null && !string.IsNullOrEmpty(m_fileName))
			{
				// ok we have a TU location now load media file to the player
				try
				{
					int currPos = m_axPlayer.CurrentPositionInFrames;

					m_axPlayer.BeginLoad(m_fileName + ".mpg");
					m_axPlayer.AspectRatio = aspectRatio;

					while (m_axPlayer.EndLoad(25) == 0) //msecs
					{
						System.Windows.Forms.Application.DoEvents();
					}

					m_axPlayer.CurrentPositionInFrames = currPos;
					m_axPlayer.Visible = true;
					m_axPlayer.Pause();
					
					// allows client application to be responsive to user during video load.
					System.Windows.Forms.Application.DoEvents();

					// The player does not allow playable areas to be set before media is loaded.
					if (m_proxyURI.TemporalSegment != null)
					{
						m_axPlayer.SetPlayableArea_Frames((int) m_startFrame, (int) m_durationFrames);
					}
					else
					{
						// start = 0, duration = entire file - this is desired for web media
						int prgrmPositionPlayableArea = 0;
						int durationPlayableArea = 0;

						m_axPlayer.GetPlayableArea_Frames(ref prgrmPositionPlayableArea, ref durationPlayableArea);
						m_startFrame = prgrmPositionPlayableArea;
						m_durationFrames = durationPlayableArea;
					}

					bRet = true;
				}
				catch (Exception e)
				{
					ReportError("Failed to load file (" + m_fileName + ".mpg) in ClipPlayerView" + e.Message); 
				}
			}

			
			// Message pump check - allow bubbled events from the player while video is loading.
			System.Windows.Forms.Application.DoEvents();

			return bRet;
		}

		private void InitMarkInAndOut()
		{
			TemporalPoint markIn = new TemporalPoint(m_startFrame, m_proxyURI.TemporalSegment.AbsoluteStart.SampleRate);
			TemporalPoint markOut = new TemporalPoint((m_startFrame + m_durationFrames), m_proxyURI.TemporalSegment.AbsoluteStart.SampleRate);

			if (markIn != null)
			{
				m_markInTemporalPoint = markIn;
				m_markinTime.Text = FrameToTimecode(markIn.Samples);
				ImageVideoTimeReference ivtr = null;
				SetCurrentPosition(markIn);
				if (GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
				{
					m_markInImage = (Bitmap)ivtr.ThumbnailImage;
				}
			}
			if (markOut != null)
			{
				m_markOutTemporalPoint = markOut;
				m_markoutTime.Text = FrameToTimecode(markOut.Samples);
			}
			if ( m_axPlayer.ContainsVideo > 0)
			{
				m_markInBtn.Enabled = true;
				m_markOutBtn.Enabled = true;
			}
			else
			{
				m_markInBtn.Enabled = false;
				m_markOutBtn.Enabled = false;
			}
		}


		/// <summary>
		/// Unloads the ClipPlayer.
		/// </summary>
		public void UnloadMedia()
		{
			m_recordStatusUpdateTimer.Stop();

			if (m_axPlayer != null)
			{
				try
				{
					m_axPlayer.Unload();
				}
				catch (Exception e)
				{ReportError("Failed to unload media in ClipPlayer.Unload() - " + e.Message);}
				
			}
			m_startFrame = 0;
			m_durationFrames = 0;
			m_materialOffset = 0;
			m_fileName = string.Empty;
			m_markInTemporalPoint = null;
			m_markOutTemporalPoint = null;
			m_bHaveTimeCodes = false;
			m_proxyURI = null;
			m_highResURI = null;
			m_markInImage = null;
			m_bMediaLoaded = false;
			m_markinTime.Text = "";
			m_markoutTime.Text = "";
			m_progressTime.Text = "";
			m_seekbar.Value = 0;
			m_tcReader.Reset();

			UpdateCurrentPositionDisplay();
		}


		public void LoadStoryboardInfo(MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[] thumbnails)
		{
			if (m_seekbar != null)
			{
				m_seekbar.StoryboardItems = thumbnails;
				CurrentPositionChanged ("Storyboard info loaded into Seekbar");
			}
		}

		public void LoadKeywordInfo(MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo[] keywords)
		{
			if (m_seekbar != null)
			{
				m_seekbar.Keywords = keywords;
			}
		}

		public bool AddKeywordInfo(MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo keyword)
		{
			bool ret = false;

			if (m_seekbar != null)
			{
				ret = m_seekbar.AddKeyword(keyword);
			}

			return ret;
		}

		public bool RemoveKeywordInfo(Guid kwGuid)
		{
			bool ret = false;

			if (m_seekbar != null)
			{
				ret = m_seekbar.RemoveKeyword(kwGuid);
			}

			return ret;
		}

		public bool UpdateKeywordInfo(MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo kwInfo)
		{
			bool ret = false;

			if( m_seekbar != null )
			{
				ret = m_seekbar.UpdateKeywordInfo( kwInfo );
			}

			return ret;
		}


		public bool SetSelectedKeyword(Guid kwGuid)
		{
			// get the keyword
			MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo ki = m_seekbar.GetKeyword(kwGuid);
			if (ki != null)
			{
				// if playing pause the play (which cues the selectedKeyword)
				if (this.Playing)
				{
					this.Pause();
				}

				// do a cue setting to the start of the keyword - this sets currentPos in
				// clip player to be the start of the keyword - should be a nop for main window urls and should not
				// call any events!
				SetCurrentPositionFrames((int)ki.Start);
				UpdateCurrentPositionDisplay();
				CurrentPositionChanged("SetSelectedKeyword");
			}

			//set selected keyword in seekbar - this will highlight and scroll the seekbar to selected keyword
			m_seekbar.SelectedKeyword = kwGuid;

			// update markin, markout for seamless mark in / mark out adjustment.
			if (ki != null && ki.Duration != 0) // only set this stuff for legitimate keywords
			{
				m_markinTime.Text = FrameToTimecode(ki.Start);
				m_markInTemporalPoint = new TemporalPoint(ki.Start, m_proxyURI.TemporalSegment.AbsoluteStart.SampleRate);
				m_markoutTime.Text = FrameToTimecode(ki.End);
				m_markOutTemporalPoint = new TemporalPoint(ki.End, m_proxyURI.TemporalSegment.AbsoluteStart.SampleRate);
			}

			return (!(ki == null));
		}

		public void KeywordChangeMarksRequest(Guid kwGuid, string markIn, string markOut)
		{
			long inSamples = TimecodeToTemporalPoint(markIn).Samples;

			long outSamples;
			if (markOut != null)
			{
				outSamples = TimecodeToTemporalPoint(markOut).Samples;
			}
			else
			{
				outSamples = inSamples;
			}

			m_seekbar.KeywordChangeMarksRequest(kwGuid, inSamples, outSamples);
		}

		public int AddStoryboardItems(MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[] sbItems)
		{
			int numAdded = -1;

			if (m_seekbar != null)
			{
				numAdded = 0;
				foreach (MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo sbInfo in sbItems)
				{
					if (m_seekbar.AddStoryboardItem(sbInfo))
					{
						numAdded++;
					}
				}
			}

			return numAdded;
		}

		public int RemoveStoryboardItems(MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[] sbItems)
		{
			int numRemoved = -1;

			if (m_seekbar != null)
			{
				numRemoved = 0;
				foreach (MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo sbInfo in sbItems)
				{
					if (m_seekbar.RemoveStoryboardItem(sbInfo.Index))
					{
						numRemoved++;
					}
				}
			}

			return numRemoved;
		}

		/// <summary>
		/// If there is loaded metadata about the media that has been loaded into the player, returns the 
		/// timecode string if the player knows how to compute the timecode from position - apply additional overlay info
		/// from metadata if required - often this method will just ask the player for a timecode string.
		/// </summary>
		/// <param name="position">A TemporalPoint object describing a position in the media.</param>
		/// <returns>An empty string if timecode at position can not be determined, otherwise a timecode string for the user interface.</returns>
		public string GetTimecode(object position)
		{
			TemporalPoint tp = null;
			string tc = string.Empty;

			// only operate on TemporalPoint objects.
			if (position is string)
			{
				try
				{
					tp = TemporalPoint.Parse(position as string);
				}
				catch (Exception e)
				{
					ReportError("Failed to parse string representation of TemporalPoint in ClipPlayerView.GetTimeCode() - " + e.Message);
					tp = null;
				}
			}
			else if (position is TemporalPoint)
			{
				tp = position as TemporalPoint;
			}

			if (tp != null)
			{

				try
				{
					tc = m_tcReader.GetTimeCode(tp.Samples);
				}
				catch (Exception e)
				{
					ReportError("Failed to GetTimeCode() from TimeCodeReader in ClipPlayerView.GetTimeCode() - " + e.Message);
				}

			}

			return tc;
		}
		
		/// <summary>
		/// Returns the CurrentPosition function that one can set with a TemporalPoint object.
		/// </summary>
		/// <returns></returns>
		public object GetCurrentPosition()
		{
			TemporalPoint tp = null;

			if (m_axPlayer != null)
			{
				int nPosition = m_axPlayer.CurrentPositionInFrames;
				double nFrameTimeInRefTu = m_axPlayer.AverageTimePerFrameInRefTime;
				if (nFrameTimeInRefTu == 333333 || nFrameTimeInRefTu == 0)
				{
					// Default to 30 fps
					nFrameTimeInRefTu = 333333.333;
				}

				TemporalSampleRate vFrameSampleRate = new TemporalSampleRate(nFrameTimeInRefTu);

				tp = new TemporalPoint(nPosition, vFrameSampleRate);
			}

			return tp;
		}

		/// <summary>
		/// Gets the MarkIn of the active area of the physical asset that was last set with SetMarkIn or the original
		/// physical asset metadata's MarkIn if SetMarkIn has never been called.
		/// </summary>
		/// <returns>The MarkIn of the active asset area.</returns>
		public object GetMarkIn()
		{
			return m_markInTemporalPoint;
		}
		/// <summary>
		/// Gets the MarkOut of the active area of the physical asset that was last set with SetMarkOut or the original
		/// physical asset metadata's MarkOut if SetMarkOut has never been called.
		/// </summary>
		/// <returns>The Mark ut of the active asset area.</returns>
		public object GetMarkOut()
		{
			return m_markOutTemporalPoint;
		}


		/// <summary>
		/// Gets the time reference of the current frame of physical media loaded in the player.
		/// </summary>
		/// <returns>An ImageVideoTimeReference object that represents the 
		/// current position.</returns>
		public object GetCurrentImageVideoTimeReference()
		{
			ImageVideoTimeReference ivtr = null;

			GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr);

			return ivtr;
		}
		

		public bool SetCurrentTimecodePosition(string position)
		{
			TemporalPoint tp = TimecodeToTemporalPoint(position);
			if (tp == null)
			{
				return false;
			}

			return SetCurrentPosition(tp);
		}

		public bool SetCurrentPosition(object position)
		{
			bool bRet = false;

			if ((m_axPlayer == null) || (!m_bMediaLoaded))
			{
				return bRet;
			}

			TemporalPoint tMarkIn = position as TemporalPoint;
			if (tMarkIn == null)
			{
				return bRet;
			}

			bRet = SetCurrentPositionFrames((int)tMarkIn.Samples);
			if (bRet)
			{
				UpdateCurrentPositionDisplay();
			}
			return bRet;
		}


		public object GetActiveArea()
		{
			TemporalSegment temporalSegment = null;

			if (m_bMediaLoaded)
			{
				// Retrieve the sample rate (this should always remain constant,)
				TemporalSampleRate sampleRate = m_proxyURI.TemporalSegment.AbsoluteStart.SampleRate;
				// Start
				TemporalSpan start = new TemporalSpan(m_startFrame, sampleRate);
				// Duration
				TemporalSpan duration = new TemporalSpan(m_durationFrames, sampleRate);
				// Create temporal segment
				temporalSegment = new TemporalSegment((m_proxyURI.TemporalSegment.AbsoluteStart), start, duration);
			}
			return temporalSegment;
		}

		/// <summary>
		/// Sets the MarkIn of the active area of the physical asset. Ideally this will be the absolute timecode of the
		/// current player position.
		/// </summary>
		/// <param name="inPoint">A TemporalPoint that represents the Mark In to set.</param>
		public void SetMarkIn(object inPoint)
		{
			if (inPoint is TemporalPoint)
			{
				TemporalPoint tp = inPoint as TemporalPoint;

				// Move to the new mark in first if the current position differs.
				TemporalPoint currentPos = GetCurrentPosition() as TemporalPoint;
				if (currentPos != null && tp != currentPos)
				{
					SetCurrentPosition(tp);
				}
				
				m_seekbar.MarkIn = tp.Samples;

				ImageVideoTimeReference ivtr = null;
				if (GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
				{
					m_markInImage = (Bitmap)ivtr.ThumbnailImage;
					m_markInTemporalPoint = tp;
					m_markinTime.Text = FrameToTimecode(ivtr.TemporalPoint.Samples);
				}
				else
				{
					return;
				}

				if (m_markInTemporalPoint.Samples >= m_markOutTemporalPoint.Samples)
				{
					MarkOutChanged();
				}
			}
		}


		/// <summary>
		/// Sets the MarkOut of the active area of the physical asset. Ideally this will be the absolute timecode of the
		/// current player position. 
		/// </summary>
		/// <param name="outPoint">A TemporalPoint that represents the Mark Out to set.</param>
		public void SetMarkOut(object outPoint)
		{

			if (outPoint is TemporalPoint)
			{
				TemporalPoint tp = outPoint as TemporalPoint;

				m_markOutTemporalPoint = tp;
				m_markoutTime.Text = FrameToTimecode(tp.Samples);
				m_seekbar.MarkOut = tp.Samples;

				VideoTimeReference vtr = new VideoTimeReference(m_markOutTemporalPoint, this.GetTimecode(m_markOutTemporalPoint));
				
				if (OnMarkOutChanged != null)
					OnMarkOutChanged(vtr);

				if (m_markOutTemporalPoint.Samples <= m_markInTemporalPoint.Samples)
				{
					MarkInChanged();
				}

			}
		}


		public bool Play()
		{
			try
			{
				if (!this.Playing)
				{
					m_axPlayer.Play();
				}
			}
			catch (Exception)
			{
				return false;
			}
			m_currentPositionUpdateTimer.Start();
			return true;
		}

		public bool Pause()
		{
			try
			{
				m_axPlayer.Pause();
			}
			catch (Exception e)
			{
				Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService log = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance();
				if (log != null)
				{
					log.LogDebugError(this, "Failed in ClipPlayerView.Pause() - " + e.Message);
				}
				return  false;
			}

			m_currentPositionUpdateTimer.Stop();
			UpdateCurrentPositionDisplay();
			return true;
		}


		public void FastForward()
		{
			try
			{
				m_axPlayer.FastForward(15);
				m_currentPositionUpdateTimer.Start();
			}
			catch
			{
				
			}
		}


		/// <summary>
		/// Reverse - change the players rate to the default reverse rate, 10
		/// </summary>
		public void Reverse()
		{
			try
			{
				m_axPlayer.Reverse(10);
				m_currentPositionUpdateTimer.Start();
			}
			catch
			{
				
			}
		}

		public void SetVolume(int iVolume)
		{
			m_axPlayer.Volume = iVolume;

			MAMUIPlugins.MAMUIShared.Settings.SettingsService.GetInstance().Serialize(PLAYER_VOLUME,
				iVolume, false);
		}

		public void SetBalance(int iBalance)
		{
			m_axPlayer.Balance = iBalance;

			MAMUIPlugins.MAMUIShared.Settings.SettingsService.GetInstance().Serialize(PLAYER_BALANCE,
				iBalance, false);
		}

		public int GetNumAudioTracks()
		{
			int nTracks =0;
			if (m_axPlayer != null)
			{
				nTracks = m_axPlayer.ContainsAudio > 0 ? 1 : 0;
			}
			return nTracks;
		}

		public int GetNumVideoTracks()
		{
			int nTracks =0;
			if (m_axPlayer != null)
			{
				nTracks = m_axPlayer.ContainsVideo > 0 ? 1 : 0;
			}
			return nTracks; 	

		}

		private void m_playBtn_Click(object sender, System.EventArgs e)
		{
			Play();
		}

		private void m_stopBtn_Click(object sender, System.EventArgs e)
		{
			Pause();
		}

		private void m_playFromStartBtn_Click(object sender, System.EventArgs e)
		{
			// Reentrant stack calls run into an error at times
			try
			{
				if (m_markInTemporalPoint != null)
				{
					m_axPlayer.CurrentPositionInFrames = (int) m_markInTemporalPoint.Samples;
				}
				else 
				{
					m_axPlayer.CurrentPositionInFrames = 0;
				}
			}
			catch (Exception) { return; }
			this.Play();
		}

		private void m_fastFwdBtn_Click(object sender, System.EventArgs e)
		{
			FastForward();
		}

		private void m_jog10FwdBtn_Click(object sender, System.EventArgs e)
		{	
			
			try
			{
				if (this.Playing)
				{
					m_axPlayer.Pause();
				}
				m_axPlayer.JogForward(10);
				UpdateCurrentPositionDisplay();
				CurrentPositionChanged("JogForward10");
			}
			catch (Exception) { }
		}

		private void m_jog1FwdBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.Playing)
				{
					m_axPlayer.Pause();
				}
				m_axPlayer.JogForward(1);
				UpdateCurrentPositionDisplay();
				CurrentPositionChanged("JogForward1");
			}
			catch (Exception) { }
		}

		private void m_rewindBtn_Click(object sender, System.EventArgs e)
		{
			Reverse();
		}

		private void m_jog10BackBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.Playing)
				{
					m_axPlayer.Pause();
				}
				m_axPlayer.JogBack(10);
				UpdateCurrentPositionDisplay();
				CurrentPositionChanged("JogBack10");
			}
			catch (Exception) { }
		}

		private void m_jog1BackBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.Playing)
				{
					m_axPlayer.Pause();
				}
				m_axPlayer.JogBack(1);
				UpdateCurrentPositionDisplay();
				CurrentPositionChanged("JogBack1");
			}
			catch (Exception) { }
		}

		private void CurrentPositionChanged(string source)
		{
			if (OnCurrentPositionChanged != null)
			{
				TemporalPoint cp = this.GetCurrentPosition() as TemporalPoint;
				if (cp != null &&
					(!m_mostRecentCurrentFrame.HasValue || m_mostRecentCurrentFrame != cp.Samples))
				{
					OnCurrentPositionChanged(cp);
					m_mostRecentCurrentFrame = cp.Samples;
				}
			}
		}

		private void m_markInBtn_Click(object sender, System.EventArgs e)
		{
			MarkInChanged();
		}

		private void m_markOutBtn_Click(object sender, System.EventArgs e)
		{
			MarkOutChanged();
		}

		// Update current position display while playing
		private void m_currentPositionUpdateTimer_Tick(object sender, System.EventArgs e)
		{
			UpdateCurrentPositionDisplay();

			TemporalPoint cp = this.GetCurrentPosition() as TemporalPoint;
			if (cp != null)
			{
				CurrentPositionChanged("UpdateTimer");
			}
		}

		// Normalize the sample rates of all the temporal objects of the TemporalUri to match the provided sample rate.
		private TemporalURI NormalizeSampleRate(TemporalURI oldUri, TemporalSampleRate sr)
		{
			if (oldUri.TemporalSegment.MaterialStart.SampleRate.TicksPerSample == sr.ticksPerSample)
			{
				return oldUri;
			}
			TemporalSegment newSeg = NormalizeSampleRate(oldUri.TemporalSegment, sr);
			TemporalURI newUri = new TemporalURI(oldUri, newSeg);
			

			return newUri;
		}

		// Normalize sample rate - if source is a ticks per sample count then create a sample rate that is the same
		private TemporalSegment NormalizeSampleRate(TemporalSegment source, TemporalSampleRate tsr)
		{
			if (source.MaterialStart.SampleRate.TicksPerSample == tsr.TicksPerSample)
			{
				return source;
			}
			else
			{
				double scalar = source.MaterialStart.SampleRate.TicksPerSample/tsr.TicksPerSample;

				TemporalPoint oldPoint = new TemporalPoint((long)((double)source.AbsoluteStart.Samples *scalar), 
										new TemporalSampleRate(tsr.TicksPerSample));
				TemporalSpan materialStart = new TemporalSpan((long)((double)source.MaterialOffset.Samples *scalar),
										tsr.TicksPerSample);
				TemporalSpan materialDuration = new TemporalSpan((long)((double)source.MaterialDuration.Samples *scalar),
										tsr.TicksPerSample);
				TemporalSegment retSegment = new TemporalSegment(oldPoint, materialStart, materialDuration);

				return retSegment;
			}
			
		}

		private void RefreshAndReload()
		{
			// cause a proxy refresh - all the events fired off will not really do what we need - it just causes
			// the image to be retrieved sooner than if there was no proxy event to cause it to
			// be retrieved (editing / playing / scanning while record)
			Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.SubscriptionService.GetInstance().InvokeLocalNotify(new ProxyEvent(ProxyEvent.ProxyEventType.StoryboardChanged, null, 0));

			// refresh all the temporal grabs
			if (m_highResURI != null)
			{
				TemporalSegment pts = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.ResolverService.GetInstance().GetTemporalSegment(m_proxyURI);
				TemporalSegment hts = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.ResolverService.GetInstance().GetTemporalSegment(m_highResURI);

				if (pts == null || hts == null)
				{
					return; // bail out - we cant get valid newer resolved temporal segments for our media.
				}

				// normalize the resolved temporal segment for high res
				hts = NormalizeSampleRate(hts, pts.MaterialStart.SampleRate);

				// reassign the high res
				m_highResURI.TemporalSegment = hts;

				// reassign the proxy
				if (pts.MaterialDuration.Samples < hts.MaterialDuration.Samples)
				{
					m_proxyURI.TemporalSegment = pts;
				}
				else
				{
					m_proxyURI.TemporalSegment = hts;
				}
			}
			else if (m_proxyURI != null)
			{
				TemporalSegment pts = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.ResolverService.GetInstance().GetTemporalSegment(m_proxyURI);

				// reassign the proxy
				m_proxyURI.TemporalSegment = pts;
			}

			// Do standard reload in the manner too - for the full media path case.
			ReloadMedia();
		}

		private void m_reloadBtn_Click(object sender, System.EventArgs e)
		{
			int nPrevPlayState = 0;
			try
			{
				nPrevPlayState = m_axPlayer.PlayState;
			}
			catch (System.InvalidCastException) {}
			RefreshAndReload();

			if (nPrevPlayState == (int)PlayState.Playing)
			{
				this.Play();
			}
		}
		
		private void UpdateCurrentPositionDisplay()
		{
			long currentPosition;
			string timeCode;
			if (m_bMediaLoaded && 
				GetCurrentPositionTimeCode(out currentPosition, out timeCode))
			{
				m_progressTime.Text = timeCode;
				if (m_seekbar != null)
				{
					m_seekbar.Value = currentPosition;
				}
			}
		}

		public bool GetCurrentPositionTimeCode(out long currentPosition, out string timeCode)
		{
			bool bStatus = false;

			if (m_axPlayer != null)
			{
				try
				{
					currentPosition = m_axPlayer.CurrentPositionInFrames;

				}
				catch (Exception ex)
				{
					Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance().LogDebugError(this, "Failed to get current position to update current position display: " + ex.Message);
					currentPosition = -1;
					timeCode = string.Empty;
					return false;
				}

				timeCode = FrameToTimecode(currentPosition);
				bStatus = true;
			}
			else
			{
				currentPosition = -1;
				timeCode = string.Empty;
			}

			return bStatus;
		}

		/// <summary>
		/// Set the 'm_bEnableActiveXKeyStrokeProcessing' used by this control and all
		/// owned controls.  This sets the corresponding flags for
		/// MAMUIShared.ActiveX.IActiveXKeyStrokeProcessing controls like m_bEnableActiveXKeyStrokeProcessing.
		/// </summary>
		/// <param name="bEnable"></param>
		public void EnableActiveXKeyStrokeProcessing( bool bEnable )
		{
			m_bEnableActiveXKeyStrokeProcessing = bEnable;

			foreach( Control ctrl in Controls )
			{
				if( ctrl is MAMUIPlugins.MAMUIShared.ActiveX.IActiveXKeyStrokeProcessing )
				{
					((MAMUIPlugins.MAMUIShared.ActiveX.IActiveXKeyStrokeProcessing)ctrl).ActiveXKeyStrokeProcessingEnabled = bEnable;
				}
			}
		}

		public void SetShuttle(double rate)
		{
			if (rate < -10)
			{
				rate = -10;
			}
			else if (rate > 10)
			{
				rate = 10;
			}

			if (rate == 0)
			{
				StopScrub();
			}
			else
			{
				SetScrubValue(rate);
			}
		}

		private void m_scrubBar_ValueChanged(object sender, decimal value)
		{
			SetScrubValue(decimal.ToInt32(value));
		}

		private void SetScrubValue(double rate)
		{
			if (m_axPlayer != null)
			{
				m_axPlayer.Pause();

				if (rate < 0)
				{
					m_axPlayer.Reverse(rate);
					m_currentPositionUpdateTimer.Start();

				}
				else if (rate > 0)
				{
					m_axPlayer.FastForward(rate);
					m_currentPositionUpdateTimer.Start();
				}
				else
				{
					StopScrub();
				}
			}
		}

		private void m_scrubBar_MouseCaptureChanged(object sender, System.EventArgs e)
		{
			if (!m_scrubBar.Capture)
			{
				StopScrub();
			}
		}

		private void StopScrub()
		{
			// reset to the middle position
			m_scrubBar.Value = 0;
			m_currentPositionUpdateTimer.Stop();

			if (m_axPlayer != null)
			{
				// pause the play (which will also reset to the 1x playback)
				m_axPlayer.Pause();
			}
		}

		public override MenuGroups GetAvailableMenuGroups()
		{
			return MenuGroups.Actions | MenuGroups.View;
		}

		public override ToolStripItem[] GetMenuItems(MenuGroups menuGroups)
		{

			BuildContextMenu(false);
			List<ToolStripItem> tools = new List<ToolStripItem>();

			foreach (ToolStripItem tool in this.m_contextMenu.Items)
			{
				tools.Add(tool);
			}

			return MAMUIPlugins.MAMUIShared.Actions.AssetActionMenu.GetToolStripItems(tools.ToArray(),menuGroups);
		}

		private void AudioSettings_Click( object sender, System.EventArgs e )
		{
			this.AudioSettings();
		}

		private void AddToStoryboard_Click(object sender, System.EventArgs e)
		{
			AddToStoryboard();
		}

		private void AddKeyword_Click(object sender, System.EventArgs e)
		{
			AddKeyword();
		}

		private void AddKeyframe_Click(object sender, System.EventArgs e)
		{
			InsertKeyFrame();
		}

		private void AutoMarkKeyword_Click(object sender, System.EventArgs e)
		{
			AutoMark();
		}

		private void SetThumbnail_Click(object sender,	EventArgs e )
		{
			SetThumbnail();
		}

		private void MarkOut_Click(object sender, EventArgs e)
		{
			MarkOutChanged();
		}

		private void MarkIn_Click(object sender, EventArgs e)
		{
			MarkInChanged();
		}

		private void Copy_Click(object sender, EventArgs e)
		{
			CopyToClipboard();
		}

		private void CopyToClipboard()
		{
			try
			{
				ExtendedDataObject dataObject = new ExtendedDataObject();

				if (MakeCopyDataObject(out dataObject))
				{
					Clipboard.SetDataObject(dataObject);
				}
			}
			catch (Exception ex)
			{
				MAMUIPlugins.MAMUIShared.MiscControls.MessageBoxEx.Show(this, 
					Properties.Resources.label_ClipboardCopyFailed, 
					ex, 
					Properties.Resources.title_ClipboardCopyFailed,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		private void SetThumbnail()
		{
			if ( OnSetThumbnail != null )
			{
				ImageVideoTimeReference ivtr = null;
				if (GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
				{
					OnSetThumbnail(ivtr);
				}
			}
		}

		private bool SetCurrentPositionFrames(long newPosition)
		{
			bool bRet = false;
			if (m_axPlayer == null)
			{
				return bRet;
			}

			try
			{
				m_axPlayer.CurrentPositionInFrames = (int)newPosition;
				bRet = true;
			}
			catch (Exception e)
			{ReportError("Failed to set CurrentPositionInFrames in ClipPlayerView - " + e.Message);}
			return bRet;
		}

		private bool GetCurrentPositionFrames(out long position)
		{
			bool bRet = false;
			try
			{
				position = m_axPlayer.CurrentPositionInFrames;
				bRet = true;
			}

			catch(Exception e)
			{ReportError("Failed to get CurrentPositionFrames in ClipPlayerView - " + e.Message); position = -1;}

			return bRet;
		}

		// Set mark in without raising events / fcn for keyword window.
		private void InternalSetMarkIn(long newMarkIn)
		{
			try
			{
				// don't do anything unless position has actually changed.
				if (m_axPlayer.CurrentPositionInFrames != (int) newMarkIn)
				{
					m_axPlayer.CurrentPositionInFrames = (int) newMarkIn;
				}
			}
			catch (Exception e)
			{ReportError("Failed to get current position in InternalSetMarkIn() - " + e.Message); return;}

			ImageVideoTimeReference ivtr = null;
			if (GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
			{
				if (m_markInTemporalPoint != null)
				{
					m_markInTemporalPoint = null;
				}
				m_markInTemporalPoint = ivtr.TemporalPoint;
				m_markinTime.Text = FrameToTimecode(ivtr.TemporalPoint.Samples);
				m_markInImage = (Bitmap)ivtr.ThumbnailImage;
				if (OnMarkInChanged != null)
				{
					OnMarkInChanged(ivtr);
				}
				// Make sure our media always has mark out after mark in.
				if (m_markOutTemporalPoint != null && m_markOutTemporalPoint.Samples < m_markInTemporalPoint.Samples)
				{
					MarkOutChanged();
				}
			}
		}

		private void AutoMark()
		{
			ImageVideoTimeReference ivtr;
			if (!GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
				return;

			if ( OnAutoMark != null )
			{
				OnAutoMark(ivtr);
			}
		}

		private void MarkInChanged()
		{
			// Get image video time reference of the current frame if it is available,
			// return if it is not.
			ImageVideoTimeReference ivtr = null;
			if (GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
			{
				if (m_markInTemporalPoint != null)
				{
					m_markInTemporalPoint = null;
				}

				m_markInTemporalPoint = ivtr.TemporalPoint;
				m_markinTime.Text = FrameToTimecode(ivtr.TemporalPoint.Samples);
				m_markInImage = (Bitmap)ivtr.ThumbnailImage;
				m_seekbar.MarkIn = m_markInTemporalPoint.Samples;

				if (OnMarkInChanged != null)
				{
					OnMarkInChanged(ivtr);
				}
				// Make sure our media always has mark out after mark in.
				if (m_markOutTemporalPoint != null && m_markOutTemporalPoint.Samples < m_markInTemporalPoint.Samples)
				{
					MarkOutChanged();
				}
			}
			else
			{
				// Bug 870: Even if Mark In at the moment is disabled, still need to check
				// if Mark Out is behind Mark In, in which case we should start managing Mark In instead.
				if (this.m_markOutTemporalPoint != null &&
					m_markOutTemporalPoint.Samples < m_markInTemporalPoint.Samples)
				{
					MarkOutChanged();
				}
			}
		}
	
		private void MarkOutChanged()
		{
			VideoTimeReference vtr = null;
			if (GetVideoTimeReferenceOfCurrentFrame(true, out vtr))
			{
				if (m_markOutTemporalPoint != null)
				{
					m_markOutTemporalPoint = null;
				}


				m_markOutTemporalPoint = vtr.TemporalPoint;
				m_markoutTime.Text = FrameToTimecode(vtr.TemporalPoint.Samples);
				m_seekbar.MarkOut = m_markOutTemporalPoint.Samples;

				if (OnMarkOutChanged != null)
				{
					OnMarkOutChanged(vtr);
				}
				// Make sure our media always has mark out after mark in.
				if (m_markInTemporalPoint != null && m_markInTemporalPoint.Samples > m_markOutTemporalPoint.Samples)
					MarkInChanged();

			}
			else
			{
				// Bug 870: Even if Mark Out at the moment is disabled, still need to check
				// if Mark In is greater than Mark Out, in which case we should start
				// managing Mark Out instead.
				if (this.m_markInTemporalPoint != null &&
					m_markInTemporalPoint.Samples > m_markOutTemporalPoint.Samples)
				{
					MarkInChanged();
				}
			}
		}

		private void AudioSettings()
		{
			AudioSettingsDialog dlg = new AudioSettingsDialog();

			if (dlg != null && m_axPlayer != null)
			{
				int nCurVolume = m_axPlayer.Volume;
				int nCurBalance = m_axPlayer.Balance;

				dlg.Volume = nCurVolume;
				dlg.Balance = nCurBalance;

				// Position in the center of the clipplayer
				int nLeft = ((this.Size.Width - dlg.Size.Width) / 2);
				int nTop = ((this.Size.Height - dlg.Size.Height) / 2);
				dlg.Location = this.PointToScreen(new System.Drawing.Point(nLeft, nTop));

				dlg.OnChangeBalance += new BalanceChangedHandler(dlg_OnChangeBalance);
				dlg.OnChangeVolume += new VolumeChangedHandler(dlg_OnChangeVolume);

				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					m_axPlayer.Volume = dlg.Volume;
					m_axPlayer.Balance = dlg.Balance;

					MAMUIPlugins.MAMUIShared.Settings.SettingsService.GetInstance().Serialize(PLAYER_BALANCE,
						dlg.Balance, false);

					MAMUIPlugins.MAMUIShared.Settings.SettingsService.GetInstance().Serialize(PLAYER_VOLUME,
						dlg.Volume, false);
				}
				else
				{
					m_axPlayer.Volume = nCurVolume;
					m_axPlayer.Balance = nCurBalance;
				}
			}

		}

		private void AddToStoryboard()
		{
			if (OnAddToStoryboard != null)
			{
				ImageVideoTimeReference ivtr = null;
				if (GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
				{
					OnAddToStoryboard(ivtr);
				}
			}
		}

		private void InsertKeyFrame()
		{
			if (OnInsertKeyFrame != null)
			{
				ImageVideoTimeReference ivtr = this.GetCurrentImageVideoTimeReference() as ImageVideoTimeReference;

				OnInsertKeyFrame(ivtr);
			}
		}

		private void AddKeyword()
		{
			if (OnAddKeyword != null && m_markInTemporalPoint != null && m_markOutTemporalPoint != null)
			{
				ImageVideoTimeReference markInReference = new ImageVideoTimeReference(m_proxyURI, m_markInTemporalPoint, m_markinTime.Text, m_markInImage, true);
				VideoTimeReference markOutReference = new VideoTimeReference(m_markOutTemporalPoint, m_markoutTime.Text);

				OnAddKeyword(markInReference, markOutReference);
			}
		}
				
		/// <summary>
		/// Gets the Playing value of the internal player
		/// </summary>
		private bool Playing
		{
			get
			{
				bool bPlaying = false;
				try
				{
					bPlaying = m_axPlayer.PlayState == (int)PlayState.Playing;
				}
				catch
				{
					bPlaying = false;
				}

				return bPlaying;
			}
		}
	

		/// <summary>
		/// Gets the Paused value of the internal player
		/// </summary>
		private bool Paused
		{
			get
			{
				bool bPaused = false;
				try
				{
					bPaused = m_axPlayer.PlayState == (int)PlayState.Paused;
				}
				catch
				{
					bPaused = false;
				}

				return bPaused;
			}

		}

		private bool GetImageVideoTimeReferenceOfCurrentFrame(bool markOut, out ImageVideoTimeReference ivtr)
		{
			bool bRet = false;
			// Determine current playstate
			bool resumePlayback = false;
			if (this.Playing && this.Pause())
			{
				resumePlayback = true;
			}

			VideoTimeReference vtr = null;

			if (GetVideoTimeReferenceOfCurrentFrame(markOut, out vtr))
			{
				Bitmap image = null;
				
				// Get image
				if (GetCurrentImage(out image))
				{
					try
					{
						ivtr = new ImageVideoTimeReference(m_proxyURI, vtr.TemporalPoint, vtr.TimecodeDisplayString, 
							image, false);
						bRet = true;
					}
					catch (Exception e)
					{
						ReportError("Failed to create new ImageVideoTimeReference - " + e.Message);
						ivtr = null;
					}

				}
				else
				{
					ivtr = null;
				}
			}
			else
			{
				ivtr = null;
			}

			// Return to normal playback.
			if (resumePlayback)
			{
				this.Play();
			}

			return bRet;
		}

		private bool GetCurrentImage(out Bitmap image)
		{
			bool bRet = false;
			long imageHandle = 0;
			
			try
			{
				m_axPlayer.GetCurrentImage(ref imageHandle);
			}
			catch (Exception e)
			{
				ReportError("Failed to get current image data in GetImageVideoTimeReferenceOfCurrentFrame() - " + e.Message);
				image = null;
			}
			
			if (imageHandle != 0)
			{
				// create the image from the handle
				image = Image.FromHbitmap((IntPtr)imageHandle);
				// delete the source bitmap handle
				DeleteObject((IntPtr)imageHandle);
				bRet = true;
			}
			else
			{
				image = null;
			}
			return bRet;
		}

		private bool ReportError(  string errorText )
		{
			bool bErrReported = false;

			Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService log = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance();
			if ( log != null )
			{
				log.LogDebugError(this, errorText );
				bErrReported = true;
			}

			return bErrReported;
		}

		private bool GetVideoTimeReferenceOfCurrentFrame(bool isMarkOut, out VideoTimeReference vtr)
		{
			// Determine current playstate
			bool resumePlayback = false;
			if (this.Playing)
			{
				if (this.Pause())
				{
					resumePlayback = true;
				}
			}
			
			int position = 0;
			try
			{
				position = m_axPlayer.CurrentPositionInFrames;
			}
			catch (Exception e)
			{
				ReportError("Failed to get current position data in GetVideoTimeReferenceOfCurrentFrame() - " + e.Message);
				vtr = null;
				return false;
			}

			if (isMarkOut)
			{
				position++;
			}

			TemporalPoint tp = new TemporalPoint((long)position, m_proxyURI.TemporalSegment.AbsoluteStart.SampleRate);
			string timecode = m_tcReader.GetTimeCode(position);

			try
			{
				vtr = new VideoTimeReference(tp, timecode);
			}
			catch (Exception e)
			{
				ReportError("Failed to create new VideoTimeReference - " + e.Message);
				vtr = null;
				return false;
			}

			// Return to normal playback.
			if (resumePlayback)
			{
				this.Play();
			}

			return true;
		}

		private void dlg_OnChangeVolume(int volume)
		{
			if (m_axPlayer != null)
			{
				m_axPlayer.Volume = volume;
			}
		}

		private void dlg_OnChangeBalance(int balance)
		{
			if (m_axPlayer != null)
			{
				m_axPlayer.Balance = balance;
			}
		}

		private void m_axPlayer_PlaystateChanged(object sender, AxClipPlayerLibrary._IClipPlayerEvents_PlaystateChangedEvent e)
		{
			if (!m_bUpdatePlayState) // don't perform logic if state change is controlled
			{
				return;
			}
			switch (e.state)
			{
				case (int)PLAY_STATE.State_Paused:
					UpdateCurrentPositionDisplay();
					CurrentPositionChanged("Paused");
					break;
				case (int)PLAY_STATE.State_Stopped:
					UpdateCurrentPositionDisplay();
					CurrentPositionChanged("Stopped");
					break;
				default:
					break;
			}
		}

		private void m_axPlayer_ReachedReverseBound(object sender, EventArgs e)
		{
			m_currentPositionUpdateTimer.Stop();
			UpdateCurrentPositionDisplay();
		}

		private void m_axPlayer_ReachedForwardBound(object sender, EventArgs e)
		{
			m_currentPositionUpdateTimer.Stop();
			UpdateCurrentPositionDisplay();
		}

		private void m_axPlayer_MediaComplete(object sender, System.EventArgs e)
		{
			if (m_axPlayer.IsUnderConstruction == 1 ||
				m_durationCropped ||
				(m_highResURI != null &&
				m_proxyURI != null &&
				m_bWasUnderConstruction &&
				m_highResURI.TemporalSegment.MaterialDuration > 
				m_proxyURI.TemporalSegment.MaterialDuration))
			{
				if ((DateTime.Now - m_lastLoad) >= TimeSpan.FromSeconds(5))
				{
					RefreshAndReload();
					this.Play();
				}
			}
			else
			{
				m_bWasUnderConstruction = false;
				m_currentPositionUpdateTimer.Stop();
				UpdateCurrentPositionDisplay();
			}
		}

		private void OnPlayerMouseButtonDown(object sender, AxClipPlayerLibrary._IClipPlayerEvents_MouseButtonDownEvent e)
		{
			// Give this control focus so the player can respond to mouse wheel events
			this.Focus();

			if (Control.MouseButtons == MouseButtons.Left)
			{
				BeginDragging();
			}
		}

		private void OnPlayerMouseMoveEvent(object sender, AxClipPlayerLibrary._IClipPlayerEvents_MouseMoveEvent e)
		{
			// Drags are started from the mouse down event, since there is no good event for
			// drag end (escape drop).
		}
		

		private void BeginDragging()
		{
			
			ExtendedDataObject dataObject = null;
			Bitmap image = null;

			if (MakeDragDataObject(out dataObject, out image) && image != null)
			{
				DragSource.DoDragDrop(dataObject, this,
					DragDropEffects.Copy,
					new Point(image.Width / 2, image.Height / 2),
					image.GetHbitmap(),
					System.Drawing.Color.Magenta);
			}
		}

		private void ClipPlayerView_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
		}

		private bool MakeDragDataObject(out ExtendedDataObject dataObject, out Bitmap thumbnail)
		{
			bool bRet = false;

			if (m_bMediaLoaded)
			{
				dataObject = new ExtendedDataObject();

				MakeStringDataObject(ref dataObject);

				ImageVideoTimeReference ivtr = null;
			
				if (this.GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
				{
					dataObject.SetData(DataFormats.Bitmap, ivtr.SourceImage);
					dataObject.SetData(typeof(ImageVideoTimeReference), ivtr);

					thumbnail = (Bitmap)ivtr.ThumbnailImage;
				}
				else
				{
					thumbnail = null;
				}
				bRet = true;
			}
			else
			{
				dataObject = null;
				thumbnail = null;
			}

			return bRet;
		}

		private bool MakeCopyDataObject(out ExtendedDataObject dataObject)
		{
			bool bRet = false;

			if (m_bMediaLoaded)
			{
				dataObject = new ExtendedDataObject();

				MakeStringDataObject(ref dataObject);

				ImageVideoTimeReference ivtr = null;
				if (GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
				{
					dataObject.SetData(DataFormats.Bitmap, ivtr.SourceImage);
					dataObject.SetData(typeof(ImageVideoTimeReference), ivtr);
				}
					

				bRet = true;
			}
			else
			{
				dataObject = null;
			}

			return bRet;

		}

		private void MakeStringDataObject(ref ExtendedDataObject dataObject)
		{
			System.Text.StringBuilder text = new StringBuilder();

			// process the filename into the string if we have it
			if (!String.IsNullOrEmpty(m_fileName))
			{
				// text for the file name header in clipboard, drag and drop data
				text.Append(Properties.Resources.clipboardData_FileName);
			}

			long pos = -1;
			string timeCode = null;
			bool color = false;

			if ( GetCurrentPositionTimeCode ( out pos, out timeCode ) )
			{
				// text for the time code header in clipboard, drag and drop data
				if (text.Length > 0) // seperate columns.
				{
					text.Append("\t");
				}
				text.AppendLine(Properties.Resources.clipboardData_Timecode);
				color = true;
			}
			else
			{
				text.AppendLine("");	// end the line anyways
			}

			if (!String.IsNullOrEmpty(m_fileName))
			{
				text.Append(m_fileName + ".mpg");
				if (color)
				{
					text.Append("\t");
				}
			}

			if (color)
			{
				text.AppendLine(timeCode);
			}
			else
			{
				text.AppendLine("");	// end the line anyways
			}

			dataObject.SetData(DataFormats.Text, text.ToString());
		}

		private void m_loopOnPlaybackBtn_Click(object sender, EventArgs e)
		{
			m_axPlayer.LoopPlay = (m_axPlayer.LoopPlay != 0) ? 0 : 1;
			m_loopOnPlaybackBtn.Toggle(m_axPlayer.LoopPlay > 0);
		}
		
		private void m_resetCTLBtn_Click(object sender, EventArgs e)
		{
			if (m_markInTemporalPoint == null || m_markOutTemporalPoint == null)
			{
				return;
			}

			// Set starting position of CTL track
			m_ctlTrackBtnTrackFrameStart = m_axPlayer.CurrentPositionInFrames;
			UpdateCurrentPositionDisplay();

			m_markinTime.Text = FrameToTimecode(m_markInTemporalPoint.Samples);
			m_markoutTime.Text = FrameToTimecode(m_markOutTemporalPoint.Samples);
		}

		private void m_ctlTrackBtn_Click(object sender, EventArgs e)
		{
			if (m_markInTemporalPoint == null || m_markOutTemporalPoint == null)
			{
				return;
			}
			m_ctlTrackBtnTrack = !m_ctlTrackBtnTrack;
			m_ctlTrackBtn.Toggle(m_ctlTrackBtnTrack);
			UpdateCurrentPositionDisplay();

			m_markinTime.Text = FrameToTimecode(m_markInTemporalPoint.Samples);
			m_markoutTime.Text = FrameToTimecode(m_markOutTemporalPoint.Samples);

			if (m_ctlTrackBtnTrack)
			{
				m_markinTime.ForeColor = System.Drawing.Color.FromArgb(255, 240, 59);
				m_markoutTime.ForeColor = System.Drawing.Color.FromArgb(255, 240, 59);
				m_progressTime.ForeColor = System.Drawing.Color.FromArgb(255, 240, 59);
			}
			else
			{
				m_markinTime.ForeColor = System.Drawing.Color.FromArgb(192, 125, 59);
				m_markoutTime.ForeColor = System.Drawing.Color.FromArgb(192, 125, 59);
				m_progressTime.ForeColor = System.Drawing.Color.FromArgb(192, 125, 59);
			}
		}

		private void m_markinTime_MouseClick(object sender, MouseEventArgs e)
		{
			// on left click go to MarkIn
			if ( e.Button == MouseButtons.Left ) 
			{
				SetCurrentPosition(m_markInTemporalPoint);
				CurrentPositionChanged("Mark-in timecode string clicked");
			}
		}

		private void m_markoutTime_MouseClick(object sender, MouseEventArgs e)
		{
			// on left click go to MarkOut
			if ( e.Button == MouseButtons.Left ) 
			{
				// Show the mark-out frame, not the encode-out frame.
				TemporalPoint showMarkOut = new TemporalPoint(m_markOutTemporalPoint.Samples -1, m_markOutTemporalPoint.SampleRate);
				SetCurrentPosition(showMarkOut);
				CurrentPositionChanged("Mark-out timecode string clicked");
			}
		}

		/// <summary>
		/// Convert SampleRate to an FPS constant - 1 = 25 fps, 2 = 29.97, 3 = 30
		/// </summary>
		/// <param name="sampleRate"></param>
		/// <returns></returns>
		private int SampleRateToFps(TemporalSampleRate sampleRate)
		{
			if (sampleRate.Equals(TemporalSampleRate.SR_25Hz))
			{
				return Timecode.FPS_50;
			}
			else if (sampleRate.Equals(TemporalSampleRate.SR_29_97Hz))
			{
				return Timecode.FPS_5994;
			}
			else if (sampleRate.Equals(TemporalSampleRate.SR_30Hz))
			{
				return Timecode.FPS_60;
			}
			else
			{
				return Timecode.FPS_UNDEF;
			}
		}

		private string FrameToTimecode(long frame)
		{
			if (m_ctlTrackBtnTrack)
			{
				bool isNegative = false;
				if ((frame - this.m_ctlTrackBtnTrackFrameStart) < 0)
				{
					isNegative = true;
				}

				// Time absolute in frames so we can convert to timecode
				Timecode tc = new Timecode((int)Math.Abs(frame - m_ctlTrackBtnTrackFrameStart), SampleRateToFps(m_proxyURI.TemporalSegment.AbsoluteStart.SampleRate));

				return (isNegative ? "-" : "") + tc.ToString();
			}
			else
			{
				return m_tcReader.GetTimeCode(frame);
			}
			
		}

		private TemporalPoint TimecodeToTemporalPoint(string timecode)
		{
			Timecode tc = new Timecode(timecode, SampleRateToFps(m_proxyURI.TemporalSegment.AbsoluteStart.SampleRate));

			return TimecodeToTemporalPoint(tc);
		}

		private TemporalPoint TimecodeToTemporalPoint(Timecode tc)
		{

			long frame = m_tcReader.FindTimecode(tc.GetFields()/2);

			if (frame == -1)
			{
				// tc not found
				throw new ArgumentException("Timecode could not be found");
			}
			return new TemporalPoint(
				new Timecode((int)frame,
				SampleRateToFps(m_proxyURI.TemporalSegment.AbsoluteStart.SampleRate)));
		}

		private void m_markoutTime_OnChangeTimecode(object timecode)
		{
			if (m_bMediaLoaded)
			{
				if (timecode is TemporalPoint)
				{
					SetMarkOut(timecode as TemporalPoint);
				}
				else if (timecode is string)
				{
					try
					{
						//Need to show the frame that is currently marked out, not the next frame.
						TemporalPoint tp = new TemporalPoint(TimecodeToTemporalPoint(timecode as string).Samples -1, m_markOutTemporalPoint.SampleRate);
						SetCurrentPosition(tp);
						MarkOutChanged();
					}
					catch
					{
						System.Media.SystemSounds.Beep.Play();
						m_markoutTime.Text = FrameToTimecode((GetMarkOut() as TemporalPoint).Samples);
					}
				}
			}
		}

		private void m_markinTime_OnChangeTimecode(object timecode)
		{
			if (m_bMediaLoaded)
			{
				if (timecode is TemporalPoint)
				{
					SetMarkIn(timecode as TemporalPoint);
				}
				else if (timecode is string)
				{
					try
					{
						SetCurrentPosition(TimecodeToTemporalPoint(timecode as string));
						MarkInChanged();
					}
					catch
					{
						System.Media.SystemSounds.Beep.Play();
						m_markinTime.Text = FrameToTimecode((GetMarkIn() as TemporalPoint).Samples);
					}

				}
			}
		}

		private void m_progressTime_OnChangeTimecode(Object timecode)
		{
			if (m_bMediaLoaded)
			{
				if (timecode is TemporalPoint)
				{
					SetCurrentPosition(timecode as TemporalPoint);
				}
				else if (timecode is string)
				{
					try
					{
						SetCurrentPosition(TimecodeToTemporalPoint(timecode as string));
					}
					catch
					{
						System.Media.SystemSounds.Beep.Play();
						m_progressTime.Text = FrameToTimecode((GetCurrentPosition() as TemporalPoint).Samples);
					}
				}
			}
		}

		/// <summary>
		/// Builds the context menu according to the current state of the player.
		/// </summary>
		private bool BuildContextMenu(bool bUpdateKeyboardShortcuts)
		{
			// Update the menu item states only
			m_contextMenu.Items.Clear();

			m_assetMenu.EnableTimeRange(m_markInTemporalPoint, m_markOutTemporalPoint);

			if (m_highResURI != null)
			{
				m_assetMenu.SetAssets(new Minerex.MediaFrame.Asset.AssetInfo[]{new Minerex.MediaFrame.Asset.AssetInfo(m_highResURI)});
			}

			if (m_bMediaLoaded)
			{
				ToolStripMenuItem item;
				

				// Mark in
				{
					item = null;
					item = (ToolStripMenuItem)m_contextMenu.Items.Add(Properties.Resources.contextMenu_SetAsMarkIn);
					item.Name = "menuItem_SetMarkIn";
					item.Tag = MenuGroups.View;
					item.Click += new System.EventHandler(this.MarkIn_Click);
					MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.MarkIn, item);
					item.ImageIndex = ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImageIndex(ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.MarkIn);
				}

				// Mark out
				{
					item = null;
					item = (ToolStripMenuItem)m_contextMenu.Items.Add(Properties.Resources.contextMenu_SetAsMarkOut);
					item.Name = "menuItem_MarkOut";
					item.Tag = MenuGroups.View;
					item.Click += new System.EventHandler(this.MarkOut_Click);
					MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.MarkOut, item);
					item.ImageIndex = ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImageIndex(ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.MarkOut);
				}

				m_contextMenu.Items.Add(new ToolStripSeparator());

				// set thumbnail
				{
					item = null;
					item = (ToolStripMenuItem)m_contextMenu.Items.Add(Properties.Resources.contextMenu_SetAsThumbnail);
					item.Name = "menuItem_SetAsThumbnail";
					item.Tag = MenuGroups.View;
					item.Click += new System.EventHandler(this.SetThumbnail_Click);
					item.Enabled = UserHasBrowseLoggingRole && m_proxyURI.IsLocal;

				}

				// Add Keyword
				{
					item = null;
					item = (ToolStripMenuItem)m_contextMenu.Items.Add(Properties.Resources.contextMenu_AddKeyword);
					item.Name = "menuItem_AddKeyword";
					item.Tag = MenuGroups.View;
					item.Click += new System.EventHandler(this.AddKeyword_Click);
					MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.CreateKeyword, item);
					item.ImageIndex = ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImageIndex(ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Keyword);
					item.Enabled = UserHasBrowseLoggingRole && m_proxyURI.IsLocal;
				}

				// Add Keyframe
				{
					item = null;

					item = (ToolStripMenuItem)m_contextMenu.Items.Add(Properties.Resources.contextMenu_AddKeyframe);
					item.Name = "menuItem_AddKeyframe";
					item.Tag = MenuGroups.View;
					item.Click += new System.EventHandler(this.AddKeyframe_Click);
					MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_AddKeyFrame, item);
					item.ImageIndex = ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImageIndex(ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Keyframe);
					item.Enabled = UserHasBrowseLoggingRole && m_proxyURI.IsLocal;
				}

				// Automark Keyword
				{
					item = null;

					item = (ToolStripMenuItem)m_contextMenu.Items.Add(Properties.Resources.contextMenu_AutoMarkKeyword);
					item.Name = "menuItem_AutoMarkKeyword";
					item.Tag = MenuGroups.View;
					item.Click += new System.EventHandler(this.AutoMarkKeyword_Click);
					MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_AutoMark, item);
					item.ImageIndex = ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImageIndex(ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.AutoMarkKeyword);
					item.Enabled = UserHasBrowseLoggingRole && m_proxyURI.IsLocal;

				}

				// Add to Storyboard
				if (m_bShowStoryboardMenuItems == true)
				{
					item = null;

					item = (ToolStripMenuItem)m_contextMenu.Items.Add(Properties.Resources.contextMenu_AddToStoryboard);
					item.Name = "menuItem_AddToStoryboard";
					item.Tag = MenuGroups.View;
					item.Click += new System.EventHandler(this.AddToStoryboard_Click);
					MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.AddToStoryboard, item);
					item.Enabled = UserHasBrowseLoggingRole && m_proxyURI.IsLocal;
				}

				m_contextMenu.Items.Add(new ToolStripSeparator());

				// Position before adding / updating asset menus below
				int posBeforeAssetMenuItems = m_contextMenu.Items.Count;

				if (m_highResURI != null)
				{
					if (bUpdateKeyboardShortcuts)
					{
						// Also updates all menus
						m_contextMenu.Items.AddRange(m_assetMenu.ToolStripItemsForKeyboardShortcuts);
					}
					else
					{
						m_contextMenu.Items.AddRange(m_assetMenu.ToolStripItems);	
					}
				}
				else
				{
					// copy to clipboard
					// ALERT! - if you change the clipboard format you must updated the CopyClipMenuItem so that windows
					// will work to paste external text from the bydefault clipboard spot.
					item = null;

					item = (ToolStripMenuItem)m_contextMenu.Items.Add(Properties.Resources.contextMenu_CopyToClipboard);
					item.Name = "menuItem_CopyToClipboard";
					item.Tag = MenuGroups.View;
					item.Click += new System.EventHandler(this.Copy_Click);
					MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Copy, item);
					item.ImageIndex = ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImageIndex(ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Copy);
				}

				// Seperator item, if required for asset menu items and audio settings menu
				if (posBeforeAssetMenuItems < m_contextMenu.Items.Count)
				{
					m_contextMenu.Items.Add(new ToolStripSeparator());
				}

				// Audio Settings
				{
					item = null;

					item = (ToolStripMenuItem)m_contextMenu.Items.Add(Properties.Resources.contextMenu_AudioSettings);
					item.Name = "menuItem_AudioSettings";
					// send action group to fileMenuBar
					item.Tag = MenuGroups.Actions;
					item.Click += new System.EventHandler(this.AudioSettings_Click);
					MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.AudioSettings, item);
					item.ImageIndex = ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImageIndex(ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Audio);
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Handles mouse up to pop up context menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ClipPlayerView_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				m_contextMenu.Show(Control.MousePosition);
			}
		}

		private void OnPlayerMouseButtonUp(object sender, AxClipPlayerLibrary._IClipPlayerEvents_MouseButtonUpEvent e)
		{
			if (e.button == 2)
			{
				m_contextMenu.Show(Control.MousePosition);
			}
		}

		/// <summary>
		/// Handles opening control to disallow context menu popping up for edit events to left and right of the
		/// top aplha area
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_contextMenu_Opening(object sender, CancelEventArgs e)
		{
			int nControlHeight = this.ClientRectangle.Height - m_bottomBig.Height;
			int leftBorder = m_topLeft.Width;
			int topBorder = m_top.Height - 8;
			int nWidth = this.ClientRectangle.Width - m_topRight.Width - m_topLeft.Width;
			int nHeight = nControlHeight - m_top.Height + 12;
			Rectangle rectOpEdit = new Rectangle(leftBorder, topBorder, nWidth, nHeight);
			if (rectOpEdit.Contains(this.PointToClient(Control.MousePosition)))// TRUE:  in edit region
			{
				e.Cancel = !BuildContextMenu(false);
			}
			else // we cant open menu for this point in click calc
			{
				e.Cancel = true;
			}
		}

		private void m_recordStatusUpdateTimer_Tick(object sender, EventArgs e)
		{
			// Needs protection in ICs etc
			try
			{
				if (m_axPlayer.IsUnderConstruction == 1)
				{
					m_recordIndicator.Recording = true;
					m_bWasUnderConstruction = true;
				}
				else
				{
					m_recordIndicator.Recording = false;
				}
			}
			catch
			{
				m_recordIndicator.Recording = false;
			}
		}

		#region Control window processing - ickey interface for mediaframe client application without full ui loaded.
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			int lParam;

			switch (m.Msg)
			{
				case 0x0014: // WM_ERASEBKGND
					m.Result = (IntPtr)1; // eat the message
					return;
				case 0x8001:
					try
					{
						m_axPlayer.JogForward(1);
						UpdateCurrentPositionDisplay();
					}
					catch (Exception) {}
					return;
				case 0x8002:
					try
					{
						m_axPlayer.JogBack(1);
						UpdateCurrentPositionDisplay();
					}
					catch (Exception) {}
					return;
				// shuttle and steps commands
				case 0x0319: // WM_APPCOMMAND
					lParam = ((int) m.LParam >> 16);
					switch (lParam)
					{
						case 14:	// play / pause
							if (m_axPlayer.PlayState == (int)PlayState.Paused || m_axPlayer.PlayState == (int)PlayState.Stopped)
							{
								this.Play();
							}
							else
							{
								this.Pause();
							}
							return;
						case 13:	// stop
							this.Pause();
							return;
						case 0x100A :	// shuttle forward 
							PostMessage (Handle, 0x8001, 0,0 );
							return;
						case 0x1009 :	// shuttle backwards
							PostMessage (Handle, 0x8002, 0,0 );
							return;
						case 11:	// next track - go to end
							m_axPlayer.CurrentPositionInFrames = (int)(m_startFrame + m_durationFrames);
							UpdateCurrentPositionDisplay();
							return;
						case 12:	// previous track - go to start
							m_axPlayer.CurrentPositionInFrames = (int)m_startFrame;
							UpdateCurrentPositionDisplay();
							return;
						case 3:
							return;
					}
					break;
			}

			if (m_bEnableActiveXKeyStrokeProcessing &&
				m.Msg == 0x0101 && // WM_KEYUP 
				ProcessKey((Keys)(int)m.WParam))
			{
				return;	// We handled this key, don't process it any further.
			}

			base.WndProc(ref m);
		}

		private void PositionVideo()
		{
			int nControlHeight = this.ClientRectangle.Height - m_bottomBig.Height;
			int x = m_topLeft.Width;
			int y = m_top.Height - 8;
			int w = this.ClientRectangle.Width - m_topRight.Width - m_topLeft.Width;
			int h = nControlHeight - m_top.Height + 12;

			try
			{
				m_axPlayer.CalcPreferredPositionAndSize(ref x, ref y, ref w, ref h);
			}
			catch
			{
					w = 0;
					h = 0;
			}

			if (w == 0 || h == 0)
			{
				// Don't do anything further, the control is simply too small to draw
				m_axPlayer.Visible = false;
				return;
			}
			else
			{
				m_axPlayer.Visible = true;
			}

			m_axPlayer.Location = new System.Drawing.Point(x, y);
			m_axPlayer.Size = new System.Drawing.Size(w, h);

			try
			{
				m_axPlayer.SetWindowPosition(m_axPlayer.Location.X, m_axPlayer.Location.Y, m_axPlayer.Size.Width, m_axPlayer.Size.Height);
			}
			catch
			{}
		}

		#endregion

		#region Control layout - resize fcns.
		private void DrawTransportArea(Rectangle rect)
		{
			// Transport buttons layout

			// Mandatory - pause, stop, play from start
			// Optional - jog 1/10 back, rewind, ctlable, reset ctl, (fastfwd + jog 1/10 fwd) - all on the far side

			// Compute the mandatory layout firstly

			// Played from start button position
			m_playBtn.Location = new System.Drawing.Point(rect.Left + rect.Width / 2 - m_playBtn.Width / 2, rect.Top);
			m_stopBtn.Location = new System.Drawing.Point(rect.Left + rect.Width / 2 + m_playBtn.Width / 2 + 16, rect.Top);
			m_playFromStartBtn.Location = new System.Drawing.Point(rect.Left + rect.Width / 2 - (m_playBtn.Width / 2 + m_playFromStartBtn.Width) - 15, rect.Top);
			
			// Already know where we want to put the fast forward to if it is visible.
			int fastFwdBtnPosX = m_stopBtn.Right + 16;
			int rewindBtnPosX = m_playFromStartBtn.Left - 16;

			// Positioning variable - top of the optional buttons.
			int buttonTop = (m_playBtn.Height - m_fastFwdBtn.Height) / 2;

			int layoutResetParam = 0;

			// decide which buttons will be visible //
			if (rect.Width <= 280) // This is a hardcoded minimum width
			{
				m_fastFwdBtn.Visible = false;
				m_rewindBtn.Visible = false;
				m_resetCTLBtn.Visible = false;
				m_ctlTrackBtn.Visible = false;
				m_reloadBtn.Visible = false;
				m_loopOnPlaybackBtn.Visible = false;
				m_jog1BackBtn.Visible = false;
				m_jog1FwdBtn.Visible = false;
				m_jog10FwdBtn.Visible = false;
				m_jog10BackBtn.Visible = false;
				layoutResetParam = 280;
			}
			else if (rect.Width <= 355)
			{
				m_resetCTLBtn.Location = new System.Drawing.Point(m_playFromStartBtn.Left - 32 - m_resetCTLBtn.Width, rect.Top + 6);
				m_ctlTrackBtn.Location = new System.Drawing.Point(m_resetCTLBtn.Left - 2 - m_ctlTrackBtn.Width, rect.Top + 6);
				m_reloadBtn.Location = new System.Drawing.Point(m_stopBtn.Right + 32, rect.Top + 6);
				m_loopOnPlaybackBtn.Location = new System.Drawing.Point(m_reloadBtn.Right + 2, rect.Top + 6);
				m_fastFwdBtn.Visible = false;
				m_rewindBtn.Visible = false;
				m_resetCTLBtn.Visible = true;
				m_ctlTrackBtn.Visible = true;
				m_reloadBtn.Visible = true;
				m_loopOnPlaybackBtn.Visible = true;
				m_jog1BackBtn.Visible = false;
				m_jog1FwdBtn.Visible = false;
				m_jog10FwdBtn.Visible = false;
				m_jog10BackBtn.Visible = false;
				layoutResetParam = 355;
			}
			else if (rect.Width <= 525)
			{
				m_fastFwdBtn.Location = new System.Drawing.Point(fastFwdBtnPosX, rect.Top + buttonTop);
				m_rewindBtn.Location = new System.Drawing.Point(rewindBtnPosX - m_rewindBtn.Width, rect.Top + buttonTop);
				m_resetCTLBtn.Location = new System.Drawing.Point(m_rewindBtn.Left - 32 - m_resetCTLBtn.Width, rect.Top + 6);
				m_ctlTrackBtn.Location = new System.Drawing.Point(m_resetCTLBtn.Left - 2 - m_ctlTrackBtn.Width, rect.Top + 6);
				m_reloadBtn.Location = new System.Drawing.Point(m_fastFwdBtn.Right + 32, rect.Top + 6);
				m_loopOnPlaybackBtn.Location = new System.Drawing.Point(m_reloadBtn.Right + 2, rect.Top + 6 );
				m_fastFwdBtn.Visible = true;
				m_rewindBtn.Visible = true;
				m_resetCTLBtn.Visible = true;
				m_ctlTrackBtn.Visible = true;
				m_reloadBtn.Visible = true;
				m_loopOnPlaybackBtn.Visible = true;
				m_jog1BackBtn.Visible = false;
				m_jog1FwdBtn.Visible = false;
				m_jog10FwdBtn.Visible = false;
				m_jog10BackBtn.Visible = false;
				layoutResetParam = 525;
			}	
			else if (rect.Width > 525)
			{
				m_fastFwdBtn.Location = new System.Drawing.Point(fastFwdBtnPosX, rect.Top + buttonTop);
				m_rewindBtn.Location = new System.Drawing.Point(rewindBtnPosX - m_rewindBtn.Width, rect.Top + buttonTop);
				m_jog10FwdBtn.Location = new System.Drawing.Point(m_fastFwdBtn.Right + 16, rect.Top + buttonTop);
				m_jog10BackBtn.Location = new System.Drawing.Point(m_rewindBtn.Left - m_jog10BackBtn.Width - 15, rect.Top + buttonTop);
				m_jog1FwdBtn.Location = new System.Drawing.Point(m_jog10FwdBtn.Right + 16, rect.Top + buttonTop);
				m_jog1BackBtn.Location = new System.Drawing.Point(m_jog10BackBtn.Left - m_jog1BackBtn.Width - 15, rect.Top + buttonTop);
				m_resetCTLBtn.Location = new System.Drawing.Point(m_jog1BackBtn.Left - 32 - m_resetCTLBtn.Width, rect.Top + 6);
				m_ctlTrackBtn.Location = new System.Drawing.Point(m_resetCTLBtn.Left - 2 - m_ctlTrackBtn.Width, rect.Top + 6);
				m_reloadBtn.Location = new System.Drawing.Point(m_jog1FwdBtn.Right + 32, rect.Top + 6);
				m_loopOnPlaybackBtn.Location = new System.Drawing.Point(m_reloadBtn.Right + 2, rect.Top + 6);
				m_jog1BackBtn.Visible = true;
				m_jog1FwdBtn.Visible = true;
				m_jog10FwdBtn.Visible = true;
				m_jog10BackBtn.Visible = true;
				m_fastFwdBtn.Visible = true;
				m_rewindBtn.Visible = true;
				m_resetCTLBtn.Visible = true;
				m_ctlTrackBtn.Visible = true;
				m_reloadBtn.Visible = true;
				m_loopOnPlaybackBtn.Visible = true;
				layoutResetParam = int.MaxValue;
			}

			// Do we need to reset all the controls if we resized from one part of a layout to a new part of a layout?
			// When this happens when we tested, the buttons would be drawn with the background white.
			if (m_lastTransportAreaSizeRange != layoutResetParam)
			{
				m_playBtn.ResetBackgroundCache();
				m_stopBtn.ResetBackgroundCache();
				m_playFromStartBtn.ResetBackgroundCache();
				m_fastFwdBtn.ResetBackgroundCache();
				m_rewindBtn.ResetBackgroundCache();
				m_jog10BackBtn.ResetBackgroundCache();
				m_jog10FwdBtn.ResetBackgroundCache();
				m_jog1BackBtn.ResetBackgroundCache();
				m_jog1FwdBtn.ResetBackgroundCache();

				m_lastTransportAreaSizeRange = layoutResetParam;
			}
			
		}

		private void DrawControlArea0(Rectangle rect)
		{
			// Progress time
			m_progressTime.Location = new System.Drawing.Point(rect.Left + rect.Width / 2 - m_progressTime.Width / 2, 
				rect.Top + rect.Height / 2 - m_progressTime.Height / 2);

			// Record indicator
			m_recordIndicator.Location = new System.Drawing.Point(rect.Right - 15, rect.Top);
			m_recordIndicator.Visible = true;

		}

		private void DrawControlArea1(Rectangle rect)
		{
			// Seekbar
			m_seekbar.Bounds = new System.Drawing.Rectangle(rect.Left + 8, rect.Top + rect.Height / 2 - m_seekbar.Height / 2, rect.Width - 16, m_seekbar.Height);
		}

		private void DrawControlArea2(Rectangle rect)
		{
			// Check how wide the remaining area is, if we have space for all
			// objects (fit all)
			int scrubBarWidth = 157;
			int buttonSpacing = 4;

			if (rect.Width > scrubBarWidth + m_markOutBtn.Width + m_markInBtn.Width + m_markoutTime.Width + m_markinTime.Width + 4 * buttonSpacing)
			{
				// Left-right refers generally to timecode limits.
				// MarkIn/MarkOut - not markin/markout time, referring to the buttons to set markin/markout.

				// ScrubBar
				m_scrubBar.Bounds = new Rectangle(rect.Left + rect.Width / 2 - scrubBarWidth /2, 
					rect.Top + rect.Height / 2 - m_scrubBar.Height / 2,
					scrubBarWidth,
					m_scrubBar.Height);

				
				m_markOutBtn.Location = new System.Drawing.Point(m_scrubBar.Right + buttonSpacing, rect.Top + rect.Height / 2 - m_markOutBtn.Height / 2);
				m_markInBtn.Location = new System.Drawing.Point(m_scrubBar.Left - m_markInBtn.Width - buttonSpacing, rect.Top + rect.Height / 2 - m_markInBtn.Height / 2);
				m_markoutTime.Location = new System.Drawing.Point(m_markOutBtn.Right + buttonSpacing, rect.Top + rect.Height / 2 - m_markoutTime.Height / 2);
				m_markinTime.Location = new System.Drawing.Point(m_markInBtn.Left - m_markinTime.Width - buttonSpacing, rect.Top + rect.Height / 2 - m_markinTime.Height / 2);

				m_markOutBtn.Visible = true;
				m_markInBtn.Visible = true;
				m_markoutTime.Visible = true;
				m_markinTime.Visible = true;
			}
			else if (rect.Width > 300) // If we're wider than 300px, we can display mark in/out buttons and min/max timecodes.
			{
				// Position and size mark timecodes, the scrub bar fills the space between.
				m_markinTime.Location = new System.Drawing.Point(rect.Left, rect.Top + rect.Height / 2 - m_markinTime.Height / 2);
				m_markInBtn.Location = new System.Drawing.Point(rect.Left + m_markinTime.Width + buttonSpacing, rect.Top + rect.Height / 2 - m_markInBtn.Height / 2);
				m_markoutTime.Location = new System.Drawing.Point(rect.Right - m_markoutTime.Width, rect.Top + rect.Height / 2 - m_markoutTime.Height / 2);
				m_markOutBtn.Location = new System.Drawing.Point(m_markoutTime.Left - m_markOutBtn.Width - buttonSpacing, rect.Top + rect.Height / 2 - m_markOutBtn.Height / 2);

				m_scrubBar.Bounds = new System.Drawing.Rectangle(m_markInBtn.Right + buttonSpacing, rect.Top + rect.Height / 2 - m_scrubBar.Height / 2,
					m_markOutBtn.Left - buttonSpacing - (m_markInBtn.Right + buttonSpacing), m_scrubBar.Height);

					m_markOutBtn.Visible = true;
					m_markInBtn.Visible = true;
					m_markoutTime.Visible = true;
					m_markinTime.Visible = true;


			}
			else // We're getting really small, so just hide the spin boxes and do a center align scrub bar
			{
				m_markOutBtn.Visible = false;
				m_markInBtn.Visible = false;
				m_markoutTime.Visible = false;
				m_markinTime.Visible = false;
				m_scrubBar.Bounds = new System.Drawing.Rectangle(rect.Left + rect.Width / 2 - scrubBarWidth / 2, 
					rect.Top + rect.Height / 2 - m_scrubBar.Height / 2 - 2, 
					scrubBarWidth, 
					m_scrubBar.Height);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// Transport area rectangle
			Rectangle transportAreaRect = new Rectangle(m_bottomLeftLeft.Width + 2, this.ClientRectangle.Bottom - m_playBtn.Height - 16, 
				this.ClientRectangle.Right - m_bottomRightRight.Width - m_bottomLeftLeft.Width - 4,
				m_playBtn.Height); // Hardcoded height because of the raised play button

			DrawTransportArea(transportAreaRect);

			// Control area 0 rectangle
			Rectangle controlRect0 = new Rectangle(m_bottomLeftLeft.Width + 2, this.ClientRectangle.Bottom - m_playBtn.Height - m_progressTime.Height - 24,
				this.ClientRectangle.Right - m_bottomRightRight.Width - m_bottomLeftLeft.Width - 4,
				m_progressTime.Height);
			
			DrawControlArea0(controlRect0);

			// Control area 1 rectangle
			Rectangle controlRect1 = new Rectangle(8,this.ClientRectangle.Bottom - m_playBtn.Height - m_progressTime.Height - m_seekbar.Height - 30,
					this.ClientRectangle.Width - 16, m_seekbar.Height);
			DrawControlArea1(controlRect1);

			// Control area 2 rectangle
			Rectangle controlRect2 = new Rectangle(m_bottomLeftLeft.Width + 2, this.ClientRectangle.Bottom - m_bottomBig.Height + 4,
				this.ClientRectangle.Right - m_bottomRightRight.Width - m_bottomLeftLeft.Width - 4, m_playBtn.Height);
			DrawControlArea2(controlRect2);

			// Position video
			PositionVideo();

			// Finished
			base.OnSizeChanged(e);
		}
		#endregion

		#region Control painting

		private void PaintSkin(Graphics g)
		{
			int bottomLeftLeftWidth = m_topLeft.Width;
			int bottomRightRightX =  this.ClientRectangle.Width - m_topRight.Width;

			Image bottomBarCenter = m_bottomBig;

			if (this.ClientRectangle.Right - m_bottomRightRight.Width - m_bottomLeftLeft.Width - 4 <= 525)
			{
				bottomBarCenter = m_bottomMedium;
			}
			if (this.ClientRectangle.Right - m_bottomRightRight.Width - m_bottomLeftLeft.Width - 4 <= 355)
			{
				bottomBarCenter = m_bottomSmall;
			}
			TextureBrush backTextureBrush = new TextureBrush(m_bg);
			try
			{
				backTextureBrush.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
				g.FillRectangle(backTextureBrush, 2, 2, this.ClientRectangle.Width - 4, this.ClientRectangle.Height - bottomBarCenter.Height + 4);// Leave some edges for smoothing
			}
			finally
			{
				if (backTextureBrush != null)
				{
					backTextureBrush.Dispose();
				}
			}
			
			SolidBrush bottomBrush = new SolidBrush(Color.FromArgb(150, 150, 150));
			try
			{
				// Need a little more height so we cover itself whenever it scales.
				g.FillRectangle(bottomBrush,
					m_bottomLeftLeft.Width,
					this.ClientRectangle.Height - bottomBarCenter.Height + 4,
					this.ClientRectangle.Width - m_bottomRightRight.Width - m_bottomLeftLeft.Width,
					bottomBarCenter.Height + 4);
			}
			finally
			{
				if (bottomBrush != null)
				{
					bottomBrush.Dispose();
				}
			}



			// Draw five alpha'ed components
			// Top left corner
			ImageDraw.DrawImageAt(g, m_topLeft, new Point(0,0));
			// Top right corner
			ImageDraw.DrawImageAt(g, m_topRight, new Point(bottomRightRightX,0));
			// Top middle
			ImageDraw.DrawImageAt(g, m_top, new Point(bottomLeftLeftWidth,0), new Size(bottomRightRightX - bottomLeftLeftWidth, m_top.Height));
			// Bottom left corner
			ImageDraw.DrawImageAt(g, m_bottomLeftLeft, new System.Drawing.Point(0, this.ClientRectangle.Height - m_bottomScaleable.Height));
			// Bottom right corner
			ImageDraw.DrawImageAt(g, m_bottomRightRight, new Point(bottomRightRightX, this.ClientRectangle.Height - m_bottomScaleable.Height));
			{
				// Bottom middle
				int bottomPartWidth = this.ClientRectangle.Width / 2 - bottomBarCenter.Width / 2;	// Left / right scalable bottom area
				int bottomPartMiddleStartX = bottomPartWidth + bottomBarCenter.Width; // X-position of the right scalable bubble
				ImageDraw.DrawImageAt(g, bottomBarCenter, new Point(bottomPartWidth, this.ClientRectangle.Height - bottomBarCenter.Height), bottomBarCenter.Size);

				// Compensating for black edges on the left and right
				ImageDraw.DrawCroppedImageAt(g, m_bottomScaleable, new Rectangle(m_bottomScaleable.Width - (bottomPartWidth - bottomLeftLeftWidth), 0, (bottomPartWidth - bottomLeftLeftWidth), bottomBarCenter.Height), 
					new Point(bottomLeftLeftWidth, this.ClientRectangle.Height - bottomBarCenter.Height),
					new Size((bottomPartWidth - bottomLeftLeftWidth), bottomBarCenter.Height));

				// Left shadow layer
				ImageDraw.DrawImageAt(g, m_alphaLayerLeft,
					new Point(bottomLeftLeftWidth, this.ClientRectangle.Height - bottomBarCenter.Height + 6));

					ImageDraw.DrawCroppedImageAt(g, m_bottomScaleable, new Rectangle(0,0,bottomRightRightX - bottomPartMiddleStartX, bottomBarCenter.Height), 
						new Point(bottomPartMiddleStartX, this.ClientRectangle.Height - bottomBarCenter.Height), 
						new Size(bottomRightRightX - bottomPartMiddleStartX, bottomBarCenter.Height));

				// Right shadow layer
				ImageDraw.DrawImageAt(g, m_alphaLayerRight,
					new Point(bottomRightRightX - m_alphaLayerRight.Width, 
					this.ClientRectangle.Height - bottomBarCenter.Height + 6));



				// Left-middle-right screen
				ImageDraw.DrawImageAt(g, m_screenLeft,
					new Point(0, m_topLeft.Height),
					new Size(m_screenLeft.Width, this.ClientRectangle.Height - bottomBarCenter.Height - m_top.Height));

				ImageDraw.DrawImageAt(g, m_screenRight,
					new Point(bottomRightRightX, m_topRight.Height),
					new Size(m_screenRight.Width, this.ClientRectangle.Height - bottomBarCenter.Height - m_top.Height));

			}
		}

		// Entry in the painting chain
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Paint the embedded part first, so that all other controls
			// that is children of this control is painted on top of the
			// embedded parts.
			PaintSkin(e.Graphics);

			base.OnPaint(e);
		}
		#endregion

		#region Seekbar events
		private void m_seekbar_ValueChanged(object sender, System.EventArgs e)
		{
			// No change
		}

		// Internal userControl events
		private void m_seekbar_Scroll(object sender, bool complete)
		{
			if (m_axPlayer != null)
			{
				try
				{	
					m_bUpdatePlayState = false;
					m_axPlayer.Pause();
					m_currentPositionUpdateTimer.Stop();
				}
				finally
				{
					m_bUpdatePlayState = true;
				}

				m_progressTime.Text = FrameToTimecode(m_seekbar.Value);
				m_progressTime.Refresh();
				try
				{
					m_axPlayer.CurrentPositionInFrames = (int)m_seekbar.Value;

					if (complete)
					{
						// We've stopped using the seekbar, so now we raise the
						// 'current position' changed event.
							this.CurrentPositionChanged("Seekbar scroll.");
					}
				}
				catch (Exception e)
				{
					Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService log = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance();
					log.LogDebugError(this, "Failed to set current clip player position from seekbar scroll - " + e.Message);
				}
			}
		}

		private void m_seekbar_MarkInChanging(object sender,	System.EventArgs e)
		{
			// save position only once
			if (!m_bMiMoChanging)
			{
				m_bMiMoChanging = true;
				// what was the current play position before we changed it?
				m_curPosToRestoreAfterMiMoChanged = m_axPlayer.CurrentPositionInFrames;

				// Pause
				if (m_axPlayer.PlayState == (int)PlayState.Playing)
				{
					m_bResumePlaybackAfterMiMoChanged = true;

					this.Pause();
				}
				else
				{
					m_bResumePlaybackAfterMiMoChanged = false;
				}
			}

			m_markinTime.Text = FrameToTimecode(m_seekbar.MarkIn);
			m_markinTime.Refresh();

			try
			{
				m_axPlayer.CurrentPositionInFrames = (int)m_seekbar.MarkIn;
			}
			catch (Exception ex)
			{
				Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService log = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance();
				log.LogDebugError(this, "Failed to set current clip player position from seekbar MarkInChanging - " + ex.Message);
			}

			// Do not update clipplayer or raise any events until we are done with dragging mark-in around
		}

		private void m_seekbar_MarkOutChanging(object sender,	System.EventArgs e)
		{
			// save position only once
			if (!m_bMiMoChanging)
			{
				m_bMiMoChanging = true;
				// what was the current play position before we changed it?
				m_curPosToRestoreAfterMiMoChanged = m_axPlayer.CurrentPositionInFrames;

				// Pause
				if (m_axPlayer.PlayState == (int)PlayState.Playing)
				{
					m_bResumePlaybackAfterMiMoChanged = true;

					this.Pause();
				}
				else
				{
					m_bResumePlaybackAfterMiMoChanged = false;
				}
			}

			m_markoutTime.Text = FrameToTimecode(m_seekbar.MarkOut);
			m_markoutTime.Refresh();

			try
			{
				m_axPlayer.CurrentPositionInFrames = (int)m_seekbar.MarkOut-1; // Go to last frame of range - next frame is after the keyword.
			}
			catch (Exception ex)
			{
				Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService log = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance();
				log.LogDebugError(this, "Failed to set current clip player position from Seekbar MarkOutChanging- " + ex.Message);
			}

			// Do not update clipplayer or raise any events until we are done with dragging mark-out around
		}
			      
		private void m_seekbar_MarkInChanged(object sender, long frame)
		{
			// Save old position, move to the new markin, request IVTR of the new mark in.
			long oldPos = m_axPlayer.CurrentPositionInFrames;
			
			// don't do anything unless position has actually changed.
			if (frame != oldPos)
			{
				m_axPlayer.CurrentPositionInFrames = (int) frame;
			}

			ImageVideoTimeReference ivtr = null;
			if (GetImageVideoTimeReferenceOfCurrentFrame(false, out ivtr))
			{
				if (m_markInTemporalPoint != null)
				{
					m_markInTemporalPoint = null;
				}
				m_markInTemporalPoint = ivtr.TemporalPoint;
				m_markinTime.Text = FrameToTimecode(ivtr.TemporalPoint.Samples);
				m_markInImage = (Bitmap)ivtr.ThumbnailImage;

				if (OnMarkInChanged != null)
				{
					OnMarkInChanged(ivtr);
				}
			}

			// If we're done editting (i.e. it isn't just an update event from some
			// enclosing mark edit function, e.g. keyword rm markin seamless logic),
			// then change back to the old position and set the updates-allowed
			// flag to true.
			if (m_seekbar.MarkUpdatesComplete)
			{
				try
				{
					m_axPlayer.CurrentPositionInFrames = (int)m_curPosToRestoreAfterMiMoChanged;
				}
				catch (Exception e)
				{
					Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService log = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance();
					log.LogDebugError(this, "Failed to set current clip player position from Seekbar MarkInChanged - " + e.Message);
					return;
				}
			}

			m_bMiMoChanging = false;

			if(frame != oldPos) 
			{
				m_axPlayer.CurrentPositionInFrames = (int) oldPos;
			}

			if (m_bResumePlaybackAfterMiMoChanged)
			{
				this.Play();
			}
		}

		private void m_seekbar_MarkOutChanged(object sender, long frame)
		{
			// Save old position, move to the new markout, request VTR of the new mark out.
			long oldPos = m_axPlayer.CurrentPositionInFrames;
		    
			if (frame-1 != oldPos)
			{
				m_axPlayer.CurrentPositionInFrames = (int)frame - 1; // go to last frame of range - next frame is after the keyword.
			}

			VideoTimeReference vtr = null;

			if (GetVideoTimeReferenceOfCurrentFrame(true, out vtr))
			{
				if (m_markOutTemporalPoint != null)
				{
					m_markOutTemporalPoint = null;
				}
				m_markOutTemporalPoint = vtr.TemporalPoint;
				m_markoutTime.Text = FrameToTimecode(vtr.TemporalPoint.Samples);

				if (OnMarkOutChanged != null)
				{
					OnMarkOutChanged(vtr);
				}
			}

			// If we're done editting (i.e. it isn't just an update event from some
			// enclosing mark edit function, e.g. keyword rm markin seamless logic),
			// then change back to the old position and set the updates-allowed
			// flag to true.
			if (m_seekbar.MarkUpdatesComplete)
			{
				try
				{
					m_axPlayer.CurrentPositionInFrames = (int)m_curPosToRestoreAfterMiMoChanged;
				}
				catch (Exception e)
				{
					Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService log = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance();
					log.LogDebugError(this, "Failed to set current clip player position from Seekbar MarkOutChanged - " + e.Message);
					return;
				}
			}

			m_bMiMoChanging = false;

			if(frame-1 != oldPos) 
			{
				m_axPlayer.CurrentPositionInFrames = (int) oldPos;
			}

			if (m_bResumePlaybackAfterMiMoChanged)
			{
				this.Play();
			}
		}

		
		private void m_seekbar_KeywordClicked(object sender, MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo ki)
		{
			if (ki != null)
			{
				m_axPlayer.CurrentPositionInFrames = (int) ki.Start;
				m_seekbar.SelectedKeyword = ki.Id;
				UpdateCurrentPositionDisplay();
				m_markinTime.Text = FrameToTimecode(ki.Start);
				m_markoutTime.Text = FrameToTimecode(ki.End);
				CurrentPositionChanged("Keyword clicked");
			}

			if(OnKeywordSelected != null)
			{
				OnKeywordSelected(ki);
			}
		}

		private void m_seekbar_SBMarkerClicked(object sender, MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo ti)
		{
			m_axPlayer.CurrentPositionInFrames = ti.Index;
			UpdateCurrentPositionDisplay();

			//notify subscriber
			if (OnStoryboardItemSelected != null)
				OnStoryboardItemSelected(ti);

			CurrentPositionChanged("Storyboard item clicked");
		}
        
		#endregion

		#region Private functions - hotkeys, editing and events.
		public bool ProcessKey(Keys keyData)
		{
			bool rv = false;

			MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command command =
				MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.GetInstance().GetCommand(keyData);

			switch (command)
			{
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Copy:
					CopyToClipboard();
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.MarkIn:
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_MarkIn:
					MarkInChanged();
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.MarkOut:
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_MarkOut:
					MarkOutChanged();
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_AutoMark:
						if (m_progressTime.Focused)
						{
							m_progressTime.ForceLoseFocus();
						}
						AutoMark();
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.AudioSettings:
					AudioSettings();
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.AddToStoryboard:
					this.AddToStoryboard();
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.CreateKeyword:
					if (m_markinTime.Focused) // hack for markin / markout update
					{
						m_markinTime.ForceLoseFocus();
					}
					else if (m_markoutTime.Focused)
					{
						m_markoutTime.ForceLoseFocus();
					}
						AddKeyword();
					rv = true;
					break;

				// Transport controls
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_PlayStopToggle:
					if (Playing)
					{
						Pause();
					}
					else
					{
						Play();
					}
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_Play:
					this.Play();
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_FastForward:
					this.m_fastFwdBtn_Click(this, EventArgs.Empty);
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_Rewind:
					this.m_rewindBtn_Click(this, EventArgs.Empty);
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_Forward1Frame:
					this.m_jog1FwdBtn_Click(this, EventArgs.Empty);
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_Forward10Frames:
					this.m_jog10FwdBtn_Click(this, EventArgs.Empty);
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_Back1Frame:
					this.m_jog1BackBtn_Click(this, EventArgs.Empty);
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_Back10Frames:
					this.m_jog10BackBtn_Click(this, EventArgs.Empty);
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_PlayFromStart:
					this.m_playFromStartBtn_Click(this, EventArgs.Empty);
					rv = true;
					break;
				case MAMUIPlugins.MAMUIShared.Actions.KeyboardShortcutManager.Command.Media_AddKeyFrame:
					InsertKeyFrame();
					rv = true;
					break;
			}
			
			return rv;
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool rv = ProcessKey(keyData);

			if (!rv) 
			{
				rv = base.ProcessDialogKey(keyData);
			}

			return rv;
		}

		private void OnBeforeDeleteAsset(URI uri)
		{
			// We need to release the resources held by the player or the
			// ActiveX controls embedded into it, otherwise deletes fail due to locked files.  Bug #3239

			try
			{
				if (m_proxyURI != null && m_proxyURI.Equals(uri))
				{
					Unload();
				}
				if (m_highResURI != null && m_highResURI.Equals(uri))
				{
					m_highResURI = null;
					ReloadMedia();
				}
			}
			catch
			{
				// Ignore side-effects of changing the UI during the asset manager delete process.
			}
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
		}

		#endregion
	}
}
