// Stand-in for AxClipPlayerLibrary.AxCClipPlayer, the Windows Forms ActiveX wrapper of the native
// clip player control (coclass 60CD6DAB-7AA9-4FD7-8AAA-02DB20E1B7D3, see ClipPlayerLibrary).
// Mono can't create AxHost windows, so this is a plain Control with the members that the basic clip player and the clip player
// call. It shows no picture (its frames are blank with the frame number): it keeps the file, its
// duration, the position, the play state and the playable area, and raises the control's events as
// the real one does.
//
// Duration: the file's size at the bit rate of an MPEG-1 proxy, 1.5 Mbit/s, at 25 frames a second
// (7500 bytes a frame, AverageTimePerFrameInRefTime 400000); a 60 s clip is a file of 11250000
// bytes (a sparse file made with truncate -s or FileStream.SetLength does). A missing or empty file
// fails to load: Error is raised (level 2) and a COMException thrown. A "<file>.lock" beside the
// file means it is still being recorded (IsUnderConstruction = 1). Backslashes in the path are
// taken as separators (Mono 6.8 ignores MONO_IOMAP), so \\host\dir\x.mpg opens //host/dir/x.mpg.
//
// Play states. The PlayState property is the graph state as the clip player reads it: 0 stopped, 1 paused
// (also while scanning, when frames are stepped rather than played), 2 playing. PlaystateChanged
// e.state uses the other numbering the clip player reads it with (PLAY_STATE): 1 stopped, 2 paused,
// 3 playing, 4 scanning forward, 5 scanning in reverse, 10 ready (media loaded).
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxClipPlayerLibrary
{
	public class AxCClipPlayer : Control, ISupportInitialize
	{
		private const int BytesPerFrame = 7500;
		private const long FrameTimeInRefTime = 400000;
		private const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
		private const int E_FILENOTFOUND = unchecked((int)0x80070002);

		private string m_fileName = string.Empty;
		private bool m_bLoaded;
		private int m_totalFrames;
		private int m_areaStart;
		private int m_areaDuration;
		private int m_position;
		private double m_exactPosition;
		private double m_rate;
		private int m_playState;
		private int m_eventState;
		private Timer m_timer;
		private Stopwatch m_clock = new Stopwatch();

		public AxCClipPlayer()
		{
			BackColor = Color.Black;
			ForeColor = Color.Gray;
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_timer = new Timer();
			m_timer.Interval = (int)(FrameTimeInRefTime / 10000);
			m_timer.Tick += new EventHandler(OnTimerTick);
			ScaleVideoToFitWindow = 0;
			LogFileName = string.Empty;
			PreferredWidth = 352;
			PreferredHeight = 288;
		}

		#region Events
		public event _IClipPlayerEvents_PlaystateChangedEventHandler PlaystateChanged;
		public event EventHandler MediaComplete;
		public event _IClipPlayerEvents_MouseButtonDownEventHandler MouseButtonDown;
		public event _IClipPlayerEvents_MouseButtonUpEventHandler MouseButtonUp;
		public event _IClipPlayerEvents_MouseMoveEventHandler MouseMoveEvent;
		public event _IClipPlayerEvents_ErrorEventHandler Error;
		public event EventHandler ReachedForwardBound;
		public event EventHandler ReachedReverseBound;
		#endregion

		#region Designer plumbing
		/// <summary>
		/// Kept as given (the designer sets it from the form's resources); no native control reads it.
		/// </summary>
		public AxHost.State OcxState { get; set; }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
		#endregion

		#region Properties
		public int ScaleVideoToFitWindow { get; set; }
		public string LogFileName { get; set; }
		public int LoggingLevel { get; set; }
		public int Volume { get; set; }
		public int Balance { get; set; }
		public int LoopPlay { get; set; }
		public double AspectRatio { get; set; }
		public int PreferredWidth { get; private set; }
		public int PreferredHeight { get; private set; }

		public int PlayState
		{
			get { return m_playState; }
		}

		public int CurrentPositionInFrames
		{
			get { return m_position; }
			set
			{
				m_position = Math.Max(m_areaStart, Math.Min(m_areaStart + m_areaDuration, value));
				m_exactPosition = m_position;
				Invalidate();
			}
		}

		public int TotalDurationInFrames
		{
			get { return m_totalFrames; }
		}

		public long AverageTimePerFrameInRefTime
		{
			get { return m_bLoaded ? FrameTimeInRefTime : 0; }
		}

		public int ContainsAudio
		{
			get { return m_bLoaded ? 1 : 0; }
		}

		public int ContainsVideo
		{
			get { return m_bLoaded ? 1 : 0; }
		}

		public int IsUnderConstruction
		{
			get { return (m_bLoaded && File.Exists(m_fileName + ".lock")) ? 1 : 0; }
		}
		#endregion

		#region Methods
		public void Initialize(long parentHwnd)
		{
		}

		public void Load(string bstrFileName)
		{
			Unload();
			// The native player opens Windows paths: on Linux its backslashes are separators.
			FileInfo file = new FileInfo(Path.DirectorySeparatorChar == '/' ? bstrFileName.Replace('\\', '/') : bstrFileName);
			if (!file.Exists || file.Length == 0)
			{
				string message = "Failed to load " + bstrFileName + (file.Exists ? ": not a media file" : ": file not found");
				OnError(2, message);
				throw new COMException(message, E_FILENOTFOUND);
			}
			m_fileName = file.FullName;
			m_totalFrames = (int)Math.Max(1, file.Length / BytesPerFrame);
			m_areaStart = 0;
			m_areaDuration = m_totalFrames;
			m_bLoaded = true;
			CurrentPositionInFrames = 0;
			SetPlayState(0, 10);
		}

		/// <summary>
		/// Loads at once; EndLoad then reports the load done.
		/// </summary>
		public void BeginLoad(string bstrFileName)
		{
			Load(bstrFileName);
		}

		public int EndLoad(uint milliseconds)
		{
			return 1;
		}

		public void Unload()
		{
			bool bWasLoaded = m_bLoaded;
			Halt();
			m_bLoaded = false;
			m_fileName = string.Empty;
			m_totalFrames = m_areaStart = m_areaDuration = 0;
			CurrentPositionInFrames = 0;
			if (bWasLoaded)
			{
				SetPlayState(0, 1);
			}
		}

		public void Play()
		{
			if (m_bLoaded)
			{
				if (m_position >= m_areaStart + m_areaDuration)
				{
					CurrentPositionInFrames = m_areaStart;
				}
				Run(1, 2, 3);
			}
		}

		public void Pause()
		{
			if (m_bLoaded)
			{
				Halt();
				SetPlayState(1, 2);
			}
		}

		public void FastForward(double rate)
		{
			if (m_bLoaded)
			{
				Run(Math.Abs(rate), 1, 4);
			}
		}

		public void Reverse(double rate)
		{
			if (m_bLoaded)
			{
				Run(-Math.Abs(rate), 1, 5);
			}
		}

		public void JogForward(int numberOfFrames)
		{
			int end = m_areaStart + m_areaDuration;
			CurrentPositionInFrames = m_position + numberOfFrames;
			if (m_bLoaded && m_position == end && numberOfFrames > 0)
			{
				Raise(ReachedForwardBound);
			}
		}

		public void JogBack(int numberOfFrames)
		{
			CurrentPositionInFrames = m_position - numberOfFrames;
			if (m_bLoaded && m_position == m_areaStart && numberOfFrames > 0)
			{
				Raise(ReachedReverseBound);
			}
		}

		public void SetWindowPosition(int left, int top, int width, int height)
		{
			SetBounds(left, top, width, height);
		}

		/// <summary>
		/// The current frame as a bitmap handle the caller frees with GDI32 DeleteObject (under Mono
		/// stubs/win32's, which frees nothing): a blank picture of the preferred size with the frame
		/// number on it. 0 while nothing is loaded.
		/// </summary>
		public void GetCurrentImage(ref long pDIB)
		{
			pDIB = 0;
			if (m_bLoaded)
			{
				using (Bitmap frame = new Bitmap(PreferredWidth, PreferredHeight))
				using (Graphics g = Graphics.FromImage(frame))
				{
					g.Clear(BackColor);
					TextRenderer.DrawText(g, m_position.ToString(), Font, new Point(4, 4), ForeColor);
					pDIB = (long)frame.GetHbitmap();
				}
			}
		}

		public void GetPlayableArea_Frames(ref int pStart, ref int pDuration)
		{
			pStart = m_areaStart;
			pDuration = m_areaDuration;
		}

		/// <summary>
		/// Ignored until media is loaded; the area is kept within the file.
		/// </summary>
		public void SetPlayableArea_Frames(int start, int duration)
		{
			if (m_bLoaded)
			{
				m_areaStart = Math.Max(0, Math.Min(m_totalFrames, start));
				m_areaDuration = Math.Max(0, Math.Min(m_totalFrames - m_areaStart, duration));
				CurrentPositionInFrames = m_position;
			}
		}

		/// <summary>
		/// Fits the video's aspect ratio (AspectRatio, else 4:3) into the given rectangle, centred.
		/// </summary>
		public void CalcPreferredPositionAndSize(ref int pLeft, ref int pTop, ref int pWidth, ref int pHeight)
		{
			double aspect = AspectRatio > 0 ? AspectRatio : 4.0 / 3.0;
			long width = Math.Max(0, pWidth);
			long height = Math.Max(0, pHeight);
			if (width > height * aspect)
			{
				long fitted = (long)(height * aspect);
				pLeft = unchecked((int)(pLeft + (width - fitted) / 2));
				width = fitted;
			}
			else
			{
				long fitted = (long)(width / aspect);
				pTop = unchecked((int)(pTop + (height - fitted) / 2));
				height = fitted;
			}
			pWidth = (int)width;
			pHeight = (int)height;
		}
		#endregion

		#region Playback
		private void Run(double rate, int playState, int eventState)
		{
			if (rate == 0)
			{
				Pause();
				return;
			}
			m_rate = rate;
			m_exactPosition = m_position;
			m_clock.Reset();
			m_clock.Start();
			m_timer.Start();
			SetPlayState(playState, eventState);
		}

		private void Halt()
		{
			m_timer.Stop();
			m_clock.Stop();
			m_rate = 0;
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			double elapsed = m_clock.Elapsed.TotalMilliseconds;
			m_clock.Reset();
			m_clock.Start();
			m_exactPosition += m_rate * elapsed * 10000 / FrameTimeInRefTime;

			int end = m_areaStart + m_areaDuration;
			if (m_rate > 0 && m_exactPosition >= end)
			{
				if (m_rate == 1 && LoopPlay != 0)
				{
					m_exactPosition = m_areaStart;
				}
				else
				{
					StopAt(end, m_rate == 1 ? MediaComplete : ReachedForwardBound);
					return;
				}
			}
			else if (m_rate < 0 && m_exactPosition <= m_areaStart)
			{
				StopAt(m_areaStart, ReachedReverseBound);
				return;
			}
			m_position = (int)m_exactPosition;
			Invalidate();
		}

		private void StopAt(int position, EventHandler boundEvent)
		{
			Halt();
			CurrentPositionInFrames = position;
			SetPlayState(1, 2);
			Raise(boundEvent);
		}

		private void SetPlayState(int playState, int eventState)
		{
			m_playState = playState;
			if (m_eventState != eventState)
			{
				m_eventState = eventState;
				if (PlaystateChanged != null)
				{
					PlaystateChanged(this, new _IClipPlayerEvents_PlaystateChangedEvent(eventState));
				}
			}
			Invalidate();
		}

		private void Raise(EventHandler handler)
		{
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void OnError(int errorLevel, string errorDescription)
		{
			if (Error != null)
			{
				Error(this, new _IClipPlayerEvents_ErrorEvent(errorLevel, errorDescription));
			}
		}
		#endregion

		#region Control overrides
		/// <summary>
		/// Button values are the Win32 MK_ flags the native control passes (1 left, 2 right, 16 middle).
		/// </summary>
		private static int ToNativeButton(MouseButtons button)
		{
			return (button == MouseButtons.Left ? 1 : 0) | (button == MouseButtons.Right ? 2 : 0) | (button == MouseButtons.Middle ? 0x10 : 0);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (MouseButtonDown != null)
			{
				MouseButtonDown(this, new _IClipPlayerEvents_MouseButtonDownEvent(ToNativeButton(e.Button), e.X, e.Y));
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (MouseButtonUp != null)
			{
				MouseButtonUp(this, new _IClipPlayerEvents_MouseButtonUpEvent(ToNativeButton(e.Button), e.X, e.Y));
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (MouseMoveEvent != null)
			{
				MouseMoveEvent(this, new _IClipPlayerEvents_MouseMoveEvent(e.X, e.Y));
			}
		}

		/// <summary>
		/// No picture; the frame position is written in the corner.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_bLoaded)
			{
				TextRenderer.DrawText(e.Graphics, m_position + " / " + m_totalFrames, Font, new Point(4, 4), ForeColor);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_timer.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
