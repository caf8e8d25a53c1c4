/*
 * These tests drive the whole details control as a host does. InHost sets the server address and
 * initializes the services through MediaFrameServicesController, then shows an AssetDetailsView in
 * a form, initializes it and passes it to the test. A 200 ms timer closes every other visible
 * window and records its caption, so an unexpected message box fails the test instead of blocking
 * it. Select switches tabs as a user would and returns the one visible view in panel1, and Part
 * finds nested controls by type. The tests cover loading by URN, by URI string and by drag and
 * drop, switching tabs, storyboard edits made through the host's menu, associations, and
 * unloading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.AssetDetails;
using Minerex.MediaFrame.MAMUIPlugins.ClipPlayer;
using Minerex.MediaFrame.MAMUIPlugins.ForeignMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Associations;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Related;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MDIMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;
using Minerex.MediaFrame.MAMUIPlugins.Script;
using Minerex.MediaFrame.MAMUIPlugins.Storyboard;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The asset details control (with its views controller) as a host joins it: on the
    /// shared UI thread the services started through the services controller, then new AssetDetailsView(),
    /// Initialize(), loads, and the user's tab switches, in a shown window.
    /// </summary>
    [Collection("StandInServer")]
    public class AssetDetailsViewTests : IClassFixture<SharedServicesHost>
    {
        /// <summary>
        /// The URNs of the two logical assets the tests load; the test for loading by URN shows
        /// that Flood is named "Flood in the valley".
        /// </summary>
        private const string Flood = "10000000-0000-4000-8000-000000000001", Council = "10000000-0000-4000-8000-000000000002";

        /// <summary>
        /// Runs the message loop for at least ms milliseconds by wall clock, sleeping 10 ms between
        /// DoEvents calls.
        /// </summary>
        private static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        /// <summary>
        /// Runs the host's calls on the UI thread that owns the event log; a message box or other
        /// window that opens meanwhile is closed and fails the test.
        /// </summary>
        private static void InHost(Action<AssetDetailsView> calls)
        {
            SharedServicesHost.OnUiThread(delegate
            {
                MediaFrameServicesController services = new MediaFrameServicesController();
                List<string> dialogs = new List<string>();
                try
                {
                    // If the address cannot be set and verified, or the services fail to start,
                    // the test fails here before any form is created.
                    Assert.Equal(SetAddress_Result.Success_AddressVerified, services.SetServerAddress(StandInServer.Address, true, 30000));
                    Assert.Equal(Initialize_Result.Success, services.InitializeServices());
                    using (Form form = new Form())
                    using (System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer())
                    {
                        watch.Interval = 200;
                        watch.Tick += delegate
                        {
                            // ToList takes a copy first because Close removes the form from
                            // Application.OpenForms, which would otherwise change during the loop.
                            foreach (Form open in Application.OpenForms.OfType<Form>().Where(f => f != form && f.Visible).ToList())
                            {
                                dialogs.Add(open.Text);
                                open.Close();
                            }
                        };
                        watch.Start();
                        form.Size = new Size(1000, 760);
                        AssetDetailsView view = new AssetDetailsView();
                        view.Dock = DockStyle.Fill;
                        form.Controls.Add(view);
                        form.Show();
                        view.Initialize();
                        calls(view);
                        view.Cleanup();
                    }
                    // This is checked after the form is disposed, so the recorded captions appear
                    // in the failure message.
                    Assert.Empty(dialogs);
                }
                finally
                {
                    // The services are cleaned up even when an assertion or the host's calls
                    // throw.
                    services.Cleanup();
                }
            });
        }

        /// <summary>
        /// Searches depth first in child order, checking each child before its descendants, and
        /// returns the first control of type T, or null when there is none.
        /// </summary>
        private static T Part<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? Part<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static TabControl Tabs(AssetDetailsView view)
        {
            return (TabControl)view.Controls.Find("tabControl1", true)[0];
        }

        private static string[] TabTexts(AssetDetailsView view)
        {
            return Tabs(view).TabPages.Cast<TabPage>().Select(page => page.Text.Trim()).ToArray();
        }

        /// <summary>Selects the tab as the user does; returns the one view of the panel then shown.</summary>
        private static Control Select(AssetDetailsView view, Func<TabPage, bool> tab)
        {
            // First throws when no tab matches; setting SelectedTab raises the same events as a
            // click.
            Tabs(view).SelectedTab = Tabs(view).TabPages.Cast<TabPage>().First(tab);
            Pump(100);
            // Searches only the view's direct children for panel1. Single fails unless exactly one
            // child of that panel is visible, so this also checks that the previous view was
            // hidden.
            return Assert.Single(view.Controls.Find("panel1", false)[0].Controls.Cast<Control>(), c => c.Visible);
        }

        private static LogicalAsset Asset(string urn)
        {
            // Resolves the URN to URIs of the MediaFrame registered type in the local domain. The
            // first one is used, and uris[0] throws when the list is empty.
            URI[] uris = ResolverService.GetInstance().GetURIListByType(new URN(urn), Minerex.MediaFrame.Definition.Metadata.MediaFrameRegisteredType, URI.LocalDomain);
            return MetadataService.GetInstance().GetLogicalAsset(uris[0]);
        }

        private static int[] Frames(StoryboardView storyboard)
        {
            // Waits up to 200 polls of 20 ms, about four seconds, for the storyboard to finish
            // loading.
            for (int i = 0; i < 200 && storyboard.Loading; i++)
                Pump(20);
            return Array.ConvertAll(storyboard.Thumbnails, ti => ti.Index);
        }

        [Fact]
        public void ALogicalAssetLoadsByUrn()
        {
            InHost(view =>
            {
                view.LoadLogicalAssetByURN(Flood);
                Assert.Equal(new[] { "Flood in the valley", "FloodValley", "agency.story", "Associations", "Related" }, TabTexts(view));
                Assert.IsType<MetadataAndProxyContainer>(Select(view, tab => tab.Text.Trim() == "Flood in the valley"));
                Assert.False(view.Controls.Find("noAssetLoaded1", false)[0].Visible);
                Assert.Equal("Flood in the valley", view.Controls.Find("ultraMaskedEditAssetName", true)[0].Text);
            });
        }

        [Fact]
        public void APhysicalAssetLoadsByUriString()
        {
            InHost(view =>
            {
                // The URI is built from its parts and passed as a string, so the view has to parse
                // it back.
                view.LoadPhysicalAssetByURI(new URI("NEWSROOM", "MEDIA1", "news/2024", "FloodValley", Minerex.MediaFrame.Definition.NewsAssets.MasterClipRegisteredType).ToString());
                Assert.Equal(new[] { "FloodValley", "Associations", "Related" }, TabTexts(view));
                MDIMetadataView mdi = Assert.IsType<MDIMetadataView>(Select(view, tab => tab.Text.Trim() == "FloodValley"));
                Assert.Equal("FloodValley", ((ListView)mdi.Controls.Find("m_propertyList", true)[0]).Items["Name"].SubItems[1].Text);

                // The proxy video's own URI has no temporal segment; its duration gives the player one.
                URI proxy = Asset(Flood).AssociatedUris.First(u => u.RegisteredType == Minerex.MediaFrame.Definition.ProxyAssets.MPEGRegisteredType);
                // The URI is rebuilt from only its URL and registered type.
                view.LoadPhysicalAssetByURI(new URI(proxy.URL, proxy.RegisteredType).ToString());
                Assert.True(Part<ClipPlayerView>(view).MediaLoaded);
            });
        }
        [Fact]
        public void TheComponentSelectorSwitchesBetweenTheViews()
        {
            InHost(view =>
            {
                view.LoadLogicalAsset(Asset(Flood));
                MetadataAndProxyContainer container = Assert.IsType<MetadataAndProxyContainer>(Select(view, tab => tab.Text.Trim() == "Flood in the valley"));
                // The logical asset's tab shows the player, the core metadata and the storyboard
                // together.
                Assert.True(container.GetClipPlayerView().Visible);
                Assert.True(container.GetCoreMetadataView().Visible);
                Assert.True(container.GetStoryboardView().Visible);
                Assert.IsType<MDIMetadataView>(Select(view, tab => tab.Text.Trim() == "FloodValley"));
                Assert.IsType<ForeignMetadataView>(Select(view, tab => tab.Text.Trim() == "agency.story"));
                Assert.IsType<AssociationsControl>(Select(view, tab => tab.Name == "Associations"));
                Assert.IsType<RelatedControl>(Select(view, tab => tab.Name == "Related"));
                // Switching back last checks that the container becomes the only visible view
                // again after the others.
                Assert.IsType<MetadataAndProxyContainer>(Select(view, tab => tab.Text.Trim() == "Flood in the valley"));

                view.LoadLogicalAssetByURN(Council);
                // The script tab is found by the category of the URI stored in its Tag; the cast
                // throws if a tab checked before it holds no URI.
                ScriptView script = Assert.IsType<ScriptView>(Select(view, tab => ((URI)tab.Tag).RegisteredType.Category == "nrcsScript"));
                ListBox lines = Part<ListBox>(script);
                Assert.Equal("The town council has approved the new river bridge by nine votes to four.", lines.Items[0].ToString());
                Assert.Equal("[BRIDGE VOTE-1]", lines.Items[1].ToString());
            });
        }

        [Fact]
        public void TheStoryboardShowsTheImagesAndAnAddedOrRemovedImageReachesTheServer()
        {
            InHost(view =>
            {
                LogicalAsset flood = Asset(Flood);
                view.LoadLogicalAsset(flood);
                StoryboardView storyboard = Part<StoryboardView>(view);
                Assert.True(storyboard.Visible);
                Assert.Equal(new[] { 0, 250, 500, 625 }, Frames(storyboard));

                // What the views controller does when the player or the metadata adds a frame.
                URI proxy = flood.AssociatedUris.First(u => u.RegisteredType == Minerex.MediaFrame.Definition.ProxyAssets.StoryboardRegisteredType);
                storyboard.AddStoryboardElement(new ImageVideoTimeReference(proxy, new TemporalPoint(100, TemporalSampleRate.SR_25Hz), "10:00:04:00", new Bitmap(160, 90), false), true);
                // Reloading the logical asset reloads the storyboard, so frame 100 in the list
                // shows the element was stored.
                view.LoadLogicalAsset(flood);
                Assert.Equal(new[] { 0, 100, 250, 500, 625 }, Frames(storyboard));

                // The user selects the frame and deletes it from the host's menu.
                storyboard.SetSelected(new[] { storyboard.Thumbnails[1] });
                // The list gets focus, and Pump handles the focus messages, before the host's Edit
                // menu is asked for its items.
                storyboard.Controls.Find("m_list", true)[0].Focus();
                Pump(100);
                // First throws when the Edit group has no item with the text "Delete".
                view.GetMenuItems(MenuGroups.Edit).First(item => item.Text == "Delete").PerformClick();
                view.LoadLogicalAsset(flood);
                Assert.Equal(new[] { 0, 250, 500, 625 }, Frames(storyboard));
            });
        }

        [Fact]
        public void TheForeignMetadataViewShowsTheAssetsXml()
        {
            InHost(view =>
            {
                view.LoadLogicalAsset(Asset(Flood));
                ForeignMetadataView foreign = Assert.IsType<ForeignMetadataView>(Select(view, tab => tab.Text.Trim() == "agency.story"));
                // Gives the view time to fill its text box after the tab switch.
                Pump(100);
                Assert.Contains("<Headline>Rivers burst their banks in the valley</Headline>", foreign.Controls.Find("m_plainXml", true)[0].Text);
            });
        }

        [Fact]
        public void AssociationsAndRelatedListTheAssetsThatShareComponents()
        {
            InHost(view =>
            {
                view.LoadLogicalAsset(Asset(Flood));
                AssociationsControl associations = Assert.IsType<AssociationsControl>(Select(view, tab => tab.Name == "Associations"));
                ListView components = (ListView)associations.Controls.Find("assetListPhysicalAssets", true)[0];
                ListView shared = (ListView)associations.Controls.Find("assetListSharedLogicalAssets", true)[0];
                // The components list holds five entries for this asset.
                Assert.Equal(5, components.Items.Count);
                // The only logical asset listed as sharing components is the loaded asset itself.
                Assert.Equal("Flood in the valley", Assert.Single(shared.Items.Cast<ListViewItem>()).Text);

                RelatedControl related = Assert.IsType<RelatedControl>(Select(view, tab => tab.Name == "Related"));
                ListView relatedList = Part<ListView>(related);
                // The texts are sorted before comparing, so the test does not depend on the order
                // of the list.
                Assert.Equal(new[] { Flood + ".agency.story", "FloodValley", "FloodValleySB" }, relatedList.Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(text => text).ToArray());
            });
        }

        [Fact]
        public void ADroppedAssetLoads()
        {
            InHost(view =>
            {
                Control noAsset = view.Controls.Find("noAssetLoaded1", false)[0];
                Assert.True(noAsset.Visible);
                DataObject data = new DataObject();
                data.SetData(typeof(LogicalAsset[]), new[] { Asset(Flood) });
                DragEventArgs drop = new DragEventArgs(data, 0, 10, 10, DragDropEffects.Move, DragDropEffects.Move);
                // OnDragDrop is not public, so it is called through reflection on the panel's
                // runtime type. The drop carries the asset array under its type as the format key,
                // with Move both allowed and chosen.
                noAsset.GetType().GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(noAsset, new object[] { drop });
                Assert.Equal(new[] { "Flood in the valley", "FloodValley", "agency.story", "Associations", "Related" }, TabTexts(view));
                Assert.False(noAsset.Visible);
            });
        }

        [Fact]
        public void UnloadShowsTheNoAssetLoadedPanel()
        {
            InHost(view =>
            {
                view.LoadLogicalAsset(Asset(Flood));
                Control noAsset = view.Controls.Find("noAssetLoaded1", false)[0];
                Assert.False(noAsset.Visible);
                // Unload clears the tabs, hides every view in panel1 and shows the no-asset panel
                // again.
                view.Unload();
                Assert.True(noAsset.Visible);
                Assert.Equal("No Asset Loaded", noAsset.Controls.Find("label1", false)[0].Text);
                Assert.Equal(0, Tabs(view).TabCount);
                Assert.DoesNotContain(view.Controls.Find("panel1", false)[0].Controls.Cast<Control>(), c => c.Visible);
            });
        }
    }
}
