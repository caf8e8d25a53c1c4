/*
 * Hosts the clip player control alone in a window and drives it as an outside host would. The
 * constructor wires the control's events and builds the Player menu. OnShown connects, loads the
 * asset and reads its duration, each step only after the one before it succeeds. Trims from the
 * menu and from the control both go through the licence-checked Trim.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AuroraClipPlayer;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.NewsBrowse.LicenseManager.Proxy;

namespace MAMUIHost
{
    /// <summary>
    /// The window for "clipplayer &lt;asset urn&gt;": hosts the AuroraClipPlayer control on its own,
    /// as an outside host does: Initialize(server), LoadAssetURN(asset), ShowTrimButton(true), then
    /// the transport and mark calls from the Player menu. The host shows the duration, position and
    /// marks the control reports; a trim (the control's trim button or Player > Trim) is the host's
    /// own action and needs the TrimSupported licence.
    /// </summary>
    public class ClipPlayerForm : WrapperForm
    {
        private ClipPlayer m_player;
        private string m_serverAddress;
        private string m_asset;
        private ToolStripStatusLabel m_positionLabel;
        /// <summary>
        /// Stays -1 until OnShown reads the duration after a successful load, so a position shown
        /// before then, or after a failed load, reads -1 frames.
        /// </summary>
        private int m_duration = -1;

        public ClipPlayerForm(string serverAddress, string asset)
            : base("MAMUI Host - Clip Player", new Size(800, 760))
        {
            m_serverAddress = serverAddress;
            m_asset = asset;

            m_player = new ClipPlayer();
            m_player.OnPositionChanged += ShowPosition;
            m_player.OnMarkIn += delegate(int markIn) { m_statusLabel.Text = "Mark in: " + markIn; };
            m_player.OnMarkOut += delegate(int markOut) { m_statusLabel.Text = "Mark out: " + markOut; };
            // The control's own trim button lands in the same method as the menu item, so both
            // pass the licence check.
            m_player.OnTrim += Trim;

            m_positionLabel = new ToolStripStatusLabel();
            m_statusStrip.Items.Add(m_positionLabel);

            ToolStripMenuItem player = new ToolStripMenuItem("&Player");
            player.DropDownItems.Add("&Play", null, delegate { Check(m_player.Play(), "Playing"); });
            player.DropDownItems.Add("&Stop", null, delegate { Check(m_player.Stop(), "Stopped"); });
            player.DropDownItems.Add("&Fast Forward", null, delegate { Check(m_player.FastForward(), "Fast forward"); });
            player.DropDownItems.Add("&Rewind", null, delegate { Check(m_player.Rewind(), "Rewind"); });
            // GetCurrentPosition fills pos before the status text is built; if that call fails, &&
            // skips SetMarkIn and Check reports the control's last error.
            player.DropDownItems.Add("Mark &In", null, delegate { int pos; Check(m_player.GetCurrentPosition(out pos) && m_player.SetMarkIn(pos), "Mark in set at " + pos); });
            player.DropDownItems.Add("Mark &Out", null, delegate { int pos; Check(m_player.GetCurrentPosition(out pos) && m_player.SetMarkOut(pos), "Mark out set at " + pos); });
            // The empty success text only clears the status line; Trim runs only when the marks
            // were read and writes its own outcome.
            player.DropDownItems.Add("&Trim", null, delegate { int markIn, markOut; if (Check(m_player.GetMarks(out markIn, out markOut), "")) Trim(markIn, markOut); });

            // Host registers GetLastError for Check, and every Check call comes later, from the
            // menu handlers or OnShown.
            Host(m_player, player, m_player.GetLastError);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The asset loads only after the connection succeeds, so the trim button and duration
            // are set up only for a loaded asset.
            if (!Check(m_player.Initialize(m_serverAddress), "Connected to " + m_serverAddress))
                return;
            if (!Check(m_player.LoadAssetURN(m_asset), "Loaded " + m_asset))
                return;
            m_player.ShowTrimButton(true);
            m_player.GetAssetDuration(out m_duration);
            ShowPosition(0);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_player.Cleanup();
            base.OnFormClosed(e);
        }

        private void ShowPosition(int position)
        {
            string timecode;
            m_player.GetCurrentTimecode(out timecode);
            m_positionLabel.Text = string.Format("Position: {0} ({1})  Duration: {2} frames", position, timecode, m_duration);
        }

        /// <summary>
        /// Trims the asset to the marks, if the user's TrimSupported role is licensed.
        /// </summary>
        private void Trim(int markIn, int markOut)
        {
            string reason;
            // On refusal the marks and the licence's reason appear in the status line and a
            // message box, and nothing is trimmed.
            if (!LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Role.TrimSupported, out reason))
            {
                m_statusLabel.Text = "Trim refused: " + reason;
                MessageBox.Show(this, "Trim " + markIn + " - " + markOut + " refused: " + reason, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Resolves the asset's URN to registered-type URIs in the local domain; the first URI
            // fetches the logical asset.
            URI[] uris = ResolverService.GetInstance().GetURIListByType(URN.Parse(m_asset), Metadata.MediaFrameRegisteredType, URI.LocalDomain);
            // The marks are frame numbers from the control, passed as points at the 25 Hz sample
            // rate.
            AssetAction.Trim(MetadataService.GetInstance().GetLogicalAsset(uris[0]),
                new TemporalPoint(markIn, TemporalSampleRate.SR_25Hz), new TemporalPoint(markOut, TemporalSampleRate.SR_25Hz));
            m_statusLabel.Text = "Trimmed to " + markIn + " - " + markOut;
        }
    }
}
