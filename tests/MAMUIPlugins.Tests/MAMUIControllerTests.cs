/*
 * Runs MAMUIHost's MainForm against the server at StandInServer.Address and checks how its
 * controller links Explore, Collections, Search, the asset list and the details. MAMUIHostWindow
 * is a class fixture, so one window serves every test in MAMUIControllerTests, and state such as
 * the open folder or the selected pane carries over between tests; each test therefore opens the
 * folder or runs the search it needs. PluginViewsHost wraps the form's parts and is used to open
 * folders, run code on the UI thread, raise protected handlers and wait for conditions.
 * MAMUIHostProgramTests instead starts the host executable as its own process and drives its
 * window with xdotool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MAMUIHost;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.MAMUIPlugins.AssetDetails;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIController;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.Search;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// MAMUIHost's main window on the run's UI thread: its MAMUI controller joins Explore,
    /// Collections, Search, the asset list and the asset details, and connects when it is shown.
    /// </summary>
    public sealed class MAMUIHostWindow : IDisposable
    {
        public readonly MainForm Form;
        public readonly PluginViewsHost Views;
        public readonly List<string> Synchronized = new List<string>();
        public int MenuChanges;

        public MAMUIHostWindow()
        {
            new SharedServicesHost();
            // The form is built and shown inside EventLoggingService's Invoke, which returns the
            // MainForm kept here. Its handlers record each synchronized URI and count menu changes
            // for the tests.
            Form = (MainForm)EventLoggingService.GetInstance().Invoke((Func<MainForm>)(() =>
            {
                MainForm form = new MainForm(StandInServer.Address);
                form.Controller.OnSynchronize += uri => Synchronized.Add(uri);
                form.Controller.OnMenuChange += () => MenuChanges++;
                form.Show();
                return form;
            }));
            Views = new PluginViewsHost(Form, Form.Explore, Form.AssetList, Form.Collections);
            // The fixture is handed out only once the asset list holds a list named Explore.
            Views.WaitFor(() => Form.AssetList.GetList("Explore") != null);
        }

        public void Dispose()
        {
            Views.Dispose();
        }
    }

    [Collection("StandInServer")]
    public class MAMUIControllerTests : IClassFixture<MAMUIHostWindow>
    {
        private readonly MAMUIHostWindow w;
        private readonly PluginViewsHost h;

        public MAMUIControllerTests(MAMUIHostWindow window)
        {
            w = window;
            h = window.Views;
        }

        private TabControl Panes
        {
            // The main form's tab control of panes; the tests use index 0 as Explore and index 2
            // as Search.
            get { return PluginViewsHost.Part<TabControl>(w.Form, "m_panes"); }
        }

        /// <summary>Searches the domain (logical assets) or, given its name, a device (physical assets).</summary>
        private void Search(string text, string device = null)
        {
            SearchView view = PluginViewsHost.Part<SearchView>(w.Form.Search, "searchView1");
            // Switches to the Search pane and waits for its providers before choosing one.
            h.Ui(() => Panes.SelectedIndex = 2);
            // The providers come last in the search's initialization.
            h.WaitFor(() => view.GetCurrentPhysicalAssetProviders().Length > 0);
            string list = device == null ? "logicalSearch" : "physicalSearch";
            h.Ui(() =>
            {
                ComboBox provider = PluginViewsHost.Part<ComboBox>(view, "m_comboProvider");
                // The provider is chosen by display text: the domain NEWSROOM for logical assets,
                // or the named device for physical ones. First throws when no such provider is
                // listed.
                provider.SelectedItem = provider.Items.Cast<object>().First(p => p.ToString() == (device ?? "NEWSROOM"));
                PluginViewsHost.Part<TextBox>(view, "m_textTerms").Text = text;
                PluginViewsHost.Part<Button>(view, "m_buttonSearch").PerformClick();
            });
            // The wait is done when the list for this kind of search is current, has finished
            // updating and is not empty, so the asserts after it see results.
            h.WaitFor(() => h.List.CurrentList == list && !h.List.GetList(list).IsUpdating
                && h.List.GetList(list).Items.Count > 0);
        }

        [Fact]
        public void ExploringToAFolderShowsItsAssetsInTheAssetList()
        {
            AssetList folder = h.Open("2024");
            // The names are sorted, so the order of the list is not part of the check.
            Assert.Equal(new[] { "CouncilVote", "FloodValley", "interviews", "MarketFire" }, h.Names(folder).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void SelectingTheLocalRootListsItsDevicesInExploresList()
        {
            h.Open("2024");
            h.Select("Location Local");
            h.WaitFor(() => h.List.CurrentList == "Explore" && h.Current.Items.Count > 0);
            // The local location root lists its one device, MEDIA1, as a physical asset, and the
            // caption counts it.
            Assert.Equal(new[] { "MEDIA1" }, h.Names(h.Current));
            Assert.Equal("Explore - Location Local - 1 Physical Asset", h.Ui(() => PluginViewsHost.Part<ToolStripLabel>(h.List, "m_captionLabel").Text));
        }

        /// <summary>
        /// The controller takes the selection 30 ms after it changes; a list that gave way to the
        /// default one meanwhile (as on the host's Cleanup) leaves nothing to report.
        /// </summary>
        [Fact]
        public void ASelectionStillPendingWhenTheDefaultListReturnsIsDropped()
        {
            AssetList folder = h.Open("2024");
            h.Ui(() =>
            {
                folder.Items[0].Selected = true;
                // Switches to the default list right after a selection. The pump runs 300 ms, well
                // past the controller's 30 ms delay, so its pending handling runs with the list
                // gone; the test passes if nothing throws.
                h.List.CurrentList = "";
                for (DateTime end = DateTime.Now.AddMilliseconds(300); DateTime.Now < end; System.Threading.Thread.Sleep(10))
                    Application.DoEvents();
            });
        }

        [Fact]
        public void ASearchShowsItsResultsAndEachPaneKeepsItsList()
        {
            AssetList folder = h.Open("2024");
            Search("Flood");
            Assert.Equal(new[] { "Flood in the valley", "Interview with the mayor" }, h.Names(h.Current).OrderBy(n => n).ToArray());
            // Each pane keeps its own list: Explore returns to the folder's key and Search to
            // logicalSearch.
            h.Ui(() => w.Form.Controller.SetActiveAssetList(AssetListName.Explore));
            Assert.Equal(folder.ListKey, h.Ui(() => h.List.CurrentList));
            h.Ui(() => w.Form.Controller.SetActiveAssetList(AssetListName.Search));
            Assert.Equal("logicalSearch", h.Ui(() => h.List.CurrentList));
        }

        [Fact]
        public void AnActivatedAssetShowsItsMetadataAndPlayerInTheDetails()
        {
            Search("Flood");
            h.Ui(() =>
            {
                h.Current.Items.Cast<ListViewItem>().First(i => i.Text == "Flood in the valley").Selected = true;
                // Calls ListView's protected OnItemActivate, which activates the selected item
                // without any user input.
                PluginViewsHost.Raise(h.Current, typeof(ListView), "OnItemActivate", EventArgs.Empty);
            });
            h.WaitFor(() => w.Form.Details.Controls.Find("ultraMaskedEditAssetName", true)[0].Text == "Flood in the valley");
            // Exactly one container inside panel1 is visible, and the activated asset shows both
            // its player and its metadata in it.
            MetadataAndProxyContainer container = (MetadataAndProxyContainer)w.Form.Details.Controls.Find("panel1", false)[0].Controls.Cast<Control>().Single(c => c.Visible);
            Assert.True(h.Ui(() => container.GetClipPlayerView().Visible && container.GetCoreMetadataView().Visible));
        }

        [Fact]
        public void SynchronizeFromTheSearchListBringsExploreToTheAssetsFolder()
        {
            h.Open("2024");
            // A physical search on device MEDIA1, so the list holds the physical asset CupFinal.
            Search("Cup", "MEDIA1");
            h.Ui(() =>
            {
                h.Current.Items.Cast<ListViewItem>().Single(i => i.Text == "CupFinal").Selected = true;
                h.List.GetMenuItems(h.List.GetAvailableMenuGroups()).Single(i => i.Text == "Synchronize").PerformClick();
            });
            // Synchronizing selects the sport folder in the tree and switches to the Explore pane
            // before the click returns; only the folder's list has to be waited for.
            Assert.Equal("sport", h.Ui(() => h.Tree.SelectedNode.Text));
            Assert.Equal(0, h.Ui(() => Panes.SelectedIndex));
            h.WaitFor(() => h.List.CurrentList.Contains("/sport") && h.Current.Items.Cast<ListViewItem>().Any(i => i.Text == "CupFinal"));
        }

        [Fact]
        public void TheDetailsActionOfAnAssociatedLogicalAssetLoadsItInTheDetails()
        {
            AssetList folder = h.Open("sport");
            h.Ui(() =>
            {
                folder.Items.Cast<ListViewItem>().Single(i => i.Text == "CupFinal").Selected = true;
                PluginViewsHost.Raise(folder, typeof(ListView), "OnItemActivate", EventArgs.Empty);
            });
            TabControl components = (TabControl)w.Form.Details.Controls.Find("tabControl1", true)[0];
            // The Associations tab appears only once the details have loaded CupFinal, so the test
            // waits for it before selecting it.
            h.WaitFor(() => components.TabPages.ContainsKey("Associations"));
            h.Ui(() => components.SelectedTab = components.TabPages["Associations"]);
            ListView shared = (ListView)w.Form.Details.Controls.Find("assetListSharedLogicalAssets", true)[0];
            h.WaitFor(() => shared.Items.Count == 1);
            h.Ui(() =>
            {
                shared.Items[0].Selected = true;
                // Double-clicking the one shared logical asset loads it in the details in place of
                // CupFinal.
                PluginViewsHost.Raise(shared, typeof(Control), "OnDoubleClick", EventArgs.Empty);
            });
            h.WaitFor(() => w.Form.Details.Controls.Find("ultraMaskedEditAssetName", true)[0].Text == "Cup final highlights");
        }

        [Fact]
        public void ACollectionsAssetsShowInTheAssetListWhenItIsSelected()
        {
            AssetList folder = h.Open("2024");
            ListView groups = h.Create("Rundown");
            h.Ui(() =>
            {
                // The group receives MarketFire's item tag, the asset object that list item
                // carries.
                GroupsManager.GetInstance().AddToExistingGroup("Rundown", new object[] { folder.Items.Cast<ListViewItem>().First(i => i.Text == "MarketFire").Tag });
                groups.Items["Rundown"].Selected = true;
            });
            h.WaitFor(() => h.List.CurrentList == "Rundown");
            Assert.Equal(new[] { "MarketFire" }, h.Names(h.Current));
            // The list names its collection: its assets can be removed from it.
            h.Ui(() => h.Current.Items[0].Selected = true);
            Assert.Contains("Remove From Collection", MenuOf(h.List));
            // The group is removed at the end because the window and its groups persist for the
            // class's later tests.
            h.Ui(() => GroupsManager.GetInstance().RemoveGroup(GroupsManager.GetInstance().FindGroup("Rundown")));
        }

        private string[] Actions()
        {
            // Returns the texts of the drop-down under the main menu's last top-level item, where
            // the active pane's items are shown.
            return h.Ui(() => w.Form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Last().DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
        }

        private string[] MenuOf(IMAMUIManagedMenuControl pane)
        {
            return h.Ui(() => pane.GetMenuItems(pane.GetAvailableMenuGroups()).Select(i => i.Text).ToArray());
        }

        [Fact]
        public void TheMenuFollowsTheActivePane()
        {
            AssetList folder = h.Open("2024");
            h.Ui(() => folder.Items.Cast<ListViewItem>().First(i => i.Text == "FloodValley").Selected = true);
            int changes = w.MenuChanges;
            // Raising OnEnter on the list makes it the active pane. The controller then raises one
            // menu change, and the main menu's last drop-down matches the list's own items.
            h.Ui(() => PluginViewsHost.Raise(h.List, typeof(Control), "OnEnter", EventArgs.Empty));
            Assert.Equal(changes + 1, w.MenuChanges);
            string[] list = Actions();
            Assert.NotEmpty(list);
            Assert.Equal(MenuOf(h.List), list);

            // Entering Explore raises a second change and swaps in Explore's items, which differ
            // from the list's.
            h.Ui(() => PluginViewsHost.Raise(h.Explore, typeof(Control), "OnEnter", EventArgs.Empty));
            Assert.Equal(changes + 2, w.MenuChanges);
            Assert.Equal(MenuOf(h.Explore), Actions());
            Assert.NotEqual(list, Actions());
        }

        [Fact]
        public void ShowAssetSynchronizesExploreToTheAsset()
        {
            // The URI of MayorInterview in news/2024/interviews on MEDIA1, as a master clip.
            URI mayor = new URI("NEWSROOM", "MEDIA1", "news/2024/interviews", "MayorInterview", NewsAssets.MasterClipRegisteredType);
            h.Ui(() => w.Form.Controller.ShowAsset(mayor.ToString()));
            // ShowAsset raises OnSynchronize with the asset's URI and selects its folder in the
            // tree at once; the folder's list then comes to hold the URI as a key.
            Assert.Equal(mayor.ToString(), w.Synchronized.Last());
            Assert.Equal("interviews", h.Ui(() => h.Tree.SelectedNode.Text));
            h.WaitFor(() => h.List.GetList(h.List.CurrentList).Items.ContainsKey(mayor.ToString()));
        }
    }

    /// <summary>
    /// The host program itself, in a class of its own: no other test's window may lie over its menu.
    /// </summary>
    [Collection("StandInServer")]
    public class MAMUIHostProgramTests
    {
        /// <summary>
        /// On a copy with the test server's address: with the asset list active, File > Exit
        /// cleans up, and with no thread left running the process ends.
        /// </summary>
        [Fact]
        public void ExitCleansUpAndTheHostProcessEnds()
        {
            // The host's whole output folder is copied so that a config with the test server's
            // address can sit beside the copied exe while the original folder stays untouched.
            string copy = Path.Combine(Path.GetTempPath(), "MAMUIHost-" + Guid.NewGuid());
            Directory.CreateDirectory(copy);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath)))
                File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(copy, "MAMUIHost.exe.config"), "<configuration><appSettings><add key=\"ServerAddress\" value=\"" + StandInServer.Address + "\" /></appSettings></configuration>");
            // The host runs as a separate mono process, so its exit is observed from outside
            // rather than ending the test run.
            using (Process host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(copy, "MAMUIHost.exe") + "\"") { UseShellExecute = false }))
            {
                // Runs one xdotool command, waits for it to end and returns its trimmed output;
                // for a search, that output is the window id.
                Func<string, string> xdotool = args =>
                {
                    using (Process x = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true }))
                    {
                        string output = x.StandardOutput.ReadToEnd();
                        x.WaitForExit();
                        return output.Trim();
                    }
                };
                // --sync makes the search wait until a visible window of this process has exactly
                // the title MAMUI Host.
                string window = xdotool("search --sync --onlyvisible --pid " + host.Id + " --name \"^MAMUI Host$\"");
                // The host connects when shown, on its UI thread; the menu opens only after that.
                System.Threading.Thread.Sleep(25000);
                xdotool("windowraise " + window);
                // The asset list becomes the active pane, whose menu is asked for while it cleans up.
                xdotool("mousemove --window " + window + " 680 180 click 1");
                System.Threading.Thread.Sleep(1000);
                // These two clicks, at positions relative to the window, open File and then choose
                // Exit.
                xdotool("mousemove --window " + window + " 30 14 click 1");
                System.Threading.Thread.Sleep(1000);
                xdotool("mousemove --window " + window + " 62 66 click 1");
                // Waits up to 30 s for the host to end by itself; if it has not, it is killed
                // before the assert fails, so no host is left running.
                bool ended = host.WaitForExit(30000);
                if (!ended)
                    host.Kill();
                Assert.True(ended);
            }
            Directory.Delete(copy, true);
        }
    }
}
