/*
 * Modal choice among three delete scopes for logical assets: the caller shows the form and reads
 * Option after OK. The three radio buttons share one group box, so checking one clears the others,
 * and every visible text comes from resources set in the constructor after layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    /// <summary>
    /// Lets the user choose which parts of logical assets to delete: the online material, every
    /// component, or the proxy only.
    /// </summary>
    public class DeleteDlg : Form
    {
        public enum DeleteOption
        {
            DeleteOnlineOnly,
            DeleteAllComponents,
            DeleteProxyOnly
        }

        private Label m_labelSelect;
        private GroupBox m_groupOptions;
        private RadioButton m_radioOnline;
        private RadioButton m_radioAll;
        private RadioButton m_radioProxy;
        private Button m_btnOK;
        private Button m_btnCancel;

        /// <summary>
        /// InitializeComponent sets no captions, so all texts are assigned from resources here.
        /// </summary>
        public DeleteDlg()
        {
            InitializeComponent();
            this.Text = Resources.DeleteDialog_Title;
            m_labelSelect.Text = Resources.DeleteDialog_SelectTypes;
            m_groupOptions.Text = Resources.DeleteDialog_OptionsGroup;
            m_radioOnline.Text = Resources.DeleteDialog_DeleteOnlineOnly;
            m_radioAll.Text = Resources.DeleteDialog_DeleteEntireAsset;
            m_radioProxy.Text = Resources.DeleteDialog_DeleteProxyOnly;
            m_btnOK.Text = Resources.Button_OK;
            m_btnCancel.Text = Resources.Button_Cancel;
        }

        /// <summary>
        /// The chosen option; online material only until the user picks another.
        /// </summary>
        public DeleteOption Option
        {
            get
            {
                // Tested in the order all, proxy; any other state, including none checked, reads
                // as online only.
                if (m_radioAll.Checked)
                    return DeleteOption.DeleteAllComponents;
                if (m_radioProxy.Checked)
                    return DeleteOption.DeleteProxyOnly;
                return DeleteOption.DeleteOnlineOnly;
            }
            set
            {
                // Every button is assigned, so a defined value leaves exactly one checked; an
                // undefined value unchecks all three and the getter then reports online only.
                m_radioOnline.Checked = (value == DeleteOption.DeleteOnlineOnly);
                m_radioAll.Checked = (value == DeleteOption.DeleteAllComponents);
                m_radioProxy.Checked = (value == DeleteOption.DeleteProxyOnly);
            }
        }

        private void InitializeComponent()
        {
            this.m_labelSelect = new Label();
            this.m_groupOptions = new GroupBox();
            this.m_radioOnline = new RadioButton();
            this.m_radioAll = new RadioButton();
            this.m_radioProxy = new RadioButton();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.m_groupOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_labelSelect
            // 
            this.m_labelSelect.Location = new Point(12, 9);
            this.m_labelSelect.Size = new Size(300, 18);
            // 
            // m_groupOptions
            // 
            this.m_groupOptions.Controls.Add(this.m_radioOnline);
            this.m_groupOptions.Controls.Add(this.m_radioAll);
            this.m_groupOptions.Controls.Add(this.m_radioProxy);
            this.m_groupOptions.Location = new Point(12, 30);
            this.m_groupOptions.Size = new Size(300, 96);
            // 
            // m_radioOnline
            // 
            this.m_radioOnline.Checked = true;
            this.m_radioOnline.Location = new Point(12, 18);
            this.m_radioOnline.Size = new Size(280, 22);
            this.m_radioOnline.TabIndex = 0;
            // 
            // m_radioAll
            // 
            this.m_radioAll.Location = new Point(12, 42);
            this.m_radioAll.Size = new Size(280, 22);
            this.m_radioAll.TabIndex = 1;
            // 
            // m_radioProxy
            // 
            this.m_radioProxy.Location = new Point(12, 66);
            this.m_radioProxy.Size = new Size(280, 22);
            this.m_radioProxy.TabIndex = 2;
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Location = new Point(156, 136);
            this.m_btnOK.Size = new Size(75, 23);
            this.m_btnOK.TabIndex = 1;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(237, 136);
            this.m_btnCancel.Size = new Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            // 
            // DeleteDlg
            // 
            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(324, 171);
            this.Controls.Add(this.m_labelSelect);
            this.Controls.Add(this.m_groupOptions);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.m_groupOptions.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
