/*
 * Receives story viewer event calls through the _IvbrStoryViewerEvents interface and forwards each
 * one to its own public delegate field. Code that holds an instance assigns those fields; any
 * event whose field is still null does nothing. Methods with out parameters or a return value fill
 * in fallback values when no delegate is set, so the caller always gets them assigned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace weltaTo
{
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// see only the implemented event interface; FHidden marks the type as hidden in type
    /// libraries.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IvbrStoryViewerEvents_SinkHelper : _IvbrStoryViewerEvents
    {
        /// <summary>
        /// Each field is null until assigned, and the method of the same event name checks that
        /// field before invoking it.
        /// </summary>
        public _IvbrStoryViewerEvents_OnClickMosObjectEventHandler m_OnClickMosObjectDelegate;
        public _IvbrStoryViewerEvents_OnClickStoryBodyEventHandler m_OnClickStoryBodyDelegate;
        public _IvbrStoryViewerEvents_OnClickTimelineEventHandler m_OnClickTimelineDelegate;
        public _IvbrStoryViewerEvents_OnClickProductionCommandEventHandler m_OnClickProductionCommandDelegate;
        public _IvbrStoryViewerEvents_OnApplyXSLTEventHandler m_OnApplyXSLTDelegate;
        public _IvbrStoryViewerEvents_OnReadRateChangeEventHandler m_OnReadRateChangeDelegate;
        public _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEventHandler m_GetSequenceEditorCurrentTimeDelegate;
        public _IvbrStoryViewerEvents_OnTabSwitchEventHandler m_OnTabSwitchDelegate;
        public _IvbrStoryViewerEvents_OnMosObjectFoundEventHandler m_OnMosObjectFoundDelegate;
        /// <summary>
        /// Set to 0 by the constructor; none of the event methods read it.
        /// </summary>
        public Int32 m_dwCookie;
        public void OnClickMosObject(string Item)
        { if (m_OnClickMosObjectDelegate != null) {m_OnClickMosObjectDelegate(Item); return;}}
        public void OnClickStoryBody(int LineNo, string Line)
        { if (m_OnClickStoryBodyDelegate != null) {m_OnClickStoryBodyDelegate(LineNo, Line); return;}}
        public void OnClickTimeline(int Hits)
        { if (m_OnClickTimelineDelegate != null) {m_OnClickTimelineDelegate(Hits); return;}}
        public void OnClickProductionCommand(int LineNo, string Line)
        { if (m_OnClickProductionCommandDelegate != null) {m_OnClickProductionCommandDelegate(LineNo, Line); return;}}
        /// <summary>
        /// With no handler, TargetXML comes back null; with one, the handler's out parameter
        /// sets it.
        /// </summary>
        public void OnApplyXSLT(string SourceXML, out string TargetXML)
        { if (m_OnApplyXSLTDelegate != null) {m_OnApplyXSLTDelegate(SourceXML, out TargetXML); return;}
        // C# requires an out parameter to be assigned on every path, so this fallback is needed
        // when the handler branch is skipped.
        TargetXML = null;
        }
        public void OnReadRateChange(int ReadRate, bool bTracking)
        { if (m_OnReadRateChangeDelegate != null) {m_OnReadRateChangeDelegate(ReadRate, bTracking); return;}}
        /// <summary>
        /// As with OnApplyXSLT, currentTime comes back 0 unless a handler is attached to assign
        /// it.
        /// </summary>
        public void GetSequenceEditorCurrentTime(out int currentTime)
        { if (m_GetSequenceEditorCurrentTimeDelegate != null) {m_GetSequenceEditorCurrentTimeDelegate(out currentTime); return;}
        // Same out-parameter rule as OnApplyXSLT: without this line the no-handler path would not
        // compile.
        currentTime = 0;
        }
        public void OnTabSwitch(tagScriptTab NewTab)
        { if (m_OnTabSwitchDelegate != null) {m_OnTabSwitchDelegate(NewTab); return;}}
        /// <summary>
        /// With no handler attached, bstrResponse comes back null and the result is
        /// default(tagMosObjectStatus), the enum's zero value.
        /// </summary>
        public tagMosObjectStatus OnMosObjectFound(string bstrItem, out string bstrResponse)
        { if (m_OnMosObjectFoundDelegate != null) {return m_OnMosObjectFoundDelegate(bstrItem, out bstrResponse);}
        // Both assignments are needed because the method must set bstrResponse and return a value
        // even when no handler exists.
        bstrResponse = null; return default(tagMosObjectStatus);
        }

        /// <summary>
        /// Internal, so only code in this assembly can create instances; the explicit zero and null
        /// assignments match the values the fields would get by default anyway.
        /// </summary>
        internal _IvbrStoryViewerEvents_SinkHelper()
        { m_dwCookie=0; m_OnClickMosObjectDelegate=null; m_OnClickStoryBodyDelegate=null; m_OnClickTimelineDelegate=null; m_OnClickProductionCommandDelegate=null; m_OnApplyXSLTDelegate=null; m_OnReadRateChangeDelegate=null; m_GetSequenceEditorCurrentTimeDelegate=null; m_OnTabSwitchDelegate=null; m_OnMosObjectFoundDelegate=null;}
    };

}; // weltaTo
