using System;
using System.Collections.Generic;
using System.Xml;

namespace Minerex.MediaFrame.MAMUIPlugins.BasicClipPlayer
{
    /// <summary>
    /// Used to store the time code information. Extracted from the time code file.
    /// </summary>
    public class TimeCodeInfo
    {
        private string m_type;
        /// <summary>
        /// Explicit or Incrementing.
        /// </summary>
        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        private long m_frameCount;
        /// <summary>
        /// The number of frame for this section of the clip with
        /// a valid time code.
        /// </summary>
        public long FrameCount
        {
            get { return m_frameCount; }
            set { m_frameCount = value; }
        }
        private long m_startFrame;
        /// <summary>
        /// For incrementing, the frame's start time code.
        /// </summary>
        public long StartFrame
        {
            get { return m_startFrame; }
            set { m_startFrame = value; }
        }
        public TimeCodeInfo()
        {
            m_type = String.Empty;
            m_frameCount = 0;
            m_startFrame = 0;
        }
    } // class TimeCodeInfo

    /// <summary>
    /// Reads a time code file and enables a caller to access its
    /// contents.
    /// </summary>
    internal class TimeCodeFileReader
    {
        private List<TimeCodeInfo> m_timeCodeInfo;
        private string m_framesPerSecond = Timecode.FPSStringFromFPS(0);
        private long m_absoluteStart;
        private long m_totalFrames;
        private string m_timecodeURL = String.Empty;
        private System.Threading.Thread m_loadThread;
        private bool m_bLoaded;

        /// <summary>
        /// Called by the BeginLoad method, this passes the state to
        /// the LoadFile method.
        /// </summary>
        private void LoadThread()
        {
            string strResult = String.Empty;
            // The message is dropped. Callers learn of failures through OnError and the result
            // returned by EndLoad.
            m_bLoaded = LoadFile(m_timecodeURL, out strResult);
        }

        /// <summary>
        /// This method is used when loading time code to avoid hanging
        /// the user interface. Time code files can be very large and
        /// parsing them can take time.
        /// </summary>
        /// <param name="timeCodeURL">The URL of the time code file.</param>
        /// <param name="absoluteStart">The starting time code frame.</param>
        public void BeginLoad(string timeCodeURL, long absoluteStart)
        {
            if (m_bLoaded)
            {
                this.Reset();
            }
            m_timecodeURL = timeCodeURL;
            this.m_absoluteStart = absoluteStart;
            this.m_state = TimeCodeReaderState.Loading;
            m_bLoaded = false;
            // LoadFile, and so every State and error event, runs on this thread and not on the
            // caller's.
            m_loadThread = new System.Threading.Thread(LoadThread);
            m_loadThread.Start();
        }

        /// <summary>
        /// Blocks until the time code is finished loading, then
        /// return the success or failure of the operation.
        /// </summary>
        /// <param name="milliseconds">The number of milliseconds 
        /// with which to block.</param>
        /// <param name="result">BeginLoad's status.</param>
        /// <returns>True if EndLoad completes within the window
        /// specified or false if it times out.</returns>
        public bool EndLoad(int milliseconds, out bool result)
        {
            // BeginLoad must have been called first, or m_loadThread is null. A timeout leaves the
            // load running, and EndLoad can be called again.
            if (!m_loadThread.Join(milliseconds))
            {
                result = false;
                return false;
            }

            // m_bLoaded is read only after Join succeeds, so the worker's write is complete.
            result = m_bLoaded;
            return true;
        }

        /// <summary>
        /// Reset the timecode file reader to its default state.
        /// </summary>
        public void Reset()
        {
            // This also runs on the load thread from LoadFile. It raises the Undefined state event
            // there.
            m_timeCodeInfo.Clear();
            m_timecodeURL = String.Empty;
            m_absoluteStart = 0;
            m_totalFrames = 0;
            m_framesPerSecond = Timecode.FPSStringFromFPS(0);
            State = TimeCodeReaderState.Undefined;
            m_bLoaded = false;
        }

        private TimeCodeReaderState m_state;
        /// <summary>
        /// The current state of the time code reader.
        /// </summary>
        private TimeCodeReaderState State
        {
            get { return m_state; }
            set 
            {
                m_state = value;
                // The handler is invoked on whichever thread sets State.
                if (DelegateOnStateChange != null)
                {
                    DelegateOnStateChange(this, m_state); 
                }
            }
        }
        /// <summary>
        /// Informs the reader that somthing bad happened when
        /// loading or parsing the time code file.
        /// </summary>
        /// <param name="error">The error that occured.</param>
        private void HandleError(string error)
        {
            if (DelegateOnError != null)
            {
                DelegateOnError(this, error);
            }
        }

