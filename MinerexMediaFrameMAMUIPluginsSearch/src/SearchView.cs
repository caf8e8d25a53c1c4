namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Minerex.MediaFrame.Asset;
    using Minerex.MediaFrame.Metadata;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

    /// <summary>
    /// The search form that SearchControl hosts: search text, where to look (a domain's logical
    /// assets or a device's physical assets), which fields the text is sought in, advanced
    /// criteria (field filters, date specifications, favourite filters, result limit) and the
    /// saved searches. It runs nothing itself: the search, its cancellation and the storage of
    /// saved searches and favourites are raised as events for SearchControl.
    /// </summary>
    public class SearchView : UserControl, ISearchView
    {
        public delegate void InitiateSearchHandler(ExtendedSearchCriteria searchCriteria);
        public delegate void CancelSearchHandler();
        public delegate void NewDefaultSavedSearchHandler(string savedSearchName, bool bGlobal);
        public delegate void SavedSearchAddedHandler(SavedSearchCriteria ssc, bool bGlobal);
        public delegate void SavedSearchDeletedHandler(string savedSearchName, bool bGlobal);
        public delegate void StoreOrRemoveSavedSearchToSettingsHandler(SavedSearchCriteriaDisplayHelper ssch, bool bGlobal);
        public delegate void StoreSettingsHandler();

        public event InitiateSearchHandler InitiateSearch;
        public event CancelSearchHandler CancelSearch;
        public event NewDefaultSavedSearchHandler NewDefaultSavedSearch;
        public event SavedSearchAddedHandler SavedSearchAdded;
        public event SavedSearchDeletedHandler SavedSearchDeleted;
        public event StoreOrRemoveSavedSearchToSettingsHandler OnStoreSavedSearch;
        public event StoreOrRemoveSavedSearchToSettingsHandler OnRemoveSavedSearch;
        public event StoreSettingsHandler OnStoreDefaultSearch;
        public event StoreSettingsHandler OnStoreFavoritesFilter;

        /// <summary>
        /// A place to search: a domain (logical assets) or a device (physical assets).
        /// </summary>
        private class Provider
        {
            /// <summary>
            /// A domain entry has Logical set; a device entry has Physical and Identity set.
            /// LoadProviderFields tells them apart by Logical being null.
            /// </summary>
            public QueryProviderType Type;
            public URI Uri;
            public MDI_Identity Identity;
            public string Text;
            public LocalizedLogicalAssetSchema Logical;
            public LocalizedPhysicalAssetSchema Physical;

            /// <summary>
            /// The provider combo shows this text.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// A filterable field of the selected provider.
        /// </summary>
        private class Field
        {
            /// <summary>
            /// FindField treats an empty table as matching any table.
            /// </summary>
            public string Table;
            public string Name;
            public string Text;
            public Type Datatype;

            public override string ToString()
            {
                return Text;
            }
        }

        private class Operator
        {
            public SearchFilter.ComparisonOperator Op;
            public string Text;

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// True between SetQueryProgressUIState(true) and (false). It turns the Search button into
        /// Stop and makes Enter in the search text do nothing.
        /// </summary>
        private bool m_bFinding;
        private bool m_bAnimationEnabled = true;
        private bool m_bAutoExpand = true;
        /// <summary>
        /// Holds the same helpers as m_comboSaved's items, in the same order; both are always
        /// changed together.
        /// </summary>
        private List<SavedSearchCriteriaDisplayHelper> m_savedSearches = new List<SavedSearchCriteriaDisplayHelper>();
        /// <summary>
        /// Kept in step with m_comboFavorites' items.
        /// </summary>
        private List<SearchFilterDescriptor> m_favoriteFilters = new List<SearchFilterDescriptor>();

        private PaintedTableLayout m_layout;
        private TextBox m_textTerms;
        private ComboBox m_comboProvider;
        private PopupTree m_areas;
        private Button m_buttonSearch;
        private AdvancedSettingsButton m_buttonAdvanced;
        private TableLayoutPanel m_tableAdvanced;
        private ComboBox m_comboField;
        private ComboBox m_comboOperator;
        private CheckBox m_checkNot;
        private TextBox m_textValue;
        private DateSpecifierControl m_dateValue;
        private Button m_buttonAddFilter;
        private ListBox m_listFilters;
        private Button m_buttonRemoveFilter;
        private Button m_buttonAddFavorite;
        private ComboBox m_comboFavorites;
        private NumericUpDown m_numericMaxResults;
        private ExpandablePanel m_panelSaved;
        private ComboBox m_comboSaved;
        private Button m_buttonSave;
        private Button m_buttonDelete;
        private Button m_buttonDefault;

        public SearchView()
        {
            InitializeComponent();
            // The advanced criteria start hidden and unmarked.
            m_buttonAdvanced.SetModified(false);
            m_tableAdvanced.Visible = false;
        }

        #region Layout

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            return label;
        }

        private static Button NewButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.AutoSize = true;
            button.Click += click;
            return button;
        }

        private static TableLayoutPanel NewTable()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.AutoSize = true;
            table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            table.Dock = DockStyle.Top;
            table.BackColor = Color.Transparent;
            return table;
        }

        /// <summary>
        /// Adds a row: a label and a control, or (label null) one control over both columns.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            // The post-increment yields the new row's index: the first row is 0 and RowCount
            // becomes 1.
            int row = table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            if (label != null)
            {
                table.Controls.Add(NewLabel(label), 0, row);
                table.Controls.Add(control, 1, row);
            }
            else
            {
                table.Controls.Add(control, 0, row);
                table.SetColumnSpan(control, 2);
            }
            // Buttons and check boxes keep their own size; every other control stretches across
            // its cell.
            if (!(control is Button) && !(control is CheckBox))
            {
                control.Dock = DockStyle.Fill;
            }
        }

        private static FlowLayoutPanel NewFlow(params Control[] controls)
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.AutoSize = true;
            flow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flow.BackColor = Color.Transparent;
            flow.Controls.AddRange(controls);
            return flow;
        }

        /// <summary>
        /// The result limit starts at SearchCriteria's default. The saved-searches panel's height
        /// is taken from its table's bottom before the panel is docked.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            m_textTerms = new TextBox();
            m_textTerms.KeyDown += new KeyEventHandler(m_textTerms_KeyDown);
            m_comboProvider = new ComboBox();
            m_comboProvider.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboProvider.SelectedIndexChanged += new EventHandler(m_comboProvider_SelectedIndexChanged);
            m_areas = new PopupTree();
            m_areas.Height = 21;
            m_buttonSearch = NewButton("Search", new EventHandler(m_buttonSearch_Click));
            m_buttonAdvanced = new AdvancedSettingsButton();
            m_buttonAdvanced.Text = "Advanced criteria";
            m_buttonAdvanced.Height = 21;
            m_buttonAdvanced.Click += new EventHandler(m_buttonAdvanced_Click);

            m_comboField = new ComboBox();
            m_comboField.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboField.SelectedIndexChanged += new EventHandler(m_comboField_SelectedIndexChanged);
            m_comboOperator = new ComboBox();
            m_comboOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            m_checkNot = new CheckBox();
            m_checkNot.Text = "Not";
            m_checkNot.AutoSize = true;
            m_textValue = new TextBox();
            m_dateValue = new DateSpecifierControl();
            m_dateValue.Visible = false;
            m_buttonAddFilter = NewButton("Add criterion", new EventHandler(m_buttonAddFilter_Click));
            m_listFilters = new ListBox();
            m_listFilters.Height = 60;
            m_listFilters.HorizontalScrollbar = true;
            m_buttonRemoveFilter = NewButton("Remove", new EventHandler(m_buttonRemoveFilter_Click));
            m_buttonAddFavorite = NewButton("Add to favourites", new EventHandler(m_buttonAddFavorite_Click));
            m_comboFavorites = new ComboBox();
            m_comboFavorites.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboFavorites.SelectionChangeCommitted += new EventHandler(m_comboFavorites_SelectionChangeCommitted);
            m_numericMaxResults = new NumericUpDown();
            m_numericMaxResults.Maximum = 100000;
            m_numericMaxResults.Value = new SearchCriteria().MaxResults;

            m_tableAdvanced = NewTable();
            AddRow(m_tableAdvanced, "Field:", m_comboField);
            AddRow(m_tableAdvanced, "Condition:", m_comboOperator);
            AddRow(m_tableAdvanced, null, m_checkNot);
            AddRow(m_tableAdvanced, "Value:", m_textValue);
            AddRow(m_tableAdvanced, null, m_dateValue);
            AddRow(m_tableAdvanced, null, m_buttonAddFilter);
            AddRow(m_tableAdvanced, null, m_listFilters);
            AddRow(m_tableAdvanced, null, NewFlow(m_buttonRemoveFilter, m_buttonAddFavorite));
            AddRow(m_tableAdvanced, "Favourites:", m_comboFavorites);
            AddRow(m_tableAdvanced, "Maximum results:", m_numericMaxResults);

            m_comboSaved = new ComboBox();
            m_comboSaved.DropDownStyle = ComboBoxStyle.DropDown;
            m_comboSaved.SelectionChangeCommitted += new EventHandler(m_comboSaved_SelectionChangeCommitted);
            m_comboSaved.TextChanged += delegate { UpdateSavedButtons(); };
            m_buttonSave = NewButton("Save", new EventHandler(m_buttonSave_Click));
            m_buttonDelete = NewButton("Delete", new EventHandler(m_buttonDelete_Click));
            m_buttonDefault = NewButton("Set as default", new EventHandler(m_buttonDefault_Click));
            TableLayoutPanel tableSaved = NewTable();
            tableSaved.Dock = DockStyle.None;
            tableSaved.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AddRow(tableSaved, "Name:", m_comboSaved);
            AddRow(tableSaved, null, NewFlow(m_buttonSave, m_buttonDelete, m_buttonDefault));
            m_panelSaved = new ExpandablePanel();
            m_panelSaved.Text = "Saved searches";
            m_panelSaved.Controls.Add(tableSaved);
            m_panelSaved.Width = 260;
            tableSaved.SetBounds(2, 26, m_panelSaved.Width - 4, tableSaved.PreferredSize.Height);
            m_panelSaved.Height = tableSaved.Bottom + 4;
            m_panelSaved.Dock = DockStyle.Fill;

            m_layout = new PaintedTableLayout();
            m_layout.ColumnCount = 2;
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_layout.Dock = DockStyle.Fill;
            m_layout.AutoScroll = true;
            AddRow(m_layout, "Search for:", m_textTerms);
            AddRow(m_layout, "Look in:", m_comboProvider);
            AddRow(m_layout, "Search in:", m_areas);
            AddRow(m_layout, null, m_buttonSearch);
            AddRow(m_layout, null, m_buttonAdvanced);
            AddRow(m_layout, null, m_tableAdvanced);
            AddRow(m_layout, null, m_panelSaved);
            m_buttonSearch.Anchor = AnchorStyles.Right;

            Controls.Add(m_layout);
            Name = "SearchView";
            Size = new Size(274, 512);
            ResumeLayout(false);
            UpdateSavedButtons();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the saved-searches panel animates when it opens and closes. Only a field is
        /// set, so SearchControl may set it from its initialization thread.
        /// </summary>
        public bool AnimationEnabled
        {
            get { return m_bAnimationEnabled; }
            set { m_bAnimationEnabled = value; }
        }

        /// <summary>
        /// Whether picking a search with criteria opens the advanced criteria.
        /// </summary>
        public bool AutoExpand
        {
            get { return m_bAutoExpand; }
            set { m_bAutoExpand = value; }
        }

        /// <summary>
        /// Null while no provider is selected.
        /// </summary>
        private Provider CurrentProvider
        {
            get { return m_comboProvider.SelectedItem as Provider; }
        }

        private SavedSearchCriteriaDisplayHelper SelectedSavedSearch
        {
            get { return m_comboSaved.SelectedItem as SavedSearchCriteriaDisplayHelper; }
        }

        #endregion

        #region ISearchView Members

        /// <summary>
        /// Empties the providers, fields, criteria, saved searches and favourites.
        /// </summary>
        public void Clear()
        {
            m_comboProvider.Items.Clear();
            // Emptied here because, with no provider selected, nothing reloads the areas or
            // fields.
            m_areas.TreeView.Nodes.Clear();
            m_areas.UpdateText();
            m_comboField.Items.Clear();
            m_comboOperator.Items.Clear();
            m_listFilters.Items.Clear();
            m_textTerms.Text = string.Empty;
            m_textValue.Text = string.Empty;
            m_savedSearches.Clear();
            m_comboSaved.Items.Clear();
            m_comboSaved.Text = string.Empty;
            m_favoriteFilters.Clear();
            m_comboFavorites.Items.Clear();
            m_buttonAdvanced.SetModified(false);
            // Only resets the Search button and cursor. No CancelSearch is raised.
            SetQueryProgressUIState(false);
        }

        public void AddLogicalAssetSearchableSchema(LocalizedLogicalAssetSchema llass)
        {
            Provider p = new Provider();
            DomainDescription dd = llass.DomainDescription;
            // Local domains search the local database; every other domain type counts as remote.
            p.Type = dd.DomainType == DomainType.Local ? QueryProviderType.LocalDatabase : QueryProviderType.RemoteDatabase;
            p.Uri = dd.Uri;
            // Falls back to the domain name when the description is blank.
            p.Text = string.IsNullOrEmpty(dd.Description) ? dd.Uri.Domain : dd.Description;
            p.Logical = llass;
            AddProvider(p);
        }

        /// <summary>
        /// Replaces the schema of the domain's entry (after custom fields changed); refreshes the
        /// fields when that domain is selected.
        /// </summary>
        public void UpdateLogicalAssetSearchableSchema(LocalizedLogicalAssetSchema llass)
        {
            foreach (Provider p in m_comboProvider.Items)
            {
                // Matches the first domain entry with the same domain name; device entries are
                // never matched.
                if (p.Logical != null && p.Uri.Domain == llass.DomainDescription.Uri.Domain)
                {
                    p.Logical = llass;
                    // Reloading also drops the filters shown, since LoadProviderFields clears
                    // them.
                    if (p == CurrentProvider)
                    {
                        LoadProviderFields(p);
                    }
                    return;
                }
            }
            // A domain not yet listed is added.
            AddLogicalAssetSearchableSchema(llass);
        }

        public void AddPhysicalAssetSearchableSchema(MDI_Identity identity, LocalizedPhysicalAssetSchema deviceLpass)
        {
            Provider p = new Provider();
            p.Type = QueryProviderType.Device;
            p.Uri = identity.Uri;
            p.Identity = identity;
            p.Text = identity.Name;
            p.Physical = deviceLpass;
            AddProvider(p);
        }

        private void AddProvider(Provider p)
        {
            m_comboProvider.Items.Add(p);
            // Only the first provider added gets selected, which loads its fields through
            // SelectedIndexChanged. Later additions leave the selection alone.
            if (m_comboProvider.SelectedIndex < 0)
            {
                m_comboProvider.SelectedIndex = 0;
            }
        }

        public MDI_Identity[] GetCurrentPhysicalAssetProviders()
        {
            List<MDI_Identity> providers = new List<MDI_Identity>();
            foreach (Provider p in m_comboProvider.Items)
            {
                // Only device entries carry an Identity.
                if (p.Identity != null)
                {
                    providers.Add(p.Identity);
                }
            }
            return providers.ToArray();
        }

        /// <summary>
        /// The criteria as the form shows them: one term of the search text (empty too) in the
        /// checked areas, a copy of every filter, the result limit. Null while there is no
        /// provider.
        /// </summary>
        public ExtendedSearchCriteria GetCurrentSearchCriteria()
        {
            Provider p = CurrentProvider;
            if (p == null)
            {
                return null;
            }

            SearchCriteria sc = new SearchCriteria();
            sc.MaxResults = (int)m_numericMaxResults.Value;
            // Always exactly one term, trimmed, even when the text is empty.
            sc.AddTerm(new SearchTerm(m_textTerms.Text.Trim()));
            foreach (SearchFilterDescriptor descriptor in m_listFilters.Items)
            {
                foreach (SearchFilter filter in descriptor.SearchFilters)
                {
                    // Copied, so the criteria handed out and the listed filters share no
                    // SearchFilter or DateTimeSpecification objects.
                    sc.AddFilter(CopyFilter(filter));
                }
            }

            List<string> areas = new List<string>();
            CollectCheckedAreas(m_areas.TreeView.Nodes, areas);
            // Only fully Checked area nodes count. The asset name is empty.
            return new ExtendedSearchCriteria(sc, p.Type, p.Uri, areas.ToArray(), string.Empty);
        }

        public void SetQueryProgressUIState(bool bFinding)
        {
            m_bFinding = bFinding;
            m_buttonSearch.Text = bFinding ? "Stop" : "Search";
            // The busy-pointer cursor leaves the form usable, so Stop can still be clicked.
            Cursor = bFinding ? Cursors.AppStarting : Cursors.Default;
        }

        public bool GetQueryProgressUIState()
        {
            return m_bFinding;
        }

        public SavedSearchCriteriaDisplayHelper[] GetSavedSearchCriteria(bool bGlobal)
        {
            return m_savedSearches.FindAll(s => s.Global == bGlobal).ToArray();
        }

        public SavedSearchCriteria GetDefaultSavedSearchCriteria(out bool bGlobal)
        {
            // Takes the first default found. With none, it returns null and bGlobal is false.
            SavedSearchCriteriaDisplayHelper ssch = m_savedSearches.Find(s => s.Default);
            bGlobal = ssch != null && ssch.Global;
            return ssch;
        }

        /// <summary>
        /// Adds a saved search and has it stored; false when the list already holds the name.
        /// </summary>
        public bool AddSavedSearchCriteria(bool bGlobal, SavedSearchCriteria sc, bool bDefault, bool bSelectIt)
        {
            if (!AddSavedSearchCriteriaOnInit(bGlobal, sc, bDefault, false, bSelectIt))
            {
                return false;
            }
            // Looks the name up again because AddSavedSearchCriteriaOnInit wraps sc in a new
            // helper; that helper is what gets stored.
            SavedSearchCriteriaDisplayHelper ssch = FindSavedSearch(bGlobal, sc.SavedSearchName);
            if (OnStoreSavedSearch != null)
            {
                OnStoreSavedSearch(ssch, bGlobal);
            }
            if (SavedSearchAdded != null)
            {
                SavedSearchAdded(ssch, bGlobal);
            }
            if (bDefault)
            {
                // Raises NewDefaultSavedSearch and OnStoreDefaultSearch; the other defaults were
                // already cleared on insertion.
                SetDefault(ssch);
            }
            return true;
        }

        /// <summary>
        /// Lists a saved search as loaded at initialization (nothing is stored); false when the
        /// list already holds the name.
        /// </summary>
        public bool AddSavedSearchCriteriaOnInit(bool bGlobal, SavedSearchCriteria ssc, bool bDefault, bool bCanned, bool bSelectIt)
        {
            // Rejects null, unnamed, or already-listed names within the same scope (global or
            // user). The same name may exist in both scopes.
            if (ssc == null || string.IsNullOrEmpty(ssc.SavedSearchName) || FindSavedSearch(bGlobal, ssc.SavedSearchName) != null)
            {
                return false;
            }
            SavedSearchCriteriaDisplayHelper ssch = new SavedSearchCriteriaDisplayHelper(ssc, bGlobal, bDefault);
            // A helper passed back in keeps its canned mark.
            ssch.Canned = bCanned || (ssc is SavedSearchCriteriaDisplayHelper && ((SavedSearchCriteriaDisplayHelper)ssc).Canned);
            if (bDefault)
            {
                // At most one default across both scopes.
                m_savedSearches.ForEach(s => s.Default = false);
            }
            m_savedSearches.Add(ssch);
            m_comboSaved.Items.Add(ssch);
            if (bSelectIt)
            {
                SelectSavedSearch(ssch);
            }
            return true;
        }

        /// <summary>
        /// Removes a saved search and has it removed from the settings.
        /// </summary>
        public void RemoveSavedSearchCriteria(bool bGlobal, string name)
        {
            SavedSearchCriteriaDisplayHelper ssch = FindSavedSearch(bGlobal, name);
            if (ssch == null)
            {
                return;
            }
            m_savedSearches.Remove(ssch);
            m_comboSaved.Items.Remove(ssch);
            // Clears the typed name, so the removed name does not linger for Save.
            m_comboSaved.Text = string.Empty;
            if (OnRemoveSavedSearch != null)
            {
                OnRemoveSavedSearch(ssch, bGlobal);
            }
            if (SavedSearchDeleted != null)
            {
                // Only the name is passed, since the helper is no longer listed.
                SavedSearchDeleted(name, bGlobal);
            }
            UpdateSavedButtons();
        }

        /// <summary>
        /// Selects the named saved search and shows its criteria; nothing when it is not listed.
        /// </summary>
        public void SetCurrentSearch(bool bGlobal, string name)
        {
            SavedSearchCriteriaDisplayHelper ssch = FindSavedSearch(bGlobal, name);
            if (ssch != null)
            {
                SelectSavedSearch(ssch);
            }
        }

        public SearchFilterDescriptor[] GetSavedSearchFilters()
        {
            return m_favoriteFilters.ToArray();
        }

        public void SetSavedSearchFilters(SearchFilterDescriptor[] filters)
        {
            // Copies the array into a new list, which the List constructor rejects when the array
            // is null. The combo shows the same descriptor objects.
            m_favoriteFilters = new List<SearchFilterDescriptor>(filters);
            m_comboFavorites.Items.Clear();
            m_comboFavorites.Items.AddRange(filters);
        }

        #endregion

        #region Criteria

        private static SearchFilter CopyFilter(SearchFilter filter)
        {
            object value = filter.ComparisonValue;
            DateTimeSpecification spec = value as DateTimeSpecification;
            if (spec != null)
            {
                // A fresh DateTimeSpecification, so date specifications are never shared between
                // filters. Other comparison values are passed on as they are.
                DateTimeSpecification copy = new DateTimeSpecification(spec.SpecificDateTime);
                copy.Type = spec.Type;
                copy.RelativeTimeAmount = spec.RelativeTimeAmount;
                copy.RelativeTimeUnits = spec.RelativeTimeUnits;
                value = copy;
            }
            SearchFilter sf = new SearchFilter(filter.TableName, filter.Name, filter.Operand, value, filter.InvertFilter, filter.FilterType);
            // Carries the text the user typed along with the converted value.
            sf.TypedValue = filter.TypedValue;
            return sf;
        }

        private static void CollectCheckedAreas(TreeNodeCollection nodes, List<string> areas)
        {
            // The foreach casts every node, so the areas tree must hold only ThreeStateTreeNodes.
            foreach (ThreeStateTreeNode node in nodes)
            {
                // Only area nodes carry a string Tag; table nodes have none. A partly checked
                // table adds nothing itself, but its checked fields are collected by the
                // recursion.
                if (node.Tag is string && node.State == CheckBoxState.Checked)
                {
                    areas.Add((string)node.Tag);
                }
                CollectCheckedAreas(node.Nodes, areas);
            }
        }

        private static bool IsText(Type t)
        {
            return t == typeof(string);
        }

        private static bool IsNumber(Type t)
        {
            // Integral and floating primitives only. decimal is not primitive, so decimal fields
            // get Equal alone.
            return t.IsPrimitive && t != typeof(bool) && t != typeof(char);
        }

        private Field FindField(string table, string name)
        {
            foreach (Field f in m_comboField.Items)
            {
                // With no table given, the first field of that name in any table matches.
                if (f.Name == name && (string.IsNullOrEmpty(table) || f.Table == table))
                {
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Fills the areas tree (text fields, checked when searchable) and the filter fields from
        /// the provider's schema; the filters shown belong to the former provider and go.
        /// </summary>
        private void LoadProviderFields(Provider p)
        {
            ThreeStateTreeView tree = m_areas.TreeView;
            tree.BeginUpdate();
            tree.Nodes.Clear();
            m_comboField.Items.Clear();
            // The filters shown belonged to the previous provider.
            m_listFilters.Items.Clear();
            if (p.Logical != null)
            {
                foreach (LocalizedTableDescription ltd in p.Logical.LocalizedTableDescriptions)
                {
                    ThreeStateTreeNode tableNode = new ThreeStateTreeNode(ltd.LocalizedDescription);
                    foreach (LocalizedFieldDescription lfd in p.Logical.LocalizedFieldDescriptions)
                    {
                        FieldDescription fd = lfd.Field;
                        // Scans every field for each table, skipping other tables' fields and
                        // internal ones.
                        if (fd.TableName != ltd.TableName || fd.IsInternal)
                        {
                            continue;
                        }
                        // Searchable and Filterable are independent: a field may be an area, a
                        // filter field, both or neither.
                        if (fd.HasProperty(MetadataFieldProperties.Searchable))
                        {
                            ThreeStateTreeNode node = new ThreeStateTreeNode(lfd.LocalizedDescription);
                            // The area name is the table name, a dot, then the field name.
                            node.Tag = fd.TableName + "." + fd.Name;
                            tableNode.Nodes.Add(node);
                        }
                        if (fd.HasProperty(MetadataFieldProperties.Filterable))
                        {
                            Field f = new Field();
                            f.Table = fd.TableName;
                            f.Name = fd.Name;
                            f.Text = lfd.ToString();
                            f.Datatype = fd.Datatype;
                            m_comboField.Items.Add(f);
                        }
                    }
                    // Tables with no searchable field are not shown.
                    if (tableNode.Nodes.Count > 0)
                    {
                        tree.Nodes.Add(tableNode);
                    }
                }
            }
            else
            {
                // Devices give a flat list: every property is a filter field, but only string
                // properties are areas, each named by its localized description.
                foreach (LocalizedPropertyDescription lpd in p.Physical.LocalizedPropertyDescriptions)
                {
                    PropertyDescription pd = lpd.Property;
                    if (IsText(pd.Datatype))
                    {
                        ThreeStateTreeNode node = new ThreeStateTreeNode(lpd.LocalizedDescription);
                        node.Tag = lpd.LocalizedDescription;
                        tree.Nodes.Add(node);
                    }
                    Field f = new Field();
                    f.Table = pd.FieldIdentifier.Table;
                    f.Name = pd.Name;
                    f.Text = lpd.LocalizedDescription;
                    f.Datatype = pd.Datatype;
                    m_comboField.Items.Add(f);
                }
            }
            // After loading, every area is checked.
            SetAreas(null);
            tree.ExpandAll();
            tree.EndUpdate();
            if (m_comboField.Items.Count > 0)
            {
                // Selecting the first field fills the conditions through
                // m_comboField_SelectedIndexChanged.
                m_comboField.SelectedIndex = 0;
            }
            UpdateAdvancedState();
        }

        /// <summary>
        /// Checks the areas named (all of them when null or empty), parents following children.
        /// </summary>
        private void SetAreas(string[] areas)
        {
            bool bAll = areas == null || areas.Length == 0;
            foreach (ThreeStateTreeNode top in m_areas.TreeView.Nodes)
            {
                int nChecked = 0;
                foreach (ThreeStateTreeNode node in top.Nodes)
                {
                    // When not bAll, areas is non-null, so IndexOf is safe here.
                    bool bChecked = bAll || Array.IndexOf(areas, (string)node.Tag) >= 0;
                    // Setting State does not cascade, so each table's state is worked out below.
                    node.State = bChecked ? CheckBoxState.Checked : CheckBoxState.Unchecked;
                    nChecked += bChecked ? 1 : 0;
                }
                if (top.Nodes.Count == 0)
                {
                    // A childless top node, as with device areas, is matched by its own Tag.
                    top.State = (bAll || Array.IndexOf(areas, (string)top.Tag) >= 0) ? CheckBoxState.Checked : CheckBoxState.Unchecked;
                }
                else
                {
                    // For example, 2 of 3 fields checked gives Indeterminate.
                    top.State = nChecked == top.Nodes.Count ? CheckBoxState.Checked : (nChecked == 0 ? CheckBoxState.Unchecked : CheckBoxState.Indeterminate);
                }
            }
            m_areas.UpdateText();
        }

        /// <summary>
        /// Shows the criteria: provider (when listed), text, areas, filters, result limit; nothing
        /// while no provider is listed.
        /// </summary>
        private void ShowCriteria(ExtendedSearchCriteria esc)
        {
            // When the saved provider is not listed, the current one stays selected.
            if (esc.QueryProviderURI != null)
            {
                foreach (Provider p in m_comboProvider.Items)
                {
                    if (p.Type == esc.QueryProviderType && p.Uri.Equals(esc.QueryProviderURI))
                    {
                        m_comboProvider.SelectedItem = p;
                        break;
                    }
                }
            }
            if (CurrentProvider == null)
            {
                return;
            }
            // Reloads even when the provider is unchanged, so old filters go and the areas are
            // reset before the saved ones are applied.
            LoadProviderFields(CurrentProvider);

            SearchCriteria sc = esc.SearchCriteria;
            // Only the first term is shown.
            m_textTerms.Text = sc.Terms.Length > 0 ? sc.Terms[0].Terms : string.Empty;
            // NumericUpDown throws outside its range, hence the clamp: 250000 becomes 100000, and
            // a negative limit becomes the minimum.
            m_numericMaxResults.Value = Math.Max(m_numericMaxResults.Minimum, Math.Min(m_numericMaxResults.Maximum, sc.MaxResults));
            SetAreas(esc.SearchedAreasList);
            foreach (SearchFilter filter in sc.Filters)
            {
                // A field not found in the current provider is shown by its raw name.
                Field f = FindField(filter.TableName, filter.Name);
                AddFilterDescriptor(new SearchFilterDescriptor(CurrentProvider.Text, new SearchFilter[] { CopyFilter(filter) },
                    f != null ? f.Text : filter.Name, null));
            }
            // Only opens the advanced criteria, never closes them.
            if (m_bAutoExpand && sc.Filters.Length > 0 && !m_tableAdvanced.Visible)
            {
                ToggleAdvanced();
            }
        }

        private void AddFilterDescriptor(SearchFilterDescriptor descriptor)
        {
            m_listFilters.Items.Add(descriptor);
            UpdateAdvancedState();
        }

        private void UpdateAdvancedState()
        {
            m_buttonAdvanced.SetModified(m_listFilters.Items.Count > 0);
            m_buttonAdvanced.Invalidate();
        }

        private void ToggleAdvanced()
        {
            m_tableAdvanced.Visible = !m_tableAdvanced.Visible;
            m_buttonAdvanced.Toggle(m_tableAdvanced.Visible);
        }

        #endregion

        #region Saved searches

        private SavedSearchCriteriaDisplayHelper FindSavedSearch(bool bGlobal, string name)
        {
            // Names compare ordinally and case-sensitively.
            return m_savedSearches.Find(s => s.Global == bGlobal && s.SavedSearchName == name);
        }

        private void SelectSavedSearch(SavedSearchCriteriaDisplayHelper ssch)
        {
            m_comboSaved.SelectedItem = ssch;
            // Setting SelectedItem in code does not raise SelectionChangeCommitted, so this does
            // not re-enter the combo handler.
            ShowCriteria(ssch);
            UpdateSavedButtons();
        }

        private void SetDefault(SavedSearchCriteriaDisplayHelper ssch)
        {
            // Leaves exactly one default.
            m_savedSearches.ForEach(s => s.Default = (s == ssch));
            if (NewDefaultSavedSearch != null)
            {
                NewDefaultSavedSearch(ssch.SavedSearchName, ssch.Global);
            }
            if (OnStoreDefaultSearch != null)
            {
                OnStoreDefaultSearch();
            }
        }

        private void UpdateSavedButtons()
        {
            SavedSearchCriteriaDisplayHelper ssch = SelectedSavedSearch;
            // A search counts as selected only while the combo text still equals its name; typing
            // another name releases it.
            bool bSelected = ssch != null && ssch.SavedSearchName == m_comboSaved.Text;
            // Blank names and built-in (canned) searches cannot be saved over.
            m_buttonSave.Enabled = m_comboSaved.Text.Trim().Length > 0 && !(bSelected && ssch.Canned);
            m_buttonDelete.Enabled = bSelected && !ssch.Canned;
            // A search that is already the default cannot be set again.
            m_buttonDefault.Enabled = bSelected && !ssch.Default;
        }

        #endregion

        #region Event Handlers

        private void m_textTerms_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !m_bFinding)
            {
                // Stops the key from reaching the text box.
                e.SuppressKeyPress = true;
                m_buttonSearch_Click(sender, e);
            }
        }

        /// <summary>
        /// Search, or Stop while a search runs.
        /// </summary>
        private void m_buttonSearch_Click(object sender, EventArgs e)
        {
            if (m_bFinding)
            {
                // While a search runs, the button only cancels; no criteria are built.
                if (CancelSearch != null)
                {
                    CancelSearch();
                }
                return;
            }
            ExtendedSearchCriteria esc = GetCurrentSearchCriteria();
            // Nothing happens without a provider or a subscriber.
            if (esc != null && InitiateSearch != null)
            {
                InitiateSearch(esc);
            }
        }

        private void m_comboProvider_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurrentProvider != null)
            {
                LoadProviderFields(CurrentProvider);
            }
        }

        private void m_buttonAdvanced_Click(object sender, EventArgs e)
        {
            ToggleAdvanced();
        }

        /// <summary>
        /// Offers the conditions that suit the field's type and its value editor: the date
        /// specifier for dates, a text box otherwise.
        /// </summary>
        private void m_comboField_SelectedIndexChanged(object sender, EventArgs e)
        {
            Field f = m_comboField.SelectedItem as Field;
            m_comboOperator.Items.Clear();
            if (f == null)
            {
                return;
            }
            // DateTime fields take a DateSpecifierControl value, and their conditions are
            // described as for a DateTimeSpecification.
            bool bDate = f.Datatype == typeof(DateTime);
            List<SearchFilter.ComparisonOperator> ops = new List<SearchFilter.ComparisonOperator>();
            // Text fields get Like first, so Like is their default condition. Dates and numbers
            // add LessThan and GreaterThanOrEqual. Every other type gets Equal only.
            if (IsText(f.Datatype))
            {
                ops.Add(SearchFilter.ComparisonOperator.Like);
            }
            ops.Add(SearchFilter.ComparisonOperator.Equal);
            if (bDate || IsNumber(f.Datatype))
            {
                ops.Add(SearchFilter.ComparisonOperator.LessThan);
                ops.Add(SearchFilter.ComparisonOperator.GreaterThanOrEqual);
            }
            Type valueType = bDate ? typeof(DateTimeSpecification) : f.Datatype;
            foreach (SearchFilter.ComparisonOperator op in ops)
            {
                Operator o = new Operator();
                o.Op = op;
                // Falls back to the operator's enum name when no description exists.
                o.Text = MAMUISharedResourceManager.GetInstance().GetOperandDescription(op, valueType, false, false) ?? op.ToString();
                m_comboOperator.Items.Add(o);
            }
            m_comboOperator.SelectedIndex = 0;
            m_dateValue.Visible = bDate;
            m_textValue.Visible = !bDate;
        }

        /// <summary>
        /// Adds the field's condition; a value that does not convert to the field's type is not
        /// added.
        /// </summary>
        private void m_buttonAddFilter_Click(object sender, EventArgs e)
        {
            Field f = m_comboField.SelectedItem as Field;
            Operator o = m_comboOperator.SelectedItem as Operator;
            if (f == null || o == null)
            {
                return;
            }
            object value;
            if (f.Datatype == typeof(DateTime))
            {
                value = m_dateValue.Value;
            }
            else
            {
                try
                {
                    // Converts with the current culture, so "1,5" reads as 1.5 where the comma is
                    // the decimal separator. Empty text fails for numbers but not for strings.
                    value = Convert.ChangeType(m_textValue.Text.Trim(), f.Datatype, CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    // On a failed conversion, focus goes back to the value with its text selected
                    // so it can be corrected.
                    m_textValue.Focus();
                    m_textValue.SelectAll();
                    return;
                }
            }
            SearchFilter sf = new SearchFilter(f.Table, f.Name, o.Op, value, m_checkNot.Checked, SearchFilter.SearchFilterType.Metadata);
            sf.TypedValue = m_textValue.Text;
            // CurrentProvider is set here: fields are only listed after a provider is loaded.
            AddFilterDescriptor(new SearchFilterDescriptor(CurrentProvider.Text, new SearchFilter[] { CopyFilter(sf) }, f.Text, null));
        }

        private void m_buttonRemoveFilter_Click(object sender, EventArgs e)
        {
            if (m_listFilters.SelectedIndex >= 0)
            {
                m_listFilters.Items.RemoveAt(m_listFilters.SelectedIndex);
                UpdateAdvancedState();
            }
        }

        private void m_buttonAddFavorite_Click(object sender, EventArgs e)
        {
            SearchFilterDescriptor descriptor = m_listFilters.SelectedItem as SearchFilterDescriptor;
            // The same descriptor object is not added to the favourites twice.
            if (descriptor == null || m_favoriteFilters.Contains(descriptor))
            {
                return;
            }
            m_favoriteFilters.Add(descriptor);
            m_comboFavorites.Items.Add(descriptor);
            if (OnStoreFavoritesFilter != null)
            {
                OnStoreFavoritesFilter();
            }
        }

        private void m_comboFavorites_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SearchFilterDescriptor favorite = m_comboFavorites.SelectedItem as SearchFilterDescriptor;
            if (favorite != null)
            {
                // A fresh descriptor with copied filters, so removing or reusing the listed filter
                // leaves the favourite untouched. It keeps the favourite's own provider text.
                AddFilterDescriptor(new SearchFilterDescriptor(favorite.Provider,
                    Array.ConvertAll(favorite.SearchFilters, CopyFilter), favorite.LocalizedName, favorite.CoalescedFieldNameList));
            }
        }

        private void m_comboSaved_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SavedSearchCriteriaDisplayHelper ssch = SelectedSavedSearch;
            if (ssch != null)
            {
                SelectSavedSearch(ssch);
            }
        }

        /// <summary>
        /// Saves the form's criteria under the typed name in the user's list, replacing a search
        /// of that name there; a built-in name is not taken.
        /// </summary>
        private void m_buttonSave_Click(object sender, EventArgs e)
        {
            string name = m_comboSaved.Text.Trim();
            ExtendedSearchCriteria esc = GetCurrentSearchCriteria();
            // Nothing is saved without a name or a provider, or when a canned search in either
            // scope has that name.
            if (name.Length == 0 || esc == null || m_savedSearches.Exists(s => s.Canned && s.SavedSearchName == name))
            {
                return;
            }
            // Only the user (non-global) list is replaced; a global search of the same name stays.
            SavedSearchCriteriaDisplayHelper old = FindSavedSearch(false, name);
            // The replaced search's default mark carries over.
            bool bDefault = old != null && old.Default;
            if (old != null)
            {
                // Removed without OnRemoveSavedSearch; the re-add below stores the search under
                // the same name.
                m_savedSearches.Remove(old);
                m_comboSaved.Items.Remove(old);
            }
            SavedSearchCriteria ssc = new SavedSearchCriteria(name, esc.SearchCriteria, esc.QueryProviderType, esc.QueryProviderURI,
                esc.SearchedAreasList, esc.AssetName);
            // The re-add raises OnStoreSavedSearch and SavedSearchAdded, and selects the new
            // entry.
            AddSavedSearchCriteria(false, ssc, bDefault, true);
        }

        private void m_buttonDelete_Click(object sender, EventArgs e)
        {
            SavedSearchCriteriaDisplayHelper ssch = SelectedSavedSearch;
            if (ssch != null && !ssch.Canned)
            {
                RemoveSavedSearchCriteria(ssch.Global, ssch.SavedSearchName);
            }
        }

        private void m_buttonDefault_Click(object sender, EventArgs e)
        {
            SavedSearchCriteriaDisplayHelper ssch = SelectedSavedSearch;
            if (ssch != null)
            {
                SetDefault(ssch);
                // Disables Set as default now that this search is the default.
                UpdateSavedButtons();
            }
        }

        #endregion
    }
}
