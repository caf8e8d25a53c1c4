/*
 * Dialog for managing the custom fields of the local domain. The field list is rebuilt from the
 * searchable schema on load and after every change, and selecting a field fills the option list
 * from that field's options. Each button handler calls MetadataService first and stops at an error
 * box if the call throws. On success it goes through SchemaChanged, which flushes the cached
 * schema, reloads the lists with a chosen field selected, and raises the static event.
 * UpdateButtons runs after every reload or selection change, so buttons are enabled only when a
 * field, option or name is available.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CustomMetadata
{
    /// <summary>
    /// Edits the custom metadata fields of the local domain: add a field of a chosen type, delete
    /// a field, and add or delete the options (allowed values) of a field. Every change goes to
    /// the metadata service at once and raises OnCustomMetadataUpdated.
    /// </summary>
    public class CustomMetadataEditorDlg : Form
    {
        /// <summary>
        /// Signature of the static OnCustomMetadataUpdated event; sender is the dialog that made
        /// the change.
        /// </summary>
        public delegate void CustomMetadataUpdated(object sender, EventArgs args);

        /// <summary>
        /// Raised after each change of the custom fields or their options.
        /// </summary>
        public static event CustomMetadataUpdated OnCustomMetadataUpdated;

        /// <summary>
        /// The field types offered, in the order of the type list.
        /// </summary>
        private static readonly MetadataFieldType[] s_types = new MetadataFieldType[]
        {
            MetadataFieldType.ShortString, MetadataFieldType.String256, MetadataFieldType.String,
            MetadataFieldType.LongString, MetadataFieldType.Double, MetadataFieldType.DateTime,
            MetadataFieldType.Boolean
        };

        /// <summary>
        /// Never reset once set, so it reports any change made during the dialog's lifetime.
        /// </summary>
        private bool m_bCustomMetadataChanged;

        private Label m_labelDirections;
        private GroupBox m_groupFields;
        private ListBox m_listFields;
        private Label m_labelOptions;
        private ListBox m_listOptions;
        private Button m_btnDeleteField;
        private Button m_btnAddOption;
        private Button m_btnDeleteOption;
        private GroupBox m_groupType;
        private Label m_labelName;
        private TextBox m_textName;
        private Label m_labelType;
        private ComboBox m_comboType;
        private Button m_btnAddField;
        private Button m_btnClose;

        public CustomMetadataEditorDlg()
        {
            // Set before any resource string is read, so every label below comes in the
            // application's current culture.
            Resources.Culture = Application.CurrentCulture;
            InitializeComponent();

            this.Text = Resources.CustomMetadataEditor_DialogLabel;
            m_labelDirections.Text = Resources.CustomMetadataEditor_FieldListLabel;
            m_groupFields.Text = Resources.CustomMetadataEditor_FieldsGroup;
            m_labelOptions.Text = Resources.CustomMetadataEditor_OptionsLabel;
            m_groupType.Text = Resources.CustomMetadataEditor_TypeGroup;
            m_labelName.Text = Resources.AddCustomMetadataField_NameLabel;
            m_labelType.Text = Resources.CustomMetadataEditor_TypeLabel;
            m_btnAddField.Text = Resources.CustomMetadataEditor_AddButton;
            m_btnAddOption.Text = Resources.CustomMetadataEditor_AddButton;
            m_btnDeleteField.Text = Resources.CustomMetadataEditor_DeleteButton;
            m_btnDeleteOption.Text = Resources.CustomMetadataEditor_DeleteButton;
            m_btnClose.Text = Resources.CustomMetadataEditor_CloseButton;

            // Item order must match s_types: the add handler maps the selected index straight into
            // that array. For example, index 4 (Number) becomes MetadataFieldType.Double.
            m_comboType.Items.AddRange(new object[]
            {
                Resources.CustomMetadataType_ShortText, Resources.CustomMetadataType_MediumText,
                Resources.CustomMetadataType_LongText, Resources.CustomMetadataType_UnlimitedText,
                Resources.CustomMetadataType_Number, Resources.CustomMetadataType_Date,
                Resources.CustomMetadataType_Boolean
            });
            // Starts on the first type, so adding a field always has a type even if the user never
            // opens the list.
            m_comboType.SelectedIndex = 0;
        }

        /// <summary>
        /// True once any field or option was added or deleted.
        /// </summary>
        public bool CustomMetadataChanged
        {
            get { return m_bCustomMetadataChanged; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Null selects no field by name, so LoadFields falls back to the first field, if any.
            LoadFields(null);
        }

        #region Fields and options

        /// <summary>
        /// The custom fields of the local domain's logical schema.
        /// </summary>
        private List<FieldDescription> GetCustomFields()
        {
            // With no local domain or no schema the list stays empty, and the dialog shows no
            // fields rather than failing.
            List<FieldDescription> fields = new List<FieldDescription>();
            DomainDescription domain = AskService.GetInstance().GetLocalDomain();
            if (domain == null)
            {
                return fields;
            }
            LocalizedLogicalAssetSchema schema = MetadataService.GetInstance().GetLogicalAssetSearchableSchema(domain);
            if (schema == null)
            {
                return fields;
            }
            foreach (LocalizedFieldDescription lfd in schema.LocalizedFieldDescriptions)
            {
                // Only fields flagged Custom are editable here; the other fields of the schema are
                // left out.
                if (lfd.Field.HasProperty(MetadataFieldProperties.Custom))
                {
                    fields.Add(lfd.Field);
                }
            }
            return fields;
        }

        /// <summary>
        /// Rebuilds the field list and selects the field named selectName, or the first field when
        /// that name is absent or null. It then refreshes the options.
        /// </summary>
        private void LoadFields(string selectName)
        {
            // BeginUpdate defers redrawing while the list is cleared and refilled.
            m_listFields.BeginUpdate();
            m_listFields.Items.Clear();
            foreach (FieldDescription field in GetCustomFields())
            {
                int index = m_listFields.Items.Add(new FieldItem(field));
                if (field.Name == selectName)
                {
                    m_listFields.SelectedIndex = index;
                }
            }
            // Covers both a null name and a name that no longer exists, such as a just-deleted
            // field.
            if (m_listFields.SelectedIndex < 0 && m_listFields.Items.Count > 0)
            {
                m_listFields.SelectedIndex = 0;
            }
            m_listFields.EndUpdate();
            // Called directly because the options must follow the rebuilt list even when the
            // selected index ends up unchanged.
            LoadOptions();
        }

        private void LoadOptions()
        {
            m_listOptions.Items.Clear();
            FieldItem item = m_listFields.SelectedItem as FieldItem;
            // A field without options, or with null entries or null values, just shows fewer or no
            // options.
            if (item != null && item.Field.Options != null)
            {
                foreach (FieldOption option in item.Field.Options)
                {
                    if (option != null && option.Value != null)
                    {
                        // Options are stored as their value strings, and the delete handler passes
                        // that same string to RemoveFieldOption.
                        m_listOptions.Items.Add(option.Value.ToString());
                    }
                }
            }
            UpdateButtons();
        }

        /// <summary>
        /// Central enabling rule, rerun after every reload, selection change and name edit.
        /// </summary>
        private void UpdateButtons()
        {
            bool bField = m_listFields.SelectedItem != null;
            m_btnDeleteField.Enabled = bField;
            m_btnAddOption.Enabled = bField;
            m_btnDeleteOption.Enabled = bField && m_listOptions.SelectedItem != null;
            // A name made only of spaces keeps Add disabled, matching the Trim applied when the
            // field is added.
            m_btnAddField.Enabled = m_textName.Text.Trim().Length > 0;
        }

        /// <summary>
        /// The schema cache is dropped so the next read shows the change, and listeners are told.
        /// </summary>
        private void SchemaChanged(string selectName)
        {
            // The order matters. The cache is flushed before LoadFields so the reload reads the
            // updated schema and not the cached copy.
            m_bCustomMetadataChanged = true;
            DomainDescription domain = AskService.GetInstance().GetLocalDomain();
            if (domain != null)
            {
                MetadataService.GetInstance().FlushCachedLogicalAssetSearchableSchema(domain);
            }
            LoadFields(selectName);
            // The handler is copied to a local so a listener removed between the null check and
            // the call cannot cause a null call.
            CustomMetadataUpdated handler = OnCustomMetadataUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void m_btnAddField_Click(object sender, EventArgs e)
        {
            string name = m_textName.Text.Trim();
            try
            {
                // Math.Max guards against an index of -1 by falling back to the first type.
                MetadataService.GetInstance().AddCustomMetadataField(name, s_types[Math.Max(0, m_comboType.SelectedIndex)]);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, Resources.CustomMetadataEditorError_FailedToAddField, ex,
                    Resources.CustomMetadataEditorError_FailedToAddFieldTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the name stays in the text box so the user can correct it and retry.
                return;
            }
            m_textName.Text = string.Empty;
            // Passing the new name reselects the added field after the reload.
            SchemaChanged(name);
        }

        private void m_btnDeleteField_Click(object sender, EventArgs e)
        {
            FieldItem item = m_listFields.SelectedItem as FieldItem;
            // The confirmation only appears when a field is selected; a No answer leaves
            // everything unchanged.
            if (item == null ||
                MessageBox.Show(this, String.Format(Resources.CustomMetadataEditor_ConfirmDeleteField, item.Field.Name),
                    Resources.CustomMetadataEditor_ConfirmDeleteFieldTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                MetadataService.GetInstance().RemoveCustomMetadataField(item.Field.Name);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, Resources.CustomMetadataEditorError_FailedToDeleteField, ex,
                    Resources.CustomMetadataEditorError_FailedToDeleteFieldTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Null because the deleted field is gone; the first remaining field is selected
            // instead.
            SchemaChanged(null);
        }

        private void m_btnAddOption_Click(object sender, EventArgs e)
        {
            FieldItem item = m_listFields.SelectedItem as FieldItem;
            if (item == null)
            {
                return;
            }
            AddCustomMetadataFieldOptionDlg dlg = new AddCustomMetadataFieldOptionDlg();
            // A cancelled dialog or an empty option text changes nothing.
            if (dlg.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(dlg.FieldOption))
            {
                return;
            }
            try
            {
                MetadataService.GetInstance().AddFieldOption(item.Field.Name, dlg.FieldOption);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, Resources.CustomMetadataEditorError_FailedToAddFieldOption, ex,
                    Resources.CustomMetadataEditorError_FailedToAddFieldOptionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reselects the same field so its option list shows the new option.
            SchemaChanged(item.Field.Name);
        }

        private void m_btnDeleteOption_Click(object sender, EventArgs e)
        {
            FieldItem item = m_listFields.SelectedItem as FieldItem;
            // The option list holds plain strings, so the cast yields the stored value or null
            // when nothing is selected.
            string option = m_listOptions.SelectedItem as string;
            if (item == null || option == null ||
                MessageBox.Show(this, String.Format(Resources.CustomMetadataEditor_ConfirmDeleteFieldOption, option),
                    Resources.CustomMetadataEditor_ConfirmDeleteFieldOptionTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                MetadataService.GetInstance().RemoveFieldOption(item.Field.Name, option);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, Resources.CustomMetadataEditorError_FailedToDeleteFieldOption, ex,
                    Resources.CustomMetadataEditorError_FailedToDeleteFieldOptionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            SchemaChanged(item.Field.Name);
        }

        /// <summary>
        /// A field in the list, shown by name.
        /// </summary>
        private class FieldItem
        {
            /// <summary>
            /// The schema description the list item stands for; the handlers read its Name and
            /// Options.
            /// </summary>
            public readonly FieldDescription Field;

            public FieldItem(FieldDescription field)
            {
                Field = field;
            }

            public override string ToString()
            {
                // ListBox shows items through ToString, so the list shows field names.
                return Field.Name;
            }
        }

        #endregion

        #region designer generated

        /// <summary>
        /// Besides layout, this wires the behaviour. Changing the field selection reloads the
        /// options, while changing the option selection or the name text updates the buttons. The
        /// Close button returns OK and is both the accept and the cancel button, so Enter and
        /// Escape both close.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelDirections = new Label();
            this.m_groupFields = new GroupBox();
            this.m_listFields = new ListBox();
            this.m_labelOptions = new Label();
            this.m_listOptions = new ListBox();
            this.m_btnDeleteField = new Button();
            this.m_btnAddOption = new Button();
            this.m_btnDeleteOption = new Button();
            this.m_groupType = new GroupBox();
            this.m_labelName = new Label();
            this.m_textName = new TextBox();
            this.m_labelType = new Label();
            this.m_comboType = new ComboBox();
            this.m_btnAddField = new Button();
            this.m_btnClose = new Button();
            this.m_groupFields.SuspendLayout();
            this.m_groupType.SuspendLayout();
            this.SuspendLayout();
            this.m_labelDirections.Location = new Point(12, 9);
            this.m_labelDirections.Size = new Size(440, 18);
            this.m_listFields.Location = new Point(10, 20);
            this.m_listFields.Size = new Size(200, 160);
            this.m_listFields.TabIndex = 0;
            this.m_listFields.SelectedIndexChanged += new EventHandler(delegate(object s, EventArgs e) { LoadOptions(); });
            this.m_btnDeleteField.Location = new Point(10, 186);
            this.m_btnDeleteField.Size = new Size(75, 23);
            this.m_btnDeleteField.TabIndex = 1;
            this.m_btnDeleteField.Click += new EventHandler(m_btnDeleteField_Click);
            this.m_labelOptions.Location = new Point(225, 20);
            this.m_labelOptions.Size = new Size(200, 16);
            this.m_listOptions.Location = new Point(225, 38);
            this.m_listOptions.Size = new Size(205, 142);
            this.m_listOptions.TabIndex = 2;
            this.m_listOptions.SelectedIndexChanged += new EventHandler(delegate(object s, EventArgs e) { UpdateButtons(); });
            this.m_btnAddOption.Location = new Point(225, 186);
            this.m_btnAddOption.Size = new Size(75, 23);
            this.m_btnAddOption.TabIndex = 3;
            this.m_btnAddOption.Click += new EventHandler(m_btnAddOption_Click);
            this.m_btnDeleteOption.Location = new Point(306, 186);
            this.m_btnDeleteOption.Size = new Size(75, 23);
            this.m_btnDeleteOption.TabIndex = 4;
            this.m_btnDeleteOption.Click += new EventHandler(m_btnDeleteOption_Click);
            this.m_groupFields.Controls.AddRange(new Control[] { m_listFields, m_btnDeleteField, m_labelOptions, m_listOptions, m_btnAddOption, m_btnDeleteOption });
            this.m_groupFields.Location = new Point(12, 30);
            this.m_groupFields.Size = new Size(440, 218);
            this.m_labelName.Location = new Point(10, 24);
            this.m_labelName.Size = new Size(60, 18);
            this.m_textName.Location = new Point(75, 21);
            this.m_textName.Size = new Size(150, 20);
            this.m_textName.TabIndex = 5;
            this.m_textName.TextChanged += new EventHandler(delegate(object s, EventArgs e) { UpdateButtons(); });
            this.m_labelType.Location = new Point(235, 24);
            this.m_labelType.Size = new Size(40, 18);
            this.m_comboType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_comboType.Location = new Point(280, 21);
            this.m_comboType.Size = new Size(150, 21);
            this.m_comboType.TabIndex = 6;
            this.m_btnAddField.Location = new Point(355, 50);
            this.m_btnAddField.Size = new Size(75, 23);
            this.m_btnAddField.TabIndex = 7;
            this.m_btnAddField.Click += new EventHandler(m_btnAddField_Click);
            this.m_groupType.Controls.AddRange(new Control[] { m_labelName, m_textName, m_labelType, m_comboType, m_btnAddField });
            this.m_groupType.Location = new Point(12, 254);
            this.m_groupType.Size = new Size(440, 82);
            this.m_btnClose.DialogResult = DialogResult.OK;
            this.m_btnClose.Location = new Point(377, 345);
            this.m_btnClose.Size = new Size(75, 23);
            this.m_btnClose.TabIndex = 8;
            this.AcceptButton = this.m_btnClose;
            this.CancelButton = this.m_btnClose;
            this.ClientSize = new Size(464, 380);
            this.Controls.AddRange(new Control[] { m_labelDirections, m_groupFields, m_groupType, m_btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.m_groupFields.ResumeLayout(false);
            this.m_groupType.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
