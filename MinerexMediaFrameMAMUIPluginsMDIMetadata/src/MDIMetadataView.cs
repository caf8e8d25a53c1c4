using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;

namespace Minerex.MediaFrame.MAMUIPlugins.MDIMetadata
{
    /// <summary>
    /// Shows a physical asset as its MDI (managed device) reports it: the asset's URI above a
    /// list of its properties, named by their localized descriptions where the shared resources
    /// have one.
    /// </summary>
    public class MDIMetadataView : MAMUIAssetDetailsControl, IMDIMetadataControl
    {
        private Label m_caption;
        private MediaFrameListView m_propertyList;
        private AssetInfo m_assetInfo;

        public MDIMetadataView()
        {
            m_propertyList = new MediaFrameListView();
            m_propertyList.Name = "m_propertyList";
            m_propertyList.Dock = DockStyle.Fill;
            m_propertyList.View = View.Details;
            m_propertyList.FullRowSelect = true;
            m_propertyList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            m_propertyList.UseAlternatingRowColors = true;
            m_propertyList.Columns.Add("Property", 200);
            m_propertyList.Columns.Add("Value", 300);

            m_caption = new Label();
            m_caption.Name = "m_caption";
            m_caption.Dock = DockStyle.Top;
            m_caption.Height = 22;
            m_caption.TextAlign = ContentAlignment.MiddleLeft;
            m_caption.AutoEllipsis = true;

            // The fill list goes in before the top-docked caption. Docking lays out the last-added
            // control first, so the caption takes the top 22 pixels and the list the rest.
            // Swapping them would put the list under the caption.
            this.Controls.Add(m_propertyList);
            this.Controls.Add(m_caption);
            this.Name = "MDIMetadataView";
            this.Size = new Size(400, 300);
        }

        /// <summary>
        /// The asset shown, or null.
        /// </summary>
        public AssetInfo AssetInfo
        {
            get { return m_assetInfo; }
        }

        #region IMDIMetadataControl Members

        /// <summary>
        /// Shows the properties of an AssetInfo. Hides UserControl.Load: the hosts (the asset details controller, AuroraClipPlayerMetadata) call
        /// it with the asset.
        /// </summary>
        public new void Load(object assetInfo)
        {
            AssetInfo info = assetInfo as AssetInfo;
            if (info == null)
            {
                // Null or any other type throws before the shown asset changes.
                throw new ArgumentException("The asset to load must be an AssetInfo.", "assetInfo");
            }

            // Clears the previous asset's rows first, so they don't accumulate.
            Unload();
            m_assetInfo = info;
            m_caption.Text = info.URI.ToString();

            MAMUISharedResourceManager rm = MAMUISharedResourceManager.GetInstance();
            List<ListViewItem> items = new List<ListViewItem>();
            if (info.AssetProperties != null)
            {
                foreach (KeyValuePair<string, object> property in info.AssetProperties)
                {
                    // Falls back to the raw key when the shared resources have no description for
                    // it.
                    string name = rm.GetStandardAssetMDIPropertyString(property.Key) ?? property.Key;
                    ListViewItem item = new ListViewItem(name);
                    // The item keeps the raw key as its Name, so rows can be found by key whatever
                    // the displayed text.
                    item.Name = property.Key;
                    item.SubItems.Add(FormatValue(property.Value));
                    items.Add(item);
                }
            }
            // Sorted by the displayed, localized name in the current culture, not by key.
            items.Sort(delegate(ListViewItem a, ListViewItem b) { return string.Compare(a.Text, b.Text, StringComparison.CurrentCulture); });

            // Adds all rows in one batch so the list redraws once.
            m_propertyList.BeginUpdate();
            m_propertyList.Items.AddRange(items.ToArray());
            m_propertyList.EndUpdate();
        }

        #endregion

        #region MAMUIAssetDetailsControl Members

        public override void Unload()
        {
            m_assetInfo = null;
            m_caption.Text = string.Empty;
            m_propertyList.Items.Clear();
        }

        public override void Cleanup()
        {
            // Clears this view's state before the base cleanup.
            Unload();
            base.Cleanup();
        }

        #endregion

        private static string FormatValue(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is DateTime)
            {
                // "G" gives the short date and long time of the current culture.
                return ((DateTime)value).ToString("G", CultureInfo.CurrentCulture);
            }
            if (value is TemporalSpan)
            {
                return ((TemporalSpan)value).ToTimecode().ToString();
            }
            // Only rates above one tick per sample are shown as fps; others fall through to
            // Convert.ToString. Ticks are 100 ns, so 400000 ticks per sample gives 10,000,000 /
            // 400,000 = 25 fps. "0.##" shows at most two decimals.
            if (value is TemporalSampleRate && ((TemporalSampleRate)value).TicksPerSample > 1)
            {
                return (TimeSpan.TicksPerSecond / ((TemporalSampleRate)value).TicksPerSample).ToString("0.##", CultureInfo.CurrentCulture) + " fps";
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
