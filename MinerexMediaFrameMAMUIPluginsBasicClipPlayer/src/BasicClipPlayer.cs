/*
 * Wraps an ActiveX clip player in a Windows Forms user control and exposes it through
 * IBasicClipPlayer, turning the player's integer play states, mouse button codes and errors into
 * .NET events. The player is created only on the first LoadFile and is kept sized to the client
 * area. Almost every call into it sits in a try/catch that swallows the failure and returns a
 * fallback value. A timecode file reader runs beside the player: LoadFile points it at a ".tc"
 * file next to an ".mpg" clip, and subscribers see Ready only after DoReady finds that neither the
 * player nor the reader is still awaited. While the clip plays, a timer polls the frame position
 * and raises OnPlayerPositionChanged with the frame number and its timecode.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using AxClipPlayerLibrary;
using Minerex.MediaFrame.MAMUIPlugins;
using Minerex.MediaFrame.MAMUIPlugins.BasicClipPlayer;

namespace Minerex.MediaFrame.MAMUIPlugins.BasicClipPlayer
{
    public partial class BasicClipPlayer : UserControl, IBasicClipPlayer
    {
        /// <summary>
        /// GDI call used by CurrentImage to release the bitmap handle from the player once it has
        /// been copied into a managed Bitmap.
        /// </summary>
        [DllImport("GDI32.dll")]
        public static extern bool DeleteObject(IntPtr objectHandle);

        /// <summary>
        /// Set only after a successful Load in LoadFile; cleared by Unload and by a failed Load.
        /// </summary>
        private string m_fileName = string.Empty;
        /// <summary>
        /// Stays null until the first LoadFile calls CreatePlayer, so members used earlier either
        /// test for null or fall through to their catch block.
        /// </summary>
        private AxCClipPlayer m_axPlayer;
        /// <summary>
        /// Start offset handed to the timecode reader; GetFileInfo resets it to 0 on every load.
        /// </summary>
        private long m_absoluteStart;
        /// <summary>
        /// Set true only when the player reports the Ready play state; LoadFile and Unload clear
        /// it. Stop, GetTimeCode, AverageTimePerFrame and the timer tick all check it.
        /// </summary>
        private bool m_bMediaLoaded;
        /// <summary>
        /// Interval in milliseconds for the position timer; it is read each time StartUpdateTimer
        /// starts the timer.
        /// </summary>
        private int m_updatePeriod = 100;
        /// <summary>
        /// Cached copy of Volume, applied to the player after every Load so a value set before a
        /// clip exists still takes effect.
        /// </summary>
        private int m_volume = 100;
        /// <summary>
        /// Cached copy of Balance, applied after every Load like m_volume.
        /// </summary>
        private int m_balance = 0;
        /// <summary>
        /// Windows Forms timer, so its Tick handler runs on the UI thread.
        /// </summary>
        private Timer m_updateTimer;
        private TimeCodeFileReader m_tcReader;
        /// <summary>
        /// Receives the out value of EndLoad when the reader finishes; Unload clears it.
        /// </summary>
        private bool m_bHaveTimeCodes;
        /// <summary>
        /// DoReady holds back the Ready notification while this flag or m_bWaitingOnPlayer is still
        /// true.
        /// </summary>
        private bool m_bWaitingOnReader;
        private bool m_bWaitingOnPlayer;
        /// <summary>
        /// Set by FastForward and Reverse; reset to None when those calls fail, on stop-like play
        /// states and when the media completes.
        /// </summary>
        private CurrentOffSpeedAction m_currentOffSpeedAction;

        /// <summary>
        /// Delegate types for calls passed to Control.Invoke, so reader events are handled on the
        /// UI thread.
        /// </summary>
        private delegate void TimeCodeReaderStateChangedDelegate(TimeCodeReaderState state);
        private TimeCodeReaderStateChangedDelegate m_threadSafeTimeCodeReaderStateChangedHandler;
        private delegate void TimeCodeReaderErrorDelegate(string error);
        private TimeCodeReaderErrorDelegate m_threadSafeTimeCodeReaderErrorHandler;

        /// <summary>
        /// Tells DoReady which side has just reported Ready.
        /// </summary>
        private enum WaitComponent { Player, Reader };

        /// <summary>
        /// Creates the reader and the timer at once. The ActiveX player waits for LoadFile.
        /// </summary>
        public BasicClipPlayer()
        {
            InitializeComponent();

            m_tcReader = new TimeCodeFileReader();
            m_tcReader.OnStateChange +=
                new TimeCodeReaderStateChangeHandler(m_tcReader_OnStateChange);
            m_tcReader.OnError += new TimeCodeReaderErrorHandler(m_tcReader_OnError);

            m_updateTimer = new Timer();
            m_updateTimer.Tick += new EventHandler(m_updateTimer_Tick);

            // Built once here and passed to Invoke by the reader event handlers.
            m_threadSafeTimeCodeReaderStateChangedHandler = 
                new TimeCodeReaderStateChangedDelegate(ThreadSafeTimeCodeReaderStateChanged);
            m_threadSafeTimeCodeReaderErrorHandler = 
                new TimeCodeReaderErrorDelegate(ThreadSafeTimeCodeReaderError);
        }

        #region Properties

        [Category("Basic Clip Player"),
        Description("If true, video is scaled to fit the client area"),
        Browsable(false),
        DefaultValue(false)]
        public bool ScaleVideoToWindow
        {
            // With no player, reading m_axPlayer throws and the catch returns false. The player
            // stores the flag as 0 or 1.
            get
            {
                bool bScaleVideo = false;
                try
                {
                    bScaleVideo = (m_axPlayer.ScaleVideoToFitWindow == 0) ? false : true;
                }
                catch(Exception)
                {
                    bScaleVideo = false;
                }

                return bScaleVideo;
            }
            set
            {
                try
                {
                    if (m_axPlayer != null)
                        m_axPlayer.ScaleVideoToFitWindow = value ? 1 : 0;
                }
                catch(Exception)
                {
                }
            }
        }

        [Category("Basic Clip Player"),
        Description("The full-path name of the file used for logging output"),
        Browsable(false),
        DefaultValue("")]
        public string LogFileName
        {
            // Neither accessor tests for a null player. Before one exists, the getter returns an
            // empty string through its catch and the setter drops the value.
            get
            {
                string logFile = string.Empty;
                try
                {
                    logFile = m_axPlayer.LogFileName;
                }
                catch(Exception)
                {
                    logFile = string.Empty;
                }

                return logFile;
            }
            set
            {
                try
                {
                    m_axPlayer.LogFileName = value;
                }
                catch(Exception)
                {
                }
            }
        }

        [Category("Basic Clip Player"),
        Description("The amount of detail sent to the log file where 0 - none and 10 - max"),
        Browsable(false),
        DefaultValue(0)]
        public int LoggingLevel
        {
            // Returns -1 when there is no player or the read fails.
            get
            {
                int level = -1;
                try
                {
                    if (m_axPlayer != null)
                        level = m_axPlayer.LoggingLevel;
                }
                catch(Exception)
                {
                    level = -1;
                }

                return level;
            }
            set
            {
                // Clamped to 0–10, so 15 becomes 10 and -3 becomes 0. The level is not cached, so
                // a value set before the player exists is lost.
                if (value > 10)
                    value = 10;
                if (value < 0)
                    value = 0;

                try
                {
                    if (m_axPlayer != null)
                        m_axPlayer.LoggingLevel = value;
                }
                catch(Exception)
                {
                }
            }
        }

        [Category("Basic Clip Player"),
        Description("The time between OnPositionChanged events (in milliseconds) during playback"),
        Browsable(true),
        DefaultValue(100)]
        public int UpdatePeriod
        {
            get
            {
                return m_updatePeriod;
            }
            set
            {
                // Kept at 1 or more because a Windows Forms Timer throws on an Interval below 1. A
                // new value takes effect only at the next Play, FastForward or Reverse.
                if (value < 1)
                    value = 1;
                m_updatePeriod = value;
            }
        }

        [Browsable(false)]
        public CurrentOffSpeedAction CurrentOffSpeedAction
        {
            get
            {
                return m_currentOffSpeedAction;
            }
        }
        #endregion

        #region Player Control Methods

        /// <summary>
        /// Returns true once the player's Load succeeds, whether or not timecodes are found.
        /// MediaLoaded stays false until the player later reports Ready. A null or empty name still
        /// unloads the current clip and then returns false.
        /// </summary>
        public bool LoadFile(string fileName)
        {
            if(!GetFileInfo(fileName))
                return false;

            if(m_axPlayer == null)
                CreatePlayer();

            try
            {
                // Releases any earlier clip. A throw here, for example when nothing is loaded yet,
                // is ignored.
                m_axPlayer.Unload();
            }
            catch(Exception)
            {
            }

            m_bMediaLoaded = false;

            if(!String.IsNullOrEmpty(fileName))
            {
                // Set before Load so that a Ready notification during Load is held by DoReady
                // until the reader also finishes.
                m_bWaitingOnPlayer = true;

                try
                {
                    m_axPlayer.Load(fileName);
                    // Applies the cached volume and balance to the newly loaded clip.
                    m_axPlayer.Volume = m_volume;
                    m_axPlayer.Balance = m_balance;
                }
                catch(Exception)
                {
                    // A failed Load leaves no file name and returns before the reader starts.
                    m_fileName = string.Empty;
                    return false;
                }

                if(m_tcReader != null)
                {
                    // For example "clips/a.mpg" becomes "clips/a", and the reader loads
                    // "clips/a.tc". Any other extension gives an empty path, so no reader load
                    // starts and m_bWaitingOnReader keeps its current value.
                    string filePath = StripMediaTypeExtension(ref fileName);
                    if(filePath != string.Empty)
                    {
                        // Set before BeginLoad so the reader's Ready event, routed through
                        // DoReady, can clear it.
                        m_bWaitingOnReader = true;
                        m_tcReader.BeginLoad(filePath + ".tc", m_absoluteStart);
                        // Calls EndLoad with 25 until it reports completion. DoEvents keeps this
                        // UI thread processing messages, which the reader events marshalled
                        // through Invoke and the player's notifications depend on while the loop
                        // runs.
                        while(!m_tcReader.EndLoad(25, out m_bHaveTimeCodes))
                            Application.DoEvents();
                    }
                }

                m_fileName = fileName;
                // Leaves the new clip paused instead of playing.
                m_axPlayer.Pause();

                return true;
            }

            return false;
        }

        /// <summary>
        /// LastIndexOf is case-sensitive, so "a.MPG" gives an empty result. Remove cuts everything
        /// from the match onward, so "a.mpg.x" becomes "a". The ref argument itself is never
        /// changed.
        /// </summary>
        private string StripMediaTypeExtension(ref string fileName)
        {
            string filePath;

            int index = fileName.LastIndexOf(".mpg");
            if(index >= 0)
                filePath = fileName.Remove(index);
            else
                filePath = string.Empty;

            return filePath;
        }

        /// <summary>
        /// Only resets m_absoluteStart to 0 and always reports success.
        /// </summary>
        private bool GetFileInfo(string fileName)
        {
            m_absoluteStart = 0;
            return true;
        }

        /// <summary>
        /// Resets the clip state without touching the waiting flags or the timer.
        /// </summary>
        public void Unload()
        {
            try
            {
                m_axPlayer.Unload();
            }
            catch(Exception)
            {
            }

            m_fileName = string.Empty;
            m_absoluteStart = 0;
            m_bHaveTimeCodes = false;
            m_bMediaLoaded = false;
        }

        /// <summary>
        /// The position timer starts only if Play does not throw.
        /// </summary>
        public void Play()
        {
            try
            {
               m_axPlayer.Play();
            }
            catch(Exception)
            {
                return;
            }

            StartUpdateTimer();
        }

        /// <summary>
        /// StopUpdateTimer also pushes one final position, so subscribers see where playback
        /// halted.
        /// </summary>
        public void Pause()
        {
            try
            {
                m_axPlayer.Pause();
            }
            catch(Exception)
            {
            }

            StopUpdateTimer();
        }

        /// <summary>
        /// Pauses the player instead of stopping it, and only once Ready has been seen. Before that
        /// the call does nothing.
        /// </summary>
        public void Stop()
        {
            if(m_bMediaLoaded == true)
            {
                try
                {
                    m_axPlayer.Pause();
                }
                catch(Exception)
                {
                }

                StopUpdateTimer();
            }
        }

        /// <summary>
        /// The rate is passed to the player unchanged. The off-speed action is recorded only if the
        /// call returns without throwing.
        /// </summary>
        public void FastForward(double rate)
        {
            try
            {
                m_axPlayer.FastForward(rate);
                m_currentOffSpeedAction = CurrentOffSpeedAction.FastForward;
            }
            catch(Exception)
            {
                m_currentOffSpeedAction = CurrentOffSpeedAction.None;
                return;
            }
            StartUpdateTimer();
        }

        /// <summary>
        /// Same pattern as FastForward, with Reverse as the recorded action.
        /// </summary>
        public void Reverse(double rate)
        {
            try
            {
                m_axPlayer.Reverse(rate);
                m_currentOffSpeedAction = CurrentOffSpeedAction.Reverse;
            }
            catch(Exception)
            {
                m_currentOffSpeedAction = CurrentOffSpeedAction.None;
                return;
            }

            StartUpdateTimer();
        }

        /// <summary>
        /// The sign picks the direction: -5 calls JogBack(5) and 5 calls JogForward(5). Zero moves
        /// nothing but still reports the position.
        /// </summary>
        public void Jog(int deltaFrames)
        {
            if(deltaFrames < 0)
            {
                try
                {
                    m_axPlayer.JogBack(-deltaFrames);
                }
                catch(Exception)
                {
                }
            }
            else if(deltaFrames > 0)
            {
                try
                {
                    m_axPlayer.JogForward(deltaFrames);
                }
                catch(Exception)
                {
                }
            }

            UpdateCurrentPosition();
        }

        [Browsable(false)]
        public bool MediaLoaded
        {
            get
            {
                return m_bMediaLoaded;
            }
        }

        [Browsable(false)]
        public PlayState PlayState
        {
            get
            {
                // Codes 0–11 are cast directly to PlayState, so this relies on the enum matching
                // the player's numbering. A code of 12, or a failed read, gives Undefined.
                PlayState playState = PlayState.Undefined;
                int state = 0;

                try
                {
                    state = m_axPlayer.PlayState;
                    if(state >= 0 && state <= 11)
                        playState = (PlayState)state;
                }
                catch(Exception)
                {
                    playState = PlayState.Undefined;
                }

                return playState;
            }
        }

        [Browsable(false)]
        public long CurrentPosition
        {
            get
            {
                // Returns -1 when there is no player or the read fails.
                long position = -1;
                try
                {
                    position = (long)m_axPlayer.CurrentPositionInFrames;
                }
                catch(Exception)
                {
                    position = -1;
                }

                return position;
            }
            set
            {
                try
                {
                    // The long is cast to int for the player. After a successful seek,
                    // UpdateCurrentPosition reports the new frame and timecode.
                    if(m_axPlayer != null)
                        m_axPlayer.CurrentPositionInFrames = (int)value;
                }
                catch(Exception)
                {
                    return;
                }

                UpdateCurrentPosition();
            }
        }

        public bool SetCurrentPositionFromTimeCode(string timeCode)
        {
            bool success = false;
            int frame;
            // The reader maps the timecode to a frame. False is returned if it cannot, and the
            // player is not touched.
            if(m_tcReader.GetFrameNumber(timeCode, out frame))
            {
                m_axPlayer.CurrentPositionInFrames = frame;
                UpdateCurrentPosition();
                success = true;
            }
            return success;
        }

        public bool SetPlayableArea(long start, long duration)
        {
            bool success = false;

            try
            {
                // Both values are narrowed to int before they reach the player. False means the
                // player call threw.
                m_axPlayer.SetPlayableArea_Frames((int)start, (int)duration);
                success = true;
            }
            catch(Exception)
            {
            }

            return success;
        }

        public bool GetPlayableArea(out long start, out long duration)
        {
            int _start = -1;
            int _duration = -1;
            bool success = false;
            try
            {
                // On failure both outputs are -1 and false is returned.
                m_axPlayer.GetPlayableArea_Frames(ref _start, ref _duration);
                start = _start;
                duration = _duration;
                success = true;
            }
            catch(Exception)
            {
                start = -1;
                duration = -1;
            }

            return success;
        }

        [Browsable(false)]
        public Bitmap CurrentImage
        {
            get
            {
                Bitmap image = null;
                long handle = 0;
                try
                {
                    // The player fills in a bitmap handle. Zero means no image, and the getter
                    // then returns null.
                    m_axPlayer.GetCurrentImage(ref handle);
                }
                catch(Exception)
                {
                }

                if(handle != 0)
                {
                    // FromHbitmap builds a managed copy, so the GDI handle is deleted at once to
                    // avoid leaking it.
                    image = Bitmap.FromHbitmap((IntPtr)handle);
                    DeleteObject((IntPtr)handle);
                }

                return image;
            }
        }

        [Category("Basic Clip Player"),
        Description("Audio volume - range [0 to 100]"),
        Browsable(false),
        DefaultValue(100)]
        public int Volume
        {
            get
            {
                // Without a player the cached value is returned.
                int volume = m_volume;
                try
                {
                    if(m_axPlayer != null)
                        volume = m_axPlayer.Volume;
                }
                catch(Exception)
                {
                }
                return volume;
            }
            set
            {
                // Clamped to 0–100, so 130 is stored as 100. The cached value is kept even when no
                // player exists yet.
                if(value < 0)
                    value = 0;
                else if(value > 100)
                    value = 100;
                m_volume = value;
                try
                {
                    if(m_axPlayer != null)
                        m_axPlayer.Volume = value;
                }
                catch(Exception)
                {
                }
            }
        }

        [Category("Basic Clip Player"),
        Description("Audio balance - range [-100 (all left) to +100 (all right)]"),
        Browsable(false),
        DefaultValue(0)]
        public int Balance
        {
            get
            {
                // Unlike Volume, the getter returns 0 rather than the cached value when there is
                // no player.
                int balance = 0;
                try
                {
                    if(m_axPlayer != null)
                        balance = m_axPlayer.Balance;
                }
                catch(Exception)
                {
                }
                return balance;
            }
            set
            {
                // Clamped to -100–100 and cached for the next Load.
                if(value < -100)
                    value = -100;
                else if(value > 100)
                    value = 100;
                m_balance = value;
                try
                {
                    if(m_axPlayer != null)
                        m_axPlayer.Balance = value;
                }
                catch(Exception)
                {
                }
            }
        }

        [Browsable(false)]
        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }

        [Browsable(false)]
        public bool HasAudio
        {
            get
            {
                // The player reports a nonzero int for true. With no player the catch leaves 0,
                // which gives false.
                int hasAudio = 0;
                try
                {
                    hasAudio = m_axPlayer.ContainsAudio;
                }
                catch(Exception)
                {
                }

                return (hasAudio != 0) ? true : false;
            }
        }

        [Browsable(false)]
        public bool HasVideo
        {
            get
            {
                int hasVideo = 0;
                try
                {
                    hasVideo = m_axPlayer.ContainsVideo;
                }
                catch(Exception)
                {
                }

                return (hasVideo != 0) ? true : false;
            }
        }

        [Browsable(false)]
        public long TotalFrames
        {
            get
            {
                // 0 when there is no player or the read fails.
                long total = 0;
                try
                {
                    total = m_axPlayer.TotalDurationInFrames;
                }
                catch(Exception)
                {
                }

                return total;
            }
        }

        [Browsable(false)]
        public Size PreferredVideoSize
        {
            get
            {
                // 0 x 0 when there is no player or either read fails.
                Size preferredSize = new Size(0, 0);
                int height = 0;
                int width = 0;
                try
                {
                    height = m_axPlayer.PreferredHeight;
                    width = m_axPlayer.PreferredWidth;
                    preferredSize.Width = width;
                    preferredSize.Height = height;
                }
                catch(Exception)
                {
                    preferredSize.Width = 0;
                    preferredSize.Height = 0;
                }

                return preferredSize;
            }
        }

        [Browsable(false)]
        public bool Recording
        {
            get
            {
                int isRecording = 0;
                try
                {
                    // Reads the player's IsUnderConstruction flag, where nonzero means true.
                    isRecording = m_axPlayer.IsUnderConstruction;
                }
                catch(Exception)
                {
                }

                return (isRecording != 0) ? true : false;
            }
        }

        [Browsable(false)]
        public long AverageTimePerFrame
        {
            get
            {
                long averageTime = 0;

                // The player is queried only after Ready. Before that, or on failure, the result
                // is 0.
                if(m_bMediaLoaded)
                {
                    try
                    {
                        averageTime = m_axPlayer.AverageTimePerFrameInRefTime;
                    }
                    catch(Exception)
                    {
                    }
                }
                    
                return averageTime;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the ActiveX control the way designer code would. Its saved OcxState comes from
        /// this control's resources, and its events are hooked before it is added to Controls
        /// between BeginInit and EndInit.
        /// </summary>
        private void CreatePlayer()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(BasicClipPlayer));
            this.SuspendLayout();

            //
            // create the player OCX
            //
            m_axPlayer = new AxClipPlayerLibrary.AxCClipPlayer();
            ((System.ComponentModel.ISupportInitialize)(m_axPlayer)).BeginInit();
            m_axPlayer.Enabled = true;
            m_axPlayer.Location = new System.Drawing.Point(0, 0);
            m_axPlayer.Name = "m_axPlayer";
            m_axPlayer.OcxState = (System.Windows.Forms.AxHost.State)(resources.GetObject("m_axPlayer.OcxState"));
            m_axPlayer.Size = new System.Drawing.Size(373, 305);
            m_axPlayer.TabIndex = 0;
            m_axPlayer.MouseMoveEvent += new AxClipPlayerLibrary._IClipPlayerEvents_MouseMoveEventHandler(m_axPlayer_MouseMoveEvent);
            m_axPlayer.Error += new AxClipPlayerLibrary._IClipPlayerEvents_ErrorEventHandler(m_axPlayer_Error);
            m_axPlayer.MediaComplete += new EventHandler(m_axPlayer_MediaComplete);
            m_axPlayer.MouseButtonDown += new AxClipPlayerLibrary._IClipPlayerEvents_MouseButtonDownEventHandler(m_axPlayer_MouseButtonDown);
            m_axPlayer.MouseButtonUp += new AxClipPlayerLibrary._IClipPlayerEvents_MouseButtonUpEventHandler(m_axPlayer_MouseButtonUp);
            m_axPlayer.PlaystateChanged += new AxClipPlayerLibrary._IClipPlayerEvents_PlaystateChangedEventHandler(m_axPlayer_PlaystateChanged);
            
            // add control to user control collection
            this.Controls.Add(m_axPlayer);

            ((System.ComponentModel.ISupportInitialize)(m_axPlayer)).EndInit();
            this.ResumeLayout(false);

            // Passes this user control's window handle to the player as a 64-bit integer. Reading
            // Handle creates the window if it does not exist yet. The video area is then sized to
            // the client rectangle.
            m_axPlayer.Initialize(this.Handle.ToInt64());
            m_axPlayer.SetWindowPosition(0, 0, ClientRectangle.Width, ClientRectangle.Height);
        }

        /// <summary>
        /// Maps the player's button codes to MouseButtons. For example, 16 gives Middle. Any code
        /// not listed gives None, and both mouse handlers then drop the event.
        /// </summary>
        private MouseButtons ConvertWin32MouseButtonToNetMouseButton(int win32MouseButton)
        {
            MouseButtons netMouseButton = MouseButtons.None;
            switch(win32MouseButton)
            {
            case 1:     // LEFTBUTTON
                netMouseButton = MouseButtons.Left;
                break;
            case 2:     // RIGHTBUTTON
                netMouseButton = MouseButtons.Right;
                break;
            case 16:    // MIDDLEBUTTON:
                netMouseButton = MouseButtons.Middle;
                break;
            case 32:    // XBUTTON1 
                netMouseButton = MouseButtons.XButton1;
                break;
            case 64:    // XBUTTON2
                netMouseButton = MouseButtons.XButton2;
                break;
            default:
                break;
            }

            return netMouseButton;
        }

        /// <summary>
        /// Stops polling, then pushes one last position so subscribers see the final frame.
        /// </summary>
        private void StopUpdateTimer()
        {
            m_updateTimer.Stop();
            UpdateCurrentPosition();
        }

        /// <summary>
        /// The timer runs only when someone subscribes to position changes. The interval is re-read
        /// at each start.
        /// </summary>
        private void StartUpdateTimer()
        {
            if(OnPlayerPositionChanged != null)
            {
                m_updateTimer.Interval = m_updatePeriod;
                m_updateTimer.Start();
            }
        }

        /// <summary>
        /// Does nothing without subscribers, or if reading the frame throws. The timecode passed on
        /// is null while MediaLoaded is false.
        /// </summary>
        private void UpdateCurrentPosition()
        {
            if(OnPlayerPositionChanged != null)
            {
                int frame = 0;
                try
                {
                    frame = m_axPlayer.CurrentPositionInFrames;
                }
                catch(Exception)
                {
                    return;
                }

                string timeCode = GetTimeCode(frame);

                OnPlayerPositionChanged(this, frame, timeCode);
            }
        }

        /// <summary>
        /// Returns null before Ready, an empty string if the reader throws, and otherwise whatever
        /// the reader returns for the frame.
        /// </summary>
        public string GetTimeCode(long position)
        {
            string timeCode = null;
            if(m_bMediaLoaded == false)
                return null;

            try
            {
                timeCode = m_tcReader.GetTimeCode((long)position);
            }
            catch(Exception)
            {
                timeCode = string.Empty;
            }

            return timeCode;
        }

        public string GetCurrentPositionTimeCode()
        {
            // Reads the frame straight from the player and converts it with GetTimeCode.
            return GetTimeCode(m_axPlayer.CurrentPositionInFrames);
        }

        public long GetFrameNumerFromTimeCode(string timeCode)
        {
            return -1;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Pushes the current position on every tick. The PlayState read works as a probe: if the
        /// player throws, the timer is stopped.
        /// </summary>
        private void m_updateTimer_Tick(object sender, EventArgs e)
        {
            if(MediaLoaded && OnPlayerPositionChanged != null)
            {
                UpdateCurrentPosition();

                try
                {
                    PlayState playState = (PlayState)m_axPlayer.PlayState;
                }
                catch(Exception)
                {
                    StopUpdateTimer();
                }
            }
        }

        // Immediate notification that the play state has changed
        //
        private void m_axPlayer_PlaystateChanged(object sender, _IClipPlayerEvents_PlaystateChangedEvent e)
        {
            // Ready is the only state that sets MediaLoaded.
            if(e.state == (int)PlayState.Ready)
                m_bMediaLoaded = true;
            else if( e.state == (int)PlayState.Closed 
                || e.state == (int)PlayState.Paused
                || e.state == (int)PlayState.Stopped)
            {
                // Closed, Paused and Stopped end any fast-forward or reverse and stop position
                // polling.
                m_currentOffSpeedAction = CurrentOffSpeedAction.None;
                StopUpdateTimer();
                UpdateCurrentPosition();
            }
            else if(e.state == (int)PlayState.Undefined)
            {
                m_currentOffSpeedAction = CurrentOffSpeedAction.None;
                StopUpdateTimer();
            }

            if(OnPlayStateChange != null)
            {
                // Only codes from Undefined to ForwardPassThru are forwarded. Ready is routed
                // through DoReady instead of being passed on at once.
                if(e.state >= (int)PlayState.Undefined && e.state <= (int)PlayState.ForwardPassThru)
                {
                    // THE ACTIVEX SENDS NOTIFICATION OF READY BEFORE THE FILE HAS ACTUALLY LOADED (!?).
                    // SO DON'T PASS ON NOTIFICATION OF READY UNTIL WE'VE ACTUALLY LOADED THE TIMECODE FILE, TOO
                    if(e.state == (int)PlayState.Ready)
                        DoReady(WaitComponent.Player);
                    else
                        OnPlayStateChange(this, (PlayState)e.state);
                }
            }
        }

        /// <summary>
        /// Reports the final position before telling subscribers that the media has completed.
        /// </summary>
        private void m_axPlayer_MediaComplete(object sender, EventArgs e)
        {
            UpdateCurrentPosition();
            m_currentOffSpeedAction = CurrentOffSpeedAction.None;
            if(OnPlayerMediaComplete != null)
                OnPlayerMediaComplete(this);
        }

        /// <summary>
        /// Raised with a click count of 1 and a wheel delta of 0. Buttons that do not map are
        /// dropped.
        /// </summary>
        private void m_axPlayer_MouseButtonDown(object sender, _IClipPlayerEvents_MouseButtonDownEvent e)
        {
            if(OnPlayerMouseDown != null)
            {
                MouseButtons netMouseButton = ConvertWin32MouseButtonToNetMouseButton(e.button);
                if(netMouseButton != System.Windows.Forms.MouseButtons.None)
                {
                    MouseEventArgs netMouseInputArgs = new MouseEventArgs(netMouseButton, 1, e.x, e.y, 0);
                    OnPlayerMouseDown(this, netMouseInputArgs);
                }
            }
        }

        private void m_axPlayer_MouseButtonUp(object sender, _IClipPlayerEvents_MouseButtonUpEvent e)
        {
            if(OnPlayerMouseUp != null)
            {
                MouseButtons netMouseButton = ConvertWin32MouseButtonToNetMouseButton(e.button);
                if(netMouseButton != System.Windows.Forms.MouseButtons.None)
                {
                    MouseEventArgs netMouseInputArgs = new MouseEventArgs(netMouseButton, 1, e.x, e.y, 0);
                    OnPlayerMouseUp(this, netMouseInputArgs);
                }
            }
        }

        /// <summary>
        /// Moves always carry MouseButtons.None and a click count of 0.
        /// </summary>
        private void m_axPlayer_MouseMoveEvent(object sender, _IClipPlayerEvents_MouseMoveEvent e)
        {
            if(OnPlayerMouseMove != null)
            {
                MouseEventArgs netMouseInputArgs = new MouseEventArgs(MouseButtons.None, 0, e.x, e.y, 0);
                OnPlayerMouseMove(this, netMouseInputArgs);
            }
        }

        /// <summary>
        /// Passes the player's error description to subscribers.
        /// </summary>
        private void m_axPlayer_Error(object sender, _IClipPlayerEvents_ErrorEvent e)
        {
            if(OnPlayerError != null)
            {
                OnPlayerError(this, e.errorDescription);
            }
        }

        #endregion

        #region Events
        public event PlayStateChangeHandler OnPlayStateChange;
        public event PlayerMouseDownHandler OnPlayerMouseDown;
        public event PlayerMouseUpHandler OnPlayerMouseUp;
        public event PlayerMouseMoveHandler OnPlayerMouseMove;
        public event PlayerMediaComplete OnPlayerMediaComplete;
        public event PlayerError OnPlayerError;
        /// <summary>
        /// Raised by UpdateCurrentPosition with the frame and its timecode. Whether it has
        /// subscribers also decides whether the timer runs at all.
        /// </summary>
        public event PlayerPositionChanged OnPlayerPositionChanged;

        #endregion

        #region Thread-safe event handlers

        /// <summary>
        /// Keeps the player's video window matched to the client area. Before the player exists, a
        /// resize does nothing.
        /// </summary>
        private void BasicClipPlayer_Resize(object sender, EventArgs e)
        {
            if(m_axPlayer != null)
                m_axPlayer.SetWindowPosition(0, 0, ClientRectangle.Width, ClientRectangle.Height);
        }

        /// <summary>
        /// Invoke runs the handler on this control's UI thread and waits for it, so DoReady and
        /// subscriber events run there.
        /// </summary>
        private void m_tcReader_OnStateChange(object sender, TimeCodeReaderState state)
        {
            this.Invoke(m_threadSafeTimeCodeReaderStateChangedHandler, state);
        }

        /// <summary>
        /// Marshalled to the UI thread the same way as state changes.
        /// </summary>
        private void m_tcReader_OnError(object sender, string error)
        {
            this.Invoke(m_threadSafeTimeCodeReaderErrorHandler, error);
        }

        private void ThreadSafeTimeCodeReaderStateChanged(TimeCodeReaderState state)
        {
            // Reader states other than Ready are ignored.
            if(state == TimeCodeReaderState.Ready)
                DoReady(WaitComponent.Reader);
        }

        /// <summary>
        /// A reader error still ends the wait for the reader, so Ready is raised without timecodes.
        /// The error text is forwarded to OnPlayerError.
        /// </summary>
        private void ThreadSafeTimeCodeReaderError(string error)
        {
            if(OnPlayerError != null)
                OnPlayerError(this, error);
            if(m_bWaitingOnReader)
                DoReady(WaitComponent.Reader);
        }

        /// <summary>
        /// Trace for "a.mpg": LoadFile sets both flags. Player Ready clears the player flag, and
        /// nothing is raised yet. Reader Ready clears the reader flag, and Ready is raised. For a
        /// non-.mpg clip the reader flag stays false, so player Ready raises Ready at once. A
        /// report while neither flag is set raises Ready again.
        /// </summary>
        private void DoReady(WaitComponent component)
        {
            if(WaitComponent.Player == component && m_bWaitingOnPlayer)
                m_bWaitingOnPlayer = false;

            if(WaitComponent.Reader == component && m_bWaitingOnReader)
                m_bWaitingOnReader = false;

            if(!m_bWaitingOnPlayer && !m_bWaitingOnReader)
                if(OnPlayStateChange != null)
                    OnPlayStateChange(this, PlayState.Ready);
        }

        #endregion

    }
}
