/*
 * Standalone host window for the clip player and metadata view. The constructor only builds the
 * view, routes its events to the status bar and builds the Asset menu. Services and loading wait
 * until OnShown, which checks the address, sets the unlicensed roles and the address, starts the
 * services, initializes the view and loads the asset, in that order. On close the view is cleaned
 * up before the controller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;

namespace MAMUIHost
{
    /// <summary>
    /// The window for "clipplayerandmetadata &lt;asset urn&gt;": hosts ClipPlayerAndMetadataView
    /// on its own, as an outside host does. The view takes no server address, so the host checks
    /// and sets it on the services controller and starts the services, then calls
    /// Initialize(), LoadLogicalAsset(asset) and the view's calls from the Asset menu. The view's
    /// keyword and metadata events are shown in the status bar.
    /// </summary>
    public class ClipPlayerAndMetadataForm : WrapperForm
    {
        /// <summary>
        /// The form creates this controller and owns it; it is cleaned up when the form closes.
        /// </summary>
        private MediaFrameServicesController m_controller = new MediaFrameServicesController();
        private ClipPlayerAndMetadataView m_view;
        private string m_serverAddress;
        private string m_asset;

        public ClipPlayerAndMetadataForm(string serverAddress, string asset)
            : base("MAMUI Host - Clip Player and Metadata View", new Size(1200, 800))
        {
            m_serverAddress = serverAddress;
            m_asset = asset;

            m_view = new ClipPlayerAndMetadataView();
            // Every handler overwrites the same status label, so only the latest event stays
            // visible.
            m_view.KeywordsLoaded += delegate(string[] guids, string[] descriptions, long[] starts, long[] durations, int size) { m_statusLabel.Text = size + " keywords loaded"; };
            m_view.KeywordAdded += delegate(string guid, string description, long start, long duration) { m_statusLabel.Text = "Keyword added: " + description; };
            m_view.KeywordSelected += delegate(string guid) { m_statusLabel.Text = "Keyword selected: " + guid; };
            m_view.MetadataChanged += delegate(string guid, string name, string description) { m_statusLabel.Text = "Metadata changed: " + name; };
            m_view.MediaReloaded += delegate { m_statusLabel.Text = "Media reloaded"; };

            ToolStripMenuItem assetMenu = new ToolStripMenuItem("&Asset");
            // Shows "No position" when the call returns false; pos and tc are shown only when it
            // returns true.
            assetMenu.DropDownItems.Add("&Position", null, delegate { long pos; string tc; m_statusLabel.Text = m_view.GetCurrentPositionTimeCode(out pos, out tc) ? "Position: " + pos + " (" + tc + ")" : "No position"; });
            assetMenu.DropDownItems.Add("Add &Keyword at the Marks...", null, delegate { AddKeyword(); });
            // The sign of the rate sets the direction: 2.0 shuttles forward and -2.0 shuttles
            // back.
            assetMenu.DropDownItems.Add("Shuttle &Forward", null, delegate { m_view.SetShuttle(2.0); });
            assetMenu.DropDownItems.Add("Shuttle &Back", null, delegate { m_view.SetShuttle(-2.0); });
            ToolStripMenuItem readOnly = new ToolStripMenuItem("&Read Only");
            // With CheckOnClick, Checked flips before Click is raised, so the handler passes the
            // new state to the view.
            readOnly.CheckOnClick = true;
            readOnly.Click += delegate { m_view.ReadOnlyCoreMetadataView(readOnly.Checked); };
            assetMenu.DropDownItems.Add(readOnly);

            Host(m_view, assetMenu, null);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            CheckAddress_Result check = m_controller.CheckServerAddress(m_serverAddress);
            // Any result other than GoodAddress_HasAsk shows a warning and returns, leaving the
            // services unstarted and the view uninitialized and unloaded.
            if (check != CheckAddress_Result.GoodAddress_HasAsk)
            {
                m_statusLabel.Text = "Server address refused: " + m_serverAddress + " (" + check + ")";
                MessageBox.Show(this, m_statusLabel.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_controller.SetUnlicensedRoles(new MediaFrame_Role[] { MediaFrame_Role.BrowseView, MediaFrame_Role.BrowseLogging });
            m_controller.SetServerAddress(m_serverAddress, true);
            m_controller.InitializeServices();
            m_view.Initialize();
            Load_Result result = m_view.LoadLogicalAsset(m_asset);
            // Success shows the asset; any other Load_Result is shown by its enum name.
            m_statusLabel.Text = result == Load_Result.Success ? "Loaded " + m_asset : "Load failed: " + result;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Runs even when OnShown returned at the address check, and cleans up the view before
            // the controller, the reverse of the start order.
            m_view.Cleanup();
            m_controller.Cleanup();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// A keyword between the new keyword marks, which follow the player's marks.
        /// </summary>
        private void AddKeyword()
        {
            // The as casts give null when a mark is missing or of another type; then no name is
            // asked for and nothing is added.
            ImageVideoTimeReference markIn = m_view.GetNewKeywordMarkIn() as ImageVideoTimeReference;
            VideoTimeReference markOut = m_view.GetNewKeywordMarkOut() as VideoTimeReference;
            string name = markIn != null && markOut != null ? Edit("Keyword", "") : null;
            // A cancelled or empty name adds nothing. Otherwise each mark's sample count and
            // timecode string are passed with the 25 Hz tick rate, and the boolean result picks
            // the status text.
            if (!string.IsNullOrEmpty(name))
                m_statusLabel.Text = m_view.AddKeywordWithName("", name, 0, markIn.TemporalPoint.Samples, markIn.TimecodeDisplayString,
                    markOut.TemporalPoint.Samples, markOut.TimecodeDisplayString, MediaFrame_SampleRate.Ticks_25Hz) ? "Keyword added: " + name : "Keyword not added";
        }
    }
}
