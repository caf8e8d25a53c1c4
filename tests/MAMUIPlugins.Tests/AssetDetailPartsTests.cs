/*
 * Each test gets one detail view through WithView, which starts the services on the UI thread,
 * looks up the "Flood in the valley" asset with a "flood" search, docks the view in a shown form
 * and passes the asset to the test body. After the body returns, WithView calls Cleanup on the
 * view, and it stops the services in a finally block. The tests hook the view's events into lists
 * to record what it raises. Pump runs the message loop so that asynchronous storyboard and XML
 * loads can finish before the assertions read the controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.ComponentSelector;
using Minerex.MediaFrame.MAMUIPlugins.ForeignMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MDIMetadata;
using Minerex.MediaFrame.MAMUIPlugins.Storyboard;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The asset detail views (component selector, foreign metadata, storyboard and MDIMetadata) as the details controller drives
    /// them: created, Initialize, HideErrorPanel, then loaded with what it loads them with, on the
    /// services started against the stand-in server ("Flood in the valley": news material, proxy,
    /// storyboard and an agency record).
    /// </summary>
    [Collection("StandInServer")]
    public class AssetDetailPartsTests : IClassFixture<SharedServicesHost>
    {
        /// <summary>
        /// Runs the message loop for at least ms milliseconds by wall clock, sleeping 10 ms between
        /// DoEvents calls, so handlers posted by background loads run on this thread before the
        /// caller asserts.
        /// </summary>
        private static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        /// <summary>
        /// On the run's UI thread: the services, the logical asset, the view initialized in a shown form.
        /// </summary>
        private static void WithView<T>(T view, Action<T, LogicalAsset> body) where T : Control, IMAMUIAssetDetailsControl
        {
            // Everything runs inside OnUiThread because the controls must be created and used on
            // the thread that pumps their messages.
            SharedServicesHost.OnUiThread(() =>
            {
                // The services must be started before the search below, and the finally block
                // stops them even when an assertion throws.
                SharedServicesHost.Start(StandInServer.Address);
                try
                {
                    SearchCriteria criteria = new SearchCriteria();
                    criteria.Terms = new[] { new SearchTerm("flood") };
                    // Array.Find returns null when no asset is named exactly "Flood in the
                    // valley", and then found.uri fails with a NullReferenceException instead of
                    // an assertion message.
                    LogicalAsset found = Array.Find(MetadataService.GetInstance().QueryLogicalAssets(
                        new ExtendedSearchCriteria(criteria, QueryProviderType.LocalDatabase, URI.LocalDomain, null, "")), a => a.Name == "Flood in the valley");
                    // Disposing the form at the end of the using block also disposes the view,
                    // because the view is one of its child controls.
                    using (Form form = new Form())
                    {
                        form.Size = new Size(700, 400);
                        view.Dock = DockStyle.Fill;
                        form.Controls.Add(view);
                        form.Show();
                        view.Initialize();
                        view.HideErrorPanel();
                        // The body gets the asset fetched again by its uri through
                        // GetLogicalAsset, not the object the search returned.
                        body(view, MetadataService.GetInstance().GetLogicalAsset(found.uri));
                        view.Cleanup();
                    }
                }
                finally
                {
                    SharedServicesHost.Stop();
                }
            });
        }

        /// <summary>
        /// Returns the first associated URI that matches, or null when none does.
        /// </summary>
        private static URI Component(LogicalAsset asset, Predicate<URI> match)
        {
            return Array.Find(asset.AssociatedUris, u => match(u));
        }

        [Fact]
        public void TheComponentSelectorListsTheComponentsAndSwitches()
        {
            WithView(new ComponentSelectorView(), (view, asset) =>
            {
                List<URI> selected = new List<URI>();
                List<LogicalAsset> associations = new List<LogicalAsset>();
                view.SelectedURIChanged += selected.Add;
                view.OnLogicalAssetAssociations += associations.Add;
                TabControl tabs = (TabControl)view.Controls.Find("tabControl1", true)[0];

                view.LoadLogicalAsset(asset);
                // Reads the tab texts again on every call, trimmed, so each assertion sees the
                // tabs left by the latest load.
                Func<string[]> texts = () => { List<string> t = new List<string>(); foreach (TabPage page in tabs.TabPages) t.Add(page.Text.Trim()); return t.ToArray(); };
                Assert.Equal(new[] { "Flood in the valley", "FloodValley", "agency.story", "Associations", "Related" }, texts());
                Assert.Equal(MenuGroups.APNPath, view.GetAvailableMenuGroups());

                // The load itself raises SelectedURIChanged once with the logical asset's own uri,
                // before any tab is switched.
                Assert.Equal(asset.uri, selected[0]);
                // Setting SelectedIndex raises the change as a click would, so the last recorded
                // URI belongs to the tab just chosen.
                tabs.SelectedIndex = 1;
                Assert.Equal("FloodValley", selected[selected.Count - 1].AssetID);
                Assert.True(new URIClassificationHelper().IsOnlineMaterial(selected[selected.Count - 1]));
                tabs.SelectedIndex = 2;
                Assert.Equal("foreignMetadata", selected[selected.Count - 1].RegisteredType.Category);
                tabs.SelectedIndex = 3;
                // Single also checks that the associations event fired exactly once over all three
                // switches.
                Assert.Same(asset, Assert.Single(associations));

                // Loading a physical asset replaces the tab set: the material's own tab plus
                // Associations and Related, with no logical asset tab.
                view.LoadPhysicalAsset(AssetManagerService.GetInstance().GetAssetInfo(Component(asset, u => new URIClassificationHelper().IsMaterial(u))));
                Assert.Equal(new[] { "FloodValley", "Associations", "Related" }, texts());
                view.Unload();
                Assert.Equal(0, tabs.TabCount);
            });
        }

        [Fact]
        public void TheStoryboardShowsTheImagesAndAnAddedOrRemovedImageReachesTheServer()
        {
            WithView(new StoryboardView(), (view, asset) =>
            {
                TemporalURI main = (TemporalURI)MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(asset.AssociatedUris);
                URI storyboard = Component(asset, u => u.RegisteredType == ProxyAssets.StoryboardRegisteredType);
                List<ThumbnailInfo[]> loaded = new List<ThumbnailInfo[]>(), added = new List<ThumbnailInfo[]>(), removed = new List<ThumbnailInfo[]>();
                view.OnLoaded += loaded.Add;
                view.OnItemsAdded += added.Add;
                view.OnItemsRemoved += removed.Add;
                // Thumbnail indexes are frame numbers at 25 Hz: 250 is 10 s after the start, which
                // the list labels 10:00:10:00, and 625 is 25 s, labelled 10:00:25:00.
                Func<StoryboardView, int[]> frames = v => Array.ConvertAll(v.Thumbnails, ti => ti.Index);
                Action<StoryboardView> load = v =>
                {
                    v.Load(new TemporalURI(storyboard, main.TemporalSegment));
                    // Polls Loading up to 200 times at 20 ms, which is about four seconds at most,
                    // and then asserts on whatever has loaded.
                    for (int i = 0; i < 200 && v.Loading; i++)
                        Pump(20);
                };

                load(view);
                Assert.Equal(new[] { 0, 250, 500, 625 }, frames(view));
                Assert.Equal(4, Assert.Single(loaded).Length);
                ListView list = (ListView)view.Controls.Find("m_list", true)[0];
                Assert.Equal(new[] { "10:00:00:00", "10:00:10:00", "10:00:20:00", "10:00:25:00" }, Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => list.Items[i].Text));

                Bitmap frame = new Bitmap(160, 90);
                // Frame 100 at 25 Hz is 4 s after the start, which matches the 10:00:04:00 label.
                view.AddStoryboardElement(new ImageVideoTimeReference(storyboard, new TemporalPoint(100, TemporalSampleRate.SR_25Hz), "10:00:04:00", frame, false));
                Assert.Equal(100, Assert.Single(Assert.Single(added)).Index);
                Assert.Equal("10:00:04:00", list.SelectedItems[0].Text);

                // A second view loads the same storyboard URI, so frame 100 in its list shows that
                // the addition is stored, not just shown in the first view.
                StoryboardView again = new StoryboardView();
                view.Parent.Controls.Add(again);
                load(again);
                Assert.Equal(new[] { 0, 100, 250, 500, 625 }, frames(again));

                // Delete acts on the selected item, and adding the frame selected it, as the
                // assertion just above shows.
                foreach (ToolStripItem item in view.GetMenuItems(MenuGroups.Edit))
                    if (item.Text == "Delete")
                        item.PerformClick();
                Assert.Equal(100, Assert.Single(Assert.Single(removed)).Index);
                // Reloading the second view shows the deletion reached the stored storyboard.
                load(again);
                Assert.Equal(new[] { 0, 250, 500, 625 }, frames(again));
                again.Cleanup();
            });
        }

        [Fact]
        public void TheForeignMetadataViewShowsTheAssetsXml()
        {
            WithView(new ForeignMetadataView(), (view, asset) =>
            {
                URI record = Component(asset, u => u.RegisteredType.Category == "foreignMetadata");
                // The XML is read straight from the metadata service, so the later assertions test
                // what the view displays, not how it fetches.
                string xml = MetadataService.GetInstance().GetMetadataXML(record);
                Assert.Contains("<Headline>Rivers burst their banks in the valley</Headline>", xml);

                view.Load(xml, null);
                // Gives the view time to handle its load before the text box is read.
                Pump(100);
                // Under Mono no browser engine renders the page: the XML is shown as it is.
                TextBox shown = (TextBox)view.Controls.Find("m_plainXml", true)[0];
                Assert.True(shown.Visible);
                Assert.Contains("Rivers burst their banks in the valley", shown.Text);
            });
        }

        [Fact]
        public void TheMDIMetadataViewShowsAPhysicalAsset()
        {
            WithView(new MDIMetadataView(), (view, asset) =>
            {
                AssetInfo material = AssetManagerService.GetInstance().GetAssetInfo(Component(asset, u => new URIClassificationHelper().IsMaterial(u)));
                ((IMDIMetadataControl)view).Load(material);
                ListView list = (ListView)view.Controls.Find("m_propertyList", true)[0];
                // Items are looked up by key; SubItems[1] holds the value column next to the
                // property name.
                Assert.Equal("FloodValley", list.Items["Name"].SubItems[1].Text);
                Assert.Equal("Duration", list.Items["Duration"].Text);
                // The 30-second duration is shown as 00:00:30:00.
                Assert.Equal("00:00:30:00", list.Items["Duration"].SubItems[1].Text);
                Assert.Same(material, view.AssetInfo);

                view.Unload();
                // Unload empties the property list.
                Assert.Equal(0, list.Items.Count);
            });
        }
    }
}
