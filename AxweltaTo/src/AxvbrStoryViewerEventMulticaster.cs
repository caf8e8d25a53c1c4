/*
 * Implements the story viewer's event interface by turning each incoming callback into a call on
 * the wrapper passed to the constructor. Each forwarding method packs its arguments into a
 * matching event-args object and passes it, with the wrapper as sender, to that wrapper's raise
 * method. For callbacks with an out parameter, the value is read back from the args object after
 * the raise returns, so handlers answer by setting a field on it.
 */
using weltaTo;

namespace AxweltaTo
{
	public class AxvbrStoryViewerEventMulticaster : _IvbrStoryViewerEvents
	{
		/// <summary>
		/// Set once in the constructor and used by every callback except OnMosObjectFound; a null
		/// parent would throw on the first forwarded callback.
		/// </summary>
		AxvbrStoryViewer parent;
		public AxvbrStoryViewerEventMulticaster(AxvbrStoryViewer parent)
		{
			this.parent = parent;
		}
		public virtual void OnTabSwitch(weltaTo.tagScriptTab newTab)
		{
			_IvbrStoryViewerEvents_OnTabSwitchEvent e = new _IvbrStoryViewerEvents_OnTabSwitchEvent(newTab);
			// The sender is the parent wrapper, so handlers see the wrapper rather than this
			// multicaster.
			parent.RaiseOnOnTabSwitch(parent, e);
		}

		public virtual void GetSequenceEditorCurrentTime(out int pSeconds)
		{
			_IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEvent e = new _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEvent();
			parent.RaiseOnGetSequenceEditorCurrentTime(parent, e);
			// Read only after the raise returns, so a handler must set e.pSeconds before
			// returning; with no handler, whatever value the args object holds is passed back.
			pSeconds = e.pSeconds;
		}
		public virtual void OnReadRateChange(int charsPerSecond, bool bIgnoreReadRateChanges)
		{
			_IvbrStoryViewerEvents_OnReadRateChangeEvent e = new _IvbrStoryViewerEvents_OnReadRateChangeEvent(charsPerSecond, bIgnoreReadRateChanges);
			parent.RaiseOnOnReadRateChange(parent, e);
		}
		public virtual void OnApplyXSLT(string mosID, out string newXSLT)
		{
			_IvbrStoryViewerEvents_OnApplyXSLTEvent e = new _IvbrStoryViewerEvents_OnApplyXSLTEvent(mosID);
			parent.RaiseOnOnApplyXSLT(parent, e);
			// As with pSeconds, newXSLT is whatever the handlers left in e.newXSLT when the raise
			// returned.
			newXSLT = e.newXSLT;
		}
		public virtual void OnClickProductionCommand(int seconds, string productionCommand)
		{
			_IvbrStoryViewerEvents_OnClickProductionCommandEvent e = new _IvbrStoryViewerEvents_OnClickProductionCommandEvent(seconds, productionCommand);
			parent.RaiseOnOnClickProductionCommand(parent, e);
		}
		public virtual void OnClickTimeline(int seconds)
		{
			_IvbrStoryViewerEvents_OnClickTimelineEvent e = new _IvbrStoryViewerEvents_OnClickTimelineEvent(seconds);
			parent.RaiseOnOnClickTimeline(parent, e);
		}
		public virtual void OnClickStoryBody(int seconds, string selection)
		{
			_IvbrStoryViewerEvents_OnClickStoryBodyEvent e = new _IvbrStoryViewerEvents_OnClickStoryBodyEvent(seconds, selection);
			parent.RaiseOnOnClickStoryBody(parent, e);
		}
		public virtual void OnClickMosObject(string mosID)
		{
			_IvbrStoryViewerEvents_OnClickMosObjectEvent e = new _IvbrStoryViewerEvents_OnClickMosObjectEvent(mosID);
			parent.RaiseOnOnClickMosObject(parent, e);
		}
		public virtual tagMosObjectStatus OnMosObjectFound(string mosID, out string bstrClipName)
		{
			// The wrapper has no event for this callback: the object is reported unknown, unnamed.
			bstrClipName = null;
			return tagMosObjectStatus.MosStatus_Unknown;
		}
	}
}
