/*
 * Shows the progress of a delete run in a small dialog that the deleting code drives through four
 * delegates: increment the count, set the current item, add an error, and complete. The
 * constructor collapses the error list, swaps the close button for the abort button and starts the
 * animation. The first reported error expands the window to reveal the list. On completion the
 * dialog closes itself if no errors were listed; otherwise it stays open showing an aborted or
 * completed message and the close button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    public partial class DeleteProgress : Form
    {       
        /// <summary>
        /// Designer client size, captured before the error list is collapsed, so the full height
        /// can be restored when the first error arrives.
        /// </summary>
        private Size expandedSize;

        public delegate void IncrementCount();
        public delegate void SetCurrentItem(string item);
        public delegate void AddError(string item, string description);
        public delegate void Complete();

        private IncrementCount m_incrementCount;
        private SetCurrentItem m_setCurrentItem;
        private AddError m_addError;
        private Complete m_complete;
        private bool m_aborted;

        public IncrementCount IncrementCountDelegate
        {
            // Each delegate is created on first access and the same instance is returned
            // afterwards.
            get
            {
                if (m_incrementCount == null)
                {
                    m_incrementCount = new IncrementCount(IncrementCountImpl);
                }
                return m_incrementCount;
            }
        }
    
        public SetCurrentItem SetCurrentItemDelegate
        {
            get
            {
                if (m_setCurrentItem == null)
                {
                    m_setCurrentItem = new SetCurrentItem(SetCurrentItemImpl);
                }
                return m_setCurrentItem;
            }
        }

        public AddError AddErrorDelegate
        {
            get
            {
                if (m_addError == null)
                {
                    m_addError = new AddError(AddErrorImpl);
                }
                return m_addError;
            }
        }

        public Complete CompleteDelegate
        {
            get
            {
                if (m_complete == null)
                {
                    m_complete = new Complete(CompleteImpl);
                }
                return m_complete;
            }
        }

        public int TotalItemCount
        {
            get
            {
                return m_deleteProgress.Maximum;
            }
            set
            {
                // A total of exactly 1 switches the bar to a continuous marquee; any other total
                // uses blocks. Completion turns a marquee back into blocks.
                if (value == 1)
                {
                    m_deleteProgress.Style = ProgressBarStyle.Marquee;
                    m_deleteProgress.MarqueeAnimationSpeed = 50;
                }
                else
                {
                    m_deleteProgress.Style = ProgressBarStyle.Blocks;
                }
                m_deleteProgress.Maximum = value;
            }
        }

        public int CurrentItemCount
        {
            get
            {
                return m_deleteProgress.Value;
            }
            set
            {
                // ProgressBar rejects values outside Minimum..Maximum, so increments must not run
                // past TotalItemCount.
                m_deleteProgress.Value = value;
            }
        }

        public string CurrentItem
        {
            get
            {
                return m_currentFile.Text;
            }
            set
            {
                // The getter returns the prefixed text, not the value that was set.
                m_currentFile.Text = "Deleting: " + value;
            }
        }

        public Button AbortButton
        {
            get
            {
                return m_abortBtn;
            }
        }
    
        public DeleteProgress()
        {
            Properties.Resources.Culture = Application.CurrentCulture;
            InitializeComponent();
            Globals.SwitchOffCompatibleTextRendering(this);

            m_cancelBtn.Text = Resources.DeleteProgress_Close;
            m_abortBtn.Text = Resources.DeleteProgress_Abort;
            Text = Resources.DeleteProgress_Deleting;

            m_Animation.TickFreq = 36;
            m_Animation.FrameList = m_animationImageList;
                
            // collapse error list
            m_errorList.Visible = false;
            // Order matters: the full size must be read before the height shrinks. With the
            // designer layout, client height 311 collapses to the list's top, 153.
            expandedSize = this.ClientSize;
            ClientSize = new Size(ClientSize.Width, m_errorList.Top);
            // Caps the height at the collapsed window height so only the width can be resized
            // while no errors are shown.
            MaximumSize = new Size(Int32.MaxValue, Size.Height);
            MinimumSize = new Size(Size.Width, Size.Height);

            // configure the abort button
            m_abortBtn.Location = m_cancelBtn.Location;
            m_abortBtn.Click += new EventHandler(this.AbortBtn_Click);
            m_cancelBtn.Visible = false;
            m_abortBtn.Visible = true;
            m_Animation.Start();
        }

        private void AbortBtn_Click(object sender, EventArgs e)
        {
            // Aborting only disables the button and sets the flag; CompleteImpl reads the flag to
            // choose its final message.
            m_abortBtn.Enabled = false;
            m_abortBtn.Text = Resources.DeleteProgress_Aborting;
            m_aborted = true;
        }

        private void IncrementCountImpl()
        {
            CurrentItemCount = (CurrentItemCount + 1);
        }

        private void SetCurrentItemImpl(String item)
        {
            CurrentItem = item;
        }

        private void AddErrorImpl(String item, String description)
        {
            if (!m_errorList.Visible)
            {
                // The height cap must be lifted before growing, or MaximumSize would clamp the new
                // height back to the collapsed size.
                MaximumSize = new Size(Int32.MaxValue, Int32.MaxValue);              
                ClientSize = new Size(ClientSize.Width, expandedSize.Height);
                m_errorList.Visible = true;
            }

            // The first column holds the asset, the sub-item holds the error description.
            ListViewItem list_item = new ListViewItem(item);
            list_item.SubItems.Add(description);
            m_errorList.Items.Add(list_item);
        }

        private void CompleteImpl()
        {
            m_Animation.Stop();

            // return back to block (=not continuous blue anymore) style
            if (m_deleteProgress.Style == ProgressBarStyle.Marquee)
            {
                m_deleteProgress.Style = ProgressBarStyle.Blocks;
            }

            // With no errors there is nothing to show, so the dialog closes at once.
            if (m_errorList.Items.Count == 0)
            {
                Close();
            }
            else
            {
                if (m_aborted)
                {
                    m_currentFile.Text = Resources.DeleteProgress_Aborted; ;
                }
                else
                {
                    m_currentFile.Text = Resources.DeleteProgress_Completed; ;
                }
                // The close button is the form's CancelButton with DialogResult Cancel, so it
                // dismisses the dialog once the user has read the errors.
                m_abortBtn.Visible = false;
                m_cancelBtn.Visible = true;
            }
        }
    }
}
