/*
 * Implements a WinForms seekbar that maps frame positions from a hires range and a proxy range
 * onto a horizontal channel. It has a draggable position thumb, draggable mark-in and mark-out
 * buttons, and an optional marker track below for storyboard thumbnails and keywords. Callers
 * first supply ranges through SetSpans, then change Value, MarkIn, MarkOut and the marker
 * collections. Each change rebuilds the coloured channel segments and flags the pixel geometry,
 * which OnPaint recomputes lazily. Mouse, keyboard and wheel input go through HitTest and clamping
 * code that keeps the position inside the seek span or the marks. Drags raise the Changing events
 * while moving and the Changed events once in EndDrag, and the marker track provides tooltips, a
 * context menu and click events naming the item under the pointer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Native;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ActiveX;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;

namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// Drawing, hit testing and input handling all read one shared set of geometry rectangles.
    /// Those rectangles are only valid after ComputeDrawingParameters has run with bitmaps loaded
    /// and spans set. For that reason most state changes set m_bComputeDrawingParameters and let
    /// the next OnPaint rebuild them.
    /// </summary>
    public class Seekbar : Control, ISeekbar, IActiveXKeyStrokeProcessing
    {
        #region Events

        /// <summary>
        /// Raised by the Value setter only when the clamped position actually differs from the
        /// stored one, and only after SetSpans has run at least once.
        /// </summary>
        public event System.EventHandler ValueChanged;
        /// <summary>
        /// The second argument is true for discrete moves (keys, wheel, channel clicks, end of a
        /// thumb drag). It is false for the continuous updates sent while the thumb is dragged or
        /// the hook helper reports a delta.
        /// </summary>
        public event ScrollEventHandler Scroll;
        /// <summary>
        /// Raised repeatedly while the mark-out button is dragged, and also when a mark-in drag
        /// pushes mark-out along or KeywordChangeMarksRequest moves it; the matching Changed event
        /// follows later.
        /// </summary>
        public event EventHandler MarkOutChanging;
        /// <summary>
        /// Carries the final mark-out value; raised from EndDrag and KeywordChangeMarksRequest,
        /// never from the MarkOut setter.
        /// </summary>
        public event MarkChangedEventHandler MarkOutChanged;
        /// <summary>
        /// Mirror of MarkOutChanging for the mark-in button, also raised when a mark-out drag pulls
        /// mark-in down.
        /// </summary>
        public event EventHandler MarkInChanging;
        /// <summary>
        /// Carries the final mark-in value; raised from EndDrag and KeywordChangeMarksRequest,
        /// never from the MarkIn setter.
        /// </summary>
        public event MarkChangedEventHandler MarkInChanged;
        /// <summary>
        /// Raised with the lowest-frame thumbnail under the pointer on a left click in the marker
        /// track, or with the thumbnail tagged on a chosen context menu item.
        /// </summary>
        public event SBMarkerClickedEventHandler SBMarkerClicked;
        /// <summary>
        /// Raised with the chosen keyword, or with null when a left click in the marker track finds
        /// no single keyword to report.
        /// </summary>
        public event KeywordClickedEventHandler KeywordClicked;

        #endregion

        #region Constants

        /// <summary>
        /// Button state indexes added to a base offset to pick an image; the thumb list and each
        /// mark pair hold a normal image followed by a hot image.
        /// </summary>
        private const int NORMAL = 0;
        private const int HOT = 1;
        private const int PRESSED = 2;
        private const int DISABLED = 3;

        /// <summary>
        /// Base offsets into m_mimoImageList. Entries 0 and 1 are the mark-in normal and hot
        /// images, and entries 2 and 3 are the mark-out ones, so MARKOUT + HOT selects index 3.
        /// </summary>
        private const int MARKIN = 0;
        private const int MARKOUT = 2;

        /// <summary>
        /// Area codes returned by HitTest. It tests the thumb, mark-in, mark-out, marker track and
        /// channel in that order, so where rectangles overlap the earlier area wins.
        /// </summary>
        private const int HTNOWHERE = 0;
        private const int HTCURPOSTHUMB = 1;
        private const int HTCHANNEL = 2;
        private const int HTMI = 3;
        private const int HTMO = 4;
        private const int HTMARKERS = 5;
        #endregion

        /// <summary>
        /// Frame range of the hires media as passed to SetSpans.
        /// </summary>
        private Span m_hiresSpan;
        /// <summary>
        /// Frame range of the proxy media as passed to SetSpans.
        /// </summary>
        private Span m_proxySpan;
        /// <summary>
        /// Range the position and marks may take: the proxy range when the hires duration is zero,
        /// otherwise the overlap of the proxy and hires ranges.
        /// </summary>
        private Span m_seekSpan;
        /// <summary>
        /// Range mapped across the full channel width: the proxy range when the hires duration is
        /// zero, otherwise the union of both ranges. Every frame-to-pixel conversion divides by its
        /// Duration.
        /// </summary>
        private Span m_totalSpan;

        /// <summary>
        /// False until SetSpans runs and again after Reset. While false, the setters store values
        /// unclamped and without events, and painting shows only an empty channel.
        /// </summary>
        private bool m_bSpansSet;
        /// <summary>
        /// Set by anything that moves geometry or marker pixels; OnPaint calls
        /// ComputeDrawingParameters while it is set, and that method clears it.
        /// </summary>
        private bool m_bComputeDrawingParameters;
        private bool m_bBitmapsLoaded;
        private bool m_bShowMarkerTrack;
        /// <summary>
        /// Current position in frames, kept inside m_seekSpan or inside the marks by
        /// ApplyLimitsToCurrentPosition once spans are set.
        /// </summary>
        private long m_curValue;
        private long m_markInValue;
        private long m_markOutValue;

        private Bitmap m_bmLeftCap;
        private Bitmap m_bmRightCap;
        private Bitmap m_bmChannel_Empty;
        private Bitmap m_bmChannel_InactiveProxy_NoHires;
        private Bitmap m_bmChannel_InactiveProxy_Hires;
        private Bitmap m_bmChannel_ActiveProxy_NoHires;
        private Bitmap m_bmChannel_ActvieProxy_Hires;
        private Bitmap m_bmChannel_HiresOnly;
        /// <summary>
        /// Mark button images indexed by MARKIN/MARKOUT plus NORMAL/HOT; entry 0 also supplies the
        /// button size used for layout and drag offsets.
        /// </summary>
        private List<Image> m_mimoImageList;
        private ImageList m_thumbImageList;
        private ImageList m_markerImageList;

        private enum DragObject
        {
            None = 0,
            CurPos,
            Mi,
            Mo
        }
        /// <summary>
        /// Which button the left mouse is dragging; None means hover mode, where mouse moves only
        /// update tips and hot states.
        /// </summary>
        private DragObject m_dragObject;
        /// <summary>
        /// Pixel distance between the press point and the dragged button's reference point (thumb
        /// centre or mark button left edge). It is subtracted on each move so the button does not
        /// jump under the cursor.
        /// </summary>
        private int m_dragOffset;
        /// <summary>
        /// False only while EndDrag raises the Changed event for a mark that was pushed by the
        /// other one. Handlers can read MarkUpdatesComplete to tell that a second Changed event
        /// follows.
        /// </summary>
        private bool m_MiAndMoUpdatesComplete = true;
        /// <summary>
        /// Set when a drag pushes the opposite mark so that mark-in stays below mark-out; EndDrag
        /// reads it to raise the extra Changed event, then clears it.
        /// </summary>
        private bool m_MiAndMoChanged;

        private Rectangle m_thumbRect; // drawing rectangle for thumb
        private Rectangle m_channelRect; // drawing rectangle for channel
        /// <summary>
        /// Channel rectangle grown two pixels above and below, so clicks slightly off the channel
        /// still count as channel hits.
        /// </summary>
        private Rectangle m_channelHitRect;
        private Rectangle m_seekbarRect; // rectangle that comprises channel, MiMo and thumb
        private Rectangle m_markersRect; // rectangle that comprises markers/annotation track
        private Rectangle m_miRect; // drawing rectangle for MarkIn
        /// <summary>
        /// Hit rectangles for the mark buttons are the drawing rectangles shrunk two pixels on each
        /// side and grown two pixels vertically.
        /// </summary>
        private Rectangle m_miHitRect;
        private Rectangle m_moRect; // drawing rectangle for MarkOut
        private Rectangle m_moHitRect;

        /// <summary>
        /// Flags choosing which marker kinds (storyboard, keyword) are drawn, hit-tested and shown
        /// in tips; always tested with a bitwise AND.
        /// </summary>
        private MarkerMode m_markerMode;
        private int m_cyMarks; // height of marks in pixels
        private int m_cxMarks; // width of marks in pixels
        /// <summary>
        /// Search radius in pixels on each side of the pointer that FindBestStoryboardX uses to
        /// snap to a nearby storyboard mark.
        /// </summary>
        private int m_cxMarksInflate; // to be applied to width to expand/contract hot area

        /// <summary>
        /// Whether the options submenu includes the storyboard toggle; changing it rebuilds the
        /// submenu.
        /// </summary>
        private bool m_bShowStoryboardMenuItems = true;

        // Storyboard thumbnails dictionary that maps frame number to thumbnail info.
        private Dictionary<long, ThumbnailInfo> m_sbDictionary;

        // Storyboard pixel to frame number mapper
        private Dictionary<int, List<long>> m_sbPixelToFrameNumber;

        // Keyword collection
        private List<KeywordInfo> m_keywords; // keywords list

        // Collection that maps
        //  keyword index (m_keywords) -> pixel spans 
        // This is collected from m_keywords. Kept in a separate collection to
        // reduce repetitive operations of SpanPoint -> Pixel mapping required to
        // determine the actual regions where keywords are located
        // this collection is a parallel array to m_keywords
        private List<PixelSpan> m_kwRegionPixels;

        // Another collection that holds indexes to pixel spans that are being hit in mouse move
        // The collection is cleared when a mouse move occurs on the Control but we are currently not
        // hitting a keyword, or during OnMouseLeave. This collection can be populated with multiple index numbers
        // if we happen to ever hit an area where keywords overlapped
        private List<int> m_kwHotPixelSpans; 

        /// <summary>
        /// When true, ApplyLimitsToCurrentPosition clamps to mark-in through mark-out - 1 instead
        /// of to the seek span.
        /// </summary>
        private bool m_limitCurValToMIMO; // keep cursor within MarkIn/MarkOut boundaries

        /// <summary>
        /// Coloured channel pieces in frame units, built by ComputeChannelSegments and drawn in
        /// list order by DrawChannel.
        /// </summary>
        private List<ChannelSegment> m_chSegments;
        private ToolTip m_tip;
        /// <summary>
        /// Pixel range around the storyboard mark whose tip is showing; DoTip keeps that tip while
        /// the pointer stays inside it instead of recreating it.
        /// </summary>
        private PixelSpan m_lastTip;
        /// <summary>
        /// Kind of tip currently shown, or None when no tip is shown.
        /// </summary>
        private MarkerMode m_lastTipType;

        private ContextMenuStrip m_contextMenu;
        private ContextMenuStrip m_optionsSubmenu;

        /// <summary>
        /// Tie-break rule OnMouseDown uses when a left click lands on several overlapping keyword
        /// regions.
        /// </summary>
        private KWHitMode m_kwHitMode;

        /// <summary>
        /// Id of the keyword underlined in the marker track; reset to Guid.Empty by SetSpans with
        /// bResetMarkers and when the selected keyword is removed.
        /// </summary>
        private Guid m_selectedKeyword;

        /// <summary>
        /// Raises OnHookedValueChanged with a delta that moves whatever is currently being dragged.
        /// </summary>
        private MouseHookHelper m_hookHelper;

        private System.ComponentModel.IContainer components;

        #region IActiveXKeyStrokeProcessing members

        /// <summary>
        /// When set, WndProc sends the one message code it tests to the parent window instead of
        /// handling it here.
        /// </summary>
        private bool m_bEnableActiveXKeyStrokeProcessing = false;
        #endregion 
        /// <summary>
        /// Sets defaults, loads bitmaps and builds both menus. The control starts hidden with spans
        /// unset, so until SetSpans runs, painting shows only an empty channel or the not-available
        /// text.
        /// </summary>
        public Seekbar()
        {
            // Resource strings for tips and menus are resolved in the application's current
            // culture.
            Properties.Resources.Culture = Application.CurrentCulture;

            InitializeComponent();
            // User painting with double buffering keeps the frequent Refresh calls from mouse
            // moves flicker-free; the transparent back colour lets the parent show around the
            // bitmaps.
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;

            m_limitCurValToMIMO = false;

            m_curValue = 0;
            m_bShowMarkerTrack = true;
            // Marker track row height and mark line width in pixels, plus the snap radius for
            // storyboard hits.
            m_cyMarks = 7;
            m_cxMarks = 3;
            m_cxMarksInflate = 3;
            m_bSpansSet = false;
            m_bComputeDrawingParameters = true;
            m_bBitmapsLoaded = false;
            // Runs before anything paints; on failure m_bBitmapsLoaded stays false and DrawChannel
            // shows the not-available text instead of the channel.
            LoadBitmaps();

            m_dragObject = DragObject.None;
            m_dragOffset = 0;

            m_chSegments = new List<ChannelSegment>();
            m_sbDictionary = new Dictionary<long, ThumbnailInfo>();

            m_sbPixelToFrameNumber = new Dictionary<int, List<long>>();
            m_kwHotPixelSpans = new List<int>();

            m_MiAndMoChanged = false;

            m_lastTip = PixelSpan.Empty;
            m_lastTipType = MarkerMode.None;

            m_selectedKeyword = Guid.Empty;

            m_contextMenu = new ContextMenuStrip();
            m_contextMenu.ShowCheckMargin = true;
            m_contextMenu.ShowImageMargin = false;

            m_optionsSubmenu = new ContextMenuStrip();
            m_optionsSubmenu.ShowCheckMargin = true;
            m_optionsSubmenu.ShowImageMargin = false;
            
            // The menu is rebuilt in m_contextMenu_Opening each time it opens, so it starts empty
            // here.
            ContextMenuStrip = m_contextMenu;
            m_contextMenu.Opening += new System.ComponentModel.CancelEventHandler(m_contextMenu_Opening);
            m_contextMenu.ItemClicked += new ToolStripItemClickedEventHandler(m_contextMenu_ItemClicked);
            m_contextMenu.Closed += new ToolStripDropDownClosedEventHandler(m_contextMenu_Closed);

            // Builds the submenu items now; their check marks are refreshed from m_markerMode each
            // time the submenu opens.
            InitializeOptionsSubmenu();
            m_optionsSubmenu.Opening += new System.ComponentModel.CancelEventHandler(m_optionsSubmenu_Opening);
            m_optionsSubmenu.ItemClicked += new ToolStripItemClickedEventHandler(m_optionsSubmenu_ItemClicked);

            // visibility will be changed after the seekbar has received correct rights
            Visible = false;
            
            // Hook to mouse wheel events.
            m_hookHelper = new MouseHookHelper(this);
            // Hooked deltas only have an effect while a drag is in progress; see
            // m_hookHelper_OnHookedValueChanged.
            m_hookHelper.OnHookedValueChanged += new MouseHookHelper.HookedValueChangedEventHandler(m_hookHelper_OnHookedValueChanged);
        }

        /// <summary>
        /// Replaces any visible tip with a new ToolTip object and shows the text at the client
        /// point for the given milliseconds. Disposing the previous tip first means only one exists
        /// at a time.
        /// </summary>
        private void ShowTip(string txt, int X, int Y, int duration)
        {
            if (m_tip != null)
            {
                HideTip();
            }
            m_tip = new ToolTip();
            m_tip.UseFading = false;
            m_tip.Active = true;
            m_tip.ReshowDelay = 0;
            m_tip.ShowAlways = true;
            
            m_tip.Show(txt, this, new Point(X, Y), duration);
        }

        /// <summary>
        /// Disposing the ToolTip removes its window; the field is set to null so later ShowTip and
        /// HideTip calls see no tip.
        /// </summary>
        private void HideTip()
        {
            if (m_tip != null)
            {
                m_tip.Dispose();
            }
            m_tip = null;
        }

        /// <summary>
        /// Applies a hooked delta to the object being dragged. The thumb moves Value and raises
        /// Scroll with false. Marks go through the same drag updates as mouse moves, so their
        /// Changed events still wait for EndDrag. With no drag active the delta is ignored.
        /// </summary>
        private void m_hookHelper_OnHookedValueChanged(int delta)
        {
            if (m_dragObject == DragObject.CurPos)
            {
                Value = Value + delta;
                if (Scroll != null)
                {
                    Scroll(this, false);
                }
            }
            else if (m_dragObject == DragObject.Mi)
            {
                UpdateMiOnDrag(MarkIn + delta);
            }
            else if (m_dragObject == DragObject.Mo)
            {
                UpdateMoOnDrag(MarkOut + delta);
            }
        }

        /// <summary>
        /// Setting it rebuilds the options submenu immediately, even when the value is unchanged.
        /// </summary>
        public bool ShowStoryboardMenuItems
        {
            get { return m_bShowStoryboardMenuItems; }
            set
            { 
                m_bShowStoryboardMenuItems = value;
                InitializeOptionsSubmenu();
            }
        }

        /// <summary>
        /// Stores both media ranges and derives the total and seek spans from them. With
        /// bResetMarkers, the storyboard, keyword and pixel caches are cleared, the marks move to
        /// the seek span ends, and the position moves to mark-in. It ends by rebuilding the channel
        /// segments and repainting.
        /// </summary>
        public void SetSpans(long hiresStart, long hiresDuration, long proxyStart, long proxyDuration, bool bResetMarkers)
        {
            // Spans are created on the first call; later calls overwrite the same objects.
            if (m_hiresSpan == null)
            {
                m_hiresSpan = new Span();
            }
            if (m_proxySpan == null)
            {
                m_proxySpan = new Span();
            }
            if (m_totalSpan == null)
            {
                m_totalSpan = new Span();
            }
            if (m_seekSpan == null)
            {
                m_seekSpan = new Span();
            }

            if (bResetMarkers)
            {
                m_sbDictionary.Clear();
                m_sbPixelToFrameNumber.Clear();
                if (m_keywords != null)
                {
                    m_keywords.Clear();
                }
                if (m_kwRegionPixels != null)
                {
                    m_kwRegionPixels.Clear();
                }
                if (m_kwHotPixelSpans != null)
                {
                    m_kwHotPixelSpans.Clear();
                }
            }

            m_hiresSpan.Set(hiresStart, hiresDuration);
            m_proxySpan.Set(proxyStart, proxyDuration);

            // A zero hires duration means only proxy exists, so both derived spans equal the proxy
            // span.
            if (hiresDuration == 0)
            {
                m_totalSpan.Start = m_proxySpan.Start;
                m_totalSpan.End = m_proxySpan.End;

                m_seekSpan.Start = m_proxySpan.Start;
                m_seekSpan.End = m_proxySpan.End;
            }
            else
            {
                // The total span is the union of the two ranges. Example: hires 100..900 and proxy
                // 0..1000 give a total of 0..1000.
                m_totalSpan.Start = m_proxySpan.Start < m_hiresSpan.Start ?
                    m_proxySpan.Start : m_hiresSpan.Start;
                m_totalSpan.End = m_proxySpan.End > m_hiresSpan.End ?
                    m_proxySpan.End : m_hiresSpan.End;

                // The seek span is the overlap of the two ranges; the same example gives 100..900,
                // the only frames the position and marks may take.
                m_seekSpan.Start = m_proxySpan.Start > m_hiresSpan.Start ? m_proxySpan.Start : m_hiresSpan.Start;
                m_seekSpan.End = (m_proxySpan.End < m_hiresSpan.End) ? m_proxySpan.End : m_hiresSpan.End;
            }
            // Set before the Value assignment below so that the setter clamps and raises
            // ValueChanged instead of storing the raw value.
            m_bSpansSet = true;

            if (bResetMarkers)
            {
                // The marks are set before the Value setter runs, so if LimitCurValToMiMo is set
                // the new position is clipped against the new marks.
                m_markInValue = m_seekSpan.Start;
                // The fields are assigned directly, which bypasses the MarkIn/MarkOut setters, so
                // no clamping and no mark events happen here.
                m_markOutValue = m_seekSpan.End;
                Value = m_markInValue;
                m_selectedKeyword = Guid.Empty;
            }

            // Segments depend on the marks and spans. Refresh then repaints the whole control, and
            // geometry is recomputed because ComputeChannelSegments sets the flag.
            ComputeChannelSegments();
            Refresh();
        }

        /// <summary>
        /// Position in frames. Once spans are set, the setter clamps via
        /// ApplyLimitsToCurrentPosition, moves the thumb and raises ValueChanged only if the
        /// clamped value changed. Before that it stores the raw value silently. Example: with seek
        /// span 100..900 and no mark limiting, setting 950 stores 899.
        /// </summary>
        public long Value
        {
            get
            {
                return m_curValue;
            }
            set
            {
                long toSet = value;
                if (m_bSpansSet)
                {
                    toSet = ApplyLimitsToCurrentPosition(toSet);
                    if (toSet != m_curValue)
                    {
                        m_curValue = toSet;
                        // Invalidates the old and new thumb areas and paints them at once, before
                        // listeners see ValueChanged.
                        UpdateThumbPosition();
                        if (ValueChanged != null)
                        {
                            ValueChanged(this, new EventArgs());
                        }
                    }
                }
                else
                {
                    m_curValue = toSet;
                }
            }
        }

        /// <summary>
        /// False only during the ripple Changed event inside EndDrag; true the rest of the time.
        /// </summary>
        public bool MarkUpdatesComplete
        {
            get
            {
                return m_MiAndMoUpdatesComplete;
            }
        }

        /// <summary>
        /// Mark-in in frames. After SetSpans, the setter clamps to seek start through seek end - 1
        /// and rebuilds segments on change. It does not move mark-out, raises no mark events and
        /// does not re-clamp the position.
        /// </summary>
        public long MarkIn
        {
            get
            {
                return m_markInValue;
            }
            set
            {
                long toSet = value;
                if (m_bSpansSet)
                {
                    if (toSet < m_seekSpan.Start) { toSet = m_seekSpan.Start; }
                    else if (toSet >= m_seekSpan.End) { toSet = m_seekSpan.End - 1; }
                    if (toSet != m_markInValue)
                    {
                        m_markInValue = toSet;
                        ComputeChannelSegments();
                    }
                }
                else
                {
                    m_markInValue = toSet;
                }
            }
        }

        /// <summary>
        /// Mark-out in frames, clamped to seek start + 1 through seek end once spans are set.
        /// Example: with seek span 100..900, setting 100 stores 101 and setting 1000 stores 900.
        /// Like MarkIn, it raises no events.
        /// </summary>
        public long MarkOut
        {
            get
            {
                return m_markOutValue;
            }
            set
            {
                long toSet = value;
                if (m_bSpansSet)
                {
                    if (toSet <= m_seekSpan.Start) { toSet = m_seekSpan.Start + 1; }
                    else if (toSet > m_seekSpan.End) { toSet = m_seekSpan.End; }
                    if (toSet != m_markOutValue)
                    {
                        m_markOutValue = toSet;
                        ComputeChannelSegments();
                    }
                }
                else
                {
                    m_markOutValue = toSet;
                }
            }
        }

        /// <summary>
        /// Turning limiting on moves the position inside mark-in through mark-out - 1 via the Value
        /// setter, so ValueChanged can fire; turning it off leaves the position where it is.
        /// </summary>
        public bool LimitCurValToMiMo
        {
            get
            {
                return m_limitCurValToMIMO;
            }
            set
            {
                m_limitCurValToMIMO = value;
                if (m_limitCurValToMIMO && m_curValue < m_markInValue)
                {
                    Value = m_markInValue;
                }
                else if (m_limitCurValToMIMO && m_curValue >= m_markOutValue)
                {
                    Value = m_markOutValue - 1;
                }
            }
        }

        /// <summary>
        /// A changed mode flags geometry for recomputation and repaints synchronously; assigning
        /// the current value does nothing.
        /// </summary>
        public MarkerMode MarkerMode
        {
            get
            {
                return m_markerMode;
            }
            set
            {
                if (value != m_markerMode)
                {
                    m_markerMode = value;
                    m_bComputeDrawingParameters = true;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Showing or hiding the marker track changes the total height used to centre the seekbar
        /// vertically, so geometry is recomputed.
        /// </summary>
        public bool MarkerTrackVisible
        {
            get
            {
                return m_bShowMarkerTrack;
            }
            set
            {
                if (value != m_bShowMarkerTrack)
                {
                    m_bShowMarkerTrack = value;
                    m_bComputeDrawingParameters = true;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Selects the keyword first, which may load its stored range into the marks, then
        /// overwrites the marks with markIn/markOut unless the two are equal. Changing and then
        /// Changed is raised for each side whose requested value differs from the keyword's stored
        /// Start or End, carrying the mark field as it stands after the assignment.
        /// </summary>
        public void KeywordChangeMarksRequest(Guid kwGuid, long markIn, long markOut)
        {
            if (SelectedKeyword != kwGuid)
            {
                SelectedKeyword = kwGuid;
            }

            KeywordInfo keywordToUpdate = GetKeyword(kwGuid);

            if (markIn != markOut)
            {
                m_markInValue = markIn;
                m_markOutValue = markOut;
            }

            if (keywordToUpdate.Start != markIn)
            {
                if (MarkInChanging != null)
                {
                    MarkInChanging(this, new EventArgs());
                }
                if (MarkInChanged != null)
                {
                    MarkInChanged(this, m_markInValue);
                }
            }

            if (keywordToUpdate.End != markOut)
            {
                if (MarkOutChanging != null)
                {
                    MarkOutChanging(this, new EventArgs());
                }
                if (MarkOutChanged != null)
                {
                    MarkOutChanged(this, m_markOutValue);
                }
            }

            ComputeChannelSegments();
            Refresh();
        }

        /// <summary>
        /// Finds the keyword with the same Id and, if its phrase, start or duration differ, calls
        /// UpdateValues with the new info. When it is the selected keyword and its new range is
        /// non-empty, the marks follow that range directly, without clamping or mark events.
        /// </summary>
        public bool UpdateKeywordInfo(KeywordInfo newKeywordInfo)
        {
            foreach (KeywordInfo kw in m_keywords)
            {
                if (kw.Id == newKeywordInfo.Id)
                {
                    if (kw.Phrase != newKeywordInfo.Phrase || kw.Start != newKeywordInfo.Start || kw.Duration != newKeywordInfo.Duration)
                    {
                        kw.UpdateValues(newKeywordInfo);
                        // update mi/mo
                        if (m_selectedKeyword == newKeywordInfo.Id && newKeywordInfo.Start != newKeywordInfo.End)
                        {
                            m_markInValue = newKeywordInfo.Start;
                            m_markOutValue = newKeywordInfo.End;
                        }
                        ComputeChannelSegments();
                        Refresh();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Invalidates only the marker track rectangle.
        /// </summary>
        public void RefreshKeyword(Guid id)
        {
            Invalidate(m_markersRect);
        }

        /// <summary>
        /// Chooses between FindKWClosestCenter and FindKWClosestStart when a left click hits more
        /// than one keyword; any other value makes that click report null through KeywordClicked.
        /// </summary>
        [System.ComponentModel.Category("Behavior"),
            System.ComponentModel.DefaultValue(KWHitMode.Start),
            System.ComponentModel.Browsable(true)]
        public KWHitMode KWHitMode
        {
            get
            {
                return m_kwHitMode;
            }
            set
            {
                m_kwHitMode = value;
            }
        }

        #region Storyboard thumbnail methods

        /// <summary>
        /// Getter returns a snapshot in dictionary enumeration order. The setter replaces the whole
        /// set keyed by each item's Index, keeping the first item when two share an Index; a null
        /// array just clears the set.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ThumbnailInfo[] StoryboardItems
        {
            get
            {
                ThumbnailInfo[] tis = new ThumbnailInfo[m_sbDictionary.Count];
                int index = 0;
                foreach (long iFrame in m_sbDictionary.Keys)
                {
                    tis[index++] = (m_sbDictionary[iFrame]);
                }
                return tis;
            }
            set
            {
                m_sbDictionary.Clear();
                if (value != null)
                {
                    if (value != null)
                    {
                        foreach (ThumbnailInfo ti in value)
                        {
                            if (!m_sbDictionary.ContainsKey((long)ti.Index))
                            {
                                m_sbDictionary.Add((long)(ti.Index), ti);
                            }
                        }
                    }
                }
                // Storyboard mark pixels are cached in m_sbPixelToFrameNumber by
                // ComputeDrawingParameters, so the cache is flagged stale before the repaint.
                m_bComputeDrawingParameters = true;
                Refresh();
            }
        }

        /// <summary>
        /// Adds a thumbnail keyed by its Index; returns false and changes nothing if that frame
        /// already has one.
        /// </summary>
        public bool AddStoryboardItem(ThumbnailInfo ti)
        {
            bool bAdded = false;
            if (!m_sbDictionary.ContainsKey((long)ti.Index))
            {
                m_sbDictionary.Add((long)ti.Index, ti);
                m_bComputeDrawingParameters = true;
                bAdded = true;
                Refresh();
            }
            return bAdded;
        }

        /// <summary>
        /// Removes the thumbnail stored at that frame; returns false when there is none.
        /// </summary>
        public bool RemoveStoryboardItem(long frame)
        {
            bool bRemoved = false;
            if (m_sbDictionary.ContainsKey(frame))
            {
                m_sbDictionary.Remove(frame);
                m_bComputeDrawingParameters = true;
                bRemoved = true;
                Refresh();
            }
            return bRemoved;
        }

        /// <summary>
        /// Returns the thumbnail stored for exactly that frame, or null; nearby frames are not
        /// matched.
        /// </summary>
        public ThumbnailInfo GetStoryboardItemAt(long frame)
        {
            ThumbnailInfo ti = null;
            if (m_sbDictionary.ContainsKey(frame))
            {
                ti = m_sbDictionary[frame];
            }
            return ti;
        }
        #endregion

        #region Keyword methods

        /// <summary>
        /// Getter returns a copy of the list, or null before any keywords were set. The list order
        /// defines the indexes used by m_kwRegionPixels and the hot index list, so the setter flags
        /// geometry for recomputation.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public KeywordInfo[] Keywords
        {
            get
            {
                KeywordInfo[] keywords = null;
                if (m_keywords != null)
                {
                    keywords = m_keywords.ToArray();
                }
                return keywords;
            }
            set
            {
                if (m_keywords == null)
                {
                    m_keywords = new List<KeywordInfo>();
                }
                else
                {
                    m_keywords.Clear();
                }

                if (value != null && value.Length > 0)
                {
                    m_keywords.AddRange(value);
                }
                m_bComputeDrawingParameters = true;
                Refresh();
            }
        }

        /// <summary>
        /// Appends a keyword unless its Id is already present and returns whether it was added;
        /// appending keeps existing indexes stable.
        /// </summary>
        public bool AddKeyword(KeywordInfo keyword)
        {
            bool bAdded = false;

            if (FindIndexOfKeyword(keyword.Id) < 0)
            {
                m_keywords.Add(keyword);
                m_bComputeDrawingParameters = true;
                Refresh();
                bAdded = true;
            }
            return bAdded;
        }

        /// <summary>
        /// Removes by Id, which shifts the indexes of later keywords, and clears the selection if
        /// the removed keyword was selected; the marks keep their values.
        /// </summary>
        public bool RemoveKeyword(Guid kwGuid)
        {
            bool bRemoved = false;
            int index = FindIndexOfKeyword(kwGuid);
            if (index >= 0)
            {
                m_keywords.RemoveAt(index);
                m_bComputeDrawingParameters = true;
                Refresh();
                bRemoved = true;
                if (m_selectedKeyword == kwGuid)
                {
                    m_selectedKeyword = Guid.Empty;
                }
            }
            return bRemoved;
        }

        /// <summary>
        /// Linear search by Id; Guid.Empty returns null without searching the list.
        /// </summary>
        public KeywordInfo GetKeyword(Guid kwGuid)
        {
            KeywordInfo info = null;
            if (kwGuid != Guid.Empty)
            {
                foreach (KeywordInfo kw in m_keywords)
                {
                    if (kw.Id == kwGuid)
                    {
                        info = kw;
                        break;
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Setting selects a keyword by Id. If it exists and has non-zero duration, the marks jump
        /// to its Start and End without clamping or mark events, then segments are rebuilt. An Id
        /// not in the list is still stored.
        /// </summary>
        public Guid SelectedKeyword
        {
            get
            {
                return m_selectedKeyword;
            }
            set
            {
                m_selectedKeyword = value;
                KeywordInfo keywordInfo = GetKeyword(m_selectedKeyword);
                if (keywordInfo != null && keywordInfo.Duration != 0)
                {
                    m_markInValue = keywordInfo.Start;
                    m_markOutValue = keywordInfo.End;
                }
                ComputeChannelSegments();
            }
        }
        #endregion

        /// <summary>
        /// Returns the control to the unset state: spans emptied, m_bSpansSet cleared, storyboard
        /// and keyword data dropped. Marks, position and selected keyword keep their values.
        /// </summary>
        public void Reset()
        {
            m_hiresSpan = Span.Empty;
            m_proxySpan = Span.Empty;
            m_bSpansSet = false;
            m_sbDictionary.Clear();
            m_sbPixelToFrameNumber.Clear();
            m_keywords.Clear();
            if (m_kwRegionPixels != null)
            {
                m_kwRegionPixels.Clear();
            }
            m_kwHotPixelSpans.Clear();
            Refresh();
        }

        #region IActiveXkeyStrokeProcessing members

        public bool ActiveXKeyStrokeProcessingEnabled
        {
            get
            {
                return m_bEnableActiveXKeyStrokeProcessing;
            }
            set
            {
                m_bEnableActiveXKeyStrokeProcessing = value;
            }
        }

        /// <summary>
        /// When ActiveX keystroke processing is enabled, the message code tested here is sent to
        /// the parent window and the parent's result is returned. Otherwise that message and all
        /// others take the normal path.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 257)
            {
                if (m_bEnableActiveXKeyStrokeProcessing)
                {
                    m.Result = NativeMethods.SendMessage(Parent.Handle, m.Msg, m.WParam, m.LParam);
                }
                else
                {
                    base.WndProc(ref m);
                }

            }
            else
            {
                base.WndProc(ref m);
            }
        }
        #endregion 

        /// <summary>
        /// Repaints because DrawThumb shows the hot thumb image while the control has focus.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Losing focus mid-drag ends the drag, so capture is released and the final Changed or
        /// Scroll event is still raised.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (m_dragObject != DragObject.None)
            {
                EndDrag();
            }
            Invalidate();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// True while the thumb or either mark button is being dragged.
        /// </summary>
        internal bool DraggingThumb
        {
            get
            {
                return (m_dragObject != DragObject.None);
            }
        }

        #region Keyboard/mouse event override 

        /// <summary>
        /// Handles navigation keys for the two message codes tested. Each key moves Value through
        /// its clamping setter and raises Scroll with true. Home and End jump to the seek span
        /// ends, End being clamped to the last allowed frame. Other keys and messages go to the
        /// base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool isProcessed;
            Control parentcontrol;
            parentcontrol = this.Parent;

            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                switch (keyData)
                {
                    case Keys.Left:
                    case Keys.Down:
                        Value = Value - 1;
                        if (Scroll != null)
                        {
                            Scroll(this, true);
                        }
                        isProcessed = true;
                        break;
                    case Keys.Up:
                    case Keys.Right:
                        Value = Value + 1;
                        if (Scroll != null)
                        {
                            Scroll(this, true);
                        }
                        isProcessed = true;
                        break;
                    case Keys.PageDown:
                        // A tenth of the seek span by integer division, e.g. 100 frames for a
                        // 1000-frame span; a span shorter than 10 frames gives a step of 0.
                        Value = Value - (m_seekSpan.Duration / 10);
                        if (Scroll != null)
                        {
                            Scroll(this, true);
                        }
                        isProcessed = true;
                        break;
                    case Keys.PageUp:
                        Value = Value + (m_seekSpan.Duration / 10);
                        if (Scroll != null)
                        {
                            Scroll(this, true);
                        }
                        isProcessed = true;
                        break;
                    case Keys.Home:
                        Value = m_seekSpan.Start;
                        if (Scroll != null)
                        {
                            Scroll(this, true);
                        }
                        isProcessed = true;
                        break;
                    case Keys.End:
                        Value = m_seekSpan.End;
                        if (Scroll != null)
                        {
                            Scroll(this, true);
                        }
                        isProcessed = true;
                        break;
                    default:
                        isProcessed = base.ProcessCmdKey(ref msg, keyData);
                        break;
                }
            }
            else
            {
                isProcessed = base.ProcessCmdKey(ref msg, keyData);
            }
            return isProcessed;
        }


        /// <summary>
        /// Focuses the control, then for the left button acts on the area under the pointer. The
        /// thumb or a mark is captured with its grab offset, a channel click jumps the position,
        /// and a marker-track click resolves the storyboard item or keyword there.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Focused)
            {
                Focus();
            }

            if (e.Button == MouseButtons.Left)
            {
                int hitTestResult = HitTest(e.Location);
                switch (hitTestResult)
                {
                    case HTNOWHERE:
                        break;
                    case HTCURPOSTHUMB:
                        Capture = true;
                        // Offset from the thumb centre, because ThumbToSpan later treats the
                        // centre pixel as the position.
                        m_dragOffset = (e.X - (m_thumbRect.Left + m_thumbRect.Width / 2));
                        m_dragObject = DragObject.CurPos;
                        break;
                    case HTMI:
                        Capture = true;
                        // Mark buttons measure the offset from their left edge; OnMouseMove adds
                        // back the edge-to-mark distance used by ComputeDrawingParameters.
                        m_dragOffset = e.X - m_miRect.Left;
                        m_dragObject = DragObject.Mi;
                        if (MarkInChanging != null)
                        {
                            MarkInChanging(this, EventArgs.Empty);
                        }
                        break;
                    case HTMO:
                        Capture = true;
                        m_dragOffset = e.X - m_moRect.Left;
                        m_dragObject = DragObject.Mo;
                        if (MarkOutChanging != null)
                        {
                            MarkOutChanging(this, EventArgs.Empty);
                        }
                        break;
                    case HTCHANNEL:
                        // Jumps to the clicked frame. UpdateThumbPosition has then moved the thumb
                        // under the pointer, so the second hit test usually hits it and a drag
                        // starts without another press.
                        Value = ThumbToSpan(e.X);
                        if (Scroll != null)
                        {
                            Scroll(this, true);
                        }
                        if (HitTest(e.Location) == HTCURPOSTHUMB)
                        {
                            m_dragOffset = (e.X - (m_thumbRect.Left + m_thumbRect.Width / 2));
                            m_dragObject = DragObject.CurPos;
                        }
                        break;
                    case HTMARKERS:
                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[] tis;
                        // A storyboard mark wins only when SBMarkerClicked has handlers and one is
                        // found; otherwise the click falls through to keyword lookup.
                        if (SBMarkerClicked != null && FindSBMarker(e.Location, out tis))
                        {
                            if (tis != null && tis.Length > 0)
                            {
                                SBMarkerClicked(this, tis[0]);
                            }
                        }
                        else
                        {
                            if (KeywordClicked != null)
                            {
                                int[] kwPixelSpans;
                                if (FindKWPixelSpans(e.Location, out kwPixelSpans))
                                {
                                    if (kwPixelSpans != null && kwPixelSpans.Length > 0)
                                    {
                                        int theChosenOne = -1;
                                        // A single hit is reported directly, and overlapping hits
                                        // are narrowed by m_kwHitMode. Every path here raises
                                        // KeywordClicked, with null when nothing could be chosen.
                                        if (kwPixelSpans.Length == 1)
                                        {
                                            theChosenOne = kwPixelSpans[0];
                                        }
                                        else
                                        {
                                            if (m_kwHitMode == KWHitMode.Center)
                                            {
                                                theChosenOne = FindKWClosestCenter(e.Location, kwPixelSpans);
                                            }
                                            else if (m_kwHitMode == KWHitMode.Start)
                                            {
                                                theChosenOne = FindKWClosestStart(e.Location, kwPixelSpans);
                                            }
                                        }
                                        if (theChosenOne >= 0)
                                        {
                                            KeywordClicked(this, m_keywords[theChosenOne]);
                                        }
                                        else
                                        {
                                            KeywordClicked(this, null);
                                        }
                                    }
                                    else
                                    {
                                        KeywordClicked(this, null);
                                    }
                                }
                                else
                                {
                                    KeywordClicked(this, null);
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Ends any drag before the base class raises MouseUp, so MouseUp handlers already see the
        /// final marks and position.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_dragObject != DragObject.None)
            {
                EndDrag();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Without a drag, updates marker-track tips and repaints on every move, because the paint
        /// code reads the pointer position to choose hot images. During a drag, converts the
        /// pointer x back to a frame for the dragged object.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_dragObject == DragObject.None)
            {
                // Uses the live cursor position, the same source the paint code reads, rather than
                // e.Location.
                Point myPoint = PointToClient(Control.MousePosition);
                int hitTestResult = HitTest(myPoint);
                if (hitTestResult == HTMARKERS && m_bShowMarkerTrack)
                {
                    DoTip(myPoint);
                }
                else
                {
                    HideTip();
                    m_lastTipType = MarkerMode.None;
                }

                Refresh();

                return;
            }

            switch (m_dragObject)
            {
                case DragObject.None:
                    Refresh();
                    break;
                case DragObject.CurPos:
                    Value = ThumbToSpan(e.X - m_dragOffset);
                    if (Scroll != null)
                    {
                        Scroll(this, false);
                    }
                    break;
                case DragObject.Mi:
                    // Inverts the mark-in layout, which puts the button's left edge (image width -
                    // 4) pixels left of the mark pixel. Example: channel left 10, width 500, total
                    // 0..1000, offset 2, button width 9 and e.X 120 give 120 - 10 - 2 + 5 = 113,
                    // which is frame 226.
                    UpdateMiOnDrag(PixelToChannelSpan(e.X - m_channelRect.Left - m_dragOffset + (m_mimoImageList[0].Width - 4)));
                    break;
                case DragObject.Mo:
                    // The mark-out button starts 4 pixels left of its mark, so 4 is added back
                    // before conversion, and one frame is added to the converted value.
                    UpdateMoOnDrag(PixelToChannelSpan(e.X - m_channelRect.Left - m_dragOffset + 4) + 1);
                    break;
            }
        }

        /// <summary>
        /// Drag update for mark-in: clamps to seek start through seek end - 1. When mark-out is no
        /// longer above mark-in, it pushes mark-out to mark-in + 1 and records the ripple. Only
        /// Changing events fire here, mark-out's first, and Changed waits for EndDrag. Example:
        /// marks 200..300 dragged to mark-in 300 set mark-out to 301.
        /// </summary>
        private void UpdateMiOnDrag(long newSpanValue)
        {
            if (m_bSpansSet)
            {
                if (newSpanValue < m_seekSpan.Start)
                {
                    newSpanValue = m_seekSpan.Start;
                }
                else if (newSpanValue >= m_seekSpan.End)
                {
                    newSpanValue = m_seekSpan.End - 1;
                }
                if (newSpanValue != m_markInValue)
                {
                    m_markInValue = newSpanValue;
                    bool bFireMo = false;
                    if (m_markOutValue <= m_markInValue)
                    {
                        m_markOutValue = m_markInValue + 1;
                        m_MiAndMoChanged = true;
                        bFireMo = true;
                    }
                    // Segments are rebuilt and the channel repainted before the Changing events
                    // reach listeners.
                    ComputeChannelSegments();
                    if (bFireMo && MarkOutChanging != null)
                    {
                        MarkOutChanging(this, new EventArgs());
                    }

                    if (MarkInChanging != null)
                    {
                        MarkInChanging(this, new EventArgs());
                    }
                }
            }
            else
            {
                m_markInValue = newSpanValue;
            }
        }

        /// <summary>
        /// Mirror of UpdateMiOnDrag for mark-out: clamps to seek start + 1 through seek end and
        /// pulls mark-in down to mark-out - 1 when needed, raising mark-in's Changing event first.
        /// </summary>
        private void UpdateMoOnDrag(long newSpanValue)
        {
            if (m_bSpansSet)
            {
                if (newSpanValue <= m_seekSpan.Start)
                {
                    newSpanValue = m_seekSpan.Start + 1;
                }
                else if (newSpanValue > m_seekSpan.End)
                {
                    newSpanValue = m_seekSpan.End;
                }
                if (newSpanValue != m_markOutValue)
                {
                    m_markOutValue = newSpanValue;
                    bool bFireMi = false;
                    if (m_markInValue >= m_markOutValue)
                    {
                        m_markInValue = m_markOutValue - 1;
                        m_MiAndMoChanged = true;
                        bFireMi = true;
                    }
                    ComputeChannelSegments();
                    if (bFireMi && MarkInChanging != null)
                    {
                        MarkInChanging(this, new EventArgs());
                    }

                    if (MarkOutChanging != null)
                    {
                        MarkOutChanging(this, new EventArgs());
                    }
                }
            }
            else
            {
                m_markOutValue = newSpanValue;
            }
        }

        /// <summary>
        /// Chooses the marker-track tooltip. In storyboard mode, a storyboard mark is tried first,
        /// keeping the current tip while the pointer stays in the remembered range. Keyword tips
        /// are tried only when no storyboard tip is active, and are recreated only when the set of
        /// hit keyword indexes changes, so moving within one keyword does not recreate the tip.
        /// </summary>
        private void DoTip(Point pt)
        {
            bool tipIsActive = false;
            if ((m_markerMode & MarkerMode.Storyboard) != 0)
            {
                if (m_lastTipType == MarkerMode.Storyboard && m_lastTip.Contains(pt.X))
                {
                    tipIsActive = true;
                }
                else if (m_lastTipType != MarkerMode.Storyboard ||
                        (m_lastTipType == MarkerMode.Storyboard && !m_lastTip.Contains(pt.X)))
                {
                    Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[] tis;
                    if (FindSBMarker(pt, out tis) && tis.Length > 0)
                    {
                        ShowTip("Storyboard: " + tis[0].Timecode, pt.X - 30, pt.Y + 15, 5000);
                        // Remembers a range starting one pixel left of the pointer and cxMarks + 2
                        // wide; with cxMarks 3 and the pointer at 50 it covers 49..54 inclusive.
                        m_lastTip.Set(pt.X - 1, m_cxMarks + 2);
                        m_lastTipType = MarkerMode.Storyboard;

                        // Clearing the keyword hit list makes the next keyword hit show its tip
                        // again.
                        m_kwHotPixelSpans.Clear();
                        tipIsActive = true;
                    }
                    else if (m_lastTipType == MarkerMode.Storyboard)
                    {
                        HideTip();
                        m_lastTipType = MarkerMode.None;
                    }
                }
                else
                {
                    HideTip();
                    m_lastTipType = MarkerMode.None;
                }
            }

            if (!tipIsActive && (m_markerMode & MarkerMode.Keyword) != 0)
            {
                int[] kwPixelSpans;
                if (FindKWPixelSpans(pt, out kwPixelSpans))
                {
                    // Compares index sets ignoring order; the lists never hold a repeated index,
                    // so equal length plus containment means equal sets.
                    if (!PixelSpanCollectionsAreTheSame(kwPixelSpans, m_kwHotPixelSpans.ToArray()))
                    {
                        if (kwPixelSpans.Length == 1)
                        {
                            ShowTip(string.Format(Properties.Resources.Keyword_Tooltip, m_keywords[kwPixelSpans[0]].Phrase),
                                pt.X - 30, pt.Y + 15, 5000);
                        }
                        else if (kwPixelSpans.Length > 1)
                        {
                            // Overlapping keywords share one summary tip showing their count
                            // instead of each phrase.
                            string toolTip = string.Format(Properties.Resources.Keyword_Tooltip_Overlapping, kwPixelSpans.Length.ToString());
                            ShowTip(toolTip,
                                pt.X - 30, pt.Y + 15, 5000);
                        }

                        m_kwHotPixelSpans.Clear();
                        m_kwHotPixelSpans.AddRange(kwPixelSpans);
                    }
                }
                else
                {
                    HideTip();
                    m_kwHotPixelSpans.Clear();
                    m_lastTipType = MarkerMode.None;
                }
            }
        }

        /// <summary>
        /// Drops the tip and both remembered hit states, so re-entering the control shows tips
        /// afresh.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            HideTip();
            m_lastTip = PixelSpan.Empty;
            m_kwHotPixelSpans.Clear();
        }

        /// <summary>
        /// Integer division turns the wheel delta into whole frames: a delta of 240 moves two
        /// frames and a delta of -240 two back, while a delta smaller than 120 in size moves none.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Value = Value + e.Delta / 120;
            if (Scroll != null)
            {
                Scroll(this, true);
            }
        }

        /// <summary>
        /// A size change moves every rectangle, so geometry is recomputed before the synchronous
        /// repaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_bComputeDrawingParameters = true;
            Refresh();
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Rebuilds stale geometry, then draws back to front: channel, marker track, mark buttons
        /// and thumb. The track, marks and thumb are drawn only once spans are set.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (m_bComputeDrawingParameters)
            {
                ComputeDrawingParameters();
            }
            base.OnPaint(pe);

            DrawChannel(pe.Graphics);

            if (m_bSpansSet)
            {
                // The track is skipped when the invalid area misses it, as with the thumb-only
                // invalidations from UpdateThumbPosition.
                if (pe.ClipRectangle.IntersectsWith(m_markersRect))
                {
                    DrawMarkerTrack(pe.Graphics);
                } 
                DrawMiMo(pe.Graphics);
                DrawThumb(pe.Graphics);
            }
        }

        /// <summary>
        /// Draws the not-available text when bitmaps failed to load, the coloured segments once
        /// spans are set, or otherwise an empty channel centred vertically between the paddings.
        /// Each channel bitmap is drawn unscaled once per pixel column of its segment.
        /// </summary>
        private void DrawChannel(Graphics g)
        {
            if (!m_bBitmapsLoaded)
            {
                // display unable to load resources
                TextRenderer.DrawText(g, Properties.Resources.Seekbar_Not_Available,
                    this.Font, this.ClientRectangle,
                    this.ForeColor, this.BackColor,
                    TextFormatFlags.EndEllipsis |
                    TextFormatFlags.HorizontalCenter |
                    TextFormatFlags.VerticalCenter);
            }
            else if (m_bSpansSet)
            {
                // Caps sit just outside the channel rectangle, which ComputeDrawingParameters
                // insets to leave room for them.
                g.DrawImageUnscaled(m_bmLeftCap, m_channelRect.Left - m_bmLeftCap.Width, m_channelRect.Top);
                g.DrawImageUnscaled(m_bmRightCap, m_channelRect.Right, m_channelRect.Top);

                foreach (ChannelSegment segment in m_chSegments)
                {
                    // Segment ends are rounded and clamped to the channel, so neighbouring
                    // segments share their boundary pixel.
                    PixelSpan pixelSpan = ChannelSegmentToPixelSpan(segment);
                    for (int xPixel = pixelSpan.Start; xPixel < pixelSpan.End; xPixel++)
                    {
                        Bitmap bmToDraw = SegmentTypeToBitmap(segment.Type);
                        if (bmToDraw != null)
                        {
                            g.DrawImageUnscaled(bmToDraw, xPixel, m_channelRect.Top);
                        }
                    }
                }
            }
            else
            {
                // draw empty channel centered on control
                int xPixel = Padding.Left;
                // Without spans there are no computed rectangles, so this layout comes straight
                // from the client size and padding.
                int yPixel = (ClientRectangle.Height - m_bmChannel_Empty.Size.Height) / 2;
                g.DrawImageUnscaled(m_bmLeftCap, xPixel, yPixel);
                xPixel += m_bmLeftCap.Width;
                int emptyCellWidth = ClientRectangle.Width - m_bmLeftCap.Width - m_bmRightCap.Width - Padding.Horizontal;
                for (int iXCell = 0; iXCell < emptyCellWidth; iXCell++)
                {
                    g.DrawImageUnscaled(m_bmChannel_Empty, xPixel, yPixel);
                    xPixel++;
                }
                g.DrawImageUnscaled(m_bmRightCap, xPixel, yPixel);
            }
        }

        /// <summary>
        /// Frame range to rounded pixel range; the PixelSpan End setter turns an inverted range
        /// into zero width.
        /// </summary>
        private PixelSpan ChannelSegmentToPixelSpan(ChannelSegment seg)
        {
            PixelSpan pixSpan = new PixelSpan();
            pixSpan.Start = SpanPointToPixel(seg.Start);
            pixSpan.End = SpanPointToPixel(seg.End);
            return pixSpan;
        }

        /// <summary>
        /// Draws both mark buttons into the rectangles from ComputeDrawingParameters. Each is hot
        /// while dragged, or while hovered with no other drag active. The source rectangle equals
        /// the button size, so images are drawn unscaled.
        /// </summary>
        private void DrawMiMo(Graphics g)
        {
            if (m_bBitmapsLoaded)
            {
                bool bAnyOtherButtonDragged = (m_dragObject != DragObject.None && m_dragObject != DragObject.Mi);
                bool bIsHot = HitTest(PointToClient(Control.MousePosition)) == HTMI;
                bool bButtonDown = (m_dragObject == DragObject.Mi);

                int xSpan = SpanPointToPixel(m_markInValue);

                int buttonIndex = (bButtonDown || (bIsHot && !bAnyOtherButtonDragged)) ? HOT : NORMAL;
                buttonIndex += MARKIN;
                g.DrawImage(m_mimoImageList[buttonIndex], m_miRect, new Rectangle(Point.Empty, m_miRect.Size), GraphicsUnit.Pixel);

                bAnyOtherButtonDragged = (m_dragObject != DragObject.None && m_dragObject != DragObject.Mo);
                bIsHot = HitTest(PointToClient(Control.MousePosition)) == HTMO;
                bButtonDown = (m_dragObject == DragObject.Mo);

                xSpan = SpanPointToPixel(m_markOutValue);

                buttonIndex = (bButtonDown || (bIsHot && !bAnyOtherButtonDragged)) ? HOT : NORMAL;
                buttonIndex += MARKOUT;
                g.DrawImage(m_mimoImageList[buttonIndex], m_moRect, new Rectangle(Point.Empty, m_moRect.Size), GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// The thumb is hot while dragged, hovered or focused, unless another button is being
        /// dragged.
        /// </summary>
        private void DrawThumb(Graphics g)
        {
            if (m_bBitmapsLoaded)
            {
                int xSpan = SpanPointToPixel(m_curValue);
                bool bAnyOtherButtonDragged = (m_dragObject != DragObject.None && m_dragObject != DragObject.CurPos);
                bool bIsHot = HitTest(PointToClient(Control.MousePosition)) == HTCURPOSTHUMB;
                bool bButtonDown = (m_dragObject == DragObject.CurPos);

                int buttonIndex = (bButtonDown || (bIsHot && !bAnyOtherButtonDragged) || (Focused && !bAnyOtherButtonDragged)) ? HOT : NORMAL;
                m_thumbImageList.Draw(g, m_thumbRect.Location, buttonIndex);
            }
        }

        /// <summary>
        /// Composes the marker track: keyword regions with overlap shading, point keywords,
        /// storyboard marks on top, then the selection underline. When the mode is exactly
        /// storyboard plus keyword and a storyboard mark is hot, keyword hot highlighting is off.
        /// Region highlighting is also off while the pointer is within 2 pixels of a keyword start.
        /// </summary>
        private void DrawMarkerTrack(Graphics g)
        {
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[] tis;

            bool bHotKeyAndStoryboard = (m_markerMode == (MarkerMode.Storyboard | MarkerMode.Keyword));

            bool bSBHot = FindSBMarker(PointToClient(Control.MousePosition), out tis);
            bool bKWHot = KeyFrameIsHot();

            float selectedStart = 0f;
            float selectedWidth = 0f;

            if ((m_markerMode & MarkerMode.Keyword) != 0 && m_keywords != null)
            {
                // Draw background highlight
                DrawKWRegions(g, !(bHotKeyAndStoryboard && bSBHot) && !bKWHot,
                              out selectedStart, out selectedWidth);
                DrawKWPoints(g, !(bHotKeyAndStoryboard && bSBHot), ref selectedStart, ref selectedWidth);
            }
            if ((m_markerMode & MarkerMode.Storyboard) != 0)
            {
                DrawSBPoints(g);
            }

            // The width stays 0 when no selected keyword was drawn, and then no underline is
            // shown.
            if (selectedWidth != 0)
            {
                DrawSelectedKeywordHighlight(g, selectedStart, selectedWidth);
            }
        }

        /// <summary>
        /// Draws each storyboard mark as a vertical line across the track, then redraws the mark
        /// under the pointer in the hot colour so it lies on top. Only tis[0] is skipped in the
        /// normal pass, and other frames at the same pixel are covered by the hot line.
        /// </summary>
        private void DrawSBPoints(Graphics g)
        {
            SmoothingMode savedSmoothMode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Point pt = PointToClient(Control.MousePosition);
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[] tis = null;
            int hitTestResult = HitTest(pt);
            if (hitTestResult == HTMARKERS)
            {
                FindSBMarker(pt, out tis);
            }

            using (Pen markPen = new Pen(SystemColors.Info, m_cxMarks))
            {
                using (Pen hotPen = new Pen(Color.HotPink, m_cxMarks))
                {
                    foreach (long iFrame in m_sbDictionary.Keys)
                    {
                        // When nothing is hot, tis stays null and every mark uses the normal pen.
                        if (tis == null || (tis.Length > 0 && tis[0].Index != m_sbDictionary[iFrame].Index))
                        {
                            float xMark = SpanPointToPixelF(m_sbDictionary[iFrame].Index);
                            g.DrawLine(markPen,
                                xMark, m_markersRect.Top,
                                xMark, m_markersRect.Bottom - 1);
                        }
                    }

                    if (tis != null && tis.Length > 0)
                    {
                        float xMark = SpanPointToPixelF(tis[0].Index);
                        g.DrawLine(hotPen,
                                xMark, m_markersRect.Top,
                                xMark, m_markersRect.Bottom - 1);
                    }
                }
            }

            g.SmoothingMode = savedSmoothMode;
        }

        /// <summary>
        /// True when the pointer is in the track and less than 2 pixels from any keyword's start,
        /// region keywords included.
        /// </summary>
        private bool KeyFrameIsHot()
        {
            Point pt = PointToClient(Control.MousePosition);
            int hitTestResult = HitTest(pt);
            if (hitTestResult == HTMARKERS && m_keywords != null)
            {
                for (int kwIndex = 0; kwIndex < m_keywords.Count; kwIndex++)
                {
                    float xMark = SpanPointToPixelF(m_keywords[kwIndex].Start);
                    if (Math.Abs(pt.X - xMark) < 2)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Draws zero-duration keywords as vertical lines, hot when less than 2 pixels from the
        /// pointer and bShowHot allows it. For the selected point keyword it reports a cxMarks-wide
        /// range centred on the line, e.g. 98.5 with width 3 for a line at 100 with cxMarks 3.
        /// </summary>
        private void DrawKWPoints(Graphics g, bool bShowHot, ref float selectedStart, ref float selectedDuration)
        {
            SmoothingMode savedSmoothMode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Point point = PointToClient(Control.MousePosition);
            bool shouldShowHot = false;
            int hitTestResult = HitTest(point);
            if (hitTestResult == HTMARKERS)
            {
                if (bShowHot)
                {
                    shouldShowHot = true;
                }
            }

            using (Pen markPen = new Pen(SystemColors.Info, m_cxMarks))
            {
                using (Pen hotPen = new Pen(Color.FromArgb(128, 0xda, 0x73, 0x0a), m_cxMarks))
                {
                    for (int kwIndex = 0; kwIndex < m_keywords.Count; kwIndex++)
                    {
                        if (m_keywords[kwIndex].Duration == 0)
                        {
                            float xMark = SpanPointToPixelF(m_keywords[kwIndex].Start);
                            Pen curPen = markPen;
                            if (shouldShowHot && Math.Abs(point.X - xMark) < 2)
                            {
                                curPen = hotPen;
                            }
                            g.DrawLine(curPen,
                                xMark, m_markersRect.Top,
                                xMark, m_markersRect.Bottom - 1);
                            if (m_keywords[kwIndex].Id == m_selectedKeyword)
                            {
                                selectedStart = xMark - (float)m_cxMarks / 2f;
                                selectedDuration = m_cxMarks;
                            }
                        }
                    }
                }
            }
            g.SmoothingMode = savedSmoothMode;
        }

        /// <summary>
        /// Renders keyword regions into an offscreen bitmap the size of the track, then copies it
        /// to the screen. Shading comes from a sweep: each region adds +1 at its start pixel and -1
        /// at its end pixel. Walking the pixels in order gives the overlap count that picks the
        /// colour up to the next pixel.
        /// </summary>
        private void DrawKWRegions(Graphics graphics, bool bShowHot, out float selectedStart, out float selectedDuration)
        {
            using (Bitmap trackImage = new Bitmap(m_markersRect.Width, m_markersRect.Height))
            {
                using (Graphics g = Graphics.FromImage(trackImage))
                {
                    selectedStart = 0f;
                    selectedDuration = 0f;

                    SmoothingMode savedSmoothMode = g.SmoothingMode;
                    g.SmoothingMode = SmoothingMode.None;

                    Point point = PointToClient(Control.MousePosition);

                    // This array defines the colors for 0 to 5 overlaps;
                    //  higher overlap counts are drawn with the last color.
                    Color[] barColorArray = new Color[6] {
                        Color.FromArgb(0, 0, 0, 0) ,
                        Color.FromArgb(0x12, 0x20, 0x3a) ,   // blue 1
                        Color.FromArgb(0x3f, 0x6d, 0xc5) ,   // blue 1
                        Color.FromArgb(0x83, 0xa1, 0xd0) ,   // blue 2
                        Color.FromArgb(0xa5, 0xbb, 0xe4) ,   // blue 1
                        Color.FromArgb(0xb6, 0xc8, 0xe9) }; // blue 2
                    // Overlap counts above 5 reuse the last colour.
                    int modulo = barColorArray.Length - 1; // highest allowed index within array

                    SolidBrush hotBrush = null;
                    int hitTestResult = HitTest(point);
                    if (hitTestResult == HTMARKERS)
                    {
                        hotBrush = new SolidBrush(Color.FromArgb(128, 0xda, 0x73, 0x0a));
                    }

                    using (SolidBrush barBrush = new SolidBrush(barColorArray[0]))
                    {
                        g.FillRectangle(barBrush, new Rectangle(Point.Empty, m_markersRect.Size));
                    }

                    // Sorted by pixel so the sweep visits events left to right; events at the same
                    // pixel merge into one net change, so a region whose ends round to one pixel
                    // adds nothing.
                    SortedList<int, int> oStarts = new SortedList<int, int>();
                    bool bTipFound = false;
                    int tipStart = 0, tipEnd = 0;
                    for (int i = 0; i < m_keywords.Count; i++)
                    {
                        if (m_keywords[i].Duration != 0)
                        {
                            // Pixels are made relative to the track so they match the offscreen
                            // bitmap's coordinates.
                            int iStart = SpanPointToPixel(m_keywords[i].Start) - m_markersRect.Left;
                            int iEnd = SpanPointToPixel(m_keywords[i].End) - m_markersRect.Left;
                            if (oStarts.ContainsKey(iStart))
                            {
                                oStarts[iStart]++;
                            }
                            else
                            {
                                oStarts.Add(iStart, 1);
                            }
                            if (oStarts.ContainsKey(iEnd))
                            {
                                oStarts[iEnd]--;
                            }
                            else
                            {
                                oStarts.Add(iEnd, -1);
                            }
                            // Reports the selected region's range, track-relative, for the
                            // underline drawn afterwards.
                            if (m_keywords[i].Id == m_selectedKeyword)
                            {
                                selectedStart = iStart;
                                selectedDuration = iEnd - iStart;
                            }

                            // The hot highlight covers the union of all regions around the
                            // pointer, and only while nothing is being dragged.
                            if (m_dragObject == DragObject.None)
                            {
                                if (bShowHot && hotBrush != null && iStart <= point.X && iEnd >= point.X)
                                {
                                    if (!bTipFound)
                                    {
                                        tipStart = iStart;
                                        tipEnd = iEnd;
                                    }
                                    else
                                    {
                                        if (iStart < tipStart)
                                        {
                                            tipStart = iStart;
                                        }
                                        if (iEnd > tipEnd)
                                        {
                                            tipEnd = iEnd;
                                        }
                                    }
                                    bTipFound = true;
                                }
                            }
                        }
                    }

                    {
                        int ordinal = 0;
                        int lastSpot = -1;
                        int lastOrdinal = -1;
                        foreach (KeyValuePair<int, int> pair in oStarts)
                        {
                            // Example: regions 10..30 and 20..40 give events 10:+1, 20:+1, 30:-1
                            // and 40:-1. So 10..20 is filled with colour 1, 20..30 with colour 2
                            // and 30..40 with colour 1, and nothing is filled after the last
                            // event.
                            ordinal += pair.Value;
                            if (lastSpot != -1)
                            {
                                // The count in force before this event applies to the stretch that
                                // ends here.
                                int lastOrdinalGraphIndex = lastOrdinal;
                                if (lastOrdinalGraphIndex > modulo)
                                {
                                    lastOrdinalGraphIndex = modulo;
                                }
                                try
                                {
                                    using (SolidBrush barBrush = new SolidBrush(barColorArray[lastOrdinalGraphIndex]))
                                    {
                                        g.FillRectangle(barBrush, new Rectangle(lastSpot, 0, pair.Key - lastSpot, m_markersRect.Height));
                                    }
                                }
                                catch { } // ignore exceptions
                            }
                            lastSpot = pair.Key;
                            lastOrdinal = ordinal;
                        }
                        if (bTipFound)
                        {
                            // Drawn after the shading so the half-transparent hot colour lies over
                            // it.
                            g.FillRectangle(hotBrush, tipStart, 0, tipEnd - tipStart, m_markersRect.Height);
                        }

                        g.SmoothingMode = savedSmoothMode;

                        if (hotBrush != null)
                        {
                            hotBrush.Dispose();
                        }
                    }
                }
                // Copies the finished bitmap unscaled into the track rectangle.
                graphics.DrawImage(trackImage,
                    new Rectangle(m_markersRect.Location, m_markersRect.Size),
                    0, 0, m_markersRect.Width, m_markersRect.Height,
                    GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Underlines the selection along the track's bottom row with a 2-pixel line; a zero
        /// duration is widened to cxMarks, centred on start.
        /// </summary>
        private void DrawSelectedKeywordHighlight(Graphics g, float start, float duration)
        {
            using (Pen pen = new Pen(Color.DarkRed))
            {
                pen.Width = 2;
                if (duration == 0)
                {
                    start = start - (m_cxMarks / 2f);
                    duration = m_cxMarks;
                }
                g.DrawLine(pen, start, m_markersRect.Bottom - 1, start + duration, m_markersRect.Bottom - 1);
            }
        }

        /// <summary>
        /// Rounds the clamped float mapping to the nearest pixel.
        /// </summary>
        private int SpanPointToPixel(long value)
        {
            return (int)Math.Round(SpanPointToPixelF(value));
        }

        /// <summary>
        /// Maps a frame linearly over the total span onto the channel and clamps to its edges.
        /// Example: channel left 10, width 500, total 0..1000: frame 250 gives 10 + 250*500/1000 =
        /// 135, and frames past the end give 510. The product is formed in long before the float
        /// division.
        /// </summary>
        private float SpanPointToPixelF(long value)
        {
            // if value = total start convert to left of client rect
            // if value = total end convert to right of client rect

            float pxValue = (float)m_channelRect.Left + (float)((value - m_totalSpan.Start) * m_channelRect.Width) / (float)m_totalSpan.Duration;
            // if pxValue is out of bounds, don't go off channel
            if (pxValue < m_channelRect.Left) { pxValue = m_channelRect.Left; }
            else if(pxValue > m_channelRect.Right) { pxValue = m_channelRect.Right; }

            return pxValue;
        }

        /// <summary>
        /// Inverse mapping for a pixel already relative to the channel's left edge, truncating;
        /// with width 500 and total 0..1000, pixel 113 gives frame 226.
        /// </summary>
        private long PixelToChannelSpan(int value)
        {
            return (m_totalSpan.Start + (value * m_totalSpan.Duration) / m_channelRect.Width);
        }

        /// <summary>
        /// Left edge for the thumb image so its centre sits on the frame's pixel; unlike
        /// SpanPointToPixel it truncates and does not clamp. Example: channel left 10, width 500,
        /// total 0..1000, thumb width 11: frame 250 gives 135 - 5 = 130.
        /// </summary>
        private int SpanPointToThumbPosition(long value)
        {
            int pixel = (m_channelRect.Width);
            return (m_channelRect.Left + (int)(((value - m_totalSpan.Start) * pixel) / m_totalSpan.Duration)) - (m_thumbRect.Width / 2);
        }

        /// <summary>
        /// Rounded pixel range for a frame range, used to cache keyword regions.
        /// </summary>
        private PixelSpan SpanToPixelSpan(long spanStart, long spanEnd)
        {
            int xStart = SpanPointToPixel(spanStart);
            int xEnd = SpanPointToPixel(spanEnd);
            return new PixelSpan(xStart, xEnd - xStart);
        }

        /// <summary>
        /// Inverse mapping for a client x, truncating; the Value setter clamps the result. Example:
        /// x 135 with channel left 10, width 500 and total 0..1000 gives frame 250.
        /// </summary>
        private long ThumbToSpan(int value)
        {
            int pixel = m_channelRect.Width;
            return m_totalSpan.Start + ((value - m_channelRect.Left) * m_totalSpan.Duration) / pixel;
        }

        /// <summary>
        /// Returns null for an unlisted type or before bitmaps load; DrawChannel skips null.
        /// </summary>
        private Bitmap SegmentTypeToBitmap(SegmentType type)
        {
            Bitmap bm = null;
            if (m_bBitmapsLoaded)
            {
                switch (type)
                {
                    case SegmentType.Empty:
                        bm = m_bmChannel_Empty;
                        break;

                    case SegmentType.H:
                        bm = m_bmChannel_HiresOnly;
                        break;

                    case SegmentType.IP:
                        bm = m_bmChannel_InactiveProxy_NoHires;
                        break;

                    case SegmentType.AP:
                        bm = m_bmChannel_ActiveProxy_NoHires;
                        break;

                    case SegmentType.IPH:
                        bm = m_bmChannel_InactiveProxy_Hires;
                        break;

                    case SegmentType.APH:
                        bm = m_bmChannel_ActvieProxy_Hires;
                        break;
                }
            }
            return bm;
        }

        /// <summary>
        /// Copies the resource images into owned bitmaps and image lists. Any exception disposes
        /// what was created and leaves m_bBitmapsLoaded false, so painting draws the fallback text.
        /// </summary>
        private void LoadBitmaps()
        {
            try
            {
                m_bmChannel_Empty = new Bitmap(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.normal);
                m_bmChannel_InactiveProxy_NoHires = new Bitmap(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.proxy_nohires);
                m_bmChannel_InactiveProxy_Hires = new Bitmap(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.proxy_hires);
                m_bmChannel_ActiveProxy_NoHires = new Bitmap(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.active_nohires);
                m_bmChannel_ActvieProxy_Hires = new Bitmap(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.active_hires);
                m_bmChannel_HiresOnly = new Bitmap(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.hires);
                m_bmLeftCap = new Bitmap(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.leftcap);
                m_bmRightCap = new Bitmap(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.rightcap);
            
                // Thumb list index 0 is the normal image and index 1 the hot one, matching NORMAL
                // and HOT.
                m_thumbImageList = new ImageList();
                m_thumbImageList.ImageSize = global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.thumb_normal.Size;
                m_thumbImageList.ColorDepth = ColorDepth.Depth32Bit;
                m_thumbImageList.TransparentColor = Color.Magenta;
                m_thumbImageList.Images.Add(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.thumb_normal);
                m_thumbImageList.Images.Add(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.thumb_hot_orange);

                m_mimoImageList = new List<Image>();
                m_mimoImageList.Add(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.markin_normal);
                m_mimoImageList.Add(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.markin_hot);
                m_mimoImageList.Add(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.markout_normal);
                m_mimoImageList.Add(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.markout_hot);

                m_markerImageList = new ImageList();
                m_markerImageList.ColorDepth = ColorDepth.Depth32Bit;
                m_markerImageList.TransparentColor = Color.Magenta;
                m_markerImageList.Images.Add(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.sbmark_normal);
                m_markerImageList.Images.Add(global::Minerex.MediaFrame.MAMUIPlugins.Seekbar.Properties.Resources.sbmark_hot);

                m_bBitmapsLoaded = true;
            }
            catch (Exception)
            {
                CleanupBitmaps();
                m_bBitmapsLoaded = false;
            }
        }

        /// <summary>
        /// Disposes the channel and cap bitmaps and empties the image lists.
        /// </summary>
        private void CleanupBitmaps()
        {
            if (m_bmLeftCap != null)
            {
                m_bmLeftCap.Dispose();
            }
            if (m_bmRightCap != null)
            {
                m_bmRightCap.Dispose();
            }
            if (m_bmChannel_Empty != null)
            {
                m_bmChannel_Empty.Dispose();
            }
            if (m_bmChannel_InactiveProxy_NoHires != null)
            {
                m_bmChannel_InactiveProxy_NoHires.Dispose();
            }
            if (m_bmChannel_InactiveProxy_Hires != null)
            {
                m_bmChannel_InactiveProxy_Hires.Dispose();
            }
            if (m_bmChannel_ActiveProxy_NoHires != null)
            {
                m_bmChannel_ActiveProxy_NoHires.Dispose();
            }
            if (m_bmChannel_ActvieProxy_Hires != null)
            {
                m_bmChannel_ActvieProxy_Hires.Dispose();
            }
            if (m_bmChannel_HiresOnly != null)
            {
                m_bmChannel_HiresOnly.Dispose();
            }
            if (m_mimoImageList != null && m_mimoImageList.Count > 0)
            {
                m_mimoImageList.Clear();
            }
            if (m_thumbImageList != null && m_thumbImageList.Images.Count > 0)
            {
                m_thumbImageList.Images.Clear();
            }
            if (m_markerImageList != null && m_markerImageList.Images.Count > 0)
            {
                m_markerImageList.Images.Clear();
            }
        }

        /// <summary>
        /// Lays out every rectangle from bitmap sizes, padding and client size, then refreshes the
        /// pixel caches for storyboard marks and keyword regions. Nothing is laid out until bitmaps
        /// are loaded and spans set, yet the flag is cleared either way.
        /// </summary>
        private void ComputeDrawingParameters()
        {
            if (m_bBitmapsLoaded && m_bSpansSet)
            {
                int leftCapWidth = m_bmLeftCap.Width;
                int rightCapWidth = m_bmRightCap.Width;
                int cxMimo = m_mimoImageList[0].Width;
                
                // Each channel end is inset by the wider of its cap and a mark button.
                int leftOffset = (cxMimo > leftCapWidth) ? cxMimo : leftCapWidth;
                int rightOffset = (cxMimo > rightCapWidth) ? cxMimo : rightCapWidth;

                m_seekbarRect.X = Padding.Left;
                m_seekbarRect.Width = ClientRectangle.Width - Padding.Horizontal;

                int thumbHeight = m_thumbImageList.ImageSize.Height;
                int channelHeight = m_bmChannel_Empty.Height;
                int mimoHeight = m_mimoImageList[0].Height;
                // Half of the thumb's extra height hangs above and below the channel. Example: a
                // thumb 15 high and a channel 7 high give 4; with mark buttons 9 high, the channel
                // starts 9 rows down and the seekbar is 9 + 7 + 4 = 20 rows.
                int thumbHeightOffset = (thumbHeight > channelHeight) ? 
                    (thumbHeight - channelHeight) / 2 :
                    0;
                
                int heightOffset = Math.Max(thumbHeightOffset, mimoHeight);
                int channelTop = heightOffset;
                int seekbarHeight = heightOffset + channelHeight + thumbHeightOffset;

                // Total height, including the marker track when shown, is centred vertically in
                // the client area.
                int trackHeight = Padding.Vertical + seekbarHeight + ((m_bShowMarkerTrack) ? m_cyMarks : 0);

                m_seekbarRect.Y = Padding.Top + (ClientRectangle.Height - trackHeight) / 2;
                m_seekbarRect.Height = seekbarHeight;

                m_markersRect.X = Padding.Left;
                // The marker track ends one row above the seekbar rectangle's bottom.
                m_markersRect.Y = m_seekbarRect.Bottom - (m_cyMarks + 1);
                m_markersRect.Width = ClientRectangle.Width - Padding.Horizontal;
                m_markersRect.Height = m_cyMarks;

                m_channelRect.X = m_seekbarRect.Left + leftOffset;
                m_channelRect.Width = m_seekbarRect.Width - leftOffset - rightOffset;
                m_channelRect.Y = m_seekbarRect.Top + channelTop;
                m_channelRect.Height = channelHeight;
                m_channelHitRect = Rectangle.Inflate(m_channelRect, 0, 2);

                // The thumb position is recomputed from the current value because the channel
                // width may have changed since the last UpdateThumbPosition.
                m_thumbRect.X = SpanPointToThumbPosition(m_curValue);
                m_thumbRect.Y = m_channelRect.Top - thumbHeightOffset;
                m_thumbRect.Size = m_thumbImageList.ImageSize;

                // The mark-in button ends 4 pixels right of its mark pixel and the mark-out button
                // starts 4 pixels left of its own; OnMouseMove undoes these offsets while
                // dragging.
                m_miRect.X = SpanPointToPixel(m_markInValue) - m_mimoImageList[0].Width + 4;
                m_miRect.Y = m_channelRect.Top;
                m_miRect.Size = m_mimoImageList[0].Size;
                m_miHitRect = Rectangle.Inflate(m_miRect, -2, 2);

                m_moRect.X = SpanPointToPixel(m_markOutValue) - 4;
                m_moRect.Y = m_channelRect.Top;
                m_moRect.Size = m_mimoImageList[0].Size;
                m_moHitRect = Rectangle.Inflate(m_moRect, -2, 2);

                // Groups storyboard frames by the pixel they round to and sorts each group, so
                // FindSBMarker returns the lowest frame first when marks share a pixel.
                if (m_bShowMarkerTrack && m_sbDictionary != null)
                {
                    m_sbPixelToFrameNumber.Clear();
                    foreach (long iFrame in m_sbDictionary.Keys)
                    {
                        int xPixel = SpanPointToPixel(m_sbDictionary[iFrame].Index);
                        if (m_sbPixelToFrameNumber.ContainsKey(xPixel))
                        {
                            m_sbPixelToFrameNumber[xPixel].Add((long)(m_sbDictionary[iFrame].Index));
                        }
                        else
                        {
                            List<long> frameNumbers = new List<long>();
                            frameNumbers.Add((long)(m_sbDictionary[iFrame].Index));
                            m_sbPixelToFrameNumber.Add(xPixel, frameNumbers);
                        }
                    }
                    foreach (int iPixel in m_sbPixelToFrameNumber.Keys)
                    {
                        m_sbPixelToFrameNumber[iPixel].Sort();
                    }
                }

                // Rebuilds keyword pixel ranges in list order so they stay parallel to m_keywords
                // for index lookups.
                if (m_bShowMarkerTrack && m_keywords != null)
                {
                    if (m_kwRegionPixels == null)
                    {
                        m_kwRegionPixels = new List<PixelSpan>();
                    }
                    else
                    {
                        m_kwRegionPixels.Clear();
                    }

                    foreach (KeywordInfo keywordInfo in m_keywords)
                    {
                        m_kwRegionPixels.Add(SpanToPixelSpan(keywordInfo.Start, keywordInfo.End));
                    }
                }
            }
            m_bComputeDrawingParameters = false;
        }

        /// <summary>
        /// Moves the thumb rectangle and repaints the union of its old and new positions at once.
        /// Example: a thumb 11 wide moving from x 100 to 120 repaints from x 100 with width 31.
        /// </summary>
        private void UpdateThumbPosition()
        {
            int leftPos = SpanPointToThumbPosition(m_curValue);

            Rectangle redraw = new Rectangle();
            redraw.Y = m_thumbRect.Top;
            redraw.Height = m_thumbRect.Height;
            if (m_thumbRect.X > leftPos)
            {
                redraw.X = leftPos;
                redraw.Width = m_thumbRect.Right - leftPos;
            }
            else
            {
                redraw.X = m_thumbRect.Left;
                redraw.Width = (leftPos + m_thumbRect.Width) - m_thumbRect.Left;
            }

            m_thumbRect.X = leftPos;

            Invalidate(redraw);
            Update();
        }

        /// <summary>
        /// Splits the range into coloured pieces: a lead-in before the seek span, inactive seek
        /// before mark-in, active between the marks, inactive seek after mark-out, and a trailing
        /// piece. That gives at most five segments. Whether hires exists picks the variants with
        /// hires.
        /// </summary>
        private void ComputeChannelSegments()
        {
            m_chSegments.Clear();

            // if hires exists before the seek span, draw a solid leading hires segment
            if (!Span.IsEmpty(m_hiresSpan) && m_hiresSpan.Start < m_seekSpan.Start)
            {
                // Hires extending before the seek span takes precedence over proxy doing the same.
                ChannelSegment seg = new ChannelSegment(
                    SegmentType.H, m_hiresSpan.Start, m_seekSpan.Start - m_hiresSpan.Start);
                m_chSegments.Add(seg);
            }
            // otherwise if proxy exists before the seek span, create an inactive proxy segment at the far left
            else if (!Span.IsEmpty(m_proxySpan) && m_proxySpan.Start < m_seekSpan.Start)
            {
                ChannelSegment seg = new ChannelSegment(
                    SegmentType.IP, m_proxySpan.Start, m_seekSpan.Start - m_proxySpan.Start);
                m_chSegments.Add(seg);
            }

            if (m_seekSpan.Start < m_markInValue)
            {
                ChannelSegment seg = new ChannelSegment(
                    Span.IsEmpty(m_hiresSpan) ? SegmentType.IP : SegmentType.IPH, 
                    m_seekSpan.Start, m_markInValue - m_seekSpan.Start);
                m_chSegments.Add(seg);
            }

            if (m_markInValue < m_markOutValue)
            {
                ChannelSegment seg = new ChannelSegment(
                    Span.IsEmpty(m_hiresSpan) ? SegmentType.AP : SegmentType.APH, 
                    m_markInValue, m_markOutValue - m_markInValue);
                m_chSegments.Add(seg);
            }

            if (m_seekSpan.End > m_markOutValue)
            {
                ChannelSegment seg = new ChannelSegment(
                    Span.IsEmpty(m_hiresSpan) ? SegmentType.IP : SegmentType.IPH,
                    m_markOutValue, m_seekSpan.End - m_markOutValue);
                m_chSegments.Add(seg);
            }

            // if hires extends beyond seek span, draw solid segment at the end
            if (!Span.IsEmpty(m_hiresSpan) && m_hiresSpan.End > m_seekSpan.End)
            {
                ChannelSegment seg = new ChannelSegment(
                    SegmentType.H, m_seekSpan.End, m_hiresSpan.End - m_seekSpan.End);
                m_chSegments.Add(seg);
            }
            else if (!Span.IsEmpty(m_proxySpan) && m_proxySpan.End > m_seekSpan.End)
            {
                ChannelSegment seg = new ChannelSegment(
                    SegmentType.IP, m_seekSpan.End, m_proxySpan.End - m_seekSpan.End);
                m_chSegments.Add(seg);
            }

            // Mark button rectangles depend on the marks, so geometry is flagged stale. The
            // invalidated area is the union of channel, buttons and thumb at their current
            // positions, and Update paints it at once.
            m_bComputeDrawingParameters = true;
            Rectangle rc = Rectangle.Union(m_channelRect, m_miRect);

            rc = Rectangle.Union(rc, m_moRect);
            rc = Rectangle.Union(rc, m_thumbRect);
            Invalidate(rc);
            Update();
        }

        #endregion

        #region Hit testing
        /// <summary>
        /// Verify which seekbar UI region hit point is located within
        /// </summary>
        private int HitTest(Point pt)
        {
            // The thumb is tested first so it stays grabbable where it overlaps a mark button or
            // the marker track, and the marker track is tested before the channel hit area.
            int area = HTNOWHERE;
            if (m_thumbRect.Contains(pt))
            {
                area = HTCURPOSTHUMB;
            }
            else if (m_miHitRect.Contains(pt))
            {
                area = HTMI;
            }
            else if (m_moHitRect.Contains(pt))
            {
                area = HTMO;
            }
            else if (m_markersRect.Contains(pt))
            {
                area = HTMARKERS;
            }
            else if (m_channelHitRect.Contains(pt))
            {
                area = HTCHANNEL;
            }
            return area;
        }

        // Try to find a Storyboard thumbnail marker that is being hit
        private bool FindSBMarker(Point pt, out Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[] tis)
        {
            // Returns false without searching when the track is hidden or storyboard mode is off.
            tis = null;
            if (!m_bShowMarkerTrack || (m_markerMode & MarkerMode.Storyboard) == 0)
            {
                return false;
            }

            int xStoryboard;
            // Builds the result in ascending frame order from the group sorted in
            // ComputeDrawingParameters.
            if (FindBestStoryboardX(pt.X, out xStoryboard))
            {
                // We have found a storyboard thumbnail...build an array with entries
                tis = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[m_sbPixelToFrameNumber[xStoryboard].Count];
                for (int i = 0; i < m_sbPixelToFrameNumber[xStoryboard].Count; i++)
                {
                    tis[i] = m_sbDictionary[m_sbPixelToFrameNumber[xStoryboard][i]];
                }
            }

            return (tis != null && tis.Length > 0);
        }

        /// <summary>
        /// Searches outward from xPixel up to m_cxMarksInflate pixels, checking the left side
        /// before the right at each distance. Example: marks at 47 and 53 with the pointer at 50
        /// and radius 3 find 47.
        /// </summary>
        private bool FindBestStoryboardX(int xPixel, out int xStoryboard)
        {
            bool found = false;
            xStoryboard = 0;
            for (int i = 0; i <= m_cxMarksInflate; i++)
            {
                if (m_sbPixelToFrameNumber.ContainsKey(xPixel - i))
                {
                    found = true;
                    xStoryboard = xPixel - i;
                    break;
                }
                else
                {
                    // Don't search the same point twice
                    if (i != 0)
                    {
                        if (m_sbPixelToFrameNumber.ContainsKey(xPixel + i))
                        {
                            found = true;
                            xStoryboard = xPixel + i;
                            break;
                        }
                    }
                }
            }
            return found;
        }

        // Try to find the keyword that is being hit
        private bool FindKeywords(Point pt, out KeywordInfo[] keywords)
        {
            // Same hit rules as FindKWPixelSpans, but returns the keywords themselves in list
            // order, for the context menu.
            bool found = false;
            if (!m_bShowMarkerTrack ||
                (m_markerMode & MarkerMode.Keyword) == 0 ||
                m_kwRegionPixels == null ||
                m_keywords == null)
            {
                keywords = null;
                return found;
            }
            List<KeywordInfo> foundKeywords = new List<KeywordInfo>();

            for (int i = 0; i < m_kwRegionPixels.Count; i++)
            {
                if (m_kwRegionPixels[i].Start == m_kwRegionPixels[i].End)
                {
                    if (Math.Abs(pt.X - m_kwRegionPixels[i].Start) < 2)
                    {
                        foundKeywords.Add(m_keywords[i]);
                        found = true;
                    }
                }
                else
                {
                    if (pt.X >= m_kwRegionPixels[i].Start &&
                        pt.X <= m_kwRegionPixels[i].End)
                    {
                        foundKeywords.Add(m_keywords[i]);
                        found = true;
                    }
                }
            }
            keywords = foundKeywords.ToArray();
            return found;
        }

        /// <summary>
        /// Returns indexes into m_keywords of every cached region under the point. A zero-width
        /// region counts when within one pixel on either side, and a wider one when x lies inside
        /// it, both ends included.
        /// </summary>
        private bool FindKWPixelSpans(Point pt, out int[] kwPixelSpans)
        {
            bool found = false;
            if (!m_bShowMarkerTrack ||
                (m_markerMode & MarkerMode.Keyword) == 0 ||
                m_kwRegionPixels == null ||
                m_keywords == null)
            {
                kwPixelSpans = null;
                return found;
            }
            List<int> foundPixels = new List<int>();

            for (int i = 0; i < m_kwRegionPixels.Count; i++)
            {
                if (m_kwRegionPixels[i].Start == m_kwRegionPixels[i].End)
                {
                    if (Math.Abs(pt.X - m_kwRegionPixels[i].Start) < 2)
                    {
                        foundPixels.Add(i);
                        found = true;
                    }
                }
                else
                {
                    if (pt.X >= m_kwRegionPixels[i].Start &&
                        pt.X <= m_kwRegionPixels[i].End)
                    {
                        foundPixels.Add(i);
                        found = true;
                    }
                }
            }
            kwPixelSpans = foundPixels.ToArray();
            return found;
        }

        /// <summary>
        /// Returns false for a null argument.
        /// </summary>
        private bool PixelSpanCollectionsAreTheSame(int[] collectionA, int[] collectionB)
        {
            if (collectionA == null || collectionB == null) return false;
            if (collectionA.Length != collectionB.Length) return false;

            foreach (int numInA in collectionA)
            {
                bool found = false;
                foreach (int numInB in collectionB)
                {
                    if (numInA == numInB)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) return false;
            }
            return true;
        }

        /// <summary>
        /// Among the candidates whose range contains x, returns the one whose centre is nearest;
        /// ties keep the earlier index. A zero-width region contains only its own pixel, so a point
        /// keyword hit one pixel away is no candidate here and -1 can result.
        /// </summary>
        private int FindKWClosestCenter(Point pt, int[] keywordIndexCollection)
        {
            int chosenOne = -1;
            int deltaSoFar = 0;
            bool first = true;
            foreach (int i in keywordIndexCollection)
            {
                if (m_kwRegionPixels[i].Contains(pt.X))
                {
                    if (first)
                    {
                        deltaSoFar = ComputeKWCenterDelta(pt, m_kwRegionPixels[i]);
                        chosenOne = i;
                        first = false;
                    }
                    else
                    {
                        int delta = ComputeKWCenterDelta(pt, m_kwRegionPixels[i]);
                        if (delta < deltaSoFar)
                        {
                            chosenOne = i;
                            deltaSoFar = delta;
                        }
                    }
                }
            }
            return chosenOne;
        }

        /// <summary>
        /// Among the candidates containing x, returns the one whose start is nearest on the left,
        /// that is, the latest-starting region. Example: regions 10..50 and 30..60 with x 40 give
        /// deltas 30 and 10, so the second wins.
        /// </summary>
        public int FindKWClosestStart(System.Drawing.Point pt, int[] keywordIndexCollection)
        {
            int chosenOne = -1;
            int deltaSoFar = 0;
            bool first = true;
            foreach (int i in keywordIndexCollection)
            {
                if (m_kwRegionPixels[i].Contains(pt.X))
                {
                    if (first)
                    {
                        deltaSoFar = pt.X - m_kwRegionPixels[i].Start;
                        chosenOne = i;
                        first = false;
                    }
                    else
                    {
                        int delta = pt.X - m_kwRegionPixels[i].Start;
                        if (delta < deltaSoFar)
                        {
                            chosenOne = i;
                            deltaSoFar = delta;
                        }
                    }
                }
            }
            return chosenOne;
        }

        /// <summary>
        /// The centre uses integer division: range 10..21 has centre 15.
        /// </summary>
        private int ComputeKWCenterDelta(Point pt, PixelSpan pixelSpan)
        {
            return Math.Abs((pixelSpan.Start + (pixelSpan.End - pixelSpan.Start) / 2) - pt.X);
        }

        /// <summary>
        /// Returns the list position of the keyword with that Id, or -1.
        /// </summary>
        private int FindIndexOfKeyword(Guid kwGuid)
        {
            int index = -1;
            foreach (KeywordInfo kw in m_keywords)
            {
                if (kw.Id == kwGuid)
                {
                    index = m_keywords.IndexOf(kw);
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Returns the thumbnail at or before frameNumber that is nearest to it, or null when every
        /// stored frame lies after it.
        /// </summary>
        private ThumbnailInfo FindClosestSBMark(long frameNumber)
        {
            bool first = true;
            ThumbnailInfo ti = null;
            long delta = 0;
            foreach (long iFrame in m_sbDictionary.Keys)
            {
                if (first && iFrame <= frameNumber)
                {
                    ti = m_sbDictionary[iFrame];
                    delta = frameNumber - ti.Index;
                    first = false;
                }
                else
                {
                    long d = frameNumber - m_sbDictionary[iFrame].Index;
                    if (d >= 0 && d < delta)
                    {
                        ti = m_sbDictionary[iFrame];
                        delta = d;
                    }
                }
            }
            return ti;
        }
        #endregion 

        /// <summary>
        /// Clamps to mark-in through mark-out - 1 when limiting to the marks, otherwise to seek
        /// start through seek end - 1, so the end frame itself is excluded. Example: with seek span
        /// 100..900, 900 becomes 899 and 50 becomes 100.
        /// </summary>
        private long ApplyLimitsToCurrentPosition(long valueToClip)
        {
            long limited = valueToClip;

            if (m_limitCurValToMIMO)
            {
                if (limited < m_markInValue)
                {
                    limited = m_markInValue;
                }
                else if (limited >= m_markOutValue)
                {
                    limited = m_markOutValue - 1;
                }
            }
            else
            {
                if (limited < m_seekSpan.Start)
                {
                    limited = m_seekSpan.Start;
                }
                else if (limited >= m_seekSpan.End)
                {
                    limited = m_seekSpan.End - 1;
                }
            }
            return limited;
        }

        /// <summary>
        /// Finishes a drag only while mouse capture is held. If a mark drag pushed the other mark,
        /// the pushed mark's Changed event fires first, with MarkUpdatesComplete false, then the
        /// dragged mark's Changed event. A thumb drag raises a final Scroll with true instead. The
        /// affected button area is then invalidated and drag state cleared.
        /// </summary>
        private void EndDrag()
        {
            if (Capture)
            {
                m_MiAndMoUpdatesComplete = false;
                if (m_MiAndMoChanged && m_dragObject == DragObject.Mo && MarkInChanged != null)
                {
                    // Ripple effect
                    MarkInChanged(this, m_markInValue);
                }
                else if (m_MiAndMoChanged && m_dragObject == DragObject.Mi && MarkOutChanged != null)
                {
                    // Ripple effect
                    MarkOutChanged(this, m_markOutValue);
                }
                m_MiAndMoUpdatesComplete = true;

                // now actually update the thing
                if (m_dragObject == DragObject.Mi && MarkInChanged != null)
                {
                    MarkInChanged(this, m_markInValue);
                }
                else if (m_dragObject == DragObject.Mo && MarkOutChanged != null)
                {
                    MarkOutChanged(this, m_markOutValue);
                }

                Rectangle rcInvalidate = new Rectangle();
                if (m_dragObject == DragObject.Mi)
                {
                    rcInvalidate = m_miRect;
                    if (m_MiAndMoChanged)
                    {
                        rcInvalidate = Rectangle.Union(rcInvalidate, m_moRect);
                    }
                }
                else if (m_dragObject == DragObject.Mo)
                {
                    rcInvalidate = m_moRect;
                    if (m_MiAndMoChanged)
                    {
                        rcInvalidate = Rectangle.Union(rcInvalidate, m_miRect);
                    }
                }
                else if (m_dragObject == DragObject.CurPos)
                {
                    rcInvalidate = m_thumbRect;
                    if (Scroll != null)
                    {
                        Scroll(this, true);
                    }
                }
                Invalidate(rcInvalidate);

                // Capture and drag state are cleared only after the events, so handlers still see
                // the drag through DraggingThumb.
                Capture = false;
                m_MiAndMoChanged = false;
                m_dragObject = DragObject.None;
                m_dragOffset = 0;
            }
        }

        /// <summary>
        /// Rebuilds the menu for the pointer each time it opens: storyboard items, a separator,
        /// keyword items sorted by KeywordComparer, a separator, then the options submenu. Because
        /// the options entry is always added, the menu always opens.
        /// </summary>
        private void m_contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool showContextMenu = false;

            // Get info for all kw or marks that are available

            Point point = PointToClient(Control.MousePosition);
            m_contextMenu.Items.Clear();
            ToolStripMenuItem menuItem = null;

            if (HitTest(point) == HTMARKERS)
            {
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo[] sbItems;
                if ((m_markerMode & MarkerMode.Storyboard) != 0 && FindSBMarker(point, out sbItems))
                {
                    if (sbItems != null)
                    {
                        foreach (Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo sb in sbItems)
                        {
                            string txt = Properties.Resources.Storyboard_Label + ": " + sb.Timecode;
                            menuItem = (ToolStripMenuItem)m_contextMenu.Items.Add(txt);
                            if (menuItem != null)
                            {
                                menuItem.Tag = sb;
                                showContextMenu = true;
                            }
                        }
                    }
                }

                KeywordInfo[] keywords;
                if ((m_markerMode & MarkerMode.Keyword) != 0 && FindKeywords(point, out keywords))
                {
                    List<KeywordInfo> temp = new List<KeywordInfo>();
                    temp.AddRange(keywords);
                    temp.Sort(new KeywordComparer());

                    if (showContextMenu && keywords.Length > 0)
                    {
                        m_contextMenu.Items.Add(new ToolStripSeparator());
                    }
                    foreach (KeywordInfo kw in temp)
                    {
                        // Phrases longer than 32 characters are cut to their first 29 plus an
                        // ellipsis.
                        int maxString = 32;
                        StringBuilder sb = new StringBuilder(Properties.Resources.Keyword_Label + ": ");
                        if (kw.Phrase.Length > maxString)
                        {
                            sb.Append(kw.Phrase.Substring(0, maxString - 3) + "...");
                        }
                        else
                        {
                            sb.Append(kw.Phrase);
                        }
                        menuItem = (ToolStripMenuItem)m_contextMenu.Items.Add(sb.ToString());
                        if (menuItem != null)
                        {
                            menuItem.Tag = kw;
                            showContextMenu = true;
                        }
                    }
                }
            }

            if (showContextMenu)
            {
                m_contextMenu.Items.Add(new ToolStripSeparator());
            }

            ToolStripMenuItem optionsMenu = new ToolStripMenuItem(Properties.Resources.Menu_Text_Marker_Options);
            optionsMenu.DropDown = m_optionsSubmenu;
            m_contextMenu.Items.Add(optionsMenu);
            showContextMenu = true;

            e.Cancel = !showContextMenu;
        }

        /// <summary>
        /// Dispatches by the item's Tag; separators and the options entry carry none and are
        /// ignored.
        /// </summary>
        private void m_contextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is KeywordInfo && KeywordClicked != null)
            {
                KeywordClicked(this, e.ClickedItem.Tag as KeywordInfo);
            }
            else if (e.ClickedItem.Tag is Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo && SBMarkerClicked != null)
            {
                SBMarkerClicked(this, (Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail.ThumbnailInfo)e.ClickedItem.Tag);
            }
        }

        /// <summary>
        /// Orders keywords by ascending start and, for equal starts, the later end first; null
        /// sorts before everything.
        /// </summary>
        public class KeywordComparer : IComparer<KeywordInfo>
        {
            public int Compare(KeywordInfo a, KeywordInfo b)
            {
                if (a == null)
                {
                    if (b == null) return 0;
                    return -1;
                }

                if (b == null) return 1;

                if (a.Start < b.Start) return -1;
                if (a.Start > b.Start) return 1;
                if (a.End > b.End) return -1;
                if (a.End < b.End) return 1;

                return 0;
            }
        }

        /// <summary>
        /// Repaints so hot states match the pointer position after the menu closes.
        /// </summary>
        private void m_contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Toggles the storyboard or keyword flag named by the clicked item and repaints.
        /// </summary>
        private void m_optionsSubmenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Name == "Storyboard")
            {
                if ((m_markerMode & MarkerMode.Storyboard) == 0)
                {
                    m_markerMode |= MarkerMode.Storyboard;
                }
                else
                {
                    m_markerMode &= ~MarkerMode.Storyboard;
                }
            }
            else if (e.ClickedItem.Name == "Keywords")
            {
                if ((m_markerMode & MarkerMode.Keyword) == 0)
                {
                    m_markerMode |= MarkerMode.Keyword;
                }
                else
                {
                    m_markerMode &= ~MarkerMode.Keyword;
                }
            }

            Refresh();
        }

        /// <summary>
        /// Rebuilds the submenu, adding the storyboard toggle only when ShowStoryboardMenuItems is
        /// set. Each item's Tag holds the flag it stands for, and its Name is what
        /// m_optionsSubmenu_ItemClicked matches.
        /// </summary>
        private void InitializeOptionsSubmenu()
        {
            m_optionsSubmenu.Items.Clear();

            ToolStripMenuItem clip;
            if (m_bShowStoryboardMenuItems)
            {
                clip = (ToolStripMenuItem)m_optionsSubmenu.Items.Add(Properties.Resources.Storyboard_Label);
                if (clip != null)
                {
                    clip.Tag = MarkerMode.Storyboard;
                    clip.Name = "Storyboard";
                    clip.Checked = m_markerMode == MarkerMode.Storyboard;
                }
            }

            clip = (ToolStripMenuItem)m_optionsSubmenu.Items.Add(Properties.Resources.Keyword_Label);
            if (clip != null)
            {
                clip.Tag = MarkerMode.Keyword;
                clip.Name = "Keywords";
                clip.Checked = m_markerMode == MarkerMode.Storyboard;
            }
        }

        /// <summary>
        /// Sets each item's check mark from whether its flag is present in m_markerMode.
        /// </summary>
        private void m_optionsSubmenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (ToolStripItem item in m_optionsSubmenu.Items)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (menuItem.Tag is MarkerMode)
                    {
                        MarkerMode mask = (MarkerMode)menuItem.Tag;
                        menuItem.Checked = !((mask & m_markerMode) == 0);
                    }
                }
            }
        }

        #region Dispose & Init
        /// <summary>
        /// Disposes the component container created in InitializeComponent along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Integer pixel range stored as start and duration; End is derived, and setting End below
        /// Start gives zero width.
        /// </summary>
        private class PixelSpan
        {
            private int m_start;
            private int m_duration;

            public PixelSpan()
            {
                m_start = m_duration = 0;
            }

            public PixelSpan(int start, int duration)
            {
                m_start = start;
                m_duration = duration;
            }

            public void Set(int start, int duration)
            {
                m_start = start;
                m_duration = duration;
            }

            public int Start
            {
                get { return m_start; }
                set { m_start = value; }
            }

            public int Duration
            {
                get { return m_duration; }
                set { m_duration = value; }
            }

            public int End
            {
                get
                {
                    return m_start + m_duration;
                }
                set
                {
                    m_duration = value - m_start;
                    if (m_duration < 0)
                    {
                        m_duration = 0;
                    }
                }
            }

            /// <summary>
            /// Both ends are inclusive: range 10..20 contains 10 and 20, and a zero-width range
            /// contains only its start.
            /// </summary>
            public bool Contains(int x)
            {
                bool contains = false;
                if (x >= m_start && x <= End)
                {
                    contains = true;
                }
                return contains;
            }

            /// <summary>
            /// Returns a new instance on each call, so a caller that mutates it, as DoTip does with
            /// m_lastTip.Set, shares no state.
            /// </summary>
            static public PixelSpan Empty
            {
                get
                {
                    return new PixelSpan(0, 0);
                }
            }

            static public bool IsEmpty(PixelSpan span)
            {
                bool isEmpty = false;
                if (span.Start == 0 && span.Duration == 0)
                {
                    isEmpty = true;
                }
                return isEmpty;
            }

            public override string ToString()
            {
                return "{Start=" + m_start + ",End=" + this.End + ",Duration=" + m_duration + "}";
            }

            /// <summary>
            /// Equality by start and duration, the same two values GetHashCode combines.
            /// </summary>
            public override bool Equals(object obj)
            {
                PixelSpan other = obj as PixelSpan;
                if (other == null || m_start != other.Start || m_duration != other.Duration)
                {
                    return false;
                }
                return true;
            }

            public override int GetHashCode()
            {
                return (m_start ^ m_duration);
            }
        }
    }
}
