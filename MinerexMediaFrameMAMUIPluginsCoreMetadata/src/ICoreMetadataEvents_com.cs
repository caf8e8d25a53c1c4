/*
 * Declares the IDispatch event interface through which COM clients receive the view's keyword,
 * position and metadata notifications. Each method has a fixed DispId from 1 to 10, and callers
 * that invoke by number depend on it, so renumbering a method breaks them.
 */
using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    [Guid("E8A3AA1F-36A5-49ea-B060-A83987105BE2")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICoreMetadataEvents_com
    {
        /// <summary>
        /// SizeParamIndex = 4 makes the marshaller read every array's length from the fifth
        /// parameter, size. The four arrays are therefore parallel and must each hold size entries.
        /// </summary>
        [DispId(1)]
        void KeywordsLoadedEvent_com([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] string[] kwdGuids,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] string[] descriptions,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] Int64[] starts,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] Int64[] durations,
            int size);

        [DispId(2)]
        void KeywordSelectedEvent_com(string kwdGuid);

        [DispId(3)]
        void KeywordAddedEvent_com(string kwdGuid, string description, Int64 startPoint, Int64 duration);

        [DispId(4)]
        void KeywordRemovedEvent_com(string kwdGuid);

        [DispId(5)]
        void KeywordUpdatedEvent_com(string kwdGuid, string description, Int64 startPoint, Int64 duration);

        [DispId(6)]
        void SetToCurrentFrameEvent_com();
        
        [DispId(7)]
        void KeywordChangeMarksRequested_com(string kwdGuid, string startPoint, string endPoint);
        
        [DispId(8)]
        void GotoTimecode_com(string position);
        
        [DispId(9)]
        void MetadataChanged_com(string guid, string name, string description);
        
        /// <summary>
        /// The ref parameters let the event sink fill in the current proxy URI, bitmap handle,
        /// frame index, timecode and sample rate for the raiser to read back, matching
        /// CurrentPositionRequestHandler_com.
        /// </summary>
        [DispId(10)]
        void CurrentPositionRequest_com(
            ref string strProxyUri,
            ref Int64 hBitmap,
            ref Int64 frameIndex,
            ref string strTimecode,
            ref int sampleRate);
    }
}
