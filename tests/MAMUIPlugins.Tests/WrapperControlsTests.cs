using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The controls a host embeds on their own (the Aurora* controls and ClipPlayerAndMetadataView), each through its public calls
    /// as MAMUIHost makes them: in a shown form on a UI thread, Initialize(server), load an asset,
    /// then the control's own calls, Cleanup.
    /// </summary>
    [Collection("StandInServer")]
    public class WrapperControlsTests : IClassFixture<SharedServicesHost>
    {
        /// <summary>
        /// The URN that the core metadata view test loads; the asset's name is expected to read
        /// "Budget day".
        /// </summary>
        private const string BudgetDay = "10000000-0000-4000-8000-000000000006";

        /// <summary>
        /// Processes pending window messages for the given time, 10 ms apart, so controls that load
        /// asynchronously can update; Pump(300) runs about 30 rounds.
        /// </summary>
        private static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        /// <summary>
        /// Creates the control and shows it in a form on the run's UI thread, with its Windows
        /// Forms synchronization context, then runs the host's calls; a message box or other
        /// window that opens fails the test.
        /// </summary>
        private static void InHostWindow<T>(Func<T> create, Action<T> calls) where T : Control
        {
            // The whole host sequence, form included, runs on the UI thread that owns the event
            // log.
            SharedServicesHost.OnUiThread(() =>
            {
                // The titles of any extra windows that the timer closed.
                List<string> dialogs = new List<string>();
                using (Form form = new Form())
                using (System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer())
                {
                    // A Windows Forms timer ticks on the UI thread, and only while messages are
                    // processed, such as during Pump or a modal loop.
                    watch.Interval = 200;
                    watch.Tick += delegate
                    {
                        // OpenForms is copied before any form is closed, because closing one
                        // changes the collection.
                        foreach (Form open in new List<Form>(System.Linq.Enumerable.OfType<Form>(Application.OpenForms)))
                            if (open != form)
                            {
                                dialogs.Add(open.Text);
                                open.Close();
                            }
                    };
                    watch.Start();
                    form.Size = new Size(800, 560);
                    T control = create();
                    control.Dock = DockStyle.Fill;
                    form.Controls.Add(control);
                    form.Show();
                    calls(control);
                }
                // Checked after the form and the timer are disposed, so any window seen during the
                // calls fails the test.
                Assert.Empty(dialogs);
            });
        }

        /// <summary>
        /// The runner shadow-copies each assembly to a folder of its own, without the stubs/win32
        /// library that the imports of the given assembly are mapped to.
        /// </summary>
        private static void CopyWin32Beside(Type type)
        {
            // The library is copied from the folder of the assembly's CodeBase; the existence
            // check means several types from one folder copy it once.
            string shadow = Path.GetDirectoryName(type.Assembly.Location), win32 = "libmamuiwin32.so";
            if (!File.Exists(Path.Combine(shadow, win32)))
                File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(type.Assembly.CodeBase).LocalPath), win32), Path.Combine(shadow, win32));
        }

        [Fact]
        public void AuroraCoreMetadataViewShowsAndEditsAnAssetAndAsksTheHostForThePosition()
        {
            // Both the view's assembly and the shared services' assembly map imports to the
            // library.
            CopyWin32Beside(typeof(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.CoreMetadataView));
            CopyWin32Beside(typeof(Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService));
            int positionRequests = 0;
            InHostWindow(() => new AuroraCoreMetadataView.CoreMetadataView(), view =>
            {
                // The host's answer to a position request is a fixed position 125 and a fixed
                // timecode; the counter shows when the view asks.
                view.OnPositionRequest += delegate(out int position, out string timecode, out float sampleRate)
                {
                    positionRequests++;
                    position = 125;
                    timecode = "12:00:05:00";
                    sampleRate = 25.0f;
                };
                string name, desc;
                int year, month, day, markIn, markOut;
                // After a failed Initialize the view loads nothing, and GetLastError names the
                // controller's check result.
                Assert.False(view.Initialize(SharedServicesHost.DownAddress()));
                Assert.Contains("CheckServerAddress returned BadAddress_GoodPing_NoAsk", view.GetLastError());
                Assert.False(view.LoadAssetURN(BudgetDay));

                // GetLastError is passed as the assert message, so a failing Initialize shows why.
                Assert.True(view.Initialize(StandInServer.Address), view.GetLastError());
                try
                {
                    Assert.True(view.LoadAssetURN(BudgetDay));
                    // Pumping after the load gives the view time to fill its fields.
                    Pump(300);
                    Assert.True(view.GetName(out name));
                    Assert.Equal("Budget day", name);
                    Assert.True(view.GetDescription(out desc));
                    Assert.Equal("The new budget: schools, roads and the bridge.", desc);
                    Assert.True(view.GetExpiryDate(out year, out month, out day));
                    Assert.Equal(new[] { 2026, 1, 15 }, new[] { year, month, day });

                    Assert.True(view.SetName("Budget day (edited)"));
                    Assert.True(view.SetDescription("Set by the host"));
                    Assert.True(view.SetExpiryDate(2031, 12, 24));
                    // A day that the month does not have is refused.
                    Assert.False(view.SetExpiryDate(2031, 2, 30));

                    // The pending marks, then keywords at the host's sample rate.
                    Assert.True(view.SetKeywordMarkIn(250, "12:00:10:00", 25.0f));
                    Assert.True(view.SetKeywordMarkOut(500, "12:00:20:00", 25.0f));
                    Assert.True(view.GetKeywordMarkInPos(out markIn));
                    Assert.True(view.GetKeywordMarkOutPos(out markOut));
                    Assert.Equal(new[] { 250, 500 }, new[] { markIn, markOut });
                    Assert.True(view.GetKeywordMarkInTimecode(out desc));
                    Assert.Equal("12:00:10:00", desc);
                    Assert.True(view.AddKeyword("minister", 25.0f));
                    // This keyword gets explicit positions; InsertKeyFrame gives only a mark-in,
                    // so the "roads" row has an empty last column.
                    Assert.True(view.AddKeyword("schools", 750, "12:00:30:00", 1000, "12:00:40:00", 25.0f));
                    Assert.True(view.InsertKeyFrame("roads", 1250, "12:00:50:00", 25.0f));

                    // Reloaded from the server.
                    Assert.True(view.LoadAssetURN(BudgetDay));
                    Pump(300);
                    Assert.True(view.GetName(out name));
                    Assert.True(view.GetDescription(out desc));
                    Assert.True(view.GetExpiryDate(out year, out month, out day));
                    Assert.Equal(new object[] { "Budget day (edited)", "Set by the host", 2031, 12, 24 }, new object[] { name, desc, year, month, day });
                    // The keyword list is found by name, searching nested controls.
                    ListViewEx keywords = (ListViewEx)view.Controls.Find("listViewKeywords", true)[0];
                    List<string> rows = new List<string>();
                    foreach (ListViewItem row in keywords.Items)
                        rows.Add(row.Text + " " + row.SubItems[1].Text + " " + row.SubItems[2].Text);
                    rows.Sort();
                    // The "budget" row is on the asset before the test adds its keywords.
                    Assert.Equal(new[] { "budget 12:00:00:00 12:01:30:00", "minister 12:00:10:00 12:00:20:00", "roads 12:00:50:00 ", "schools 12:00:30:00 12:00:40:00" }, rows);

                    // A keyframe's mark-in edited in the list: the view asks the host where its
                    // player is and moves the keyframe there.
                    Assert.Equal(0, positionRequests);
                    ListViewItem roads = Array.Find(new List<ListViewItem>(System.Linq.Enumerable.Cast<ListViewItem>(keywords.Items)).ToArray(), r => r.Text == "roads");
                    // The editor is hosted beside the list while editing and disposed afterwards.
                    using (TextBox editor = new TextBox())
                    {
                        keywords.Parent.Controls.Add(editor);
                        // Ending the edit of column 1, the mark-in, with true commits it: the view
                        // asks the host once and moves the keyframe to the answer, 12:00:05:00.
                        keywords.StartEditing(editor, roads, 1);
                        keywords.EndEditing(true);
                    }
                    Assert.Equal(1, positionRequests);
                    Assert.True(view.LoadAssetURN(BudgetDay));
                    Pump(300);
                    // The list is refilled by the reload, so the row is looked up again.
                    roads = Array.Find(new List<ListViewItem>(System.Linq.Enumerable.Cast<ListViewItem>(keywords.Items)).ToArray(), r => r.Text == "roads");
                    Assert.Equal("12:00:05:00", roads.SubItems[1].Text);

                    Assert.True(view.SetReadOnly(true));
                    // Read-only mode disables the description box.
                    Assert.False(((Control)view.Controls.Find("richTextBoxDescription", true)[0]).Enabled);
                    Assert.True(view.SetReadOnly(false));

                    // The original name, description and expiry date are put back for the other
                    // tests.
                    Assert.True(view.SetName("Budget day"));
                    Assert.True(view.SetDescription("The new budget: schools, roads and the bridge."));
                    Assert.True(view.SetExpiryDate(2026, 1, 15));
                }
                finally
                {
                    Assert.True(view.Cleanup());
                }
                // After Cleanup the getters fail.
                Assert.False(view.GetName(out name));
            });
        }

        /// <summary>
        /// The URN that the player tests load; its duration is expected to be 750 samples.
        /// </summary>
        private const string FloodValley = "10000000-0000-4000-8000-000000000001";

        [Fact]
        public void AuroraClipPlayerPlaysTheProxyReportsMarksAndTheTrimStaysBehindTheLicence()
        {
            CopyWin32Beside(typeof(Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.ClipPlayerView));
            InHostWindow(() => new AuroraClipPlayer.ClipPlayer(), player =>
            {
                List<string> reported = new List<string>();
                // The handlers record each report, so the trim report can be checked below.
                player.OnMarkIn += delegate(int tpIn) { reported.Add("in " + tpIn); };
                player.OnMarkOut += delegate(int tpOut) { reported.Add("out " + tpOut); };
                player.OnTrim += delegate(int tpIn, int tpOut) { reported.Add("trim " + tpIn + " " + tpOut); };
                int duration, position, markIn, markOut;
                string timecode;
                Assert.True(player.Initialize(StandInServer.Address), player.GetLastError());
                try
                {
                    // Before an asset is loaded there is no duration.
                    Assert.False(player.GetAssetDuration(out duration));
                    Assert.True(player.LoadAssetURN(FloodValley), player.GetLastError());
                    player.ShowTrimButton(true);
                    // The player's view and trim button are looked up by name among its direct
                    // children.
                    Control view = player.Controls["m_playerView"], trim = player.Controls["m_trimBtn"];
                    Assert.True(view.Visible && trim.Visible && trim.Enabled);
                    Assert.True(player.GetAssetDuration(out duration));
                    Assert.Equal(750, duration);

                    Assert.True(player.Play());
                    Pump(300);
                    Assert.True(player.Stop());
                    Assert.True(player.GetCurrentPosition(out position) && position >= 0);
                    Assert.True(player.GetCurrentTimecode(out timecode));
                    // The proxy's timecode starts at 10:00, so the pattern still matches after 300
                    // ms of play.
                    Assert.Matches(@"^10:00:\d\d:\d\d$", timecode);

                    Assert.True(player.SetMarkIn(0));
                    Assert.True(player.SetMarkOut(1));
                    Assert.True(player.GetMarks(out markIn, out markOut));
                    Assert.Equal(new[] { 0, 1 }, new[] { markIn, markOut });

                    // The trim button hands the marks to the host, whose trim needs the licence
                    // that the stand-in licence server refuses.
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(trim, new object[] { EventArgs.Empty });
                    // The latest report is the trim, carrying marks 0 and 1.
                    Assert.Equal("trim 0 1", reported[reported.Count - 1]);
                    string reason;
                    Assert.False(Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing.LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Minerex.NewsBrowse.LicenseManager.Proxy.Role.TrimSupported, out reason));

                    Assert.True(player.UnloadAsset());
                    // Unloading disables the trim button and makes the duration and mark calls
                    // fail.
                    Assert.False(trim.Enabled);
                    Assert.False(player.GetAssetDuration(out duration));
                    Assert.False(player.SetMarkIn(0));
                }
                finally
                {
                    Assert.True(player.Cleanup());
                }
                // After Cleanup, Play fails.
                Assert.False(player.Play());
            });
        }

        [Fact]
        public void AuroraClipPlayerMetadataShowsThePlayerAndTheMetadataOfAnAsset()
        {
            CopyWin32Beside(typeof(Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.ClipPlayerView));
            CopyWin32Beside(typeof(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.CoreMetadataView));
            CopyWin32Beside(typeof(Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService));
            InHostWindow(() => new AuroraClipPlayerMetadata.ClipPlayerMetadata(), view =>
            {
                int position, markIn;
                string timecode;
                Assert.True(view.Initialize(StandInServer.Address), view.GetLastError());
                try
                {
                    Assert.True(view.LoadAssetURN(FloodValley), view.GetLastError());
                    Pump(300);
                    // A good load shows the combined player and metadata view.
                    Assert.True(view.Controls["m_playerMetaView"].Visible);
                    Assert.Contains("Rivers burst their banks", view.Controls.Find("richTextBoxDescription", true)[0].Text);
                    ListView keywords = (ListView)view.Controls.Find("listViewKeywords", true)[0];
                    // The asset has three keywords, the same count the seekbar shows in the next
                    // test.
                    Assert.Equal(3, keywords.Items.Count);
                    Assert.True(((Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.ClipPlayerView)view.Controls.Find("m_clipPlayer", true)[0]).MediaLoaded);
                    Assert.True(view.GetCurrentPosition(out position));
                    Assert.True(view.GetCurrentTimecode(out timecode));
                    Assert.Matches(@"^10:00:\d\d:\d\d$", timecode);
                    // No marks are pending until the player sets them.
                    Assert.False(view.GetKeywordMarkInPos(out markIn));

                    // A string that is not a URN fails to load, hides the combined view and shows
                    // the status control with LoadFailed.
                    Assert.False(view.LoadAssetURN("not an urn"));
                    Assert.False(view.Controls["m_playerMetaView"].Visible);
                    Assert.Equal(AuroraClipPlayerMetadata.LoadStatus.LoadFailed, System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<AuroraClipPlayerMetadata.AssetLoadStatus>(view.Controls)).Status);
                }
                finally
                {
                    Assert.True(view.Cleanup());
                }
            });
        }

        [Fact]
        public void ClipPlayerAndMetadataKeepsThePlayerAndTheMetadataInStep()
        {
            CopyWin32Beside(typeof(Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.ClipPlayerView));
            CopyWin32Beside(typeof(Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.CoreMetadataView));
            CopyWin32Beside(typeof(Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService));
            // The controller is created on the test thread, but every call to it is made inside
            // the lambda on the UI thread.
            Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.MediaFrameServicesController controller = new Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.MediaFrameServicesController();
            // This view has no Initialize taking a server; it relies on the controller setting the
            // address and starting the services first.
            InHostWindow(() => new Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.ClipPlayerAndMetadataView(), view =>
            {
                int loaded = -1;
                string added = null;
                // KeywordsLoaded reports the keyword count of the loaded asset; -1 shows that it
                // never fired.
                view.KeywordsLoaded += delegate(string[] guids, string[] descriptions, long[] starts, long[] durations, int size) { loaded = size; };
                Assert.Equal(Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.SetAddress_Result.Success_AddressVerified, controller.SetServerAddress(StandInServer.Address, true));
                controller.InitializeServices();
                // The URI is kept outside the try, so the finally block can remove the added
                // keyword.
                Minerex.MediaFrame.URI metadataUri = null;
                try
                {
                    Assert.Equal(Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.Initialize_Result.Success, view.Initialize());
                    Assert.Equal(Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata.Load_Result.Success, view.LoadLogicalAsset(FloodValley));
                    Pump(300);
                    Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.ClipPlayerView player = (Minerex.MediaFrame.MAMUIPlugins.ClipPlayer.ClipPlayerView)view.Controls.Find("m_clipPlayer", true)[0];
                    Minerex.MediaFrame.MAMUIPlugins.Seekbar.Seekbar seekbar = (Minerex.MediaFrame.MAMUIPlugins.Seekbar.Seekbar)player.Controls["m_seekbar"];
                    Assert.Equal(3, loaded);
                    Assert.Equal(3, seekbar.Keywords.Length);

                    // The player's marks become the metadata view's new keyword marks.
                    System.Reflection.MethodInfo click = typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    // Mark-in at the current position, a move to sample 1 at 25 Hz, then mark-out,
                    // so the two marks differ; the metadata view's new keyword marks must follow
                    // the player's marks.
                    click.Invoke(player.Controls["m_markInBtn"], new object[] { EventArgs.Empty });
                    Assert.True(player.SetCurrentPosition(new Minerex.MediaFrame.TemporalPoint(1, Minerex.MediaFrame.TemporalSampleRate.SR_25Hz)));
                    click.Invoke(player.Controls["m_markOutBtn"], new object[] { EventArgs.Empty });
                    Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time.ImageVideoTimeReference markIn = (Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time.ImageVideoTimeReference)view.GetNewKeywordMarkIn();
                    Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time.VideoTimeReference markOut = (Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time.VideoTimeReference)view.GetNewKeywordMarkOut();
                    Assert.Equal(((Minerex.MediaFrame.TemporalPoint)player.GetMarkIn()).Samples, markIn.TemporalPoint.Samples);
                    Assert.Equal(((Minerex.MediaFrame.TemporalPoint)player.GetMarkOut()).Samples, markOut.TemporalPoint.Samples);
                    Assert.True(markIn.TemporalPoint.Samples < markOut.TemporalPoint.Samples);

                    // A keyword added to the metadata shows on the player's seekbar.
                    Assert.True(view.AddKeywordWithName("", "evacuation", 0, markIn.TemporalPoint.Samples, markIn.TimecodeDisplayString, markOut.TemporalPoint.Samples, markOut.TimecodeDisplayString, Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrame_SampleRate.Ticks_25Hz));
                    Pump(300);
                    // The resolver gives the metadata URI of the logical asset, needed to remove
                    // the keyword afterwards.
                    metadataUri = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.ResolverService.GetInstance().GetURIListByType(Minerex.MediaFrame.URN.Parse(FloodValley), Minerex.MediaFrame.Definition.Metadata.MediaFrameRegisteredType, Minerex.MediaFrame.URI.LocalDomain)[0];
                    Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo keyword = Array.Find(seekbar.Keywords, k => k.Phrase == "evacuation");
                    Assert.NotNull(keyword);
                    // The ID is saved only once the keyword is found, so the finally block removes
                    // only what this test added.
                    added = keyword.Id.ToString();
                    Assert.Equal(4, seekbar.Keywords.Length);
                    Assert.Equal(markIn.TemporalPoint.Samples, keyword.Start);
                }
                finally
                {
                    // The keyword is removed before Cleanup, while the shared services are still
                    // running.
                    if (added != null)
                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService.GetInstance().RemoveKeyword(Minerex.MediaFrame.URN.Parse(FloodValley), metadataUri, new Guid(added));
                    view.Cleanup();
                    // The controller's services are stopped after the view's Cleanup.
                    controller.Cleanup();
                }
            });
        }
    }
}