        private TimeCodeReaderStateChangeHandler DelegateOnStateChange;
        /// <summary>
        /// This event is fired whenever the state of the reader
        /// changes.
        /// </summary>
        public event TimeCodeReaderStateChangeHandler OnStateChange
        {
            // Synchronized locks on this instance while a handler is added or removed.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { DelegateOnStateChange += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { DelegateOnStateChange -= value; }
        }
        private TimeCodeReaderErrorHandler DelegateOnError;
        /// <summary>
        /// Fired when the reader has a problem parsing the time code
        /// file or encounters a problem.
        /// </summary>
        public event TimeCodeReaderErrorHandler OnError
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { DelegateOnError += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { DelegateOnError -= value; }
        }


        public TimeCodeFileReader()
        {
            m_timeCodeInfo = new List<TimeCodeInfo>();
            // This replaces the value set by the field initializer.
            m_framesPerSecond = String.Empty;
        }

        /// <summary>
        /// Find a valid (previous) time code frame for a time code frame that
        /// falls in a discontinuous section of a clip.
        /// </summary>
        /// <param name="tcFrames">The time code frame to search for.</param>
        /// <returns>The first preceding valid time code frame.</returns>
        public long FindTimecode(long tcFrames)
        {
            // If there is no time code, return the frame unchanged.
            if (m_timeCodeInfo.Count == 0)
            {
                return tcFrames;
            }

            long totalFrames = 0;
            // Find the time code block containing the frame.
            foreach (TimeCodeInfo tci in m_timeCodeInfo)
            {
                // A run covers time codes StartFrame to StartFrame + FrameCount - 1. A hit returns
                // the offset into the run plus the frames of all earlier runs. With runs {100, 50}
                // and {300, 20}, time code 310 gives 10 + 50 = 60.
                if (tcFrames >= tci.StartFrame &&
                    tcFrames < tci.StartFrame + tci.FrameCount)
                {
                    return (tcFrames - tci.StartFrame) + totalFrames;
                }
                totalFrames += tci.FrameCount;
            }
            
            // This is reached when no run holds the frame. The result is tcFrames minus the frames
            // of every run, so with the runs above, 400 gives 400 - 70 = 330.
            return tcFrames - totalFrames;
        }

        /// <summary>
        /// Given the frame number, return the time code string.
        /// </summary>
        /// <param name="frameNumber">The time sequential frame number.</param>
        /// <returns>The time code string.</returns>
        public string GetTimeCode(long frameNumber)
        {
            // Initialize our result to an empty string and handle the case
            // where there are no TimeCodeInfo objects.
            string result = String.Empty;
            if (m_timeCodeInfo.Count == 0)
            {
                return result;
            }

            // Find the time code block where this frame number falls.
            int i = 0;
            long startFrame = 0;
            for (; i < m_timeCodeInfo.Count; i++)
            {
                // startFrame is the sequential frame at which run i begins. With runs {100, 50}
                // and {300, 20}, frame 60 stops at i = 1 with startFrame = 50.
                if (startFrame + m_timeCodeInfo[i].FrameCount > frameNumber)
                {
                    break;
                }
                startFrame += m_timeCodeInfo[i].FrameCount;
            }

            // Time codes are over; assume sequential.
            if (i >= m_timeCodeInfo.Count)
            {
                // Past the last run, the last run's StartFrame is used. startFrame is moved back
                // to the sequential frame at which that run begins.
                i = m_timeCodeInfo.Count - 1;
                startFrame -= m_timeCodeInfo[i].FrameCount;
            }

            // We're in the middle of the range just display the existing frames.
            // In a perfect world we would fill in the black frames with some
            // calculation.
            if (i < m_timeCodeInfo.Count)
            {
                long totalFrames = m_timeCodeInfo[i].StartFrame;
                // The comparison is exact and case-sensitive. Any other type shows the run's
                // StartFrame for every frame in the run.
                if (m_timeCodeInfo[i].Type == "INCREMENTING")
                {
                    // Continuing the example, this gives 300 + (60 - 50) = 310, before
                    // m_absoluteStart is added.
                    totalFrames += (frameNumber - startFrame);
                }

                int fps = Timecode.FPSFromFPSString(m_framesPerSecond);
                Timecode tc = new Timecode((int)(totalFrames + m_absoluteStart), fps);
                result = tc.ToString();
            }

            return result;
        }

        /// <summary>
        /// Convert a timecode to a frame number.
        /// </summary>
        /// <param name="timeCode">The time code to convert.</param>
        /// <param name="frameNumber">The output frame number.</param>
        /// <returns>Returns true if the frame number could be converted.</returns>
        public bool GetFrameNumber(string timeCode, out int frameNumber)
        {
            // Convert the time code string to a Timecode object.
            int storedFPS = Timecode.FPSFromFPSString(m_framesPerSecond);
            // FPS is zero before a load, or when the file gave no usable FPS. No conversion is
            // attempted then.
            if (storedFPS == Timecode.FPS_UNDEF)
            {
                frameNumber = -1;
                return false;
            }

            Timecode t = new Timecode();
            try
            {
                // Any parse failure is reported as false with frameNumber -1 rather than thrown.
                t.FromString(timeCode, storedFPS);
            }
            catch
            {
                frameNumber = -1;
                return false;
            }

            // Convert the time code to a frame number.
            int iFields = t.GetFields() / 2; // Convert fields to frames.
            frameNumber = (int)this.FindTimecode(iFields - m_absoluteStart);
            return true;
        }

