/*
 * Hosts the combined player and metadata control alone in a window. The constructor builds the
 * Asset menu, whose items call the control and report through Check. OnShown connects, then loads
 * the asset, stopping at the first failure, and closing the window releases the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AuroraClipPlayerMetadata;

namespace MAMUIHost
{
    /// <summary>
    /// The window for "clipplayermetadata &lt;asset urn&gt;": hosts the AuroraClipPlayerMetadata
    /// control (player and metadata of an asset) on its own, as an outside host does:
    /// Initialize(server), LoadAssetURN(asset), then the control's calls from the Asset menu.
    /// </summary>
    public class ClipPlayerMetadataForm : WrapperForm
    {
        private ClipPlayerMetadata m_view;
        private string m_serverAddress;
        private string m_asset;

        public ClipPlayerMetadataForm(string serverAddress, string asset)
            : base("MAMUI Host - Clip Player and Metadata", new Size(1200, 800))
        {
            m_serverAddress = serverAddress;
            m_asset = asset;

            m_view = new ClipPlayerMetadata();
            m_view.OnReload += delegate { m_statusLabel.Text = "Media reloaded"; };

            ToolStripMenuItem assetMenu = new ToolStripMenuItem("&Asset");
            assetMenu.DropDownItems.Add("&Position", null, delegate { ShowPosition(); });
            // Cancelling the editor gives null, and an empty name is treated the same way, so the
            // control is only called with a name.
            assetMenu.DropDownItems.Add("Add &Keyword at the Marks...", null, delegate { string name = Edit("Keyword", ""); if (!string.IsNullOrEmpty(name)) Check(m_view.AddKeyword(name), "Keyword added: " + name); });
            assetMenu.DropDownItems.Add("&Auto Mark...", null, delegate { string name = Edit("Keyword", ""); if (!string.IsNullOrEmpty(name)) Check(m_view.AutoMark(name), "Keyword marked: " + name); });
            assetMenu.DropDownItems.Add("Insert Key&frame...", null, delegate { string name = Edit("Keyframe", ""); if (!string.IsNullOrEmpty(name)) Check(m_view.InsertKeyFrame(name), "Keyframe inserted: " + name); });
            // The two shuttle items differ only in sign: 2.0 goes forward and -2.0 goes back.
            assetMenu.DropDownItems.Add("Shuttle &Forward", null, delegate { Check(m_view.Shuttle(2.0), "Shuttle x2"); });
            assetMenu.DropDownItems.Add("Shuttle &Back", null, delegate { Check(m_view.Shuttle(-2.0), "Shuttle x-2"); });
            assetMenu.DropDownItems.Add("&Unload", null, delegate { Check(m_view.UnloadAsset(), "Unloaded"); });

            Host(m_view, assetMenu, m_view.GetLastError);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Loading is tried only after the connection succeeds; each failure is reported by
            // Check with the control's last error.
            if (!Check(m_view.Initialize(m_serverAddress), "Connected to " + m_serverAddress))
                return;
            Check(m_view.LoadAssetURN(m_asset), "Loaded " + m_asset);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Releases the control before the base form finishes closing.
            m_view.Cleanup();
            base.OnFormClosed(e);
        }

        private void ShowPosition()
        {
            int position;
            // Needs a value up front because Check hides the && from the compiler, which then
            // cannot see that GetCurrentTimecode ran; when the position call fails, it never runs.
            string timecode = "";
            // The empty success text is replaced at once by the position line; on failure, Check
            // shows the error instead.
            if (Check(m_view.GetCurrentPosition(out position) && m_view.GetCurrentTimecode(out timecode), ""))
                m_statusLabel.Text = "Position: " + position + " (" + timecode + ")";
        }
    }
}
