/*
 * Declares a managed wrapper for a COM story-viewer component, so .NET code can create the
 * component and call it like an ordinary class. Creating an instance with new makes the runtime
 * start the COM object registered under the class GUID; every member below has no managed body and
 * is routed to that object. Property-style members come as get_/set_ pairs sharing a dispatch ID,
 * with the state held inside the COM object rather than in this class. Notifications travel the
 * other way through the events at the end, which are tied to the source interface named in the
 * class attributes.
 */
namespace weltaTo
{
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Runtime.InteropServices.TypeLibTypeFlags)((short)2))]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("weltaTo._IvbrStoryViewerEvents\0\0")]
    [global::System.Runtime.InteropServices.GuidAttribute("99182323-11DD-4CA4-ACE3-500B6C37688A")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public class vbrStoryViewerClass : global::weltaTo.IvbrStoryViewer, global::weltaTo.vbrStoryViewer, global::weltaTo._IvbrStoryViewerEvents_Event, global::weltaTo.IvbrStoryViewerAmbientProperties
    {
        /// <summary>
        /// All four strings go across as BSTRs marked In, so the component receives copies and
        /// nothing it does to them comes back to the caller.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetMOSScript([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrStoryName, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrRundownId, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrStoryId, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrXML);

        /// <summary>
        /// The cache flag is a plain 32-bit integer rather than a bool, so the caller picks the
        /// exact numeric value the component reads; the out slug comes back as a BSTR that the
        /// marshaller turns into a managed string.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void UpdateDisplay(int bUseCache, [global::System.Runtime.InteropServices.Out, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrStorySlug);

        /// <summary>
        /// The status is a tagMosObjectStatus enum value and crosses as its underlying integer, so
        /// its numbers must line up with the component's own definition.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void UpdateStatus([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Out, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMosID, global::weltaTo.tagMosObjectStatus status);

        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetXSLT([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Out, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrXSLT);

        /// <summary>
        /// Takes and returns nothing; any failure the component reports through its HRESULT
        /// surfaces as a managed exception instead of a return value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Activate();

        /// <summary>
        /// The size type is unsigned and both dimensions are signed 32-bit integers; they are
        /// passed through unchanged, so converting units is up to the caller.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void OnSize([global::System.Runtime.InteropServices.In] uint nType, [global::System.Runtime.InteropServices.In] int cx, [global::System.Runtime.InteropServices.In] int cy);

        /// <summary>
        /// The reset flag is an integer like the other flags here, not a bool, so the component
        /// sees whatever numeric value is passed.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ResetReadRate([global::System.Runtime.InteropServices.In] int bReset);

        /// <summary>
        /// The start position is a single signed integer passed through as is; its units are
        /// defined by the component.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RunSequence([global::System.Runtime.InteropServices.In] int StartAt);

        /// <summary>
        /// Dispatch ID 10 is shared with the getter below, which makes the two one COM property:
        /// this is its put half and takes a bool.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_DisplayMosIconColumn([global::System.Runtime.InteropServices.In] bool pbool);

        /// <summary>
        /// The get half of the dispatch-ID-10 property returns an int rather than the bool its
        /// setter accepts, so callers compare it to the component's numeric values instead of
        /// treating it as a bool.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int get_DisplayMosIconColumn();

        /// <summary>
        /// Put half of the dispatch-ID-11 property; paired with the int-returning getter that
        /// follows.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_DisplayProductionCommandsColumn([global::System.Runtime.InteropServices.In] bool pbool);

        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int get_DisplayProductionCommandsColumn();

        /// <summary>
        /// Put half of the dispatch-ID-13 property, with the same bool-in, int-out shape as the two
        /// column properties above.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_IgnoreReadRateChanges([global::System.Runtime.InteropServices.In] bool pbool);

        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int get_IgnoreReadRateChanges();

        /// <summary>
        /// An indexed property keyed by tab: the tab index comes first and the pixel value last,
        /// matching how COM orders the arguments of an indexed property put.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_ScrollTop([global::System.Runtime.InteropServices.In] int tab, [global::System.Runtime.InteropServices.In] int pPixels);

        /// <summary>
        /// Reads the dispatch-ID-18 value for one tab; the tab index must be one the component
        /// accepts, since any range check happens on the COM side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int get_ScrollTop([global::System.Runtime.InteropServices.In] int tab);

        /// <summary>
        /// Shares the non-default function flags with the other Browser-prefixed members below; it
        /// takes no arguments and is reached through dispatch ID 19.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((global::System.Runtime.InteropServices.TypeLibFuncFlags)((short)64))]
        public virtual extern void BrowserPutTabChange();

        /// <summary>
        /// Passes the new rate as a signed integer; the attributes match BrowserPutTabChange, so it
        /// is reached the same way.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((global::System.Runtime.InteropServices.TypeLibFuncFlags)((short)64))]
        public virtual extern void BrowserPutReadRateChange([global::System.Runtime.InteropServices.In] int newRate);

        /// <summary>
        /// Indexed string property keyed by tab; the name is sent as a BSTR and the tab index comes
        /// first.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_TabNames([global::System.Runtime.InteropServices.In] int tab, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strTabname);

        /// <summary>
        /// The returned BSTR is turned into a managed string and freed by the marshaller, so the
        /// caller owns only the managed copy.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_TabNames([global::System.Runtime.InteropServices.In] int tab);

        /// <summary>
        /// Takes no arguments; once it has been called, how the component answers later calls on
        /// the same instance is decided on the COM side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(23)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Destroy();

        /// <summary>
        /// Takes no arguments, unlike OnSize, so any size it uses has to come from the component's
        /// own state.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(25)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ResizeDisplay();

        /// <summary>
        /// This setter has no get_ partner on dispatch ID 27; the status for a MOS ID is read
        /// through BrowserGetMosObjectStatus on dispatch ID 28 instead.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(27)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_MosObjectStatus([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string mosID, [global::System.Runtime.InteropServices.In] global::weltaTo.tagMosObjectStatus p1);

        /// <summary>
        /// Looks up status by MOS ID string and returns the tagMosObjectStatus enum directly; what
        /// an unknown ID yields is decided by the component.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(28)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern global::weltaTo.tagMosObjectStatus BrowserGetMosObjectStatus([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string mosID);

        /// <summary>
        /// Takes a MOS ID and hands back a BSTR result as a managed string; what that string holds
        /// is defined by the component.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(29)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string RegisterMosObject([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string mosID);

        /// <summary>
        /// The clicked object is named by its MOS ID string; it carries the same function flags as
        /// the other Browser-prefixed members.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(30)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((global::System.Runtime.InteropServices.TypeLibFuncFlags)((short)64))]
        public virtual extern void BrowserPutMosObjectClicked([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string mosID);

        /// <summary>
        /// Sends a time in whole seconds as an int together with the clicked line of text as a
        /// BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(31)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((global::System.Runtime.InteropServices.TypeLibFuncFlags)((short)64))]
        public virtual extern void BrowserPutStoryBodyClicked([global::System.Runtime.InteropServices.In] int seconds, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrStoryLine);

        /// <summary>
        /// Sends only a whole-seconds value, with no text argument.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(32)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((global::System.Runtime.InteropServices.TypeLibFuncFlags)((short)64))]
        public virtual extern void BrowserPutTimelineClicked([global::System.Runtime.InteropServices.In] int seconds);

        /// <summary>
        /// Pairs a whole-seconds value with the production command text, in the same argument order
        /// as BrowserPutStoryBodyClicked.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(33)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((global::System.Runtime.InteropServices.TypeLibFuncFlags)((short)64))]
        public virtual extern void BrowserPutProductionCommandClicked([global::System.Runtime.InteropServices.In] int seconds, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProductionCommand);

        /// <summary>
        /// Has no DispIdAttribute, unlike the members above, and passes the font as an IFontDisp
        /// interface pointer, so a caller can hand in any COM font object that implements it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((global::System.Runtime.InteropServices.TypeLibFuncFlags)((short)12))]
        public virtual extern void let_Font([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] global::stdole.IFontDisp ppFont);

        /// <summary>
        /// Passes the icon as an IPictureDisp interface pointer and carries the same function flags
        /// and missing DispIdAttribute as let_Font.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((global::System.Runtime.InteropServices.TypeLibFuncFlags)((short)12))]
        public virtual extern void let_MouseIcon([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.ComAliasName("stdole.IPictureDisp")] global::stdole.IPictureDisp ppMouseIcon);

        /// <summary>
        /// Adding a handler to any of these events connects it to the component's outgoing
        /// interface through _IvbrStoryViewerEvents_Event; the handler runs when the component
        /// raises the matching event, and removing it disconnects that handler.
        /// </summary>
        public virtual extern event global::weltaTo._IvbrStoryViewerEvents_OnClickMosObjectEventHandler OnClickMosObject;
        public virtual extern event global::weltaTo._IvbrStoryViewerEvents_OnClickStoryBodyEventHandler OnClickStoryBody;
        public virtual extern event global::weltaTo._IvbrStoryViewerEvents_OnClickTimelineEventHandler OnClickTimeline;
        public virtual extern event global::weltaTo._IvbrStoryViewerEvents_OnClickProductionCommandEventHandler OnClickProductionCommand;
        /// <summary>
        /// Raised by the component rather than called by the host; its delegate signature, defined
        /// with the event interface, fixes what the handler receives.
        /// </summary>
        public virtual extern event global::weltaTo._IvbrStoryViewerEvents_OnApplyXSLTEventHandler OnApplyXSLT;
        public virtual extern event global::weltaTo._IvbrStoryViewerEvents_OnReadRateChangeEventHandler OnReadRateChange;
        /// <summary>
        /// Unlike the notification events around it, this one lets the component request a value
        /// from the host, so any value it gets back depends on the delegate signature defined with
        /// the event interface.
        /// </summary>
        public virtual extern event global::weltaTo._IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEventHandler GetSequenceEditorCurrentTime;
        public virtual extern event global::weltaTo._IvbrStoryViewerEvents_OnTabSwitchEventHandler OnTabSwitch;
        /// <summary>
        /// The last event bound to the source interface; like the others, it does nothing until a
        /// handler is added.
        /// </summary>
        public virtual extern event global::weltaTo._IvbrStoryViewerEvents_OnMosObjectFoundEventHandler OnMosObjectFound;
    }
}
