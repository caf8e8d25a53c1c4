using System;
using System.Drawing;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// Drop-down that shows a user control below its owner control (a combo-like button) and
    /// closes when the user clicks elsewhere.
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        /// <summary>
        /// Which edge of the owner the drop-down lines up with.
        /// </summary>
        public enum Placement
        {
            BottomLeft,
            BottomRight
        }

        private UserControl m_content;
        private Control m_owner;
        private ToolStripControlHost m_host;
        private Placement m_horizontalPlacement = Placement.BottomLeft;
        private int m_animationSpeed;

        /// <summary>
        /// Raised when the drop-down has closed.
        /// </summary>
        public event EventHandler DropDownClosed;

        public Popup(UserControl content, Control owner)
        {
            m_content = content;
            m_owner = owner;
            AutoSize = false;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
            DropShadowEnabled = false;
            m_host = new ToolStripControlHost(content);
            m_host.AutoSize = false;
            m_host.Padding = Padding.Empty;
            m_host.Margin = Padding.Empty;
            Items.Add(m_host);
        }

        /// <summary>
        /// The control shown in the drop-down.
        /// </summary>
        public UserControl UserControl
        {
            get { return m_content; }
        }

        /// <summary>
        /// Duration of the opening animation in milliseconds; 0 opens at once.
        /// </summary>
        public int AnimationSpeed
        {
            get { return m_animationSpeed; }
            set { m_animationSpeed = Math.Max(0, value); }
        }

        public Placement HorizontalPlacement
        {
            get { return m_horizontalPlacement; }
            set { m_horizontalPlacement = value; }
        }

        /// <summary>
        /// Opens below the owner, sized to the content.
        /// </summary>
        public new void Show()
        {
            Size size = m_content.Size;
            m_host.Size = size;
            Size = size;
            int x = m_horizontalPlacement == Placement.BottomRight ? m_owner.Width - size.Width : 0;
            Show(m_owner, new Point(x, m_owner.Height));
            m_content.Focus();
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            EventHandler handler = DropDownClosed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
