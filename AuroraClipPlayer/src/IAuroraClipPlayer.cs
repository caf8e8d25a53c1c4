using System;
using System.Runtime.InteropServices;
namespace AuroraClipPlayer
{
    /// <summary>
    /// Defines the delegate for the OnPositionChanged COM event.
    /// </summary>
    [ComVisible(true)]
    public delegate void PlayerPositionEventHandler(int position);

    /// <summary>
    /// Defines the delegate for the MarkIn COM event.
    /// </summary>
    public delegate void MarkInEventHandler(int markIn);
    /// <summary>
    /// Defines the delegate for the MarkOut COM event.
    /// </summary>
    public delegate void MarkOutEventHandler(int markOut);

    /// <summary>
    /// Defines the delegate for the Trim COM event.
    /// </summary>
    public delegate void TrimEventHandler(int markIn, int markOut);

    /// <summary>
    /// Encapsulates the COM interface methods.
    /// </summary>
    [Guid("464100F9-35EE-43f1-AA9D-C524F242815B")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAuroraClipPlayer
    {
        /// <summary>
        /// Initializes the player with Media Asset Management server.
        /// </summary>
        /// <param name="server">Media Asset Management server.</param>
        /// <returns>True if it succeeds. False otherwise.</returns>
        [DispId(1)]
        bool Initialize(String server);

        /// <summary>
        /// Cleanup method. This should be called at termination time.
        /// </summary>
        /// <returns>True if it succeeds. False otherwise.</returns>
        [DispId(2)]
        bool Cleanup();

        /// <summary>
        /// Loads a clip instance.
        /// </summary>
        /// <param name="guid">Clip instance URN.</param>
        /// <returns>True if it succeeds. False otherwise.</returns>
        [DispId(3)]
        bool LoadAssetURN(String guid);

        /// <summary>
        /// Unloads the current clip instance.
        /// </summary>
        /// <returns>True if it succeeds. False otherwise.</returns>
        [DispId(4)]
        bool UnloadAsset();

        /// <summary>
        /// Gets the the current start/end mark set.
        /// </summary>
        /// <param name="markIn">Current start mark point.</param>
        /// <param name="markOut">Current end mark point.</param>
        /// <returns>True if it succeeds. False otherwise.</returns>
        [DispId(5)]
        bool GetMarks(out int markIn, out int markOut);

        /// <summary>
        /// Gets the clip instance duration.
        /// </summary>
        /// <param name="duration">Clip instance duration.</param>
        /// <returns>True if it succeeds. False otherwise.</returns>
        [DispId(6)]
        bool GetAssetDuration(out int duration);

        /// <summary>
        /// Shows or hides the "Trim" button in the player toolbar.
        /// </summary>
        /// <param name="show">Show if true, hide if false.</param>
        [DispId(7)]
        void ShowTrimButton(bool show);

        /// <summary>
        /// Gets the last error message. 
        /// </summary>
        /// <returns>Message returned by the Media Asset Management system.</returns>
        [DispId(8)]
        string GetLastError();

        /// <summary>
        /// Initializes the player with the default server.
        /// </summary>
        /// <returns>True if it succeeds. False otherwise.</returns>
        [DispId(9)]
        bool Initialize();

        /// <summary>
        /// Dispatch ids are the contract that late-bound COM callers bind to, so existing ids must
        /// never be renumbered or reused. New members take the next free id. Shows or hides the
        /// status display in the player.
        /// </summary>
        [DispId(10)]
        void ShowStatus(bool show);
        /// <summary>
        /// Gives keyboard focus to the player. Returns true if it succeeds.
        /// </summary>
        [DispId(11)]
        bool FocusPlayer();
        /// <summary>
        /// Starts playback of the loaded clip. Returns true if it succeeds.
        /// </summary>
        [DispId(12)]
        bool Play();
        /// <summary>
        /// Stops playback. Returns true if it succeeds.
        /// </summary>
        [DispId(13)]
        bool Stop();
        /// <summary>
        /// Plays the loaded clip forward at fast speed. Returns true if it succeeds.
        /// </summary>
        [DispId(14)]
        bool FastForward();
        /// <summary>
        /// Plays the loaded clip backward. Returns true if it succeeds.
        /// </summary>
        [DispId(15)]
        bool Rewind();
        /// <summary>
        /// Takes a clip identifier rather than using the loaded clip, so a caller can query proxies
        /// without calling LoadAssetURN first.
        /// </summary>
        [DispId(16)]
        bool IsProxyExist(string guid);
        /// <summary>
        /// Reports the proxy as a location and a file name in two separate out values. Both are set
        /// only for COM callers when the call returns.
        /// </summary>
        [DispId(17)]
        bool GetProxyFile(string guid, out string proxyLocation, out string proxyFile);
        /// <summary>
        /// Plays at the given rate. The rate is a double so that fractional speeds can be passed.
        /// </summary>
        [DispId(18)]
        bool Shuttle(double rate);
        [DispId(19)]
        bool EnableActiveX(bool enable);
        /// <summary>
        /// Positions use frame counts, the same unit as OnPositionChanged and the marks.
        /// </summary>
        [DispId(20)]
        bool GetCurrentPosition(out int position);
        /// <summary>
        /// Reports the same position as GetCurrentPosition, but as a timecode string instead of a
        /// frame count.
        /// </summary>
        [DispId(21)]
        bool GetCurrentTimecode(out string timecode);
        /// <summary>
        /// Mark values are frame counts, the same unit as GetMarks and the OnMarkIn event.
        /// </summary>
        [DispId(22)]
        bool SetMarkIn(int markIn);
        /// <summary>
        /// Mark values are frame counts, the same unit as GetMarks and the OnMarkOut event.
        /// </summary>
        [DispId(23)]
        bool SetMarkOut(int markOut);
    }

    /// <summary>
    /// Defines the player COM events.
    /// </summary>
    [Guid("A8C23214-CA05-448d-8C26-B3E33579A120")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAuroraClipPlayerEvents
    {
        /// <summary>
        /// Represents the COM event handler for PlayerPositionEventHandler.
        /// This event is fired when the play position changes. Positions are measured 
        /// in frame count.
        /// </summary>
        /// <param name="position">The new play position.</param>
        [DispId(1)]
        void OnPositionChanged(int position);
        /// <summary>
        /// Represent the COM event handler for MarkIn. This event is fired when the 
        /// start mark point changes.
        /// </summary>
        /// <param name="markIn">The new start mark point.</param>
        [DispId(2)]
        void OnMarkIn(int markIn);
        /// <summary>
        /// Represents the COM event handler for MarkOut. This event is fired when the end mark point
        /// changes.
        /// </summary>
        /// <param name="markOut">The new end mark point.</param>
        [DispId(3)]
        void OnMarkOut(int markOut);
        /// <summary>
        /// Represents the COM event handler for Trim. This event is fired when the trim operation
        /// has completed.
        /// </summary>
        /// <param name="markIn">The new start mark point.</param>
        /// <param name="markOut">The new end mark point.</param>
        [DispId(4)]
        void OnTrim(int markIn, int markOut);
    }
}
