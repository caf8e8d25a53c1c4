/*
 * Draws a combo-box-like control that opens a drop-down Popup hosting a UserControl, and a
 * subclass whose drop-down is a checkable three-state tree. PopupControl records hover and press
 * state from mouse events, and OnPaint turns that state into visual-style combo drawing or a
 * classic ControlPaint fallback. A left click, or Alt with Up or Down, shows the popup, first
 * widening the content to the control's width when the content is sizeable. When the popup closes,
 * UpdateText runs and DropDownClosed is raised again for listeners. PopupTree overrides UpdateText
 * so the shown text lists the checked nodes.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel.Design;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

#endregion

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    /// <summary>
    /// Owner-drawn field that shows the Text of the current choice and opens its Popup on demand;
    /// subclasses decide what Text is by overriding UpdateText.
    /// </summary>
    public class PopupControl : Control
    {
        #region Voids / Functions

        /// <summary>
        /// bSizeableContent makes the hosted control take this control's width before each show;
        /// when it is false, the popup is placed with BottomRight horizontal placement instead.
        /// </summary>
        public PopupControl(UserControl popupControl, bool bSizeableContent)
        {
            // UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint, and ResizeRedraw
            // repaints on resize because the button's position depends on the right edge.
            SetStyle(ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw |
                     ControlStyles.StandardClick |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer,
                     true);

            // No need for double clicks
            SetStyle(ControlStyles.StandardDoubleClick, false);

            DoubleBuffered = true;

            m_state = HoverState.Normal;
            m_popup = new Popup(popupControl, this);
            m_popup.DropDownClosed += new EventHandler(m_popup_DropDownClosed);

            m_popup.AnimationSpeed = 0;
            m_sizeableContent = bSizeableContent;
            if (!bSizeableContent)
            {
                m_popup.HorizontalPlacement = Popup.Placement.BottomRight;
            }


            // UpdateText is virtual, so in a subclass this call already runs the override, before
            // the subclass constructor body; m_popup must be assigned above for that to work.
            UpdateText();
            
        }

        /// <summary>
        /// The text is rebuilt after closing, because the choices may have been changed inside the
        /// popup, and then the event is passed on with the popup as sender.
        /// </summary>
        void m_popup_DropDownClosed(object sender, EventArgs e)
        {
            UpdateText();
            if (DropDownClosed != null)
            {
                DropDownClosed(sender, e);
            }
        }

        /// <summary>
        /// The base version only schedules a repaint; overrides set Text first and then call it.
        /// </summary>
        public virtual void UpdateText()
        {
            Invalidate();
        }

        #endregion

        #region Events

        public event EventHandler DropDownClosed;
        #endregion

        #region Definitions

        private enum HoverState
        {
            Normal,     // Normal
            Hot,        // Mouse is over 
            Pressed     // Button is pressed
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Written by the mouse handlers and read only by OnPaint.
        /// </summary>
        private HoverState m_state;
        private Popup m_popup;
        bool m_sizeableContent;

        #endregion

        #region Properties

        protected Control UserControl
        {
            get { return m_popup.UserControl; }
        }

        protected Popup Popup
        {
            get { return m_popup; }
        }

        #endregion

        #region Event Handler Overrides

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Visual-style drawing is used only when both the renderer and the application support
            // it; otherwise the classic branch below draws an equivalent look.
            if (ComboBoxRenderer.IsSupported && Application.RenderWithVisualStyles)
            {
                ComboBoxState state = ComboBoxState.Normal;
                switch (m_state)
                {
                    case HoverState.Normal:
                    default:
                        state = ComboBoxState.Normal;
                        break;
                    case HoverState.Hot:
                        state = ComboBoxState.Hot;
                        break;
                    case HoverState.Pressed:
                        state = ComboBoxState.Pressed;
                        break;

                }

                // Disabled overrides any hover or press state.
                if (!Enabled)
                {
                    state = ComboBoxState.Disabled;
                }

                ComboBoxRenderer.DrawTextBox(e.Graphics, base.ClientRectangle, state);
                Rectangle rcButton = ClientRectangle;
                // The button takes the rightmost 19 pixels, shrunk by 1 on each side; for a 120 by
                // 21 control it becomes X 102, width 17, height 19.
                rcButton.X = rcButton.Right - 19;
                rcButton.Width = 19;
                rcButton.Inflate(-1, -1);
                ComboBoxRenderer.DrawDropDownButton(e.Graphics, rcButton, state);

                Rectangle rcText = ClientRectangle;
                // The text area leaves room for the button and a 3 pixel margin; for 120 by 21 it
                // is 97 by 15 at (3, 3).
                rcText.Width -= 17;
                rcText.Inflate(-3, -3);

                // Like a focused combo box, the whole text area is highlighted while the control
                // has focus.
                if (Focused)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, rcText);
                }

                // The text color is the highlight text when focused, otherwise ForeColor, or gray
                // when disabled; long text is cut with an ellipsis.
                TextRenderer.DrawText(e.Graphics,
                    base.Text,
                    base.Font,
                    rcText,
                    (Focused)
                     ? SystemColors.HighlightText
                     : (Enabled)
                        ? base.ForeColor
                        : SystemColors.GrayText,
                    Color.Transparent,
                    TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
            }
            else
            {
                ButtonState comboState = ButtonState.Normal;
                switch (m_state)
                {
                    case HoverState.Normal:
                    default:
                        comboState = ButtonState.Normal;
                        break;
                    // ButtonState has no hot look, so hover draws like Normal in the classic
                    // branch.
                    case HoverState.Hot:
                        comboState = ButtonState.Normal;
                        break;
                    case HoverState.Pressed:
                        comboState = ButtonState.Pushed;
                        break;
                }

                if (!Enabled)
                {
                    comboState = ButtonState.Inactive;
                }

                e.Graphics.FillRectangle(Enabled ? SystemBrushes.Window : SystemBrushes.Control, ClientRectangle);
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);

                Rectangle rcButton = base.ClientRectangle;
                // The classic button is 22 pixels wide minus 2 on each side, leaving 18 pixels.
                rcButton.X = base.ClientRectangle.Right - 22;
                rcButton.Width = 22;
                rcButton.Inflate(-2, -2);
                ControlPaint.DrawComboButton(e.Graphics, rcButton, comboState);

                Rectangle rcText = ClientRectangle;
                rcText.Width -= 20;
                rcText.Inflate(-2, -3);
                rcText.Offset(1, 0);

                if (Focused)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, rcText);
                }

                TextRenderer.DrawText(e.Graphics,
                    base.Text,
                    base.Font,
                    rcText,
                    (Focused)
                     ? SystemColors.HighlightText
                     : (Enabled)
                        ? base.ForeColor
                        : SystemColors.GrayText,
                    Color.Transparent,
                    TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Repainted because the highlight in OnPaint depends on Focused.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                // Modifiers must equal Alt exactly, so Ctrl+Alt or Shift+Alt with an arrow does
                // not open the popup.
                if (e.Modifiers == Keys.Alt)
                {
                    if (m_sizeableContent)
                    {
                        m_popup.UserControl.Width = Width;
                    }
                    m_popup.Show();
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            m_state = HoverState.Hot;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_state = HoverState.Normal;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Taking focus on press makes the text highlight and keyboard handling apply at
                // once.
                Focus();

                m_state = HoverState.Pressed;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_state = HoverState.Normal;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Unlike the press handlers, this has no button check, so it opens the popup on any click
        /// the base raises.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (m_sizeableContent)
            {
                m_popup.UserControl.Width = Width;
            }
            m_popup.Show();
            base.OnMouseClick(e);
        }

        #endregion
    }

    /// <summary>
    /// Drop-down of a checkable tree whose Text lists the checked nodes.
    /// </summary>
    public class PopupTree : PopupControl
    {
        #region Void / Functions

        /// <summary>
        /// true makes the tree take the control's width before every show.
        /// </summary>
        public PopupTree()
            : base(new PopupTreeViewDropDown(), true)
        {
            // Every check change refreshes the text, so it tracks the tree while the popup is
            // open.
            TreeView.AfterCheck += new TreeViewEventHandler(TreeView_AfterCheck);
            TreeView.KeyPress += new KeyPressEventHandler(TreeView_KeyPress);
            TreeView.CheckBoxes = true;
            UpdateText();
        }

        /// <summary>
        /// Return and Escape both only close the popup; no check state is undone, and any other key
        /// is left to the tree.
        /// </summary>
        void TreeView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Treeview closes
            if (e.KeyChar == (char)Keys.Return || e.KeyChar == (char)Keys.Escape)
            {
                Popup.Close();
                return;
            }
        }

        void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            UpdateText();
        }

        /// <summary>
        /// A checked node is added and its subtree skipped; otherwise its children are searched. If
        /// a parent is checked, only the parent appears, and if just two children are checked, both
        /// children appear.
        /// </summary>
        private void GetSelectedNodeList(ref List<ThreeStateTreeNode> nodeList, ThreeStateTreeNode parentNode)
        {
            if (parentNode.State == Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.CheckBoxState.Checked)
            {
                nodeList.Add(parentNode as ThreeStateTreeNode);
                return;
            }

            foreach (ThreeStateTreeNode tn in parentNode.Nodes)
            {
                GetSelectedNodeList(ref nodeList, tn);
            }
        }

        /// <summary>
        /// Text becomes "None" when nothing is checked, or the checked nodes' Text joined with
        /// commas in tree order.
        /// </summary>
        public override void UpdateText()
        {
            List<ThreeStateTreeNode> tempItemList = new List<ThreeStateTreeNode>();
            foreach (ThreeStateTreeNode node in TreeView.Nodes)
            {
                GetSelectedNodeList(ref tempItemList, node);
            }
            if (tempItemList.Count == 0)
            {
                Text = "None";
            }
            else
            {
                string strText = string.Empty;
                // The counter keeps the separator off the last item: A, B, C gives "A, B, C".
                int nKnt = 1;
                foreach (ThreeStateTreeNode tn in tempItemList)
                {
                    strText += tn.Text;
                    if (nKnt != tempItemList.Count)
                    {
                        strText += ", ";
                    }
                    nKnt++;
                }

                Text = strText;
            }
            base.UpdateText();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The cast relies on the popup hosting the PopupTreeViewDropDown passed by the
        /// constructor; any other content gives null here.
        /// </summary>
        public ThreeStateTreeView TreeView
        {
            get { return (Popup.UserControl as PopupTreeViewDropDown).TreeView; }
        }
        #endregion
    }
}
