/*
 * Wraps a media player view in a COM-visible Windows Forms control. A host can load a clip by its
 * URN, drive playback, read and set mark points as sample counts, and receive position, mark and
 * trim events. Initialize(string) prepares the services controller, and Initialize() then binds
 * and hooks the player view. Calls that use the player return false while m_player is null, so
 * loading needs initialization first. Most public methods catch exceptions, keep the text for
 * GetLastError and return false. A status panel and the player view share the client area;
 * m_bShowStatus picks which is visible, and DrawTrimButton places the trim button over the player
 * view.
 */
using System;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame;
using MAMUIAssetDetailsClipPlayer = Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.ClipPlayerView;

namespace AuroraClipPlayer
{
	/// <summary>
	/// COM-creatable control with no generated class interface; hosts call it through
	/// IAuroraClipPlayer and receive events through the IAuroraClipPlayerEvents source interface.
	/// </summary>
	[Guid("1EA4BA75-2804-4d60-AC59-AA5863F80F35")]
	[ProgId("AuroraClipPlayer.ClipPlayer")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[ComSourceInterfaces(typeof(IAuroraClipPlayerEvents))]
	public class ClipPlayer : UserControl, IAuroraClipPlayer
	{
		#region -- Members --

		/// <summary>
		/// Created only by Initialize(string); it stays null when a host calls the parameterless
		/// Initialize directly.
		/// </summary>
		private MediaFrameServicesController m_controller = null;
		/// <summary>
		/// Set to m_playerView by Initialize() and cleared by Cleanup; null here is the "not
		/// initialized" state that most public methods check first.
		/// </summary>
		private MAMUIAssetDetailsClipPlayer m_player = null;
		/// <summary>
		/// Proxy URI of the loaded clip, set only after LoadMedia returns and cleared by
		/// UnloadAsset; GetAssetDuration, SetMarkIn and SetMarkOut need it.
		/// </summary>
		private TemporalURI m_uriProxy = null;

		/// <summary>
		/// Button size kept for the placement math in DrawTrimButton.
		/// </summary>
		private Size m_sizeBtnTrim;
		/// <summary>
		/// Host's request only; DrawTrimButton still hides the button when the player view is
		/// hidden or too small.
		/// </summary>
		private bool m_bShowTrim = false;

	  /// <summary>
	  /// Holds only the most recent failure text; successful calls do not clear it.
	  /// </summary>
	  private string m_strLastError = "";

		#endregion

		#region -- Construction/Destruction --

		public ClipPlayer()
		{
			try
			{
				InitializeComponent();
				// The player view makes its window in its constructor; Mono moves a window under
				// its parent's only while the child is visible, so this is done before hiding it.
				CreateControl();

				m_sizeBtnTrim = m_trimBtn.Size;
				m_trimBtn.Size = new Size(27, 19);
				// The button stays disabled until LoadAssetURN succeeds.
				m_trimBtn.Enabled = false;

				// m_bShowStatus starts true, so by default the status panel covers the area and
				// the player view is hidden.
				if (m_bShowStatus)
				{
					m_status.Visible = true;
					m_playerView.Visible = false;
					m_trimBtn.Visible = false;
				}
				else
				{
					m_status.Visible = false;
					m_trimBtn.Visible = m_bShowTrim;
				}
			}
			catch (Exception ex)
			{
				// Constructor failures are not thrown to the host; they show up only through
				// GetLastError.
				SetLastError(ex.ToString());
			}
		}

		#endregion

		#region -- IAuroraClipPlayer Implementation --

		#region -- Events --

		/// <summary>
		/// Each event keeps a private delegate that add and remove change under lock(this); the
		/// handlers below read it without the lock.
		/// </summary>
		private event PlayerPositionEventHandler m_playerPositionProvider;
		public event PlayerPositionEventHandler OnPositionChanged
		{
			add { lock (this) { m_playerPositionProvider += value; } }
			remove { lock (this) { m_playerPositionProvider -= value; } }
		}

		private event MarkInEventHandler m_markInProvider;
		public event MarkInEventHandler OnMarkIn
		{
			add { lock (this) { m_markInProvider += value; } }
			remove { lock (this) { m_markInProvider -= value; } }
		}

		private event MarkOutEventHandler m_markOutProvider;
		public event MarkOutEventHandler OnMarkOut
		{
			add { lock (this) { m_markOutProvider += value; } }
			remove { lock (this) { m_markOutProvider -= value; } }
		}

		private event TrimEventHandler m_trimProvider;
		public event TrimEventHandler OnTrim
		{
			add { lock (this) { m_trimProvider += value; } }
			remove { lock (this) { m_trimProvider -= value; } }
		}

		#endregion

		#region -- Methods --

		/// <summary>
		/// Server setup accepts "already set" and "already initialized" results, so a repeated call
		/// still succeeds. Any other failure runs Cleanup, which drops the controller and any
		/// hooked player. Only after the server steps succeed does it go on to the parameterless
		/// overload, which binds the player view.
		/// </summary>
		public bool Initialize(string strServer)
		{
			try
			{
				m_controller = new MediaFrameServicesController();
				if (m_controller == null)
				{
					Exception ex = new Exception("Invalid MediaFrameServicesController");
					throw ex;
				}

				// Only GoodAddress_HasAsk lets setup continue; any other result fails before the
				// address is set.
				CheckAddress_Result result = m_controller.CheckServerAddress(strServer);
				if (result != CheckAddress_Result.GoodAddress_HasAsk)
				{
					Exception ex = new Exception(string.Format("CheckServerAddress returned {0}", result));
					throw ex;
				}

				MediaFrame_Role[] anRoles = new MediaFrame_Role[] { MediaFrame_Role.BrowseView,
                                                            MediaFrame_Role.BrowseLogging };
				// The roles are registered before the address is set and the services are
				// initialized.
				m_controller.SetUnlicensedRoles(anRoles);

				SetAddress_Result sar = m_controller.SetServerAddress(strServer,
																  true);

				if ((sar != SetAddress_Result.Success_AddressVerified) &&
					(sar != SetAddress_Result.Error_AddressAlreadySet))
				{
					Exception ex = new Exception(string.Format("SetServerAddress returned {0}",
															   sar));
					throw ex;
				}

				// InitializeServices runs only when the controller reports it is not yet
				// initialized.
				if (!m_controller.IsControllerInitialized())
				{
					Initialize_Result ir = m_controller.InitializeServices();
					if ((ir != Initialize_Result.Success) &&
						(ir != Initialize_Result.Error_AlreadyInitialized))
					{
						Exception ex = new Exception(string.Format("InitializeServices returned {0}",
																   ir));
						throw ex;
					}
				}
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer Initialize failed [{0}]", ex.ToString()));

				// Returns the control to the uninitialized state, so later calls fail fast on the
				// null player.
				Cleanup();

				return false;
			}

			return Initialize();
		}

		/// <summary>
		/// Binds m_player to the designer-created view, initializes it, and subscribes the three
		/// handlers that forward position and mark changes to the host's events. On failure it runs
		/// Cleanup and returns false.
		/// </summary>
		public bool Initialize()
		{
			try
			{
				m_player = m_playerView;
				if (m_player == null)
				{
					Exception ex = new Exception("Invalid ClipPlayerView");
					throw ex;
				}

				m_player.Initialize();

				m_player.OnCurrentPositionChanged += OnCurrentPositionChanged;
				m_player.OnMarkInChanged += OnMarkInChanged;
				m_player.OnMarkOutChanged += OnMarkOutChanged;
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer Initialize failed [{0}]", ex.ToString()));

				Cleanup();

				return false;
			}

			// Shows the empty NotLoaded panel until a clip is loaded.
			if (m_bShowStatus)
			{
				m_status.Status = AuroraClipPlayerMetadata.LoadStatus.NotLoaded;
				m_status.Visible = true;
			}

			return true;
		}

		/// <summary>
		/// Unloads first while m_player is still set, because UnloadAsset does nothing once it is
		/// null. Handlers are removed before the player's own Cleanup, and each field is nulled
		/// after release. If a step throws, the fields after it keep their values and false is
		/// returned.
		/// </summary>
		public bool Cleanup()
		{
			try
			{
				UnloadAsset();

				if (m_player != null)
				{
					m_player.OnCurrentPositionChanged -= OnCurrentPositionChanged;
					m_player.OnMarkInChanged -= OnMarkInChanged;
					m_player.OnMarkOutChanged -= OnMarkOutChanged;

					m_player.Cleanup();
					m_player = null;
				}

				if (m_controller != null)
				{
					m_controller.Cleanup();
					m_controller = null;
				}
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer Cleanup failed [{0}]", ex.ToString()));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Resolves the URN to its temporal URIs in the local domain and needs two of them. One is
		/// the first metadata URI, which yields the logical asset; the other is the first local
		/// proxy video URI. The proxy, the primary physical asset and an aspect ratio are then
		/// handed to the player. Because UnloadAsset runs first, a failed load leaves nothing
		/// loaded.
		/// </summary>
		public bool LoadAssetURN(string strGuid)
		{
			// Runs outside the try; with no player it only returns false, and the null check below
			// then ends the call.
			UnloadAsset();

			try
			{
				if (m_player == null)
				{
					return false;
				}

				ResolverService resService = ResolverService.GetInstance();
				if (resService == null)
				{
					Exception ex = new Exception("Invalid ResolverService");
					throw ex;
				}

				URN urn = URN.Parse(strGuid);
				TemporalURI[] auris = resService.GetTemporalUris(urn,
															 URI.LocalDomain);

				LogicalAsset logAsset = null;
				TemporalURI uriProxy = null;
				URIClassificationHelper helper = new URIClassificationHelper();
				foreach (TemporalURI uri in auris)
				{
					// Only the first match of each kind is kept; the loop stops once both are
					// found.
					if ((logAsset == null) &&
						(uri.RegisteredType == Metadata.MediaFrameRegisteredType))
					{
						logAsset = MetadataService.GetInstance().GetLogicalAsset(uri);
					}

					if ((uriProxy == null) &&
						helper.IsProxy(uri) &&
						uri.IsLocal &&
						(uri.RegisteredType == ProxyAssets.AnyProxyVideo))
					{
						uriProxy = uri;
					}

					if ((logAsset != null) &&
						(uriProxy != null))
					{
						break;
					}
				}

				if (logAsset == null)
				{
					Exception ex = new Exception("Invalid logical asset");
					throw ex;
				}

				if (uriProxy == null)
				{
					Exception ex = new Exception("Invalid proxy URI");
					throw ex;
				}

				// The asset name and Loading state are shown while the player loads the media.
				if (m_bShowStatus)
				{
					m_status.Name = logAsset.Name;
					m_status.Status = AuroraClipPlayerMetadata.LoadStatus.Loading;
					m_status.Visible = true;
				}

				URI uriPrimaryPhysical = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(logAsset.AssociatedUris);

				// Standard gives 4/3 ≈ 1.333 and Widescreen gives 16/9 ≈ 1.778; any other value
				// leaves -1.
				double nAspectRatio = -1;
				switch (logAsset.AspectRatio)
				{
					case AspectRatio.Standard:
						nAspectRatio = (double)4 / 3;
						break;

					case AspectRatio.Widescreen:
						nAspectRatio = (double)16 / 9;
						break;
				}
				m_player.LoadMedia(uriProxy,
						  uriPrimaryPhysical,
						  nAspectRatio);

				// Stored only after LoadMedia returns; if it throws, m_uriProxy stays null from
				// the earlier unload.
				m_uriProxy = uriProxy;
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer LoadAssetURN failed [{0}]", ex.ToString()));
				// A failed load leaves the LoadFailed panel visible.
				if (m_bShowStatus)
				{
					m_status.Status = AuroraClipPlayerMetadata.LoadStatus.LoadFailed;
					m_status.Visible = true;
				}

				return false;
			}

			m_trimBtn.Enabled = true;

			// The status panel is swapped for the player view. The trim button is drawn only after
			// this, because DrawTrimButton hides it while the view is hidden. With status display
			// off, the view is already visible and no redraw happens here.
			if (m_bShowStatus)
			{
				m_status.Status = AuroraClipPlayerMetadata.LoadStatus.Loaded;
				m_status.Visible = false;

				m_playerView.Visible = true;

				if (m_bShowTrim)
				{
					DrawTrimButton();
				}
			}

			return true;
		}

		/// <summary>
		/// With no player it returns false and leaves the UI untouched; otherwise it clears the
		/// proxy URI and returns the display to the unloaded state.
		/// </summary>
		public bool UnloadAsset()
		{
			try
			{
				if (m_player == null)
				{
					return false;
				}

				m_player.UnloadMedia();
				m_uriProxy = null;
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer UnloadAsset failed [{0}]", ex.ToString()));
				return false;
			}

			m_trimBtn.Enabled = false;

			if (m_bShowStatus)
			{
				m_status.Status = AuroraClipPlayerMetadata.LoadStatus.NotLoaded;
				m_status.Visible = true;

				// While status display is on, the unloaded state always hides both the player view
				// and the trim button.
				m_playerView.Visible = false;
				m_trimBtn.Visible = false;
			}

			return true;
		}

		/// <summary>
		/// Both outputs are -1 unless the player returns both marks; the sample counts are cast to
		/// int.
		/// </summary>
		public bool GetMarks(out int nMarkIn,
						 out int nMarkOut)
		{
			nMarkIn = -1;
			nMarkOut = -1;

			try
			{
				if (m_player == null)
				{
					return false;
				}

				// A direct cast: a non-TemporalPoint result throws and is reported as failure,
				// while a null result reaches the check below.
				TemporalPoint tpMarkIn = (TemporalPoint)m_player.GetMarkIn();
				if (tpMarkIn == null)
				{
					Exception ex = new Exception("GetMarkIn returned null");
					throw ex;
				}

				TemporalPoint tpMarkOut = (TemporalPoint)m_player.GetMarkOut();
				if (tpMarkOut == null)
				{
					Exception ex = new Exception("GetMarkOut returned null");
					throw ex;
				}

				nMarkIn = (int)tpMarkIn.Samples;
				nMarkOut = (int)tpMarkOut.Samples;
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer GetMarks failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the material duration in samples from the proxy's temporal segment, so it needs a
		/// loaded clip and outputs -1 otherwise.
		/// </summary>
		public bool GetAssetDuration(out int nDuration)
		{
			nDuration = -1;

			try
			{
				if (m_uriProxy == null)
				{
					return false;
				}

				ResolverService resService = ResolverService.GetInstance();
				if (resService == null)
				{
					Exception ex = new Exception("Invalid ResolverService");
					throw ex;
				}

				TemporalSegment ts = ResolverService.GetInstance().GetTemporalSegment(m_uriProxy);
				if (ts == null)
				{
					Exception ex = new Exception("GetTemporalSegment returned null");
					throw ex;
				}

				nDuration = (int)ts.MaterialDuration.Samples;
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer GetAssetDuration failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		/// <summary>
		/// Showing goes through DrawTrimButton, so the button may still stay hidden because of size
		/// or visibility.
		/// </summary>
		public void ShowTrimButton(bool bShow)
		{
			m_bShowTrim = bShow;

			if (bShow)
			{
				DrawTrimButton();
			}
			else
			{
				m_trimBtn.Visible = false;
			}
		}

		private bool m_bShowStatus = true;
		/// <summary>
		/// Swaps the status panel and player view whatever the load state, so ShowStatus(false)
		/// before loading exposes an empty player view.
		/// </summary>
		public void ShowStatus(bool bShow)
		{
			m_bShowStatus = bShow;

			m_status.Visible = bShow;
			m_playerView.Visible = !bShow;

			if (m_bShowTrim)
			{
				DrawTrimButton();
			}
		}

		/// <summary>
		/// Uses the designer view directly, so it does not depend on Initialize.
		/// </summary>
		public bool FocusPlayer()
		{
			try
			{
				m_playerView.Focus();
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer FocusPlayer failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		public bool Play()
		{
			bool bRes = false;

			try
			{
				if (m_player == null)
				{
					return false;
				}

				bRes = m_player.Play();
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer Play failed [{0}]", ex.ToString()));

				return false;
			}

			return (bRes);
		}

		/// <summary>
		/// Mapped to the player's Pause, whose result is returned.
		/// </summary>
		public bool Stop()
		{
			bool bRes = false;

			try
			{
				if (m_player == null)
				{
					return false;
				}

				bRes = m_player.Pause();
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer Stop failed [{0}]", ex.ToString()));

				return false;
			}

			return (bRes);
		}

		public bool FastForward()
		{
			try
			{
				if (m_player == null)
				{
					return false;
				}

				m_player.FastForward();
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer FastForward failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		public bool Rewind()
		{
			try
			{
				if (m_player == null)
				{
					return false;
				}

				// Mapped to the player's Reverse.
				m_player.Reverse();
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer Rewind failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		/// <summary>
		/// Takes the proxy location and asset ID from GetProxyFile, pings the host named in the UNC
		/// location, then checks the file on disk. A failed ping throws and yields false.
		/// </summary>
		public bool IsProxyExist(string strGuid)
		{
			string strProxyLocation = "";
			string strProxyFile = "";

			if (!GetProxyFile(strGuid,
						  out strProxyLocation,
						  out strProxyFile))
			{
				return false;
			}

			if ((strProxyLocation == string.Empty) ||
				(strProxyFile == string.Empty))
			{
				return false;
			}

			bool bRes = false;

			try
			{
				// Strips a leading \\ and everything from the next backslash; for example
				// \\srv\proxies becomes srv.
				string strComputer = strProxyLocation;
				if (strComputer.StartsWith(@"\\"))
				{
					strComputer = strComputer.Remove(0, 2);
				}
				int n = strComputer.IndexOf(@"\");
				if (n != -1)
				{
					strComputer = strComputer.Remove(n);
				}

				Ping myPing = new Ping();
				PingReply reply = myPing.Send(strComputer);

				if (reply.Status != IPStatus.Success)
				{
					Exception ex = new Exception(string.Format("Ping {0} returned {1}",
																													   strComputer,
																													   reply.Status));
					throw ex;
				}

				// Builds location\ID\ID.mpg; for example location \\srv\proxies and ID abc give
				// \\srv\proxies\abc\abc.mpg.
				string strFile = strProxyLocation;
				if (!(strFile.EndsWith(@"\")))
				{
					strFile += @"\";
				}
				strFile += (strProxyFile + @"\" + strProxyFile + @".mpg");

				bRes = File.Exists(strFile);
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer IsProxyExist failed [{0}]", ex.ToString()));
				bRes = false;
			}

			return (bRes);
		}

		/// <summary>
		/// Looks up MPEG proxy URIs for the URN and reports the first one's URL location and asset
		/// ID as strings. Both outputs stay empty on failure; it also returns false while the
		/// player is not initialized.
		/// </summary>
		public bool GetProxyFile(string strGuid,
							out string strProxyLocation,
							out string strProxyFile)
		{
			strProxyLocation = "";
			strProxyFile = "";

			try
			{
				if (m_player == null)
				{
					return false;
				}

				ResolverService resolverService = ResolverService.GetInstance();
				if (resolverService == null)
				{
					Exception ex = new Exception("Invalid ResolverService");
					throw ex;
				}

				URN urn = URN.Parse(strGuid);

				URI uriProxy = null;
				URI[] auris = resolverService.GetURIListByType(urn,
															   ProxyAssets.MPEGRegisteredType,
															   URI.LocalDomain);
				// With several matches, only the first is used.
				if (auris.Length > 0)
				{
					uriProxy = auris[0];
				}
				if (uriProxy == null)
				{
					Exception ex = new Exception("Invalid proxy URI");
					throw ex;
				}

				strProxyLocation = uriProxy.URL.Location.ToString();
				strProxyFile = uriProxy.URL.AssetID.ToString();
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer GetProxyFilename failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		/// <summary>
		/// The rate is passed unchanged to the player's shuttle.
		/// </summary>
		public bool Shuttle(double dRate)
		{
			try
			{
				if (m_player == null)
				{
					return false;
				}

				m_player.SetShuttle(dRate);
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer Shuttle failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		public bool EnableActiveX(bool bEnable)
		{
			try
			{
				if (m_player == null)
				{
					return false;
				}

				m_player.EnableActiveXKeyStrokeProcessing(bEnable);
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer EnableActiveX failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		/// <summary>
		/// The as-cast turns a non-TemporalPoint result into null, which is reported as failure
		/// with -1 output.
		/// </summary>
		public bool GetCurrentPosition(out int nPosition)
		{
			nPosition = -1;

			try
			{
				if (m_player == null)
				{
					return false;
				}

				TemporalPoint tpCurPos = m_player.GetCurrentPosition() as TemporalPoint;
				if (tpCurPos == null)
				{
					Exception ex = new Exception("GetCurrentPosition returned null");
					throw ex;
				}

				nPosition = (int)tpCurPos.Samples;
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer GetCurrentPosition failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		public bool GetCurrentTimecode(out string strTimecode)
		{
			strTimecode = "";
			
			try
			{
				if (m_player == null)
				{
					return false;
				}

				// The numeric value returned with the timecode is not used; only the string is
				// passed out.
				long y = -1;
				string strTC;
				if (!m_player.GetCurrentPositionTimeCode(out y,
					                              out strTC))
				{
					Exception ex = new Exception("GetCurrentPositionTimeCode returned null");
					throw ex;
				}

				strTimecode = strTC;
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer GetCurrentTimecode failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		/// <summary>
		/// Negative values and calls with no loaded clip are rejected. The value is read as samples
		/// at the sample rate of the proxy segment's absolute start, and no upper bound is checked
		/// here.
		/// </summary>
		public bool SetMarkIn(int nMarkIn)
		{
			try
			{
				if (m_player == null)
				{
					return false;
				}

				if (m_uriProxy == null)
				{
					return false;
				}
				if (nMarkIn < 0)
				{
					return false;
				}

				TemporalPoint tpMarkIn = new TemporalPoint(nMarkIn,
					                                      m_uriProxy.TemporalSegment.AbsoluteStart.SampleRate);
				m_player.SetMarkIn(tpMarkIn);
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer SetMarkIn failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		public bool SetMarkOut(int nMarkOut)
		{
			try
			{
				if (m_player == null)
				{
					return false;
				}

				if (m_uriProxy == null)
				{
					return false;
				}
				if (nMarkOut < 0)
				{
					return false;
				}

				TemporalPoint tpMarkOut = new TemporalPoint(nMarkOut,
					                                       m_uriProxy.TemporalSegment.AbsoluteStart.SampleRate);
				m_player.SetMarkOut(tpMarkOut);
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer SetMarkOut failed [{0}]", ex.ToString()));

				return false;
			}

			return true;
		}

		public string GetLastError()
		{
			return m_strLastError;
		}

		#endregion

		#endregion

		#region -- Player Event Handlers --

		/// <summary>
		/// Every resize re-runs the trim placement while the trim button is requested.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			try
			{
				base.OnSizeChanged(e);

				if (m_bShowTrim)
				{
					DrawTrimButton();
				}
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer OnSizeChanged exception [{0}]", ex.ToString()));
			}
		}

		/// <summary>
		/// The button is shown only while the player view is visible, at least 200 high, and its
		/// width falls in one of three ranges: at least 617, 449 to 563, or 365 to 393. For
		/// example, width 500 shows it and 600 hides it. It is placed 14 from the right edge and 24
		/// from the bottom. At 750 by 615 with a 27 by 19 button, it sits at (709, 572).
		/// </summary>
		private void DrawTrimButton()
		{
			if (m_playerView.Visible)
			{
				int nWidth = m_playerView.Width;
				int nHeight = m_playerView.Height;

				const int nMinWidth = 617;

				bool bShow =
					((nWidth >= nMinWidth) || ((448 < nWidth) && (nWidth <= 563)) || ((364 < nWidth) && (nWidth <= 393))) &&
					(nHeight >= 200);

				if (bShow)
				{
					m_trimBtn.Location =
						new Point(m_playerView.Width - m_sizeBtnTrim.Width - 14,
							m_playerView.Height - m_sizeBtnTrim.Height - 24);

					m_trimBtn.Visible = true;
				}
				else
				{
					m_trimBtn.Visible = false;
				}
			}
			else
			{
				m_trimBtn.Visible = false;
			}
		}

		/// <summary>
		/// Converts the sample count to int before raising the host event; exceptions from host
		/// handlers are caught and only recorded.
		/// </summary>
		private void OnCurrentPositionChanged(TemporalPoint tp)
		{
			try
			{
				int nPosition = (int)tp.Samples;

				if (m_playerPositionProvider != null)
				{
					m_playerPositionProvider(nPosition);
				}
	}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer OnCurrentPositionChanged exception [{0}]", ex.ToString()));
			}
		}

		/// <summary>
		/// Forwards the mark-in frame's sample count to OnMarkIn.
		/// </summary>
		private void OnMarkInChanged(ImageVideoTimeReference markInFrame)
		{
			try
			{
				int nMarkIn = (int)markInFrame.TemporalPoint.Samples;

				if (m_markInProvider != null)
				{
					m_markInProvider(nMarkIn);
				}
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer OnMarkInChanged exception [{0}]", ex.ToString()));
			}
		}

		/// <summary>
		/// Forwards the mark-out frame's sample count to OnMarkOut.
		/// </summary>
		private void OnMarkOutChanged(VideoTimeReference markOutFrame)
		{
			try
			{
				int nMarkOut = (int)markOutFrame.TemporalPoint.Samples;

				if (m_markOutProvider != null)
				{
					m_markOutProvider(nMarkOut);
	}
			}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer OnMarkOutChanged exception [{0}]", ex.ToString()));
			}
		}

		/// <summary>
		/// The GetMarks result is ignored, so when it fails OnTrim is still raised with -1 for both
		/// marks.
		/// </summary>
		private void m_trimBtn_Click(object sender, EventArgs e)
		{
			try
			{
				int nMarkIn;
				int nMarkOut;
				GetMarks(out nMarkIn,
				         out nMarkOut);
				if (m_trimProvider != null)
				{
					m_trimProvider(nMarkIn,
					               nMarkOut);
				}
	}
			catch (Exception ex)
			{
				SetLastError(string.Format("AuroraClipPlayer trimBtn_Click exception [{0}]", ex.ToString()));
			}
		}

		#endregion

		#region -- Helper Methods --

		/// <summary>
		/// Also writes the text to Trace listeners, so failures appear in trace output as well as
		/// through GetLastError.
		/// </summary>
		private void SetLastError(string strError)
		{
			m_strLastError = strError;

			Trace.WriteLine(strError);
		}

		#endregion

		#region -- COM Register/Unregister --

		/// <summary>
		/// Adds the Control, MiscStatus, TypeLib and Version entries under the class's CLSID key.
		/// The version is major.minor of the assembly, with 0.0 replaced by 1.0; for example, 2.3
		/// stays "2.3".
		/// </summary>
		[ComRegisterFunction]
		static void ComRegister(Type t)
		{
			String strKeyName = "CLSID\\" + t.GUID.ToString("B");

			using (RegistryKey RK = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(strKeyName, true))
			{
				RK.CreateSubKey("Control").Close();

				using (RegistryKey subKey = RK.CreateSubKey("MiscStatus"))
					subKey.SetValue("", "131457");

				using (RegistryKey subKey = RK.CreateSubKey("TypeLib"))
				{
					Guid libGuid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
					subKey.SetValue("", libGuid.ToString("B"));
				}

				using (RegistryKey subKey = RK.CreateSubKey("Version"))
				{
					Version ver = t.Assembly.GetName().Version;
					String verString = (ver.Major + "." + ver.Minor);

					if (verString == "0.0")
						verString = "1.0";

					subKey.SetValue("", verString);
				}
			}
		}

		/// <summary>
		/// Removes the class's whole CLSID key tree.
		/// </summary>
		[ComUnregisterFunction]
		static void ComUnregister(Type t)
		{
			String strKeyName = "CLSID\\" + t.GUID.ToString("B");
			Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(strKeyName);
		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		MAMUIAssetDetailsClipPlayer m_playerView;
		TrimBtn m_trimBtn;
		AuroraClipPlayerMetadata.AssetLoadStatus m_status;
		
		/// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The trim button is added first, so it is frontmost in z-order. It sits over the player
		/// view and status panel, which both fill the control.
		/// </summary>
		void InitializeComponent()
		{
			this.m_playerView = new Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.ClipPlayerView();
			this.m_trimBtn = new AuroraClipPlayer.TrimBtn();
			this.m_status = new AuroraClipPlayerMetadata.AssetLoadStatus();
			this.SuspendLayout();
			// 
			// m_playerView
			// 
			this.m_playerView.AllowDrop = true;
			this.m_playerView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_playerView.Location = new System.Drawing.Point(0, 0);
			this.m_playerView.Margin = new System.Windows.Forms.Padding(5);
			this.m_playerView.MinimumSize = new System.Drawing.Size(368, 246);
			this.m_playerView.Name = "m_playerView";
			this.m_playerView.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_playerView.Size = new System.Drawing.Size(750, 615);
			this.m_playerView.TabIndex = 0;
			// 
			// m_trimBtn
			// 
			this.m_trimBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_trimBtn.Location = new System.Drawing.Point(650, 571);
			this.m_trimBtn.Name = "m_trimBtn";
			this.m_trimBtn.Optimized = true;
			this.m_trimBtn.Size = new System.Drawing.Size(27, 19);
			this.m_trimBtn.TabIndex = 1;
			this.m_trimBtn.Text = "trimBtn";
			this.m_trimBtn.Click += new System.EventHandler(this.m_trimBtn_Click);
			// 
			// m_status
			// 
			this.m_status.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_status.Location = new System.Drawing.Point(0, 0);
			this.m_status.Margin = new System.Windows.Forms.Padding(5);
			this.m_status.MinimumSize = new System.Drawing.Size(368, 246);
			this.m_status.Name = "m_status";
			this.m_status.Size = new System.Drawing.Size(750, 615);
			this.m_status.TabIndex = 2;
			// 
			// ClipPlayer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_trimBtn);
			this.Controls.Add(this.m_playerView);
			this.Controls.Add(this.m_status);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "ClipPlayer";
			this.Size = new System.Drawing.Size(750, 615);
			this.ResumeLayout(false);

		}
	}
}
