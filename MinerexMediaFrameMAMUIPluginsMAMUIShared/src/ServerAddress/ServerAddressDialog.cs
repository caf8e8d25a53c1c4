using System;
using System.Drawing;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress
{
    /// <summary>
    /// Asks the user for the address of the Media Frame Server. With ForceChange the dialog
    /// cannot be confirmed with an empty address.
    /// </summary>
    public class ServerAddressDialog : Form
    {
        private TextBox m_addressTextBox;
        private Button m_okButton;
        private bool m_forceChange;

        public ServerAddressDialog()
        {
            Text = "Media Frame Server";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 80);

            Label label = new Label();
            label.Text = "Server address:";
            label.SetBounds(10, 12, 100, 20);
            m_addressTextBox = new TextBox();
            m_addressTextBox.SetBounds(110, 10, 200, 20);
            // OK is re-evaluated on every edit, so with ForceChange it follows the typing.
            m_addressTextBox.TextChanged += delegate { UpdateOkButton(); };
            m_okButton = new Button();
            m_okButton.Text = "OK";
            m_okButton.DialogResult = DialogResult.OK;
            m_okButton.SetBounds(150, 45, 75, 23);
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(235, 45, 75, 23);
            Controls.AddRange(new Control[] { label, m_addressTextBox, m_okButton, cancelButton });
            AcceptButton = m_okButton;
            CancelButton = cancelButton;
        }

        public string ServerAddress
        {
            // Trimmed, so an address of only spaces counts as empty.
            get { return m_addressTextBox.Text.Trim(); }
            set { m_addressTextBox.Text = value; }
        }

        public bool ForceChange
        {
            // Write-only. The order against ServerAddress does not matter, because text changes
            // re-check the button too.
            set { m_forceChange = value; UpdateOkButton(); }
        }

        private void UpdateOkButton()
        {
            // Without ForceChange, OK stays enabled even for an empty address.
            m_okButton.Enabled = !m_forceChange || ServerAddress.Length > 0;
        }
    }
}
