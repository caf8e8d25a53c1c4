/*
 * Loads an XML timecode description on a worker thread into an ordered list of segments, each with
 * a run type, a frame count and a start frame, plus an FPS string. BeginLoad stores the URL and
 * the material offset and starts the thread. EndLoad joins it with a timeout and returns the load
 * result, so BeginLoad must come first. FindTimecode maps a timecode frame to a position within
 * the segments laid end to end, and GetTimeCode goes the other way, turning a position into a
 * timecode string through Timecode using the FPS and the material offset.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    class TimeCodeFileReader
    {
        #region Member variables
        /// <summary>
        /// The segments in file order; their frame counts laid end to end form the frame-stream
        /// positions.
        /// </summary>
        private List<TimeCodeInfo> m_timeCodeInfo;
        /// <summary>
        /// Empty after construction and "FPS_UNDEF" after Reset. LoadFile only overwrites it when
        /// the file has an FPS element.
        /// </summary>
        private string m_framesPerSecond;
        /// <summary>
        /// Added to every frame number that GetTimeCode converts.
        /// </summary>
        private long m_materialOffset;
        private Thread m_loadThread;
        private string m_timecodeURL;
        /// <summary>
        /// Written by the load thread; EndLoad reads it only after Join succeeds.
        /// </summary>
        private bool m_loadResult;
        #endregion

        #region Constructors
        public TimeCodeFileReader()
        {
            m_timeCodeInfo = new List<TimeCodeInfo>();
            m_framesPerSecond = string.Empty;
        }

        void LoadThread()
        {
            string errorMsg = string.Empty;
            // The error message is discarded; only the success flag is kept.
            m_loadResult = LoadFile(m_timecodeURL, out errorMsg);
        }
        #endregion

        /// <summary>
        /// Begin load thread
        /// </summary>
        public void BeginLoad(string timeCodeURL, long materialOffset)
        {
            m_timecodeURL = timeCodeURL;
            m_materialOffset = materialOffset;;
            m_loadResult = false;
            m_loadThread = new Thread(LoadThread);
            m_loadThread.Start();            
        }
        /// <summary>
        /// Wait for thread to complete
        /// </summary>
        /// <param name="milliseconds"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool EndLoad(int milliseconds, out bool result)
        {
            // On timeout this returns false with result false, and the thread keeps running, so
            // EndLoad can be called again.
            if (!m_loadThread.Join(milliseconds))
            {
                result = false;
                return false;
            }
            result = m_loadResult;
            return true;
        }
        /// <summary>
        /// Reset the metadata.
        /// </summary>
        public void Reset() 
        {
            m_timeCodeInfo.Clear();
            m_framesPerSecond = "FPS_UNDEF";
            // Reset does not affect a load thread that is still running.
            m_materialOffset = 0;
        }

        /// <summary>
        /// Find the timecode corresponding to the frame at the specified offset.
        /// </summary>
        /// <param name="tcFrames">The offset into the material to lookup.</param>
        /// <returns>The corresponding offset into the timestamp material</returns>
        public long FindTimecode(long tcFrames)
        {
            // With no segments, every frame maps to itself.
            if (m_timeCodeInfo.Count == 0)
            {
                // No timecode present.
                return tcFrames;
            }

            // Example with segments (start 100, count 50) and (start 500, count 30): frame 510
            // misses the first one, the running total becomes 50, and it lands in the second at
            // 510 - 500 + 50 = 60.
            long cumulativeFrameCount = 0;
            foreach (TimeCodeInfo tcInfo in m_timeCodeInfo)
            {
                if (tcFrames >= tcInfo.StartFrame &&
                    tcFrames < tcInfo.StartFrame + tcInfo.FrameCount)
                {
                    return (tcFrames - tcInfo.StartFrame + cumulativeFrameCount);
                }
                else
                {
                    cumulativeFrameCount += tcInfo.FrameCount;
                }
            }

            // Exactly one past the end of the last segment (530 in the example) returns the total
            // plus one, 81. Every other miss returns -1.
            if (tcFrames == (m_timeCodeInfo[m_timeCodeInfo.Count-1].StartFrame +
                             m_timeCodeInfo[m_timeCodeInfo.Count - 1].FrameCount))
            {
                return (cumulativeFrameCount + 1);
            }
            
            return -1;
        }

        /// <summary>
        /// Get the timecode corresponding to the frame at the specified position.
        /// </summary>
        /// <param name="frameNumber">Frame number we want to retrieve timecode for (frame-stream based).</param>
        /// <returns>String containing SMPTE timecode.</returns>
        public string GetTimeCode(long frameNumber)
        {
            string timeCode = string.Empty;
            if (m_timeCodeInfo.Count == 0)
            {
                // No metadata present.
                return timeCode;
            }

            // Find the timecode info blob corresponding to the frame number
            int i = 0;
            long frameStart = 0;
            for (; i < m_timeCodeInfo.Count; i++)
            {
                // Walks the running totals to find the segment that holds the position. Position
                // 60 skips the first segment (0 + 50 is not above 60) and stops at the second with
                // frameStart 50.
                if (frameStart + m_timeCodeInfo[i].FrameCount > frameNumber)
                {
                    break;
                }
                frameStart += m_timeCodeInfo[i].FrameCount;
            }

            // A position beyond the end is clamped to the last segment, and frameStart is moved
            // back to that segment's beginning.
            if (i >= m_timeCodeInfo.Count)
            {
                i = m_timeCodeInfo.Count - 1;
                if (i >= 0)
                {
                    frameStart -= m_timeCodeInfo[i].FrameCount;
                }
                else
                {
                    frameStart = 0;
                }
            }

            if (i < m_timeCodeInfo.Count) // Validity check for computation below
            {
                long frameOffset = m_timeCodeInfo[i].StartFrame;
                // For INCREMENTING runs, the distance into the segment is added to its start.
                // Position 60 gives 500 + 10 = 510, and a clamped position 100 gives 550, past the
                // segment. Any other type returns the segment's start frame for every position in
                // it.
                if (m_timeCodeInfo[i].Type == "INCREMENTING")
                {
                    frameOffset += frameNumber - frameStart;
                }

                int framesPerSecond = Timecode.FPSFromFPSString(m_framesPerSecond);
                Timecode tc = new Timecode(
                    (int)(frameOffset + m_materialOffset),
                    framesPerSecond);
                timeCode = tc.ToString();
            }
            return timeCode;
        }

        /// <summary>
        /// Reads in the timecode metadata from the XML file specified.
        /// </summary>
        /// <param name="timeCodeURL">URL pointing to the timecode</param>
        /// <param name="resultMessage">output result message</param>
        /// <returns>true if parsed, false if not</returns>
        private bool LoadFile(string timeCodeURL, out string resultMessage)
        {
            // Clear the metadata map first
            m_timeCodeInfo.Clear();

            if (string.IsNullOrEmpty(timeCodeURL))
            {
                resultMessage = "Supplied time code file name is empty.";
                return false;
            }

            XmlDocument tempDoc = null;
            try
            {
                tempDoc = new XmlDocument();
                // With no resolver, external resources such as DTDs and entities are not fetched.
                tempDoc.XmlResolver = null;
                tempDoc.Load(timeCodeURL);
            }
            catch (Exception ex)
            {
                // Parse errors get a fixed message; any other failure, such as a missing file,
                // passes on the exception's message.
                if (ex is XmlException)
                {
                    resultMessage = "Could not load or parse time code file.";
                    return false;
                }
                else
                {
                    resultMessage = ex.Message;
                }
                return false;
            }

            if (tempDoc.DocumentElement.Name != "TIMECODEFILE")
            {
                resultMessage = "Failed to parse time code document - it was not properly formed.";
                return false;
            }

            // Only the first TIMECODE element is read.
            XmlNodeList timeCodeNodeList = tempDoc.SelectNodes("/TIMECODEFILE/TIMECODE");

            // There should only be one TIMECODE tag element
            if (timeCodeNodeList.Count > 0)
            {
                XmlNodeList fpsNodeList = timeCodeNodeList[0].SelectNodes("FPS");
                if (fpsNodeList.Count > 0)
                {
                    m_framesPerSecond = fpsNodeList[0].InnerText;
                }

                // Each TC_RUNTYPE child starts a new segment, and its text becomes the run type.
                XmlNodeList timeCodeRunList = timeCodeNodeList[0].SelectNodes("TC_RUNTYPE");
                foreach (XmlNode node in timeCodeRunList)
                {
                    // add in new blob
                    TimeCodeInfo newTCInfo = new TimeCodeInfo();
                    newTCInfo.Type = node.InnerText;
                    
                    // Find TC_COUNT and TC_FRAMES tags
                    XmlNode node1 = node.NextSibling;
                    // The count is taken only from the node directly after TC_RUNTYPE, and only if
                    // that node is named TC_COUNT. Empty text leaves 0, and non-numeric text fails
                    // the whole load.
                    if (node1 != null && node1.Name == "TC_COUNT")
                    {
                        if (!string.IsNullOrEmpty(node1.InnerText))
                        {
                            long frameCount;
                            if (!Int64.TryParse(node1.InnerText, out frameCount))
                            {
                                m_timeCodeInfo.Clear();
                                resultMessage = "Failed to parse time code document - it was not properly formed.";
                                return false;
                            }
                            newTCInfo.FrameCount = frameCount;
                        }
                    }
                    
                    // The node after that one is checked for TC_FRAMES whatever the previous
                    // node's name was. Any node in between, even an XML comment, makes the start
                    // frame stay 0.
                    XmlNode node2 = node1 != null ? node1.NextSibling : null;
                    if (node2 != null && node2.Name == "TC_FRAMES")
                    {
                        if (!string.IsNullOrEmpty(node2.InnerText))
                        {
                            long startFrame;
                            if (!Int64.TryParse(node2.InnerText, out startFrame))
                            {
                                m_timeCodeInfo.Clear();
                                resultMessage = "Failed to parse time code document - it was not properly formed.";
                                return false;
                            }
                            newTCInfo.StartFrame = startFrame;
                        }
                    }

                    // The segment is added even when neither value was found; a zero-count segment
                    // never matches in FindTimecode.
                    m_timeCodeInfo.Add(newTCInfo);
                }
            }
            // Reported as success even when no TIMECODE element was found and the list is empty.
            resultMessage = "Ok";
            return true;
        }
    }
    
    /// <summary>
    /// Holds one segment's values. The type starts empty and both numbers start at zero until
    /// LoadFile sets them.
    /// </summary>
    public class TimeCodeInfo
    {
        #region Member variables

        string m_type;
        long m_frameCount;
        long m_startFrame;

        #endregion

        public TimeCodeInfo()
        {
            m_type = "";
            m_frameCount = 0;
            m_startFrame = 0;
        }

        #region Public properties

        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public long FrameCount
        {
            get { return m_frameCount; }
            set { m_frameCount = value; }
        }

        public long StartFrame
        {
            get { return m_startFrame; }
            set { m_startFrame = value; }
        }
        #endregion
    }

}
