/*
 * Runs CoreMetadataView as a host would. It is built in a shown form, initialized, loaded with the
 * asset named Flood in the valley, and then driven through its controls, its menu items and its
 * host calls, with results read back from MetadataService. WithView does the setup and teardown on
 * the UI thread, starts and stops the shared services around each test, and fails the test if any
 * window it did not expect stayed recorded. Host carries the view, the asset and the closed
 * dialogs. The last test checks UndoBuffer alone, without the view or the services.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Xunit;
using CoreFields = Minerex.MediaFrame.Metadata.CoreMetadata;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The core metadata view as the asset details views join it: created,
    /// Initialize, Load(LogicalAsset), the host's calls and the view's own controls, on the
    /// services started against the stand-in server. Its licence server leases no role, so the
    /// edits the BrowseLogging and MediaManager roles gate are refused; the tests check that and
    /// what the code does without those roles.
    /// </summary>
    [Collection("StandInServer")]
    public class CoreMetadataViewTests : IClassFixture<SharedServicesHost>
    {
        private class Host
        {
            public CoreMetadataView View;
            public LogicalAsset Asset;
            public List<string> Dialogs = new List<string>();

            /// <summary>
            /// Searches the whole control tree by name and takes the first match; a name that is
            /// not found throws.
            /// </summary>
            public T Find<T>(string name) where T : Control { return (T)View.Controls.Find(name, true)[0]; }
            /// <summary>
            /// Fetches the asset from the server again, so asserts see what was saved rather than
            /// the view's copy.
            /// </summary>
            public LogicalAsset Server() { return MetadataService.GetInstance().GetLogicalAsset(Asset.uri); }
            /// <summary>
            /// Returns null when the server's asset has no keyword with that ID.
            /// </summary>
            public Keyword ServerKeyword(Guid id) { return Array.Find(Server().Keywords, k => k.ID == id); }

            /// <summary>
            /// Looks through the items of every menu group for an exact text match and throws when
            /// none matches, so a renamed item fails at once.
            /// </summary>
            public ToolStripMenuItem MenuItem(string text)
            {
                foreach (ToolStripItem item in View.GetMenuItems(MenuGroups.All))
                    if (item.Text == text)
                        return (ToolStripMenuItem)item;
                throw new Exception("No menu item " + text);
            }
        }

        /// <summary>
        /// Pumps messages for a fixed time rather than until a condition holds. Windows Forms
        /// timers, the dialog watch in WithView among them, only tick while messages are pumped on
        /// this thread.
        /// </summary>
        private static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        /// <summary>
        /// On the run's one UI thread as in a host: the services on the stand-in server, the view on
        /// "Flood in the valley" in a shown form. Any other window that opens (a message box) is
        /// closed and named in Dialogs; the test fails unless it took it out.
        /// </summary>
        private static void WithView(Action<Host> body)
        {
            // The runner shadow-copies each assembly to a folder of its own, without the stubs/win32
            // library that the imports of the shared and core metadata parts are mapped to.
            foreach (System.Reflection.Assembly assembly in new[] { typeof(CoreMetadataView).Assembly, typeof(MetadataService).Assembly })
            {
                // Location is the shadow copy's path and CodeBase the assembly's original place,
                // so the library is copied once from beside the original into each shadow folder.
                string shadow = Path.GetDirectoryName(assembly.Location), win32 = "libmamuiwin32.so";
                if (!File.Exists(Path.Combine(shadow, win32)))
                    File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath), win32), Path.Combine(shadow, win32));
            }
            SharedServicesHost.OnUiThread(delegate
            {
                Host host = new Host();
                // The services start for each test and stop in the outer finally, even when the
                // search or the view fails.
                SharedServicesHost.Start(StandInServer.Address);
                KeyboardShortcutManager.GetInstance().Deserialize();
                try
                {
                    SearchCriteria criteria = new SearchCriteria();
                    criteria.MaxResults = 50;
                    criteria.Terms = new[] { new SearchTerm("flood") };
                    // The asset must be found by its exact name among at most 50 local database
                    // results; the full asset is then fetched by its uri.
                    LogicalAsset found = Array.Find(MetadataService.GetInstance().QueryLogicalAssets(
                        new ExtendedSearchCriteria(criteria, QueryProviderType.LocalDatabase, URI.LocalDomain, null, "")), a => a.Name == "Flood in the valley");
                    host.Asset = MetadataService.GetInstance().GetLogicalAsset(found.uri);
                    using (Form form = new Form())
                    using (System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer())
                    {
                        watch.Interval = 200;
                        // Every 200 ms while messages are pumped, any form other than this one or
                        // a print preview is recorded by its title and closed; a message box's
                        // modal loop also pumps, so a message box is caught too. The list of forms
                        // is copied first because closing one changes Application.OpenForms.
                        watch.Tick += delegate
                        {
                            foreach (Form open in new List<Form>(System.Linq.Enumerable.OfType<Form>(Application.OpenForms)))
                                if (open != form && !(open is PrintPreviewDialog))
                                {
                                    host.Dialogs.Add(open.Text);
                                    open.Close();
                                }
                        };
                        watch.Start();
                        form.Size = new Size(700, 520);
                        host.View = new CoreMetadataView();
                        host.View.Dock = DockStyle.Fill;
                        form.Controls.Add(host.View);
                        // The form is shown before Initialize and Load, and Pump(300) afterwards
                        // lets the load settle before the body runs.
                        form.Show();
                        (host.View as IMAMUIAssetDetailsControl).Initialize();
                        host.View.Load(host.Asset);
                        Pump(300);
                        try
                        {
                            body(host);
                        }
                        finally
                        {
                            // Cleanup runs before the form is disposed, even when the body fails.
                            host.View.Cleanup();
                        }
                    }
                    // Runs after the form is gone: any dialog the body did not remove from Dialogs
                    // fails the test.
                    Assert.Empty(host.Dialogs);
                }
                finally
                {
                    SharedServicesHost.Stop();
                }
            });
        }

        [Fact]
        public void TheGeneralTabShowsTheAssetsFields()
        {
            WithView(h =>
            {
                Assert.Equal("Flood in the valley", h.Find<RichTextBox>("ultraMaskedEditAssetName").Text);
                Assert.Equal("RTX-0412", h.Find<RichTextBox>("ultraMaskedEditSourceID").Text);
                Assert.StartsWith("Rivers burst their banks", h.Find<RichTextBox>("richTextBoxDescription").Text);
                // The duration is shown as hours:minutes:seconds:frames, here thirty seconds.
                Assert.Equal("00:00:30:00", h.Find<TextBox>("ultraMaskedEditDuration").Text);
                Assert.False(h.Find<CheckBox>("ultraCheckEditorHold").Checked);
                Assert.Contains("2024", h.Find<Label>("txtCreationDate").Text);
                Assert.Equal("General", h.Find<TabControl>("ultraTabControl").SelectedTab.Text);
            });
        }

        [Fact]
        public void GeneralEditsAreRefusedWithoutTheLoggingLicenceAndLeavingAFieldSavesNothing()
        {
            WithView(h =>
            {
                RichTextBox description = h.Find<RichTextBox>("richTextBoxDescription");
                // Without the logging licence all four text fields are read only, and the Hold box
                // and the expiry date are disabled.
                foreach (string name in new[] { "ultraMaskedEditAssetName", "ultraMaskedEditSourceID", "richTextBoxDescription", "richTextBoxSearchTerms" })
                    Assert.True(h.Find<RichTextBox>(name).ReadOnly, name);
                Assert.False(h.Find<CheckBox>("ultraCheckEditorHold").Enabled);
                Assert.False(h.Find<DateTimePicker>("ultraDateTimeEditorExpirationDate").Enabled);

                // Moving focus from the description to the search terms makes the description
                // leave. With nothing changed, the server keeps its description and no undo step
                // is added.
                description.Focus();
                Pump(100);
                h.Find<RichTextBox>("richTextBoxSearchTerms").Focus();
                Pump(300);
                Assert.StartsWith("Rivers burst their banks", (string)h.Server().Fields["Description"]);
                Assert.False(h.Find<Button>("btnUndoGeneralMetadata").Enabled);
            });
        }

        [Fact]
        public void AHostsDescriptionIsSavedAndItsUndoAndRedoReachTheServer()
        {
            WithView(h =>
            {
                string before = (string)h.Server().Fields["Description"];
                Button undo = h.Find<Button>("btnUndoGeneralMetadata"), redo = h.Find<Button>("btnRedoGeneralMetadata");
                Assert.False(undo.Enabled);

                // Unlike typing, this host call returns true and reaches the server without the
                // licence; it adds one undo step and leaves nothing to redo.
                Assert.True(h.View.SetDescription("Set by the host"));
                Assert.Equal("Set by the host", h.Server().Fields["Description"]);
                Assert.True(undo.Enabled);
                Assert.False(redo.Enabled);

                // Undo writes the earlier description back to both the server and the text box and
                // enables redo; the clicks after it go round the cycle once more.
                undo.PerformClick();
                Assert.Equal(before, h.Server().Fields["Description"]);
                Assert.Equal(before, h.Find<RichTextBox>("richTextBoxDescription").Text);
                Assert.True(redo.Enabled);

                redo.PerformClick();
                Assert.Equal("Set by the host", h.Server().Fields["Description"]);
                undo.PerformClick();
                Assert.Equal(before, h.Server().Fields["Description"]);
            });
        }

        [Fact]
        public void KeywordEditsAreRefusedWithoutTheLoggingLicence()
        {
            WithView(h =>
            {
                // Tab 1 holds the keyword list.
                h.Find<TabControl>("ultraTabControl").SelectedIndex = 1;
                ListView list = h.Find<ListView>("listViewKeywords");
                Assert.Equal(new[] { "flood", "rescue boat", "river" }, Array.ConvertAll(new ListViewItem[] { list.Items[0], list.Items[1], list.Items[2] }, i => i.Text));
                Assert.False(h.Find<Button>("btnKeywordAdd").Enabled);

                TemporalSampleRate rate = h.Asset.Keywords[0].StartPoint.SampleRate;
                // Samples 600 and 700 match 10:00:24:00 and 10:00:28:00, at 25 samples to the
                // second from 10:00:00:00. The add is refused, so the list and the server both
                // keep three keywords.
                h.View.AddKeyword_WithName("storm", new ImageVideoTimeReference((URI)null, new TemporalPoint(600, rate), "10:00:24:00", null, true),
                    new VideoTimeReference(new TemporalPoint(700, rate), "10:00:28:00"));
                Assert.Equal(3, list.Items.Count);
                Assert.Equal(3, h.Server().Keywords.Length);

                // Selecting a keyword enables nothing without the licence, and clicking Rename
                // anyway does not open the inline editor.
                h.View.SetSelectedKeyword(h.Asset.Keywords[1].ID);
                Pump(100);
                Assert.False(h.Find<Button>("ultraButtonKeywordDelete").Enabled);
                Assert.False(h.MenuItem("Rename").Enabled);
                Assert.False(h.MenuItem("Delete").Enabled);
                h.MenuItem("Rename").PerformClick();
                Pump(100);
                Assert.False(h.Find<TextBox>("textBoxKeywordDescriptionEditor").Visible);
            });
        }

        [Fact]
        public void AKeywordsMarksModifiedByTheHostAreSavedAndUndoneAndRedone()
        {
            WithView(h =>
            {
                h.Find<TabControl>("ultraTabControl").SelectedIndex = 1;
                Keyword rescue = h.Asset.Keywords[1];
                TemporalSampleRate rate = rescue.StartPoint.SampleRate;
                Button undo = h.Find<Button>("btnUndoKeywordMetadata"), redo = h.Find<Button>("btnRedoKeywordMetadata");

                // Moving the mark out to sample 400 (10:00:16:00) leaves a duration of 150, so the
                // mark in is at 250. Undo brings back the duration of 250. Unlike
                // AddKeyword_WithName, this change is saved without the licence.
                h.View.ModifyKeyword(rescue.ID, new VideoTimeReference(new TemporalPoint(400, rate), "10:00:16:00"));
                Assert.Equal(150, h.ServerKeyword(rescue.ID).Duration.Samples);
                Assert.Equal("10:00:16:00", h.ServerKeyword(rescue.ID).TimecodeEnd);

                undo.PerformClick();
                Assert.Equal(250, h.ServerKeyword(rescue.ID).Duration.Samples);
                redo.PerformClick();
                Assert.Equal(150, h.ServerKeyword(rescue.ID).Duration.Samples);
                undo.PerformClick();
                Assert.Equal(250, h.ServerKeyword(rescue.ID).Duration.Samples);
            });
        }

        [Fact]
        public void TheKeywordListSwitchesBetweenListAndThumbnails()
        {
            WithView(h =>
            {
                h.Find<TabControl>("ultraTabControl").SelectedIndex = 1;
                ListView list = h.Find<ListView>("listViewKeywords");
                // These are the list-mode columns. Thumbnail mode puts a thumbnail column first,
                // joins the two marks into one column and moves the keyword's name to sub-item 1.
                Assert.Equal(new[] { "Keyword", "Mark In", "Mark Out", "Duration" }, Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => list.Columns[i].Text));
                Assert.False(h.MenuItem("Show Thumbnails").Checked);

                h.MenuItem("Show Thumbnails").PerformClick();
                Assert.Equal(new[] { "Thumbnail", "Keyword", "Mark In/Out", "Duration" }, Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => list.Columns[i].Text));
                Assert.Equal("flood", list.Items[0].SubItems[1].Text);
                Assert.True(h.MenuItem("Show Thumbnails").Checked);

                // Clicking again returns to list mode with all three keywords still listed.
                h.MenuItem("Show Thumbnails").PerformClick();
                Assert.Equal("Keyword", list.Columns[0].Text);
                Assert.Equal(3, list.Items.Count);
            });
        }

        [Fact]
        public void TheCustomTabShowsTheCustomFieldsReadOnlyWithoutTheLicence()
        {
            WithView(h =>
            {
                h.Find<TabControl>("ultraTabControl").SelectedIndex = 2;
                PropertyGrid grid = h.Find<PropertyGrid>("gridCustomMetadata");
                // The grid starts with Reporter selected; its value is shown but its property is
                // read only, and managing fields is disabled without the licence.
                GridItem reporter = grid.SelectedGridItem;
                Assert.Equal("Reporter", reporter.Label);
                Assert.Equal("Anna Berg", reporter.Value);
                Assert.True(reporter.PropertyDescriptor.IsReadOnly);
                Assert.False(h.Find<Button>("btnManageCustomFields").Enabled);
            });
        }

        [Fact]
        public void PrintPreviewOpens()
        {
            WithView(h =>
            {
                bool opened = false;
                // WithView's watch leaves print previews open, so this second timer records
                // whether the preview was visible, closes it and stops.
                System.Windows.Forms.Timer close = new System.Windows.Forms.Timer();
                close.Interval = 500;
                close.Tick += delegate
                {
                    foreach (Form open in new List<Form>(System.Linq.Enumerable.OfType<Form>(Application.OpenForms)))
                        if (open is PrintPreviewDialog)
                        {
                            opened = open.Visible;
                            open.Close();
                            close.Stop();
                        }
                };
                close.Start();
                // For the assert to hold, PerformClick must return after the timer tick that
                // closed the preview, so opened is set by then.
                h.MenuItem("Print Preview...").PerformClick();
                close.Dispose();
                Assert.True(opened);
                // Mono's preview shows a status window while it renders the pages, and without a
                // CUPS printer a message that no printer is installed.
                h.Dialogs.RemoveAll(d => d == "Printing" || d == "Error");
            });
        }

        [Fact]
        public void TheHostSetsTheThumbnailFromAFrame()
        {
            WithView(h =>
            {
                string field = CoreFields.GetName(PredefinedMetadata.MetadataThumbnailUrl);
                // The field's earlier value is kept so finally can write it back to the server,
                // which later tests share.
                object before = h.Server().Fields[field];
                // The first associated video URI that the classification helper counts as a proxy;
                // the frame's time reference points into it.
                URI proxy = Array.Find(h.Asset.AssociatedUris, u => u.RegisteredType.Category == "video" && new Minerex.MediaFrame.Classification.URIClassificationHelper().IsProxy(u));
                Bitmap frame = new Bitmap(160, 120);
                try
                {
                    // Sample 100 at 25 to the second is four seconds, hence 10:00:04:00; the blank
                    // 160 × 120 bitmap is the frame to store.
                    h.View.SetThumbnail(new ImageVideoTimeReference(proxy, new TemporalPoint(100, h.Asset.Keywords[0].StartPoint.SampleRate), "10:00:04:00", frame, true));
                    // After the call, the server's ThumbnailURL is a local file path that exists.
                    string path = h.Server().ThumbnailURL;
                    Assert.True(File.Exists(path), path);
                    // The box loads it asynchronously.
                    Assert.Equal(path, h.Find<PictureBox>("ultraPictureBoxMetadataThumbnail").ImageLocation);
                }
                finally
                {
                    MetadataService.GetInstance().UpdateFieldValue(h.Asset.urn, h.Asset.uri, field, before);
                }
            });
        }

        [Fact]
        public void TheUndoBufferUndoesAndRedoesInOrderAndANewStepDropsTheRedoneOnes()
        {
            // Each Do stores an undo memento and a redo memento as one step; Undo on an empty
            // buffer throws rather than returning null.
            UndoBuffer buffer = new UndoBuffer();
            Memento u1 = new Memento(), r1 = new Memento(), u2 = new Memento(), r2 = new Memento(), u3 = new Memento(), r3 = new Memento();
            Assert.False(buffer.CanUndo);
            Assert.Throws<UndoRedoException>(() => buffer.Undo());

            buffer.Do(u1, r1);
            buffer.Do(u2, r2);
            Assert.True(buffer.CanUndo);
            Assert.False(buffer.CanRedo);
            Assert.Same(u2, buffer.PeekAtUndoMemento());
            // Undo returns the newest step's undo memento and makes that step redoable; Redo
            // returns its redo memento and makes it undoable again.
            Assert.Same(u2, buffer.Undo());
            Assert.True(buffer.CanRedo);
            Assert.Same(r2, buffer.Redo());
            Assert.Same(u2, buffer.Undo());
            Assert.Same(u1, buffer.Undo());
            Assert.False(buffer.CanUndo);

            // With both steps undone, a new Do discards them as redo steps, so one step remains
            // and nothing can be redone.
            buffer.Do(u3, r3);
            Assert.Equal(1, buffer.Count);
            Assert.False(buffer.CanRedo);
            Assert.Same(u3, buffer.Undo());
            Assert.Same(r3, buffer.Redo());

            // Flush empties both directions.
            buffer.Flush();
            Assert.False(buffer.CanUndo);
            Assert.False(buffer.CanRedo);
        }
    }
}
