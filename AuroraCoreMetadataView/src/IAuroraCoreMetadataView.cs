using System;
using System.Runtime.InteropServices;

namespace AuroraCoreMetadataView
{
    /// <summary>
    /// Defines the delegate for the OnPositionRequest COM event: the host fills in its current
    /// position (frames), that position's timecode and its sample rate (e.g. 25.0f).
    /// </summary>
    [ComVisible(true)]
    public delegate void PositionRequestEventHandler(out int position, out string timecode, out float sampleRate);

    /// <summary>
    /// Defines the metadata view COM events.
    /// </summary>
    [ComVisible(true)]
    [Guid("104E376E-F62A-478C-A858-74A80F0B245C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAuroraCoreMetadataViewEvents
    {
        /// <summary>
        /// Fired when the view needs the host player's current position (keyframe, automark,
        /// set to current frame).
        /// </summary>
        [DispId(1)]
        void OnPositionRequest(out int position, out string timecode, out float sampleRate);
    }

    /// <summary>
    /// Encapsulates the COM interface methods. Overloads take DispIds of their own; every method
    /// returns true if it succeeds, otherwise GetLastError gives the message.
    /// </summary>
    [ComVisible(true)]
    [Guid("75D5D2FB-EE5E-47AD-8CF0-CFBCB5188458"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAuroraCoreMetadataView
    {
        [DispId(1)]
        bool Initialize(string strServer);
        [DispId(2)]
        bool Initialize();
        [DispId(3)]
        bool Cleanup();
        [DispId(4)]
        bool LoadAssetURN(string strGuid);
        [DispId(5)]
        bool UnloadAsset();
        [DispId(6)]
        bool GetName(out string name);
        [DispId(7)]
        bool SetName(string name);
        [DispId(8)]
        bool GetDescription(out string desc);
        [DispId(9)]
        bool SetDescription(string desc);
        [DispId(10)]
        bool GetExpiryDate(out int nYear, out int nMonth, out int nDay);
        [DispId(11)]
        bool SetExpiryDate(int nYear, int nMonth, int nDay);
        [DispId(12)]
        bool SetReadOnly(bool bReadOnly);
        [DispId(13)]
        bool GetKeywordMarkInTimecode(out string strMarkInTimecode);
        [DispId(14)]
        bool GetKeywordMarkInPos(out int nMarkIn);
        [DispId(15)]
        bool GetKeywordMarkOutTimecode(out string strMarkOutTimecode);
        [DispId(16)]
        bool GetKeywordMarkOutPos(out int nMarkOut);
        [DispId(17)]
        bool SetKeywordMarkIn(int nMarkIn, string strMarkInTimecode, float fSampleRate);
        [DispId(18)]
        bool SetKeywordMarkOut(int nMarkOut, string strMarkOutTimecode, float fSampleRate);
        [DispId(19)]
        bool AddKeyword(string strName, float fSampleRate);
        [DispId(20)]
        bool AddKeyword(string strName, int nMarkIn, string strMarkInTimecode, int nMarkOut,
                        string strMarkOutTimecode, float fSampleRate);
        [DispId(21)]
        bool AutoMark(string strName, int nMarkIn, string strMarkInTimecode, float fSampleRate);
        [DispId(22)]
        bool InsertKeyFrame(string strName, int nMarkIn, string strMarkInTimecode, float fSampleRate);
        [DispId(23)]
        String GetLastError();
    }
}
