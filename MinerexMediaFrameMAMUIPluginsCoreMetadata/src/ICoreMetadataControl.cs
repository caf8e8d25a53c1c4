/*
 * Declares the contract a core metadata view offers its host. It covers events for keyword
 * loading, adding, selection, removal and updates, and for frame, position and timecode requests.
 * It also covers tab page management, loading an asset, setting the thumbnail, and adding,
 * selecting or modifying keywords and marking their in and out points. Most time and identifier
 * arguments are typed as object, so implementations must cast them to the types they expect. The
 * _com methods take the same mark data as primitive values: a proxy URI, a bitmap handle, a sample
 * count, a timecode string and a sample rate.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    public enum CoreMetadataViewEventType
    {
        SetThumbnailToCurrentFrame,
        GrabCurrentFrame
    }
    public delegate void CoreMetadataViewEventHandler(object sender, CoreMetadataViewEventArgs args);
 
    /// <summary>
    /// Every parameter is passed by ref so a handler can write the current proxy URI, frame bitmap
    /// handle, frame index, timecode and sample rate back to the caller.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public delegate void CurrentPositionRequestHandler_com(ref string strProxyUri, ref long hBitmap, ref long frameIndex, ref string timecode, ref int sampleRate);

    public delegate void GoToKeyword(TemporalPoint inPoint, TemporalPoint outPoint);

    [System.Runtime.InteropServices.ComVisible(true)]
    public delegate void GotoTimecodeHandler_com(string position);

    [Guid("CBC8C241-8B38-47aa-A3E3-59F74B8FB883")]
	[System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface ICoreMetadataControl : IMAMUIManagedMenuControl
    {
        #region Events
        event SetToCurrentFrame OnSetToCurrentFrame;
        event KeywordAdded OnKeywordAdded;
        event KeywordAddedEventHandler OnKeywordAdded2;
        event KeywordSelectedInCoreMetadataViewEventHandler OnKeywordSelected;
        event KeywordsLoadedEventHandler OnKeywordsLoaded;
        event KeywordRemovedEventHandler OnKeywordRemoved;
        event KeywordUpdatedEventHandler OnKeywordUpdated;
        event KeywordChangeMarksRequestHandler OnKeywordChangeMarksRequest;
        event CurrentPositionRequest OnCurrentPositionRequest;
        event AddToStoryboardHandler OnAddToStoryboard;
        event GotoTimecode OnGotoTimecode;
        event TemporalPointToTimecode OnTemporalPointToTimecode;
        #endregion

        #region Tab Page calls
        IntPtr AddTabPage(string strTabName);
        void RemoveTabPage(string strTabName);

        #endregion

        void Load(object logicalAsset);
        void SetThumbnail(object imageVideoTimeReference_ThumbnailFrame);
        void AddKeyword(object imageVideoTimeReference_inPoint, object videoTimeReference_outPoint);
        void AddKeyword_WithName(string suppliedName, object imageVideoTimeReference_inPoint, object videoTimeReference_outPoint);
        void SetNewKeywordMarkIn(object imageVideoTimeReference_inPoint);
        /// <summary>
        /// Pending marks are returned as object, so a caller must cast them back to the time
        /// reference type that was set.
        /// </summary>
        object GetNewKeywordMarkIn();
        void SetNewKeywordMarkOut(object videoTimeReference_outPoint);
        object GetNewKeywordMarkOut();
        void SetSelectedKeyword(object keywordGuid);
        void ModifyKeyword(object guid, object timeRef);

        // for a client to send marks to the metadata viewer
        bool SetNewKeywordMarkIn_com(
                string strProxyUri,
                long hBitmap,
                long inPointSamples,
                string inPointTimecode,
                MediaFrame_SampleRate sampleRate);

        /// <summary>
        /// Unlike the mark-in call, this takes no proxy URI or bitmap handle, only the out point as
        /// a sample count and a timecode at the given sample rate.
        /// </summary>
        bool SetNewKeywordMarkOut_com(
                long outPointSamples,
                string outPointTimecode,
                MediaFrame_SampleRate sampleRate);

        void InsertKeyFrame(object imageVideoTimeReference);
        bool IsKeywordLocation(object tp);
        void AutoMark(object imageVideoTimeReference);
    }
}
