/*
 * The story viewer's wrapper events as handler types and argument classes. Each argument class
 * does nothing but store what its constructor receives: there are no checks, so a null string or a
 * negative count reaches the handler unchanged. Fields the constructor does not set begin at their
 * language defaults.
 */
using weltaTo;

namespace AxweltaTo
{
	// The story viewer's events as the wrapper hands them on: a handler type and an argument class
	// per callback of the source interface, each field named after its parameter. Fields read back
	// once the event is raised (newXSLT, pSeconds) carry the handlers' answers.
	public delegate void _IvbrStoryViewerEvents_OnClickMosObjectEventHandler(object sender, _IvbrStoryViewerEvents_OnClickMosObjectEvent e);
	public delegate void _IvbrStoryViewerEvents_OnClickStoryBodyEventHandler(object sender, _IvbrStoryViewerEvents_OnClickStoryBodyEvent e);
	public delegate void _IvbrStoryViewerEvents_OnClickTimelineEventHandler(object sender, _IvbrStoryViewerEvents_OnClickTimelineEvent e);
	public delegate void _IvbrStoryViewerEvents_OnClickProductionCommandEventHandler(object sender, _IvbrStoryViewerEvents_OnClickProductionCommandEvent e);
	public delegate void _IvbrStoryViewerEvents_OnApplyXSLTEventHandler(object sender, _IvbrStoryViewerEvents_OnApplyXSLTEvent e);
	public delegate void _IvbrStoryViewerEvents_OnReadRateChangeEventHandler(object sender, _IvbrStoryViewerEvents_OnReadRateChangeEvent e);
	public delegate void _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEventHandler(object sender, _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEvent e);
	public delegate void _IvbrStoryViewerEvents_OnTabSwitchEventHandler(object sender, _IvbrStoryViewerEvents_OnTabSwitchEvent e);

	public class _IvbrStoryViewerEvents_OnClickMosObjectEvent
	{
		public string mosID;
		public _IvbrStoryViewerEvents_OnClickMosObjectEvent(string mosID)
		{
			this.mosID = mosID;
		}
	}

	public class _IvbrStoryViewerEvents_OnClickStoryBodyEvent
	{
		public int seconds;
		public string selection;
		public _IvbrStoryViewerEvents_OnClickStoryBodyEvent(int seconds, string selection)
		{
			this.seconds = seconds;
			this.selection = selection;
		}
	}

	public class _IvbrStoryViewerEvents_OnClickTimelineEvent
	{
		public int seconds;
		public _IvbrStoryViewerEvents_OnClickTimelineEvent(int seconds)
		{
			this.seconds = seconds;
		}
	}

	public class _IvbrStoryViewerEvents_OnClickProductionCommandEvent
	{
		public int seconds;
		public string productionCommand;
		public _IvbrStoryViewerEvents_OnClickProductionCommandEvent(int seconds, string productionCommand)
		{
			this.seconds = seconds;
			this.productionCommand = productionCommand;
		}
	}

	public class _IvbrStoryViewerEvents_OnApplyXSLTEvent
	{
		public string mosID;
		/// <summary>
		/// Not set by the constructor, so it stays null unless a handler assigns it.
		/// </summary>
		public string newXSLT;
		public _IvbrStoryViewerEvents_OnApplyXSLTEvent(string mosID)
		{
			this.mosID = mosID;
		}
	}

	public class _IvbrStoryViewerEvents_OnReadRateChangeEvent
	{
		/// <summary>
		/// Both values come from the constructor; the class neither clamps CharsPerSecond nor links
		/// it to the flag.
		/// </summary>
		public int CharsPerSecond;
		public bool bIgnoreReadRateChanges;
		public _IvbrStoryViewerEvents_OnReadRateChangeEvent(int CharsPerSecond, bool bIgnoreReadRateChanges)
		{
			this.CharsPerSecond = CharsPerSecond;
			this.bIgnoreReadRateChanges = bIgnoreReadRateChanges;
		}
	}

	public class _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEvent
	{
		/// <summary>
		/// The constructor takes no arguments, so pSeconds is 0 until a handler writes it; a
		/// handler that leaves it alone returns 0.
		/// </summary>
		public int pSeconds;
		public _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEvent()
		{
		}
	}

	public class _IvbrStoryViewerEvents_OnTabSwitchEvent
	{
		/// <summary>
		/// The tab value uses the weltaTo type named by the using at the top of the file and is
		/// stored as given.
		/// </summary>
		public weltaTo.tagScriptTab newTab;
		public _IvbrStoryViewerEvents_OnTabSwitchEvent(weltaTo.tagScriptTab newTab)
		{
			this.newTab = newTab;
		}
	}
}
