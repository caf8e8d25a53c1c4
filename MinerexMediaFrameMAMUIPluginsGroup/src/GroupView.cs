using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.Group.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using SelriRen;

namespace Minerex.MediaFrame.MAMUIPlugins.Group
{
    using Group = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Groups.Group;

    /// <summary>
    /// Appearance and behavior of group view control
    /// </summary>
    [ComVisible(true)]
    [Guid("CE8841C7-C069-423a-A99F-6D337E599987")]
    [ProgId("MAMUIPlugins.GroupControl")]
    [ClassInterface(ClassInterfaceType.None)]
    public class GroupView :  MAMUIControl, IGroupControl, IMAMUIManagedMenuControl
    {
        /// <summary>
        /// buttons used in the controls caption
        /// </summary>
        enum ButtonType
        {
            Create,
            Refresh,
            Delete
        }

        #region Designer variables

        private System.ComponentModel.IContainer components = null;
        private GroupListView m_groupList;
        private CaptionBar m_captionBar;
        private System.Windows.Forms.ToolStripLabel m_captionText;
        private System.Windows.Forms.ToolStripButton m_captionRefresh;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
        private System.Windows.Forms.ToolStripButton m_captionCreate;
        private System.Windows.Forms.ToolStripButton m_captionDelete;

        #endregion

        #region Class variables

        /// <summary>
        /// Images used for showing group persistence and sharing.
        /// </summary>
        ImageList m_stateImages = null;

        /// <summary>
        /// Images used for buttons
        /// </summary>
        ImageList m_buttons = null;

        /// <summary>
        /// drag drop handler
        /// </summary>
        DropTarget m_dropHelper = null;

        /// <summary>
        /// Indicates that we're doing a drag (from or to this control).
        /// </summary>
        bool m_bDragging = false;

        /// <summary>
        /// last click position in screen coordinates. Used to detect 'click and hold'
        /// so  we can start dragging the group icon as MouseDown is not generated until we release the mouse button
        /// </summary>
        Point m_mouseDownPosition = new Point();

        #region delegates

        /// <summary>
        /// dispatcher to notify that the user has selected a new collection
        /// </summary>
        GroupSelectionChangedDelegate m_GroupSelectionChanged;

        GroupAddedEventHandler m_groupAddedDlgt = null;
        GroupRemovedEventHandler m_groupRemovedDlgt = null;
        GroupContentsChangedEventHandler m_groupChangedDlgt = null;
        GroupRenamedEventHandler m_groupRenamedDlgt = null;
        GroupPersistenceChangedEventHandler m_groupPersistenceChangedDlgt = null;

        #endregion

        #region handing multiple actions

        /// <summary>
        /// allows act on container for a logical collection
        /// </summary>
        LogicalAssetActionMenu m_logicalAssetActionMenu = null;

        /// <summary>
        /// actions for a physical collection
        /// </summary>
        PhysicalAssetActionMenu m_physicalAssetActionMenu = null;

        /// <summary>
        /// menu items for file item
        /// </summary>
        List<ToolStripItem> m_fileMenuItems = new List<ToolStripItem>();
        /// <summary>
        /// menu items for edit item
        /// </summary>
        List<ToolStripItem> m_editMenuItems = new List<ToolStripItem>();
        /// <summary>
        /// menu items for view item
        /// </summary>
        List<ToolStripItem> m_viewMenuItems = new List<ToolStripItem>();



        #endregion

        #endregion

