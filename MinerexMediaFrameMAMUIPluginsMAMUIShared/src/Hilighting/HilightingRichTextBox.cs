/*
 * Paints a background highlight over every case-insensitive match of the search terms that
 * HilightingTextRenderer returns for MetadataName, blocks typed or pasted characters found in
 * InvalidChars, and can draw its own themed border. Edits reach UpdateHilight through
 * OnTextChanged. UpdateHilight re-colors only the caret's line when the text length moved by
 * exactly one character, otherwise the whole text, then restores the caller's selection. m_oldText
 * holds the text from the last pass, and clearing it to "" forces a full pass. Coloring works by
 * moving the selection, so painting is suspended with WM_SETREDRAW around it. When a Fixed3D
 * border is themed, CreateParams drops the client edge, WM_NCCALCSIZE shrinks the client area and
 * records the border widths in borderRect, and WM_NCPAINT uses those widths to paint only the
 * border.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms.VisualStyles;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;

using Microsoft.Win32;

using SelriRen;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Native;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting
{
    public class HilightingRichTextBox : RichTextBox
    {
        /// <summary>
        /// Text as it stood after the last highlight pass. Setting it to "" makes the next pass
        /// recolor the whole text, unless the text is exactly one character long, in which case the
        /// single-line pass covers all of it anyway.
        /// </summary>
        private string m_oldText = "";
        /// <summary>
        /// Background used to un-highlight text. It stays Color.Empty until ReadOnly is set or the
        /// first highlight pass captures the current selection color.
        /// </summary>
        private Color m_origBackColor;
        private string m_metadataName = "";
        /// <summary>
        /// True while UpdateHilight is running, so OnTextChanged does not start a nested pass.
        /// </summary>
        private bool m_Updating;
        private List<char> m_invalidChars = new List<char>();

        private const int WM_SETREDRAW = 0x0B;
        private const int WM_NCPAINT = 0x0085;
        private const int WM_NCCALCSIZE = 0x0083;
        private const int WM_PASTE = 0x0302;

        private DropTarget m_dropHelper;
        /// <summary>
        /// Border thickness per side, in pixels, written by DoNcCalcSize and read by DoNcPaint. It
        /// stays all zero until a WM_NCCALCSIZE has been handled with themed rendering on.
        /// </summary>
        private NativeMethods.RECT borderRect;

        [DllImport("user32.dll")]
        private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        #region Properties
        public string MetadataName
        {
            get
            {
                return m_metadataName;
            }
            set
            {
                // Clearing the old text forces a full recolor with the terms for the new name.
                m_oldText = "";
                m_metadataName = value;
                UpdateHilight();
            }
        }

        public char[] InvalidChars
        {
            get
            {
                return m_invalidChars.ToArray();
            }
            set
            {
                // Copies the array, so later changes to the caller's array have no effect. The
                // getter also hands back a fresh array each time.
                m_invalidChars = new List<char>(value);
            }
        }
        #endregion

        public HilightingRichTextBox()
        {
            AllowDrop = true;
            // Reading base.Handle creates the window handle right here, so OnHandleCreated (and
            // its event subscription) runs during construction. The helper is kept in a field for
            // the life of the control.
            m_dropHelper = new DropTarget(base.Handle);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Subscribes to the static change notification for as long as a window handle exists.
            // OnHandleDestroyed removes it, and a recreated handle subscribes again.
            HilightingTextRenderer.OnHilightChanged += new HilightChangedHandler(HilightingTextRenderer_OnHilightChanged);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // A new delegate for the same instance and method compares equal, so this removes the
            // handler added in OnHandleCreated.
            HilightingTextRenderer.OnHilightChanged -= new HilightChangedHandler(HilightingTextRenderer_OnHilightChanged);
            base.OnHandleDestroyed(e);
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // The old highlight is cleared before the new text goes in. Assigning base.Text
                // then raises OnTextChanged, and with m_oldText at "" that runs a full highlight
                // pass.
                m_oldText = "";
                RemoveHilighting();
                base.Text = value;
            }
        }

        public new bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                // Read-only boxes get the ControlLight background and editable ones the Window
                // background. This also becomes the color that highlights are reset to.
                if (value)
                {
                    m_origBackColor = SystemColors.ControlLight;
                }
                else
                {
                    m_origBackColor = SystemColors.Window;
                }
                
                BackColor = m_origBackColor;
                if (base.ReadOnly != value)
                {
                    m_oldText = "";
                    // The recolor runs before base.ReadOnly changes, using the new
                    // m_origBackColor.
                    UpdateHilight();
                }
                base.ReadOnly = value;
            }
        }

        private void HilightingTextRenderer_OnHilightChanged()
        {
            // The shared terms may have changed anywhere in the text, so the whole text is
            // recolored.
            m_oldText = "";
            UpdateHilight();
        }

        public void BeginUpdate()
        {
            // Turns off painting of the control until EndUpdate. The calls are not counted, so one
            // EndUpdate re-enables painting regardless of how many BeginUpdate calls came before.
            SendMessage(base.Handle, WM_SETREDRAW, 0, 0);
        }

        public void EndUpdate()
        {
            SendMessage(base.Handle, WM_SETREDRAW, 1, 0);
            if (Parent != null)
            {
                // Painting was suppressed, so the parent and all its children, this control
                // included, are invalidated to show the final colors.
                Parent.Invalidate(true);
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_NCCALCSIZE:
                    // For both non-client messages, base handling runs first, and the custom code
                    // then adjusts its result: the client rectangle is shrunk, or the border is
                    // drawn over.
                    base.WndProc(ref m);
                    DoNcCalcSize(ref m);
                    break;
                case WM_NCPAINT:
                    base.WndProc(ref m);
                    DoNcPaint(ref m);
                    break;
                case WM_PASTE:
                    // When the clipboard text holds an invalid character, the message is swallowed
                    // with result 0 and base never sees it, so nothing is inserted.
                    if (!CheckClipboard())
                    {
                        m.Result = (IntPtr)0;
                        return;
                    }
                    base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }

        }

        private bool RenderWithVisualStyles()
        {
            // Themed border drawing applies only to a Fixed3D border when the OS supports visual
            // styles and the user has them turned on. Every other case keeps the standard border.
            if ((BorderStyle == BorderStyle.Fixed3D &&
                 VisualStyleRenderer.IsSupported &&
                 VisualStyleInformation.IsEnabledByUser))
                return true;
            else
                return false;
        }

        #region Check Input
        /// <summary>
        /// Subclasses can override this to widen or narrow the rules. By default a character passes
        /// unless it is in InvalidChars.
        /// </summary>
        protected virtual bool IsValidChar(char c)
        {
            return !m_invalidChars.Contains(c);
        }

        /// <summary>
        /// Returns true when the clipboard has no string data or an empty string, since nothing
        /// would be rejected. Otherwise it returns false at the first character that IsValidChar
        /// refuses.
        /// </summary>
        private bool CheckClipboard()
        {
            IDataObject objClip = Clipboard.GetDataObject();
            string str = (string)objClip.GetData(typeof(string));
            if ((!string.IsNullOrEmpty(str)))
            {
                foreach (char ch in str)
                {
                    if (!IsValidChar(ch))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region Render Border
        private void DoNcCalcSize(ref Message m)
        {
            if (!RenderWithVisualStyles())
                return;
            NativeMethods.NCCALCSIZE_PARAMS nccsp = new NativeMethods.NCCALCSIZE_PARAMS();
            NativeMethods.RECT oRect;
            // With wParam zero, lParam points to a single window RECT. Otherwise it points to
            // NCCALCSIZE_PARAMS, whose first rectangle is the proposed window rectangle.
            if (m.WParam == IntPtr.Zero)
            {
                oRect = (NativeMethods.RECT)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.RECT));
            }
            else
            {
                nccsp = (NativeMethods.NCCALCSIZE_PARAMS)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.NCCALCSIZE_PARAMS));
                oRect = (NativeMethods.RECT)nccsp.rgrc0;
            }
            VisualStyleRenderer teRenderer = new VisualStyleRenderer(VisualStyleElement.TextBox.TextEdit.Normal);
            Rectangle rc = new Rectangle(oRect.left, oRect.top, oRect.right - oRect.left, oRect.bottom - oRect.top);
            // Asks the theme where the content of a text edit sits inside the window rectangle,
            // then pulls it in one more pixel on each side.
            Rectangle textRc = teRenderer.GetBackgroundContentRectangle(Graphics.FromHwnd( Handle), rc);
            textRc.Inflate(-1,-1);
            NativeMethods.RECT RC;
            RC = new NativeMethods.RECT();
            RC.left = textRc.Left;
            RC.right = textRc.Right;
            RC.top = textRc.Top;
            RC.bottom = textRc.Bottom;
            borderRect = new NativeMethods.RECT();
            // Example: window left 100 with theme content left 102 becomes 103 after the inflate,
            // so borderRect.left is 3. The other sides work the same way.
            borderRect.left = RC.left - oRect.left;
            borderRect.top = RC.top - oRect.top;
            borderRect.right = oRect.right - RC.right;
            borderRect.bottom = oRect.bottom - RC.bottom;
            if (m.WParam == IntPtr.Zero)
            {
                // The smaller rectangle is written back to the same structure layout that was
                // read, which makes it the new client area.
                Marshal.StructureToPtr(RC, m.LParam, false);
            }
            else
            {
                nccsp.rgrc0 = RC;
                Marshal.StructureToPtr(nccsp, m.LParam, false);
            }
            m.Result = new IntPtr(NativeMethods.WVR_REDRAW);
        }

        private void DoNcPaint(ref Message m)
        {
            if (!RenderWithVisualStyles())
                return;
            VisualStyleElement element;
            // A disabled box uses the Disabled part whatever its ReadOnly state. An enabled box
            // picks ReadOnly or Normal.
            if (Enabled)
            {
                if (ReadOnly)
                    element = VisualStyleElement.TextBox.TextEdit.ReadOnly;
                else
                    element = VisualStyleElement.TextBox.TextEdit.Normal;
            }
            else
            {
                element = VisualStyleElement.TextBox.TextEdit.Disabled;
            }
            VisualStyleRenderer teRenderer =
                new VisualStyleRenderer(element);
            NativeMethods.RECT RC;
            RC = new NativeMethods.RECT();
            NativeMethods.GetWindowRect(Handle, ref RC);

            // GetWindowRect gives screen coordinates, but the window DC starts at the window's
            // top-left corner. RC is therefore rebased to (0, 0, width, height). Example: a 200x30
            // window at screen (50, 60) becomes (0, 0, 200, 30).
            RC.right = RC.right - RC.left;
            RC.bottom = RC.bottom - RC.top;
            NativeMethods.RECT borderRectNC;
            int o, p;
            IntPtr windowDC;
            Graphics g;
            p = o = 0;
            RC.left = p; RC.top = o;

            borderRectNC = RC;
            // Moves in by the widths measured in DoNcCalcSize to get the client area inside the
            // window DC. With 3 pixels per side, the 200x30 example gives (3, 3, 197, 27).
            borderRectNC.left += borderRect.left;
            borderRectNC.top += borderRect.top;
            borderRectNC.right -= borderRect.right;
            borderRectNC.bottom -= borderRect.bottom;

            windowDC = NativeMethods.GetWindowDC(Handle); //get our Window DC.
            g = Graphics.FromHdc(windowDC); //our Graphics Object
            
            
            try
            {
                /* 
                   Calculate the rectangle of the non client area 
                   of the window just as we did in DoNCCalcSize, but 
                   without doing all of the fancy scaling calculations.
                   We don't have to, because the fixed size has not
                   changed.

                   Exclude this rectangle from the draw surface

                   This forces all of the draw operations that follow
                   to fall into the non-client area portion of the window.
                */
                g.SetClip(new Rectangle(borderRectNC.left, borderRectNC.top, borderRectNC.right - borderRectNC.left, borderRectNC.bottom - borderRectNC.top),
                          System.Drawing.Drawing2D.CombineMode.Exclude);
                /* This fills the clip region with the backcolor of the Text Box 
                   (if the textbox is disabled, or read only) 
                   otherwise, the nonclient area would be painted with the default
                   non-client color of the box */
                if (teRenderer.IsBackgroundPartiallyTransparent())
                    teRenderer.DrawParentBackground
                        (g, new Rectangle(RC.left, RC.top, RC.right - RC.left, RC.bottom - RC.top), this);

                /* And this repaints the nonclient area to draw our new borders */
                teRenderer.DrawBackground
                    (g, new Rectangle(RC.left, RC.top, RC.right - RC.left, RC.bottom - RC.top));
                g.ResetClip();
            }
            finally
            {
                // Only the Graphics is disposed here. The window DC it wraps is released
                // separately after the result is set.
                g.Dispose();
            }
            /* returning zero tells windows that we're done processing the WM_NCPAINT
            * and it should NOT do any additional drawing in the nonclient area of
            * the window
            */          
            m.Result = new IntPtr(0);

            NativeMethods.ReleaseDC(this.Handle, windowDC);
        }
        #endregion

        private void RemoveHilighting()
        {
            // Without a recorded base color there is nothing to restore, so the text is left as it
            // is.
            if (m_origBackColor.IsEmpty)
            {
                return;
            }
            
            BeginUpdate();
            int selStart = SelectionStart;
            int selLength = SelectionLength;

            // Selecting all text and setting one background color clears every highlight at once.
            // The user's selection is saved and put back afterwards.
            SelectionStart = 0;
            SelectionLength = Text.Length;
            SelectionBackColor = m_origBackColor;

            SelectionStart = selStart;
            SelectionLength = selLength;
            EndUpdate();
        }

        private void UpdateHilight()
        {
            // With no terms for this name, existing highlights are cleared and no matching is
            // done.
            List<string> terms = HilightingTextRenderer.Instance.GetTerms(MetadataName);
            if (terms.Count == 0)
            {
                RemoveHilighting();
                return;
            }
            
            m_Updating = true;
            
            bool singleLineChange = true;
            // A length change of exactly one character (one keystroke typed or deleted) counts as
            // a local edit. Any other change, including setting m_oldText to "", recolors the
            // whole text.
            if (Math.Abs(m_oldText.Length - Text.Length) != 1)
            {
                singleLineChange = false;
            }

            BeginUpdate();
            if (m_origBackColor.IsEmpty)
            {
                m_origBackColor = SelectionBackColor;
            }

            int origStart = SelectionStart;
            int origLen = SelectionLength;

            int firstChar = 0;
            int lastChar = 0;
            if (singleLineChange)
            {
                firstChar = GetFirstCharIndexOfCurrentLine();
                SelectionStart = firstChar;
                int origLine = GetLineFromCharIndex(firstChar);
                lastChar = firstChar;
                // Steps forward until a character belongs to a later line, or the text ends.
                // lastChar is then one past the current line. Example: "abc\ndef" with the caret
                // on the second line gives firstChar 4 and lastChar 7.
                while (lastChar < Text.Length && GetLineFromCharIndex(lastChar) == origLine)
                {
                    lastChar++;
                }

                SelectionLength = lastChar - firstChar;
            }
            else
            {
                SelectionStart = 0;
                SelectionLength = Text.Length;
            }
            
            // Resets the chosen range to the base color before matches are painted again. Outside
            // that range the existing colors are left as they are.
            SelectionBackColor = m_origBackColor;

            foreach (string term in terms)
            {   
                // Empty terms are skipped.
                if (term.Length == 0)
                {
                    continue;
                }
                string pattern = HilightingTextRenderer.Instance.CreateRegExPattern(term);
                Regex r = new Regex(pattern, RegexOptions.IgnoreCase);
                // Each non-empty term is turned into a pattern by the renderer and matched
                // case-insensitively against the whole text. In the single-line case, matches are
                // then filtered to the edited line.
                MatchCollection matches = r.Matches(Text);

                foreach (Match m in matches)
                {
                    int viewSizeStart = 0;
                    if (singleLineChange)
                    {
                        // Keeps matches whose end reaches firstChar and whose start is at or
                        // before lastChar, which includes matches that only partly overlap the
                        // line.
                        if ((m.Index >= firstChar ||
                            m.Index + m.Length >= firstChar) &&
                            m.Index <= lastChar)
                        {
                            if (m.Index < firstChar && singleLineChange)
                            {
                                // A match that starts before the line is painted from firstChar.
                                // viewSizeStart counts the characters cut off at the front.
                                viewSizeStart = firstChar - m.Index;
                                SelectionStart = firstChar;
                            }
                            else
                            {
                                SelectionStart = m.Index;
                            }

                            int tempSelSize = m.Length - viewSizeStart;

                            if (SelectionStart + tempSelSize > lastChar && singleLineChange)
                            {
                                // A match that runs past the line is cut at lastChar. Example: a
                                // match at 5 with length 4 and lastChar 7 gives 5 + 4 = 9 > 7, so
                                // length 2 is painted.
                                SelectionLength = lastChar - SelectionStart;
                            }
                            else
                            {
                                SelectionLength = m.Length;
                            }
                            SelectionBackColor = Color.FromArgb(255, 240, 100);
                            
                        }
                    }
                    else
                    {
                        SelectionStart = m.Index;
                        SelectionLength = m.Length;
                        SelectionBackColor = Color.FromArgb(255, 240, 100);
                    }
                }
            }
            // The caller's caret and selection are restored. m_oldText is recorded after the pass,
            // so the next edit is compared with this text.
            SelectionStart = origStart;
            SelectionLength = origLen;
            EndUpdate();
            m_oldText = Text;

            m_Updating = false;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Key char 22 is what Ctrl+V produces. Any other character that passes IsValidChar is
            // accepted unchanged.
            if (IsValidChar(e.KeyChar) && e.KeyChar != 22)
            {
                return;
            }
            else if (e.KeyChar == 22)
            {
                // For Ctrl+V the keystroke is cancelled when the clipboard text contains an
                // invalid character.
                if (CheckClipboard())
                {
                    return;
                }
                else
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (e.KeyChar < 32)
            {
                // Control characters below 32, such as backspace, are let through even when they
                // appear in InvalidChars. Invalid printable characters fall through and are
                // cancelled.
                return;
            }
            e.Handled = true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Changes made during a highlight pass do not start another pass.
            if (m_Updating)
            {
               return;
            }
            UpdateHilight();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (RenderWithVisualStyles())
                {
                    // The client edge is cleared only when set (XOR on a set bit), so the system's
                    // sunken edge is not drawn and the themed border from the non-client handlers
                    // replaces it.
                    if ((cp.ExStyle & NativeMethods.WS_EX_CLIENTEDGE) == NativeMethods.WS_EX_CLIENTEDGE)
                        cp.ExStyle ^= NativeMethods.WS_EX_CLIENTEDGE;
                }
                return cp;
            }
        }


    }
}
