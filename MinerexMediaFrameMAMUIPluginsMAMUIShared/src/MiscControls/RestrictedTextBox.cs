using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// Base class for text box that can limit valid keys entered
    /// </summary>
    public class RestrictedTextBox : TextBox
    {
        /// <summary>
        /// Override to check for character entered
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        protected virtual bool IsValidChar(char c)
        {
            return true;
        }

        /// <summary>
        /// The whole paste is refused if any single character is invalid. An empty clipboard or one
        /// without text passes.
        /// </summary>
        private bool CheckClipboard()
        {
            bool result;
            IDataObject iData = Clipboard.GetDataObject();
            string strText = (string)iData.GetData(typeof(string));
            if (string.IsNullOrEmpty(strText) == false)
            {
                foreach (char c in strText)
                {
                    if (!IsValidChar(c))
                    {
                        result = false;
                        return result;
                    }
                }
            }
            return true;
        }

        // Listen for paste events and trap them
        // There is know way to know what is going to be pasted into the textbox
        protected override void WndProc(ref Message m)
        {
            // WM_PASTE = 770            
            if (m.Msg == 770)
            {
                // Returning without calling base drops the WM_PASTE message, so nothing is
                // inserted. This also covers pastes from the context menu, which raise no key
                // press.
                if (!CheckClipboard())
                {
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Valid characters always pass. Ctrl+V arrives as character 22 and is judged by the
            // clipboard contents. Other control characters such as backspace pass, and any
            // remaining invalid printable character is blocked.
            base.OnKeyPress(e);

            // always allow valid character keys entered
            if (IsValidChar(e.KeyChar))
                return;

            // Paste is ASCII code 22
            if (e.KeyChar == 22)
            {
                // Check contents of clipboard, handled event if needed
                if (!CheckClipboard())
                {
                    e.Handled = true;
                    return;
                }
            }
            // allow control characters
            if (e.KeyChar < ' ')
                return;

            e.Handled = true;
        }
    }

    /// <summary>
    /// Base class for text box where only specified list of characters may be entered
    /// </summary>
    public class InputRestrictedTextBox : RestrictedTextBox
    {
        List<char> m_invalidChars = new List<char>();
        /// <summary>
        /// List of characters that cannot be entered
        /// </summary>
        public char[] InvalidChars
        {
            // Returns a copy, so changing the returned array does not change the filter.
            get { return m_invalidChars.ToArray(); }
            set
            {
                // The list is copied from the array, so later edits to that array have no effect.
                // A null value throws ArgumentNullException.
                m_invalidChars = new List<char>(value);
            }
        }

        protected override bool IsValidChar(char c)
        {
            return (!m_invalidChars.Contains(c));
        }
    }
}