        /// <summary>
        /// dispatcher to notify containers that the user has selected a new collection
        /// </summary>
        public event GroupSelectionChangedDelegate SelectionChanged
        {
            add
            {
                m_GroupSelectionChanged += value;
            }
            remove
            {
                m_GroupSelectionChanged -= value;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupView));
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_groupList = new GroupListView();
            this.m_captionBar = new CaptionBar();
            this.m_captionText = new System.Windows.Forms.ToolStripLabel();
            this.m_captionRefresh = new System.Windows.Forms.ToolStripButton();
            this.m_captionCreate = new System.Windows.Forms.ToolStripButton();
            this.m_captionDelete = new System.Windows.Forms.ToolStripButton();
            this.m_captionBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            this.m_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuStrip_Opening);
            // 
            // m_groupList
            // 
            this.m_groupList.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.m_groupList.AllowDrop = true;
            this.m_groupList.AutoArrange = false;
            this.m_groupList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_groupList.BackgroundImage")));
            this.m_groupList.ContextMenuStrip = this.m_contextMenuStrip;
            this.m_groupList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupList.HideSelection = false;
            this.m_groupList.LabelEdit = true;
            this.m_groupList.Location = new System.Drawing.Point(0, 25);
            this.m_groupList.MultiSelect = false;
            this.m_groupList.Name = "m_groupList";
            this.m_groupList.OwnerDraw = true;
            this.m_groupList.ShowItemToolTips = true;
            this.m_groupList.Size = new System.Drawing.Size(116, 144);
            this.m_groupList.TabIndex = 0;
            this.m_groupList.UseCompatibleStateImageBehavior = false;
            this.m_groupList.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.m_groupList_QueryContinueDrag);
            this.m_groupList.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_groupList_DragEnter);
            this.m_groupList.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_groupList_DragDrop);
            this.m_groupList.DragOver += new System.Windows.Forms.DragEventHandler(this.m_groupList_DragOver);
            this.m_groupList.SelectedIndexChanged += new System.EventHandler(this.m_groupList_SelectedIndexChanged);
            this.m_groupList.DragLeave += new System.EventHandler(this.m_groupList_DragLeave);
            this.m_groupList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.m_groupList_AfterLabelEdit);
            this.m_groupList.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.m_groupList_BeforeLabelEdit);
            this.m_groupList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_groupList_ItemDrag);
            this.m_groupList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_groupList_MouseDown);
            // 
            // m_captionBar
            // 
            this.m_captionBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_captionText,
            this.m_captionRefresh,
            this.m_captionCreate,
            this.m_captionDelete});
            this.m_captionBar.Location = new System.Drawing.Point(0, 0);
            this.m_captionBar.Name = "m_captionBar";
            this.m_captionBar.Size = new System.Drawing.Size(116, 25);
            this.m_captionBar.TabIndex = 1;
            this.m_captionBar.Tag = "";
            this.m_captionBar.Text = Properties.Resources.Label_Text_Collections;
            // 
            // m_captionText
            // 
            this.m_captionText.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.m_captionText.Name = "m_captionText";
            this.m_captionText.Size = new System.Drawing.Size(41, 22);
            this.m_captionText.Text = Properties.Resources.Label_Text_Collections;
            // 
            // m_captionRefresh
            // 
            this.m_captionRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_captionRefresh.Enabled = false;
            this.m_captionRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_captionRefresh.Name = "m_captionRefresh";
            this.m_captionRefresh.Size = new System.Drawing.Size(23, 22);
            this.m_captionRefresh.Text = Properties.Resources.Button_Text_Refresh_Collection;
            this.m_captionRefresh.Click += new System.EventHandler(this.Refresh);
            // 
            // m_captionCreate
            // 
            this.m_captionCreate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_captionCreate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_captionCreate.Name = "m_captionCreate";
            this.m_captionCreate.Size = new System.Drawing.Size(23, 4);
            this.m_captionCreate.Text = Properties.Resources.Button_Text_New_Collection;
            this.m_captionCreate.Click += new System.EventHandler(this.Create);
            // 
            // m_captionDelete
            // 
            this.m_captionDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_captionDelete.Enabled = false;
            this.m_captionDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_captionDelete.Name = "m_captionDelete";
            this.m_captionDelete.Size = new System.Drawing.Size(23, 4);
            this.m_captionDelete.Text = Properties.Resources.Button_Text_Delete_Collection;
            this.m_captionDelete.Click += new System.EventHandler(this.Delete);
            // 
            // GroupView
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupList);
            this.Controls.Add(this.m_captionBar);
            this.Name = "GroupView";
            this.Size = new System.Drawing.Size(116, 169);
            this.m_captionBar.ResumeLayout(false);
            this.m_captionBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Appearance of group view control
        /// </summary>
        public GroupView()
        {
            // The resource culture is set before InitializeComponent reads the resource strings.
            Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
            InitializeComponent();

            // since the designer keeps resetting these to blanj, fill them in here
            m_captionBar.Text = Properties.Resources.Label_Text_Collections;
            m_captionText.Text = Properties.Resources.Label_Text_Collections;
            m_captionRefresh.Text = Properties.Resources.Button_Text_Refresh_Collection;
            m_captionCreate.Text = Properties.Resources.Button_Text_New_Collection;
            m_captionDelete.Text = Properties.Resources.Button_Text_Delete_Collection;

            // setup images for the groups (models the states of persistence)
            m_stateImages = new ImageList();

            // 24bit is needed to get smooth colors when drawing scaled images
            m_stateImages.ColorDepth = ColorDepth.Depth24Bit;
            m_stateImages.ImageSize = new Size(16, 16);
            m_stateImages.TransparentColor = System.Drawing.Color.FromArgb(255, 0, 255);

            // The resources names are the (frustratingly) alphabetical order - not the names 
            // given to each frame as specified in the resx file
            m_stateImages.Images.AddStrip(Properties.Resources.States);

            // setup image for buttons
            m_buttons = new ImageList();

            // 24bit is needed to get smooth colors when drawing scaled images
            m_buttons.ColorDepth = ColorDepth.Depth24Bit;
            m_buttons.ImageSize = new Size(16, 16);

            // The resources names are the (frustratingly) alphabetical order - not the names 
            // given to each frame as specified in the resx file
            m_buttons.Images.AddStrip(Properties.Resources.Operations);

            // Setting this after AddStrip may not take effect for images already added, unlike the
            // state list, which sets it before.
            m_buttons.TransparentColor = System.Drawing.Color.FromArgb(255, 0, 255);


            // colors for notifications of selection change and new contents added
            GroupListView.getOverlayImage = new GroupListView.GetOverlayImage(GetOverlayImage);

            // images for animation
            m_captionRefresh.Image = m_buttons.Images[(int)ButtonType.Refresh];
            m_captionCreate.Image = m_buttons.Images[(int)ButtonType.Create];
            m_captionDelete.Image = m_buttons.Images[(int)ButtonType.Delete];

            // Drag and drop
            m_dropHelper = new DropTarget(m_groupList.Handle);

            // handle menu items
            m_fileMenuItems = new List<System.Windows.Forms.ToolStripItem>();
            m_editMenuItems = new List<System.Windows.Forms.ToolStripItem>();
            m_viewMenuItems = new List<System.Windows.Forms.ToolStripItem>();
        }

        #endregion

        #region MAM MMSA Control interface

        /// <summary>
        /// COM helper function
        /// Registers control with Component Object Model
        /// </summary>
        /// <param name="t">type of control to register</param>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        static new void ComRegister(Type t)
        {
            // Get the CLSID.
            string keyName = @"CLSID\" + t.GUID.ToString("B");

            // Open the CLSID entry in the registry.
            Microsoft.Win32.RegistryKey clsid = 
                Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyName, true);
            try
            {
                // Add the Control subkey.
                clsid.CreateSubKey("Control").Close();

                // Record the control's misc status flags.
                Microsoft.Win32.RegistryKey misc = clsid.CreateSubKey("MiscStatus");
                try
                {
                    // Fixed OLEMISC flag value written as the default value of MiscStatus.
                    misc.SetValue("", "131457");
                }
                finally
                {
                    if (misc != null) misc.Dispose();
                }

                // Record the control's Typelib id.
                Microsoft.Win32.RegistryKey typelib = clsid.CreateSubKey("TypeLib");
                try
                {
                    Guid libId = System.Runtime.InteropServices.Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    typelib.SetValue("", libId.ToString("B"));
                }
                finally
                {
                    if (typelib != null) typelib.Dispose();
                }

                // Record the control's version.
                Microsoft.Win32.RegistryKey version = clsid.CreateSubKey("Version");
                try
                {
                    Version ver = t.Assembly.GetName().Version;
                    string verStr = string.Format("{0}.{1}", ver.Major, ver.Minor);
                    // An assembly version of 0.0 is recorded as 1.0, since a zero version may be
                    // ignored by containers.
                    if(verStr == "0.0")
                    {
                        verStr = "1.0";
                    }
                    version.SetValue("", verStr);
                }
                finally
                {
                    if (version != null) version.Dispose();
                }
            }
            finally
            {
                // Close the CLSID.
                if (clsid != null) clsid.Dispose();
            }
        }

        /// <summary>
        /// Removes control from Component Object Model registry
        /// </summary>
        /// <param name="t">type of control to remove</param>
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        static new void ComUnregister(Type t)
        {
            // Get the CLSID.
            string keyName = @"CLSID\" + t.GUID.ToString("B");

            // Remove the subkey
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(keyName);
        }

        #endregion

        #region Group functions

        #region interface methods

        /// <summary>
        /// Application calls this interface function after the applications creates an instance of this user control. 
        /// </summary>
        public override void Initialize()
        {
            // Clear the list - get carried across if container re-opened
            m_groupList.Clear();

            // Note any images in the container for large
            m_groupList.LargeImageList = new ImageList();
            m_groupList.LargeImageList.ImageSize = new Size(32, 32);
            m_groupList.LargeImageList.ColorDepth = ColorDepth.Depth32Bit;

            // base class to get resource manager
            MAMUISharedResourceManager rm = MAMUISharedResourceManager.GetInstance();
            if (rm != null)
            {
                // logical folder represents logical collection
                System.Drawing.Icon smartIcon = rm.GetStandardIcon(MAMUISharedResourceManager.SharedIcons.Group_Logical_Asset);
                // system folder represents physical collection
                System.Drawing.Icon normalIcon = rm.GetStandardIcon(MAMUISharedResourceManager.SharedIcons.Group_Physical_Asset);

                m_groupList.LargeImageList.Images.Add(smartIcon);
                m_groupList.LargeImageList.Images.Add(normalIcon);
            }

            // We only want one of these or the keyboard shortcuts will fill
            // the list more than once
            m_logicalAssetActionMenu = new LogicalAssetActionMenu(false, false, false);
            m_physicalAssetActionMenu = new PhysicalAssetActionMenu(false, false, false);

            // late invocation
            // only used in one instance so keep it simple - saves on garbage collector too
            m_groupAddedDlgt = new GroupAddedEventHandler(InvokableGroupAdded);
            m_groupChangedDlgt = new GroupContentsChangedEventHandler(InvokableGroupContentsChanged);
            m_groupRemovedDlgt = new GroupRemovedEventHandler(InvokableGroupRemoved);
            m_groupRenamedDlgt = new GroupRenamedEventHandler(InvokableGroupRenamed);
            m_groupPersistenceChangedDlgt = new GroupPersistenceChangedEventHandler(InvokableGroupPersistenceChanged);

            // The handlers are subscribed before the existing groups are listed. A group added in
            // between may show twice.
            GroupsManager.GetInstance().OnGroupAdded += new GroupAddedEventHandler(GroupAdded);
            GroupsManager.GetInstance().OnGroupRemoved += new GroupRemovedEventHandler(GroupRemoved);
            GroupsManager.GetInstance().OnGroupContentsChanged += new GroupContentsChangedEventHandler(GroupContentsChanged);
            GroupsManager.GetInstance().OnGroupRenamed += new GroupRenamedEventHandler(GroupRenamed);
            GroupsManager.GetInstance().OnGroupPersistenceChanged += new GroupPersistenceChangedEventHandler(GroupPersistenceChanged);

            // Existing groups are loaded after Clear, so reopening the container does not
            // duplicate items.
            foreach (Group group in GroupsManager.GetInstance().Groups)
            {
                AddGroupToView(group);
            }
        }

        /// <summary>
        /// Called when application is about to shut down
        /// Required to release all resources that the container might be holding
        /// </summary>
        public override void Cleanup()
        {
            // Clear the group list
            m_groupList.Clear();

            // Stop listening out for group events
            GroupsManager.GetInstance().OnGroupAdded -= new GroupAddedEventHandler(GroupAdded);
            GroupsManager.GetInstance().OnGroupRemoved -= new GroupRemovedEventHandler(GroupRemoved);
            GroupsManager.GetInstance().OnGroupContentsChanged -= new GroupContentsChangedEventHandler(GroupContentsChanged);
            GroupsManager.GetInstance().OnGroupRenamed -= new GroupRenamedEventHandler(GroupRenamed);
            GroupsManager.GetInstance().OnGroupPersistenceChanged -= new GroupPersistenceChangedEventHandler(GroupPersistenceChanged);

        }

        #endregion

        /// <summary>
        /// get listview item bound to a group is
        /// </summary>
        /// <param name="grp">group whose view we want</param>
        /// <returns>listview item of that group</returns>
        private ListViewItem GetListViewItem(Group grp)
        {
            // compare as names
            foreach (ListViewItem lvi in m_groupList.Items)
            {
                // Matching is by name, so names must stay unique and lvi.Name must be kept in step
                // with grp.Name on rename.
                if (lvi.Name.Equals(grp.Name))
                {
                    return lvi;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a list of actions that can be done to 
        /// selected AssetInfo objects
        /// based on what the user has selected
        /// </summary>
        /// <param name="forDisplay">display is hotkey is not</param>
		private void GetContextMenuActions(bool forDisplay)
		{
            Cursor.Current = Cursors.WaitCursor;
            // The menu and all three host menu lists are rebuilt from scratch on each call, so
            // items never pile up across calls.
            this.m_contextMenuStrip.Items.Clear();
            m_fileMenuItems.Clear();
            m_editMenuItems.Clear();
            m_viewMenuItems.Clear();

            // create new Collection
            ToolStripMenuItem fileNew = new ToolStripMenuItem(Properties.Resources.Menu_Text_New_Collection,
                                                                m_buttons.Images[(int)ButtonType.Create], new EventHandler(Create));
            KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIShared.Actions.KeyboardShortcutManager.Command.New, fileNew);
            this.m_contextMenuStrip.Items.Add(fileNew);
            m_fileMenuItems.Add(fileNew);

            // group actions are only for a selected group
            if (m_groupList.SelectedItems.Count > 0)
            {
                // separator
                this.m_contextMenuStrip.Items.Add(new ToolStripSeparator());

                // refresh group (view) 
                ToolStripMenuItem viewRefresh = new ToolStripMenuItem(Properties.Resources.Menu_Text_Refresh_Collection,
                                                                    m_buttons.Images[(int)ButtonType.Refresh], new EventHandler(Refresh));
                KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIShared.Actions.KeyboardShortcutManager.Command.Refresh, viewRefresh);
                this.m_contextMenuStrip.Items.Add(viewRefresh);
                m_viewMenuItems.Add(viewRefresh);

                // rename collection
                ToolStripMenuItem editRename = new ToolStripMenuItem(Properties.Resources.Menu_Text_Rename_Collection,
                                                                     null, new EventHandler(Rename));
                KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIShared.Actions.KeyboardShortcutManager.Command.Rename, editRename);
                this.m_contextMenuStrip.Items.Add(editRename);
                m_editMenuItems.Add(editRename);

                // delete collection
                ToolStripMenuItem editDelete = new ToolStripMenuItem(Properties.Resources.Menu_Text_Delete_Collection,
                                                                m_buttons.Images[(int)ButtonType.Delete], new EventHandler(Delete));
                KeyboardShortcutManager.GetInstance().AssignShortcutToMenu(MAMUIShared.Actions.KeyboardShortcutManager.Command.Delete, editDelete);
                this.m_contextMenuStrip.Items.Add(editDelete);
                m_editMenuItems.Add(editDelete);

                // separator
                this.m_contextMenuStrip.Items.Add(new ToolStripSeparator());
                m_fileMenuItems.Add(new ToolStripSeparator());

                // toggle persistence
                ToolStripMenuItem fileSaved = new ToolStripMenuItem(Properties.Resources.Menu_Text_Saved,
                                                                    null, new EventHandler(TogglePersistence));
                // The Saved check is shown for both persisted levels. Shared also implies saved.
                if ((m_groupList.SelectedItems[0].Tag as Group).Level == Group.GroupLevel.Local ||
                    (m_groupList.SelectedItems[0].Tag as Group).Level == Group.GroupLevel.Global)
                {
                    fileSaved.Checked = true;
                }
                else
                {
                    fileSaved.Checked = false;
                }
                this.m_contextMenuStrip.Items.Add(fileSaved);
                m_fileMenuItems.Add(fileSaved);

                // toggle sharing
                ToolStripMenuItem fileShared = new ToolStripMenuItem(Properties.Resources.Menu_Text_Shared,
                                                                     null, new EventHandler(ToggleShared));
                // The Shared check is set only for PersistedAndShared.
                if ((m_groupList.SelectedItems[0].Tag as Group).Level == Group.GroupLevel.Global)
                {
                    fileShared.Checked = true;
                }
                else
                {
                    fileShared.Checked = false;
                }
                this.m_contextMenuStrip.Items.Add(fileShared);
                m_fileMenuItems.Add(fileShared);

                // act on container submenu
                // separator
                this.m_contextMenuStrip.Items.Add(new ToolStripSeparator());
                m_editMenuItems.Add(new ToolStripSeparator());

                // Anything that is not a PhysicalGroup is treated as a LogicalGroup. Another Group
                // subtype would give a null here.
                if (m_groupList.SelectedItems[0].Tag is PhysicalGroup)
                {
                    // Act on container - phyical group 
                    m_physicalAssetActionMenu.SetAssets((m_groupList.SelectedItems[0].Tag as PhysicalGroup).GetTypedDecodedContents());
                    ToolStripMenuItem actOn = new ToolStripMenuItem(Properties.Resources.Menu_Text_Act_On_Contents);
                    // forDisplay picks the items for the visible menu. Otherwise the shortcut-only
                    // items are used, so hotkeys work without opening the menu.
                    if (forDisplay)
                        actOn.DropDownItems.AddRange(m_physicalAssetActionMenu.ToolStripItems);
                    else
                        actOn.DropDownItems.AddRange(m_physicalAssetActionMenu.ToolStripItemsForKeyboardShortcuts);

                    // if we got nothing to act on - disable
                    if (actOn.DropDownItems.Count == 0)
                    {
                        actOn.Enabled = false;
                    }
                    this.m_contextMenuStrip.Items.Add(actOn);
                    m_editMenuItems.Add(actOn);
                }
                else
                {
                    m_logicalAssetActionMenu.SetAssets((m_groupList.SelectedItems[0].Tag as LogicalGroup).GetTypedDecodedContents());
                    ToolStripMenuItem actOn = new ToolStripMenuItem(Properties.Resources.Menu_Text_Act_On_Contents);
                    if (forDisplay)
                        actOn.DropDownItems.AddRange(m_logicalAssetActionMenu.ToolStripItems);
                    else
                        actOn.DropDownItems.AddRange(m_logicalAssetActionMenu.ToolStripItemsForKeyboardShortcuts);

                    // if we got nothing to act on - disable
                    if (actOn.DropDownItems.Count == 0)
                    {
                        actOn.Enabled = false;
                    }
                    this.m_contextMenuStrip.Items.Add(actOn);
                    m_editMenuItems.Add(actOn);
                }

            }

            // check all menu items for keyboards and remove if there are any duplicates
            MenuHelper.CheckShortcuts(this.m_contextMenuStrip.Items);

            Cursor.Current = Cursors.Default;
		}

        /// <summary>
        /// Used to give visual feedback on an new or changed group.
        /// </summary>
        /// <param name="grp">Group added to the view</param>
        private ListViewItem AddGroupToView(Group grp)
        {
            // Index 0 is the logical icon and 1 the physical icon, in the order Initialize adds
            // them to LargeImageList. If the resource manager is missing, the list is empty.
            int img = 0;
            if (grp is LogicalGroup)
            {
                img = 0;
            }
            else
            {
                img = 1;
            }

            m_groupList.BeginUpdate();
            ListViewItem lvi = new ListViewItem();
            lvi.Name = grp.Name;
            lvi.Text = grp.Name;
            lvi.ImageIndex = img;
            lvi.Tag = grp;

            m_groupList.Items.Add(lvi);
            m_groupList.EndUpdate();

            SetToolTipText(lvi);

            // Always keep the icons at the beginning of their alotted list grid square.
            m_groupList.PositionIcons();
            return lvi;
        }

        /// <summary>
        /// Set the tool tip text of a list view item given the group info.
        /// </summary>
        /// <param name="lvi">List view item for which we want to set tool tip text.</param>
        private void SetToolTipText(ListViewItem lvi)
        {
            if (lvi == null)
            {
                return;
            }

            string tt;

            String sPersistence = String.Empty;
            // Transient groups add no persistence line. Shared is checked first because it also
            // counts as saved.
            if ((lvi.Tag as Group).Level == Group.GroupLevel.Global)
            {
                //drawn as "saved, shared,   
                sPersistence = "\n" + Properties.Resources.Tip_Text_Saved_And_Shared;
            }
            else if ((lvi.Tag as Group).Level == Group.GroupLevel.Local)
            {
                //drawn as "saved, not shared"
                sPersistence = "\n" + Properties.Resources.Tip_Text_Saved;
            }

            // Tooltip example: "Clip A" followed by physical collection, then contains 3 items,
            // then saved.
            tt = "\"" + lvi.Text + "\"\n" +
                (lvi.Tag is PhysicalGroup ? Properties.Resources.Tip_Text_Physical_Collection + "\n" : Properties.Resources.Tip_Text_Logical_Collection + "\n") +
                Properties.Resources.Tip_Text_Contains + " " + (lvi.Tag as Group).CountItems().ToString() + " " + Properties.Resources.Tip_Text_Items + sPersistence;

            lvi.ToolTipText = tt;
        }

        /// <summary>
        /// Remove the given group from our user control's list view.
        /// </summary>
        /// <param name="grp">Group to remove from the view</param>
        private void RemoveGroupFromView(Group grp)
        {
            ListViewItem lvi = GetListViewItem(grp);
            if (lvi == null)
            {
                return;
            }

            // rebuilding the item list clears the selection
            // so we need to send a signal if it is (or was) selected so we can clear the fields and results
            bool needToClear = false;
            // The selection is checked before the removal, since removing the item clears it.
            // Listeners must then be told there is no selection.
            if ((m_groupList.SelectedItems.Count > 0) && (m_groupList.SelectedItems[0] == lvi))
            {
                needToClear = true;
            }

            // remove the item
            m_groupList.Items.Remove(lvi);
            m_groupList.PositionIcons();

            // refresh
            if (needToClear)
            {
                m_groupList.SelectedItems.Clear();
                NotifyNoSelection();
            }
        }

        private void RenameGroupInView(Group grp)
        {
            ListViewItem lvi = null;

            foreach (ListViewItem item in m_groupList.Items)
            {
                // This matches by reference, not by name, because when the event arrives the item
                // still holds the old name.
                if ((item.Tag as Group) == grp)
                {
                    lvi = item;
                    break;
                }
            }

            // check this is our group and it's not just the same name
            if (lvi == null || lvi.Text.Equals(grp.Name))
            {
                return;
            }

            lvi.Text = grp.Name;
            lvi.Name = grp.Name;
            SetToolTipText(lvi);
            m_groupList.PositionIcons();

            // A selected group is announced again so that listeners pick up the new name.
            if (m_groupList.SelectedItems.Count > 0 && m_groupList.SelectedItems[0] == lvi)
            {
                NotifySelectionChanged();
            }
        }

        /// <summary>
        /// Notify app for clear due to no selections
        /// </summary>
        private void NotifyNoSelection()
        {
            GroupSelectionChangedEventArgs gsce = new GroupSelectionChangedEventArgs("GroupView_GroupList", null, false, null);
            if (m_GroupSelectionChanged != null)
            {
                m_GroupSelectionChanged(this, gsce);
            }
        }

        /// <summary>
        /// get that notification out, selection changed/cleared, notify listeners.
        /// </summary>
        private void NotifySelectionChanged()
        {
            // notify container this has changed it's available menus
            NotifyMenuUpdate();

            // With no subscriber, the caption buttons are never enabled or disabled, and stay in
            // the state set by the designer.
            if (m_GroupSelectionChanged != null)
            {
                if (m_groupList.SelectedItems.Count == 0)
                {
                    m_captionRefresh.Enabled = false;
                    m_captionDelete.Enabled = false;
                    return;
                }
                else
                {
                    m_captionRefresh.Enabled = true;
                    m_captionDelete.Enabled = true;
                }

                GroupSelectionChangedEventArgs gsce;
                ListViewItem lvi = m_groupList.SelectedItems[0];
                // The wait cursor covers GetDecodedContents, which may be slow for large groups.
                Cursor.Current = Cursors.WaitCursor;
                gsce = new GroupSelectionChangedEventArgs("GroupView_GroupList",
                    lvi.Text, (lvi.Tag is PhysicalGroup), (lvi.Tag as Group).GetDecodedContents());
                Cursor.Current = Cursors.Default;
                m_GroupSelectionChanged(this, gsce);
            }
        }

        /// <summary>
        /// add a new group to group view
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event info</param>
        private void InvokableGroupAdded(object sender, GroupChangedEventArgs e)
        {
            AddGroupToView(e.GroupChanged);
        }

        /// <summary>
        /// add a new group to group view
        /// check where to call is on the correct thread
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event info</param>
        private void GroupAdded(object sender, GroupChangedEventArgs e)
        {
            // Manager events can arrive on other threads. Invoke runs the handler synchronously on
            // the UI thread, and it throws if the control handle has not been created.
            Invoke(m_groupAddedDlgt, new object[] { sender, e });
        }

        /// <summary>
        /// remove a group from view
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        void InvokableGroupRemoved(object sender, GroupChangedEventArgs e)
        {
            RemoveGroupFromView(e.GroupChanged);
        }

        /// <summary>
        /// remove a group from view
        /// check where to call is on the correct thread
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event info</param>
        void GroupRemoved(object sender, GroupChangedEventArgs e)
        {
            Invoke(m_groupRemovedDlgt, new object[] { sender, e });
        }

        /// <summary>
        /// update view when group changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event info</param>
        void InvokableGroupContentsChanged(object sender, GroupChangedEventArgs e)
        {
            // When nothing is selected, tooltips are not refreshed either, so item counts in
            // tooltips can go stale until something is selected.
            if (m_groupList.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem lvi = GetListViewItem(e.GroupChanged);
            if (lvi != null)
            {
                SetToolTipText(lvi);
            }

            // the updated group may now be our currently open group
            // Behaviour expectations of the Metadata Display and search result list require us to give 
            // them a shot in the arm that prompts them to refresh.
            if ((m_groupList.SelectedItems[0].Tag as Group) == e.GroupChanged)
            {
                NotifySelectionChanged();
            }
        }

        /// <summary>
        /// cross threading wrapper
        /// update view when group changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event info</param>
        void GroupContentsChanged(object sender, GroupChangedEventArgs e)
        {
            Invoke(m_groupChangedDlgt, new object[] { sender, e });
        }

        /// <summary>
        /// Update item on view when group name changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event info</param>
        void InvokableGroupRenamed(object sender, GroupRenamedEventArgs e)
        {
            RenameGroupInView(e.GroupChanged);
        }

        /// <summary>
        /// Update item on view when group name changes
        /// cross threading wrapper
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event info</param>
        void GroupRenamed(object sender, GroupRenamedEventArgs e)
        {
            Invoke(m_groupRenamedDlgt, new object[] { sender, e });
        }

        /// <summary>
        /// update view to show group persistence change
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event info</param>
        void InvokableGroupPersistenceChanged(object sender, GroupChangedEventArgs e)
        {
            ListViewItem lvi = GetListViewItem(e.GroupChanged);
            if (lvi != null)
            {
                SetToolTipText(lvi);
            }

            // repaint the entire group list control to show the state change(s).
            m_groupList.Invalidate();
        }

        /// <summary>
        /// update view to show group persistence change
        /// wrapper to invoke on a different thread
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event info</param>
        void GroupPersistenceChanged(object sender, GroupChangedEventArgs e)
        {
            Invoke(m_groupPersistenceChangedDlgt, new object[] { sender, e });
        }


        #region GroupListView overlays

        /// <summary>
        /// Returns the image that should be overlaid on the given list view item (CMPOS-28975).
        /// </summary>
        /// <param name="lvi">List view item needing the image that indicates persistence.</param>
        /// <returns>The persistence indicator image</returns>
        Image GetOverlayImage(ListViewItem lvi)
        {
            // Items without a Group tag get no overlay.
            if (lvi.Tag == null || !(lvi.Tag is Group))
            {
                return null;
            }

            // Image index order in the States strip: 0 is transient, 1 is saved, and 2 is shared,
            // which is also the fallback for any other level.
            if ((lvi.Tag as Group).Level == Group.GroupLevel.Transient)
            {
                return m_stateImages.Images[0];
            }

            if ((lvi.Tag as Group).Level == Group.GroupLevel.Local)
            {
                return m_stateImages.Images[1];
            }

            return m_stateImages.Images[2];
        }

        #endregion

        #region Group menu and button commands

        private void Refresh(object sender, EventArgs e)
        {
            // This guards on the subscriber, not the selection. With no selected item,
            // SelectedItems[0] throws.
            if (m_GroupSelectionChanged == null)
            {
                return; // nothing to refresh 
            }

            GroupsManager.GetInstance().Refresh(m_groupList.SelectedItems[0].Tag as Group);
        }

        private void Create(object sender, EventArgs e)
        {
            GroupsManager.GetInstance().AddNewGroup(true, false);
        }

        private void Delete(object sender, EventArgs e)
        {
            if (m_groupList.SelectedItems.Count == 0)
            {
                return;
            }

            GroupsManager.GetInstance().RemoveGroup(m_groupList.SelectedItems[0].Tag as Group);
        }

        private void Rename(object sender, EventArgs e)
        {
            if (m_groupList.SelectedItems.Count == 0)
            {
                return;
            }

            // Initiate Edit later .... leave controls active ....
            m_groupList.SelectedItems[0].BeginEdit();
        }

        private void TogglePersistence(object sender, EventArgs e)
        {
            if (m_groupList.SelectedItems.Count == 0)
            {
                return;
            }

            if ((m_groupList.SelectedItems[0].Tag as Group).Level == Group.GroupLevel.Local ||
                (m_groupList.SelectedItems[0].Tag as Group).Level == Group.GroupLevel.Global)
            {

                // The first argument is persisted and the second is shared. Unsaving also drops
                // sharing.
                GroupsManager.GetInstance().SetPersistence(m_groupList.SelectedItems[0].Tag as Group, false, false);
            }
            else
            {
                GroupsManager.GetInstance().SetPersistence(m_groupList.SelectedItems[0].Tag as Group, true, false);
            }
        }

        private void ToggleShared(object sender, EventArgs e)
        {
            if (m_groupList.SelectedItems.Count == 0)
            {
                return;
            }

            if ((m_groupList.SelectedItems[0].Tag as Group).Level == Group.GroupLevel.Global)
            {
                // Unshare!
                GroupsManager.GetInstance().SetPersistence(m_groupList.SelectedItems[0].Tag as Group, true, false);
            }
            else
            {
                // Share!
                GroupsManager.GetInstance().SetPersistence(m_groupList.SelectedItems[0].Tag as Group, true, true);
            }
        }

        #endregion

        #region Click, Selection-Changed, Drag, and Drop events

        private void m_groupList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The menu is rebuilt for shortcuts before listeners are notified.
            // NotifySelectionChanged also asks the host to refresh its menus.
            GetContextMenuActions(false);
            NotifySelectionChanged();
        }

        /// <summary>
        /// In order to give us an opportunity to set up the actions
        /// that are available based on what the user has currently
        /// selected
        /// </summary>
        /// <param name="sender">object requesting the event</param>
        /// <param name="e">arguments for the event</param>
        private void m_contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // allways need to set up the menu opitons or we can't do menu maping in VisStudio'
            GetContextMenuActions(true);
            e.Cancel = false;
        }

        private void m_groupList_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // The context menu is disabled during a label edit and enabled again in
            // AfterLabelEdit, including when the edit is cancelled.
            m_contextMenuStrip.Enabled = false;
        }

        private void m_groupList_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            m_contextMenuStrip.Enabled = true;

            // Sanity check
            if (e.Label == null || e.Label.Length == 0 || m_groupList.Items[e.Item].Text.Equals(e.Label))
            {
                e.CancelEdit = true;
                return;
            }

            // Still want label editing to be handled consistently.... Check for existing label.
            if (m_groupList.Items.Find(e.Label, false).GetLength(0) != 0)
            {
                MessageBox.Show(this, string.Format(Properties.Resources.Error_Text_Unable_To_Rename, e.Label),
                    Properties.Resources.Error_Text_Unable_To_Rename_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Cancel the label edit action, causing it to 'snap back'.
                e.CancelEdit = true;
                return;
            }
            // The view itself does not change the text here. The manager's rename event later
            // updates the item through RenameGroupInView.
            GroupsManager.GetInstance().RenameGroup(m_groupList.Items[e.Item].Tag as Group, e.Label);
        }



        private void m_groupList_DragDrop(object sender, DragEventArgs e)
        {
            //Convert the screen coordinates into the client coordinates of the source list view
            Point srcClientPt = m_groupList.PointToClient(new Point(e.X, e.Y));

            //Check to see if the mouse is over an item!
            ListViewHitTestInfo info = m_groupList.HitTest(srcClientPt);

            object[] v = null;
            // The drop helper gets a point that is already client-relative converted again with
            // PointToClient, so it receives a different point from the one used for the hit test
            // above.
            m_dropHelper.Drop(m_groupList.PointToClient(srcClientPt), e.Effect, e.Data);
            // The formats are tried in the same order the drag source fills them. The first one
            // present wins, so a group dragged with both URIs and AssetInfos adds AssetInfos.
            if (e.Data.GetDataPresent(typeof(AssetInfo[])))
            {
                v = e.Data.GetData(typeof(AssetInfo[])) as object[];
            }
            else if (e.Data.GetDataPresent(typeof(LogicalAsset[])))
            {
                v = e.Data.GetData(typeof(LogicalAsset[])) as object[];
            }
            else if (e.Data.GetDataPresent(typeof(URI[])))
            {
                v = e.Data.GetData(typeof(URI[])) as object[];
            }

            // A drop on empty space makes a new group from the content. A drop on an item adds to
            // that group. Unknown formats leave v null and nothing changes.
            if (info.Item == null)
            {
                // Create a new group
                if (v != null)
                {
                    GroupsManager.GetInstance().AddToNewGroup(v);
                }
            }
            else
            {
                Group g = info.Item.Tag as Group;
                if (v != null)
                {
                    GroupsManager.GetInstance().AddContent(g, v);
                }

                // Reset highlight
                m_groupList.SetDropHighlight(null);
                m_groupList.RestoreSelectionHighlight();
            }
        }

        private void m_groupList_DragEnter(object sender, DragEventArgs e)
        {
            // This rejects the control's own drag. The drop helper still gets DragEnter so its
            // drag image keeps being shown.
            if (m_bDragging)
            {
                e.Effect = DragDropEffects.None;
                m_dropHelper.DragEnter(PointToClient(new Point(e.X, e.Y)), e.Effect, e.Data);
            }
            else
            {
                m_groupList.HideSelectionHighlight();
                if (e.Data.GetDataPresent(typeof(URI[])) ||
                e.Data.GetDataPresent(typeof(AssetInfo[])) ||
                e.Data.GetDataPresent(typeof(LogicalAsset[])))
                {
                    e.Effect = MAMUIPlugins.MAMUIShared.Helpers.DropHelper.GetDropAction(e);
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }

                m_dropHelper.DragEnter(PointToClient(new Point(e.X, e.Y)), e.Effect, e.Data);
            }
        }

        private void m_groupList_DragLeave(object sender, EventArgs e)
        {
            // Clean up highlight
            m_groupList.SetDropHighlight(null);
            m_groupList.RestoreSelectionHighlight();
            m_dropHelper.DragLeave();
        }

        private void m_groupList_DragOver(object sender, DragEventArgs e)
        {
            Point srcClientPt = m_groupList.PointToClient(new Point(e.X, e.Y));
            // m_bDragging is set only while this control is the drag source, so a group can never
            // be dropped onto this view, not even onto itself.
            if (m_bDragging)
            {
                e.Effect = DragDropEffects.None;
                m_dropHelper.DragOver(srcClientPt, e.Effect);
            }
            else
            {
                //Check to see if the mouse is over an item!
                ListViewHitTestInfo info = m_groupList.HitTest(srcClientPt);

                // Scroll when the mouse pointer is near the edge of the view.
                bool isScrolling = false;
                if (m_groupList.HorizontalLayout)
                {
                    // A 5 pixel band at each edge starts scrolling. For example, with a client
                    // width of 116, an X below 5 scrolls left and an X above 111 scrolls right.
                    if (srcClientPt.X < 5)
                    {
                        DragScroll(false, true);
                        isScrolling = true;
                    }
                    else if (srcClientPt.X > m_groupList.ClientSize.Width - 5)
                    {
                        DragScroll(false, false);
                        isScrolling = true;
                    }
                }
                else
                {
                    if (srcClientPt.Y < 5)
                    {
                        DragScroll(true, true);
                        isScrolling = true;
                    }
                    else if (srcClientPt.Y > m_groupList.ClientSize.Height - 5)
                    {
                        DragScroll(true, false);
                        isScrolling = true;
                    }
                }
                // While scrolling, the Scroll effect is returned before the drop filter runs, and
                // the drop helper gets no DragOver call for this event.
                if (isScrolling)
                {
                    e.Effect = DragDropEffects.Scroll;
                    return;
                }

                // Compare the types of things being dragged with the type of things the 
                // group handles in order to limit drops to acceptable types.
                bool canDrop = false;
                // Dropping on empty background creates a physical or logical collection. URIs are
                // refused if any of them is metadata, a container or a device.
                if (info.Item == null)
                {
                    // We're going to create a group .. filter working on the background view.
                    if (e.Data.GetDataPresent(typeof(URI[])))
                    {
                        canDrop = true;

                        URI[] uris = e.Data.GetData(typeof(URI[])) as URI[];
                        foreach (URI u in uris)
                        {
                            // Null entries are skipped and do not affect the result. An array of
                            // only nulls is accepted.
                            if (u == null)
                            {
                                continue;
                            }

                            if (u.RegisteredType.Category == "metadata" || u.RegisteredType.Category == "container" || u.RegisteredType.Category == "device")
                            {
                                canDrop = false;
                                break;
                            }
                        }
                    }
                    else if (e.Data.GetDataPresent(typeof(AssetInfo[])) ||
                             e.Data.GetDataPresent(typeof(LogicalAsset[])))
                    {
                        canDrop = true;
                    }
                }
                else if (info.Item.Tag is PhysicalGroup)
                {
                    // Filter out xml files.
                    if (e.Data.GetDataPresent(typeof(URI[])))
                    {
                        canDrop = true;

                        URI[] uris = e.Data.GetData(typeof(URI[])) as URI[];
                        foreach (URI u in uris)
                        {
                            if (u == null)
                            {
                                continue;
                            }

                            if (u.RegisteredType.Category == "metadata" || u.RegisteredType.Category == "container" || u.RegisteredType.Category == "device")
                            {
                                canDrop = false;
                                break;
                            }
                        }
                    }
                    else if (e.Data.GetDataPresent(typeof(AssetInfo[])))
                    {
                        canDrop = true;
                    }
                }
                else if (info.Item.Tag is LogicalGroup)
                {
                    // Filter out asset URIs including depreciating container.
                    if (e.Data.GetDataPresent(typeof(URI[])))
                    {
                        canDrop = true;
                        URI[] uris = e.Data.GetData(typeof(URI[])) as URI[];
                        foreach (URI u in uris)
                        {
                            if (u == null)
                            {
                                continue;
                            }

                            if (u.RegisteredType.Category != "metadata")
                            {
                                canDrop = false;
                                break;
                            }
                        }
                    }
                    else if (e.Data.GetDataPresent(typeof(LogicalAsset[])))
                    {
                        canDrop = true;
                    }
                }

                if (canDrop)
                {
                    m_groupList.SetDropHighlight(info.Item);
                    e.Effect = MAMUIShared.Helpers.DropHelper.GetDropAction(e);
                }
                else
                {
                    m_groupList.SetDropHighlight(null);
                    e.Effect = DragDropEffects.None;
                }

                m_dropHelper.DragOver(srcClientPt, e.Effect);
            }
        }

        private void DragScroll(bool vertical, bool dir)
        {
            // 0x115 is WM_VSCROLL and 0x114 is WM_HSCROLL. A wParam of 0 scrolls one line up or
            // left and 1 scrolls one line down or right, so dir true means toward the start.
            SendMessage(m_groupList.Handle, vertical ? 0x115 : 0x114, dir ? 0 : 1, 0);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

        private void m_groupList_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
        }

        private void m_groupList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ListViewItem srcItem = e.Item as ListViewItem;

            // Make (Drag) duplcate copy data object and cursor image to represent the copy data structure.
            ExtendedDataObject dataObject;
            Bitmap dragImage;
            MakeCopyDragDataObject(srcItem, out dataObject, out dragImage);

            if (dataObject != null && dragImage != null)
            {
                // The flag stays set for the whole DoDragDrop call, which blocks until the drop
                // ends. DragEnter and DragOver see it and refuse drops onto this view.
                m_bDragging = true;

                // Compute graphic drag image offset, to show drag image under the cursor
                // (and not directly under the drag image's top and left edges).
                Point remPoint = m_groupList.PointToClient(m_mouseDownPosition);
                remPoint.X -= srcItem.Bounds.Left;
                remPoint.Y -= srcItem.Bounds.Top;

                // Initiate Drag & Drop
                DragSource.DoDragDrop(dataObject, this, DragDropEffects.All, remPoint, dragImage.GetHbitmap(), Color.FromArgb(254, 254, 254));

                m_bDragging = false;
            }
        }

        private void MakeCopyDragDataObject(ListViewItem srcItem, out ExtendedDataObject dataObject, out System.Drawing.Bitmap dragImage)
        {
            dataObject = new ExtendedDataObject();
            dataObject.SetData(DataFormats.Text, srcItem.Name);
            // add all of the selected's URIs as something an AssetInfo aware control may appreciate
            dataObject.SetData(typeof(URI[]), (srcItem.Tag as Group).GetSymbolicContents());

            if (srcItem.Tag is PhysicalGroup)
            {
                dataObject.SetData(typeof(AssetInfo[]), (srcItem.Tag as PhysicalGroup).GetTypedDecodedContents());
            }
            else if (srcItem.Tag is LogicalGroup)
            {
                dataObject.SetData(typeof(LogicalAsset[]), (srcItem.Tag as Group).GetDecodedContents());
            }

            // Create drag image that looks like our list view item.
            Graphics gSrc = m_groupList.CreateGraphics();
            Rectangle srcBounds = srcItem.GetBounds(ItemBoundsPortion.Entire);

            Bitmap bSrc = new Bitmap(srcBounds.Width, srcBounds.Height, gSrc);
            gSrc.Dispose();

            Graphics gbSrc = Graphics.FromImage(bSrc);

            // Fill with drag image mask color (transparent).
            System.Drawing.SolidBrush dragImageMaskColorBrush = new SolidBrush(Color.FromArgb(254, 254, 254));
            // The mask color 254,254,254 must match the transparent color passed to
            // DragSource.DoDragDrop, or the background around the item shows up in the drag image.
            gbSrc.FillRectangle(dragImageMaskColorBrush, 0, 0, bSrc.Width, bSrc.Height);
            dragImageMaskColorBrush.Dispose();

            // Paint source list view item.
            if (gbSrc != null)
            {
                m_groupList.DrawItemIntoGfx(gbSrc, srcItem, new Point(0, 0), GroupListView.DrawItemState.Default);

                dragImage = bSrc;
                gbSrc.Dispose();
            }
            else
            {
                dragImage = null;
            }
        }

        private void m_groupList_MouseDown(object sender, MouseEventArgs e)
        {
            // Stored in screen coordinates. ItemDrag later converts it back to find the grab
            // offset.
            m_mouseDownPosition = m_groupList.PointToScreen(e.Location);
        }
        #endregion

        #endregion

        #region IMAMUIManagedMenuControl Members

        public override MenuGroups GetAvailableMenuGroups()
        {
            // With no selection, only File holds items (New Collection).
            if (this.m_groupList.SelectedItems.Count == 0)
                return MenuGroups.File;
            else
                return MenuGroups.All;

        }

        public override System.Windows.Forms.ToolStripItem[] GetMenuItems(MenuGroups groups)
        {
            // This rebuilds the items in display form. The same instances also go into the context
            // menu, so a ToolStripItem may be moved between owners.
            GetContextMenuActions(true);
            // assemble the kids
            List<ToolStripItem> newItems = new List<ToolStripItem>();

            if ((groups & MenuGroups.File) == MenuGroups.File)
            {
                foreach (ToolStripItem ti in m_fileMenuItems)
                {
                    newItems.Add(ti);
                }
            }
            if ((groups & MenuGroups.Edit) == MenuGroups.Edit)
            {
                foreach (ToolStripItem ti in m_editMenuItems)
                {
                    newItems.Add(ti);
                }
            }
            if ((groups & MenuGroups.View) == MenuGroups.View)
            {
                foreach (ToolStripItem ti in m_viewMenuItems)
                {
                    newItems.Add(ti);
                }
            }


            return newItems.ToArray();
        }

        #endregion
    }
}
