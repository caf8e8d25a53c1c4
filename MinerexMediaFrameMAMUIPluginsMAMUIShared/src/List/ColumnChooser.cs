/*
 * Builds the set of columns a user can pick for an asset ListView and turns it into a checkable
 * context menu. The typed constructor picks a loader by asset type. Each loader fills the standard
 * and custom lists through add methods that drop duplicate keys, then sorts them by display text.
 * GetContextMenu creates one menu item per column and checks the items whose key is already a
 * column of the parent ListView. Clicks go through contextMenu_ItemClicked to the OnColumnSelected
 * event, with the item's key and whether it was checked. Column lookups and state changes consult
 * only the standard list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
    /// <summary>
    /// This class represents a column chooser.
    /// </summary>
    public class ColumnChooser
    {
        #region Public Type Definitions

        /// <summary>
        /// Column chooser style enumerations.
        /// </summary>
        public enum ColumnChooserStyle
        {
            None = 0,
            Menu = 1,
            Dialog = 2
        }

        /// <summary>
        /// Column selected event handler.
        /// </summary>
        public delegate void ColumnSelectedEventHandler(
            string selectedColumnKey,
            bool bRemoveSelectedColumn);

        #endregion

        #region Private Members

        private ColumnChooserStyle m_style;
        private bool m_allowMultipleSelection;
        /// <summary>
        /// These are the standard and custom column lists. Entries are added only through
        /// AddStdColumn and AddCustomColumn, which keep keys unique within each list, and the
        /// loaders sort both lists by localized text.
        /// </summary>
        private List<ColumnInfo> m_stdPropertyColumns;
        private List<ColumnInfo> m_customPropertyColumns;

        /// <summary>
        /// This is the ListView whose current column keys decide which menu items start checked.
        /// </summary>
        private ListView m_parent;

        #endregion

        #region Event Definitions

        /// <summary>
        /// Raised from contextMenu_ItemClicked with the clicked item's Name, which is the column
        /// key, and true when that item was checked, meaning the column is already shown in the
        /// parent.
        /// </summary>
        public event ColumnSelectedEventHandler OnColumnSelected;

        #endregion

        #region Constructor's

        /// <summary>
        /// Default constructor for the column chooser.
        /// </summary>
        /// <param name="parent">The parent that owns this
        /// column chooser.</param>
        public ColumnChooser(ListView parent, AssetListType type)
        {
            // This is set before any loader runs, because the loaders read localized resource
            // strings and the lists are then sorted by that text. Culture is static on the
            // Resources class, so it affects every later lookup through Resources, not just this
            // instance.
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Culture =
                System.Windows.Forms.Application.CurrentCulture;

            m_parent = parent;
            m_style = ColumnChooserStyle.Menu;
            m_allowMultipleSelection = false;

            m_stdPropertyColumns =
                new List<ColumnInfo>();
            m_customPropertyColumns =
                new List<ColumnInfo>();

            // An asset type without a case here leaves both lists empty, so GetContextMenu would
            // build an empty menu.
            switch (type)
            {
                case AssetListType.Physical:
                    LoadPhysicalAssetColumnChooserColumns();
                    break;

                case AssetListType.Logical:
                    LoadLogicalAssetColumnChooserColumns();
                    break;

                case AssetListType.URI:
                    LoadURIAssetColumnChooserColumns();
                    break;

                case AssetListType.TemporalURI:
                    LoadTemporalURIAssetColumnChooserColumns();
                    break;
            } //switch (type)

        } //constructor

        /// <summary>
        /// This is the default constructor that should not be used.
        /// It is provided to satisfy the designer.
        /// </summary>
        /// <param name="parent"></param>
        public ColumnChooser(ListView parent)
        {
            // The fields are set up as in the typed constructor, but no loader runs, so columns
            // exist only if the caller adds them through AddStdColumn.
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Culture =
                System.Windows.Forms.Application.CurrentCulture;

            m_parent = parent;
            m_style = ColumnChooserStyle.Menu;
            m_allowMultipleSelection = false;

            m_stdPropertyColumns =
                new List<ColumnInfo>();
            m_customPropertyColumns =
                new List<ColumnInfo>();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Asks the AskService singleton for the local domain. It returns null when no service
        /// instance is available, and the logical loader then adds no columns.
        /// </summary>
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.DomainDescription GetLocalDomain()
        {
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.DomainDescription description =
                null;
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.AskService askService =
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.AskService.GetInstance();
            if (askService != null)
            {
                description =
                    askService.GetLocalDomain();
            }

            return description;
        }

        /// <summary>
        /// This method loads the ListView column chooser
        /// with Physical Asset specific column info.
        /// </summary>
        private void LoadPhysicalAssetColumnChooserColumns()
        {
            // Nothing is added when the metadata service instance is null; the later sort is then
            // skipped because the list is empty.
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService m_metadataService =
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService.GetInstance();
            if (m_metadataService != null)
            {
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.LocalizedPropertyDescription[]
                    localizedPropertyDescriptions =
                        m_metadataService.GetPhysicalAssetStandardPropertyDescriptions();
                // Each standard property becomes a column keyed by the property's Name and
                // labelled with its localized description. A repeated name keeps the first entry,
                // because AddStdColumn ignores duplicate keys.
                foreach (Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.LocalizedPropertyDescription
                    localizedPropertyDescription in localizedPropertyDescriptions)
                {
                    AddStdColumn(
                        new ColumnInfo(
                        localizedPropertyDescription.Property.Name,
                        localizedPropertyDescription.LocalizedDescription,
                        ColumnState.Normal));
                } //foreach local property description

                // Appends a fixed location column after the service-provided properties; its key
                // is the literal resource name.
                string locationOnlineOfflineText =
                    Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Location_Online_Offline;
                AddStdColumn(
                    new ColumnInfo(
                        "Location_Online_Offline",
                        locationOnlineOfflineText,
                        ColumnState.Normal));
            }

            // Sorting uses ColumnInfo.CompareTo, so the menu lists columns alphabetically by their
            // localized text, not by key.
            if (m_stdPropertyColumns.Count > 0)
            {
                m_stdPropertyColumns.Sort();
            }

            return;

        } //LoadPhysicalAssetColumnChooserColumns()

        /// <summary>
        /// This method loads the ListView column chooser
        /// with Logical Asset specific column info.
        /// </summary>
        private void LoadLogicalAssetColumnChooserColumns()
        {
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService m_metadataService =
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService.GetInstance();
            if (m_metadataService != null)
            {
                // Without a local domain no searchable schema is requested, so the lists stay
                // empty and only the guarded sorts below run.
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.DomainDescription description =
                    GetLocalDomain();
                if (description != null)
                {
                    Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.LocalizedLogicalAssetSchema localizedSchema =
                        m_metadataService.GetLogicalAssetSearchableSchema(
                            description);
                    // Each schema field is routed by its flag bits. A field flagged Internal is
                    // dropped. A kept field from MetadataTbl goes to the custom list when flagged
                    // Custom and to the standard list otherwise.
                    foreach (Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.LocalizedFieldDescription
                        localizedProperty in localizedSchema.LocalizedFieldDescriptions)
                    {
                        // Discard the field if it is a CMS internal field
                        bool fieldDiscarded =
                            (((UInt32)localizedProperty.Field.Properties &
                            (UInt32)Minerex.MediaFrame.Metadata.MetadataFieldProperties.Internal) ==
                            (UInt32)Minerex.MediaFrame.Metadata.MetadataFieldProperties.Internal);

                        // Flags are tested as bit masks. For example, Properties holding both
                        // Internal and Custom gives (value & Internal) == Internal, so that field
                        // is dropped even though it is also custom.
                        if (!fieldDiscarded)
                        {
                            // Fields from any other table are skipped.
                            if (localizedProperty.Field.TableName ==
                                "MetadataTbl" ||
                                localizedProperty.Field.TableName == "MetadataTbl")
                            {
                                if (((UInt32)localizedProperty.Field.Properties &
                                    (UInt32)Minerex.MediaFrame.Metadata.MetadataFieldProperties.Custom) ==
                                    (UInt32)Minerex.MediaFrame.Metadata.MetadataFieldProperties.Custom)
                                {
                                    AddCustomColumn(
                                        new ColumnInfo(
                                        localizedProperty.Field.Name,
                                        localizedProperty.LocalizedDescription,
                                        ColumnState.Normal));
                                }
                                else
                                {
                                    AddStdColumn(
                                        new ColumnInfo(
                                        localizedProperty.Field.Name,
                                        localizedProperty.LocalizedDescription,
                                        ColumnState.Normal));
                                }
                            }
                        }
                    } //foreach local property description

                    // Four fixed standard columns follow, added only when a local domain was
                    // found; the same variable holds each label in turn.
                    string locationOnlineOfflineText =
                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Location_Online_Offline;
                    AddStdColumn(
                        new ColumnInfo(
                            "Location_Online_Offline",
                            locationOnlineOfflineText,
                            ColumnState.Normal));

                    locationOnlineOfflineText =
                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.PrimaryPhysicalAsset_Duration;
                    AddStdColumn(
                        new ColumnInfo(
                            "PrimaryPhysicalAsset_Duration",
                            locationOnlineOfflineText,
                            ColumnState.Normal));

                    locationOnlineOfflineText =
                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Domain_Name;
                    AddStdColumn(
                        new ColumnInfo(
                            "Domain_Name",
                            locationOnlineOfflineText,
                            ColumnState.Normal));

                    locationOnlineOfflineText =
                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.Proxy_Status;
                    AddStdColumn(
                        new ColumnInfo(
                            "Proxy_Status",
                            locationOnlineOfflineText,
                            ColumnState.Normal));
                } //if local description

                // The two lists are sorted separately, so custom columns keep their own
                // alphabetical order and appear after the standard ones in the menu.
                if (m_stdPropertyColumns.Count > 0)
                {
                    m_stdPropertyColumns.Sort();
                }

                if (m_customPropertyColumns.Count > 0)
                {
                    m_customPropertyColumns.Sort();
                }
            }

            return;

        } //LoadLogicalAssetColumnChooserColumns()

        /// <summary>
        /// This method loads the ListView column chooser
        /// with URI Asset specific column info.
        /// </summary>
        private void LoadURIAssetColumnChooserColumns()
        {
            // URI asset columns come only from fixed keys and localized resource labels, with no
            // service call, so this loader yields five columns.
            AddStdColumn(
                new ColumnInfo(
                "URIAsset_Property_Name",
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.URIAsset_Property_Name,
                ColumnState.Normal));

            AddStdColumn(
                new ColumnInfo(
                "URIAsset_Property_Type",
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.URIAsset_Property_Type,
                ColumnState.Normal));

            AddStdColumn(
                new ColumnInfo(
                "URIAsset_Property_Location",
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.URIAsset_Property_Location,
                ColumnState.Normal));

            AddStdColumn(
                new ColumnInfo(
                "URIAsset_Property_Device",
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.URIAsset_Property_Device,
                ColumnState.Normal));

            AddStdColumn(
                new ColumnInfo(
                "URIAssetProperty_Domain",
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.URIAsset_Property_Domain,
                ColumnState.Normal));

            if (m_stdPropertyColumns.Count > 0)
            {
                m_stdPropertyColumns.Sort();
            }

            return;

        } //LoadURIAssetColumnChooserColumns()

        /// <summary>
        /// This method loads the ListView column chooser
        /// with Temporal URI Asset specific column info.
        /// </summary>
        private void LoadTemporalURIAssetColumnChooserColumns()
        {
            // Reuses the URI loader, which already sorts its five columns. The four temporal
            // columns are then appended and the whole list is sorted again, so the final order
            // interleaves both sets by localized text.
            LoadURIAssetColumnChooserColumns();

            AddStdColumn(
                new ColumnInfo(
                "TemporalURIAsset_Property_AbsoluteStart",
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.TemporalURIAsset_Property_AbsoluteStart,
                ColumnState.Normal));

            AddStdColumn(
                new ColumnInfo(
                "TemporalURIAsset_Property_MaterialStart",
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.TemporalURIAsset_Property_MaterialStart,
                ColumnState.Normal));

            AddStdColumn(
                new ColumnInfo(
                "TemporalURIAsset_Property_MaterialDuration",
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.TemporalURIAsset_Property_MaterialDuration,
                ColumnState.Normal));

            AddStdColumn(
                new ColumnInfo(
                "TemporalURIAsset_Property_SampleRate",
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources.TemporalURIAsset_Property_SampleRate,
                ColumnState.Normal));

            if (m_stdPropertyColumns.Count > 0)
            {
                m_stdPropertyColumns.Sort();
            }

            return;

        } //LoadTemporalURIAssetColumnChooserColumns()

        #endregion

        #region Public Properties

        public ColumnChooserStyle Style
        {
            get
            {
                return m_style;
            } //get
            set
            {
                m_style = value;
            } //set
        } //Style

        public bool AllowMultipleSelection
        {
            get
            {
                return m_allowMultipleSelection;
            } //get
            set
            {
                m_allowMultipleSelection = value;
            } //set
        } //AllowMultipleSelection

        /// <summary>
        /// This is read-only; the parent is fixed at construction.
        /// </summary>
        public ListView Parent
        {
            get
            {
                return m_parent;
            } //get

        } //Parent

        #endregion

        #region Public Methods

        /// <summary>
        /// This method disposes of any resources held by the column chooser.
        /// </summary>
        public void Dispose()
        {
            // Empties both column lists, as Clear does; the parent ListView reference and the
            // OnColumnSelected subscribers are kept.
            m_stdPropertyColumns.Clear();
            m_customPropertyColumns.Clear();

            return;

        } //Dispose()

        /// <summary>
        /// Adds the given column.
        /// </summary>
        /// <param name="column">Column info data.</param>
        private void AddColumn(ColumnInfo column)
        {
            AddStdColumn(column);

            return;

        } //AddColumn(ColumnInfo column)

        /// <summary>
        /// Adds the given column.
        /// </summary>
        /// <param name="column">Column info data.</param>
        public void AddStdColumn(ColumnInfo column)
        {
            // Scans linearly for an existing key and drops the new column if one is found. The
            // first column added for a key wins: adding "Name" twice keeps the first entry's text
            // and state.
            bool foundKey = false;
            foreach (ColumnInfo info in m_stdPropertyColumns)
            {
                if (info.Key == column.Key)
                {
                    foundKey = true;
                    break;
                }
            } //foreach

            if (!foundKey)
            {
                m_stdPropertyColumns.Add(column);
            }

            return;

        } //AddStdColumn(ColumnInfo column)

        /// <summary>
        /// Adds the given column.
        /// </summary>
        /// <param name="column">Column info data.</param>
        private void AddCustomColumn(ColumnInfo column)
        {
            // Uses the same first-wins rule as AddStdColumn but checks only the custom list, so a
            // key may appear once in each list.
            bool foundKey = false;
            foreach (ColumnInfo info in m_customPropertyColumns)
            {
                if (info.Key == column.Key)
                {
                    foundKey = true;
                    break;
                }
            } //foreach

            if (!foundKey)
            {
                m_customPropertyColumns.Add(column);
            }

            return;

        } //AddCustomColumn(ColumnInfo column)

        /// <summary>
        /// Clears the column chooser.
        /// </summary>
        public void Clear()
        {
            // Each list is cleared only when non-empty. Afterwards ColumnExists returns false for
            // every key until columns are added again.
            if (m_stdPropertyColumns.Count > 0)
            {
                m_stdPropertyColumns.Clear();
            }

            if (m_customPropertyColumns.Count > 0)
            {
                m_customPropertyColumns.Clear();
            }

            return;

        } //Clear()

        /// <summary>
        /// Indicates whether the column chooser contains a particular column.
        /// </summary>
        /// <param name="key">The key for the column.</param>
        /// <returns></returns>
        public bool ColumnExists(string key)
        {
            // Only the standard list is searched, so a key present only in the custom list returns
            // false.
            foreach (ColumnInfo info in m_stdPropertyColumns)
            {
                if (info.Key == key)
                {
                    return true;
                }
            } //foreach

            return false;

        } //ColumnExists(string key)

        /// <summary>
        /// Gets the specific column's info.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ColumnInfo GetColumnInfo(string key)
        {
            ColumnInfo info = null;

            // Returns the first standard column with the key, or null when none matches; custom
            // columns are not searched.
            foreach (ColumnInfo theInfo in m_stdPropertyColumns)
            {
                if (theInfo.Key == key)
                {
                    info = theInfo;
                    break;
                }
            } //foreach

            return info;

        } //GetColumnInfo(string key)
        
        /// <summary>
        /// Sets the state of the specific column.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="state"></param>
        /// <returns>Number of columns that were set.</returns>
        public int SetColumnState(string key, ColumnState state)
        {
            // Counts matches in the standard list only. Since AddStdColumn keeps keys unique
            // there, the result is 0 when the key is missing and 1 when it is found.
            int count = 0;

            foreach (ColumnInfo info in m_stdPropertyColumns)
            {
                if (info.Key == key)
                {
                    info.State = state;
                    count++;
                }
            } //foreach

            return count;

        } //SetColumnState(string key, ColumnState state)

        /// <summary>
        /// Gets the context menu for the column chooser.
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.ContextMenuStrip GetContextMenu()
        {
            // Every call builds a new menu strip with its own ItemClicked subscription, so the
            // menu reflects the parent's columns at the time of the call.
            System.Windows.Forms.ContextMenuStrip contextMenuStrip =
                null;
            try
            {
                contextMenuStrip =
                    new System.Windows.Forms.ContextMenuStrip();
            }
            catch (Exception ex)
            {
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService m_eventLogSvc =
                    Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance();
                if (m_eventLogSvc != null)
                {
                    m_eventLogSvc.LogDebugError(
                        this,
                        "Failed to create new context menu strip in ColumnChooser.GetContextMenu. " +
                        ex.Message);
                }
                // If the strip cannot be created, the error is logged when the logging service
                // exists and null is returned, so callers must handle a null menu.
                return contextMenuStrip;
            }
            
            contextMenuStrip.AutoClose = true;
            contextMenuStrip.ItemClicked +=
                new ToolStripItemClickedEventHandler(contextMenu_ItemClicked);

            // This becomes true once a standard item has been added. The separator below is
            // therefore inserted only when both lists have entries, and only once, before the
            // first custom item.
            bool showSeperator = false;
            foreach (ColumnInfo info in m_stdPropertyColumns)
            {
                System.Windows.Forms.ToolStripMenuItem menuItem =
                    new ToolStripMenuItem(info.LocalizedText);
                
                menuItem.Name = info.Key;
                // A Disabled column gives a greyed-out item; any other state leaves the item
                // enabled.
                menuItem.Enabled = !(info.State == ColumnState.Disabled);

                // Checked marks a column already present in the parent ListView under the same key
                // string; the click handler reads this to decide between adding and removing.
                if (m_parent.Columns.ContainsKey(info.Key))
                {
                    menuItem.Checked = true;
                }

                // Items for the Name column, matched either by the literal key or by the core
                // metadata name, are disabled whatever their state, so the user cannot toggle that
                // column from the menu.
                if (info.Key == "Name" ||
                    info.Key == Minerex.MediaFrame.Metadata.CoreMetadata.GetName(
                        Minerex.MediaFrame.Metadata.PredefinedMetadata.MetadataName))
                {
                    menuItem.Enabled = false;
                }

                contextMenuStrip.Items.Add(menuItem);

                showSeperator =
                    true;
            } //foreach

            // Custom items follow the same enable, check and Name rules as standard items.
            foreach (ColumnInfo info in m_customPropertyColumns)
            {
                if (showSeperator)
                {
                    System.Windows.Forms.ToolStripSeparator pie =
                        new ToolStripSeparator();
                    contextMenuStrip.Items.Add(pie);

                    showSeperator =
                        false;
                }

                System.Windows.Forms.ToolStripMenuItem menuItem =
                    new ToolStripMenuItem(info.LocalizedText);

                menuItem.Name = info.Key;
                menuItem.Enabled = !(info.State == ColumnState.Disabled);

                if (m_parent.Columns.ContainsKey(info.Key))
                {
                    menuItem.Checked = true;
                }

                if (info.Key == "Name" ||
                    info.Key == Minerex.MediaFrame.Metadata.CoreMetadata.GetName(
                        Minerex.MediaFrame.Metadata.PredefinedMetadata.MetadataName))
                {
                    menuItem.Enabled = false;
                }
                contextMenuStrip.Items.Add(menuItem);
            } //foreach

            return contextMenuStrip;

        } //GetContextMenu()

        /// <summary>
        /// Handle the context menu item clicked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenu_ItemClicked(object sender,
            System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            // Separators and any other non-menu items are ignored.
            if (e.ClickedItem is System.Windows.Forms.ToolStripMenuItem)
            {
                System.Windows.Forms.ToolStripMenuItem menuItem =
                    e.ClickedItem as System.Windows.Forms.ToolStripMenuItem;

                // Checked is set only in GetContextMenu and never changed by this class, so it
                // still shows whether the column was in the parent when the menu was built. A
                // checked item therefore asks for removal and an unchecked one for addition.
                bool removeColumn = menuItem.Checked;

                if (OnColumnSelected != null)
                {
                    // Nothing happens when no handler is subscribed; the ListView itself is not
                    // changed here.
                    OnColumnSelected(e.ClickedItem.Name, removeColumn);
                }
            }

            return;

        } //contextMenu_ItemClicked(object sender, 
        //ToolStripItemClickedEventArgs e)

        /// <summary>
        /// Output debug info about the column chooser.
        /// </summary>
        public void DebugColumnChooser()
        {
            foreach (ColumnInfo info in m_stdPropertyColumns)
            {
            } //foreach

            return;

        } //DebugColumnChooser()

        #endregion

    } //class ColumnChooser

} //namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
