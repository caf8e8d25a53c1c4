using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Xunit;
using AssetEvent = Minerex.MediaFrame.Subscriptions.AssetEvent;
using SortOrder = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.SortOrder;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The shared UI classes as the explore, asset list and collections
    /// plug-ins use them, on the services started against the stand-in server.
    /// </summary>
    [Collection("StandInServer")]
    public class SharedUiTests : IClassFixture<SharedServicesHost>, IDisposable
    {
        /// <summary>
        /// Master clip at location news/2024 on MEDIA1; several tests compare their results against
        /// its string form, so the group and clipboard checks depend on this exact URI.
        /// </summary>
        private static readonly URI Flood = new URI("NEWSROOM", "MEDIA1", "news/2024", "FloodValley", NewsAssets.MasterClipRegisteredType);

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this Start runs once before
        /// every test.
        /// </summary>
        public SharedUiTests()
        {
            SharedServicesHost.Start(StandInServer.Address);
        }

        /// <summary>
        /// Pairs with the constructor; the group test also calls Stop and Start itself to force its
        /// groups to be read back from the settings server.
        /// </summary>
        public void Dispose()
        {
            SharedServicesHost.Stop();
        }

        /// <summary>Pumps this thread's messages until the condition holds (at most 10 s).</summary>
        private static bool Pump(Func<bool> condition)
        {
            // 200 rounds of 50 ms give the 10 s limit; the condition is tested before each round,
            // so a state that already holds costs no wait.
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Evaluated once more, so a condition that became true during the last sleep still
            // counts as success.
            return condition();
        }

        /// <summary>
        /// Depth-first, pre-order search on Text; it sees only nodes already loaded, which is why
        /// callers expand each level before searching below it, and it returns null when nothing
        /// matches.
        /// </summary>
        private static TreeNode FindNode(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == text)
                    return node;
                TreeNode found = FindNode(node.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Answers the next modal form of type T (a dialog shown by the code under test).</summary>
        private static void AnswerNext<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks through the message loop, which keeps running inside a
            // modal dialog's own loop, so it can reach a form shown after this call returns.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Only a visible form counts, so a form of type T that is open but hidden is
                // skipped until it shows.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    // Disposed before answering, so the timer stops and each AnswerNext call
                    // answers exactly one form.
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// The explore tree with a physical asset list fed by it, as the explore and asset list plug-ins join them: a
        /// folder's listing starts (cleared, with its container) and its children follow.
        /// </summary>
        private static AssetList ExploreFolder(ExploreTree tree, params string[] path)
        {
            AssetList list = new AssetList("Explore", "Explore", AssetListType.Physical, true, true);
            list.InitializeServerResources();
            list.AddColumns(DefaultColumns.DefaultPhysicalAssetColumns);
            bool done = false;
            // A null child list becomes empty; true starts a fresh listing for the parent, while
            // MoreChildren below appends with false.
            tree.SelectedNodeChanged += (text, children, parent) => list.AddItems(children ?? new object[0], parent, true);
            tree.BeginGetChildren += (text, parent) => list.AddItems(new object[0], parent, true);
            tree.MoreChildren += (children, parent) => list.AddItems(children, parent, false);
            // The closure sets the local flag that the Pump at the end waits on, so the method
            // returns only after the whole listing has arrived.
            tree.EndGetChildren += parent => done = true;
            Assert.True(tree.Initialize());
            Assert.True(tree.Load());
            TreeNode node = null;
            TreeNodeCollection nodes = tree.Nodes;
            // Each Expand loads that node's children, and the next name is searched only under
            // them; for example "MEDIA1", "news", "2024" ends on the 2024 folder.
            foreach (string text in path)
            {
                node = FindNode(nodes, text);
                Assert.NotNull(node);
                node.Expand();
                nodes = node.Nodes;
            }
            // Selecting the last node is what raises SelectedNodeChanged and the child-loading
            // events wired above.
            tree.SelectedNode = node;
            Assert.True(Pump(() => done));
            return list;
        }

        [Fact]
        public void TheExploreTreeLoadsDomainsDevicesAndFolders()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (ExploreTree tree = new ExploreTree())
                {
                    Assert.True(tree.Initialize());
                    Assert.True(tree.Load());
                    TreeNode device = FindNode(tree.Nodes, "MEDIA1");
                    Assert.NotNull(device);
                    // Device nodes carry an Identity in Tag, while folder nodes carry an
                    // AssetInfo, as the 2024 check below shows.
                    Assert.Equal("MEDIA1", ((Identity)device.Tag).Name);
                    device.Expand();
                    TreeNode news = FindNode(device.Nodes, "news");
                    Assert.NotNull(news);
                    news.Expand();
                    TreeNode year = FindNode(news.Nodes, "2024");
                    Assert.NotNull(year);
                    Assert.Equal("news/2024", ((AssetInfo)year.Tag).URI.Location);

                    // A renamed folder's explored subfolders move with it.
                    URI newsUri = ((AssetInfo)news.Tag).URI;
                    // Only the location changes, from news to newsRenamed; domain, device, asset
                    // ID and registered type are kept.
                    URI renamed = new URI(newsUri.Domain, newsUri.Device, "newsRenamed", newsUri.AssetID, newsUri.RegisteredType);
                    AssetManagerService.GetInstance().Rename(newsUri, renamed);
                    try
                    {
                        // The already-loaded 2024 node updates both its URI location and its Name,
                        // which is the URL string.
                        Assert.Equal("newsRenamed/2024", ((AssetInfo)year.Tag).URI.Location);
                        Assert.Equal(((AssetInfo)year.Tag).URI.URL.ToString(), year.Name);
                    }
                    finally
                    {
                        // The rename is undone even on failure, since the other tests navigate
                        // MEDIA1/news/2024.
                        AssetManagerService.GetInstance().Rename(renamed, newsUri);
                    }
                    tree.Cleanup();
                }
            });
        }

        [Fact]
        public void TheAssetListShowsAFoldersAssetsWithColumnsSortingAndTheColumnChooser()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (ExploreTree tree = new ExploreTree())
                using (AssetList list = ExploreFolder(tree, "MEDIA1", "news", "2024"))
                {
                    List<string> names = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    Assert.Contains("FloodValley", names);
                    Assert.Contains("MarketFire", names);
                    Assert.True(list.Columns.ContainsKey("Name"));
                    Assert.True(list.Columns.ContainsKey("Duration"));
                    Assert.Equal("news/2024", list.ContainerURI.Location);

                    int nameColumn = list.Columns.IndexOfKey("Name");
                    // Takes the column index, not its key, so the index is looked up by name
                    // first.
                    list.SetSortColumn(nameColumn, SortOrder.Descending);
                    List<string> sorted = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    // The shown order must equal itself sorted descending under the current
                    // culture, so the list was actually reordered.
                    Assert.Equal(sorted.OrderByDescending(n => n, StringComparer.CurrentCulture).ToList(), sorted);
                    int column;
                    SortOrder order;
                    Assert.True(list.GetSortColumn(out column, out order));
                    Assert.Equal(SortOrder.Descending, order);

                    ContextMenuStrip menu = new ContextMenuStrip();
                    list.AppendColumnChooserSubMenu(menu);
                    ToolStripMenuItem chooser = (ToolStripMenuItem)Assert.Single(menu.Items.Cast<ToolStripItem>());
                    // An unchecked, enabled entry is a column not yet shown; the first such one is
                    // switched on.
                    ToolStripMenuItem unused = chooser.DropDownItems.OfType<ToolStripMenuItem>().First(i => !i.Checked && i.Enabled);
                    Click(unused);
                    // The chosen column has to appear both in the live list and in GetSettings, so
                    // the choice reaches the saved settings as well.
                    Assert.True(list.Columns.ContainsKey(unused.Name));
                    Assert.Contains(unused.Name, list.GetSettings().Columns.Select(c => c.Name));
                    tree.Cleanup();
                }
            });
        }

        [Fact]
        public void GroupsAreCreatedRenamedFilledAndRemovedThroughTheSettingsServer()
        {
            GroupsManager groups = GroupsManager.GetInstance();
            // A unique name keeps repeated runs apart from groups already stored on the settings
            // server.
            string name = "SharedUiTests " + Guid.NewGuid().ToString("N");
            // A stored group's member can go before its contents have been decoded.
            PhysicalGroup stored = new PhysicalGroup("stored", Group.GroupLevel.Transient, new List<URI> { Flood }, Guid.NewGuid());
            // The member is removed right after construction, with nothing decoded yet, and the
            // contents must then be empty.
            stored.Remove(Flood);
            Assert.Empty(stored.GetSymbolicContents());
            SharedServicesHost.OnUiThread(() =>
            {
                groups.Deserialize();
                // Armed before AddNewGroup, which shows the modal dialog; Local level makes the
                // group one that Serialize stores and the next Deserialize reads back.
                AnswerNext<NewGroupDialog>(dialog => { dialog.GroupName = name; dialog.Level = Group.GroupLevel.Local; dialog.DialogResult = DialogResult.OK; });
                Group group = groups.AddNewGroup(false, true);
                Assert.IsType<PhysicalGroup>(group);
                groups.AddToExistingGroup(name, new object[] { new AssetInfo(Flood) });
                groups.RenameGroup(group, name + " renamed");
                // Saves the groups to the settings server; the restart below proves the rename and
                // the member were stored.
                groups.Serialize();
            });

            // the services start again and read the groups back from the settings server
            SharedServicesHost.Stop();
            SharedServicesHost.Start(StandInServer.Address);
            SharedServicesHost.OnUiThread(() =>
            {
                groups.Deserialize();
                // The old name must be gone after reloading, so the rename was persisted rather
                // than stored as a second group.
                Assert.Null(groups.FindGroup(name));
                Group reloaded = groups.FindGroup(name + " renamed");
                Assert.NotNull(reloaded);
                Assert.Equal(Flood.ToString(), Assert.Single(reloaded.GetSymbolicContents()).ToString());
                // an asset moved, then deleted, on the server is moved and gone in the stored group too, not only in memory
                URI moved = new URI("NEWSROOM", "MEDIA1", "news", "FloodValley", NewsAssets.MasterClipRegisteredType);
                groups.GroupsManager_AssetEvent(new AssetEvent(AssetEvent.AssetEventType.Renamed, moved) { OldUri = Flood });
                // LoadState rereads the stored state, so the check below sees the server copy and
                // not only the in-memory group.
                groups.LoadState();
                Assert.Equal(moved.ToString(), Assert.Single(groups.FindGroup(name + " renamed").GetSymbolicContents()).ToString());
                groups.GroupsManager_AssetEvent(new AssetEvent(AssetEvent.AssetEventType.Deleted, moved));
                groups.LoadState();
                reloaded = groups.FindGroup(name + " renamed");
                Assert.Empty(reloaded.GetSymbolicContents());
                // Enter at the delete prompt clicks the focused default button, No
                AnswerNext<Form>(box => ((IButtonControl)box.ActiveControl).PerformClick());
                groups.RemoveGroup(reloaded);
                // Answering No leaves the group in place; it is still the same instance.
                Assert.Same(reloaded, groups.FindGroup(name + " renamed"));
                AnswerNext<Form>(box => box.DialogResult = DialogResult.Yes);
                groups.RemoveGroup(reloaded);
                // Persists the removal; the next restart verifies that Deserialize no longer finds
                // the group.
                groups.Serialize();
            });
            SharedServicesHost.Stop();
            SharedServicesHost.Start(StandInServer.Address);
            SharedServicesHost.OnUiThread(() =>
            {
                groups.Deserialize();
                Assert.Null(groups.FindGroup(name + " renamed"));
                // Saves the reloaded state again after the final check.
                groups.Serialize();
            });
        }

        [Fact]
        public void TheAssetContextMenusOfferTheirActionsWithLicenceGatedOnesDisabled()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                PhysicalAssetActionMenu physical = new PhysicalAssetActionMenu(true, true, false);
                physical.SetAssets(new[] { AssetManagerService.GetInstance().GetAssetInfo(Flood) });
                // Items are keyed by their text, which assumes no two non-separator items share
                // one.
                Dictionary<string, ToolStripItem> items = physical.ToolStripItems.Where(i => !(i is ToolStripSeparator)).ToDictionary(i => i.Text);
                // Looked up through the resource strings, so the checks hold whatever UI language
                // the resources give.
                Assert.True(items[Resources("AssetActionMenu_Copy")].Enabled);
                Assert.True(items[Resources("AssetActionMenu_Synchronize")].Enabled);
                Assert.False(items[Resources("AssetActionMenu_Rename")].Enabled);
                Assert.False(items[Resources("AssetActionMenu_DeletePhysical")].Enabled);
                Assert.False(items[Resources("AssetActionMenu_CopyTo")].Enabled);
                Assert.False(items[Resources("AssetActionMenu_MoveTo")].Enabled);
                // Separators have None substituted for them, so every other item must carry a
                // MenuGroups value in Tag.
                Assert.All(physical.ToolStripItems, i => Assert.IsType<MenuGroups>(i is ToolStripSeparator ? MenuGroups.None : i.Tag));
                // GetToolStripItems filters by group, and each item it returns must be tagged
                // Edit.
                Assert.All(AssetActionMenu.GetToolStripItems(physical.ToolStripItems, MenuGroups.Edit), i => Assert.Equal(MenuGroups.Edit, i.Tag));

                LogicalAsset flood = MetadataService.GetInstance().QueryLogicalAssets(Search("flood")).First(a => a.Name == "Flood in the valley");
                LogicalAssetActionMenu logical = new LogicalAssetActionMenu(false, false, true);
                logical.SetAssets(new[] { flood });
                LogicalAsset detailsOf = null;
                LogicalAssetDetailsHandler details = asset => detailsOf = asset;
                // The event is static and outlives this test, so it is removed in the finally
                // block below.
                AssetActionMenu.OnLogicalAssetDetails += details;
                try
                {
                    items = logical.ToolStripItems.Where(i => !(i is ToolStripSeparator)).ToDictionary(i => i.Text);
                    Assert.False(items[Resources("AssetActionMenu_DeleteLogical")].Enabled);
                    Assert.False(items[Resources("AssetActionMenu_Rename")].Enabled);
                    // Clicking Details must hand this exact asset to the static handler.
                    items[Resources("AssetActionMenu_Details")].PerformClick();
                    Assert.Same(flood, detailsOf);
                }
                finally
                {
                    AssetActionMenu.OnLogicalAssetDetails -= details;
                }
            });
        }

        [Fact]
        public void SelectedAssetsAreCopiedToTheClipboard()
        {
            // Passed as a method group so the clipboard work also runs through OnUiThread.
            SharedServicesHost.OnUiThread(CopyToTheClipboard);
        }

        private static void CopyToTheClipboard()
        {
            using (ExploreTree tree = new ExploreTree())
            using (AssetList list = ExploreFolder(tree, "MEDIA1", "news", "2024"))
            {
                ListViewItem floodItem = list.Items.Cast<ListViewItem>().First(i => i.Text == "FloodValley");
                floodItem.Selected = true;
                ToolStripItem copy = list.GetApplicationMenuItems(MenuGroups.Edit).First(i => i.Text == Resources("AssetActionMenu_Copy"));
                copy.PerformClick();
                IDataObject data = Clipboard.GetDataObject();
                // URIs are stored under a format named after the URI[] type, alongside a
                // plain-text form checked next.
                URI[] uris = (URI[])data.GetData(typeof(URI[]).ToString());
                Assert.Equal(Flood.ToString(), Assert.Single(uris).ToString());
                Assert.Contains("FloodValley", data.GetData(DataFormats.Text).ToString());
                tree.Cleanup();
            }
        }

        [Fact]
        public void RenameIsBehindTheLicenceCheckAndNewFolderAndRenameReachTheListAndTheCollections()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                // The refusing licence server leaves the user without the Editor role.
                AssetInfo marathon = AssetManagerService.GetInstance().GetAssetInfo(new URI("NEWSROOM", "MEDIA1", "sport", "MarathonStart", NewsAssets.MasterClipRegisteredType));
                // Rename checks the Editor role before doing anything, and the refusing licence
                // server makes it throw with this message.
                Assert.Equal("Insufficient privileges", Assert.Throws<Exception>(() => AssetAction.Rename(marathon)).Message);

                GroupsManager groups = GroupsManager.GetInstance();
                groups.Deserialize();
                using (ExploreTree tree = new ExploreTree())
                using (AssetList list = ExploreFolder(tree, "MEDIA1", "sport"))
                {
                    // new folder: the action asks for the name and creates it; the list shows it
                    string folder = "UiTests" + Guid.NewGuid().ToString("N").Substring(0, 8);
                    // After ExploreFolder, the tree's selected node is the sport folder, and its
                    // Tag is the parent for the new folder.
                    AssetInfo sport = (AssetInfo)tree.SelectedNode.Tag;
                    AnswerNext<RenameAssetDlg>(dialog => { dialog.Name = folder; dialog.DialogResult = DialogResult.OK; });
                    AssetAction.NewFolder(sport);
                    // The new row's text ends with the folder name, and it arrives asynchronously,
                    // so the check waits for it.
                    Assert.True(Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text.EndsWith(folder))));

                    // rename, as AssetAction does it behind the check: the list row and the
                    // collection follow the asset to its new name
                    string groupName = "SharedUiTests " + Guid.NewGuid().ToString("N");
                    // Transient level: this group exists only for the test and is removed in the
                    // finally block.
                    AnswerNext<NewGroupDialog>(dialog => { dialog.GroupName = groupName; dialog.Level = Group.GroupLevel.Transient; dialog.DialogResult = DialogResult.OK; });
                    Group group = groups.AddNewGroup(false, true);
                    groups.AddContent(group, new object[] { marathon });
                    URI renamed = new URI("NEWSROOM", "MEDIA1", "sport", "MarathonRenamed", marathon.URI.RegisteredType);
                    // Renamed straight on the asset manager, past the licence check that blocked
                    // AssetAction.Rename above.
                    AssetManagerService.GetInstance().Rename(marathon.URI, renamed);
                    try
                    {
                        // List rows are keyed by URI string, so the row is replaced by one under
                        // the new key, not left under the old one.
                        Assert.True(Pump(() => list.Items.ContainsKey(renamed.ToString())));
                        Assert.False(list.Items.ContainsKey(marathon.URI.ToString()));
                        Assert.True(Pump(() => group.Contains(renamed)));
                    }
                    finally
                    {
                        AssetManagerService.GetInstance().Rename(renamed, marathon.URI);
                        // The folder is addressed by its location sport/name with an empty asset
                        // ID and the parent's registered type.
                        AssetManagerService.GetInstance().Delete(new URI("NEWSROOM", "MEDIA1", "sport/" + folder, "", sport.URI.RegisteredType));
                        groups.RemoveGroup(group);
                        groups.Serialize();
                        tree.Cleanup();
                    }
                }
            });
        }

        /// <summary>A user's click on a menu item as its menu reports it (ItemClicked).</summary>
        private static void Click(ToolStripItem item)
        {
            // Invokes ToolStrip's protected OnItemClicked through reflection on the item's owning
            // strip, raising ItemClicked as a real click does.
            typeof(ToolStrip).GetMethod("OnItemClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(item.Owner, new object[] { new ToolStripItemClickedEventArgs(item) });
        }

        private static ExtendedSearchCriteria Search(string text)
        {
            SearchCriteria criteria = new SearchCriteria();
            // Caps the query at 50 results; the flood test then takes the first asset with the
            // expected name.
            criteria.MaxResults = 50;
            criteria.Terms = new[] { new SearchTerm(text) };
            return new ExtendedSearchCriteria(criteria, QueryProviderType.LocalDatabase, URI.LocalDomain, null, "");
        }

        /// <summary>The shared resource string (the resources class is internal to the shared part).</summary>
        private static string Resources(string name)
        {
            // A missing name makes GetString return null, which then fails the menu lookups that
            // use it.
            return new System.Resources.ResourceManager("Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources",
                typeof(AssetList).Assembly).GetString(name);
        }
    }
}
