/*
 * A COM-visible WinForms user control that places a search panel and an asset list side by side in
 * a split container. It routes search events into two named result lists in the asset list, and
 * re-raises the asset list's activation events to outside subscribers. Initialize must be called
 * after construction: it subscribes the handlers and creates the "physicalSearch" and
 * "logicalSearch" lists. Cleanup detaches the same handlers. BeginSearch and EndSearch bracket an
 * asynchronous add to the list that matches the search kind, and query results are appended to
 * that list in between. Static registration functions write and remove the CLSID registry entries
 * that let hosts treat the control as a visual ActiveX control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Microsoft.Win32;
using Minerex.MediaFrame.MAMUIPlugins.Search;
using Minerex.MediaFrame.MAMUIPlugins.AssetList;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

namespace Minerex.MediaFrame.MAMUIPlugins.SearchAndAssetList
{
    /// <summary>
    /// The fixed Guid is the CLSID that ComRegister and ComUnregister build their registry key
    /// from. ClassInterfaceType.None hides the class interface, so COM clients see only the
    /// declared interfaces, and ComSourceInterfaces exposes ISearchAndAssetListEvents as the COM
    /// event source.
    /// </summary>
    [
        Guid("5771B969-9883-424d-ABB9-233C943BF2F3"),
        ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        ProgId("MAMUIPlugins.SearchAndAssetList"),
        ComSourceInterfaces(typeof(ISearchAndAssetListEvents))
    ]
    public class SearchAndAssetListView : UserControl, ISearchAndAssetList
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Panel1 holds the search control and Panel2 holds the asset list, both docked to fill
        /// their panel.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Minerex.MediaFrame.MAMUIPlugins.Search.SearchControl m_search;
        private Minerex.MediaFrame.MAMUIPlugins.AssetList.AssetListView m_assetList;

        #region Events

        /// <summary>
        /// These stay null until someone subscribes, so the forwarding handlers below check before
        /// invoking.
        /// </summary>
        public event AssetsActivatedAsXMLEventHandler AssetsActivatedAsXML;
        public event AssetsActivatedEventHandler AssetsActivated;

        #endregion
        
        #region Construction, Initialization, and Cleanup

        public SearchAndAssetListView()
		{
            InitializeComponent();
		}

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_search = new Minerex.MediaFrame.MAMUIPlugins.Search.SearchControl();
            this.m_assetList = new Minerex.MediaFrame.MAMUIPlugins.AssetList.AssetListView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_search);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_assetList);
            this.splitContainer1.Size = new System.Drawing.Size(970, 442);
            this.splitContainer1.SplitterDistance = 323;
            this.splitContainer1.TabIndex = 0;
            // 
            // m_search
            // 
            this.m_search.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_search.Location = new System.Drawing.Point(0, 0);
            this.m_search.Name = "m_search";
            this.m_search.Size = new System.Drawing.Size(323, 442);
            this.m_search.TabIndex = 0;
            // 
            // m_assetList
            // 
            this.m_assetList.CurrentList = "";
            this.m_assetList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_assetList.Location = new System.Drawing.Point(0, 0);
            this.m_assetList.Name = "m_assetList";
            this.m_assetList.Size = new System.Drawing.Size(643, 442);
            this.m_assetList.TabIndex = 0;
            // 
            // SearchAndAssetListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SearchAndAssetListView";
            this.Size = new System.Drawing.Size(970, 442);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        [ComVisible(true)]
        public Initialize_Result Initialize()
		{
            // The result is a flag value: a missing search view ORs in an error flag, but
            // initialization of the asset list still proceeds and the method still returns
            // normally.
            Initialize_Result result = Initialize_Result.Success;

            if (null != m_assetList)
            {
                m_assetList.Initialize();
                m_assetList.OnAssetsActivatedAsXML += new Minerex.MediaFrame.MAMUIPlugins.AssetList.AssetsActivatedAsXMLEventHandler(m_assetList_OnAssetsActivatedAsXML);
                m_assetList.OnAssetsActivated += new Minerex.MediaFrame.MAMUIPlugins.AssetList.AssetsActivatedEventHandler(m_assetList_OnAssetsActivated);
            }
            if (null == m_search)
            {
                result |= Initialize_Result.Error_NoSearchView;
            }
            else
            {
                m_search.Initialize();
                m_search.LogicalAssetQueryCompleted += new LogicalAssetQueryCompletedHandler(m_search_LogicalAssetQueryCompleted);
                m_search.PhysicalAssetQueryResult += new PhysicalAssetQueryResultHandler(m_search_PhysicalAssetQueryResult);
                m_search.BeginSearch += new BeginSearchHandler(m_search_BeginSearch);
                m_search.EndSearch += new EndSearchHandler(m_search_EndSearch);

                if (null != m_assetList)
                {
                    // Both lists share the same display text from resources and differ only by
                    // key, the boolean argument and AssetListType. The keys must match the
                    // literals used in the search event handlers below, or results go to a list
                    // that does not exist.
                    m_assetList.AddList("physicalSearch", Properties.Resources.Asset_List_Text_Search_Results, true,
                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetListType.Physical);
                    m_assetList.AddList("logicalSearch", Properties.Resources.Asset_List_Text_Search_Results, false,
                        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.AssetListType.Logical);
                }
            }
            // Makes the logical results list the visible one at start. BeginSearch later switches
            // the view when a search of the other kind starts.
            m_assetList.CurrentList = "logicalSearch";
            return result;
        }

        [ComVisible(true)]
        public void Cleanup()
        {
            if (null != m_assetList)
            {
                // Removal with a fresh delegate instance works because delegate equality compares
                // target and method. These lines therefore detach exactly the handlers Initialize
                // attached, and are harmless if Initialize never ran.
                m_assetList.OnAssetsActivatedAsXML -= new Minerex.MediaFrame.MAMUIPlugins.AssetList.AssetsActivatedAsXMLEventHandler(m_assetList_OnAssetsActivatedAsXML);
                m_assetList.OnAssetsActivated -= new Minerex.MediaFrame.MAMUIPlugins.AssetList.AssetsActivatedEventHandler(m_assetList_OnAssetsActivated);
                m_assetList.Cleanup();
            }
            if (null != m_search)
            {
                m_search.LogicalAssetQueryCompleted -= new LogicalAssetQueryCompletedHandler(m_search_LogicalAssetQueryCompleted);
                m_search.PhysicalAssetQueryResult -= new PhysicalAssetQueryResultHandler(m_search_PhysicalAssetQueryResult);
                m_search.BeginSearch -= new BeginSearchHandler(m_search_BeginSearch);
                m_search.EndSearch -= new EndSearchHandler(m_search_EndSearch);
                m_search.Cleanup();
            }
        }

        [ComRegisterFunction]
        private static void ComRegister(Type t)
        {
            // Format "B" wraps the GUID in braces, giving for example
            // CLSID\{5771B969-9883-424d-ABB9-233C943BF2F3}. OpenSubKey expects that key to exist
            // already from the normal COM registration.
            string keyName = "CLSID\\" + t.GUID.ToString("B");

            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true))
            {
                // Adding a Control subkey will allow the control to be recognized as a visual control instead of just an ActiveX control.
                using (RegistryKey subkey = key.CreateSubKey("Control"))
                {
                }

                using (RegistryKey subkey = key.CreateSubKey("MiscStatus"))
                {
                    subkey.SetValue("", "131457");
                }

                using (RegistryKey subkey = key.CreateSubKey("TypeLib"))
                {
                    // Links the CLSID to the type library generated for this assembly, so hosts
                    // can find the interface and event definitions.
                    Guid typeLibGuid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    subkey.SetValue("", typeLibGuid.ToString("B"));
                }

                using (RegistryKey subkey = key.CreateSubKey("Version"))
                {
                    Version version = t.Assembly.GetName().Version;
                    string v = string.Format("{0}.{1}", version.Major, version.Minor);
                    if (("0.0" == v))
                    {
                        v = "1.0";
                    }
                    subkey.SetValue("", v);
                }
            }
        }

        [ComUnregisterFunction]
        private static void ComUnregister(Type t)
        {
            string keyName = "CLSID\\" + t.GUID.ToString("B");

            // Deletes the whole CLSID tree, including the Control, MiscStatus, TypeLib and Version
            // subkeys written by ComRegister.
            Registry.ClassesRoot.DeleteSubKeyTree(keyName);
        }

        #endregion

        #region Event Handlers

        private void m_assetList_OnAssetsActivatedAsXML(string listKey, string[] activatedAssetsAsXML)
        {
            // Forwards the list key and XML strings unchanged to outside subscribers.
            if (null != AssetsActivatedAsXML)
            {
                AssetsActivatedAsXML(listKey, activatedAssetsAsXML);
            }
        }

        private void m_assetList_OnAssetsActivated(string listKey, object[] activatedAssets)
        {
            if (null != AssetsActivated)
            {
                AssetsActivated(listKey, activatedAssets);
            }
        }

        private void m_search_EndSearch(bool physical)
        {
            if (null == m_assetList)
            {
                return;
            }

            // Closes the asynchronous add that BeginSearch opened on the list of the same kind.
            m_assetList.EndAsyncAdd(physical ? "physicalSearch" : "logicalSearch");
        }

        private void m_search_BeginSearch(bool physical)
        {
            if (null == m_assetList)
            {
                return;
            }

            // With physical true, thisList is "physicalSearch" and otherList is "logicalSearch".
            // The view only switches if the user is looking at the other search list; any other
            // current list is left alone.
            string thisList = physical ? "physicalSearch" : "logicalSearch";
            string otherList = physical ? "logicalSearch" : "physicalSearch";

            m_assetList.BeginAsyncAdd(thisList);

            if (m_assetList.CurrentList == otherList)
            {
                m_assetList.CurrentList = thisList;
            }
        }

        private void m_search_PhysicalAssetQueryResult(object[] findResults, bool bMore)
        {
            if (null == m_assetList)
            {
                return;
            }

            // Physical results can arrive in several batches, and bMore passes along whether
            // further batches follow.
            m_assetList.AddAssets("physicalSearch", string.Empty, findResults, null, bMore);
        }

        private void m_search_LogicalAssetQueryCompleted(object[] findResults)
        {
            if (null == m_assetList)
            {
                return;
            }

            // Logical results arrive in one completion callback and are appended to the logical
            // list with the last argument fixed to true.
            m_assetList.AddAssets("logicalSearch", string.Empty, findResults, null, true);
        }

        #endregion

        #region Codebehind-Supplied Methods

        /// <summary>
        /// Passes the host's setting straight through to the asset list; does nothing if there is
        /// no asset list.
        /// </summary>
        public void SupportsLogicalAssetDetails(bool bSupports)
        {
            if (null == m_assetList)
            {
                return;
            }

            m_assetList.SupportsLogicalAssetDetails(bSupports);
        }

        #endregion
    }
}
