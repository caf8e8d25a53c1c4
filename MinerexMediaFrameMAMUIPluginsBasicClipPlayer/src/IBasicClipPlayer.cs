/*
 * Declares the contract of a clip player: loading and unloading a file, transport commands, and a
 * long position that can be set directly or from a time-code string. It also covers a playable
 * area given as start and duration, image and audio properties, and seven events whose signatures
 * are the delegates declared here. Only the enums and delegates carry values; the interface holds
 * no code.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.BasicClipPlayer
{
    /// <summary>
    /// Play states, numbered as the player's PlaystateChanged event reports them (1 stopped,
    /// 2 paused, 3 playing, 10 ready). Closed's number is not fixed by any caller.
    /// </summary>
    public enum PlayState
    {
        Undefined = 0,
        Stopped = 1,
        Paused = 2,
        Playing = 3,
        ScanForward = 4,
        ScanReverse = 5,
        Closed = 6,
        /// <summary>
        /// Values 7 to 9 have no name, so a cast from a reported number can yield an unnamed state.
        /// </summary>
        Ready = 10,
        ForwardPassThru = 11
    }

    /// <summary>
    /// The values are implicit: None 0, FastForward 1, Reverse 2.
    /// </summary>
    public enum CurrentOffSpeedAction { None, FastForward, Reverse }

    /// <summary>
    /// The values are implicit: Undefined 0, Loading 1, Ready 2.
    /// </summary>
    public enum TimeCodeReaderState { Undefined, Loading, Ready }

    public delegate void TimeCodeReaderStateChangeHandler(object sender, TimeCodeReaderState state);
    public delegate void TimeCodeReaderErrorHandler(object sender, string error);
    public delegate void PlayStateChangeHandler(object sender, PlayState state);
    public delegate void PlayerMouseDownHandler(object sender, MouseEventArgs e);
    public delegate void PlayerMouseUpHandler(object sender, MouseEventArgs e);
    public delegate void PlayerMouseMoveHandler(object sender, MouseEventArgs e);
    public delegate void PlayerMediaComplete(object sender);
    public delegate void PlayerError(object sender, string error);
    /// <summary>
    /// Each position change carries the new frame together with its time-code string.
    /// </summary>
    public delegate void PlayerPositionChanged(object sender, long frame, string timeCode);

    /// <summary>
    /// A player of a local media file with time codes from its .tc file.
    /// </summary>
    public interface IBasicClipPlayer
    {
        bool LoadFile(string fileName);
        void Unload();
        void Play();
        void Pause();
        void Stop();
        /// <summary>
        /// FastForward and Reverse take a double rate, while Jog takes a signed frame count.
        /// </summary>
        void FastForward(double rate);
        void Reverse(double rate);
        void Jog(int deltaFrames);
        bool MediaLoaded { get; }
        PlayState PlayState { get; }
        long CurrentPosition { get; set; }
        bool SetCurrentPositionFromTimeCode(string timeCode);
        string GetTimeCode(long position);
        string GetCurrentPositionTimeCode();
        bool SetPlayableArea(long start, long duration);
        /// <summary>
        /// Returns the area through out parameters, the same pair that SetPlayableArea takes.
        /// </summary>
        bool GetPlayableArea(out long start, out long duration);
        Bitmap CurrentImage { get; }
        int Volume { get; set; }
        int Balance { get; set; }
        string FileName { get; }
        bool HasAudio { get; }
        bool HasVideo { get; }
        long TotalFrames { get; }
        Size PreferredVideoSize { get; }
        bool Recording { get; }
        long AverageTimePerFrame { get; }

        event PlayStateChangeHandler OnPlayStateChange;
        event PlayerMouseDownHandler OnPlayerMouseDown;
        event PlayerMouseUpHandler OnPlayerMouseUp;
        event PlayerMouseMoveHandler OnPlayerMouseMove;
        event PlayerMediaComplete OnPlayerMediaComplete;
        event PlayerError OnPlayerError;
        event PlayerPositionChanged OnPlayerPositionChanged;
    }
}
