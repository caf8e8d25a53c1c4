/*
 * A modal Windows Forms dialog that gathers a name, a level and a logical-or-physical content
 * choice for a new collection. The constructor builds the controls, replaces their captions with
 * localized resource strings, fills the level list and selects its first entry. Callers set
 * GroupName, Level, Physical and EnableTypeSelection before showing the dialog and read them back
 * afterwards. OK and Cancel close it through their DialogResult values, and OK is enabled only
 * while the name box holds text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups
{
    public class NewGroupDialog : Form
    {
        private IContainer components;
        private TextBox m_groupName;
        private Label m_newGroupLabel;
        private GroupBox m_groupInfo;
        private RadioButton m_logical;
        private RadioButton m_physical;
        private Label m_typeLabel;
        private Button m_cancel;
        private Button m_ok;
        private ComboBox groupLevel;
        private Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls; the captions set here are overwritten in the
        /// constructor. AcceptButton and CancelButton map Enter and Escape to the OK and Cancel
        /// buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_groupName = new System.Windows.Forms.TextBox();
            this.m_newGroupLabel = new System.Windows.Forms.Label();
            this.m_groupInfo = new System.Windows.Forms.GroupBox();
            this.groupLevel = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_typeLabel = new System.Windows.Forms.Label();
            this.m_logical = new System.Windows.Forms.RadioButton();
            this.m_physical = new System.Windows.Forms.RadioButton();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_groupInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupName
            // 
            this.m_groupName.Location = new System.Drawing.Point(99, 19);
            this.m_groupName.Name = "m_groupName";
            this.m_groupName.Size = new System.Drawing.Size(189, 20);
            this.m_groupName.TabIndex = 0;
            this.m_groupName.TextChanged += new System.EventHandler(this.m_groupName_TextChanged);
            // 
            // m_newGroupLabel
            // 
            this.m_newGroupLabel.AutoSize = true;
            this.m_newGroupLabel.Location = new System.Drawing.Point(6, 22);
            this.m_newGroupLabel.Name = "m_newGroupLabel";
            this.m_newGroupLabel.Size = new System.Drawing.Size(87, 13);
            this.m_newGroupLabel.TabIndex = 1;
            this.m_newGroupLabel.Text = "Collection Name:";
            // 
            // m_groupInfo
            // 
            this.m_groupInfo.Controls.Add(this.groupLevel);
            this.m_groupInfo.Controls.Add(this.label1);
            this.m_groupInfo.Controls.Add(this.m_typeLabel);
            this.m_groupInfo.Controls.Add(this.m_logical);
            this.m_groupInfo.Controls.Add(this.m_physical);
            this.m_groupInfo.Controls.Add(this.m_newGroupLabel);
            this.m_groupInfo.Controls.Add(this.m_groupName);
            this.m_groupInfo.Location = new System.Drawing.Point(12, 12);
            this.m_groupInfo.Name = "m_groupInfo";
            this.m_groupInfo.Size = new System.Drawing.Size(294, 121);
            this.m_groupInfo.TabIndex = 0;
            this.m_groupInfo.TabStop = false;
            this.m_groupInfo.Text = "Collection Information";
            // 
            // groupLevel
            // 
            this.groupLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupLevel.FormattingEnabled = true;
            this.groupLevel.Location = new System.Drawing.Point(99, 45);
            this.groupLevel.Name = "groupLevel";
            this.groupLevel.Size = new System.Drawing.Size(189, 21);
            this.groupLevel.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Collection Type:";
            // 
            // m_typeLabel
            // 
            this.m_typeLabel.AutoSize = true;
            this.m_typeLabel.Location = new System.Drawing.Point(6, 74);
            this.m_typeLabel.Name = "m_typeLabel";
            this.m_typeLabel.Size = new System.Drawing.Size(47, 13);
            this.m_typeLabel.TabIndex = 5;
            this.m_typeLabel.Text = "Content:";
            // 
            // m_logical
            // 
            this.m_logical.AutoSize = true;
            this.m_logical.Location = new System.Drawing.Point(99, 72);
            this.m_logical.Name = "m_logical";
            this.m_logical.Size = new System.Drawing.Size(93, 17);
            this.m_logical.TabIndex = 2;
            this.m_logical.TabStop = true;
            this.m_logical.Text = "Logical Assets";
            this.m_logical.UseVisualStyleBackColor = true;
            // 
            // m_physical
            // 
            this.m_physical.AutoSize = true;
            this.m_physical.Location = new System.Drawing.Point(99, 95);
            this.m_physical.Name = "m_physical";
            this.m_physical.Size = new System.Drawing.Size(98, 17);
            this.m_physical.TabIndex = 3;
            this.m_physical.TabStop = true;
            this.m_physical.Text = "Physical Assets";
            this.m_physical.UseVisualStyleBackColor = true;
            // 
            // m_cancel
            // 
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.Location = new System.Drawing.Point(231, 139);
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.Size = new System.Drawing.Size(75, 23);
            this.m_cancel.TabIndex = 2;
            this.m_cancel.Text = "Cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            // 
            // m_ok
            // 
            this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_ok.Location = new System.Drawing.Point(150, 139);
            this.m_ok.Name = "m_ok";
            this.m_ok.Size = new System.Drawing.Size(75, 23);
            this.m_ok.TabIndex = 1;
            this.m_ok.Text = "OK";
            this.m_ok.UseVisualStyleBackColor = true;
            // 
            // NewGroupDialog
            // 
            this.AcceptButton = this.m_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancel;
            this.ClientSize = new System.Drawing.Size(318, 171);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_groupInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewGroupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "New Collection";
            this.m_groupInfo.ResumeLayout(false);
            this.m_groupInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Pairs a localized caption with a level. ToString returns the caption, so the combo box
        /// shows that text while Level reads the enum back from SelectedItem.
        /// </summary>
        private class LevelDisplay
        {
            private Group.GroupLevel m_level;
            private string m_displayString;
            public Group.GroupLevel Level
            {
                get
                {
                    return m_level;
                }
            }
            public string Display
            {
                get
                {
                    return m_displayString;
                }
            }
            public LevelDisplay(string display, Group.GroupLevel level)
            {
                m_displayString = display;
                m_level = level;
            }
            public override string ToString()
            {
                return Display;
            }
        }

        public bool EnableTypeSelection
        {
            set
            {
                // Write-only, and it affects only the two radio buttons; the level combo box stays
                // usable.
                m_physical.Enabled = value;
                m_logical.Enabled = value;
            }
        }

        public string GroupName
        {
            get
            {
                return m_groupName.Text;
            }
            set
            {
                m_groupName.Text = value;
            }
        }

        public Group.GroupLevel Level
        {
            get
            {
                // Relies on a selection being present. The constructor selects index 0 and adds
                // only LevelDisplay items, so the cast succeeds as long as that holds.
                LevelDisplay item = groupLevel.SelectedItem as LevelDisplay;
                return item.Level;
            }
            set
            {
                // Selects the first item with a matching level; if no item matches, the current
                // selection is left unchanged.
                foreach (LevelDisplay item in groupLevel.Items)
                {
                    if (item.Level == value)
                    {
                        groupLevel.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        public bool Physical
        {
            get
            {
                return m_physical.Checked;
            }
            set
            {
                // Sets both buttons so exactly one is checked. Until this setter runs or the user
                // clicks, neither button is checked, so the getter returns false.
                m_physical.Checked = value;
                m_logical.Checked = !value;
            }
        }

        private void VerifyName()
        {
            // Only the length is checked, so a name of a single space (length 1) still enables OK.
            if(m_groupName.Text.Length > 0)
            {
                m_ok.Enabled = true;
            }
            else
            {
                m_ok.Enabled = false;
            }
        }

        public NewGroupDialog()
        {
            // Set before any resource string is read, so the captions below come in the
            // application's current culture.
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;

            InitializeComponent();

            // Must follow InitializeComponent, which creates the controls these lines write to.
            m_newGroupLabel.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.NewGroup_Label_Name;
            m_groupInfo.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.NewGroup_Group_Information;
            label1.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.NewGroup_Label_Type;
            m_typeLabel.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.NewGroup_Label_Content;
            m_logical.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.NewGroup_Logical_Assets;
            m_physical.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.NewGroup_Physical_Assets;
            m_cancel.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Button_Cancel;
            m_ok.Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Button_OK;
            Text = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.NewGroup_Title;

            // The insertion order fixes the indices, so index 0 (Local) is the default level of a
            // new dialog.
            groupLevel.Items.Add(new LevelDisplay(Properties.Resources.NewGroup_Private, Group.GroupLevel.Local));
            groupLevel.Items.Add(new LevelDisplay(Properties.Resources.NewGroup_Shared, Group.GroupLevel.Global));
            groupLevel.Items.Add(new LevelDisplay(Properties.Resources.NewGroup_Temporary, Group.GroupLevel.Transient));
            groupLevel.SelectedIndex = 0;

            // The name box starts empty, so this call disables OK before any TextChanged event
            // fires. Setting GroupName later raises TextChanged and re-runs the check.
            VerifyName();
        }

        private void m_groupName_TextChanged(object sender, EventArgs e)
        {
            VerifyName();
        }
    }
}
