using System;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    /// <summary>
    /// A UserControl that reports to its host when focus enters or leaves it (or any of its
    /// children) and when its menu items change. By default it offers no menu items.
    /// </summary>
    public class MAMUIManagedMenuControl : UserControl, IMAMUIManagedMenuControl
    {
        #region IMAMUIManagedMenuControl Members

        public event ControlIsActive OnControlIsActive;
        public event ControlIsInactive OnControlIsInactive;
        public event MenuUpdate OnMenuUpdate;
        public event ControlActive OnControlActive;

        public virtual MenuGroups GetAvailableMenuGroups()
        {
            return MenuGroups.None;
        }

        /// <summary>
        /// Never null: a control without items returns an empty array.
        /// </summary>
        public virtual ToolStripItem[] GetMenuItems(MenuGroups groups)
        {
            return new ToolStripItem[0];
        }

        #endregion

        /// <summary>
        /// Tells the host to ask again for this control's menu items.
        /// </summary>
        protected void NotifyMenuUpdate()
        {
            MenuUpdate handler = OnMenuUpdate;
            if (handler != null)
                handler(this);
        }

        #region Overrides

        /// <summary>
        /// Enter is raised when focus moves into this control or one of its children, so the
        /// control counts as active as long as it contains the focus.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            ControlIsActive handler = OnControlIsActive;
            if (handler != null)
                handler(this);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            ControlIsInactive handler = OnControlIsInactive;
            if (handler != null)
                handler(this);
        }

        #endregion
    }
}
