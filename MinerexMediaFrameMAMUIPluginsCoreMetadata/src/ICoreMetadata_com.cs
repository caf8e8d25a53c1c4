/*
 * Declares the COM-facing contract of the metadata plugin: a sample-rate enumeration, a dual
 * interface for loading an asset, marking keywords and reading or setting its name, description
 * and expiry date, and delegate types for keyword and metadata notifications. Keyword marks on the
 * interface travel as a sample count and a timecode string together with a rate value, while the
 * delegates name keywords by an identifier string. Every type here is marked ComVisible, so
 * unmanaged clients can bind to it.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// The members take the implicit values 0 through 7 in declaration order, so Undefined is 0,
    /// the default of any unset field. COM clients depend on these numbers, so inserting or
    /// reordering members changes their meaning.
    /// </summary>
    [ComVisible(true)]
    public enum MediaFrame_SampleRate
    {
        Undefined,
        Ticks_25Hz,
        Ticks_29_97Hz,
        Ticks_30Hz,
        Ticks_48kHz,
        Ticks_50Hz,
        Ticks_59_94Hz,
        Ticks_60Hz
    }

    /// <summary>
    /// The fixed GUID is the interface identity for COM clients, and InterfaceIsDual exposes it
    /// both through IDispatch and through a vtable. Vtable callers bind by slot, so reordering,
    /// removing or changing members breaks compiled clients.
    /// </summary>
    [ComVisible(true), Guid("65D1E1DE-FE92-441f-9620-26FB22140A08"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICoreMetadata_com
    {
        void Initialize_com();
        void Cleanup_com();
        void Enable_com(bool bEnable);
        void ReadOnly_com(bool bReadOnly);
        void Show_com(bool bShow);
        IntPtr AddTabPage_com(string strTabName);
        void RemoveTabPage_com(string strTabName);
        bool Load_com(string logicalAssetUrn);
        void Unload_com();
        bool SetThumbnail_com(string proxyUri, long hBitmap);
        bool AddKeyword_com(string strProxyUri, long hBitmap, long inPointSamples, string inPointTimecode, long outPointSamples, string outPointTimecode, MediaFrame_SampleRate sampleRate);
        bool AddKeywordWithName_com(string strProxyUri, string strName, long hBitmap, long inPointSamples, string inPointTimecode, long outPointSamples, string outPointTimecode, MediaFrame_SampleRate sampleRate);
        bool InsertKeyFrame_com(string strProxyUri, long hBitmap, long inPointSamples, string inPointTimecode, MediaFrame_SampleRate sampleRate);
        bool InsertKeyFrameWithName_com(string strProxyUri, string strName, long hBitmap, long inPointSamples, string inPointTimecode, MediaFrame_SampleRate sampleRate);
        bool AutoMark_com(string strProxyUri, long hBitmap, long inPointSamples, string inPointTimecode, MediaFrame_SampleRate sampleRate);
        bool AutoMarkWithName_com(string strProxyUri, string strName, long hBitmap, long inPointSamples, string inPointTimecode, MediaFrame_SampleRate sampleRate);
        bool SetNewKeywordMarkIn_com(string strProxyUri, long hBitmap, long inPointSamples, string inPointTimecode, MediaFrame_SampleRate sampleRate);
        /// <summary>
        /// Unlike the mark-in call, this call takes no proxy URI or bitmap, only the out point and
        /// its rate.
        /// </summary>
        bool SetNewKeywordMarkOut_com(long outPointSamples, string outPointTimecode, MediaFrame_SampleRate sampleRate);
        bool SetSelectedKeyword_com(string kwdGuid);
        bool ModifyKeywordInPoint_com(string kwdGuid, long inPointSamples, string inPointTimecode, long hBitmap);
        bool ModifyKeywordOutPoint_com(string kwdGuid, long outpointSamples, string outPointTimecode);

        bool SetName(string assetName);
        string GetName();

        bool SetDescription(string assetDescription);
        string GetDescription();

        bool GetExpireDate(out int year, out int month, out int day);
        bool SetExpireDate(int year, int month, int day);

        void ShowSetToCurrentFrameMenuItem(bool bShow);

        string GetProxyUri();

        bool IsFrameNumberKeywordLocation(long frameIndex);

        string GetStoryboardUri();
    }

    [ComVisible(true)]
    public delegate void KeywordAddedEventHandler_com(string kwdGuid, string description, long startPoint, long duration);

    [ComVisible(true)]
    public delegate void KeywordUpdatedEventHandler_com(string kwdGuid, string description, long startPoint, long duration);

    [ComVisible(true)]
    public delegate void KeywordRemovedEventHandler_com(string kwdGuid);

    /// <summary>
    /// The start and end points arrive here as strings, not as the long values the other keyword
    /// delegates carry.
    /// </summary>
    [ComVisible(true)]
    public delegate void KeywordChangeMarksRequestedHandler_com(string kwdGuid, string startPoint, string endPoint);

    [ComVisible(true)]
    public delegate void KeywordSelectedEventHandler_com(string kwdGuid);

    /// <summary>
    /// SizeParamIndex = 4 makes the marshaller read every array's length from the zero-based fifth
    /// parameter, size, so all four arrays share one count; for example, size 3 marshals three
    /// identifiers, three descriptions, three starts and three durations.
    /// </summary>
    [ComVisible(true)]
    public delegate void KeywordsLoadedEventHandler_com([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] string[] kwdGuids, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] string[] descriptions, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] long[] starts, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] long[] durations, int size);

    [ComVisible(true)]
    public delegate void MetadataChangedHandler_com(string guid, string name, string description);

    [ComVisible(true)]
    public delegate void SetToCurrentFrameEventHandler_com();
}
