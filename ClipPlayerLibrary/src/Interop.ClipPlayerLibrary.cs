/*
 * Exposes a COM clip player to managed code. CClipPlayerClass is a runtime-imported COM class
 * whose methods and events have no managed bodies, so every call passes through the runtime to the
 * underlying COM object. _IClipPlayerEvents_SinkHelper implements the _IClipPlayerEvents callback
 * interface and passes each callback it receives to the delegate stored in the matching field. The
 * two types share no state in the code here. The sink only forwards what arrives, and a callback
 * whose delegate field is null is dropped without any effect.
 */
namespace ClipPlayerLibrary {
/// <summary>
/// FHidden hides this type in the type library. ClassInterfaceType.None means COM callers reach it
/// only through the _IClipPlayerEvents interface it implements.
/// </summary>
[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
public sealed class _IClipPlayerEvents_SinkHelper : global::ClipPlayerLibrary._IClipPlayerEvents {
	/// <summary>
	/// Each delegate field holds the handler for the callback method of the same name. A null field
	/// makes that callback a no-op, so handlers can be attached or cleared at any time by assigning
	/// the field.
	/// </summary>
	public  _IClipPlayerEvents_PlaystateChangedEventHandler m_PlaystateChangedDelegate;
	public  _IClipPlayerEvents_MediaCompleteEventHandler m_MediaCompleteDelegate;
	public  _IClipPlayerEvents_MouseButtonDownEventHandler m_MouseButtonDownDelegate;
	public  _IClipPlayerEvents_MouseButtonUpEventHandler m_MouseButtonUpDelegate;
	public  _IClipPlayerEvents_MouseMoveEventHandler m_MouseMoveDelegate;
	public  _IClipPlayerEvents_ErrorEventHandler m_ErrorDelegate;
	public  _IClipPlayerEvents_ReachedForwardBoundEventHandler m_ReachedForwardBoundDelegate;
	public  _IClipPlayerEvents_ReachedReverseBoundEventHandler m_ReachedReverseBoundDelegate;
	public  _IClipPlayerEvents_MediaDurationChangedEventHandler m_MediaDurationChangedDelegate;

	/// <summary>
	/// Set to 0 by the constructor and never read or changed by this class's own methods, so its
	/// value depends entirely on whatever code assigns it.
	/// </summary>
	public  int m_dwCookie;
	/// <summary>
	/// Every callback below follows this pattern: check the field for null, then invoke it with the
	/// arguments unchanged. For example, PlaystateChanged(3) does nothing while
	/// m_PlaystateChangedDelegate is null, and once a handler is set, that handler receives 3. The
	/// return adds no behaviour, since nothing follows it.
	/// </summary>
	public void PlaystateChanged(System.Int32 a){
		if (m_PlaystateChangedDelegate != null) {
			m_PlaystateChangedDelegate(a);
			return;
		}
	}
	public void MediaComplete(){
		if (m_MediaCompleteDelegate != null) {
			m_MediaCompleteDelegate();
			return;
		}
	}
	/// <summary>
	/// The four integers are forwarded in the same order a, b, c, d, with no conversion or range
	/// checking. The handler must interpret them in the order the COM side sends them.
	/// </summary>
	public void MouseButtonDown(System.Int32 a, System.Int32 b, System.Int32 c, System.Int32 d){
		if (m_MouseButtonDownDelegate != null) {
			m_MouseButtonDownDelegate(a, b, c, d);
			return;
		}
	}
	public void MouseButtonUp(System.Int32 a, System.Int32 b, System.Int32 c, System.Int32 d){
		if (m_MouseButtonUpDelegate != null) {
			m_MouseButtonUpDelegate(a, b, c, d);
			return;
		}
	}
	/// <summary>
	/// Forwards three integers in order, unchecked, like the button callbacks.
	/// </summary>
	public void MouseMove(System.Int32 a, System.Int32 b, System.Int32 c){
		if (m_MouseMoveDelegate != null) {
			m_MouseMoveDelegate(a, b, c);
			return;
		}
	}
	/// <summary>
	/// The code and the string are passed through as received, so a null string reaches the handler
	/// as null.
	/// </summary>
	public void Error(System.Int32 a, System.String b){
		if (m_ErrorDelegate != null) {
			m_ErrorDelegate(a, b);
			return;
		}
	}
	/// <summary>
	/// This callback and the following two carry no arguments, so the handler learns only that the
	/// event happened.
	/// </summary>
	public void ReachedForwardBound(){
		if (m_ReachedForwardBoundDelegate != null) {
			m_ReachedForwardBoundDelegate();
			return;
		}
	}
	public void ReachedReverseBound(){
		if (m_ReachedReverseBoundDelegate != null) {
			m_ReachedReverseBoundDelegate();
			return;
		}
	}
	public void MediaDurationChanged(){
		if (m_MediaDurationChangedDelegate != null) {
			m_MediaDurationChangedDelegate();
			return;
		}
	}
	/// <summary>
	/// Being internal, this constructor can only be called from within this assembly. It assigns
	/// every field its default value explicitly, which matches the state the runtime would already
	/// give a new instance.
	/// </summary>
	internal _IClipPlayerEvents_SinkHelper(){
		m_dwCookie = 0;
		m_PlaystateChangedDelegate = null;
		m_MediaCompleteDelegate = null;
		m_MouseButtonDownDelegate = null;
		m_MouseButtonUpDelegate = null;
		m_MouseMoveDelegate = null;
		m_ErrorDelegate = null;
		m_ReachedForwardBoundDelegate = null;
		m_ReachedReverseBoundDelegate = null;
		m_MediaDurationChangedDelegate = null;
	}

}
/// <summary>
/// ComImport with this Guid tells the runtime that the class's implementation comes from the
/// registered COM class, so creating an instance creates that COM object. ComSourceInterfaces names
/// _IClipPlayerEvents as the event source, which is how the extern events further down are
/// connected to the COM object's callbacks.
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("60CD6DAB-7AA9-4FD7-8AAA-02DB20E1B7D3")]
[global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | global::System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
[global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("ClipPlayerLibrary._IClipPlayerEvents\0\0")]
public class CClipPlayerClass : global::ClipPlayerLibrary.IClipPlayer, global::ClipPlayerLibrary.CClipPlayer, _IClipPlayerEvents_Event {
	/// <summary>
	/// InternalCall with extern means there is no managed body, and the runtime dispatches the call
	/// to the COM object. Each DispId must match the dispatch ID the COM type defines for that
	/// member, so these numbers must not be changed or reordered.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(1)]
	public virtual extern void Initialize([global::System.Runtime.InteropServices.InAttribute()] long parentHwnd);
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(2)]
	public virtual extern void Load([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFileName);
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(3)]
	public virtual extern void Unload();
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(4)]
	public virtual extern void Play();
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(5)]
	public virtual extern void Pause();
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(6)]
	public virtual extern void Stop();
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(7)]
	public virtual extern void FastForward([global::System.Runtime.InteropServices.InAttribute()] double rate);
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(8)]
	public virtual extern void Reverse([global::System.Runtime.InteropServices.InAttribute()] double rate);
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(9)]
	public virtual extern void JogForward([global::System.Runtime.InteropServices.InAttribute()] int numberOfFrames);
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(10)]
	public virtual extern void JogBack([global::System.Runtime.InteropServices.InAttribute()] int numberOfFrames);
	/// <summary>
	/// Passes four integers straight through, so any clamping or validation of them happens on the
	/// COM side.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(11)]
	public virtual extern void SetWindowPosition([global::System.Runtime.InteropServices.InAttribute()] int left, [global::System.Runtime.InteropServices.InAttribute()] int top, [global::System.Runtime.InteropServices.InAttribute()] int width, [global::System.Runtime.InteropServices.InAttribute()] int height);
	/// <summary>
	/// The out parameter receives a 64-bit value from the COM object. This class does not interpret
	/// it or take ownership of whatever it refers to.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(12)]
	public virtual extern void GetCurrentImage([global::System.Runtime.InteropServices.OutAttribute()] out long pDIB);
	/// <summary>
	/// Both out values are filled in by the COM object. They pair with the start and duration
	/// arguments of SetPlayableArea_Frames.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(13)]
	public virtual extern void GetPlayableArea_Frames([global::System.Runtime.InteropServices.OutAttribute()] out int pDtart, [global::System.Runtime.InteropServices.OutAttribute()] out int pDuration);
	/// <summary>
	/// Takes the same start-and-duration pair that GetPlayableArea_Frames reports, so a value read
	/// there can be passed back here unchanged.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(14)]
	public virtual extern void SetPlayableArea_Frames([global::System.Runtime.InteropServices.InAttribute()] int start, [global::System.Runtime.InteropServices.InAttribute()] int duration);
	/// <summary>
	/// The DispIds jump from 14 to 33, 34 and 36. Those values come from the COM type, not from the
	/// order of declaration here.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(33)]
	public virtual extern void BeginLoad([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFileName);
	/// <summary>
	/// Takes a timeout in milliseconds as an unsigned value and returns an int whose meaning is
	/// defined by the COM object. Nothing in this class enforces calling BeginLoad first.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(34)]
	public virtual extern int EndLoad([global::System.Runtime.InteropServices.InAttribute()] uint milliseconds);
	/// <summary>
	/// Each ref argument is passed in with its current value and may be overwritten on return.
	/// Callers must therefore supply meaningful starting values, and should read all four
	/// afterwards.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	[global::System.Runtime.InteropServices.DispIdAttribute(36)]
	public virtual extern void CalcPreferredPositionAndSize([global::System.Runtime.InteropServices.InAttribute()][global::System.Runtime.InteropServices.OutAttribute()] ref int pLeft, [global::System.Runtime.InteropServices.InAttribute()][global::System.Runtime.InteropServices.OutAttribute()] ref int pTop, [global::System.Runtime.InteropServices.InAttribute()][global::System.Runtime.InteropServices.OutAttribute()] ref int pWidth, [global::System.Runtime.InteropServices.InAttribute()][global::System.Runtime.InteropServices.OutAttribute()] ref int pHeight);
	/// <summary>
	/// These extern events have no managed add or remove bodies. The runtime connects subscriptions
	/// to the _IClipPlayerEvents source interface named in ComSourceInterfaces.
	/// </summary>
	public virtual extern event _IClipPlayerEvents_PlaystateChangedEventHandler PlaystateChanged;
	public virtual extern event _IClipPlayerEvents_MediaCompleteEventHandler MediaComplete;
	public virtual extern event _IClipPlayerEvents_MouseButtonDownEventHandler MouseButtonDown;
	public virtual extern event _IClipPlayerEvents_MouseButtonUpEventHandler MouseButtonUp;
	public virtual extern event _IClipPlayerEvents_MouseMoveEventHandler MouseMove;
	public virtual extern event _IClipPlayerEvents_ErrorEventHandler Error;
	public virtual extern event _IClipPlayerEvents_ReachedForwardBoundEventHandler ReachedForwardBound;
	public virtual extern event _IClipPlayerEvents_ReachedReverseBoundEventHandler ReachedReverseBound;
	public virtual extern event _IClipPlayerEvents_MediaDurationChangedEventHandler MediaDurationChanged;
}
}
