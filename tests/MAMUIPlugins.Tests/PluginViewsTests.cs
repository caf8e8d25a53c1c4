/*
 * Drives the Explore, asset list and Collections plug-ins together in one window, acting as a user
 * through reflection and checking what the lists show. One PluginViewsHost is built per test class
 * through IClassFixture and shared by every fact, so favourites, collections and the selected
 * folder carry over from test to test, and tests that add such state remove it again. Every touch
 * of a control goes through Ui onto the UI thread that owns the form. WaitFor polls there until
 * the asynchronously filled lists settle. Part reads private fields and Raise calls protected
 * On... methods, so the code runs the paths a click, drag or edit takes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.MAMUIPlugins.AssetList;
using Minerex.MediaFrame.MAMUIPlugins.Explore;
using Minerex.MediaFrame.MAMUIPlugins.Group;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;
using Xunit;
using ListViewMode = Minerex.MediaFrame.MAMUIPlugins.AssetList.ViewMode;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// A window with the Explore, asset list and Collections plug-ins on a UI
    /// thread, after the services controller started the services, each plug-in initialized and
    /// joined as a host joins them: Explore's selection and children fill a list keyed by the
    /// location, the selected collection fills a list keyed by its name.
    /// </summary>
    public sealed class PluginViewsHost : IDisposable
    {
        private Form m_form;
        private MediaFrameServicesController m_controller;
        public ExploreView Explore;
        public AssetListView List;
        public GroupView Groups;
        /// <summary>
        /// Filled by event handlers in the order the events arrive; tests read the last entry,
        /// since earlier tests sharing the fixture may have added their own.
        /// </summary>
        public readonly List<object> Activated = new List<object>(), Synchronized = new List<object>();

        public PluginViewsHost()
        {
            // The views live on the run's one UI thread (SharedServicesHost): under Mono, a second
            // UI thread can take the X events that the first waits for, and hang it.
            new SharedServicesHost();
            // Everything below is created on the thread behind this Invoke, so the form and
            // plug-ins belong to it, and m_form.Invoke in Ui later marshals back to that same
            // thread.
            EventLoggingService.GetInstance().Invoke((Action)(() =>
            {
                m_form = new Form { Width = 1000, Height = 700 };
                m_controller = new MediaFrameServicesController();
                m_controller.SetServerAddress(StandInServer.Address, true, 30000);
                m_controller.SetUnlicensedRoles(new MediaFrame_Role[] { MediaFrame_Role.BrowseView });
                m_controller.InitializeServices();
                Explore = new ExploreView { Dock = DockStyle.Left, Width = 300 };
                Groups = new GroupView { Dock = DockStyle.Bottom, Height = 180 };
                List = new AssetListView { Dock = DockStyle.Fill };
                // WinForms docks from the end of the collection backwards: Explore, added last,
                // takes the full-height left strip first, Groups then takes the bottom of what
                // remains, and List fills the rest.
                m_form.Controls.AddRange(new Control[] { List, Groups, Explore });
                // Showing the form creates the window handles before the plug-ins are initialized
                // and their events are joined.
                m_form.Show();
                Explore.Initialize();
                Explore.Load();
                List.Initialize();
                Groups.Initialize();

                // A selection with no parent is keyed "Explore"; the selection's children go in as
                // a physical list.
                Explore.SelectionChanged += (s, e) => Show(string.IsNullOrEmpty(e.Parent) ? "Explore" : e.Parent, e.DisplayText, e.Children, AssetListType.Physical);
                // Children arrive in three steps: Begin shows an empty list for the container and
                // starts an async add, MoreChildren appends each batch with false where Show
                // passes true, and End finishes it; Open waits for IsUpdating to clear after
                // these.
                Explore.BeginGetChildren += (s, e) => { Show(e.ParentContainer, e.DisplayText, null, AssetListType.Physical); List.BeginAsyncAdd(e.ParentContainer); };
                Explore.MoreChildren += (s, e) => List.AddAssets(e.ParentContainer, null, e.Children, e.ParentContainer, false);
                Explore.EndGetChildren += (s, e) => List.EndAsyncAdd(e.ParentContainer);
                Explore.SynchronizeExploreAsset += (s, asset) => Synchronized.Add(asset);
                // The collection's key is used as both list key and caption; its Physical flag
                // picks the list type, so a logical collection "Floods" gets a Logical list keyed
                // "Floods".
                Groups.SelectionChanged += (s, e) => Show(e.SelectedItemKey, e.SelectedItemKey, e.Assets, e.Physical ? AssetListType.Physical : AssetListType.Logical);
                List.OnAssetsActivated += (key, assets) => Activated.AddRange(assets);
                List.OnNavigateUp += key => Explore.NavigateUp();
            }));
        }

        /// <summary>The plug-ins of a window that joined them itself (MAMUIHost's main window).</summary>
        internal PluginViewsHost(Form form, ExploreView explore, AssetListView list, GroupView groups)
        {
            // No controller is set here and no handlers are joined, so Activated and Synchronized
            // stay empty and Dispose only closes the form.
            m_form = form;
            Explore = explore;
            List = list;
            Groups = groups;
        }

        private void Show(string key, string text, object[] assets, AssetListType type)
        {
            // A list is created only the first time a key is seen, so selecting the same folder or
            // collection again reuses its list instead of adding a duplicate key.
            if (key != null && List.GetList(key) == null)
                List.AddList(key, text, type == AssetListType.Physical, type);
            // A null key sends the assets to the list keyed "", which an AssetListView starts with
            // as its current list.
            List.AddAssets(key ?? "", text, assets, key, true);
            List.CurrentList = key ?? "";
        }

        public T Ui<T>(Func<T> call)
        {
            // Control.Invoke blocks until the call has run on the UI thread and rethrows its
            // exception here, so an Assert failing inside a Ui call fails the test.
            return (T)m_form.Invoke(call);
        }

        public void Ui(Action call)
        {
            m_form.Invoke(call);
        }

        public void WaitFor(Func<bool> condition)
        {
            // Up to 150 polls 100 ms apart, about 15 seconds; the condition itself runs on the UI
            // thread each time, and the final Assert turns a timeout into a test failure.
            for (int i = 0; i < 150 && !Ui(condition); i++)
                Thread.Sleep(100);
            Assert.True(Ui(condition));
        }

        public static T Part<T>(object control, string field)
        {
            // GetField with NonPublic | Instance finds only private fields declared on the
            // control's runtime type itself, not those of its base classes; an unknown name makes
            // GetValue throw NullReferenceException.
            return (T)control.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        /// <summary>What the window system raises on a user's gesture (a protected On... method).</summary>
        public static void Raise(object control, Type declaring, string method, object args)
        {
            // The method is looked up on the declaring type because that is where the protected
            // method lives; reflection still dispatches virtually, so an override in the plug-in's
            // own control runs.
            declaring.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }

        public TreeView Tree { get { return Part<TreeView>(Explore, "m_exploreTree"); } }

        /// <summary>Selects the tree node with the text, as a click on it does.</summary>
        public void Select(string text)
        {
            Ui(() =>
            {
                TreeNode node = Find(Tree.Nodes, text);
                // Moving the selection to the parent first makes the final assignment a real
                // change, so re-selecting the current node still raises the tree's selection
                // events.
                if (Tree.SelectedNode == node)
                    Tree.SelectedNode = node.Parent;
                Tree.SelectedNode = node;
            });
        }

        /// <summary>Looks for the node level by level, expanding (exploring) each node on the way as a user does.</summary>
        public static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            // Each level is searched before any child level, and the first match wins, so with
            // duplicate texts the shallowest, earliest node is picked.
            foreach (TreeNode node in nodes)
                if (node.Text == text)
                    return node;
            foreach (TreeNode node in nodes)
            {
                // Every node visited is expanded, even on a branch that turns out not to hold the
                // text, so a search leaves the nodes on its way expanded.
                node.Expand();
                TreeNode found = Find(node.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Null when no list exists for the current key.
        /// </summary>
        public AssetList Current { get { return Ui(() => List.GetList(List.CurrentList)); } }

        public string[] Names(ListView list)
        {
            // Item texts in display order, which the sort test compares.
            return Ui(() => { List<string> names = new List<string>(); foreach (ListViewItem item in list.Items) names.Add(item.Text); return names.ToArray(); });
        }

        /// <summary>Selects the folder and waits for its assets in the list.</summary>
        public AssetList Open(string folder)
        {
            Select(folder);
            // The current key must contain the escaped folder name followed by "/", e.g. "2024/"
            // or "Evening%20news/"; Contains also accepts keys of locations below that folder.
            WaitFor(() => List.GetList(List.CurrentList) != null && List.CurrentList.Contains(Uri.EscapeDataString(folder) + "/")
                && !List.GetList(List.CurrentList).IsUpdating);
            return Current;
        }

        /// <summary>Creates a physical collection through the New button and its dialog.</summary>
        public ListView Create(string name)
        {
            ListView groups = Part<ListView>(Groups, "m_groupList");
            // Queued with BeginInvoke, so this Ui call returns before the click runs and the test
            // thread is free to find and fill the dialog the click opens.
            Ui(() => Groups.BeginInvoke((MethodInvoker)Part<ToolStripButton>(Groups, "m_captionCreate").PerformClick));
            NewGroupDialog dialog = null;
            // OpenForms is copied into an array on the UI thread and the first NewGroupDialog
            // among the open forms is taken.
            WaitFor(() => (dialog = Array.Find(new List<Form>(OpenForms()).ToArray(), f => f is NewGroupDialog) as NewGroupDialog) != null);
            // Setting DialogResult on a form shown as a dialog closes it, which lets the click
            // handler go on and create the collection.
            Ui(() => { dialog.GroupName = name; dialog.Physical = true; dialog.Level = Group.GroupLevel.Transient; dialog.DialogResult = DialogResult.OK; });
            // The new collection's item is keyed by its name.
            WaitFor(() => groups.Items.ContainsKey(name));
            return groups;
        }

        private static IEnumerable<Form> OpenForms()
        {
            // Turns Application.OpenForms into a typed sequence the List<Form> constructor can
            // take.
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        public void Dispose()
        {
            Ui(() =>
            {
                // Null only for a host built from a window that joined its plug-ins itself; then
                // those plug-ins are left alone.
                if (m_controller != null)
                {
                    // The views are cleaned up before the controller whose services they were
                    // initialized against.
                    Explore.Cleanup();
                    List.Cleanup();
                    Groups.Cleanup();
                    m_controller.Cleanup();
                }
                m_form.Close();
            });
        }
    }

    /// <summary>
    /// xUnit runs the classes of the "StandInServer" collection one after another, never in
    /// parallel.
    /// </summary>
    [Collection("StandInServer")]
    public class PluginViewsTests : IClassFixture<PluginViewsHost>
    {
        private readonly PluginViewsHost h;
        /// <summary>
        /// The folder lists key their items by the asset's URI string, so these index list.Items
        /// directly.
        /// </summary>
        private static readonly string Flood = new URI("NEWSROOM", "MEDIA1", "news/2024", "FloodValley", NewsAssets.MasterClipRegisteredType).ToString();
        private static readonly string Council = new URI("NEWSROOM", "MEDIA1", "news/2024", "CouncilVote", NewsAssets.MasterClipRegisteredType).ToString();

        public PluginViewsTests(PluginViewsHost host)
        {
            h = host;
        }

        [Fact]
        public void AFolderAddedToTheFavouritesIsPickedThereAgain()
        {
            AssetList folder = h.Open("2024");
            ListView favourites = PluginViewsHost.Part<ListView>(h.Explore, "m_favoritesList");
            // Adds the currently selected folder, "2024", to the personal favourites through its
            // Operations menu item.
            h.Ui(() => Array.Find(h.Explore.GetMenuItems(MenuGroups.Operations), item => item.Name == "AddToPersonalFavorites").PerformClick());
            Assert.Equal(1, h.Ui(() => favourites.Items.Count));

            h.Open("2025");
            h.Ui(() => favourites.Items[0].Selected = true);
            // Compares with the key of the list opened at the start, so picking the favourite must
            // bring back that same list.
            h.WaitFor(() => h.List.CurrentList == folder.ListKey && !folder.IsUpdating);
            Assert.Equal("2024", h.Ui(() => h.Tree.SelectedNode.Text));
            Assert.Contains("FloodValley", h.Names(folder));

            // The context menu's first item removes the favourite, leaving the list empty for
            // later tests.
            h.Ui(() => ((FavoritesList)favourites).GetContextMenuItems()[0].PerformClick());
            Assert.Equal(0, h.Ui(() => favourites.Items.Count));
        }

        [Fact]
        public void SynchronizingToAnAssetSelectsItsFolderAndListsIt()
        {
            // Starts in another folder so the synchronization has to move the tree's selection.
            h.Open("sport");
            URI mayor = new URI("NEWSROOM", "MEDIA1", "news/2024/interviews", "MayorInterview", NewsAssets.MasterClipRegisteredType);
            Assert.True(h.Ui(() => h.Explore.SynchronizeAsset(mayor)));
            // Assert.Same checks the event passes on the very URI instance given to
            // SynchronizeAsset.
            Assert.Same(mayor, h.Synchronized[h.Synchronized.Count - 1]);
            Assert.Equal("interviews", h.Ui(() => h.Tree.SelectedNode.Text));
            h.WaitFor(() => h.List.GetList(h.List.CurrentList).Items.ContainsKey(mayor.ToString()));
        }

        [Fact]
        public void ExploringDownToAFolderListsItsAssetsWithColumnsAndSortsByAColumn()
        {
            AssetList list = h.Open("2024");
            // FullPath joins node texts with the tree's default backslash separator.
            Assert.Equal(@"Location Local\MEDIA1\news\2024", h.Ui(() => h.Tree.SelectedNode.FullPath));
            Assert.Equal("Name", h.Ui(() => list.Columns[0].Name));
            Assert.True(h.Ui(() => list.Columns.ContainsKey("Duration")));
            Assert.Equal("00:00:30:00", h.Ui(() => list.Items[Flood].SubItems[list.Columns["Duration"].Index].Text));

            // Expected ascending order ignores case: C, F, i, M.
            string[] ascending = { "CouncilVote", "FloodValley", "interviews", "MarketFire" };
            h.Ui(() => PluginViewsHost.Raise(list, typeof(ListView), "OnColumnClick", new ColumnClickEventArgs(0)));
            string[] first = h.Names(list);
            // The first click's direction is not assumed; the second click must give exactly the
            // reverse, and whichever run starts with "CouncilVote" must match ascending.
            h.Ui(() => PluginViewsHost.Raise(list, typeof(ListView), "OnColumnClick", new ColumnClickEventArgs(0)));
            string[] second = h.Names(list);
            Array.Reverse(second);
            Assert.Equal(first, second);
            Array.Reverse(second);
            Assert.Equal(ascending, first[0] == "CouncilVote" ? first : second);
        }

        [Fact]
        public void TheDefaultListIsCurrentBeforeAListIsShownAndAgainAfterCleanup()
        {
            // The view is created and used entirely on the UI thread.
            h.Ui(() =>
            {
                using (AssetListView view = new AssetListView())
                {
                    view.Initialize();
                    Assert.Equal("", view.CurrentList);
                    Assert.Empty(view.GetMenuItems(MenuGroups.Actions));
                    view.AddList("Bin", "Bin", false, AssetListType.Physical);
                    view.AddList("Old", "Old", false, AssetListType.Physical);
                    view.CurrentList = "Old";
                    // Removing the current list makes the default list "" current again.
                    Assert.True(view.RemoveList("Old"));
                    Assert.Equal("", view.CurrentList);
                    view.CurrentList = "Bin";
                    Assert.Equal("Bin", view.CurrentList);
                    // Cleanup also returns the view to the default list "".
                    view.Cleanup();
                    Assert.Equal("", view.CurrentList);
                }
            });
        }

        [Fact]
        public void TheDisplayModeSwitchesToThumbnailsAndBack()
        {
            AssetList list = h.Open("2024");
            // ListViewMode is the AssetList namespace's ViewMode, a type other than
            // AssetList.ViewMode read back below.
            h.Ui(() => h.List.SetThumbnailMode(list.ListKey, ListViewMode.Thumbnail));
            Assert.Equal(AssetList.ViewMode.Thumbnail, h.Ui(() => list.ThumbnailMode));
            // In thumbnail mode the list shows its thumbnail image list as its small images.
            Assert.Same(list.ThumbnailImageList, h.Ui(() => list.SmallImageList));
            h.Ui(() => h.List.SetThumbnailMode(list.ListKey, ListViewMode.Details));
            Assert.Equal(AssetList.ViewMode.Details, h.Ui(() => list.ThumbnailMode));
        }

        [Fact]
        public void TheColumnChooserHidesAndShowsAColumn()
        {
            AssetList list = h.Open("2024");
            // Fetches the chooser's menu afresh each time and raises ItemClicked for the item
            // keyed by the column name; each click toggles that column.
            Action<string> choose = key => h.Ui(() =>
            {
                ContextMenuStrip chooser = list.ColumnChooser.GetContextMenu();
                PluginViewsHost.Raise(chooser, typeof(ToolStrip), "OnItemClicked", new ToolStripItemClickedEventArgs(chooser.Items[key]));
            });
            choose("Duration");
            Assert.False(h.Ui(() => list.Columns.ContainsKey("Duration")));
            choose("Duration");
            Assert.True(h.Ui(() => list.Columns.ContainsKey("Duration")));
        }

        [Fact]
        public void ActivatingAnAssetRaisesOnAssetsActivatedWithIt()
        {
            AssetList list = h.Open("2024");
            h.Ui(() =>
            {
                // Clearing first makes Flood the only selected item, so the activation reports
                // just it.
                list.SelectedItems.Clear();
                list.Items[Flood].Selected = true;
                PluginViewsHost.Raise(list, typeof(ListView), "OnItemActivate", EventArgs.Empty);
            });
            Assert.Equal(Flood, Assert.IsType<AssetInfo>(h.Activated[h.Activated.Count - 1]).URI.ToString());
        }

        [Fact]
        public void ACollectionIsCreatedRenamedAndDeletedAndTheButtonsFollowItsSelection()
        {
            ToolStripButton delete = PluginViewsHost.Part<ToolStripButton>(h.Groups, "m_captionDelete");
            ToolStripButton refresh = PluginViewsHost.Part<ToolStripButton>(h.Groups, "m_captionRefresh");
            ListView groups = h.Create("Evening news");
            // A newly created collection is not selected, so both buttons stay disabled.
            Assert.False(h.Ui(() => delete.Enabled || refresh.Enabled));

            h.Ui(() => groups.Items["Evening news"].Selected = true);
            h.WaitFor(() => delete.Enabled && refresh.Enabled && h.List.CurrentList == "Evening news");
            // Raises the label edit a user finishes on the item, with its index and the new text,
            // renaming the group and the list key together.
            h.Ui(() => PluginViewsHost.Raise(groups, typeof(ListView), "OnAfterLabelEdit", new LabelEditEventArgs(groups.Items["Evening news"].Index, "Late news")));
            Assert.Equal("Late news", h.Ui(() => ((Group)groups.SelectedItems[0].Tag).Name));
            Assert.Equal("Late news", h.Ui(() => h.List.CurrentList));

            h.Ui(() => delete.PerformClick());
            Assert.Equal(0, h.Ui(() => groups.Items.Count));
            // Deleting through the button also drops the group from GroupsManager.
            Assert.Null(GroupsManager.GetInstance().FindGroup("Late news"));
            Assert.False(h.Ui(() => delete.Enabled || refresh.Enabled));
        }

        [Fact]
        public void AssetsAddedByMenuAndByDropAreTheContentsOfTheSelectedCollection()
        {
            AssetList folder = h.Open("2024");
            ListView groups = h.Create("Floods");
            h.Ui(() =>
            {
                folder.SelectedItems.Clear();
                folder.Items[Flood].Selected = true;
                // Each Actions submenu lists the collections; clicking the "Floods" entry adds the
                // selected Flood asset.
                foreach (ToolStripItem item in h.List.GetMenuItems(MenuGroups.Actions))
                    if (item is ToolStripMenuItem)
                        foreach (ToolStripItem group in ((ToolStripMenuItem)item).DropDownItems)
                            if (group.Text == "Floods")
                                group.PerformClick();

                // Council is dropped as an AssetInfo array onto the centre of the "Floods" item.
                DataObject data = new DataObject();
                data.SetData(typeof(AssetInfo[]), new AssetInfo[] { (AssetInfo)folder.Items[Council].Tag });
                System.Drawing.Rectangle target = groups.Items["Floods"].Bounds;
                // DragEventArgs takes screen coordinates, so the item's client-area centre is
                // converted with PointToScreen.
                System.Drawing.Point at = groups.PointToScreen(new System.Drawing.Point(target.X + target.Width / 2, target.Y + target.Height / 2));
                PluginViewsHost.Raise(groups, typeof(Control), "OnDragDrop", new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                groups.Items["Floods"].Selected = true;
            });
            h.WaitFor(() => h.List.CurrentList == "Floods");
            string[] contents = h.Names(h.Current);
            // Sorted because the order of the collection's contents is not checked.
            Array.Sort(contents);
            Assert.Equal(new[] { "CouncilVote", "FloodValley" }, contents);

            // Removed so later tests sharing the fixture do not see this collection.
            h.Ui(() => GroupsManager.GetInstance().RemoveGroup(GroupsManager.GetInstance().FindGroup("Floods")));
        }
    }
}
