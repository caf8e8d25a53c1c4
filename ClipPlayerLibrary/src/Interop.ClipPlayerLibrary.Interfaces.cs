/*
 * COM interop declarations for the native clip player. The dual default interface carries the
 * control calls. The coclass interface joins those calls with the managed events. The IDispatch
 * source interface is what the native player calls back on. The ComEventInterface attribute sends
 * add and remove on the managed event interface to the event provider type, and each callback gets
 * its own delegate. Calls go out through IClipPlayer, and callbacks come back through
 * _IClipPlayerEvents into the events that managed code subscribes to.
 */
namespace ClipPlayerLibrary {
/// <summary>
/// Default interface of the native player: the methods CClipPlayerClass implements, by the same
/// DispIds. Its IID is recorded nowhere in this tree, so it carries no Guid and no ComImport;
/// nothing here creates the COM object or queries for it.
/// </summary>
[global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
public interface IClipPlayer {
	/// <summary>
	/// Late-bound calls reach a method only through its DispId. The numbers here are not contiguous
	/// and must keep their present values; renumbering one sends calls to the wrong native method.
	/// </summary>
	[global::System.Runtime.InteropServices.DispIdAttribute(1)]
	void Initialize([global::System.Runtime.InteropServices.InAttribute()] long parentHwnd);
	[global::System.Runtime.InteropServices.DispIdAttribute(2)]
	void Load([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFileName);
	[global::System.Runtime.InteropServices.DispIdAttribute(3)]
	void Unload();
	[global::System.Runtime.InteropServices.DispIdAttribute(4)]
	void Play();
	[global::System.Runtime.InteropServices.DispIdAttribute(5)]
	void Pause();
	[global::System.Runtime.InteropServices.DispIdAttribute(6)]
	void Stop();
	/// <summary>
	/// Forward and reverse speeds are double rates; each direction has its own method rather than a
	/// signed rate.
	/// </summary>
	[global::System.Runtime.InteropServices.DispIdAttribute(7)]
	void FastForward([global::System.Runtime.InteropServices.InAttribute()] double rate);
	[global::System.Runtime.InteropServices.DispIdAttribute(8)]
	void Reverse([global::System.Runtime.InteropServices.InAttribute()] double rate);
	/// <summary>
	/// Jogging steps by a count of frames, forward or back according to the method.
	/// </summary>
	[global::System.Runtime.InteropServices.DispIdAttribute(9)]
	void JogForward([global::System.Runtime.InteropServices.InAttribute()] int numberOfFrames);
	[global::System.Runtime.InteropServices.DispIdAttribute(10)]
	void JogBack([global::System.Runtime.InteropServices.InAttribute()] int numberOfFrames);
	[global::System.Runtime.InteropServices.DispIdAttribute(11)]
	void SetWindowPosition([global::System.Runtime.InteropServices.InAttribute()] int left, [global::System.Runtime.InteropServices.InAttribute()] int top, [global::System.Runtime.InteropServices.InAttribute()] int width, [global::System.Runtime.InteropServices.InAttribute()] int height);
	/// <summary>
	/// The current image arrives as a raw 64-bit value named for a DIB, not as a managed image
	/// object.
	/// </summary>
	[global::System.Runtime.InteropServices.DispIdAttribute(12)]
	void GetCurrentImage([global::System.Runtime.InteropServices.OutAttribute()] out long pDIB);
	/// <summary>
	/// The playable area comes back as a start frame and a duration in frames, not as a start and
	/// an end; the first out parameter keeps its spelling pDtart.
	/// </summary>
	[global::System.Runtime.InteropServices.DispIdAttribute(13)]
	void GetPlayableArea_Frames([global::System.Runtime.InteropServices.OutAttribute()] out int pDtart, [global::System.Runtime.InteropServices.OutAttribute()] out int pDuration);
	/// <summary>
	/// Takes the same start and duration pair that GetPlayableArea_Frames returns.
	/// </summary>
	[global::System.Runtime.InteropServices.DispIdAttribute(14)]
	void SetPlayableArea_Frames([global::System.Runtime.InteropServices.InAttribute()] int start, [global::System.Runtime.InteropServices.InAttribute()] int duration);
	/// <summary>
	/// Loading is split in two: BeginLoad takes the file name as a BSTR, and EndLoad takes an
	/// unsigned millisecond count and returns an int.
	/// </summary>
	[global::System.Runtime.InteropServices.DispIdAttribute(33)]
	void BeginLoad([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFileName);
	[global::System.Runtime.InteropServices.DispIdAttribute(34)]
	int EndLoad([global::System.Runtime.InteropServices.InAttribute()] uint milliseconds);
	/// <summary>
	/// All four parameters are ref with In and Out, so the caller passes in values and reads back
	/// the ones the player computes.
	/// </summary>
	[global::System.Runtime.InteropServices.DispIdAttribute(36)]
	void CalcPreferredPositionAndSize([global::System.Runtime.InteropServices.InAttribute()][global::System.Runtime.InteropServices.OutAttribute()] ref int pLeft, [global::System.Runtime.InteropServices.InAttribute()][global::System.Runtime.InteropServices.OutAttribute()] ref int pTop, [global::System.Runtime.InteropServices.InAttribute()][global::System.Runtime.InteropServices.OutAttribute()] ref int pWidth, [global::System.Runtime.InteropServices.InAttribute()][global::System.Runtime.InteropServices.OutAttribute()] ref int pHeight);
}
/// <summary>
/// Coclass interface: the default interface joined with the events, bound to CClipPlayerClass.
/// Like IClipPlayer it carries no Guid, so it can't be created with new.
/// </summary>
[global::System.Runtime.InteropServices.CoClassAttribute(typeof(global::ClipPlayerLibrary.CClipPlayerClass))]
public interface CClipPlayer : global::ClipPlayerLibrary.IClipPlayer, global::ClipPlayerLibrary._IClipPlayerEvents_Event {
}
/// <summary>
/// Source interface of the player, in the order the sink helper implements it; the IID is the one
/// the event provider asks the connection point container for. Parameter names follow the
/// wrapper's event fields where the callers name them (state, button, x, y, errorLevel,
/// errorDescription); the others keep the sink helper's letters.
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("D6132262-BE45-49C5-90E9-3CB25A5F4D22")]
[global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
public interface _IClipPlayerEvents {
	/// <summary>
	/// The play state arrives as a bare int; this file declares no enum for it.
	/// </summary>
	void PlaystateChanged([global::System.Runtime.InteropServices.InAttribute()] int state);
	void MediaComplete();
	/// <summary>
	/// Both button callbacks pass the button, x, y and a fourth int that keeps its letter d.
	/// </summary>
	void MouseButtonDown([global::System.Runtime.InteropServices.InAttribute()] int button, [global::System.Runtime.InteropServices.InAttribute()] int x, [global::System.Runtime.InteropServices.InAttribute()] int y, [global::System.Runtime.InteropServices.InAttribute()] int d);
	void MouseButtonUp([global::System.Runtime.InteropServices.InAttribute()] int button, [global::System.Runtime.InteropServices.InAttribute()] int x, [global::System.Runtime.InteropServices.InAttribute()] int y, [global::System.Runtime.InteropServices.InAttribute()] int d);
	void MouseMove([global::System.Runtime.InteropServices.InAttribute()] int x, [global::System.Runtime.InteropServices.InAttribute()] int y, [global::System.Runtime.InteropServices.InAttribute()] int c);
	/// <summary>
	/// The description is marshalled from a BSTR into a managed string.
	/// </summary>
	void Error([global::System.Runtime.InteropServices.InAttribute()] int errorLevel, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string errorDescription);
	/// <summary>
	/// The bound and duration callbacks carry no arguments, so a handler that needs the position or
	/// duration must ask the player for it.
	/// </summary>
	void ReachedForwardBound();
	void ReachedReverseBound();
	void MediaDurationChanged();
}
/// <summary>
/// Managed view of the source interface: one event per callback, added and removed through the
/// event provider.
/// </summary>
[global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(global::ClipPlayerLibrary._IClipPlayerEvents), typeof(global::ClipPlayerLibrary._IClipPlayerEvents_EventProvider))]
[global::System.Runtime.InteropServices.ComVisible(false)]
public interface _IClipPlayerEvents_Event {
	/// <summary>
	/// The signature of each event's delegate matches the callback of the same name in
	/// _IClipPlayerEvents.
	/// </summary>
	event _IClipPlayerEvents_PlaystateChangedEventHandler PlaystateChanged;
	event _IClipPlayerEvents_MediaCompleteEventHandler MediaComplete;
	event _IClipPlayerEvents_MouseButtonDownEventHandler MouseButtonDown;
	event _IClipPlayerEvents_MouseButtonUpEventHandler MouseButtonUp;
	event _IClipPlayerEvents_MouseMoveEventHandler MouseMove;
	event _IClipPlayerEvents_ErrorEventHandler Error;
	event _IClipPlayerEvents_ReachedForwardBoundEventHandler ReachedForwardBound;
	event _IClipPlayerEvents_ReachedReverseBoundEventHandler ReachedReverseBound;
	event _IClipPlayerEvents_MediaDurationChangedEventHandler MediaDurationChanged;
}
/// <summary>
/// ComVisible(false) keeps these delegates out of what COM sees; only managed subscribers use them.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(false)]
public delegate void _IClipPlayerEvents_PlaystateChangedEventHandler(int state);
[global::System.Runtime.InteropServices.ComVisible(false)]
public delegate void _IClipPlayerEvents_MediaCompleteEventHandler();
[global::System.Runtime.InteropServices.ComVisible(false)]
public delegate void _IClipPlayerEvents_MouseButtonDownEventHandler(int button, int x, int y, int d);
[global::System.Runtime.InteropServices.ComVisible(false)]
public delegate void _IClipPlayerEvents_MouseButtonUpEventHandler(int button, int x, int y, int d);
[global::System.Runtime.InteropServices.ComVisible(false)]
public delegate void _IClipPlayerEvents_MouseMoveEventHandler(int x, int y, int c);
[global::System.Runtime.InteropServices.ComVisible(false)]
public delegate void _IClipPlayerEvents_ErrorEventHandler(int errorLevel, string errorDescription);
[global::System.Runtime.InteropServices.ComVisible(false)]
public delegate void _IClipPlayerEvents_ReachedForwardBoundEventHandler();
[global::System.Runtime.InteropServices.ComVisible(false)]
public delegate void _IClipPlayerEvents_ReachedReverseBoundEventHandler();
[global::System.Runtime.InteropServices.ComVisible(false)]
public delegate void _IClipPlayerEvents_MediaDurationChangedEventHandler();
}
