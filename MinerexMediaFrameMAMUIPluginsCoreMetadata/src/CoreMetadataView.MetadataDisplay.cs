/*
 * Fills the asset details panel from a logical asset: it builds editors for the fixed general
 * fields and a property grid for the schema's custom fields, loads the keyword list and sets which
 * editors and add options are usable. UpdateControlsWithMetadata drives a load: it stores the
 * asset and URIs, refreshes the schema, loads the thumbnail, registers editor updaters with their
 * UI controllers, fills the custom grid and keyword tab, then applies role and locality limits.
 * The custom grid reads and writes values through the property bag's GetValue and SetValue
 * handlers, which check option lists from the localized schema. Initialize runs once beforehand to
 * register the keyword add options, restore saved settings and hook focus, metadata and thumbnail
 * events. Any failure during a load leaves the panel read-only and shows an error box.
 */
using System;
using System.Collections.Generic;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using Minerex.MediaFrame.Licensing;
using System.Resources;
using System.Threading;
using Minerex.MediaFrame.Subscriptions;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    public partial class CoreMetadataView : MAMUIAssetDetailsControl, ICoreMetadataControl, IMAMUIManagedMenuControl, ICoreMetadata_com
    {
        /// <summary>
        /// Loads a new asset into every part of the panel, relying on Initialize having run and on
        /// metadata being non-null. Any exception from the steps below, including one from a null
        /// asset, lands in the outer catch, which locks the editors instead of leaving them
        /// half-filled.
        /// </summary>
        private void UpdateControlsWithMetadata(LogicalAsset metadata, URI[] uris, Keyword[] keywordList)
        {
            try
            {
                // The old thumbnail URL must be read before m_CurrLogicalAsset is replaced, or the
                // change test below would compare the new asset with itself. For the first asset
                // there is no previous one, so the old URL is null and the thumbnail loads
                // whenever the new URL is not null.
                string oldThumbnailUri = null;
                if (m_CurrLogicalAsset != null)
                {
                    oldThumbnailUri = m_CurrLogicalAsset.ThumbnailURL;
                }

                m_CurrLogicalAsset = metadata;

                m_uris = uris;

                if (m_CurrLogicalAsset.AssociatedUris.Length > 0)
                {
                    ultraMaskedEditAssetName.InvalidChars = AssetManagerService.GetInstance().GetInvalidChars();
                }

                // The localized schema must be refreshed for the asset's domain before any editor
                // is added, since the general and custom editors look up their field descriptions
                // in it.
                UpdateLocalizedLogicalAssetSchema(metadata.uri.Domain);

                if (m_CurrLogicalAsset.ThumbnailURL != oldThumbnailUri)
                {
                    LoadThumbnail(metadata);
                }

                // Each call binds a fixed metadata name to its editor and registers an updater, so
                // the single cache refresh that follows fills all six editors at once.
                AddGeneralMetadataEditor(Minerex.MediaFrame.Metadata.CoreMetadata.GetName(PredefinedMetadata.MetadataName), ultraMaskedEditAssetName);
                AddGeneralMetadataEditor(Minerex.MediaFrame.Metadata.CoreMetadata.GetName(PredefinedMetadata.MetadataIsProtected), ultraCheckEditorHold);
                AddGeneralMetadataEditor(Minerex.MediaFrame.Metadata.CoreMetadata.GetName(PredefinedMetadata.MetadataExpireDate), ultraDateTimeEditorExpirationDate);
                AddGeneralMetadataEditor(Minerex.MediaFrame.Metadata.CoreMetadata.GetName(PredefinedMetadata.SourceId), ultraMaskedEditSourceID);
                AddGeneralMetadataEditor(Minerex.MediaFrame.Metadata.CoreMetadata.GetName(PredefinedMetadata.Description), richTextBoxDescription);
                AddGeneralMetadataEditor(Minerex.MediaFrame.Metadata.CoreMetadata.GetName(PredefinedMetadata.ExtendedComments), richTextBoxSearchTerms);

                m_GeneralMetadataUIController.UpdateAllControlsFromCache();

                string duration = GetDuration(uris);

                if (ultraMaskedEditDuration.Text != duration)
                {
                    ultraMaskedEditDuration.Text = duration;
                }

                // Rebuilds the custom property grid from this asset's fields. CheckHasProxy runs
                // here because m_hasProxyVideo is read further down.
                InitializeCustomMetadataDisplay();
                CheckHasProxy(uris);

                bool enableAudioKeywordsTab = true;

                if (enableAudioKeywordsTab)
                {
                    try
                    {
                        // copy the size info
                        ultraTabControl.TabPages[1].Size = ultraTabControl.TabPages[0].Size;
                        (ultraTabControl.TabPages[1] as TabPageEX).Enabled = true;

                        // A new keyword manager is built for each load and registered with the
                        // keywords controller. IsKeywordLocation later queries the manager created
                        // by the most recent load.
                        m_KeywordImageManager = new KeywordImageManager(m_CurrLogicalAsset, listViewKeywords, m_PersistentSettings, textBoxKeywordDescriptionEditor);

                        //add the keyword image manager to the metadata updater. It will keep track of keywords and their associated images.
                        m_KeywordsMetadataUIController.AddMetadataObject(m_KeywordImageManager);
                        //add the keywords to the keyword image manager which will kick off adding the keywords to the listview control and update the word wrapping control.
                        if (keywordList != null)
                        {
                            m_KeywordImageManager.AddKeywords(keywordList);

                            // Listeners get one KeywordInfo per keyword with its ID, phrase, and
                            // start and length in samples; nothing is raised for an empty list.
                            if (m_KeywordsLoaded != null)
                            {
                                List<KeywordInfo> keywords = new List<KeywordInfo>();
                                foreach (Keyword k in keywordList)
                                {
                                    keywords.Add(new KeywordInfo(k.ID, k.Phrase, k.StartPoint.Samples, k.Duration.Samples));
                                }
                                if (keywords.Count > 0)
                                {
                                    m_KeywordsLoaded(keywords.ToArray());
                                }
                            }

                            // The interop listener gets the same data as parallel arrays plus
                            // their length. With two keywords, each array holds two entries in
                            // list order and the count passed is 2.
                            if (m_KeywordsLoadedCom != null)
                            {
                                List<string> ids = new List<string>();
                                List<string> labels = new List<string>();
                                List<long> starttimes = new List<long>();
                                List<long> durations = new List<long>();

                                foreach (Keyword k in keywordList)
                                {
                                    ids.Add(k.ID.ToString());
                                    labels.Add(k.Phrase);
                                    starttimes.Add(k.StartPoint.Samples);
                                    durations.Add(k.Duration.Samples);
                                }
                                if (ids.Count > 0)
                                {
                                    m_KeywordsLoadedCom(ids.ToArray(), labels.ToArray(), starttimes.ToArray(), durations.ToArray(), ids.Count);
                                }
                            }
                        }
                    }
                    catch
                    {
                        (ultraTabControl.TabPages[1] as TabPageEX).Enabled = false;
                        if (this.ultraTabControl.SelectedIndex == 1)
                        {
                            // Leave the UI alone just deactivate the tab and utilize the raw data tab
                            this.ultraTabControl.SelectedIndex = 2;
                        }
                    }
                }
                else
                {
                    (ultraTabControl.TabPages[1] as TabPageEX).Enabled = false;

                    if (this.ultraTabControl.SelectedIndex == 1)
                    {
                        // Leave the UI alone just deactivate the tab and utilize the raw data tab
                        this.ultraTabControl.SelectedIndex = 2;
                    }
                }

                //copy the size info
                ultraTabControl.TabPages[2].Size = ultraTabControl.TabPages[0].Size;
                (ultraTabControl.TabPages[2] as TabPageEX).Enabled = true;

                // The order matters: EnableAllControls resets every editor to writable, and the
                // role and locality check must run afterwards, or restricted editors would stay
                // enabled.
                EnableAllControls();
                UseRolesAndAssetToDisableControls();

                // Update context menu items
                List<ToolStripItem> items = GetKeywordContextMenuItems();
                // The items returned by the helpers are appended to the existing menu items on
                // every load.
                this.contextMenuStripKeywordViewMode.Items.AddRange(items.ToArray());

                // Update context menu items
                items = GetCustomMetadataContextMenuItems(true);
                this.contextMenuStripCustomMetadataView.Items.AddRange(items.ToArray());

                // Without proxy video, fall back to adding plain keywords
                if (!m_hasProxyVideo)
                {
                    // Keyframe and auto-mark additions need proxy video, so a saved choice of
                    // either falls back to a plain keyword when none is available.
                    if (btnKeywordAdd.CurrentOption == "AutoMarkKeyword" || btnKeywordAdd.CurrentOption == "AddKeyframe")
                    {
                        btnKeywordAdd.CurrentOption = "AddKeyword";
                    }
                }

                bool enable = false;

                // Keyframe and auto-mark options are offered only when a media player or a media
                // browser is attached.
                if (m_MediaPlayer != null || m_MediaBrowser != null)
                {
                    enable = true;
                }
                

                btnKeywordAdd.EnableOption("AddKeyframe", enable);
                btnKeywordAdd.EnableOption("AutoMarkKeyword", enable);

                NotifyMenuUpdate();
            }
            catch (Exception e)
            {
                // Locks the same editors as DisableAllControls. It also disables the keyword and
                // raw data tabs and moves the selection off them.
                txtCreationDate.Enabled = false;
                ultraMaskedEditAssetName.ReadOnly = true;
                ultraMaskedEditSourceID.ReadOnly = true;
                ultraDateTimeEditorExpirationDate.Enabled = false;
                ultraCheckEditorHold.Enabled = false;
                richTextBoxDescription.ReadOnly = true;
                richTextBoxSearchTerms.ReadOnly = true;
                btnKeywordAdd.Enabled = false;
                ultraButtonKeywordDelete.Enabled = false;
                ultraButtonKeywordReassign.Enabled = false;
                ultraButtonKeywordCreateSubclips.Enabled = false;
                btnManageCustomFields.Enabled = false;
                ultraMaskedEditAssetName.ReadOnly = true;
                contextMenuStripThumbnail.Enabled = false;

                (ultraTabControl.TabPages[1] as TabPageEX).Enabled = false;
                // The two checks run in sequence, so a selection on the keyword tab ends on the
                // first tab. For example, index 1 becomes 2, and since tab 2 is then disabled as
                // well, the second check moves it to 0.
                if (this.ultraTabControl.SelectedIndex == 1)
                {
                    this.ultraTabControl.SelectedIndex = 2;
                }

                (ultraTabControl.TabPages[2] as TabPageEX).Enabled = false;
                if (this.ultraTabControl.SelectedIndex == 2)
                {
                    this.ultraTabControl.SelectedIndex = 0;
                }

                MessageBoxEx.Show(this, Properties.Resources.Error_Loading_Metadata, e, Properties.Resources.Error_Loading_Metadata_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Restores the writable state before role limits apply. The keyword delete, reassign and
        /// subclip buttons stay off until a selection turns them on.
        /// </summary>
        protected void EnableAllControls()
        {
            // Turn on all editors
            txtCreationDate.Enabled = true;
            ultraMaskedEditAssetName.ReadOnly = false;
            ultraMaskedEditSourceID.ReadOnly = false;

            ultraDateTimeEditorExpirationDate.Enabled = true;
            ultraCheckEditorHold.Enabled = true;
            richTextBoxDescription.ReadOnly = false;
            richTextBoxSearchTerms.ReadOnly = false;

            btnKeywordAdd.Enabled = true;
            // unless we know one or more are selected, we need to disable these buttons
            ultraButtonKeywordDelete.Enabled = false;
            ultraButtonKeywordReassign.Enabled = false;
            ultraButtonKeywordCreateSubclips.Enabled = false;

            btnManageCustomFields.Enabled = true;

            ultraMaskedEditAssetName.ReadOnly = false;
            contextMenuStripThumbnail.Enabled = true;
        }

        /// <summary>
        /// Puts every editor and button into the same locked state that a failed load leaves
        /// behind.
        /// </summary>
        protected void DisableAllControls()
        {
            // Turn off all editors
            txtCreationDate.Enabled = false;
            ultraMaskedEditAssetName.ReadOnly = true;
            ultraMaskedEditSourceID.ReadOnly = true;

            ultraDateTimeEditorExpirationDate.Enabled = false;
            ultraCheckEditorHold.Enabled = false;
            richTextBoxDescription.ReadOnly = true;
            richTextBoxSearchTerms.ReadOnly = true;

            btnKeywordAdd.Enabled = false;
            ultraButtonKeywordDelete.Enabled = false;
            ultraButtonKeywordReassign.Enabled = false;
            ultraButtonKeywordCreateSubclips.Enabled = false;

            btnManageCustomFields.Enabled = false;

            ultraMaskedEditAssetName.ReadOnly = true;
            contextMenuStripThumbnail.Enabled = false;

        }

        /// <summary>
        /// Narrows what EnableAllControls opened, using three separate checks, so a control can be
        /// locked by any one of them. For example, a user with the browse logging role but not the
        /// media manager role, on a local asset, keeps the general editors but gets a read-only
        /// asset name and no custom field management. Requires m_CurrLogicalAsset to be set.
        /// </summary>
        protected void UseRolesAndAssetToDisableControls()
        {
            if (!UserHasBrowseLoggingRole || !m_CurrLogicalAsset.uri.IsLocal)
            {
                txtCreationDate.Enabled = false;
                ultraMaskedEditAssetName.ReadOnly = true;
                ultraMaskedEditSourceID.ReadOnly = true;

                ultraDateTimeEditorExpirationDate.Enabled = false;
                ultraCheckEditorHold.Enabled = false;
                richTextBoxDescription.ReadOnly = true;
                richTextBoxSearchTerms.ReadOnly = true;

                btnKeywordAdd.Enabled = false;
                ultraButtonKeywordDelete.Enabled = false;
                ultraButtonKeywordReassign.Enabled = false;
                ultraButtonKeywordCreateSubclips.Enabled = false;
                contextMenuStripThumbnail.Enabled = false;
            }

            if (!UserHasMediaManagerRole || !m_CurrLogicalAsset.uri.IsLocal)
            {
                ultraMaskedEditAssetName.ReadOnly = true;
                btnManageCustomFields.Enabled = false;
            }

            // A non-local asset already fails the first check, which turns this editor off. This
            // check keeps it off even if that first block changes.
            if (!m_CurrLogicalAsset.uri.IsLocal)
            {
                ultraDateTimeEditorExpirationDate.Enabled = false;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// After the custom field dialog reports a change, the property grid is rebuilt so it shows
        /// the updated field set.
        /// </summary>
        private void CustomMetadataEditorDlg_OnCustomMetadataUpdated(object sender, EventArgs args)
        {
            RefreshCustomMetadata();
        }

        /// <summary>
        /// Writes a value edited in the property grid back into the asset. Only updater-backed rows
        /// whose field has a schema description and the custom flag are written, so read-only rows
        /// added without an editor are ignored.
        /// </summary>
        private void m_customDataPropertyBag_SetValue(object sender, PropertySpecEventArgs e)
        {
            if (e.Property is MetadataFieldPropertyUpdater)
            {
                LocalizedFieldDescription desc = m_llAssetSchema.LocalizedFieldDescriptionByName(e.Property.Name);

                // confirm any options value     
                FieldOption[] options;
                if (desc != null && IsCustomFieldIncluded(e.Property.Name, out options))
                {
                    if (options.Length > 0)
                    {
                        // Despite the variable names, the option whose text equals the value as
                        // typed is preferred, and one equal after lowercasing both sides is the
                        // fallback. For options Red and Blue, the value red stores Red; the value
                        // Green matches neither and throws.
                        FieldOption exactMatch = null;
                        FieldOption caseInsensitiveMatch = null;
                        foreach (FieldOption option in options)
                        {
                            if ((exactMatch == null) && (option.Value.ToString().ToLower() == e.Value.ToString().ToLower()))
                                exactMatch = option;

                            if ((caseInsensitiveMatch == null) && (option.Value.ToString() == e.Value.ToString()))
                                caseInsensitiveMatch = option;
                        }

                        if (caseInsensitiveMatch != null)
                            (e.Property as MetadataFieldPropertyUpdater).CurrentValue = caseInsensitiveMatch.Value.ToString();
                        else if (exactMatch != null)
                            (e.Property as MetadataFieldPropertyUpdater).CurrentValue = exactMatch.Value.ToString();
                        else
                            throw new Exception("field option not found");
                    }
                    else
                        (e.Property as MetadataFieldPropertyUpdater).CurrentValue = e.Value;

                    // Pushes the accepted value into the metadata store once CurrentValue holds
                    // the value that was checked.
                    UpdateMetadata(e.Property as MetadataObject);
                }
            }
        }

        /// <summary>
        /// Supplies the value shown in each grid row. Rows without an updater are the read-only
        /// ones, and they show the text captured in DefaultValue when the grid was built.
        /// </summary>
        private void m_customDataPropertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            if (!(e.Property is MetadataFieldPropertyUpdater))
                e.Value = e.Property.DefaultValue;
            else
            {
                // confirm any options value     
                LocalizedFieldDescription desc = m_llAssetSchema.LocalizedFieldDescriptionByName(e.Property.Name);
                if (desc != null)
                {
                    FieldOption[] options;
                    // When the field is not flagged as custom, e.Value is left as the grid passed
                    // it.
                    if (IsCustomFieldIncluded(e.Property.Name, out options))
                    {
                        e.Value = (e.Property as MetadataFieldPropertyUpdater).CurrentValue;
                    }

                    // OptionContainer.items is overwritten on every read of a field that has
                    // options, so it holds the list of the option field read last.
                    if (options.Length > 0)
                    {
                        List<string> values = new List<string>();
                        foreach (FieldOption fo in options)
                            values.Add(fo.Value.ToString());

                        OptionContainer.items = values.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the bag first keeps rows from an earlier asset out of the grid. A missing saved
        /// order becomes an empty array, so every field then appears in the asset's own enumeration
        /// order.
        /// </summary>
        private void InitializeCustomMetadataDisplay()
        {
            m_customDataPropertyBag.Properties.Clear();

            string[] custom_metadata_display_order = SettingsService.GetInstance().Deserialize(CUSTOM_METADATA_ORDER, typeof(string[]), false) as String[];
            if (custom_metadata_display_order == null) custom_metadata_display_order = new string[0];

            string[] names = OrderFieldsByDisplayOrder(m_CurrLogicalAsset.Fields, custom_metadata_display_order);
            foreach (string name in names)
            {
                AddCustomMetadataEditor(name);
            }

            // The grid is given the bag only after every row has been added.
            gridCustomMetadata.SelectedObject = m_customDataPropertyBag;
        }

        /// <summary>
        /// While the asynchronous load runs, a shared loading image is shown. An asset without a
        /// thumbnail URL gets the shared empty image and no load. The creation date text is cleared
        /// only when a load starts.
        /// </summary>
        private void LoadThumbnail(MetadataEntry metadata)
        {
            Image errorImage;
            if (metadata.ThumbnailURL.Length > 0)
            {
                errorImage = MAMUISharedResourceManager.GetInstance().GetSharedThumbnailImage(MAMUISharedResourceManager.SharedThumbnailImage.Loading);
                ultraPictureBoxMetadataThumbnail.Image = errorImage;

                UpdateThumbnailSize();

                // The result arrives through the LoadCompleted handler that Initialize subscribes.
                ultraPictureBoxMetadataThumbnail.LoadAsync(metadata.ThumbnailURL);

                txtCreationDate.Text = "";
            }
            else
            {
                errorImage = MAMUISharedResourceManager.GetInstance().GetSharedThumbnailImage(MAMUISharedResourceManager.SharedThumbnailImage.None);
                ultraPictureBoxMetadataThumbnail.Image = errorImage;
                UpdateThumbnailSize();
            }
        }

        /// <summary>
        /// Binds one fixed field to its editor. A name without a schema description gets no
        /// updater, so its editor is not filled by the general controller.
        /// </summary>
        private void AddGeneralMetadataEditor(string strName, Control control)
        {
            if (control is HilightingRichTextBox)
            {
                (control as HilightingRichTextBox).MetadataName = strName;
            }

            LocalizedFieldDescription desc = m_llAssetSchema.LocalizedFieldDescriptionByName(strName);

            if (desc != null)
            {
                // Special case the expiration date because we want null to be empty, not default
                if (m_CurrLogicalAsset.Fields[strName] == null && strName != Minerex.MediaFrame.Metadata.CoreMetadata.GetName(PredefinedMetadata.MetadataExpireDate))
                    m_CurrLogicalAsset.Fields[strName] = desc.GetDefaultValue();

                // The updater is stored in the control's Tag and registered with the general
                // controller, which lets the later cache refresh write the field value into this
                // control.
                MetadataFieldControlUpdater updater = new MetadataFieldControlUpdater(m_CurrLogicalAsset, desc, control);
                m_GeneralMetadataUIController.AddMetadataObject(updater);
                control.Tag = updater;
            }
        }

        /// <summary>
        /// Picks one of three outcomes for a field name. A schema field with the custom flag gets
        /// an editable grid row. A schema field without the flag passes to
        /// AddCustomMetadataWithoutEditor, which adds nothing because that field is in the schema.
        /// A name missing from the schema gets a read-only text row and a debug log entry.
        /// </summary>
        private void AddCustomMetadataEditor(string strName)
        {
            LocalizedFieldDescription desc = m_llAssetSchema.LocalizedFieldDescriptionByName(strName);

            // we only care about the ones in the asset schema
            if (desc != null)
            {
                FieldOption[] options;
                if (IsCustomFieldIncluded(strName, out options))
                {
                    Type type = desc.Field.Datatype;

                    object objValue = m_CurrLogicalAsset.Fields[strName];
                    // A missing value is replaced by the schema default and also written back into
                    // the asset's fields, not only into the grid.
                    if (objValue == null)
                        objValue = m_CurrLogicalAsset.Fields[strName] = desc.GetDefaultValue();


                    PropertySpec propspec = null;
                    // Fields with an option list are shown as strings with the option converter,
                    // whatever their schema datatype. The row is read-only unless the user has the
                    // browse logging or media manager role.
                    if (options.Length > 0)
                    {
                        propspec = new PropertySpec(strName, typeof(string));
                        propspec.Attributes = new Attribute[]{new MFTypeAttribute(MetadataFieldType.String), 
                        new ReadOnlyAttribute(!(UserHasBrowseLoggingRole || UserHasMediaManagerRole))};

                        propspec.ConverterTypeName = (typeof(OptionCoverter)).ToString();
                        propspec.DefaultValue = objValue;
                    }
                    else
                    {
                        propspec = new PropertySpec(strName, type);

                        propspec.Attributes = new Attribute[]{new MFTypeAttribute(desc.Field.FieldType), 
                        new ReadOnlyAttribute(!(UserHasBrowseLoggingRole || UserHasMediaManagerRole))};

                        propspec.DefaultValue = objValue;

                        // Supply an editor for a long string
                        if
                        (
                            desc.Field.FieldType == MetadataFieldType.Xml ||
                            desc.Field.FieldType == MetadataFieldType.LongString ||
                            desc.Field.FieldType == MetadataFieldType.LongString ||
                            desc.Field.FieldType == MetadataFieldType.READONLYTYPE
                        )
                            propspec.EditorTypeName = (typeof(LongStringEditor)).ToString();
                    }

                     // The updater starts with the same value as the row's default and joins both
                     // the property bag and the custom controller, which ties the grid row to the
                     // asset field.
                     MetadataFieldPropertyUpdater updater = new MetadataFieldPropertyUpdater(m_CurrLogicalAsset, desc, propspec, gridCustomMetadata);
                     updater.CurrentValue = propspec.DefaultValue;
                     m_customDataPropertyBag.Properties.Add(updater);
                     m_CustomMetadataUIController.AddMetadataObject(updater);
                     
                }
                else
                {
                    AddCustomMetadataWithoutEditor(strName);
                }
            }
            else
            {
                AddCustomMetadataWithoutEditor(strName);
                EventLoggingService.GetInstance().LogEvent(this, MAMUIShared.EventLog.EventType.Debug,
                    EventSeverity.Info, "CoreMetadataView.AddCustomMetadataEditor() - unable to retrieve LocalizedFieldDescription for custom field:  " + strName);
            }

        }

        /// <summary>
        /// Adds a read-only text row for a field that the asset carries but the schema does not
        /// describe. A null value is shown as an empty string.
        /// </summary>
        private void AddCustomMetadataWithoutEditor(string strName)
        {
            if (!String.IsNullOrEmpty(strName))
            {
                // we only care about the ones in the not in asset schema

                if (IsFieldNotIncluded(strName))
                {

                    if (m_CurrLogicalAsset.Fields.ContainsKey(strName))
                    {
                        object objValue = m_CurrLogicalAsset.Fields[strName];

                        PropertySpec propspec = new PropertySpec(strName, typeof(string));
                        propspec.DefaultValue = objValue == null ? "" : objValue.ToString();
                        propspec.Attributes = new Attribute[]{new MFTypeAttribute(MetadataFieldType.String), 
                        new ReadOnlyAttribute(true)};

                        m_customDataPropertyBag.Properties.Add(propspec);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for any name that has no schema description, together with an empty option
        /// array, so callers check the description first. For a matching field, the Custom bit of
        /// its properties decides the result. The first match wins, and options is never null.
        /// </summary>
        private bool IsCustomFieldIncluded(string fieldName, out FieldOption[] options)
        {
            bool bInclude = true;
            options = new FieldOption[0];

            foreach (LocalizedFieldDescription desc in m_llAssetSchema.LocalizedFieldDescriptions)
            {
                if (desc.Field.Name == fieldName)
                {
                    bInclude = (desc.Field.Properties & MetadataFieldProperties.Custom) == MetadataFieldProperties.Custom;
                    if (desc.Field.Options != null && desc.Field.Options.Length > 0)
                    {
                        options = desc.Field.Options;
                    }
                    // we found it... search no more
                    break;
                }
            }

            return bInclude;
        }

        /// <summary>
        /// True only when no schema description carries this exact field name.
        /// </summary>
        private bool IsFieldNotIncluded(string fieldName)
        {
            bool bInclude = true;

            foreach (LocalizedFieldDescription desc in m_llAssetSchema.LocalizedFieldDescriptions)
            {
                if (desc.Field.Name == fieldName)
                {
                    bInclude = false;
                    break;
                }
            }

            return bInclude;
        }

        /// <summary>
        /// Anything other than a TemporalPoint is never a keyword location. Otherwise the answer
        /// comes from the keyword manager built by the last load.
        /// </summary>
        public bool IsKeywordLocation(object loc)
        {
            TemporalPoint tp = loc as TemporalPoint;
            if (tp == null)
                return false;
            return m_KeywordImageManager.IsKeywordLocation(tp);
        }

        // public methods

        public string[] OrderFieldsByDisplayOrder(PropertyList fields, string[] fieldOrder)
        {
            // The first pass keeps the saved order but only for names the asset has; the second
            // appends the remaining fields in enumeration order. For fields A, B and C with saved
            // order C, X, A, the result is C, A, B: X is dropped and a repeated name appears once.
            List<string> fieldNames = new List<string>();
            foreach (string fieldName in fieldOrder)
            {
                IDictionaryEnumerator dictEnumerator = fields.GetEnumerator();
                while (dictEnumerator.MoveNext())
                {
                    string key = (string)dictEnumerator.Key;
                    object val = dictEnumerator.Value;

                    if (key == fieldName && !fieldNames.Contains(key))
                    {
                        fieldNames.Add(key);
                        break;
                    }
                }
            }

            IDictionaryEnumerator dictEnum = fields.GetEnumerator();
            while (dictEnum.MoveNext())
            {
                string key = (string)dictEnum.Key;
                object val = dictEnum.Value;

                if (!fieldNames.Contains(key))
                {
                    fieldNames.Add(key);
                }
            }

            return fieldNames.ToArray();
        }

        /// <summary>
        /// Initializes the control for this instance.  Loads any references to other services and sets
        /// up functionality that relies on being fully loaded.
        /// </summary>
        public override void Initialize()
        {
            // subscribe in a thread to free up UI init time
            Thread subscribeThread = new Thread(new ThreadStart(SubscribeToNotifications));
            // The subscription thread runs alongside the rest of this method, so it may still be
            // working after base.Initialize and the initialized flag are set.
            subscribeThread.Start();

            MAMUISharedResourceManager imgManager = MAMUISharedResourceManager.GetInstance();

            // Add.
            btnKeywordAdd.AddOption(Properties.Resources.Menu_Text_Add_Keyword, imgManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Keyword), "AddKeyword", KeyboardShortcutManager.GetInstance().GetKeys(KeyboardShortcutManager.Command.CreateKeyword));
            // The option ids registered here are the strings that UpdateControlsWithMetadata
            // compares and enables, so renaming one requires changing both places.
            btnKeywordAdd.AddOption(Properties.Resources.Menu_Text_Add_Keyframe, imgManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Keyframe), "AddKeyframe", KeyboardShortcutManager.GetInstance().GetKeys(KeyboardShortcutManager.Command.Media_AddKeyFrame));

            btnKeywordAdd.AddOption(Properties.Resources.Menu_Text_AutoMarkKeyword, imgManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.AutoMarkKeyword), "AutoMarkKeyword", KeyboardShortcutManager.GetInstance().GetKeys(KeyboardShortcutManager.Command.Media_AutoMark));

            // retrieve persistent settings
            CoreMetadataViewPersistentSettings persistentSettings = SettingsService.GetInstance().Deserialize(SAVED_SETTINGS, typeof(CoreMetadataViewPersistentSettings), false) as CoreMetadataViewPersistentSettings;

            // A saved value replaces the field's current value only when deserialization returns
            // an object of the expected type.
            if (persistentSettings != null)
            {
                m_PersistentSettings = persistentSettings;
            }

            string defaultAddType = SettingsService.GetInstance().Deserialize(DEFAULT_ADD_TYPE, typeof(String), false) as String;
            // A saved add type is restored as given; without one, plain keyword addition is the
            // default.
            if (!String.IsNullOrEmpty(defaultAddType))
                btnKeywordAdd.CurrentOption = defaultAddType;
            else
                btnKeywordAdd.CurrentOption = "AddKeyword";



            // retrieve persistent settings
            AutoKeywordOptions autoKeywordsOptions = SettingsService.GetInstance().Deserialize(AUTO_KEYWORD_OPTIONS, typeof(AutoKeywordOptions), false) as AutoKeywordOptions;

            if (autoKeywordsOptions != null)
            {
                // As with the other settings, the current options stay when nothing usable was
                // saved.
                m_autoKeywordOptions = autoKeywordsOptions;
            }

            // for a fail safe save, we subscribe to certain controls
            richTextBoxSearchTerms.LostFocus += new EventHandler(ChildLostFocus);
            ultraCheckEditorHold.LostFocus += new EventHandler(ChildLostFocus);
            ultraDateTimeEditorExpirationDate.LostFocus += new EventHandler(ChildLostFocus);
            richTextBoxDescription.LostFocus += new EventHandler(ChildLostFocus);
            ultraMaskedEditDuration.LostFocus += new EventHandler(ChildLostFocus);
            ultraMaskedEditSourceID.LostFocus += new EventHandler(ChildLostFocus);
            ultraMaskedEditAssetName.LostFocus += new EventHandler(ChildLostFocus);

            // Incoming metadata events from the subscription service are handled by
            // CoreMetadataView_MetadataEvent once this handler is attached.
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.SubscriptionService.GetInstance().MetadataEvent += new MetadataEventDelegate(CoreMetadataView_MetadataEvent);

            ultraPictureBoxMetadataThumbnail.LoadCompleted += new AsyncCompletedEventHandler(ultraPictureBoxMetadataThumbnail_LoadCompleted);

            base.Initialize();

            // The initialized flag is set last, after the base class has initialized.
            m_bInitialized = true;
        }

    }
}
