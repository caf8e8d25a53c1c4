namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using System.Text;
	using System.Xml;
    using System.Web.Services.Protocols;
	using static SharedObjectsBase;
	using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
	using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

	/// <summary>
	/// Extended Message box
	/// </summary>
	public class MessageBoxEx : BaseMessageBox
	{
		#region Constants

		protected const int EXTRA_INFO_HEIGHT = 160;
		
		#endregion

		#region Overloaded Show Methods

		/// <summary>
		/// Shows the message box with extended info - the message box is
		/// owned by the currently active window.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="extendedInfo">The extended info.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="buttons">The buttons.</param>
		/// <param name="icon">The icon.</param>
		/// <returns></returns>
		public static DialogResult Show(
			string message,
			Exception extendedInfo,
			string caption,
			MessageBoxButtons buttons,
			MessageBoxIcon icon)
		{
			String str = "The following provides additional debugging information\r\n";
			str += "regarding the cause and source of the event.\r\n";
			FormatException(extendedInfo, ref str);

		    // The friendly text is appended to the caller's message rather than replacing it, so
		    // the caller's text stays first. A null extendedInfo throws in FormatException before
		    // this point.
		    FormatMessage(extendedInfo, ref message);

			MessageBoxEx msgEx = new MessageBoxEx(caption, str, message, buttons, icon);
			return msgEx.ShowDialog();
		}

		/// <summary>
		/// Shows the message box with extended info - the message box is
		/// owned by the given window.
		/// </summary>
		/// <param name="parent">The parent window.</param>
		/// <param name="message">The message.</param>
		/// <param name="extendedInfo">The extended info.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="buttons">The buttons.</param>
		/// <param name="icon">The icon.</param>
		/// <returns></returns>
		public static DialogResult Show(
			IWin32Window parent,
			string message,
			Exception extendedInfo,
			string caption,
			MessageBoxButtons buttons,
			MessageBoxIcon icon)
		{
			String str = "The following provides additional debugging information\r\n";
			str += "regarding the cause and source of the event.\r\n";
			FormatException(extendedInfo, ref str);

		    FormatMessage(extendedInfo, ref message);

			MessageBoxEx msgEx = new MessageBoxEx(caption, str, message, buttons, icon);
			return msgEx.ShowDialog(parent);
		}

		/// <summary>
		/// Looks up the message based on the soap exception
		/// </summary>
		/// <param name="ex"></param>
		/// <returns></returns>
		public static string LookupMessage(SoapException ex)
		{
			// Any failure here (no Detail, no ErrorCode node, no ErrorMessage node) ends in the
			// catch and yields an empty string, which FormatMessage treats as "no friendly text".
			try
			{
				XmlNode xmlNode = ex.Detail;
				XmlNamespaceManager xmlnsmgr = new XmlNamespaceManager(xmlNode.OwnerDocument.NameTable);
				xmlnsmgr.AddNamespace("MediaFrame", "http://minerex.com/MediaFrame/");
				XmlNode errCode = xmlNode.SelectSingleNode("//MediaFrame:ErrorCode", xmlnsmgr);
				int iLastIndex = errCode.InnerText.LastIndexOf('.');
			
				// The key is the text after the last '.', so "A.B.NotFound" gives "NotFound"; with
				// no '.', LastIndexOf returns -1 and the whole text is used. The resource name
				// looked up is then "ErrorCode_NotFound".
				string strErrorCodeKey = errCode.InnerText.Substring(iLastIndex+1, errCode.InnerText.Length - (iLastIndex+1));
				string strErrorCodeMessage = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.ResourceManager.
					GetString("ErrorCode_" + strErrorCodeKey);

				// GetString returns null when no resource has that name, which is the signal to
				// fall back to the server's own message text.
				if(strErrorCodeMessage == null)
				{
					//Cannot find the message in resource manager, so the server error message should be shown directly.
					XmlNode errorMessage = xmlNode.SelectSingleNode("//MediaFrame:ErrorMessage", xmlnsmgr);
					strErrorCodeMessage = errorMessage.InnerText;
				}
				
				return strErrorCodeMessage;
			}
			catch
			{
				// don't want to error out on this.  just return empty and we'll fallback
				return String.Empty;
			}
		}

        /// <summary>
        /// Looks up the message based on exception type.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="str">The string to update.</param>
        public static void FormatMessage(Exception ex, ref string str)
        {
            string message = string.Empty;

            // The service-connection wrapper is unwrapped only when its direct inner exception is
            // a SoapException; any deeper nesting falls through to the plain message.
            if (ex is SoapException)
            {
                message = LookupMessage(ex as SoapException);
            }
            else if (ex is ServiceConnectionException && ex.InnerException is SoapException)
            {
                message = LookupMessage(ex.InnerException as SoapException);
            }
            else
            {
                message = ex.Message;
            }

            // An empty result from LookupMessage means the fallback is the exception's own
            // message; only when both are empty is the generic resource text shown.
            if (message.Length == 0 && ex.Message.Length == 0)
            {
                str += "\r\n" + Resources.NoExtraInfo;
            }
            else if (message.Length == 0)
            {
                // Text after the first "--->" is kept, so "Outer ---> Inner" becomes "Inner"; the
                // +4 skips the four characters of the marker.
                if (ex.Message.Contains("--->")) // deal with the case that the exception is wrapped with details
                    str += "\r\n" + ex.Message.Substring(ex.Message.IndexOf("--->") + 4).Trim();
                else
                    str += "\r\n" + ex.Message.Trim();
            }
            else
            {
                str += "\r\n" + message;
            }
        }

		/// <summary>
		/// Formats the exception to show the message, stack trace and inner exceptions.
		/// </summary>
		/// <param name="ex">The Exception to display.</param>
		/// <param name="str">string to append.</param>
		private static void FormatException(Exception ex, ref string str)
		{
			str += "\r\n";
			str += ex.Message + "\r\n";
			str += ex.StackTrace;

			if(ex.InnerException != null)
			{
				str += "\r\n";
				// Recurses once per inner exception, outermost first, so the details read from the
				// reported error down to the root cause.
				FormatException(ex.InnerException, ref str);
			}
		}

		/// <summary>
		/// Shows the message box with extended info - the message box is
		/// owned by the given window.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="extendedInfo">The extended information.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="buttons">The buttons.</param>
		/// <param name="icon">The icon.</param>
		/// <returns></returns>
		public static DialogResult Show(
			string message,
			string extendedInfo,
			string caption,
			MessageBoxButtons buttons,
			MessageBoxIcon icon)
		{
			MessageBoxEx msgEx = new MessageBoxEx(caption, extendedInfo, message, buttons, icon);
			// This overload takes ready-made details text and is owned by the top-level window,
			// unlike the exception overloads.
			return msgEx.ShowDialog(Globals.GetTopLevelWindow());
		}
		
		#endregion

		#region Constructors

		/// <summary>
		/// Creates an instance of the extended message box
		/// </summary>
		/// <param name="title">title of the message box</param>
		/// <param name="extendedInfo">additional text to display in message box (as opposed
		/// to main body of text)</param>
		/// <param name="message">message to display in the message box</param>
		/// <param name="buttons">Message box button to display (i.e. MessageBoxButtons.YesNo)</param>
		/// <param name="icon">Icon to display in message box</param>
		private MessageBoxEx(
			string title,
			string extendedInfo,
			string message, 
			MessageBoxButtons buttons, 
			MessageBoxIcon icon)
			: base(title, message, buttons, icon )
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

            Globals.SwitchOffCompatibleTextRendering(this);

			this.extendedInfo.Text = extendedInfo;
			// The dialog is limited to 60% of the working area's width, and to 90% of its height
			// minus two extra-info heights (for a 1000-pixel high area: 900 - 320 = 580), leaving
			// room for the panel to open.
			m_maxWidth = (int)(SystemInformation.WorkingArea.Width * 0.6);
			m_maxHeight = (int)(SystemInformation.WorkingArea.Height * 0.9) - 
				MessageBoxEx.EXTRA_INFO_HEIGHT * 2;
		}

		#endregion
		#region Overrides
		/// <summary>
		/// Called when base form is loading
		/// </summary>
		/// <param name="e">event args</param>
		protected override void OnLoad(EventArgs e)
		{
			// The details box starts hidden so the first click on the extra button opens it;
			// ToggleExtendedInfo decides direction from this flag.
			extendedInfo.Visible = false;
			base.OnLoad(e);
		}

		#endregion
		#region Event handlers

		/// <summary>
		/// Handles clicks on the extended info button (show extended
		/// information on the message box - i.e. stack trace)
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="e">event args</param>
		private void Extended_Button_Click(object sender, System.EventArgs e)
		{
			Button btn = sender as Button;
			if(btn == null)
				return;
			
			this.ToggleExtendedInfo(btn);
		}
		#endregion
		#region Utility Methods

		/// <summary>
		/// Toggle the extended info in the message box
		/// </summary>
		/// <param name="btn">button that launched toggle
		/// (i.e. the Extended_Button_Click() method</param>
		private void ToggleExtendedInfo(Button btn)
		{
			if(!extendedInfo.Visible)
			{
				// OPEN
				this.Height += EXTRA_INFO_HEIGHT;

				// The box takes the place the buttons held, and the buttons then move down by the
				// same height, so the two never overlap.
				extendedInfo.Location = new System.Drawing.Point(
					12, 
					btn.Top);

				// A 12-pixel margin on each side and 12 pixels below keep the box inside the added
				// height of 160.
				extendedInfo.Size = new System.Drawing.Size(
					this.ClientRectangle.Width - 2 * 12,
					EXTRA_INFO_HEIGHT -12);

				extendedInfo.Visible = true;

				btn.Text = Resources.MessageBox_More_Opened;

				foreach(Button button in m_buttonControls) 
				{
					button.Location = new System.Drawing.Point(
						button.Location.X,
						button.Location.Y + EXTRA_INFO_HEIGHT);
				}
			}
			else
			{
				// CLOSE
				this.Height -= EXTRA_INFO_HEIGHT;
				
				extendedInfo.Visible = false;
				btn.Text = Resources.MessageBox_More_Closed;

				foreach(Button button in m_buttonControls) 
				{
					button.Location = new System.Drawing.Point(
						button.Location.X,
						button.Location.Y - EXTRA_INFO_HEIGHT);
				}
			}
		}
		#endregion

		/// <summary>
		/// Gets number of buttons in message box
		/// (ovverides BaseMessageBox implementation to account for
		/// extended information button)
		/// </summary>
		protected override int ButtonCount 
		{
			// Counts the extra details button that LayoutButtons adds, so the base class sizes the
			// button row for it.
			get { return base.ButtonCount + 1; }
		}

		/// <summary>
		/// Responsible for layouting out the buttons of the message box
		/// (overrides BaseMessageBox implementation to account for 
		/// buttons on extended information)
		/// </summary>
		protected override void LayoutButtons() 
		{
			// The details button is created before the base buttons, which keeps it as one of the
			// laid-out buttons moved by the toggle.
			this.CreateButton(Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.MessageBox_More_Closed, null, new System.EventHandler(this.Extended_Button_Click));
			base.LayoutButtons();
		}

		#region Control generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.extendedInfo = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// extendedInfo
			// 
			this.extendedInfo.AcceptsReturn = true;
			this.extendedInfo.AcceptsTab = true;
			this.extendedInfo.Location = new System.Drawing.Point(43, 94);
			this.extendedInfo.Multiline = true;
			this.extendedInfo.Name = "extendedInfo";
			this.extendedInfo.ReadOnly = true;
			this.extendedInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.extendedInfo.Size = new System.Drawing.Size(234, 71);
			this.extendedInfo.TabIndex = 2;
			this.extendedInfo.WordWrap = false;
			// 
			// MessageBoxEx
			// 
			this.Controls.Add(this.extendedInfo);
			this.Name = "MessageBoxEx";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox extendedInfo;
		#endregion
	}
}
