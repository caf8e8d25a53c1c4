using System;
using System.Runtime.InteropServices;

namespace weltaTo
{
    /// <summary>
    /// Coclass interface of the story viewer: the default interface joined with the events, bound
    /// to vbrStoryViewerClass; it shares the default interface's IID.
    /// </summary>
    [ComImport()]
    [Guid("F10AD77B-B44A-45EB-81EA-7F86867DD781")]
    [CoClass(typeof(vbrStoryViewerClass))]
    public interface vbrStoryViewer : IvbrStoryViewer, _IvbrStoryViewerEvents_Event
    {
    }

    /// <summary>
    /// Managed view of the source interface: one event per callback, added and removed through the
    /// event provider.
    /// </summary>
    [ComEventInterface(typeof(_IvbrStoryViewerEvents), typeof(_IvbrStoryViewerEvents_EventProvider))]
    [ComVisible(false)]
    public interface _IvbrStoryViewerEvents_Event
    {
        event _IvbrStoryViewerEvents_OnClickMosObjectEventHandler OnClickMosObject;
        event _IvbrStoryViewerEvents_OnClickStoryBodyEventHandler OnClickStoryBody;
        event _IvbrStoryViewerEvents_OnClickTimelineEventHandler OnClickTimeline;
        event _IvbrStoryViewerEvents_OnClickProductionCommandEventHandler OnClickProductionCommand;
        event _IvbrStoryViewerEvents_OnApplyXSLTEventHandler OnApplyXSLT;
        event _IvbrStoryViewerEvents_OnReadRateChangeEventHandler OnReadRateChange;
        event _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEventHandler GetSequenceEditorCurrentTime;
        event _IvbrStoryViewerEvents_OnTabSwitchEventHandler OnTabSwitch;
        event _IvbrStoryViewerEvents_OnMosObjectFoundEventHandler OnMosObjectFound;
    }
}
