using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;

namespace MAMUIHost
{
    /// <summary>
    /// The main window: connects the services controller to the server when shown, lists the
    /// initialization status, and offers the controller's dialogs and counts in its menu.
    /// </summary>
    public class MainForm : Form
    {
        private MediaFrameServicesController m_controller;
        private string m_serverAddress;
        private ListBox m_initLog;
        private ToolStripStatusLabel m_statusLabel;
        private ToolStripStatusLabel m_jobsLabel;
        private StatusStrip m_statusStrip;

        public MainForm(string serverAddress)
        {
            m_serverAddress = serverAddress;
            Text = "MAMUI Host";
            ClientSize = new Size(800, 500);

            m_initLog = new ListBox();
            m_initLog.Dock = DockStyle.Fill;
            m_initLog.IntegralHeight = false;

            m_statusStrip = new StatusStrip();
            m_statusLabel = new ToolStripStatusLabel();
            m_statusLabel.Spring = true;
            m_statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_jobsLabel = new ToolStripStatusLabel();
            m_statusStrip.Items.AddRange(new ToolStripItem[] { m_statusLabel, m_jobsLabel });

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Server Address...", null, delegate { ChangeServerAddress(); });
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("E&xit", null, delegate { Close(); });
            ToolStripMenuItem mediaFrame = new ToolStripMenuItem("&MediaFrame");
            mediaFrame.DropDownItems.Add("&Status...", null, delegate { m_controller.ShowMediaFrameStatusDialog(); });
            mediaFrame.DropDownItems.Add("&Transfer Options...", null, delegate { m_controller.ShowTransferOptionsDialog(); });
            mediaFrame.DropDownItems.Add("Transfer &Jobs...", null, delegate { ShowJobCounts(); });
            mediaFrame.DropDownItems.Add("&Roles...", null, delegate { ShowRoles(); });
            menu.Items.AddRange(new ToolStripItem[] { file, mediaFrame });

            Controls.Add(m_initLog);
            Controls.Add(m_statusStrip);
            Controls.Add(menu);
            MainMenuStrip = menu;

            // Created on the UI thread, after the first control: the services post their
            // notifications to this thread's synchronization context.
            m_controller = new MediaFrameServicesController();
            m_controller.InitStatusChanged += delegate(string status) { Report(status); };
            m_controller.InitError += delegate(MediaFrame_Service service, string description) { Report(description); };
            m_controller.ActiveTransferJobsCountChanged += delegate(int count) { m_jobsLabel.Text = "Active transfer jobs: " + count; };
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
        /// Sets the address (checked) and initializes the services; the window stays usable, but
        /// unconnected, when the address is refused.
        /// </summary>
        private bool Connect(string address)
        {
            Report("Server address: " + address);
            SetAddress_Result result = m_controller.SetServerAddress(address, true, 30000);
            if (result != SetAddress_Result.Success_AddressVerified)
            {
                Report("Not connected: " + result);
                MessageBox.Show(this, Refusal(address, result == SetAddress_Result.Error_NoAsk_AddressNotSet), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            m_serverAddress = address;

            // Browsing needs no licence; every other role is leased from the licence server.
            m_controller.SetUnlicensedRoles(new MediaFrame_Role[] { MediaFrame_Role.BrowseView });
            Initialize_Result init = m_controller.InitializeServices();
            Report("Licensed roles: " + RoleList(m_controller.GetUserAssignedLicensedRoles()));
            m_jobsLabel.Text = "Active transfer jobs: " + m_controller.GetCurrentUserActiveTransferJobCount();
            Report(init == Initialize_Result.Success ? "Connected to " + m_controller.GetServerAddress()
                : "Connected to " + m_controller.GetServerAddress() + ", but not every service started (" + init + ")");
            return true;
        }

        /// <summary>
        /// The address can only change while the services are stopped: a new one is checked
        /// first, and a refused one leaves the connection as it is.
        /// </summary>
        private void ChangeServerAddress()
        {
            string address;
            using (ServerAddressDialog dlg = new ServerAddressDialog())
            {
                dlg.ServerAddress = m_serverAddress;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                address = dlg.ServerAddress;
            }
            if (address.Length == 0 || address == m_serverAddress && m_controller.IsControllerInitialized())
                return;

            CheckAddress_Result check = m_controller.CheckServerAddress(address);
            if (check != CheckAddress_Result.GoodAddress_HasAsk)
            {
                Report("Address refused: " + address + " (" + check + ")");
                MessageBox.Show(this, Refusal(address, check == CheckAddress_Result.BadAddress_GoodPing_NoAsk), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_controller.Cleanup();
            Connect(address);
        }

        private void ShowJobCounts()
        {
            MessageBox.Show(this, "Your active transfer jobs: " + m_controller.GetCurrentUserActiveTransferJobCount()
                + "\nAll users' active transfer jobs: " + m_controller.GetAllActiveTransferJobCount(), "Transfer Jobs");
        }

        private void ShowRoles()
        {
            MessageBox.Show(this, "Assigned roles: " + RoleList(m_controller.GetUserAssignedRoles())
                + "\nLicensed roles: " + RoleList(m_controller.GetUserAssignedLicensedRoles()), "Roles");
        }

        private static string Refusal(string address, bool answersWithoutServer)
        {
            return answersWithoutServer
                ? string.Format("{0} answers, but no MediaFrame server runs there. The address was not changed.", address)
                : string.Format("The server {0} cannot be reached. The address was not changed.", address);
        }

        /// <summary>
        /// The controller returns a single None for no roles.
        /// </summary>
        private static string RoleList(MediaFrame_Role[] roles)
        {
            string list = string.Join(", ", Array.ConvertAll(Array.FindAll(roles, r => r != MediaFrame_Role.None), r => r.ToString()));
            return list.Length > 0 ? list : "none";
        }

        /// <summary>
        /// InitializeServices blocks this thread, so each line is painted at once.
        /// </summary>
        private void Report(string status)
        {
            m_statusLabel.Text = status;
            m_initLog.TopIndex = m_initLog.Items.Add(status);
            m_initLog.Refresh();
            m_statusStrip.Refresh();
        }
    }
}