        /// <summary>
        /// Load a time code file, parse its contents, and then build
        /// the list of TimeCode objects which characterize some
        /// number of frames and whether that range is continuous or not.
        /// </summary>
        /// <param name="timeCodeURL">The URL of the time code file to load.
        /// </param>
        /// <param name="resultMessage">The result message.</param>
        /// <returns>True if the load succeeded or false if not.</returns>
        private bool LoadFile(string timeCodeURL, out string resultMessage)
        {
            if (String.IsNullOrEmpty(timeCodeURL))
            {
                const string cemptyMsg = "Supplied time code file name is empty.";
                resultMessage = cemptyMsg;
                State = TimeCodeReaderState.Undefined;
                this.HandleError(resultMessage);
                return false;
            }

            XmlDocument doc = null; 
            try
            {
                doc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities named in the
                // file.
                doc.XmlResolver = null;
                doc.Load(timeCodeURL);
            }
            catch (Exception e)
            {
                // Parse errors get a fixed message. I/O, network and other failures pass their own
                // message through.
                if (e is XmlException)
                {
                    resultMessage = "Could not load or parse time code file.";
                }
                else
                {
                    resultMessage = e.Message;
                }
                State = TimeCodeReaderState.Undefined;
                this.HandleError(resultMessage);
                return false;
            }

            // Make sure this is a time code file.
            if (doc.DocumentElement.Name != "TIMECODEFILE")
            {
                const string cbadFormat = "Failed to parse time code document - it was not properly formed.";
                resultMessage = cbadFormat;

                State = TimeCodeReaderState.Undefined;
                this.HandleError(resultMessage);
                return false;
            }

            // This runs on the load thread. State and error handlers are called on that thread,
            // not the UI thread.
            State = TimeCodeReaderState.Loading;

            // Get the time code node.
            XmlNodeList timeCodeNodeList = doc.SelectNodes("/TIMECODEFILE/TIMECODE");
            if (timeCodeNodeList.Count > 0)
            {
                // Get the Frames Per Second.
                XmlNodeList fpsNodeList = timeCodeNodeList[0].SelectNodes("FPS");
                if (fpsNodeList.Count > 0)
                {
                    m_framesPerSecond = fpsNodeList[0].InnerText;
                }

                // Get the time code blocks.
                XmlNodeList tcRunNodeList = timeCodeNodeList[0].SelectNodes("TC_RUNTYPE");
                try
                {
                foreach (XmlNode tcNode in tcRunNodeList)
                {
                    // Get the time code type.
                    TimeCodeInfo tci = new TimeCodeInfo();
                    tci.Type = tcNode.InnerText;

                    // Get the count of frames and the starting frame.
                    XmlNode sibling = tcNode.NextSibling;
                    // Each TC_RUNTYPE must be followed directly by TC_COUNT and then TC_FRAMES. A
                    // value that is missing, empty or out of order leaves that field at 0, but the
                    // run is still added.
                    if (sibling != null && sibling.Name == "TC_COUNT" &&
                        !String.IsNullOrEmpty(sibling.InnerText))
                    {
                        // Int64.Parse throws on text that is not a whole number or is outside the
                        // Int64 range. It is caught below.
                        tci.FrameCount = Int64.Parse(sibling.InnerText);
                        // This adds to any total already held. Only Reset sets it back to zero.
                        m_totalFrames += tci.FrameCount;
                    }
                    XmlNode startFrame = sibling != null ? sibling.NextSibling : null;
                    if (startFrame != null && startFrame.Name == "TC_FRAMES" &&
                        !String.IsNullOrEmpty(startFrame.InnerText))
                    {
                        tci.StartFrame = Int64.Parse(startFrame.InnerText);
                    }

                    m_timeCodeInfo.Add(tci);
                } // foreach (XmlNode tcNode in tcRunNodeList)
                }
                catch (Exception e)
                {
                    if (!(e is FormatException || e is OverflowException))
                    {
                        throw;
                    }
                    this.Reset();
                    resultMessage = "Could not load or parse time code file.";
                    this.HandleError(resultMessage);
                    return false;
                }
            } // if (timeCodeNodeList.Count > 0)

            resultMessage = "Ok";
            State = TimeCodeReaderState.Ready;
            return true;
        } // private bool LoadFile(string timeCodeURL, out string resultMessage)

    } // public class TimeCodeFileReader
} // namespace...
