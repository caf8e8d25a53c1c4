using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.AssetDetails;
using Minerex.MediaFrame.MAMUIPlugins.AssetList;
using Minerex.MediaFrame.MAMUIPlugins.Explore;
using Minerex.MediaFrame.MAMUIPlugins.Group;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIController;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.Search;

namespace MAMUIHost
{
    /// <summary>
    /// The main window, as a host builds it: Explore, Collections and Search on the left, the
    /// asset list and the asset details beside them, all joined through the MAMUI controller,
    /// which connects to the server when the window is shown. The Actions menu holds the items
    /// of the active pane; the status bar shows the initialization status.
    /// </summary>
    public class MainForm : Form
    {
        private MAMUIController m_controller;
        private string m_serverAddress;
        private ToolStripStatusLabel m_statusLabel;
        private ToolStripStatusLabel m_jobsLabel;
        private StatusStrip m_statusStrip;
        private ToolStripMenuItem m_actions;
        private TabControl m_panes;
        public readonly ExploreView Explore = new ExploreView();
        public readonly GroupView Collections = new GroupView();
        public readonly SearchControl Search = new SearchControl();
        public readonly AssetListView AssetList = new AssetListView();
        public readonly AssetDetailsView Details = new AssetDetailsView();

        public MAMUIController Controller
        {
            get { return m_controller; }
        }

        public MainForm(string serverAddress)
        {
            m_serverAddress = serverAddress;
            Text = "MAMUI Host";
            ClientSize = new Size(1200, 820);

            m_statusStrip = new StatusStrip();
            m_statusLabel = new ToolStripStatusLabel();
            m_statusLabel.Spring = true;
            m_statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_jobsLabel = new ToolStripStatusLabel();
            m_statusStrip.Items.AddRange(new ToolStripItem[] { m_statusLabel, m_jobsLabel });

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Server Address...", null, delegate { m_controller.ShowMediaFrameServerAddressEditDialog(); });
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("E&xit", null, delegate { Close(); });
            ToolStripMenuItem mediaFrame = new ToolStripMenuItem("&MediaFrame");
            mediaFrame.DropDownItems.Add("&Status...", null, delegate { m_controller.ShowMediaFrameStatusDialog(); });
            mediaFrame.DropDownItems.Add("&Transfer Options...", null, delegate { m_controller.ShowTransferOptionsDialog(); });
            mediaFrame.DropDownItems.Add("Transfer &Jobs...", null, delegate { ShowJobCounts(); });
            m_actions = new ToolStripMenuItem("&Actions");
            menu.Items.AddRange(new ToolStripItem[] { file, mediaFrame, m_actions });

            // Explore, Collections and Search share the left side; picking one shows its list.
            m_panes = new TabControl();
            m_panes.Dock = DockStyle.Fill;
            AddPane(AssetListName.Explore, Explore);
            AddPane(AssetListName.Collections, Collections);
            AddPane(AssetListName.Search, Search);
            m_panes.SelectedIndexChanged += delegate { m_controller.SetActiveAssetList((AssetListName)m_panes.SelectedTab.Tag); };
            SplitContainer right = new SplitContainer();
            right.Dock = DockStyle.Fill;
            right.Orientation = Orientation.Horizontal;
            right.Size = new Size(ClientSize.Width - 320, ClientSize.Height);
            right.SplitterDistance = 260;
            AssetList.Dock = DockStyle.Fill;
            Details.Dock = DockStyle.Fill;
            right.Panel1.Controls.Add(AssetList);
            right.Panel2.Controls.Add(Details);
            SplitContainer main = new SplitContainer();
            main.Dock = DockStyle.Fill;
            main.Size = ClientSize;
            main.FixedPanel = FixedPanel.Panel1;
            main.SplitterDistance = 320;
            main.Panel1.Controls.Add(m_panes);
            main.Panel2.Controls.Add(right);

            Controls.Add(main);
            Controls.Add(m_statusStrip);
            Controls.Add(menu);
            MainMenuStrip = menu;

            // Created on the UI thread, after the first control: the services post their
            // notifications to this thread's synchronization context.
            m_controller = new MAMUIController();
            m_controller.AddAssetListControl(AssetList);
            m_controller.AddExploreControl(Explore);
            m_controller.AddGroupControl(Collections);
            m_controller.AddSearchControl(Search);
            m_controller.AddAssetDetailViewsController(Details);
            m_controller.OnInitStatusChange += Report;
            m_controller.OnMenuChange += UpdateActions;
            // Explore synchronized to an asset: its pane comes to the front.
            m_controller.OnSynchronize += delegate { m_panes.SelectedIndex = 0; };
        }

        private void AddPane(AssetListName name, Control pane)
        {
            TabPage page = new TabPage(name.ToString());
            page.Tag = name;
            pane.Dock = DockStyle.Fill;
            page.Controls.Add(pane);
            m_panes.TabPages.Add(page);
        }

        /// <summary>The items the active pane offers.</summary>
        private void UpdateActions()
        {
            m_actions.DropDownItems.Clear();
            m_actions.DropDownItems.AddRange(m_controller.GetMenuItems(m_controller.GetMenuGroups()));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Connect(m_serverAddress);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_controller.Cleanup();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Sets the address (checked) and initializes the services and plug-ins; the window stays
        /// usable, but unconnected, when the address is refused.
        /// </summary>
        public bool Connect(string address)
        {
            Report("Server address: " + address);
            if (!m_controller.SetMediaFrameServerAddress(address))
            {
                Report("Not connected");
                MessageBox.Show(this, string.Format("The server {0} cannot be reached. The address was not changed.", address), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Browsing needs no licence; every other role is leased from the licence server.
            m_controller.SetUnlicensedRoles_com(new MediaFrame_Role[] { MediaFrame_Role.BrowseView });
            bool init = m_controller.Initialize();
            m_jobsLabel.Text = "Active transfer jobs: " + m_controller.GetCurrentUserActiveTransferJobCount();
            Report(init ? "Connected to " + address : "Connected to " + address + ", but not everything started");
            return init;
        }

        private void ShowJobCounts()
        {
            MessageBox.Show(this, "Your active transfer jobs: " + m_controller.GetCurrentUserActiveTransferJobCount()
                + "\nAll users' active transfer jobs: " + m_controller.GetAllActiveTransferJobCount(), "Transfer Jobs");
        }

        /// <summary>
        /// Initialize blocks this thread, so each line is painted at once.
        /// </summary>
        private void Report(string status)
        {
            m_statusLabel.Text = status;
            m_statusStrip.Refresh();
        }
    }
}
