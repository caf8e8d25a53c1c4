using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
	/// <summary>
	/// Represents a custom message box that uses current system font
	/// and valid only for OK, Cancel, Abort, Retry, Ignore, Yes and No buttons combination.
	/// </summary>
	public class BaseMessageBox : Form
	{
		#region Constants

		protected const int LEFT_PADDING = 12;
		protected const int RIGHT_PADDING = 12;
		protected const int TOP_PADDING = 12;
		protected const int BOTTOM_PADDING = 12;
		protected const int BUTTON_LEFT_PADDING = 4;
		protected const int BUTTON_RIGHT_PADDING = 4;
		protected const int BUTTON_TOP_PADDING = 4;
		protected const int BUTTON_BOTTOM_PADDING = 4;
		protected const int BUTTON_HEIGHT = 24;
		protected const int BUTTON_WIDTH = 75;

		protected const int MIN_WIDTH = 300;

		protected const int ITEM_PADDING = 10;
		protected const int ICON_MESSAGE_PADDING = 15;

		protected const int BUTTON_PADDING = 5;

		private const int SC_CLOSE = 0xF060;
		private const int MF_BYCOMMAND = 0x0;
		private const int MF_GRAYED = 0x1;
		private const int MF_ENABLED = 0x0;

		private const int SPI_GETNONCLIENTMETRICS = 41;
		private const int LF_FACESIZE = 32;

		#endregion

		#region MemberVariables

		protected int m_maxWidth;
		protected int m_maxHeight;

		protected int m_maxLayoutWidth;
		protected int m_maxLayoutHeight;

		protected MessageBoxButtons m_buttons;
		protected MessageBoxIcon m_icon;
		protected string m_message;

		protected List<Button> m_buttonControls;

		private Button m_defaultButton;

		#endregion

		#region Interop and Structs

		[StructLayout(LayoutKind.Sequential,  CharSet=CharSet.Auto)] 
		private struct LOGFONT 
		{
			public int lfHeight; 
			public int lfWidth; 
			public int lfEscapement; 
			public int lfOrientation; 
			public int lfWeight; 
			public byte lfItalic; 
			public byte lfUnderline; 
			public byte lfStrikeOut; 
			public byte lfCharSet; 
			public byte lfOutPrecision; 
			public byte lfClipPrecision; 
			public byte lfQuality; 
			public byte lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=LF_FACESIZE)]
			public string lfFaceSize; 
		} 

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		private struct NONCLIENTMETRICS 
		{ 
			public int cbSize; 
			public int iBorderWidth; 
			public int iScrollWidth; 
			public int iScrollHeight; 
			public int iCaptionWidth; 
			public int iCaptionHeight; 
			public LOGFONT lfCaptionFont; 
			public int iSmCaptionWidth; 
			public int iSmCaptionHeight; 
			public LOGFONT lfSmCaptionFont; 
			public int iMenuWidth; 
			public int iMenuHeight; 
			public LOGFONT lfMenuFont; 
			public LOGFONT lfStatusFont; 
			public LOGFONT lfMessageFont; 
		} 

		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)] 
		private static extern bool SystemParametersInfo(int uiAction, int uiParam, ref NONCLIENTMETRICS ncMetrics, int fWinIni); 

		[DllImport("user32.dll",CharSet=CharSet.Auto)]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		[DllImport("user32.dll",CharSet=CharSet.Auto)]
		private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

		[DllImport("user32.dll",CharSet=CharSet.Auto)]
		private static extern bool MessageBeep(uint type);

		#endregion	

		#region Public Properties
		
		protected Label MessageLabel
		{
			get
			{
				return this.messageLabel;
			}
		}

		protected PictureBox PictureBox
		{
			get
			{
				return this.pictureBox1;
			}
		}

		#endregion Public Properties

		#region Constructor

		/// <summary>
		/// base message box constructor
		/// </summary>
		/// <param name="title">title for the form</param>
		/// <param name="message">message for the form</param>
		/// <param name="buttons">buttons</param>
		/// <param name="icon">icon</param>
		public BaseMessageBox(string title, string message, MessageBoxButtons buttons,
			MessageBoxIcon icon)
		{
            // Set before any button is created, so captions from Resources follow the application
            // culture.
            Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
            InitializeComponent();

			//intialize parameters
			this.Text = title;
			this.messageLabel.Text = message;
			// The dialog may grow to 60% of the primary working area's width and 90% of its
			// height. For a 1920x1040 working area that is 1152x936.
			m_maxWidth  = (int)(System.Windows.Forms.SystemInformation.WorkingArea.Width * 0.6);
			m_maxHeight = (int)(System.Windows.Forms.SystemInformation.WorkingArea.Height * 0.9);
			m_buttons = buttons;
			m_icon = icon;
			m_message = message;
			m_buttonControls = new List<Button>();
		}

		#endregion

		#region Methods

		#region Messagebox internals

		/// <summary>
		/// initialize size, location, calculate buttons, etc
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// set initial size
			this.Size = new Size(m_maxWidth, m_maxHeight);

			//set max layout size
			m_maxLayoutWidth = this.ClientSize.Width - LEFT_PADDING - RIGHT_PADDING;
			// These bounds are taken while the form still has its maximum size, so they describe
			// the largest usable client area. The steps below depend on their order. The icon is
			// sized before the message is measured, because the message width subtracts the icon.
			// The form is resized before LayoutControls, because buttons are placed against the
			// final ClientSize.
			m_maxLayoutHeight = this.ClientSize.Height - TOP_PADDING - BOTTOM_PADDING;

			// disable closing of message box if it is Yes or No type
			// user can abort simply by pressing N
			CheckDisableClose();

			//set the size of the bitmap, based on the message type
			SetIconSizeAndVisibility();

			//measure the message size
			SetMessageSizeAndVisibility();

			//calculate the size of the form and set it
			this.Size = GetOptimumSize();

			//layout buttons and icon
			LayoutControls();

			//center the form
			CenterForm();

			//play alert sound
			PlayAlert();

			//select the default button
			SelectDefaultButton();

			// Runs after all sizing and layout, so Load handlers see the finished dialog.
			base.OnLoad (e);
		}

		/// <summary>
		/// select the appropriate button as the default button
		/// </summary>
		private void SelectDefaultButton()
		{
			if (m_defaultButton != null)
			{
				m_defaultButton.Select();
			}
		}

		/// <summary>
		/// Plays the default system alert sound based on incoming msgbox styles
		/// </summary>
		private void PlayAlert()
		{
			// MessageBoxIcon values equal the MessageBeep sound types, so the enum is passed
			// straight through. Zero plays the default beep.
			if (m_icon != 0)
			{
				MessageBeep((uint)m_icon);
			}
			else
			{
				//play default beep
				MessageBeep(0);
			}
		}

		/// <summary>
		/// center the form
		/// </summary>
		private void CenterForm()
		{
			// Centres within the size of the primary working area. StartPosition is Manual, so
			// this Location is kept.
			int x, y;

			// center horizontally
			x = (SystemInformation.WorkingArea.Width - this.Width) / 2;

			// center vertically
			y = (SystemInformation.WorkingArea.Height - this.Height) / 2;

			// set location
			this.Location = new Point(x, y);
		}

		/// <summary>
		/// disable the close button. needed for "yes" and "no" buttons
		/// </summary>
		private void CheckDisableClose()
		{
			// Neither of these button sets gets a CancelButton in LayoutButtons, so the close box
			// is greyed instead of offering a way out that no button matches.
			if ( m_buttons == MessageBoxButtons.AbortRetryIgnore || m_buttons == MessageBoxButtons.YesNo)
			{
				//disable close button if button is "yes" or "no"
				EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_BYCOMMAND | MF_GRAYED);
			}
		}

		/// <summary>
		/// assign a size and an image to the PictureBox control, based on the dialog icon enum
		/// </summary>
		private void SetIconSizeAndVisibility()
		{
			// Without an icon the box is zero-sized, and later width and offset checks read that
			// zero as "no icon". With an icon it is 32x32, since LF_FACESIZE is 32.
			if (m_icon == MessageBoxIcon.None)
			{
				this.pictureBox1.Visible = false;
				this.pictureBox1.Size = Size.Empty;
			}
			else
			{
				//set picturebox size
				this.pictureBox1.Size = new Size(LF_FACESIZE, LF_FACESIZE);
				this.pictureBox1.Visible = true;

				//get icon
				Icon bitmap = null;

				switch (m_icon)
				{
					case MessageBoxIcon.Hand: // aka Error
						bitmap = new Icon(SystemIcons.Error, this.pictureBox1.Size);
						break;
					case MessageBoxIcon.Warning: // aka Exclamation			
						bitmap = new Icon(SystemIcons.Warning, this.pictureBox1.Size);
						break;
					case MessageBoxIcon.Question:
						bitmap = new Icon(SystemIcons.Question, this.pictureBox1.Size);
						break;
					case MessageBoxIcon.Information: // aka Asterisk					
						bitmap = new Icon(SystemIcons.Information, this.pictureBox1.Size);
						break;
				}
			
				//set icon to picturebox
				if (bitmap != null)
				{
					this.pictureBox1.Image = bitmap.ToBitmap();
				}
			}
		}

		/// <summary>
		/// measure simple string drawing
		/// </summary>
		/// <param name="str">the string to draw. wrapping is measured</param>
		/// <param name="font">font to use</param>
		/// <returns>the ideal size to contain the string</returns>
		private Size MeasureString(string str, int maxWidth, Font font)
		{
			SizeF stringSize = SizeF.Empty;

			// Text wraps at maxWidth. The float result is rounded up so the label is never a
			// fraction of a pixel too small.
			Graphics graphics = this.CreateGraphics();
			try
			{
				//measure size
				stringSize = graphics.MeasureString(str, font, maxWidth);
			}
			finally
			{
				if (graphics != null) graphics.Dispose();
			}

			//return size as integer
			return new Size((int)Math.Ceiling(stringSize.Width), (int)Math.Ceiling(stringSize.Height));
		}

		/// <summary>
		/// measure the message and set the label size to fit
		/// </summary>
		private void SetMessageSizeAndVisibility()
		{
			//if no message, make label invisible and exit
			if (m_message == null || m_message.Trim().Length == 0)
			{
				// A null, empty or whitespace-only message hides the label and leaves it
				// zero-sized, so it adds nothing to the form size.
				this.messageLabel.Size = Size.Empty;
				this.messageLabel.Visible = false;

				return;
			}

			int maxWidth = m_maxLayoutWidth;
		
			// Width is 0 only when SetIconSizeAndVisibility has found no icon, so that method must
			// run first.
			if (this.pictureBox1.Width != 0)
			{
				//subtract the width of the bitmap (we already calculated this)
				maxWidth = maxWidth - (this.pictureBox1.Width + ICON_MESSAGE_PADDING);
			}

			//measure the string, create empty points (only need the size)
			Size stringSize = this.MeasureString(m_message, 
				maxWidth, 
				this.Font);

			//(textRectangle has width, height but no location)
			this.messageLabel.Size = stringSize;
			this.messageLabel.Visible = true;
		}

		protected virtual int ButtonCount
		{
			get
			{
				// Any value not listed gives 0, and LayoutButtons then creates no button.
				int count = 0;

				switch (m_buttons)
				{
					case MessageBoxButtons.OK: 
						count = 1;
						break;
					case MessageBoxButtons.OKCancel: 
						count = 2;
						break;
					case MessageBoxButtons.AbortRetryIgnore: 
						count = 3;
						break;
					case MessageBoxButtons.YesNoCancel: 
						count = 3;
						break;
					case MessageBoxButtons.YesNo: 
						count = 2;
						break;
					case MessageBoxButtons.RetryCancel: 
						count = 2;
						break;
				}

				return count;
			}
		}

		/// <summary>
		/// logic for calculating the width of all buttons
		/// </summary>
		/// <returns>width of buttons</returns>
		private int GetWidthOfAllButtons()
		{
			//add as many "widths" for the buttons as possible
			int space = (BUTTON_WIDTH * ButtonCount) + (BUTTON_PADDING * (ButtonCount-1));

			// Button widths plus the gaps between them. Three buttons give 75*3 + 5*2 = 235.
			return space;
		}

		/// <summary>
		/// get the caption font of the window, from win32
		/// </summary>
		/// <returns>the caption font, null if error</returns>
		private Font GetCaptionFont()
		{
			NONCLIENTMETRICS metrics = new NONCLIENTMETRICS();
			// The API reads cbSize to know the structure size, so it must be set before the call.
			metrics.cbSize = Marshal.SizeOf(typeof(NONCLIENTMETRICS));
			
			Font capFont = null;
			try
			{
				bool result = SystemParametersInfo(SPI_GETNONCLIENTMETRICS, metrics.cbSize, ref metrics, 0);

				if (result)
				{
					capFont = Font.FromLogFont(metrics.lfCaptionFont);
				}
				else
				{
					//if error, get it out of the stack
					Marshal.GetLastWin32Error();
				}
			}
			catch (Exception)
			{
				// Any failure yields null, and GetCaptionSize then uses its fallback font.
				capFont = null;
			}

			return capFont;
		}

		/// <summary>
		/// get the ideal size of the title bar and its buttons
		/// </summary>
		/// <returns>size needed for title</returns>
		private Size GetCaptionSize()
		{
			Font captionFont = GetCaptionFont();
			if (captionFont == null)
			{
				captionFont = new Font("Tahoma", 11); //default to tahoma if font can't be retrieved
			}

			//measure the string, create empty points (only need the size)
			Size stringSize = this.MeasureString(this.Text, 
				m_maxWidth - SystemInformation.CaptionButtonSize.Width - SystemInformation.Border3DSize.Width * 2,
				captionFont);

			//calculate the "adornments" of the form
			//(textRectangle has width, height but no location)
			stringSize.Width = stringSize.Width + SystemInformation.CaptionButtonSize.Width + SystemInformation.Border3DSize.Width * 2;

			// Width covers the title text, the caption buttons and both 3D borders, so a long
			// title can widen the form.
			return stringSize;
		}

		/// <summary>
		/// calculate optimum size for the form, based on its size,
		/// the layout item and the message width
		/// </summary>
		/// <returns></returns>
		protected virtual Size GetOptimumSize()
		{
			int currentWidth = this.Width;
			int currentHeight = this.Height;

			//calculate form "adornments"
			int adornedWidth = currentWidth - ClientSize.Width;
			// Frame and title bar size, so client-area sums can be turned into a whole form size.
			int adornedHeight = currentHeight - ClientSize.Height;

			//get width
			int widthForContent = this.messageLabel.Width + ICON_MESSAGE_PADDING + this.pictureBox1.Width;

			int widthForButtons = GetWidthOfAllButtons();
			Size titleSize = this.GetCaptionSize();
			int widthForTitle = titleSize.Width;

			// ICON_MESSAGE_PADDING is always included here. A 200 px label with a 32 px icon needs
			// 247 px; OKCancel buttons need 155, so 247 wins.
			int max = Math.Max(widthForContent, widthForButtons);

			// For that example: 12 + 247 + 12 + frame width.
			int maxWidth = LEFT_PADDING + max + RIGHT_PADDING + adornedWidth;

			//if the title is wider than the previous calculation, use the title as the place-holder for the form's width
			if (maxWidth < widthForTitle)
			{
				maxWidth = widthForTitle;
			}

			//get height
			int maxHeight = TOP_PADDING + 
				Math.Max(this.messageLabel.Height, this.pictureBox1.Height) + 
				ITEM_PADDING + 
				BUTTON_HEIGHT + 
				BOTTOM_PADDING + adornedHeight;


			//if the new calculated height is greater than the parent height, constrain the label to fit
			if (maxHeight > m_maxHeight)
			{
				// When the form would be taller than m_maxHeight, the label gives up exactly the
				// overflow. A computed 950 against a limit of 936 takes 14 px off the label.
				this.messageLabel.Height -= (maxHeight - m_maxHeight);
			}

			maxHeight = Math.Min(maxHeight, m_maxHeight);
			// MIN_WIDTH is applied last, so it wins even when m_maxWidth is smaller.
			maxWidth = Math.Max(MIN_WIDTH, Math.Min(maxWidth, m_maxWidth));
			Size size = new Size(maxWidth, maxHeight);

			return size;
		}

		#region Buttons

		/// <summary>
		/// create a button and position it programatically
		/// </summary>
		/// <param name="text">text of button</param>
		/// <param name="result">value to return when button is clicked</param>
		/// <param name="handler">eventhandler</param>
		/// <returns>Button</returns>
		protected Button CreateButton(string text, object result, EventHandler handler)
		{
			//create button
			Point ptLocation = Point.Empty;
			Size sizeButton = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);

			// Only the first button uses the total width. It is offset so the whole row is
			// centred, and later buttons follow it.
			int w = GetWidthOfAllButtons();

			//set y location
			ptLocation.Y = this.ClientSize.Height - BOTTOM_PADDING - sizeButton.Height;

			//if this is the first button, center it
			if (m_buttonControls.Count == 0)
			{
				// Relies on m_buttonControls being empty when LayoutButtons starts and on
				// ClientSize already being final.
				ptLocation.X = (this.ClientSize.Width - w)/2;
			}
			//if this is the second, or third buttons (OK, Cancel) position it next to the other button
			else
			{
				// Each later button sits one width plus BUTTON_PADDING to the right of the
				// previous one, so creation order is left-to-right order.
				Point otherButton = m_buttonControls[m_buttonControls.Count-1].Location;
				ptLocation.X = otherButton.X + BUTTON_WIDTH + BUTTON_PADDING;
			}

			//create button
			Button button = new Button();
			button.Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			button.Text = text;
			button.TextAlign = ContentAlignment.MiddleCenter;
			button.Location = ptLocation;
			button.Click += handler;
			button.Tag = result; // set the result to return when clicked

			//add to collection
			this.Controls.Add(button);
			m_buttonControls.Add(button);

			return button;
		}

		/// <summary>
		/// syncs the dialog result with the button that was clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e" type="System.EventArgs"></param>
		private void Button_Click(object sender, EventArgs e)
		{
			// Tag holds the DialogResult given to CreateButton. Setting the form's DialogResult
			// closes a modally shown form.
			Button button = sender as Button;

			if (button == null)
			{
				//don't close form if sender is not button
				return;
			}

			//close the form with the button dialog result
			this.DialogResult = (DialogResult)button.Tag;
		}

		/// <summary>
		/// calculate the size of the buttons and layout accordingly
		/// </summary>
		protected virtual void LayoutButtons()
		{
			// set button collection and assign the buttons to the collection
			switch(m_buttons)
			{
				case MessageBoxButtons.OK :
					
					// The order of CreateButton calls in each case fixes the order of the buttons
					// on screen.
					Button buttonOK = this.CreateButton(Resources.Button_OK, DialogResult.OK, new EventHandler(Button_Click));
					
					//assign as a default button
					this.m_defaultButton = buttonOK;

					//set accept button for return via Enter
					this.AcceptButton = buttonOK;

					break;

				case MessageBoxButtons.OKCancel :

					Button OKButton_OKCancel = this.CreateButton(Resources.Button_OK, DialogResult.OK, new EventHandler(Button_Click));
					
					//assign as a default button
					this.m_defaultButton = OKButton_OKCancel;

					//set accept and cancel buttons for return via Enter and Esc keys
					this.AcceptButton = OKButton_OKCancel;
					this.CancelButton = this.CreateButton(Resources.Button_Cancel, DialogResult.Cancel, new EventHandler(Button_Click));

					break;

				case MessageBoxButtons.AbortRetryIgnore :

					// abort, retry, ignore - align left-right
					this.CreateButton(Resources.Button_Abort, DialogResult.Abort, new EventHandler(Button_Click));
					// Retry is the middle button, but it is the default and Enter button.
					Button RetryButton = this.CreateButton(Resources.Button_Retry, DialogResult.Retry, new EventHandler(Button_Click));
					
					//assign as a default button
					this.m_defaultButton = RetryButton;

					//set accept button for return via Enter
					this.AcceptButton = RetryButton;

					//no cancel key associated with Esc
					this.CreateButton(Resources.Button_Ignore, DialogResult.Ignore, new EventHandler(Button_Click));

					break;

				case MessageBoxButtons.YesNoCancel :

					Button YesButton_YesNoCancel = this.CreateButton(Resources.Button_Yes, DialogResult.Yes, new EventHandler(Button_Click));
					
					//assign as a default button
					this.m_defaultButton = YesButton_YesNoCancel;

					//set accept button for return via Enter
					this.AcceptButton = YesButton_YesNoCancel;

					this.CreateButton(Resources.Button_No, DialogResult.No, new EventHandler(Button_Click));

					//set Esc to cancel
					this.CancelButton = this.CreateButton(Resources.Button_Cancel, DialogResult.Cancel, new EventHandler(Button_Click));

					break;

				case MessageBoxButtons.YesNo :

					Button YesButton_YesNo = this.CreateButton(Resources.Button_Yes, DialogResult.Yes, new EventHandler(Button_Click));
					
					//assign as a default button
					this.m_defaultButton = YesButton_YesNo;

					//set accept button for return via Enter
					this.AcceptButton = YesButton_YesNo;

					this.CreateButton(Resources.Button_No, DialogResult.No, new EventHandler(Button_Click));
					
					break;

				case MessageBoxButtons.RetryCancel :

					Button RetryButton_RetryCancel = this.CreateButton(Resources.Button_Retry, DialogResult.Retry, new EventHandler(Button_Click));
					
					//assign as a default button
					this.m_defaultButton = RetryButton_RetryCancel;

					//set accept button for return via Enter
					this.AcceptButton = RetryButton_RetryCancel;

					this.CancelButton = this.CreateButton(Resources.Button_Cancel, DialogResult.Cancel, new EventHandler(Button_Click));
					
					break;

			}
		
		}

		#endregion Buttons
		
		/// <summary>
		/// calculate the layout of all the controls
		/// </summary>
		protected virtual void LayoutControls()
		{
			//calculate top-left of bitmap
			Point points = new Point(LEFT_PADDING, TOP_PADDING);
			
			// The label is vertically centred on the icon when shorter. A 14 px label beside a 32
			// px icon is moved down 9 px.
			this.pictureBox1.Location = points;

			//calculate top-left of text
			int yAlignment=TOP_PADDING;

			//set the labelcorrectly
			if (messageLabel.Height<pictureBox1.Height)
				yAlignment+=(pictureBox1.Height-messageLabel.Height)/2;

			// With an icon the text starts at 12 + 32 + 15 = 59. Without one it starts at
			// LEFT_PADDING.
			points.X = LEFT_PADDING + this.pictureBox1.Width + (this.pictureBox1.Width==0?0:ICON_MESSAGE_PADDING);
			points.Y = yAlignment;
			this.messageLabel.Location = points;
			
			// Buttons come last because CreateButton positions them from the client size already
			// set in OnLoad.
			LayoutButtons();
		}

		#endregion Messagebox internals

		#endregion Methods

		#region Dispose

		/// <summary>
		/// clean up last references
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private PictureBox pictureBox1;
		private Label messageLabel;

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.messageLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new System.Drawing.Point(58, 13);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(100, 23);
			this.messageLabel.TabIndex = 1;
			this.messageLabel.Text = "label1";
			// 
			// BaseMessageBox
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(322, 224);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BaseMessageBox";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
