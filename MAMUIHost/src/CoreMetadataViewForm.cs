/*
 * Hosts the core metadata control alone in a window with no player beside it. The constructor
 * wires the control's position request to a fixed answer and builds the Asset menu. Each editing
 * item reads the current value, lets the user change it in the text editor and writes it back
 * through Check. OnShown connects and then loads the asset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AuroraCoreMetadataView;

namespace MAMUIHost
{
    /// <summary>
    /// The window for "coremetadataview &lt;asset urn&gt;": hosts the AuroraCoreMetadataView control on
    /// its own, as an outside host does: Initialize(server), LoadAssetURN(asset), then the
    /// control's calls from the Asset menu. The host has no player, so it answers the control's
    /// position requests with frame 0 at 25 frames per second.
    /// </summary>
    public class CoreMetadataViewForm : WrapperForm
    {
        private CoreMetadataView m_view;
        private string m_serverAddress;
        private string m_asset;

        public CoreMetadataViewForm(string serverAddress, string asset)
            : base("MAMUI Host - Core Metadata View", new Size(800, 560))
        {
            m_serverAddress = serverAddress;
            m_asset = asset;

            m_view = new CoreMetadataView();
            // The control asks its host for a position, and with no player, AnswerPositionRequest
            // supplies one.
            m_view.OnPositionRequest += AnswerPositionRequest;

            ToolStripMenuItem assetMenu = new ToolStripMenuItem("&Asset");
            assetMenu.DropDownItems.Add("&Name...", null, delegate { EditName(); });
            assetMenu.DropDownItems.Add("&Description...", null, delegate { EditDescription(); });
            assetMenu.DropDownItems.Add("&Expiry Date...", null, delegate { EditExpiryDate(); });
            assetMenu.DropDownItems.Add("Add &Keyword...", null, delegate { AddKeyword(); });
            assetMenu.DropDownItems.Add("Insert Key&frame...", null, delegate { InsertKeyFrame(); });
            ToolStripMenuItem readOnly = new ToolStripMenuItem("&Read Only");
            readOnly.CheckOnClick = true;
            // CheckOnClick flips Checked before Click is raised, so the handler sends the new
            // state; the next click sends the opposite one.
            readOnly.Click += delegate { Check(m_view.SetReadOnly(readOnly.Checked), "Read only: " + readOnly.Checked); };
            assetMenu.DropDownItems.Add(readOnly);

            Host(m_view, assetMenu, m_view.GetLastError);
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

        /// <summary>
        /// Frame 0, timecode 00:00:00:00 and 25 fps agree with each other and with the keyword and
        /// keyframe positions below.
        /// </summary>
        private void AnswerPositionRequest(out int position, out string timecode, out float sampleRate)
        {
            position = 0;
            timecode = "00:00:00:00";
            sampleRate = 25.0f;
            m_statusLabel.Text = "Position requested: answered frame 0 (00:00:00:00) at 25 fps";
        }

        private void EditName()
        {
            string name;
            // If GetName fails, the editor is not shown and nothing is reported. Only a cancel
            // (null) skips the write, so an emptied name is still sent to SetName.
            string edited = m_view.GetName(out name) ? Edit("Name", name) : null;
            if (edited != null)
                Check(m_view.SetName(edited), "Name set");
        }

        private void EditDescription()
        {
            string desc;
            string edited = m_view.GetDescription(out desc) ? Edit("Description", desc) : null;
            if (edited != null)
                Check(m_view.SetDescription(edited), "Description set");
        }

        /// <summary>
        /// The date is edited as year-month-day.
        /// </summary>
        private void EditExpiryDate()
        {
            int year, month, day;
            // The return value is ignored. The parts are padded for the editor, four digits for
            // the year and two each for month and day, so month 3 shows as 03.
            m_view.GetExpiryDate(out year, out month, out day);
            string edited = Edit("Expiry Date (yyyy-mm-dd)", string.Format("{0:0000}-{1:00}-{2:00}", year, month, day));
            DateTime date;
            // The text is parsed by the current culture's date rules; text that cannot be parsed
            // is dropped without a message, like a cancel.
            if (edited != null && DateTime.TryParse(edited, out date))
                Check(m_view.SetExpiryDate(date.Year, date.Month, date.Day), "Expiry date set to " + date.ToShortDateString());
        }

        /// <summary>
        /// A keyword over the first second, at the host's frame rate.
        /// </summary>
        private void AddKeyword()
        {
            string name = Edit("Keyword", "");
            if (!string.IsNullOrEmpty(name))
                Check(m_view.AddKeyword(name, 0, "00:00:00:00", 25, "00:00:01:00", 25.0f), "Keyword added: " + name);
        }

        /// <summary>
        /// A keyframe at the host's position.
        /// </summary>
        private void InsertKeyFrame()
        {
            string name = Edit("Keyframe", "");
            if (!string.IsNullOrEmpty(name))
                Check(m_view.InsertKeyFrame(name, 0, "00:00:00:00", 25.0f), "Keyframe inserted: " + name);
        }
    }
}
