/*
 * A masked text box edits a timecode string and reports edits through OnChangeTimecode. Assigning
 * Text rebuilds the mask from the value before storing it. The event fires on focus loss when the
 * text differs from the snapshot taken at focus gain, and Enter moves focus on to trigger that
 * path. It also fires when an ImageVideoTimeReference is dropped, passing its TemporalPoint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelriRen;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    public class MediaTimeControl : MaskedTextBox
    {
        /// <summary>
        /// This backing delegate lies behind the explicit event accessors, so the class can
        /// null-check it and invoke it directly.
        /// </summary>
        private ChangeTimecodeHandler OnChangeTimecodeEvent;
        private DropTarget m_dropHelper;
        private string m_contentBeforeFocus = null;

        public event ChangeTimecodeHandler OnChangeTimecode
        {
            add { OnChangeTimecodeEvent += value; }
            remove { OnChangeTimecodeEvent -= value; }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // An empty value resets the box to a zero, non-drop-frame timecode whose text is
                // the literal mask string.
                if (value == "")
                {
                    Mask = "00:00:00:00";
                    base.Text = Mask;
                }
                else
                {
                    bool isDropFrame = value.Contains(";");
                    bool isNegative = value.Contains("-");
                    // The mask is set before base.Text so that the new value fits it. For example,
                    // "-01:00:00;12" gives the mask "-00:00:00;00".
                    Mask = (isNegative ? "-" : "") + "00:00:00" + (isDropFrame ? ";" : ":") + "00";
                    base.Text = value;
                }
            }
        }

        public MediaTimeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The box starts with a drop-frame zero mask at the large size. Reading Handle at the end
        /// forces the window handle to exist so it can be passed to DropTarget.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(125)))), ((int)(((byte)(59)))));
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Mask = "00:00:00;00";
            this.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludeLiterals;
            this.Text = "00:00:00;00";
            this.WordWrap = false;
            SetSize(false);
            this.ResumeLayout(false);

            // Drag and drop
            AllowDrop = true;
            m_dropHelper = new DropTarget(Handle);
        }

        /// <summary>
        /// Setting minimum, maximum and current size to the same value stops layout from resizing
        /// the box. The result is 120x22 with 13pt text, or 90x17 with 10pt text when small.
        /// </summary>
        public void SetSize(bool small)
        {
            float fontSize = 13.0f;
            int width = 120;
            int heigth = 22;
            FontStyle style = FontStyle.Regular;

            if (small)
            {
                fontSize = 10.0f;
                width = 90;
                heigth = 17;
                style = FontStyle.Regular;
            }
            Font = new Font("Verdana", fontSize, style, GraphicsUnit.Point, 0);
            MaximumSize = new System.Drawing.Size(width, heigth);
            MinimumSize = new System.Drawing.Size(width, heigth);
            this.Size = new System.Drawing.Size(width, heigth);
        }

        // this method handles the return key when a user press enter/return in the time box.
        // this will cause an OnLostFocus event on the next control so the new data may
        // be processed the same as any other focus lost.
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return || keyData == Keys.Enter)
            {
                // The arguments mean forward, tab stops only, nested controls and no wrap-around.
                Parent.SelectNextControl(this, true, true, true, false);
                return (true);
            }
            return (base.ProcessDialogKey(keyData));
        }

        // this routine allows an application to force the mediatimecontrol
        // to do an OnLostFocus event handling while keeping the focus on it.
        public void ForceLoseFocus()
        {
            // The focus snapshot is not refreshed here, so each call raises the event again while
            // the text still differs from it.
            this.OnLostFocus(EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            m_contentBeforeFocus = Text;

            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Read-only boxes and unchanged text raise nothing.
            if (!ReadOnly && m_contentBeforeFocus != Text)
            {
                if (OnChangeTimecodeEvent != null)
                {
                    OnChangeTimecodeEvent(Text);
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Only ImageVideoTimeReference data gets the Copy effect; any other data keeps the
            // effect passed in.
            ImageVideoTimeReference reference = drgevent.Data.GetData(typeof(ImageVideoTimeReference)) as ImageVideoTimeReference;
            if (reference != null)
            {
                drgevent.Effect = DragDropEffects.Copy;
            }

            m_dropHelper.DragEnter(PointToClient(new Point(drgevent.X, drgevent.Y)), drgevent.Effect, drgevent.Data);

            base.OnDragEnter(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            Point clientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
            m_dropHelper.Drop(clientPoint, drgevent.Effect, drgevent.Data);

            base.OnDragDrop(drgevent);

            if (OnChangeTimecodeEvent != null)
            {
                ImageVideoTimeReference reference = drgevent.Data.GetData(typeof(ImageVideoTimeReference)) as ImageVideoTimeReference;
                if (reference != null)
                {
                    // The TemporalPoint goes straight to the handlers, and the box's own Text is
                    // left unchanged.
                    OnChangeTimecodeEvent(reference.TemporalPoint);
                }
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            m_dropHelper.DragLeave();

            base.OnDragLeave(e);
        }
    }
}
