using System;
using System.Runtime.InteropServices;

namespace AuroraClipPlayerMetadata
{
    // Reload callback delegate
    [ComVisible(true)]
    public delegate void ReloadEventHandler();

    // Reload callback
    [ComVisible(true)]
    [Guid("07F5CBFA-86D5-4363-8ADF-388838DCB17E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAuroraClipPlayerMetadataEvents
    {
        /// <summary>
        /// Reload the current clip
        /// </summary>
        [DispId(1)]
        void OnReload();
    }

    /// <summary>
    /// COM clients bind to this GUID and to the DispIds, so changing either, or reordering members,
    /// breaks scripts and clients that are already compiled. Overloads such as Initialize,
    /// AddKeyword, AutoMark and InsertKeyFrame each get their own DispId, because IDispatch cannot
    /// resolve overloads by signature. Each overload is exposed as a separate member, so late-bound
    /// callers must know which DispId they are calling. Every method returns a bool for success,
    /// and out parameters are only meaningful when it returns true. After a false result,
    /// GetLastError gives the message. Positions are ints and timecodes are strings, passed side by
    /// side as pairs, as in AddKeyword(name, markIn, markInTimecode, markOut, markOutTimecode).
    /// Nothing here checks that the position and the timecode in a pair agree, or that markIn comes
    /// before markOut.
    /// </summary>
    [ComVisible(true)]
    [Guid("DCA2F025-3B28-48d8-AFCA-0FBACBB774A1"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAuroraClipPlayerMetadata
    {
        /// <summary>
        /// Initialize media viewer
        /// </summary>
        /// <param name="server">Server url</param>
        [DispId(1)]
        bool Initialize(string server);

        /// <summary>
        /// Initialize media viewer
        /// </summary>
        [DispId(2)]
        bool Initialize();

        /// <summary>
        /// Cleanup
        /// </summary>
        [DispId(3)]
        bool Cleanup();

        /// <summary>
        /// Load an asset by one-up guid
        /// </summary>
        /// <param name="guid">Asset one-up guid</param>
        [DispId(4)]
        bool LoadAssetURN(string guid);

        /// <summary>
        /// Unload the current asset
        /// </summary>
        [DispId(5)]
        bool UnloadAsset();

        /// <summary>
        /// Get last error message
        /// </summary>
        [DispId(6)]
        string GetLastError();

        /// <summary>
        /// Load a physical asset
        /// </summary>
        /// <param name="uri">Encoded asset uri</param>
        [DispId(7)]
        bool LoadPhysicalAssetURI(string uri);

        /// <summary>
        /// Bring player to front
        /// </summary>
        [DispId(8)]
        bool FocusPlayer();

        /// <summary>
        /// Get current position
        /// </summary>
        /// <param name="position">Position</param>
        [DispId(9)]
        bool GetCurrentPosition(out int position);

        /// <summary>
        /// Get current timecode
        /// </summary>
        /// <param name="timecode">Timecode</param>
        [DispId(10)]
        bool GetCurrentTimecode(out string timecode);

        /// <summary>
        /// Get key markin from metadata
        /// </summary>
        /// <param name="markIn">Timecode</param>
        [DispId(11)]
        bool GetKeywordMarkInTimecode(out string markIn);

        /// <summary>
        /// Get key markin position from metadata
        /// </summary>
        /// <param name="markIn">Position</param>
        [DispId(12)]
        bool GetKeywordMarkInPos(out int markIn);

        /// <summary>
        /// Get key markout from metadata
        /// </summary>
        /// <param name="markOut">Timecode</param>
        [DispId(13)]
        bool GetKeywordMarkOutTimecode(out string markOut);

        /// <summary>
        /// Get key markout position from metadata
        /// </summary>
        /// <param name="markOut">Position</param>
        [DispId(14)]
        bool GetKeywordMarkOutPos(out int markOut);

        /// <summary>
        /// Add a keyword associated with the current media clip
        /// </summary>
        /// <param name="name">Keyword name</param>
        [DispId(15)]
        bool AddKeyword(string name);

        /// <summary>
        /// Add a keyword associated with the current media clip
        /// </summary>
        /// <param name="name">Keyword name</param>
        /// <param name="markIn">Edit in point</param>
        /// <param name="markInTimecode">Edit in point timecode</param>
        /// <param name="markOut">Edit out point</param>
        /// <param name="markOutTimecode">Edit out point timecode</param>
        [DispId(16)]
        bool AddKeyword(string name, int markIn, string markInTimecode, int markOut, string markOutTimecode);

        /// <summary>
        /// Automated-mark a keyword associated with the current media clip
        /// </summary>
        /// <param name="name">Keyword name</param>
        [DispId(17)]
        bool AutoMark(string name);

        /// <summary>
        /// Automated-mark a keyword associated with the current media clip
        /// </summary>
        /// <param name="name">Keyword name</param>
        /// <param name="markIn">Edit in point</param>
        /// <param name="markInTimecode">Edit in point timecode</param>
        [DispId(18)]
        bool AutoMark(string name, int markIn, string markInTimecode);

        /// <summary>
        /// Insert a keyframe
        /// </summary>
        /// <param name="name">Keyframe name</param>
        [DispId(19)]
        bool InsertKeyFrame(string name);

        /// <summary>
        /// Insert a keyframe at the specified in point and timecode
        /// </summary>
        /// <param name="name">Keyframe name</param>
        /// <param name="markIn">Keyframe position</param>
        /// <param name="markInTimecode">Keyframe position timecode</param>
        [DispId(20)]
        bool InsertKeyFrame(string name, int markIn, string markInTimecode);

        /// <summary>
        /// Shuttle the video
        /// </summary>
        /// <param name="rate">Velocity</param>
        [DispId(21)]
        bool Shuttle(double rate);

        /// <summary>
        /// Enable or disable ActiveX messaging
        /// </summary>
        /// <param name="enable">Enable ActiveX messages</param>
        [DispId(22)]
        bool EnableActiveX(bool enable);
    }
}
