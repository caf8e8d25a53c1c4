/*
 * Declares the managed view of a native story viewer object. It has a dual interface that the host
 * calls to load a script, refresh the display and get or set viewer properties, and an
 * ambient-properties interface for font and mouse icon. It also has an IDispatch event interface
 * through which the viewer calls back into the host. None of the interface members has a body;
 * each call is routed to the native object whose interface matches the Guid. The two enums cross
 * these calls as integers, and each delegate copies the signature of one event method.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace weltaTo
{
    /// <summary>
    /// With ComImport and no InterfaceType attribute the interface is treated as dual, so
    /// early-bound calls use vtable slots in declaration order. Reordering, inserting or removing a
    /// member would make calls reach the wrong native method, even though late-bound callers still
    /// go by DispId.
    /// </summary>
    [ComImport()]
    [Guid("F10AD77B-B44A-45EB-81EA-7F86867DD781")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IvbrStoryViewer
    {
        /// <summary>
        /// Each string is marshalled as a BSTR, so it is copied into COM-allocated memory for the
        /// call.
        /// </summary>
        [DispId(1)]
        void SetMOSScript([In, MarshalAs(UnmanagedType.BStr)] string bstrStoryName, [In, MarshalAs(UnmanagedType.BStr)] string bstrRundownId, [In, MarshalAs(UnmanagedType.BStr)] string bstrStoryId, [In, MarshalAs(UnmanagedType.BStr)] string bstrXML);

        /// <summary>
        /// The out BSTR is allocated by the native side, and the marshaller turns it into a string
        /// and frees the original.
        /// </summary>
        [DispId(2)]
        void UpdateDisplay(int bUseCache, [Out, MarshalAs(UnmanagedType.BStr)] out string bstrStorySlug);

        [DispId(3)]
        void UpdateStatus([In, Out, MarshalAs(UnmanagedType.BStr)] string bstrMosID, tagMosObjectStatus status);

        [DispId(4)]
        void GetXSLT([In, Out, MarshalAs(UnmanagedType.BStr)] string bstrXSLT);

        [DispId(5)]
        void Activate();

        [DispId(6)]
        void OnSize([In] uint nType, [In] int cx, [In] int cy);

        [DispId(7)]
        void ResetReadRate([In] int bReset);

        [DispId(8)]
        void RunSequence([In] int StartAt);

        /// <summary>
        /// A get and set sharing DispId 10 form one property to IDispatch, which tells them apart
        /// by the put or get invoke flag. Declared as plain methods here, each still takes its own
        /// vtable slot, with set placed before get.
        /// </summary>
        [DispId(10)]
        void set_DisplayMosIconColumn([In] bool pbool);

        [DispId(10)]
        int get_DisplayMosIconColumn();

        [DispId(11)]
        void set_DisplayProductionCommandsColumn([In] bool pbool);

        [DispId(11)]
        int get_DisplayProductionCommandsColumn();

        [DispId(13)]
        void set_IgnoreReadRateChanges([In] bool pbool);

        [DispId(13)]
        int get_IgnoreReadRateChanges();

        /// <summary>
        /// ScrollTop is an indexed property: both accessors take the tab as their first argument,
        /// so each tab keeps its own scroll position in pixels.
        /// </summary>
        [DispId(18)]
        void set_ScrollTop([In] int tab, [In] int pPixels);

        [DispId(18)]
        int get_ScrollTop([In] int tab);

        /// <summary>
        /// FHidden only keeps the member out of type-library browsers, and the member remains
        /// callable through both the vtable and IDispatch.
        /// </summary>
        [DispId(19)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void BrowserPutTabChange();

        [DispId(20)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void BrowserPutReadRateChange([In] int newRate);

        [DispId(22)]
        void set_TabNames([In] int tab, [In, MarshalAs(UnmanagedType.BStr)] string strTabname);

        [DispId(22)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TabNames([In] int tab);

        [DispId(23)]
        void Destroy();

        [DispId(25)]
        void ResizeDisplay();

        [DispId(27)]
        void set_MosObjectStatus([In, MarshalAs(UnmanagedType.BStr)] string mosID, [In] tagMosObjectStatus status);

        [DispId(28)]
        tagMosObjectStatus BrowserGetMosObjectStatus([In, MarshalAs(UnmanagedType.BStr)] string mosID);

        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RegisterMosObject([In, MarshalAs(UnmanagedType.BStr)] string mosID);

        [DispId(30)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void BrowserPutMosObjectClicked([In, MarshalAs(UnmanagedType.BStr)] string mosID);

        [DispId(31)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void BrowserPutStoryBodyClicked([In] int seconds, [In, MarshalAs(UnmanagedType.BStr)] string bstrStoryLine);

        [DispId(32)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void BrowserPutTimelineClicked([In] int seconds);

        [DispId(33)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void BrowserPutProductionCommandClicked([In] int seconds, [In, MarshalAs(UnmanagedType.BStr)] string bstrProductionCommand);
    }

    /// <summary>
    /// Members take the implicit values 0 to 3 and are passed as those integers, so their order
    /// must match the native numbering.
    /// </summary>
    public enum tagMosObjectStatus
    {
        MosStatus_Unknown,
        MosStatus_NotReady,
        MosStatus_BeingEdited,
        MosStatus_Ready
    }

    public enum tagScriptTab
    {
        /// <summary>
        /// spLast has the value 3, equal to the count of the members before it.
        /// </summary>
        spScript,
        spProperties,
        spResources,
        spLast
    }

    [ComImport()]
    [Guid("1981E97A-91A0-4E2C-A5EC-13C649C5543D")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IvbrStoryViewerAmbientProperties
    {
        /// <summary>
        /// -512 and -522 are the standard OLE stock dispatch ids for Font and MouseIcon. The let_
        /// prefix marks a by-value property put, and FBindable with FRequestEdit means the property
        /// takes part in change and edit-request notifications.
        /// </summary>
        [DispId(-512)]
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_Font([In, MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IFontDisp")] stdole.IFontDisp ppFont);

        [DispId(-522)]
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp ppMouseIcon);
    }

    /// <summary>
    /// Because this interface is IDispatch-only, the viewer invokes sink methods by DispId alone.
    /// Member order does not matter, but every DispId must stay as declared.
    /// </summary>
    [ComImport()]
    [Guid("E0293AF3-C73F-49F3-AB1A-671622D0A1C8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IvbrStoryViewerEvents
    {
        [DispId(1)]
        void OnClickMosObject([In, MarshalAs(UnmanagedType.BStr)] string mosID);

        [DispId(2)]
        void OnClickStoryBody([In] int seconds, [In, MarshalAs(UnmanagedType.BStr)] string selection);

        [DispId(3)]
        void OnClickTimeline([In] int seconds);

        [DispId(4)]
        void OnClickProductionCommand([In] int seconds, [In, MarshalAs(UnmanagedType.BStr)] string productionCommand);

        /// <summary>
        /// The sink hands the replacement XSLT back to the viewer through newXSLT.
        /// </summary>
        [DispId(5)]
        void OnApplyXSLT([In, MarshalAs(UnmanagedType.BStr)] string mosID, [MarshalAs(UnmanagedType.BStr)] out string newXSLT);

        [DispId(6)]
        void OnReadRateChange([In] int CharsPerSecond, [In] bool bIgnoreReadRateChanges);

        /// <summary>
        /// The sink reports a time in seconds to the viewer through this out parameter, the reverse
        /// of the click events that pass seconds in.
        /// </summary>
        [DispId(7)]
        void GetSequenceEditorCurrentTime(out int pSeconds);

        [DispId(8)]
        void OnTabSwitch([In] tagScriptTab newTab);

        /// <summary>
        /// The sink returns both a status for the object and, through bstrClipName, a clip name.
        /// </summary>
        [DispId(9)]
        tagMosObjectStatus OnMosObjectFound([In, MarshalAs(UnmanagedType.BStr)] string mosID, [MarshalAs(UnmanagedType.BStr)] out string bstrClipName);
    }

    /// <summary>
    /// ComVisible(false) keeps the delegates out of any exported type library. Each one has the
    /// exact signature of one event method, out parameters included, so it can be invoked from that
    /// method.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEventHandler(out int pSeconds);

    [ComVisible(false)]
    public delegate void _IvbrStoryViewerEvents_OnApplyXSLTEventHandler([In, MarshalAs(UnmanagedType.BStr)] string mosID, [MarshalAs(UnmanagedType.BStr)] out string newXSLT);

    [ComVisible(false)]
    public delegate void _IvbrStoryViewerEvents_OnClickMosObjectEventHandler([In, MarshalAs(UnmanagedType.BStr)] string mosID);

    [ComVisible(false)]
    public delegate void _IvbrStoryViewerEvents_OnClickProductionCommandEventHandler([In] int seconds, [In, MarshalAs(UnmanagedType.BStr)] string productionCommand);

    [ComVisible(false)]
    public delegate void _IvbrStoryViewerEvents_OnClickStoryBodyEventHandler([In] int seconds, [In, MarshalAs(UnmanagedType.BStr)] string selection);

    [ComVisible(false)]
    public delegate void _IvbrStoryViewerEvents_OnClickTimelineEventHandler([In] int seconds);

    [ComVisible(false)]
    public delegate tagMosObjectStatus _IvbrStoryViewerEvents_OnMosObjectFoundEventHandler([In, MarshalAs(UnmanagedType.BStr)] string mosID, [MarshalAs(UnmanagedType.BStr)] out string bstrClipName);

    [ComVisible(false)]
    public delegate void _IvbrStoryViewerEvents_OnReadRateChangeEventHandler([In] int CharsPerSecond, [In] bool bIgnoreReadRateChanges);

    [ComVisible(false)]
    public delegate void _IvbrStoryViewerEvents_OnTabSwitchEventHandler([In] tagScriptTab newTab);
}
