/*
 * Shows storage details for a set of devices in a properties dialog. LoadDeviceProperties fills
 * the list with one row per device, storing each byte count as a long in the Tag of a named
 * sub-item. When the selection changes, those values are written to the byte labels and the panel
 * is repainted. panel1_Paint reads the same Tags to draw a two-colour pie and its legend, and the
 * m_bDrawBoxes flag set by ShowDeviceDetailInfo decides whether the legend boxes appear. The
 * context menu is rebuilt each time it opens, and its items copy rows as tab-delimited text in the
 * columns' on-screen order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.Services.Protocols;
using System.Text;
using System.Windows.Forms;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;


#endregion

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties
{
	public class LocalDomainPropertiesDialog : Form
	{
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button OK;
		/// <summary>
		/// Each row's sub-items named "TotalSpace", "AvailableSpace" and "UsedSpace" carry their
		/// byte counts as long Tags, which the paint and selection handlers read back by key.
		/// </summary>
		private System.Windows.Forms.ListView m_list;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label m_capacityLabel;
		private System.Windows.Forms.Label m_freeSpaceLabel;
		private System.Windows.Forms.Label m_usedSpaceLabel;
        private System.Windows.Forms.Label m_capacityBytesText;
        private System.Windows.Forms.Label m_usedBytesText;
		private System.Windows.Forms.Label m_freeBytesText;
		/// <summary>
		/// Shown in place of the byte labels and legend, with text saying either that no device is
		/// selected or that the device reports no storage.
		/// </summary>
		private System.Windows.Forms.Label m_noInfoAvailableLabel;
		private System.Windows.Forms.ImageList m_imageList;
        private System.Windows.Forms.ContextMenuStrip m_contextMenu;

		#endregion

        /// <summary>
        /// Read by panel1_Paint to decide whether to draw the coloured legend boxes;
        /// ShowDeviceDetailInfo keeps it in step with the visibility of the space labels.
        /// </summary>
        private bool m_bDrawBoxes = true;

        public LocalDomainPropertiesDialog()
        {
            // Set before any resource string is read, so that the captions and column headers
            // below use the application's current culture.
            Resources.Culture = Application.CurrentCulture;

            InitializeComponent();

            // The captions replace the fixed English texts that InitializeComponent sets.
            this.OK.Text = Resources.Button_OK;

            this.m_freeSpaceLabel.Text = Resources.LocalDomainProperties_Label_FreeSpace;
            this.m_usedSpaceLabel.Text = Resources.LocalDomainProperties_Label_UsedSpace;
            this.m_capacityLabel.Text = Resources.LocalDomainProperties_Labal_Capacity;
            this.Text = Resources.LocalDomainProperties_Title;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // add columns
            this.m_list.Columns.Add("Name", Resources.Device_Name, 125, HorizontalAlignment.Left, -1);
            // These are added after InitializeComponent because they need the localized header
            // texts. The copy helpers emit columns in this order unless the user drags them into a
            // different display order.
            this.m_list.Columns.Add("Location", Resources.Device_Location, 70, HorizontalAlignment.Center, -1);
            this.m_list.Columns.Add("Status", Resources.Device_Status, 70, HorizontalAlignment.Center, -1);
            this.m_list.Columns.Add("TotalSpace", Resources.Device_Total_Storage_Space, 70, HorizontalAlignment.Center, -1);
            this.m_list.Columns.Add("AvailableSpace", Resources.Device_Available_Storage_Space, 70, HorizontalAlignment.Center, -1);
            this.m_list.Columns.Add("UsedSpace", Resources.Device_Used_Storage_Space, 70, HorizontalAlignment.Center, -1);
        }

        /// <summary>
        /// Adds one list row per non-null identity and returns true only if at least one row was
        /// added. It returns false straight away when the asset manager cannot be obtained.
        /// </summary>
        public bool LoadDeviceProperties(Identity[] devices)
        {
            bool ret = false;

            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.AssetManagerService assetManager = null;
            try
            {
                assetManager = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.AssetManagerService.GetInstance();
            }
            catch (Exception)
            {
                return ret;
            }
            // The image service is optional; without it every row gets image index -1.
            AskService AskService = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.AskService.GetInstance();
            if (AskService != null)
            {
                this.m_imageList = AskService.RegisteredTypeImageList.GetImageList(32, 32, ColorDepth.Depth32Bit);
            }

            foreach (Identity id in devices)
            {
                if (id != null)
                {
                    int imageIndex = -1;
                    if (AskService != null)
                    {
                        imageIndex = AskService.RegisteredTypeImageList.GetImageIndex(id.Uri.RegisteredType);
                    }

                    AssetInfo ai = null;
                    try
                    {
                        // A failed lookup leaves ai null, so the row is still added but shows zero
                        // space.
                        ai = assetManager.GetAssetInfo(id.Uri);
                    }
                    catch (Exception)
                    {
                    }
            
                    
                    ListViewItem lvi = this.m_list.Items.Add(id.Name);
                    if (lvi != null)
                    {
                        lvi.Name = id.Name;
                        lvi.ImageIndex = imageIndex;
                        lvi.SubItems.Add(id.IsLocal ? Resources.LocalDomainProperties_Local : Resources.LocalDomainProperties_Remote);
                        // Only a State of 0 counts as online; every other value is shown as
                        // offline.
                        lvi.SubItems.Add(id.State == 0 ? Resources.LocalDomainProperties_Online : Resources.LocalDomainProperties_Offline);

                        long TotalSpaceBytes = 0;
                        long AvailableSpaceBytes = 0;

                        if (ai != null && ai.AssetProperties != null)
                        {
                            try
                            {
                                // If either property is missing or is not a boxed long, the cast
                                // throws and the catch keeps the remaining values at zero. For
                                // example, a total of 500 with a missing available value leaves
                                // the total at 500 and the available value at 0.
                                TotalSpaceBytes = (long)ai.GetProperty("TotalStorageSpaceInBytes");
                                AvailableSpaceBytes = (long)ai.GetProperty("AvailableStorageSpaceInBytes");
                            }
                            catch
                            {
                            }
                        }

                        // Derived rather than read, so a device that reports 100 GB total and 40
                        // GB available gets 60 GB used.
                        long UsedSpaceBytes = TotalSpaceBytes - AvailableSpaceBytes;

                        // The displayed text is formatted, but the raw byte count is stored in Tag
                        // under a fixed name. The selection and paint handlers look these up by
                        // that name, so the names must not change.
                        ListViewItem.ListViewSubItem subtItem = lvi.SubItems.Add(this.GetGMKString(TotalSpaceBytes));
                        if ( subtItem != null )
                        {
                            subtItem.Name = "TotalSpace";
                            subtItem.Tag = TotalSpaceBytes;
                        }

                        subtItem = lvi.SubItems.Add(this.GetGMKString(AvailableSpaceBytes));
                        if (subtItem != null)
                        {
                            subtItem.Name = "AvailableSpace";
                            subtItem.Tag = AvailableSpaceBytes;
                        }
                        
                        subtItem = lvi.SubItems.Add(this.GetGMKString(UsedSpaceBytes));
                        if (subtItem != null)
                        {
                            subtItem.Name = "UsedSpace";
                            subtItem.Tag = UsedSpaceBytes;
                        };
                        ret = true;
                    };
                };
            };
            
            // Selecting the first row raises SelectedIndexChanged, which fills the byte labels and
            // repaints the chart without any user action.
            if ( this.m_list.Items.Count > 0 )
                this.m_list.Items[0].Selected = true;

            return ret;
        }

        /// <summary>
        /// Draws the panel border, a separator under the list, the legend boxes and a pie chart for
        /// the selected device. The pie is skipped when no row is selected or its total is zero.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // draw border around it
            e.Graphics.DrawRectangle(System.Drawing.SystemPens.ControlDark, 0, 0, this.panel1.Width - 1, this.panel1.Height - 1);

            // mark off free space
            int y = 180;
            // This evaluates to 14. Since panel1.Right is 507 in the form's coordinates, the
            // separator runs from x 14 to 479 at y 180.
            int x = 180-180+14;
            e.Graphics.DrawLine(System.Drawing.SystemPens.ControlDark, 14, y, this.panel1.Right - 2 * x, y);
            
            // Blue sits beside the used-space label and magenta beside the free-space label,
            // matching the two pie slices that DrawPie fills.
            if ( this.m_bDrawBoxes == true )
            {
                // draws the 3D boxes for the pie chart legend
                this.DrawFilledSunkenBox(e.Graphics, new Point(this.m_usedSpaceLabel.Location.X - 20, this.m_usedSpaceLabel.Location.Y), Color.Blue, 14);
                this.DrawFilledSunkenBox(e.Graphics, new Point(this.m_freeSpaceLabel.Location.X - 20, this.m_freeSpaceLabel.Location.Y), Color.Magenta, 14);
            };

            long TotalSpace = 0;
            long FreeSpace = 0;
            
            if ( this.m_list.SelectedItems.Count > 0 )
            {
                ListViewItem lvi;
                lvi = this.m_list.SelectedItems[0];

                if ( lvi.SubItems.ContainsKey("TotalSpace") == true )
                {
                    // The type checks let a row without long Tags draw nothing, instead of
                    // throwing inside the paint handler.
                    if ( lvi.SubItems["TotalSpace"].Tag is long )
                        TotalSpace = (long)lvi.SubItems["TotalSpace"].Tag;
                };
                if ( lvi.SubItems.ContainsKey("AvailableSpace") == true )
                {
                    if ( lvi.SubItems["AvailableSpace"].Tag is long )
                        FreeSpace = (long)lvi.SubItems["AvailableSpace"].Tag;
                };

                if(TotalSpace != 0)
                {
                    // draws the 3D pie chart
                    Rectangle rect = new Rectangle(20, 190, 180, 90);
                    // The rectangle is twice as wide as it is tall, which draws the pie as a
                    // flattened ellipse.
                    this.DrawPie(e.Graphics, rect, TotalSpace, FreeSpace);
                };
            };

        }
        /// <summary>
        /// Draws a square boxSize pixels wide with dark top-left edges and a light bottom-right
        /// edge, which makes it look sunken. It then fills the inside with colour c, inset by two
        /// pixels.
        /// </summary>
        private void DrawFilledSunkenBox(Graphics g, Point pt, Color c, int boxSize)
        {
            g.DrawLine(System.Drawing.SystemPens.ButtonShadow, pt.X, pt.Y, pt.X + boxSize - 1, pt.Y);
            g.DrawLine(System.Drawing.SystemPens.ButtonShadow, pt.X, pt.Y, pt.X, pt.Y + boxSize - 1);
            g.DrawLine(System.Drawing.SystemPens.ControlDarkDark, pt.X + 1, pt.Y + 1, pt.X + boxSize - 2, pt.Y + 1);
            g.DrawLine(System.Drawing.SystemPens.ControlDarkDark, pt.X + 1, pt.Y + 1, pt.X + 1, pt.Y + boxSize - 2);
            g.DrawLine(System.Drawing.SystemPens.ControlLightLight, pt.X + boxSize - 1, pt.Y + 1, pt.X + boxSize - 1, pt.Y + boxSize);
            g.DrawLine(System.Drawing.SystemPens.ControlLightLight, pt.X + 1, pt.Y + boxSize - 1, pt.X + boxSize - 1, pt.Y + boxSize - 1);

            Brush br = new SolidBrush(c);
            g.FillRectangle(br, pt.X + 2, pt.Y + 2, boxSize - 3, boxSize - 3);
            br.Dispose();
        }

        /// <summary>
        /// Callers must pass a non-zero total, because total is the divisor. The pie is drawn as
        /// layered ellipses so that it appears as a tilted disc.
        /// </summary>
        private void DrawPie(Graphics g, Rectangle rect, long total, long available)
        {
            // Set Anti-Alias to make graphic smooth
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            float StartFreeSpace = 180;
            // The first slice covers the used share, (total − available) / total. For example,
            // total 200 and available 50 gives 270 degrees, starting at 180.
            float SweepFreeSpace = ( 360f * ( total - available ) ) / total;

            float StartUsedSpace = StartFreeSpace + SweepFreeSpace;
            // The second slice starts where the first ends and covers the rest of the circle, 90
            // degrees in that example.
            float SweepUsedSpace = 360 - SweepFreeSpace;

            // Ten dark ellipses, shifted down from 10 pixels to 1 pixel, are drawn beneath the pie
            // at y offset 0 to give it its visible thickness.
            for (int iLoop = 10; iLoop > 0; iLoop--)
            {
                g.FillEllipse( System.Drawing.SystemBrushes.ControlDarkDark, rect.X, rect.Y + iLoop, rect.Width, rect.Height);
            };
            
            g.FillPie(new SolidBrush(Color.Blue), rect, StartFreeSpace, SweepFreeSpace);
            g.FillPie(new SolidBrush(Color.Magenta), rect, StartUsedSpace, SweepUsedSpace);
        }

        /// <summary>
        /// Scales a byte count to KB, MB or GB with binary multiples and up to one decimal. For
        /// example, 1536 becomes "1.5 KB" and 5368709120 becomes "5 GB".
        /// </summary>
        private string GetGMKString(long size)
        {
            long GigaByte = 1024 * 1024 * 1024;
            long MegaByte = 1024 * 1024;
            long KiloByte = 1024;

            string strSize = string.Empty;
            // Zero gives an empty cell, so devices with no storage data show blanks rather than "0
            // KB".
            if (size == 0)
            {
                strSize = "";
            }
            else if (size < MegaByte)
                strSize = (((double)size / (double)KiloByte)  ).ToString("#,###.#")  + " KB";
            else if (size < GigaByte)
                strSize = (((double)size / (double)MegaByte) ).ToString("#,###.#")  + " MB";
            else
                strSize = (((double)size / (double)GigaByte)).ToString("#,###.#")  + " GB";

            return strSize;
        }

        /// <summary>
        /// The casts assume the row was built by LoadDeviceProperties, so all three named sub-items
        /// exist and hold longs.
        /// </summary>
        private void m_list_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.m_list.SelectedItems.Count > 0 )
            {
                long TotalSpace = (long)(this.m_list.SelectedItems[0].SubItems["TotalSpace"].Tag);
                long AvailableSpace = (long)(this.m_list.SelectedItems[0].SubItems["AvailableSpace"].Tag);
                long UsedSpace = (long)(this.m_list.SelectedItems[0].SubItems["UsedSpace"].Tag);

                // A zero total hides the labels and legend and shows the no-storage message. The
                // byte labels are still updated below, even though they are hidden.
                if (TotalSpace == 0)
                {
                    m_noInfoAvailableLabel.Text = Resources.Device_NoStorageAvailable;
                    this.ShowDeviceDetailInfo(false);
                }
                else
                {
                    this.ShowDeviceDetailInfo(true);
                }
                // Under the "#,###" format, zero becomes an empty string, so a hidden label would
                // read only the word for bytes.
                this.m_capacityBytesText.Text = TotalSpace.ToString("#,###") + " " + Resources.Device_bytes;
                this.m_usedBytesText.Text = UsedSpace.ToString("#,###") + " " + Resources.Device_bytes;
                this.m_freeBytesText.Text = AvailableSpace.ToString("#,###") + " " + Resources.Device_bytes;
            }
            else
            {
                m_noInfoAvailableLabel.Text = Resources.Device_NoDeviceSelected;
                this.ShowDeviceDetailInfo(false);
            }

            // Refresh forces panel1_Paint to run straight away, so the pie and legend follow the
            // new selection and the m_bDrawBoxes flag.
            this.panel1.Refresh();
        }

        /// <summary>
        /// Switches between the detail labels with the legend boxes and the single message label;
        /// exactly one of the two is visible at any time.
        /// </summary>
        private void ShowDeviceDetailInfo(bool bShow)
        {
            m_capacityBytesText.Visible = bShow;
            m_usedBytesText.Visible = bShow;
            m_freeBytesText.Visible = bShow;
            m_capacityLabel.Visible = bShow;
            m_usedSpaceLabel.Visible = bShow;
            m_freeSpaceLabel.Visible = bShow;
            this.m_noInfoAvailableLabel.Visible = !bShow;
            this.m_bDrawBoxes = bShow;
        }

        #region CONTEXT MENU STUFF

        /// <summary>
        /// Rebuilds the menu on every opening from the current row count. One row offers a single
        /// copy item. More rows offer copy-all, plus copy-selected when a row is selected. An empty
        /// list cancels the opening, so no empty menu appears.
        /// </summary>
        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.m_contextMenu.Items.Clear();
            bool empty = true;

            if (this.m_list.Items.Count == 1)
            {
                // The item's Name is the key that contextMenu_ItemClicked compares against, so the
                // two strings must match.
                ToolStripMenuItem item = new ToolStripMenuItem(Resources.LocalDomainPropertiesDialog_CopyDevicePropertiesToClipboard, null, null, "LocalDomainPropertiesDialog_CopyDevicePropertiesToClipboard");
                this.m_contextMenu.Items.Add(item);
                empty = false;
            }
            else if ( this.m_list.Items.Count > 1 )
            {
                if (this.m_list.SelectedItems.Count > 0)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(Resources.LocalDomainPropertiesDialog_CopySelectedToClipboard, null, null, "LocalDomainPropertiesDialog_CopySelectedToClipboard");
                    this.m_contextMenu.Items.Add(item);
                };

                ToolStripMenuItem item2 = new ToolStripMenuItem(Resources.LocalDomainPropertiesDialog_CopyAllToClipboard, null, null, "LocalDomainPropertiesDialog_CopyAllToClipboard");
                this.m_contextMenu.Items.Add(item2);
                empty = false;
            };

            e.Cancel = empty;
        }

        /// <summary>
        /// Sends the clicked item to a copy routine by matching its Name against the keys set in
        /// contextMenu_Opening.
        /// </summary>
        private void contextMenu_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            #region COPY DEVICE PROPERTIES
            if ( e.ClickedItem.Name == "LocalDomainPropertiesDialog_CopyDevicePropertiesToClipboard" )
            {
                // This item is offered only when the list holds exactly one row, so index 0
                // exists.
                this.CopyDevicePropertiesToClipboard(this.m_list.Items[0]);
                return;
            } 
           
            if ( e.ClickedItem.Name == "LocalDomainPropertiesDialog_CopySelectedToClipboard" )
            {
                this.CopySelectedDevicePropertiesToClipboard();
                return;
            }
            
            if ( e.ClickedItem.Name == "LocalDomainPropertiesDialog_CopyAllToClipboard" )
            {
                this.CopyAllDevicePropertiesToClipboard();
                return;
            };
            #endregion
        }

        /// <summary>
        /// Places a header line and one row on the clipboard as text. Any failure is reported in a
        /// warning box instead of being thrown.
        /// </summary>
        private void CopyDevicePropertiesToClipboard(ListViewItem item)
        {
            try
            {
                StringBuilder data = new StringBuilder();
                data.AppendLine(this.GetColumnsAsTabDelimitedText());
                data.AppendLine(this.GetItemAsTabDelimitedText(item.Index));

                if (data.Length > 0)
                {
                    DataObject dataObject = new DataObject();
                    dataObject.SetData(DataFormats.Text, data);
                    // Passing true asks the clipboard to keep the data after this application
                    // exits.
                    Clipboard.SetDataObject(dataObject, true);
                }
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(this, Resources.GenericError_UnableToCopy, exception,
                    Resources.GenericError_UnableToCopyTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Copies the header plus every selected row, in the order of SelectedIndices. Since the
        /// list does not allow multiple selection, this is at most one row.
        /// </summary>
        private void CopySelectedDevicePropertiesToClipboard()
        {
            try
            {
                if (this.m_list.SelectedItems.Count > 0)
                {
                    StringBuilder data = new StringBuilder();
                    data.AppendLine(this.GetColumnsAsTabDelimitedText());

                    foreach (int index in this.m_list.SelectedIndices)
                    {
                        data.AppendLine(this.GetItemAsTabDelimitedText(index));
                    };

                    if (data.Length > 0)
                    {
                        DataObject dataObject = new DataObject();
                        dataObject.SetData(DataFormats.Text, data);
                        Clipboard.SetDataObject(dataObject, true);
                    };
                };
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(this, Resources.GenericError_UnableToCopy, exception,
                    Resources.GenericError_UnableToCopyTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Copies the header plus every row in list order, with the same error handling as the
        /// other copy routines.
        /// </summary>
        private void CopyAllDevicePropertiesToClipboard()
        {
            try
            {
                if (this.m_list.Items.Count > 0)
                {
                    StringBuilder data = new StringBuilder();
                    data.AppendLine(this.GetColumnsAsTabDelimitedText());

                    foreach (ListViewItem item in this.m_list.Items)
                    {
                        data.AppendLine(this.GetItemAsTabDelimitedText(item.Index));
                    };

                    if (data.Length > 0)
                    {
                        DataObject dataObject = new DataObject();
                        dataObject.SetData(DataFormats.Text, data);
                        Clipboard.SetDataObject(dataObject, true);
                    };
                };
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(this, Resources.GenericError_UnableToCopy, exception, 
                    Resources.GenericError_UnableToCopyTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns the column headers joined by tabs in their on-screen order, with "---" in place
        /// of any empty header.
        /// </summary>
        private string GetColumnsAsTabDelimitedText()
        {
            if (this.m_list.Columns.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            bool firstRun = true;

            // The dictionary maps each display position to its real column index. For example, if
            // Status is dragged to the front, position 0 maps to index 2. The loop below then
            // walks positions 0 to Count−1.
            Dictionary<int, int> columns = new Dictionary<int, int>();
            foreach (ColumnHeader header in this.m_list.Columns)
            {
                int displayIndex = header.DisplayIndex;
                int index = header.Index;
                columns.Add(displayIndex, index);
            }

            for (int i = 0; i < columns.Count; i++)
            {
                if (!firstRun)
                {
                    builder.Append('\t');
                }
                string columnText = this.m_list.Columns[columns[i]].Text;
                builder.Append(columnText.Length > 0 ? columnText : "---");
                firstRun = false;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns one row's cells joined by tabs in the same column order as the header line. An
        /// index outside the list gives an empty string.
        /// </summary>
        private string GetItemAsTabDelimitedText(int index)
        {
            if (this.m_list.Items.Count == 0 || index < 0 || index >= this.m_list.Items.Count)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            ListViewItem item = this.m_list.Items[index];
            bool firstRun = true;

            Dictionary<int, int> columns = new Dictionary<int, int>();
            foreach (ColumnHeader header in this.m_list.Columns)
            {
                int displayIndex = header.DisplayIndex;
                int actualIndex = header.Index;
                columns.Add(displayIndex, actualIndex);
            }

            for (int i = 0; i < columns.Count; i++)
            {
                // Output stops at the first column with no matching sub-item, so a row with fewer
                // sub-items produces fewer fields than the header.
                if (columns[i] >= item.SubItems.Count)
                {
                    firstRun = false;
                    break;
                }

                if (!firstRun)
                {
                    builder.Append('\t');
                }
                string columnText = item.SubItems[columns[i]].Text;
                // Empty cells become " - ". For example, a device with no storage data copies its
                // three space columns as " - ", because GetGMKString returned empty strings for
                // them.
                builder.Append(columnText.Length > 0 ? columnText : " - ");
                firstRun = false;
            }

            return builder.ToString();
        }

        #endregion

        /// <summary>
        /// Disposes the designer's component container, which owns the context menu, before the
        /// base form cleans up its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (this.components != null) 
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the controls and wires the list's SelectedIndexChanged, the panel's Paint and the
		/// context menu's Opening and ItemClicked handlers. HideSelection is off, so the selected
		/// row stays highlighted while the context menu is open. MultiSelect is off, so at most one
		/// row can be selected. The OK button is both the accept button and the source of the
		/// dialog's OK result.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.OK = new System.Windows.Forms.Button();
            this.m_list = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_freeSpaceLabel = new System.Windows.Forms.Label();
            this.m_freeBytesText = new System.Windows.Forms.Label();
            this.m_usedBytesText = new System.Windows.Forms.Label();
            this.m_usedSpaceLabel = new System.Windows.Forms.Label();
            this.m_noInfoAvailableLabel = new System.Windows.Forms.Label();
            this.m_capacityBytesText = new System.Windows.Forms.Label();
            this.m_capacityLabel = new System.Windows.Forms.Label();
            this.m_contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Location = new System.Drawing.Point(432, 335);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 1;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            // 
            // m_list
            // 
            this.m_list.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(243)))), ((int)(((byte)(238)))));
            this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_list.HideSelection = false;
            this.m_list.Location = new System.Drawing.Point(3, 3);
            this.m_list.MultiSelect = false;
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(489, 175);
            this.m_list.TabIndex = 0;
            this.m_list.UseCompatibleStateImageBehavior = false;
            this.m_list.View = System.Windows.Forms.View.Details;
            this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(243)))), ((int)(((byte)(238)))));
            this.panel1.Controls.Add(this.m_freeSpaceLabel);
            this.panel1.Controls.Add(this.m_freeBytesText);
            this.panel1.Controls.Add(this.m_usedBytesText);
            this.panel1.Controls.Add(this.m_usedSpaceLabel);
            this.panel1.Controls.Add(this.m_noInfoAvailableLabel);
            this.panel1.Controls.Add(this.m_capacityBytesText);
            this.panel1.Controls.Add(this.m_capacityLabel);
            this.panel1.Controls.Add(this.m_list);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(495, 308);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // m_freeSpaceLabel
            // 
            this.m_freeSpaceLabel.AutoSize = true;
            this.m_freeSpaceLabel.Location = new System.Drawing.Point(265, 251);
            this.m_freeSpaceLabel.Name = "m_freeSpaceLabel";
            this.m_freeSpaceLabel.Size = new System.Drawing.Size(63, 13);
            this.m_freeSpaceLabel.TabIndex = 3;
            this.m_freeSpaceLabel.Text = "Free space:";
            this.m_freeSpaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_freeBytesText
            // 
            this.m_freeBytesText.Location = new System.Drawing.Point(342, 251);
            this.m_freeBytesText.Name = "m_freeBytesText";
            this.m_freeBytesText.Size = new System.Drawing.Size(140, 13);
            this.m_freeBytesText.TabIndex = 4;
            this.m_freeBytesText.Text = "0 bytes";
            this.m_freeBytesText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_usedBytesText
            // 
            this.m_usedBytesText.Location = new System.Drawing.Point(338, 225);
            this.m_usedBytesText.Name = "m_usedBytesText";
            this.m_usedBytesText.Size = new System.Drawing.Size(144, 13);
            this.m_usedBytesText.TabIndex = 5;
            this.m_usedBytesText.Text = "0 bytes";
            this.m_usedBytesText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_usedSpaceLabel
            // 
            this.m_usedSpaceLabel.AutoSize = true;
            this.m_usedSpaceLabel.Location = new System.Drawing.Point(265, 225);
            this.m_usedSpaceLabel.Name = "m_usedSpaceLabel";
            this.m_usedSpaceLabel.Size = new System.Drawing.Size(67, 13);
            this.m_usedSpaceLabel.TabIndex = 2;
            this.m_usedSpaceLabel.Text = "Used space:";
            this.m_usedSpaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_noInfoAvailableLabel
            // 
            this.m_noInfoAvailableLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_noInfoAvailableLabel.Location = new System.Drawing.Point(3, 229);
            this.m_noInfoAvailableLabel.Name = "m_noInfoAvailableLabel";
            this.m_noInfoAvailableLabel.Size = new System.Drawing.Size(489, 23);
            this.m_noInfoAvailableLabel.TabIndex = 7;
            this.m_noInfoAvailableLabel.Text = "label1";
            this.m_noInfoAvailableLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_capacityBytesText
            // 
            this.m_capacityBytesText.Location = new System.Drawing.Point(342, 199);
            this.m_capacityBytesText.Name = "m_capacityBytesText";
            this.m_capacityBytesText.Size = new System.Drawing.Size(140, 13);
            this.m_capacityBytesText.TabIndex = 6;
            this.m_capacityBytesText.Text = "0 bytes";
            this.m_capacityBytesText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_capacityLabel
            // 
            this.m_capacityLabel.AutoSize = true;
            this.m_capacityLabel.Location = new System.Drawing.Point(265, 199);
            this.m_capacityLabel.Name = "m_capacityLabel";
            this.m_capacityLabel.Size = new System.Drawing.Size(54, 13);
            this.m_capacityLabel.TabIndex = 1;
            this.m_capacityLabel.Text = "Capacity: ";
            this.m_capacityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.Size = new System.Drawing.Size(61, 4);
            this.m_contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            this.m_contextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenu_ItemClicked);
            // 
            // LocalDomainPropertiesDialog
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(519, 368);
            this.ContextMenuStrip = this.m_contextMenu;
            this.Controls.Add(this.OK);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocalDomainPropertiesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Local Domain Properties";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
