/*
 * Declares the storyboard control in two forms: a managed interface hidden from COM, and a pair of
 * COM-visible interfaces for unmanaged hosts. The managed interface extends a menu-control base
 * and adds events plus load, select, sync and filter methods. IStoryboard_com carries the commands
 * a host can call. IStoryboardEvents_com is a dispatch-only event interface whose DispIds name
 * each callback. The _com delegates mirror those callbacks, using frame numbers, timecode strings
 * and IntPtr thumbnails in place of managed objects.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;



using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails;

namespace Minerex.MediaFrame.MAMUIPlugins.Storyboard
{
    /// <summary>
    /// SizeParamIndex is zero-based, so 1 points at itemCount and the marshaler takes the array
    /// length from it: three removed frames means itemCount 3.
    /// </summary>
    [ComVisible(true)]
    public delegate void ElementsRemovedEventHandler_com(
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]int[] frameNumbers, 
        int itemCount);

    [ComVisible(true)]
    public delegate void ElementAddedEventHandler_com(int frameNumber, string timeCodes);

    /// <summary>
    /// Both arrays take their length from the same itemCount, so frameNumbers and timeCodes must be
    /// equally long.
    /// </summary>
    [ComVisible(true)]
    public delegate void LoadStoryboardCompleteEventHandler_com(
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]int[] frameNumbers, 
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]string[] timeCodes, 
        int itemCount);

    [ComVisible(true)]
    public delegate void ElementSelectedEventHandler_com(int frameNumber, string timeCode);

    [ComVisible(true)]
    public delegate void SetAsMarkOutEventHandler_com(int frameNumber, string timeCode);

    [ComVisible(true)]
    public delegate void SetAsMarkInEventHandler_com(int frameNumber, string timeCode);

    /// <summary>
    /// An in point and an out point each arrive as a frame number plus a timecode string; only the
    /// in point carries a thumbnail, as a raw IntPtr.
    /// </summary>
    [ComVisible(true)]
    public delegate void AddKeywordEventHandler_com(
        int inPtFrameNumber, 
        string inPtTimeCode, 
        IntPtr inPtThumbnail, 
        int outPtFrameNumber, 
        string outPtTimeCode);

    [ComVisible(true)]
    public delegate void SetAsThumbnailEventHandler_com(
        string storyboardURI, 
        int frameNumber, 
        string timeCode, 
        IntPtr thumbnail);

    /// <summary>
    /// bIsKeyword is passed by ref, so the handler answers by setting it and the caller reads it
    /// after the call returns.
    /// </summary>
    [ComVisible(true)]
    public delegate void KeywordLocationCheckEventHandler_com(
        int frameNumber,
        ref bool bIsKeyword );

    /// <summary>
    /// ComVisible(false) keeps this interface, with its managed event and parameter types, out of
    /// the COM type library; the COM-facing surface is the _com interfaces below.
    /// </summary>
    [ComVisible(false)]
    public interface IStoryboardControl : IMAMUIManagedMenuControl
    {
        event SetThumbnailHandler OnSetThumbnail;
        event AddKeywordHandler OnAddKeyword;
        event StoryboardElementSelectedHandler OnStoryboardElementSelected;
        event SetMarkInHandler OnSetMarkIn;
        event SetMarkOutHandler OnSetMarkOut;
        event LoadedEventHandler OnLoaded;
        event ItemsAddedEventHandler OnItemsAdded;
        event ItemsRemovedEventHandler OnItemsRemoved;
        event TemporalPointToTimecode OnTemporalPointToTimecode;
        event RequestKeywordLocationCheck OnRequestKeywordLocationCheck;

        void Load(object uriStoryboard);
        void AddStoryboardElement(object sbElement);
        void AddStoryboardElement(object sbElement, bool setSelected);
        void SetSelected(ThumbnailInfo[] selectedThumbnails);
        void Synchronize(TemporalPoint tpoint);
        void ReapplyFilter();
    }

    /// <summary>
    /// InterfaceIsIDispatch means a COM client gets these callbacks through IDispatch by DispId, so
    /// the numbers 1 to 9 and the Guid must stay fixed for clients already built against them.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("D5794BB5-14FC-4eeb-BACB-4CEB20A0CCF0")]
    [ComVisible(true)]
    public interface IStoryboardEvents_com
    {
        [DispId(1)]
        void OnElementSelected_com(int frameNumber, string timeCode);
        [DispId(2)]
        void OnSetMarkIn_com(int frameNumber, string timeCode);
        [DispId(3)]
        void OnSetMarkOut_com(int frameNumber, string timeCode);
        /// <summary>
        /// Size index 2 is itemCount, so these declarations match the delegate form.
        /// </summary>
        [DispId(4)]
        void OnLoadComplete_com(
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]int[] frameNumbers, 
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]string[] timeCodes, 
            int itemCount);
        [DispId(5)]
        void OnElementAdded_com(int frameNumber, string timeCodes);
        [DispId(6)]
        void OnElementsRemoved_com(
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]int[] frameNumbers, 
            int itemCount);
        [DispId(7)]
        void OnAddKeyword_com(
            int inPtFrameNumber, 
            string inPtTimeCodeString, 
            IntPtr inPtThumbnail, 
            int outPtFrameNumber, 
            string outPtTimeCodeString);
        [DispId(8)]
        void OnSetThumbnail_com(
            string storyboardURI, 
            int frameNumber, 
            string timeCode, 
            IntPtr thumbnail);
        /// <summary>
        /// Here the ref bool is marshaled in and out, so the sink's answer travels back to the
        /// caller.
        /// </summary>
        [DispId(9)]
        void OnKeywordLocationCheck_com(
            int frameNumber,
            ref bool bIsKeyword );
    }

    /// <summary>
    /// A dual interface is callable both through IDispatch and through a vtable whose slot order
    /// follows declaration order, so reordering or inserting members breaks compiled clients.
    /// </summary>
    [Guid("D355A660-D238-454a-8BE9-2A125C8696F6")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IStoryboard_com
    {	
        void Unload_com();
        void Cleanup_com();
        /// <summary>
        /// startFrame and durationFrames have the same names and 64-bit type as the fields
        /// LoadSetupData carries.
        /// </summary>
        bool LoadStoryboardFromFileName_com(
            string storyboardFileName,
            long absoluteStart,
            long startFrame,
            long durationFrames);
        bool LoadStoryboardFromURI_com(string strUri);
        bool SetSelectedElements_com(int[] frameNumbers);
        bool Synchronize_com(int frameNumber);
        void ShowContextMenu_com(bool bShow);
        /// <summary>
        /// hBitmap is a long rather than an IntPtr, so its width is 64 bits whatever the bitness of
        /// the calling process.
        /// </summary>
        void AddElement_com(string proxyURI, int frameNumber, string timeCodeString, long hBitmap);
        void ReapplyFilter_com();
    }
}
