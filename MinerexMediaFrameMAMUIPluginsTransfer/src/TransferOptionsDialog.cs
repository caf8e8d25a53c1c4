/*
 * Builds a fixed-size modal dialog that shows the saved copy depth and priority in two drop-down
 * lists and returns the user's picks as a new SavedTransferOptions. The constructor preselects the
 * values passed in, and the buttons close the dialog with OK or Cancel. Options reads the lists
 * only when asked, so TransferManagerPlugin reads it after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    /// <summary>
    /// Edits the saved transfer options: copy depth and priority.
    /// </summary>
    public class TransferOptionsDialog : Form
    {
        private ComboBox m_copyDepthComboBox;
        private ComboBox m_priorityComboBox;

        public TransferOptionsDialog(SavedTransferOptions options)
        {
            Text = "Transfer Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 110);

            Label copyDepthLabel = new Label();
            copyDepthLabel.Text = "Copy depth:";
            copyDepthLabel.SetBounds(10, 13, 90, 20);
            m_copyDepthComboBox = new ComboBox();
            m_copyDepthComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // DropDownList allows no typed text, so the copy depth is always one of these two
            // strings.
            m_copyDepthComboBox.Items.AddRange(new object[] { StandardTransferOptions.CopyDepthValues.Deep, StandardTransferOptions.CopyDepthValues.Shallow });
            m_copyDepthComboBox.SetBounds(100, 10, 190, 21);
            m_copyDepthComboBox.SelectedItem = options.CopyDepth;
            // A saved depth matching neither item leaves the index at -1; falling back to index 0
            // (Deep) keeps Options from casting a null selection.
            if (m_copyDepthComboBox.SelectedIndex < 0)
                m_copyDepthComboBox.SelectedIndex = 0;

            Label priorityLabel = new Label();
            priorityLabel.Text = "Priority:";
            priorityLabel.SetBounds(10, 43, 90, 20);
            m_priorityComboBox = new ComboBox();
            m_priorityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // Items are added as boxed PriorityEnum values, so setting SelectedItem to
            // options.Priority finds the matching entry by value.
            foreach (PriorityEnum priority in Enum.GetValues(typeof(PriorityEnum)))
                m_priorityComboBox.Items.Add(priority);
            m_priorityComboBox.SetBounds(100, 40, 190, 21);
            m_priorityComboBox.SelectedItem = options.Priority;

            Button okButton = new Button();
            okButton.Text = "OK";
            // Button DialogResult values close the modal form with that result, so no click
            // handlers are needed.
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(130, 77, 75, 23);
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(215, 77, 75, 23);
            Controls.AddRange(new Control[] { copyDepthLabel, m_copyDepthComboBox, priorityLabel, m_priorityComboBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The options as chosen; a new object, so the one passed in stays unchanged.
        /// </summary>
        public SavedTransferOptions Options
        {
            get
            {
                SavedTransferOptions options = new SavedTransferOptions();
                options.CopyDepth = (string)m_copyDepthComboBox.SelectedItem;
                // The unboxing cast works because every list item is a PriorityEnum.
                options.Priority = (PriorityEnum)m_priorityComboBox.SelectedItem;
                return options;
            }
        }
    }
}
