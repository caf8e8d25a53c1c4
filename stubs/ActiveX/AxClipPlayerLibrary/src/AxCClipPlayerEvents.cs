// Stand-in for the event delegates and event-argument classes of AxClipPlayerLibrary, the ActiveX
// wrapper of the native clip player (see AxCClipPlayer.cs): one class per event of the source
// interface ClipPlayerLibrary._IClipPlayerEvents that has arguments, with the fields that the
// basic clip player and the clip player read. MediaComplete and the two Reached*Bound events are plain System.EventHandler.
namespace AxClipPlayerLibrary
{
	public delegate void _IClipPlayerEvents_PlaystateChangedEventHandler(object sender, _IClipPlayerEvents_PlaystateChangedEvent e);
	public delegate void _IClipPlayerEvents_MouseButtonDownEventHandler(object sender, _IClipPlayerEvents_MouseButtonDownEvent e);
	public delegate void _IClipPlayerEvents_MouseButtonUpEventHandler(object sender, _IClipPlayerEvents_MouseButtonUpEvent e);
	public delegate void _IClipPlayerEvents_MouseMoveEventHandler(object sender, _IClipPlayerEvents_MouseMoveEvent e);
	public delegate void _IClipPlayerEvents_ErrorEventHandler(object sender, _IClipPlayerEvents_ErrorEvent e);

	public class _IClipPlayerEvents_PlaystateChangedEvent
	{
		public int state;
		public _IClipPlayerEvents_PlaystateChangedEvent(int state)
		{
			this.state = state;
		}
	}

	public class _IClipPlayerEvents_MouseButtonDownEvent
	{
		public int button;
		public int x;
		public int y;
		public _IClipPlayerEvents_MouseButtonDownEvent(int button, int x, int y)
		{
			this.button = button;
			this.x = x;
			this.y = y;
		}
	}

	public class _IClipPlayerEvents_MouseButtonUpEvent
	{
		public int button;
		public int x;
		public int y;
		public _IClipPlayerEvents_MouseButtonUpEvent(int button, int x, int y)
		{
			this.button = button;
			this.x = x;
			this.y = y;
		}
	}

	public class _IClipPlayerEvents_MouseMoveEvent
	{
		public int x;
		public int y;
		public _IClipPlayerEvents_MouseMoveEvent(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public class _IClipPlayerEvents_ErrorEvent
	{
		public int errorLevel;
		public string errorDescription;
		public _IClipPlayerEvents_ErrorEvent(int errorLevel, string errorDescription)
		{
			this.errorLevel = errorLevel;
			this.errorDescription = errorDescription;
		}
	}
}
