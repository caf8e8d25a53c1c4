/*
 * A user control that shows the user and shared settings as two trees, each node holding its
 * Setting, and puts the selected node's Value into the matching XML viewer. Init must be called to
 * load the trees; the constructor does not. Delete removes the selected user setting from
 * SettingsService and from the tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Minerex.NewsBrowse.SettingsManager.Proxy;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    public partial class SettingsViewer : UserControl
    {
        public SettingsViewer()
        {
            InitializeComponent();

            DoubleBuffered = true;
        }

        /// <summary>
        /// Recurses through SubSettings; each node's text is the setting's Key, and its Tag keeps
        /// the Setting for the AfterSelect handlers to read.
        /// </summary>
        private TreeNode BuildTree(Setting s)
        {
            TreeNode res = new TreeNode(s.Key);
            res.Tag = s;

            foreach(Setting ss in s.SubSettings)
            {
                TreeNode n = BuildTree(ss);
                res.Nodes.Add(n);
            }

            return res;
        }

        private void FillSettings()
        {
            // An empty key fetches the root setting; the flag is false for the user tree and true
            // for the shared tree.
            Setting userSettings = SettingsService.GetInstance().GetSetting("", false);
            Setting globalSettings = SettingsService.GetInstance().GetSetting("", true);

            userSettingsTree.Nodes.Clear();
            globalSettingsTree.Nodes.Clear();

            if(userSettings != null)
            {
                TreeNode userNode = BuildTree(userSettings);

                userSettingsTree.Nodes.Add(userNode);
                userSettingsTree.ExpandAll();

                // Selecting the root raises AfterSelect, so the viewer shows the root's value at
                // once.
                userSettingsTree.SelectedNode = userNode;
            }

            if(globalSettings != null)
            {
                TreeNode globalNode = BuildTree(globalSettings);

                globalSettingsTree.Nodes.Add(globalNode);
                globalSettingsTree.ExpandAll();

                globalSettingsTree.SelectedNode = globalNode;
            }
        }

        public void Init()
        {
            FillSettings();
        }

        private void userSettingsTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selNode = userSettingsTree.SelectedNode;

            if(selNode == null)
            {
                deleteBtn.Enabled = false;
                return;
            }

            // Only child nodes can be deleted; the root node keeps the button disabled.
            deleteBtn.Enabled = selNode.Parent != null;

            Setting s = selNode.Tag as Setting;
            userXmlViewer.XML = s.Value;
        }

        private void globalSettingsTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selNode = globalSettingsTree.SelectedNode;

            if(selNode == null)
            {
                return;
            }

            Setting s = selNode.Tag as Setting;
            globalXmlViewer.XML = s.Value;
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            TreeNode selNode = userSettingsTree.SelectedNode;

            if(selNode == null)
            {
                return;
            }

            // FullPath joins node texts with the ":" separator set on the tree, e.g. root "ROOT",
            // child "A", grandchild "B" gives "ROOT:A:B".
            string key = selNode.FullPath;

            if(String.IsNullOrEmpty(key))
            {
                return;
            }

            if(MessageBox.Show(Properties.Resources.Delete_Setting_Text, Properties.Resources.Delete_Setting_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Strips the root prefix, so "ROOT:A:B" becomes the key "A:B" passed to Remove.
            key = key.Replace("ROOT:", "");

            SettingsService.GetInstance().Remove(key, false);

            TreeNode parent = selNode.Parent;

            // Only the removed node leaves the tree; the rest is not reloaded.
            if(parent != null)
            {
                parent.Nodes.Remove(selNode);
            }
        }
    }
}
