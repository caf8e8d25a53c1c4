using System;
using System.Windows.Forms;
using System.Drawing;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using static Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager.MAMUISharedResourceManager;


namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties
{
    public partial class DevicePropertiesDlg : System.Windows.Forms.Form
    {
        private long m_totalBytes;
        private long m_availableBytes;
        private string m_title;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager.MAMUISharedResourceManager.LEDRenderer.LEDColors m_onlineColor;
        private Color m_localColor;
        private ImageList m_imageList;

        public DevicePropertiesDlg()
        {
            Resources.Culture = Application.CurrentCulture;
            InitializeComponent();

            Globals.SwitchOffCompatibleTextRendering(this);

            m_btnOK.Text = Resources.Button_OK;

            m_deviceTypeText.Text = Resources.Device_Unknown;
            m_deviceTypeLabel.Text = Resources.Device_TypeLabel;
            m_capacityLabel.Text = Resources.Device_CapacityLabel;
            m_freeSpaceLabel.Text = Resources.Device_FreeSpaceLabel;
            m_usedSpaceLabel.Text = Resources.Device_UsedSpaceLabel;
            m_statusText.Text = Resources.Device_Unknown;
            m_locationText.Text = Resources.Device_Unknown;
            m_statusLabel.Text = Resources.Device_StatusLabel;
            m_locationLabel.Text = Resources.Device_LocationLabel;
            this.Text = Resources.Device_PropertiesTitle;

            m_totalBytes = 0;
            m_availableBytes = 0;
            m_title = Resources.Device_Properties;
            m_onlineColor = LEDRenderer.LEDColors.Red;
            m_localColor = Color.Red;
        }

        public bool LoadDeviceProperties( Identity device )
        {
            bool ret = false;

            int deviceTypeImageIndex = -1;

            // get the image for the device type
            AskService askService = AskService.GetInstance();
            if (askService != null)
            {
                m_imageList = askService.RegisteredTypeImageList.GetImageList( 48, 48, ColorDepth.Depth32Bit );
                deviceTypeImageIndex = askService.RegisteredTypeImageList.GetImageIndex( device.Uri.RegisteredType );
            }
            else
            {
                m_imageList = null;
            }

            // get asset info for device
            AssetManagerService svc = null;
            try
            {
                svc = AssetManagerService.GetInstance();
            }
            catch (Exception)
            {
                return ret;
            }

            if (svc != null)
            {
                AssetInfo assetInfo = null;
                try
                {
                    assetInfo = svc.GetAssetInfo(device.Uri);
                }
                catch (System.Exception)
                {
                }
                
                if (assetInfo != null && assetInfo.AssetProperties != null &&
                    assetInfo.AssetProperties.ContainsKey("TotalStorageSpaceInBytes") &&
                    assetInfo.AssetProperties.ContainsKey("AvailableStorageSpaceInBytes"))
                {
                    m_totalBytes = (long)assetInfo.GetProperty("TotalStorageSpaceInBytes");
                    m_availableBytes = (long)assetInfo.GetProperty("AvailableStorageSpaceInBytes");
                    long usedBytes = (m_totalBytes - m_availableBytes);

                    long kTB = 1024L * 1024L * 1024L * 1024L;
                    long kGB = 1024L * 1024L * 1024L;
                    long kMB = 1024L * 1024L;
                    long kKB = 1024L;

                    m_capacityBytesText.Text = m_totalBytes.ToString("#,###") + Resources.Device_bytes;
                    m_freeBytesText.Text = m_availableBytes.ToString("#,###") + Resources.Device_bytes;
                    m_usedBytesText.Text = (m_totalBytes - m_availableBytes).ToString("#,###.#") + Resources.Device_bytes;

                    if (usedBytes < kMB)
                    {
                        m_usedGBText.Text = ((double)usedBytes / kKB).ToString("#,###.#") + " KB";
                    }
                    else if (usedBytes < kGB)
                    {
                        m_usedGBText.Text = ((double)usedBytes / kMB).ToString("#,###.#") + " MB";
                    }
                    else if (usedBytes < kTB)
                    {
                        m_usedGBText.Text = ((double)usedBytes / kGB).ToString("#,###.#") + " GB";
                    }
                    else
                    {
                        m_usedGBText.Text = ((double)usedBytes / kTB).ToString("#,###.#") + " TB";
                    }

                    if (m_availableBytes < kMB)
                    {
                        m_freeGBText.Text = ((double)m_availableBytes / kKB).ToString("#,###.#") + " KB";
                    }
                    else if (m_availableBytes < kGB)
                    {
                        m_freeGBText.Text = ((double)m_availableBytes / kMB).ToString("#,###.#") + " MB";
                    }
                    else if (m_availableBytes < kTB)
                    {
                        m_freeGBText.Text = ((double)m_availableBytes / kGB).ToString("#,###.#") + " GB";
                    }
                    else
                    {
                        m_freeGBText.Text = ((double)m_availableBytes / kTB).ToString("#,###.#") + " TB";
                    }

                    if (m_totalBytes < kMB)
                    {
                        m_capacityGBText.Text = ((double)m_totalBytes / kKB).ToString("#,###.#") + " KB";
                    }
                    else if (m_totalBytes < kGB)
                    {
                        m_capacityGBText.Text = ((double)m_totalBytes / kMB).ToString("#,###.#") + " MB";
                    }
                    else if (m_totalBytes < kTB)
                    {
                        m_capacityGBText.Text = ((double)m_totalBytes / kGB).ToString("#,###.#") + " GB";
                    }
                    else
                    {
                        m_capacityGBText.Text = ((double)m_totalBytes / kTB).ToString("#,###.#") + " TB";
                    }
                }
            }

            m_locationText.Text = device.IsLocal ? Resources.Device_Location_Local : Resources.Device_Location_Remote;
            m_statusText.Text = device.State == ServiceState.Online? Resources.Device_Status_Online : Resources.Device_Status_Offline;
            m_deviceTypeText.Text = device.Uri.RegisteredType.Format;
            m_localColor = device.IsLocal? Color.Green : Color.Red;
            m_onlineColor = device.State == ServiceState.Online ? LEDRenderer.LEDColors.Green : LEDRenderer.LEDColors.Red;

            this.Text = device.Name + " " + Resources.Device_Properties;

            if (m_imageList != null && deviceTypeImageIndex >= 0)
            {
                m_deviceIcon.Image = m_imageList.Images[deviceTypeImageIndex];
            }

            return ret;
        }

        private void DrawFilledSunkenBox(Graphics g, Point pt, Color c, int boxSize)
        {
            // outline
            g.DrawLine(SystemPens.ButtonShadow, pt.X, pt.Y, pt.X + boxSize - 1, pt.Y);
            g.DrawLine(SystemPens.ButtonShadow, pt.X, pt.Y, pt.X, pt.Y + boxSize - 1);
            g.DrawLine(SystemPens.ControlDarkDark, pt.X + 1, pt.Y + 1, pt.X + boxSize - 2, pt.Y + 1);
            g.DrawLine(SystemPens.ControlDarkDark, pt.X + 1, pt.Y + 1, pt.X + 1, pt.Y + boxSize - 2);
            g.DrawLine(SystemPens.ControlLightLight, pt.X + boxSize - 1, pt.Y + 1, pt.X + boxSize - 1, pt.Y + boxSize);
            g.DrawLine(SystemPens.ControlLightLight, pt.X + 1, pt.Y + boxSize - 1, pt.X + boxSize - 1, pt.Y + boxSize - 1);
            // filled inside
            SolidBrush brush = new SolidBrush(c);
            g.FillRectangle(brush, pt.X + 2, pt.Y + 2, boxSize - 3, boxSize - 3);
            brush.Dispose();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // a border around our group box
            e.Graphics.DrawRectangle( SystemPens.ControlDark, 0, 0, panel1.Width - 1, panel1.Height - 1 );
            int lineY = 75;
            // a horizontal across
            e.Graphics.DrawLine(SystemPens.ControlDark, 14, lineY, panel1.Right - 14 * 2, lineY );
            // now just below our free/used space boxes as well
            lineY = 140;
            e.Graphics.DrawLine( SystemPens.ControlDark, 14, lineY, panel1.Right - 14 * 2, lineY );

            // free/used space boxes on the left side, relative to their labels
			DrawFilledSunkenBox( e.Graphics, new Point( m_usedSpaceLabel.Location.X - 20, m_usedSpaceLabel.Location.Y ), Color.Blue, 14 );
			DrawFilledSunkenBox( e.Graphics, new Point( m_freeSpaceLabel.Location.X - 20, m_freeSpaceLabel.Location.Y ), Color.Magenta, 14 );
			
			// LED relative to the status text
			LEDRenderer.DrawLED( e.Graphics, new Point( m_statusText.Location.X - 15, m_statusText.Location.Y ), m_onlineColor, 13 );

            if (m_totalBytes > 0)
            {
                DrawPie(e.Graphics, new Rectangle(this.ClientRectangle.Width/2-100, 190, 173, 90));
            }
        }

        private void DrawPie(Graphics g, Rectangle rect)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // 0 deg is to the right, and we work counter-clockwise.
            float pieStart = 180;
            float pieUsedSweep = 360.0F * (m_totalBytes - m_availableBytes) / m_totalBytes;
            float pieFreeStart = pieStart + pieUsedSweep;
            float pieFreeSweep = 360.0F - pieUsedSweep;

            // draw 'under' the ellipse as a deeper pie
            for (int i = 10; i > 0; i--)
            {
                g.FillEllipse(SystemBrushes.ControlDarkDark, rect.X, rect.Y + i, rect.Width, rect.Height);
            }

            // draw the top pie
            g.FillPie(new SolidBrush(Color.Blue), rect, pieStart, pieUsedSweep);
            g.FillPie(new SolidBrush(Color.Magenta), rect, pieFreeStart, pieFreeSweep);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
