/*
 * Makes a button with a separate drop-down arrow area that opens its ContextMenuStrip of options.
 * AddOption turns each option into a menu item; picking one copies its text and image onto the
 * button, stores its name as the current option, and raises OnChoiceSelected, which a click on the
 * main area also raises. While the split is shown, the button tracks its own PushButtonState from
 * mouse, key and focus events and paints itself. Each paint recomputes dropDownRectangle, which
 * the mouse and menu-closing handlers then use to tell arrow clicks from main-area clicks.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.ComponentModel;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{


	public class MultichoiceButton : Button
	{
		//------------------------------------------------------------------
		//has to be static to have the id through all instances of MultiChoiceButton
		static int BorderSize = SystemInformation.Border3DSize.Width * 2;
		/// <summary>
		/// Width in pixels of the arrow area at the button's right edge, or its left edge in
		/// right-to-left layout.
		/// </summary>
		const int PushButtonWidth = 14;
		//------------------------------------------------------------------
		public event System.EventHandler OnChoiceSelected;

		bool showSplit = true;
		bool imageOnly = true;
		string currentOption = string.Empty;
		/// <summary>
		/// Stays empty until the first paint, so until then no mouse point counts as being inside
		/// the arrow area.
		/// </summary>
		Rectangle dropDownRectangle = new Rectangle();

		PushButtonState m_state;

		/// <summary>
		/// Set when a click on the arrow closes the menu, so the mousedown that caused the close is
		/// swallowed once instead of reopening the menu.
		/// </summary>
		bool skipNextOpen;

		public MultichoiceButton()
		{
			ContextMenuStrip = new ContextMenuStrip();
		}

		#region helper functions
		public void ClearOptions()
		{
			this.ContextMenuStrip.Items.Clear();
		}
		public void EnableOption(string name, bool enabled)
		{
			if (this.ContextMenuStrip.Items.ContainsKey(name))
			{
				this.ContextMenuStrip.Items[name].Enabled = enabled;
			}
		}

		public void AddOption(string text, Image img, string name, Keys shortcutKeys)
		{
			ToolStripMenuItem item = new ToolStripMenuItem();
			item.Text = text;
			item.Image = img;
			item.Name = name;
			item.ShortcutKeys = shortcutKeys;

			item.Click += new EventHandler(item_Click);

			// Only the first added option becomes current. The button's own text and image are
			// left unchanged until an item is clicked or CurrentOption is set.
			if (string.IsNullOrEmpty(currentOption))
			{
				currentOption = name;
			}

			this.ContextMenuStrip.Items.Add(item);
		}

		private void item_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			this.Text = item.Text;
			this.Image = item.Image;
			currentOption = item.Name;

			if (OnChoiceSelected != null)
			{
				OnChoiceSelected.Invoke(this, e);
			}
		}

		public string CurrentOption
		{
			get
			{
				return currentOption;
			}
			set
			{
				// The value must be the Name of an existing menu item; that item's image and text
				// are copied onto the button before the name is stored.
				this.Image = this.ContextMenuStrip.Items[value].Image;
				this.Text = this.ContextMenuStrip.Items[value].Text;
				currentOption = value;
			}
		}
		#endregion helper functions

		#region public properties

		[DefaultValue(true)]
		public bool ImageOnly
		{
			// There is no getter. When this is false, OnPaint also draws Text centred in the focus
			// rectangle.
			set
			{
				if (value != imageOnly)
				{
					imageOnly = value;
					this.Invalidate();
				}
			}
		}

		[DefaultValue(true)]
		public bool ShowSplit
		{
			set
			{
				if (value != showSplit)
				{
					showSplit = value;
					this.Invalidate();

					// The parent is asked to lay out again because GetPreferredSize only adds room
					// for the arrow while the split is shown.
					if (Parent != null)
					{
						Parent.PerformLayout();
					}
				}
			}
		}

		private PushButtonState State
		{
			get
			{
				return m_state;
			}
			set
			{
				if (m_state != value)
				{
					m_state = value;
					this.Invalidate();
				}
			}
		}
		#endregion public properties

		#region overridden methods

		/// <summary>
		/// Extra width is added only if the text plus the arrow would not fit. Example: text 60 px
		/// wide and base width 70 gives 60+14=74&gt;70, so the width grows by 14 plus twice
		/// BorderSize.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			Size baseSize = base.GetPreferredSize(proposedSize);
			if (showSplit && !string.IsNullOrEmpty(Text))
			{
				if (TextRenderer.MeasureText(Text, Font).Width + PushButtonWidth > baseSize.Width)
				{
					return baseSize + new Size(PushButtonWidth + BorderSize * 2, 0);
				}
			}
			return baseSize;
		}

		/// <summary>
		/// Down is treated as an input key so that OnKeyDown receives it and can open the menu.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			if (keyData.Equals(Keys.Down) && showSplit)
			{
				return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			if (!showSplit)
			{
				base.OnGotFocus(e);
				return;
			}
			if ((!State.Equals(PushButtonState.Pressed)) && (!State.Equals(PushButtonState.Disabled)))
			{
				State = PushButtonState.Default;
			}
		}

		protected override void OnKeyDown(KeyEventArgs kevent)
		{
			if (showSplit)
			{
				if (kevent.KeyCode.Equals(Keys.Down))
				{
					ShowContextMenuStrip();
				}
				else if (kevent.KeyCode.Equals(Keys.Space) && kevent.Modifiers == Keys.None)
				{
					State = PushButtonState.Pressed;
				}
			}
			base.OnKeyDown(kevent);
		}

		protected override void OnKeyUp(KeyEventArgs kevent)
		{
			// Releasing Space returns the state to Normal only while no mouse button is held, so a
			// mouse press still in progress stays Pressed.
			if (kevent.KeyCode.Equals(Keys.Space) && Control.MouseButtons == MouseButtons.None)
			{
				State = PushButtonState.Normal;
			}
			base.OnKeyUp(kevent);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if (!showSplit)
			{
				base.OnLostFocus(e);
				return;
			}
			if ((!State.Equals(PushButtonState.Pressed)) && (!State.Equals(PushButtonState.Disabled)))
			{
				State = PushButtonState.Normal;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			if (OnChoiceSelected != null)
			{
				OnChoiceSelected.Invoke(this, e);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// With the split shown the base handler is skipped: a press on the main area only sets
			// Pressed, and the click is raised from OnMouseUp.
			if (!showSplit)
			{
				base.OnMouseDown(e);
				return;
			}
			if (dropDownRectangle.Contains(e.Location))
			{
				ShowContextMenuStrip();
			}
			else
			{
				State = PushButtonState.Pressed;
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			if (!showSplit)
			{
				base.OnMouseEnter(e);
				return;
			}
			if ((!State.Equals(PushButtonState.Pressed)) && (!State.Equals(PushButtonState.Disabled)))
			{
				State = PushButtonState.Hot;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (!showSplit)
			{
				base.OnMouseLeave(e);
				return;
			}
			if ((!State.Equals(PushButtonState.Pressed)) && (!State.Equals(PushButtonState.Disabled)))
			{
				if (Focused)
				{
					State = PushButtonState.Default;
				}
				else
				{
					State = PushButtonState.Normal;
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			if (!showSplit)
			{
				base.OnMouseUp(mevent);
				return;
			}
			// Mouse-up is ignored while the menu is open, so closing the menu does not also count
			// as a click.
			if ((ContextMenuStrip == null) || (!ContextMenuStrip.Visible))
			{
				SetButtonDrawState();

				// Bounds is in parent coordinates, so the cursor is converted through Parent. A
				// click is raised only if the cursor is still over the button and outside the
				// arrow area.
				if (Bounds.Contains(Parent.PointToClient(Cursor.Position)))
				{
					if (!dropDownRectangle.Contains(mevent.Location))
					{
						OnClick(new EventArgs());
					}
				}
			}
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			if (!showSplit)
				return;
			Graphics g = pevent.Graphics;
			Rectangle bounds = ClientRectangle;

			PushButtonState state = State;
			if (!Enabled)
			{
				state = PushButtonState.Disabled;
			}

			// Without visual styles, the default button is drawn inset by one pixel, with a frame
			// around it to mark it as default.
			if ((state != PushButtonState.Pressed) && IsDefault && !Application.RenderWithVisualStyles)
			{
				Rectangle backgroundBounds = bounds;
				backgroundBounds.Inflate(-1, -1);
				ButtonRenderer.DrawButton(g, backgroundBounds, state);
				// Cheat for the default button flag.
				g.DrawRectangle(SystemPens.WindowFrame, 0, 0, bounds.Width - 1, bounds.Height - 1);
			}
			else
			{
				ButtonRenderer.DrawButton(g, bounds, state);
			}

			// Example: bounds 100x24 with BorderSize 4 gives an arrow area at x=85, y=4, 14 wide
			// and 16 high.
			dropDownRectangle = new Rectangle(bounds.Right - PushButtonWidth - 1, BorderSize, PushButtonWidth, bounds.Height - BorderSize * 2);

			int internalBorder = BorderSize;
			// Continuing the example, the focus rectangle is x=3, y=3, width 2+100-14-4=84, height
			// 2+24-8=18, covering the area left of the arrow.
			Rectangle focusRect = new Rectangle(internalBorder - 1,
												 internalBorder - 1,
												 2 + bounds.Width - dropDownRectangle.Width - internalBorder,
												 2 + bounds.Height - internalBorder * 2);

			bool drawSplitLine = true;

			if (RightToLeft == RightToLeft.Yes)
			{
				// In right-to-left layout the arrow area moves to the left edge, and the focus
				// rectangle starts just after it.
				dropDownRectangle.X = bounds.Left + 1;
				focusRect.X = dropDownRectangle.Right;
				if (drawSplitLine)
				{
					g.DrawLine(SystemPens.ButtonShadow, bounds.Left + PushButtonWidth, BorderSize, bounds.Left + PushButtonWidth, bounds.Bottom - BorderSize);
					g.DrawLine(SystemPens.ButtonFace, bounds.Left + PushButtonWidth + 1, BorderSize, bounds.Left + PushButtonWidth + 1, bounds.Bottom - BorderSize);
				}
			}
			else
			{
				if (drawSplitLine)
				{
					g.DrawLine(SystemPens.ButtonShadow, bounds.Right - PushButtonWidth, BorderSize, bounds.Right - PushButtonWidth, bounds.Bottom - BorderSize);
					g.DrawLine(SystemPens.ButtonFace, bounds.Right - PushButtonWidth - 1, BorderSize, bounds.Right - PushButtonWidth - 1, bounds.Bottom - BorderSize);
				}
			}

			if (Image != null)
			{
				// Centres the image inside the focus rectangle rather than the whole client area,
				// so the image stays clear of the arrow.
				Rectangle imageRect = new Rectangle(
					focusRect.X - ClientRectangle.X + focusRect.Width / 2 - Image.Size.Width / 2,
					focusRect.Y - ClientRectangle.Y + focusRect.Height / 2 - Image.Size.Height / 2,
					Image.Size.Width,
					Image.Size.Height);

				if (!Enabled)
				{
					ControlPaint.DrawImageDisabled(g, Image, imageRect.Location.X, imageRect.Location.Y, Color.Transparent);
				}
				else
				{
					g.DrawImage(Image, imageRect, new Rectangle(new Point(), Image.Size), GraphicsUnit.Pixel);
				}
			}

			PaintArrow(g, dropDownRectangle);

			if (!imageOnly)
			{
				// Mnemonic handling follows UseMnemonic first; only when mnemonics are on does
				// ShowKeyboardCues decide whether the prefix underline is hidden.
				TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
				if (!UseMnemonic)
				{
					flags |= TextFormatFlags.NoPrefix;
				}
				else if (!ShowKeyboardCues)
				{
					flags |= TextFormatFlags.HidePrefix;
				}

				if (!string.IsNullOrEmpty(Text))
				{
					TextRenderer.DrawText(g, Text, Font, focusRect, SystemColors.ControlText, flags);
				}

			}
			if ((state != PushButtonState.Pressed) && Focused && ShowFocusCues)
			{
				ControlPaint.DrawFocusRectangle(g, focusRect);
			}

		}

		#endregion overridden methods

		#region helper functions

		private void PaintArrow(Graphics g, Rectangle dropDownRect)
		{
			// Example: arrow area left 85, width 14, top 4, height 16 gives a middle of (92,12).
			// The width is even, so there is no shift, and the triangle is (90,11), (95,11),
			// (92,14).
			Point middle = new Point(Convert.ToInt32(dropDownRect.Left + dropDownRect.Width / 2),
									 Convert.ToInt32(dropDownRect.Top + dropDownRect.Height / 2));
			//if the width is odd - favor pushing it over one pixel right.
			middle.X += (dropDownRect.Width % 2);

			Point[] arrow = new[] {
           new Point(middle.X - 2, middle.Y - 1),
           new Point(middle.X + 3, middle.Y - 1),
           new Point(middle.X, middle.Y + 2)
       };
			g.FillPolygon(SystemBrushes.ControlText, arrow);
		}

		private void ShowContextMenuStrip()
		{
			if (skipNextOpen)
			{
				// we were just closed by a mousedown event.
				skipNextOpen = false;
				return;
			}

			State = PushButtonState.Pressed;
			if (ContextMenuStrip != null)
			{
				// The Closing handler is attached on every open and removed again in
				// ContextMenuStrip_Closing, so handlers do not pile up across opens.
				ContextMenuStrip.Closing += new ToolStripDropDownClosingEventHandler(ContextMenuStrip_Closing);
				ContextMenuStrip.Show(this, new Point(0, Height), ToolStripDropDownDirection.BelowRight);
			}
		}

		private void ContextMenuStrip_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			ContextMenuStrip cms = sender as ContextMenuStrip;
			if (cms != null)
			{
				cms.Closing -= new ToolStripDropDownClosingEventHandler(ContextMenuStrip_Closing);
			}
			SetButtonDrawState();
			if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked)
			{
				// This applies only when the menu closed because of a click in the application;
				// skipNextOpen is set if that click landed on the arrow area.
				skipNextOpen = dropDownRectangle.Contains(PointToClient(Cursor.Position));
			}
		}

		private void SetButtonDrawState()
		{
			// Picks Hot while the cursor is over the button, otherwise Default if focused, or
			// Normal if not.
			if (Bounds.Contains(Parent.PointToClient(Cursor.Position)))
			{
				State = PushButtonState.Hot;
			}
			else
			{
				if (Focused)
				{
					State = PushButtonState.Default;
				}
				else
				{
					State = PushButtonState.Normal;
				}
			}
		}

		#endregion helper functions
	}
}
