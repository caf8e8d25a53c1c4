using System;
using System.Drawing;
using System.Windows.Forms;

using AuroraClipPlayerMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;

namespace MAMUIHost
{
    /// <summary>
    /// The window for "clipplayermetadata &lt;asset urn&gt;": hosts the AuroraClipPlayerMetadata
    /// control (player and metadata of an asset) on its own, as an outside host does:
    /// Initialize(server), LoadAssetURN(asset), then the control's calls from the Asset menu.
    /// </summary>
    public class ClipPlayerMetadataForm : Form
    {
        private ClipPlayerMetadata m_view;
        private string m_serverAddress;
        private string m_asset;
        private ToolStripStatusLabel m_statusLabel;

        public ClipPlayerMetadataForm(string serverAddress, string asset)
        {
            m_serverAddress = serverAddress;
            m_asset = asset;
            Text = "MAMUI Host - Clip Player and Metadata";
            ClientSize = new Size(1200, 800);

            m_view = new ClipPlayerMetadata();
            m_view.Dock = DockStyle.Fill;
            m_view.OnReload += delegate { m_statusLabel.Text = "Media reloaded"; };

            StatusStrip statusStrip = new StatusStrip();
            m_statusLabel = new ToolStripStatusLabel();
            m_statusLabel.Spring = true;
            m_statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            statusStrip.Items.Add(m_statusLabel);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("E&xit", null, delegate { Close(); });
            ToolStripMenuItem assetMenu = new ToolStripMenuItem("&Asset");
            assetMenu.DropDownItems.Add("&Position", null, delegate { ShowPosition(); });
            assetMenu.DropDownItems.Add("Add &Keyword at the Marks...", null, delegate { string name = Edit("Keyword"); if (name != null) Check(m_view.AddKeyword(name), "Keyword added: " + name); });
            assetMenu.DropDownItems.Add("&Auto Mark...", null, delegate { string name = Edit("Keyword"); if (name != null) Check(m_view.AutoMark(name), "Keyword marked: " + name); });
            assetMenu.DropDownItems.Add("Insert Key&frame...", null, delegate { string name = Edit("Keyframe"); if (name != null) Check(m_view.InsertKeyFrame(name), "Keyframe inserted: " + name); });
            assetMenu.DropDownItems.Add("Shuttle &Forward", null, delegate { Check(m_view.Shuttle(2.0), "Shuttle x2"); });
            assetMenu.DropDownItems.Add("Shuttle &Back", null, delegate { Check(m_view.Shuttle(-2.0), "Shuttle x-2"); });
            assetMenu.DropDownItems.Add("&Unload", null, delegate { Check(m_view.UnloadAsset(), "Unloaded"); });
            menu.Items.AddRange(new ToolStripItem[] { file, assetMenu });

            Controls.Add(m_view);
            Controls.Add(statusStrip);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (!Check(m_view.Initialize(m_serverAddress), "Connected to " + m_serverAddress))
                return;
            Check(m_view.LoadAssetURN(m_asset), "Loaded " + m_asset);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_view.Cleanup();
            base.OnFormClosed(e);
        }

        private void ShowPosition()
        {
            int position;
            string timecode = "";
            if (Check(m_view.GetCurrentPosition(out position) && m_view.GetCurrentTimecode(out timecode), ""))
                m_statusLabel.Text = "Position: " + position + " (" + timecode + ")";
        }

        private string Edit(string field)
        {
            using (TextEditor editor = new TextEditor(field, "", 0))
                return editor.ShowDialog(this) == DialogResult.OK && editor.TextVal.Length > 0 ? editor.TextVal : null;
        }

        /// <summary>
        /// Shows what a call did; a failed call's error, from GetLastError, also in a message box.
        /// </summary>
        private bool Check(bool succeeded, string done)
        {
            m_statusLabel.Text = succeeded ? done : "Failed: " + m_view.GetLastError().Split('\n')[0];
            if (!succeeded)
                MessageBox.Show(this, m_view.GetLastError(), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return succeeded;
        }
    }
}
