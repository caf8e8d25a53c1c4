/*
 * Shows a storyboard's frames as a thumbnail strip and lets the user select, mark, copy, delete,
 * add and consolidate them. A load reads the XML file on the calling thread, then a background
 * thread turns each Frame element into an item and thumbnail and posts them in batches through
 * BeginInvoke to LoadProgress on the UI thread, which stores them in the filtered list. The load
 * number in m_loadId is shared by both threads: Unload and every new load change it, so an older
 * worker stops and its queued batches are dropped. Most user actions raise a .NET event and then
 * its COM counterpart, each only if subscribed. Edits go through the proxy manager and then update
 * the list or reload the storyboard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.Storyboard.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.Storyboard
{
    /// <summary>
    /// The storyboard of a proxy clip: its images as a strip of thumbnails in frame order. The
    /// storyboard is the file &lt;Location&gt;\&lt;AssetID&gt;\&lt;AssetID&gt;.xml of the storyboard
    /// proxy (Frame elements: number, timecode, image, user), read on a worker thread; images are
    /// added, removed, reverted and consolidated through the proxy manager, and the frames are
    /// passed to the other detail views through the events (the asset details controller relays them).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IStoryboardEvents_com))]
    public class StoryboardView : MAMUIAssetDetailsControl, IStoryboardControl, IStoryboard_com
    {
        private FilteredListView m_list;
        private ContextMenuStrip m_contextMenu;
        /// <summary>
        /// Number of the current load. The worker thread reads it without a lock, and volatile
        /// makes each change visible there; a mismatch with the number a worker or a batch carries
        /// marks it as stale.
        /// </summary>
        private volatile int m_loadId;
        /// <summary>
        /// True from the start of a worker until its last batch or an error is handled, or until
        /// Unload.
        /// </summary>
        private bool m_loading;
        /// <summary>
        /// Setup of the current load; LoadProgress reads its filter flag for every batch, and no
        /// batch of an older load gets that far.
        /// </summary>
        private LoadSetupData m_setup;
        /// <summary>
        /// Non-null only for a storyboard loaded through a proxy URI; every editing command (add,
        /// delete, consolidate, recreate, the Delete key) requires it.
        /// </summary>
        private TemporalURI m_storyboardUri;
        /// <summary>
        /// Set once a storyboard file has been read; without it there are no menu groups and the
        /// context menu stays closed.
        /// </summary>
        private string m_fileName;
        /// <summary>
        /// The rate frame numbers are counted in; FrameOf converts points of other rates into it,
        /// and PointOf turns frame numbers back into points of this rate.
        /// </summary>
        private TemporalSampleRate m_sampleRate = TemporalSampleRate.SR_25Hz;
        private bool m_keywordsOnly;
        private bool m_showContextMenu = true;
        /// <summary>
        /// Set while SetSelectedKeys changes the selection, so that m_list_SelectedIndexChanged
        /// raises no selection events for changes made in code.
        /// </summary>
        private bool m_synchronizing;
        /// <summary>
        /// Consolidation interval from the options menu; 0 ("None") disables the Consolidate
        /// command.
        /// </summary>
        private int m_spacingSeconds;
        /// <summary>
        /// Every thumbnail is scaled to this size. Field initializers run before the constructor
        /// body, so it is already set when InitializeComponent gives it to the image list.
        /// </summary>
        private Size m_thumbnailSize = ThumbnailSize.Size(MediaFormat.NTSC_SD);

        #region IStoryboardControl events

        /// <summary>
        /// Raised for .NET hosts; the COM events below mostly mirror them with frame numbers and
        /// timecode strings in place of objects.
        /// </summary>
        public event SetThumbnailHandler OnSetThumbnail;
        public event AddKeywordHandler OnAddKeyword;
        public event StoryboardElementSelectedHandler OnStoryboardElementSelected;
        public event SetMarkInHandler OnSetMarkIn;
        public event SetMarkOutHandler OnSetMarkOut;
        public event LoadedEventHandler OnLoaded;
        public event ItemsAddedEventHandler OnItemsAdded;
        public event ItemsRemovedEventHandler OnItemsRemoved;
        /// <summary>
        /// Asked by AddItems for the caption of a frame that has no timecode of its own.
        /// </summary>
        public event TemporalPointToTimecode OnTemporalPointToTimecode;
        /// <summary>
        /// Asked by the filter, only while KeywordsOnly is on, whether a frame lies at a keyword
        /// location.
        /// </summary>
        public event RequestKeywordLocationCheck OnRequestKeywordLocationCheck;

        #endregion

        #region IStoryboardEvents_com events

        public event ElementSelectedEventHandler_com OnElementSelected_com;
        public event SetAsMarkInEventHandler_com OnSetMarkIn_com;
        public event SetAsMarkOutEventHandler_com OnSetMarkOut_com;
        public event LoadStoryboardCompleteEventHandler_com OnLoadComplete_com;
        public event ElementAddedEventHandler_com OnElementAdded_com;
        public event ElementsRemovedEventHandler_com OnElementsRemoved_com;
        public event AddKeywordEventHandler_com OnAddKeyword_com;
        public event SetAsThumbnailEventHandler_com OnSetThumbnail_com;
        public event KeywordLocationCheckEventHandler_com OnKeywordLocationCheck_com;

        #endregion

        public StoryboardView()
        {
            // Set before any resource string is read, so the menus follow the application culture.
            Resources.Culture = Application.CurrentCulture;
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// The context menu starts empty; m_contextMenu_Opening fills it each time it opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_list = new FilteredListView();
            this.m_contextMenu = new ContextMenuStrip();
            this.SuspendLayout();
            // 
            // m_list
            // 
            this.m_list.Dock = DockStyle.Fill;
            this.m_list.HideSelection = false;
            this.m_list.LargeImageList = new ImageList();
            this.m_list.LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.m_list.LargeImageList.ImageSize = m_thumbnailSize;
            this.m_list.MultiSelect = true;
            this.m_list.Name = "m_list";
            this.m_list.ShowItemToolTips = true;
            this.m_list.View = View.LargeIcon;
            this.m_list.ContextMenuStrip = this.m_contextMenu;
            this.m_list.OnRequestFilterCheck += new RequestFilterCheck(this.m_list_OnRequestFilterCheck);
            this.m_list.SelectedIndexChanged += new EventHandler(this.m_list_SelectedIndexChanged);
            this.m_list.KeyDown += new KeyEventHandler(this.m_list_KeyDown);
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.Opening += new CancelEventHandler(this.m_contextMenu_Opening);
            // 
            // StoryboardView
            // 
            this.Controls.Add(this.m_list);
            this.Name = "StoryboardView";
            this.Size = new Size(600, 160);
            this.ResumeLayout(false);
        }
        protected override void Dispose(bool disposing)
        {
            // Read first: base.Dispose disposes m_list along with the other child controls, and
            // the image list is disposed here after it.
            ImageList thumbnails = m_list.LargeImageList;
            base.Dispose(disposing);
            if (disposing)
            {
                // Neither is a child control.
                m_contextMenu.Dispose();
                thumbnails.Dispose();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The storyboard proxy loaded, or null (nothing loaded, or loaded from a file name).
        /// </summary>
        public URI StoryboardURI
        {
            get { return m_storyboardUri; }
        }

        /// <summary>
        /// Whether a load is still reading the storyboard.
        /// </summary>
        public bool Loading
        {
            get { return m_loading; }
        }

        /// <summary>
        /// Every frame of the storyboard (shown or filtered out), in frame order.
        /// </summary>
        public ThumbnailInfo[] Thumbnails
        {
            // Built from every stored item, filtered out or not; ItemKeys comes from a sorted
            // list, so the array is in ascending frame order.
            get
            {
                List<ThumbnailInfo> thumbnails = new List<ThumbnailInfo>();
                foreach (int key in m_list.ItemKeys)
                {
                    thumbnails.Add((ThumbnailInfo)m_list.GetItem(key).Tag);
                }
                return thumbnails.ToArray();
            }
        }

        /// <summary>
        /// Show only the frames at keyword locations (asked through OnRequestKeywordLocationCheck).
        /// </summary>
        public bool KeywordsOnly
        {
            get { return m_keywordsOnly; }
            set
            {
                // The field is set before the filter is reapplied because the filter check reads
                // it.
                m_keywordsOnly = value;
                m_list.ReapplyFilter();
            }
        }

        #endregion

        #region IStoryboardControl Members

        /// <summary>
        /// Loads the storyboard of a storyboard proxy URI. A TemporalURI's segment limits the
        /// frames to the material (offset, duration) and gives the sample rate. Hides
        /// UserControl.Load.
        /// </summary>
        public new void Load(object uriStoryboard)
        {
            URI uri = uriStoryboard as URI;
            if (uri == null)
            {
                throw new ArgumentException("The storyboard to load must be a URI.", "uriStoryboard");
            }
            TemporalURI temporalUri = uri as TemporalURI;
            if (temporalUri == null)
            {
                // A plain URI is wrapped with no segment, so it takes the same path: no frame
                // range and the 25 Hz rate.
                temporalUri = new TemporalURI(uri, null);
            }

            TemporalSegment segment = temporalUri.TemporalSegment;
            // Zero duration means no range; LoadItems checks the range only when the duration is
            // above zero.
            long start = 0, duration = 0;
            if (segment != null)
            {
                // Offset and duration are in samples of the segment's own rate, which is also the
                // rate the storyboard is loaded in.
                start = segment.MaterialOffset.Samples;
                duration = segment.MaterialDuration.Samples;
            }
            // For example, Location D:\Proxies and AssetID A1 give D:\Proxies\A1\A1.xml. LoadFile
            // reports a failed read through the error panel only, so this method does not throw
            // for it.
            string fileName = Path.Combine(Path.Combine(uri.Location, uri.AssetID), uri.AssetID + ".xml");
            LoadFile(fileName, temporalUri, start, duration, segment != null ? segment.MaterialDuration.SampleRate : TemporalSampleRate.SR_25Hz);
        }

        public void AddStoryboardElement(object sbElement)
        {
            AddStoryboardElement(sbElement, true);
        }

        /// <summary>
        /// Adds a frame (an ImageVideoTimeReference) to the loaded storyboard: the image is stored
        /// by the proxy manager and added to the storyboard there, then shown. A frame the
        /// storyboard has already is only selected.
        /// </summary>
        public void AddStoryboardElement(object sbElement, bool setSelected)
        {
            ImageVideoTimeReference ivtr = sbElement as ImageVideoTimeReference;
            if (ivtr == null)
            {
                throw new ArgumentException("The storyboard element must be an ImageVideoTimeReference.", "sbElement");
            }
            // Without a proxy URI (nothing loaded, or loaded from a file name) there is nowhere to
            // store the image, so the call does nothing.
            if (m_storyboardUri == null)
            {
                return;
            }

            // The frame is the list key, converted into the storyboard's rate so it matches the
            // numbers read from the file.
            int frame = FrameOf(ivtr.TemporalPoint);
            // Checks every stored item, filtered out ones included, so a frame hidden by the
            // filter is not stored a second time.
            if (!m_list.ContainsKey(frame.ToString(), false))
            {
                string timecode = ivtr.TimecodeDisplayString;
                try
                {
                    Image image = ivtr.SourceImage;
                    // The image is stored first and the returned path then entered in the
                    // storyboard. If either throws, nothing is added to the list, no event is
                    // raised and the frame is not selected.
                    string path = ProxyManagerService.GetInstance().AddImageToProxyStorage(m_storyboardUri, image);
                    ProxyManagerService.GetInstance().AddImageToStoryboard(m_storyboardUri, path, frame, timecode);

                    // Frames added here are flagged as user frames, like Frame elements whose user
                    // attribute is "true".
                    ThumbnailInfo ti = new ThumbnailInfo(frame, path, timecode, true);
                    Image thumbnail = ivtr.ThumbnailImage;
                    // A missing thumbnail is replaced by the placeholder. The filter applies, so
                    // while KeywordsOnly is on a new frame may be stored but hidden.
                    AddItems(new StoryboardItem[] { new StoryboardItem(CreateItem(ti), thumbnail == null ? NoImage() : new Bitmap(thumbnail, m_thumbnailSize)) }, true);

                    if (OnItemsAdded != null)
                    {
                        OnItemsAdded(new ThumbnailInfo[] { ti });
                    }
                    if (OnElementAdded_com != null)
                    {
                        OnElementAdded_com(frame, timecode);
                    }
                }
                catch (Exception exc)
                {
                    MessageBoxEx.Show(this, exc.Message, exc, this.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // SetSelectedKeys selects only shown frames, so a frame hidden by the filter stays
            // unselected.
            if (setSelected)
            {
                SetSelectedKeys(new int[] { frame });
            }
        }

        public void SetSelected(ThumbnailInfo[] selectedThumbnails)
        {
            List<int> keys = new List<int>();
            foreach (ThumbnailInfo ti in selectedThumbnails)
            {
                // ThumbnailInfo.Index is the frame number, the list key; frames that are not shown
                // are skipped by SetSelectedKeys.
                keys.Add(ti.Index);
            }
            SetSelectedKeys(keys.ToArray());
        }

        /// <summary>
        /// Selects the last shown frame at or before the point (the first one before the
        /// storyboard's first frame), without raising the selection events.
        /// </summary>
        public void Synchronize(TemporalPoint tpoint)
        {
            SynchronizeToFrame(FrameOf(tpoint));
        }

        public void ReapplyFilter()
        {
            m_list.ReapplyFilter();
        }

        #endregion

        #region MAMUIAssetDetailsControl Members

        /// <summary>
        /// Also called at the start of every load, so the old storyboard is gone even if the new
        /// file cannot be read.
        /// </summary>
        public override void Unload()
        {
            // A load still running finds its number changed and stops.
            m_loadId++;
            m_loading = false;
            // Empties the stored items, the shown items and the thumbnail images together.
            m_list.Clear();
            m_storyboardUri = null;
            // With no file name the menus offer nothing until the next successful load.
            m_fileName = null;
        }

        public override void Cleanup()
        {
            Unload();
            base.Cleanup();
        }

        /// <summary>
        /// Only a loaded storyboard offers its own groups; otherwise the base class decides.
        /// </summary>
        public override MenuGroups GetAvailableMenuGroups()
        {
            if (m_fileName == null)
            {
                return base.GetAvailableMenuGroups();
            }
            return MenuGroups.Edit | MenuGroups.Editing | MenuGroups.View | MenuGroups.Operations;
        }

        /// <summary>
        /// Items are built anew on each call and kept when their tagged group overlaps the
        /// requested groups; asking for View alone returns only the keywords-only item.
        /// </summary>
        public override ToolStripItem[] GetMenuItems(MenuGroups groups)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            if (m_fileName != null)
            {
                foreach (ToolStripItem item in CreateMenuItems())
                {
                    if ((((MenuGroups)item.Tag) & groups) != MenuGroups.None)
                    {
                        items.Add(item);
                    }
                }
            }
            return items.ToArray();
        }

        #endregion

        #region IStoryboard_com Members

        public void Unload_com()
        {
            Unload();
        }

        public void Cleanup_com()
        {
            Cleanup();
        }

        /// <summary>
        /// Loads a storyboard file directly; with no proxy URI it can be viewed but not changed.
        /// </summary>
        public bool LoadStoryboardFromFileName_com(string storyboardFileName, long absoluteStart, long startFrame, long durationFrames)
        {
            // Hidden first, because LoadFile shows the panel again if the file cannot be read.
            HideErrorPanel();
            // No URI is given, so the storyboard can be viewed but not edited, and frame numbers
            // are taken at 25 Hz. True only means the file was read and the worker started, not
            // that loading has finished.
            return LoadFile(storyboardFileName, null, startFrame, durationFrames, TemporalSampleRate.SR_25Hz);
        }

        public bool LoadStoryboardFromURI_com(string strUri)
        {
            try
            {
                HideErrorPanel();
                // A parse error or a non-URI argument ends up in the catch and gives false.
                Load(TemporalURI.Parse(strUri));
                // Load does not report a failed read; m_fileName is set only when LoadFile read
                // the file.
                return m_fileName != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool SetSelectedElements_com(int[] frameNumbers)
        {
            // True when at least one of the frames is shown and was selected.
            return SetSelectedKeys(frameNumbers);
        }

        public bool Synchronize_com(int frameNumber)
        {
            return SynchronizeToFrame(frameNumber);
        }

        public void ShowContextMenu_com(bool bShow)
        {
            // Read only when the context menu opens; GetMenuItems does not check it.
            m_showContextMenu = bShow;
        }

        public void AddElement_com(string proxyURI, int frameNumber, string timeCodeString, long hBitmap)
        {
            // A zero handle means no image; AddStoryboardElement then uses the placeholder as
            // thumbnail.
            Image image = hBitmap != 0 ? Image.FromHbitmap(new IntPtr(hBitmap)) : null;
            // The point is built in the current storyboard rate, so FrameOf returns frameNumber
            // unchanged.
            AddStoryboardElement(new ImageVideoTimeReference(URI.Parse(proxyURI), new TemporalPoint(frameNumber, m_sampleRate), timeCodeString, image, false));
        }

        public void ReapplyFilter_com()
        {
            ReapplyFilter();
        }

        #endregion

        #region Loading

        /// <summary>
        /// Reads the storyboard file and starts the worker that makes its items; the items arrive
        /// in batches (LoadProgressData) and OnLoaded follows the last. A file that cannot be read
        /// shows the error panel and gives false.
        /// </summary>
        private bool LoadFile(string fileName, TemporalURI storyboardUri, long startFrame, long durationFrames, TemporalSampleRate sampleRate)
        {
            // Unload changes the load number, which stops a running worker and drops its queued
            // batches before the new load starts.
            Unload();
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the file fetches no external resources such as DTDs or
            // entities.
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
            }
            catch (Exception exc)
            {
                // The view stays unloaded, with no file name and an empty list.
                ShowErrorPanel(exc.Message);
                return false;
            }

            m_fileName = fileName;
            m_storyboardUri = storyboardUri;
            m_sampleRate = sampleRate;
            // Frame elements are the root's children; their image paths are relative to the file's
            // folder. The KeywordsOnly setting at this moment decides whether arriving batches are
            // filtered.
            m_setup = new LoadSetupData(doc.DocumentElement.SelectNodes("Frame"), Path.GetDirectoryName(fileName), m_keywordsOnly, startFrame, durationFrames);

            // The batches come back through BeginInvoke, which needs the window.
            if (!IsHandleCreated)
            {
                // Creating the handle here lets BeginInvoke work even if the view has not been
                // shown yet.
                CreateHandle();
            }
            // The worker gets its own copies of the load number and setup, so later changes to the
            // fields cannot mix into this load.
            int id = m_loadId;
            LoadSetupData setup = m_setup;
            m_loading = true;
            Thread loader = new Thread(delegate() { LoadItems(setup, id); });
            // A background thread does not keep the process running if the application exits
            // during a load.
            loader.IsBackground = true;
            loader.Name = "StoryboardView loader";
            loader.Start();
            return true;
        }

        /// <summary>
        /// A URI reload keeps the TemporalURI and so its segment; a file reload reads the whole
        /// file, because the range of the original file load is not kept.
        /// </summary>
        private void Reload()
        {
            if (m_storyboardUri != null)
            {
                Load(m_storyboardUri);
            }
            else if (m_fileName != null)
            {
                LoadFile(m_fileName, null, 0, 0, m_sampleRate);
            }
        }

        private delegate void LoadProgressHandler(int id, LoadProgressData data, Exception error);

        /// <summary>
        /// Worker thread: one item and thumbnail per Frame within the material's frames, passed
        /// to the view eight at a time; the last batch (percentComplete 100) ends the load. It
        /// stops once the view loads something else or unloads (the load number changes).
        /// </summary>
        private void LoadItems(LoadSetupData setup, int id)
        {
            List<StoryboardItem> batch = new List<StoryboardItem>();
            int done = 0;
            try
            {
                foreach (XmlElement node in setup.nodes)
                {
                    // Checked before every frame, so an unload or a new load stops this worker
                    // after at most one more thumbnail.
                    if (id != m_loadId)
                    {
                        return;
                    }
                    // Counts every Frame element, skipped ones too, so the percentage follows the
                    // position in the file.
                    done++;
                    int frame;
                    // A missing or non-numeric number skips the frame. With start 100 and duration
                    // 50, frames 100 to 149 are kept.
                    if (!int.TryParse(node.GetAttribute("number"), out frame) ||
                        (setup.durationFrames > 0 && (frame < setup.startFrame || frame >= setup.startFrame + setup.durationFrames)))
                    {
                        continue;
                    }
                    string file = Path.Combine(setup.rootURL, node.GetAttribute("image"));
                    // A frame is a user frame only if its user attribute is exactly "true".
                    ThumbnailInfo ti = new ThumbnailInfo(frame, file, node.GetAttribute("timecode"), node.GetAttribute("user") == "true");
                    // The thumbnail file is read and scaled here on the worker, so the UI thread
                    // only adds finished items.
                    batch.Add(new StoryboardItem(CreateItem(ti), LoadThumbnail(file)));
                    // A full batch goes out only if more elements follow. With 16 elements the
                    // first eight go out at 50 percent; after the sixteenth done equals the count,
                    // so the second eight travel with the final message.
                    if (batch.Count == 8 && done < setup.nodes.Count)
                    {
                        PostProgress(id, new LoadProgressData(batch.ToArray(), done * 100 / setup.nodes.Count), null);
                        batch = new List<StoryboardItem>();
                    }
                }
                // Sent even when empty, because only the 100 percent message ends the load and
                // raises OnLoaded.
                PostProgress(id, new LoadProgressData(batch.ToArray(), 100), null);
            }
            catch (Exception exc)
            {
                // Batches already posted stay in the list; the error ends the load on the UI
                // thread.
                PostProgress(id, null, exc);
            }
        }

        private void PostProgress(int id, LoadProgressData data, Exception error)
        {
            try
            {
                // BeginInvoke queues the call on the UI thread and returns at once; it throws
                // InvalidOperationException once the window handle is gone.
                BeginInvoke(new LoadProgressHandler(LoadProgress), id, data, error);
            }
            catch (InvalidOperationException)
            {
                // The view is gone.
            }
        }

        private void LoadProgress(int id, LoadProgressData data, Exception error)
        {
            // A batch of a load that has since been replaced or unloaded is dropped.
            if (id != m_loadId)
            {
                return;
            }
            if (error != null)
            {
                // The load ends with the items added so far and without OnLoaded or
                // OnLoadComplete_com.
                m_loading = false;
                ShowErrorPanel(error.Message);
                return;
            }
            // m_setup belongs to this load, since the load number matched.
            AddItems(data.items, m_setup.bFilterThumbnails);
            if (data.percentComplete < 100)
            {
                return;
            }
            m_loading = false;

            // Every stored frame is reported, including frames the filter hides.
            ThumbnailInfo[] thumbnails = Thumbnails;
            if (OnLoaded != null)
            {
                OnLoaded(thumbnails);
            }
            if (OnLoadComplete_com != null)
            {
                // COM receives parallel arrays: frames[i] and timecodes[i] describe the same
                // frame.
                int[] frames = new int[thumbnails.Length];
                string[] timecodes = new string[thumbnails.Length];
                for (int i = 0; i < thumbnails.Length; i++)
                {
                    frames[i] = thumbnails[i].Index;
                    timecodes[i] = thumbnails[i].Timecode;
                }
                OnLoadComplete_com(frames, timecodes, thumbnails.Length);
            }
        }

        private void AddItems(StoryboardItem[] items, bool applyFilter)
        {
            m_list.BeginUpdate();
            foreach (StoryboardItem item in items)
            {
                ThumbnailInfo ti = (ThumbnailInfo)item.Item.Tag;
                // Only the caption takes the host's timecode; ti.Timecode stays empty.
                if (string.IsNullOrEmpty(ti.Timecode) && OnTemporalPointToTimecode != null)
                {
                    item.Item.Text = OnTemporalPointToTimecode(PointOf(ti));
                }
                // Each item gets the index of its own newly added image in the shared image list.
                item.Item.ImageIndex = m_list.AddImage(item.Thumbnail);
                // An item with a frame number already stored replaces the stored one.
                m_list.Add(item.Item, applyFilter);
            }
            m_list.EndUpdate();
        }

        private static ListViewItem CreateItem(ThumbnailInfo ti)
        {
            // The caption is the timecode, or the frame number when there is none.
            ListViewItem lvi = new ListViewItem(string.IsNullOrEmpty(ti.Timecode) ? ti.Index.ToString() : ti.Timecode);
            // FilteredListView parses the Name as its integer key, so it must be the frame
            // number's text.
            lvi.Name = ti.Index.ToString();
            lvi.Tag = ti;
            lvi.ToolTipText = ti.FileName;
            return lvi;
        }

        private Bitmap LoadThumbnail(string file)
        {
            try
            {
                // Image.FromFile keeps the file locked until the image is disposed; the scaled
                // copy is returned and the original disposed.
                using (Image image = Image.FromFile(file))
                {
                    // Stretched to the thumbnail size; the aspect ratio is not kept.
                    return new Bitmap(image, m_thumbnailSize);
                }
            }
            catch (Exception)
            {
                // A missing or unreadable image file gives the placeholder, so one bad file does
                // not stop the load.
                return NoImage();
            }
        }

        private Bitmap NoImage()
        {
            // A thumbnail-sized dark rectangle with the "no image" text centred on it.
            Bitmap bitmap = new Bitmap(m_thumbnailSize.Width, m_thumbnailSize.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = format.LineAlignment = StringAlignment.Center;
                g.Clear(SystemColors.ControlDark);
                g.DrawString(Resources.No_Image_Available, SystemFonts.DefaultFont, SystemBrushes.ControlText, new RectangleF(PointF.Empty, m_thumbnailSize), format);
            }
            return bitmap;
        }

        #endregion

        #region Frames

        private int FrameOf(TemporalPoint tp)
        {
            // A point in the storyboard's rate, or one whose rate has no more ticks per sample
            // than the undefined rate, is taken as a frame number as it is.
            if (tp.SampleRate == m_sampleRate || tp.SampleRate.TicksPerSample <= TemporalSampleRate.SR_UNDEFINED.TicksPerSample)
            {
                return (int)tp.Samples;
            }
            // Converted through ticks: samples times the point's ticks per sample, divided by the
            // storyboard's ticks per sample. 50 samples at T ticks each, with the storyboard at
            // 2T, give frame 25.
            return (int)Math.Round(tp.Samples * tp.SampleRate.TicksPerSample / m_sampleRate.TicksPerSample);
        }

        private TemporalPoint PointOf(ThumbnailInfo ti)
        {
            return new TemporalPoint(ti.Index, m_sampleRate);
        }

        private ImageVideoTimeReference ReferenceOf(ListViewItem lvi)
        {
            ThumbnailInfo ti = (ThumbnailInfo)lvi.Tag;
            // The image is the list's thumbnail, not the full-size file.
            return new ImageVideoTimeReference(m_storyboardUri, PointOf(ti), ti.Timecode, m_list.LargeImageList.Images[lvi.ImageIndex], true);
        }

        private List<ListViewItem> SelectedInOrder()
        {
            List<ListViewItem> selected = new List<ListViewItem>();
            foreach (ListViewItem lvi in m_list.SelectedItems)
            {
                selected.Add(lvi);
            }
            // Sorted by frame number, so the first and last entries are the earliest and latest
            // selected frames.
            selected.Sort(delegate(ListViewItem a, ListViewItem b) { return ((ThumbnailInfo)a.Tag).Index.CompareTo(((ThumbnailInfo)b.Tag).Index); });
            return selected;
        }

        private bool SetSelectedKeys(int[] frames)
        {
            bool found = false;
            m_synchronizing = true;
            try
            {
                // Cleared first, so if none of the frames is shown the list ends with nothing
                // selected.
                m_list.ClearSelection();
                foreach (int frame in frames)
                {
                    if (m_list.ContainsKey(frame.ToString(), true))
                    {
                        // Only the first frame found is scrolled into view.
                        m_list.SelectKey(frame.ToString(), !found);
                        found = true;
                    }
                }
            }
            finally
            {
                // Reset in finally, so an exception cannot leave the selection events switched
                // off.
                m_synchronizing = false;
            }
            return found;
        }

        private bool SynchronizeToFrame(int frame)
        {
            ListViewItem best = null;
            foreach (ListViewItem lvi in m_list.Items)
            {
                // Relies on shown items being in frame order. With frames 10, 20 and 30 shown,
                // frame 25 picks 20; frame 5 picks 10, because the first item is taken while
                // nothing is chosen. An empty list gives false.
                if (best == null || ((ThumbnailInfo)lvi.Tag).Index <= frame)
                {
                    best = lvi;
                }
            }
            return best != null && SetSelectedKeys(new int[] { ((ThumbnailInfo)best.Tag).Index });
        }

        private bool m_list_OnRequestFilterCheck(ThumbnailInfo ti)
        {
            if (!m_keywordsOnly)
            {
                return true;
            }
            // With no .NET handler the answer starts as false. The COM handler receives it by
            // reference and may change it: a false from .NET turned true there shows the frame.
            bool isKeyword = OnRequestKeywordLocationCheck != null && OnRequestKeywordLocationCheck(PointOf(ti));
            if (OnKeywordLocationCheck_com != null)
            {
                OnKeywordLocationCheck_com(ti.Index, ref isKeyword);
            }
            return isKeyword;
        }

        private void m_list_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selection changes made in code and changes where the focused item is not
            // selected; only the focused item is reported, not the whole selection.
            if (m_synchronizing || m_list.FocusedItem == null || !m_list.FocusedItem.Selected)
            {
                return;
            }
            ThumbnailInfo ti = (ThumbnailInfo)m_list.FocusedItem.Tag;
            if (OnStoryboardElementSelected != null)
            {
                OnStoryboardElementSelected(this, new VideoTimeReference(PointOf(ti), ti.Timecode));
            }
            if (OnElementSelected_com != null)
            {
                OnElementSelected_com(ti.Index, ti.Timecode);
            }
        }

        private void m_list_KeyDown(object sender, KeyEventArgs e)
        {
            // The key works only on an editable storyboard, like the menu's Delete command.
            if (e.KeyCode == Keys.Delete && m_storyboardUri != null)
            {
                Delete_Click(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Menus

        /// <summary>
        /// The storyboard's commands, each item tagged with its menu group; built anew for each
        /// menu, since an item belongs to one menu only.
        /// </summary>
        private ToolStripItem[] CreateMenuItems()
        {
            // Editing the storyboard needs a proxy URI; a storyboard loaded from a file name can
            // only be viewed.
            bool selection = m_list.SelectedItems.Count > 0, editable = m_storyboardUri != null;
            ToolStripMenuItem spacing = MenuItem(Resources.Menu_Text_Options, MenuGroups.Operations, true, null);
            // Preset intervals in seconds, paired by position with the texts below; 0 is "None".
            int[] seconds = new int[] { 0, 5, 10, 30, 60 };
            string[] texts = new string[] { Resources.Menu_Text_None, Resources.Menu_Text_5Seconds, Resources.Menu_Text_10Seconds, Resources.Menu_Text_30Seconds, Resources.Menu_Text_60Seconds };
            bool custom = true;
            for (int i = 0; i < seconds.Length; i++)
            {
                // Copied into a local declared inside the loop, so each click handler captures its
                // own interval rather than the shared loop variable.
                int interval = seconds[i];
                ToolStripMenuItem item = MenuItem(texts[i], MenuGroups.Operations, true, delegate { m_spacingSeconds = interval; });
                item.Checked = m_spacingSeconds == interval;
                // Custom is checked only when no preset matches, e.g. after 15 seconds were
                // entered in the custom dialog.
                custom &= !item.Checked;
                spacing.DropDownItems.Add(item);
            }
            ToolStripMenuItem customItem = MenuItem(Resources.Menu_Text_Custom, MenuGroups.Operations, true, new EventHandler(Custom_Click));
            customItem.Checked = custom;
            spacing.DropDownItems.Add(customItem);
            ToolStripMenuItem keywordsOnly = MenuItem(Resources.Menu_Text_KeywordsOnly, MenuGroups.View, true, delegate { KeywordsOnly = !KeywordsOnly; });
            keywordsOnly.Checked = m_keywordsOnly;

            // Mark In, Mark Out and Set Thumbnail need exactly one selected frame; Create Keyword
            // stays enabled and reports an empty selection itself.
            return new ToolStripItem[] {
                MenuItem(Resources.Menu_Text_Mark_In, MenuGroups.Editing, m_list.SelectedItems.Count == 1, new EventHandler(MarkIn_Click)),
                MenuItem(Resources.Menu_Text_Mark_Out, MenuGroups.Editing, m_list.SelectedItems.Count == 1, new EventHandler(MarkOut_Click)),
                MenuItem(Resources.Menu_Text_Set_Thumbnail, MenuGroups.Editing, m_list.SelectedItems.Count == 1, new EventHandler(SetThumbnail_Click)),
                MenuItem(Resources.Menu_Text_Create_Keyword, MenuGroups.Editing, true, new EventHandler(CreateKeyword_Click)),
                Separator(MenuGroups.Editing),
                MenuItem(Resources.Menu_Text_Copy_To_Clipboard, MenuGroups.Edit, selection, new EventHandler(Copy_Click)),
                MenuItem(Resources.Menu_Text_Delete, MenuGroups.Edit, selection && editable, new EventHandler(Delete_Click)),
                Separator(MenuGroups.Edit),
                keywordsOnly,
                spacing,
                MenuItem(Resources.Menu_Text_Consolidate, MenuGroups.Operations, editable && m_spacingSeconds > 0, new EventHandler(Consolidate_Click)),
                MenuItem(Resources.Menu_Text_Recreate, MenuGroups.Operations, editable, new EventHandler(Recreate_Click)),
                MenuItem(Resources.Menu_Text_Reload, MenuGroups.Operations, true, delegate { Reload(); })
            };
        }

        private static ToolStripMenuItem MenuItem(string text, MenuGroups group, bool enabled, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            // The tag holds the menu group that GetMenuItems filters on.
            item.Tag = group;
            item.Enabled = enabled;
            if (click != null)
            {
                item.Click += click;
            }
            return item;
        }

        private static ToolStripSeparator Separator(MenuGroups group)
        {
            ToolStripSeparator separator = new ToolStripSeparator();
            separator.Tag = group;
            return separator;
        }

        private void m_contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Rebuilt on every opening, so enabled and checked states follow the current selection
            // and settings.
            m_contextMenu.Items.Clear();
            if (m_showContextMenu && m_fileName != null)
            {
                m_contextMenu.Items.AddRange(CreateMenuItems());
            }
            // Cancelled when there is nothing to show: context menu switched off or no storyboard
            // loaded.
            e.Cancel = m_contextMenu.Items.Count == 0;
        }

        private void MarkIn_Click(object sender, EventArgs e)
        {
            if (m_list.SelectedItems.Count == 0)
            {
                return;
            }
            ImageVideoTimeReference ivtr = ReferenceOf(m_list.SelectedItems[0]);
            if (OnSetMarkIn != null)
            {
                OnSetMarkIn(ivtr);
            }
            if (OnSetMarkIn_com != null)
            {
                // The point was built in the storyboard's rate, so FrameOf gives back the frame
                // number.
                OnSetMarkIn_com(FrameOf(ivtr.TemporalPoint), ivtr.TimecodeDisplayString);
            }
        }

        private void MarkOut_Click(object sender, EventArgs e)
        {
            if (m_list.SelectedItems.Count == 0)
            {
                return;
            }
            ImageVideoTimeReference ivtr = ReferenceOf(m_list.SelectedItems[0]);
            if (OnSetMarkOut != null)
            {
                // Mark Out passes a reference without image, while Mark In passes the frame's
                // image too.
                OnSetMarkOut(new VideoTimeReference(ivtr.TemporalPoint, ivtr.TimecodeDisplayString));
            }
            if (OnSetMarkOut_com != null)
            {
                OnSetMarkOut_com(FrameOf(ivtr.TemporalPoint), ivtr.TimecodeDisplayString);
            }
        }

        private void SetThumbnail_Click(object sender, EventArgs e)
        {
            if (m_list.SelectedItems.Count == 0)
            {
                return;
            }
            ImageVideoTimeReference ivtr = ReferenceOf(m_list.SelectedItems[0]);
            if (OnSetThumbnail != null)
            {
                OnSetThumbnail(ivtr);
            }
            if (OnSetThumbnail_com != null)
            {
                // GetHbitmap creates a new GDI bitmap handle from the thumbnail for the COM
                // receiver.
                OnSetThumbnail_com(m_storyboardUri == null ? string.Empty : m_storyboardUri.ToString(), FrameOf(ivtr.TemporalPoint), ivtr.TimecodeDisplayString, ((Bitmap)ivtr.SourceImage).GetHbitmap());
            }
        }

        /// <summary>
        /// A keyword from the first selected frame to the last.
        /// </summary>
        private void CreateKeyword_Click(object sender, EventArgs e)
        {
            // Earliest to latest frame; a single selected frame gives the same in and out point.
            List<ListViewItem> selected = SelectedInOrder();
            if (selected.Count == 0)
            {
                MessageBox.Show(this, Resources.Error_Text_Create_Keyword_Nothing_Selected, Resources.Error_Text_Create_Keyword_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Only the first and last selected frames are used; frames between them do not affect
            // the keyword.
            ImageVideoTimeReference inPoint = ReferenceOf(selected[0]);
            ImageVideoTimeReference outPoint = ReferenceOf(selected[selected.Count - 1]);
            if (OnAddKeyword != null)
            {
                OnAddKeyword(inPoint, new VideoTimeReference(outPoint.TemporalPoint, outPoint.TimecodeDisplayString));
            }
            if (OnAddKeyword_com != null)
            {
                OnAddKeyword_com(FrameOf(inPoint.TemporalPoint), inPoint.TimecodeDisplayString, ((Bitmap)inPoint.SourceImage).GetHbitmap(), FrameOf(outPoint.TemporalPoint), outPoint.TimecodeDisplayString);
            }
        }

        /// <summary>
        /// The first selected frame's image, with the storyboard URI, image file name and
        /// timecode under their own formats.
        /// </summary>
        private void Copy_Click(object sender, EventArgs e)
        {
            if (m_list.SelectedItems.Count == 0)
            {
                return;
            }
            try
            {
                // The earliest selected frame, whatever order the selection was made in.
                ListViewItem lvi = SelectedInOrder()[0];
                ThumbnailInfo ti = (ThumbnailInfo)lvi.Tag;
                DataObject data = new DataObject();
                data.SetImage(m_list.LargeImageList.Images[lvi.ImageIndex]);
                // The file name stands in when the storyboard has no URI.
                data.SetData(Resources.clipboardData_StoryboardURI, m_storyboardUri == null ? m_fileName : m_storyboardUri.ToString());
                data.SetData(Resources.clipboardData_ThumbnailFileName, ti.FileName);
                data.SetData(Resources.clipboardData_TimeCode, ti.Timecode);
                // True keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(data, true);
            }
            catch (Exception exc)
            {
                MessageBoxEx.Show(this, Resources.Error_Text_Unable_To_Copy, exc, Resources.Error_Text_Unable_To_Copy_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the selected frames from the storyboard through the proxy manager.
        /// </summary>
        private void Delete_Click(object sender, EventArgs e)
        {
            List<ThumbnailInfo> removed = new List<ThumbnailInfo>();
            try
            {
                foreach (ListViewItem lvi in SelectedInOrder())
                {
                    ThumbnailInfo ti = (ThumbnailInfo)lvi.Tag;
                    // Each frame is removed from the storyboard before the list. An exception
                    // stops the remaining frames, but those already removed are still reported
                    // below.
                    ProxyManagerService.GetInstance().RemoveImageFromStoryboard(m_storyboardUri, ti.Index);
                    m_list.RemoveByKey(lvi.Name);
                    removed.Add(ti);
                }
            }
            catch (Exception exc)
            {
                MessageBoxEx.Show(this, exc.Message, exc, Resources.Menu_Text_Delete, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // No events when nothing was removed, e.g. the Delete key with an empty selection.
            if (removed.Count > 0)
            {
                if (OnItemsRemoved != null)
                {
                    OnItemsRemoved(removed.ToArray());
                }
                if (OnElementsRemoved_com != null)
                {
                    int[] frames = removed.ConvertAll(delegate(ThumbnailInfo ti) { return ti.Index; }).ToArray();
                    OnElementsRemoved_com(frames, frames.Length);
                }
            }
        }

        private void Custom_Click(object sender, EventArgs e)
        {
            using (Form dialog = new Form())
            {
                NumericUpDown interval = new NumericUpDown();
                // The dialog allows 1 to 3600 seconds; a current setting of 0 starts at 1, since 0
                // is below the minimum.
                interval.Minimum = 1;
                interval.Maximum = 3600;
                interval.Value = Math.Max(1, m_spacingSeconds);
                interval.SetBounds(12, 34, 80, 20);
                Label label = new Label();
                label.Text = Resources.Consolidate_Label;
                label.SetBounds(12, 10, 240, 20);
                Label unit = new Label();
                unit.Text = Resources.Seconds_Label;
                unit.SetBounds(98, 36, 100, 20);
                Button ok = new Button();
                ok.Text = Resources.Button_OK;
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(96, 66, 75, 23);
                Button cancel = new Button();
                cancel.Text = Resources.Button_Cancel;
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(177, 66, 75, 23);
                dialog.Controls.AddRange(new Control[] { label, interval, unit, ok, cancel });
                dialog.Text = Resources.Consolidate_Title;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MinimizeBox = dialog.MaximizeBox = dialog.ShowInTaskbar = false;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ClientSize = new Size(264, 100);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                // Cancel or closing the dialog leaves the interval unchanged.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_spacingSeconds = (int)interval.Value;
                }
            }
        }

        private void Consolidate_Click(object sender, EventArgs e)
        {
            try
            {
                ProxyManagerService.GetInstance().ConsolidateStoryboard(m_storyboardUri, m_spacingSeconds);
            }
            catch (Exception exc)
            {
                MessageBoxEx.Show(this, exc.Message, exc, Resources.Consolidate_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reloaded whether or not the call succeeded, so the view shows the storyboard as
            // stored.
            Reload();
        }

        private void Recreate_Click(object sender, EventArgs e)
        {
            try
            {
                // Reverting replaces the storyboard through the proxy manager; the reload below
                // then shows the result.
                ProxyManagerService.GetInstance().RevertStoryboard(m_storyboardUri);
            }
            catch (Exception exc)
            {
                MessageBoxEx.Show(this, exc.Message, exc, Resources.Menu_Text_Recreate, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Reload();
        }

        #endregion
    }
}
