/*
 * Sets up and runs the asset metadata view through its lifetime. The constructor localizes
 * captions, creates one undo/redo controller for each tab (General, Keywords, Custom) and stores
 * it in the tab's Tag, wires drag and drop, and then calls Unload so the view starts blank. New
 * data arrives through RefreshControlsFromMetadata. On a first load it takes the full
 * UpdateControlsWithMetadata path; otherwise it pushes the new LogicalAsset into the three
 * controllers, the keyword image manager and any keyword listeners, then recomputes the duration
 * and the proxy flag. Refresh fetches the loaded asset again by URI and feeds it back in, and the
 * playback position comes from either a managed delegate or a COM callback.
 */
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using SelriRen;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CustomMetadata;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
	public partial class CoreMetadataView : MAMUIAssetDetailsControl, ICoreMetadataControl, IMAMUIManagedMenuControl, ICoreMetadata_com
    {
        #region Constructor/Destructor
        public CoreMetadataView()
        {
            // Set before InitializeComponent so that the Properties.Resources lookups that follow
            // resolve against the application's current culture.
            Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;

			//call to InitializeComponent should be first
			InitializeComponent();
            
            // Runs right after InitializeComponent so that it reaches the controls just created.
            Globals.SwitchOffCompatibleTextRendering(this);
            

            // Captions are assigned in code from the resource file, so they follow the culture
            // chosen above.
            setToCurrentFrameToolStripMenuItem.Text = Properties.Resources.ContextMenu_Text_SetToCurrentFrame;
            ultraTabPageControl1.Text = Properties.Resources.Tab_Text_General;
            ultraCheckEditorHold.Text = Properties.Resources.Label_Text_Hold;
            label1.Text = Properties.Resources.Label_Text_SearchTerms;
            ultraLabel8.Text = Properties.Resources.Label_Text_Description;
            ultraLabel6.Text = Properties.Resources.Label_Text_ExpireDate;            
            ultraLabel5.Text = Properties.Resources.Label_Text_Duration;
            ultraLabel4.Text = Properties.Resources.Label_Text_SourceID;    
            ultraLabel3.Text = Properties.Resources.Label_Text_Name;            // "Name:"
            ultraTabPageControl2.Text = Properties.Resources.Tab_Text_Keywords;
            ultraLabel2.Text = Properties.Resources.Label_Text_MarkOut;         // "MarkOut:"
            ultraLabel1.Text = Properties.Resources.Label_Text_MarkIn;          // "MarkIn:"
            columnHeader5.Text = Properties.Resources.Label_Text_Description;
            columnHeader1.Text = Properties.Resources.Label_Text_MarkIn;        // "MarkIn:"
            columnHeader15.Text = Properties.Resources.Label_Text_MarkOut;      // "MarkOut:"
            columnHeader7.Text = Properties.Resources.Label_Text_Duration;
            ultraTabPageControl3.Text = Properties.Resources.Tab_Text_Custom;
            btnManageCustomFields.Text = Properties.Resources.Button_Text_Manage_Fields;
            setToCurrentFrameToolStripMenuItem.Text = Properties.Resources.ContextMenu_Text_SetToCurrentFrame;
            
            // These buttons should be disabled at start because dynamic linking doesn't exist yet
            ultraButtonKeywordDelete.Enabled = false;
            ultraButtonKeywordReassign.Enabled = false;
            ultraButtonKeywordCreateSubclips.Enabled = false;

            // Change the background color of our List View
            listViewKeywords.StandardRowBackgroundColor = Color.White;
            // Rows alternate between white and this tint; NoFocusHighlightColor sets a third tint
            // for the keyword list.
            listViewKeywords.AlternateRowBackgroundColor = Color.FromArgb(236, 255, 255);
            listViewKeywords.NoFocusHighlightColor = Color.FromArgb(194, 240, 240);

            m_PersistentSettings = new CoreMetadataViewPersistentSettings();

            // Each controller is bound to one tab's undo and redo buttons. All three must exist
            // before Unload is called below, because Unload calls ClearAllControls on each of
            // them.
            m_GeneralMetadataUIController = new MetadataUIController(btnUndoGeneralMetadata, btnRedoGeneralMetadata);
            m_KeywordsMetadataUIController = new MetadataUIController(btnUndoKeywordMetadata, btnRedoKeywordMetadata);            
            m_CustomMetadataUIController = new MetadataUIController(btnUndoCustomMetadata, btnRedoCustomMetadata);

            // Pages 0, 1 and 2 hold their controller in Tag, so code that has only a tab page can
            // reach the matching controller. This relies on the pages being ordered General,
            // Keywords, Custom.
            ultraTabControl.TabPages[0].Tag = m_GeneralMetadataUIController;
            ultraTabControl.TabPages[1].Tag = m_KeywordsMetadataUIController;
            ultraTabControl.TabPages[2].Tag = m_CustomMetadataUIController;

            //register the TextChanged events for TimecodeDisplay user controls
            textBoxKeywordMarkIn.TextChanged += new EventHandler(textBoxKeywordMarkIn_TextChanged);
            // Editing either mark re-evaluates the Reassign button. Because these handlers are
            // attached before Unload, the placeholder text that Unload writes also runs that
            // check.
            textBoxKeywordMarkOut.TextChanged += new EventHandler(textBoxKeywordMarkOut_TextChanged);


            //***clear if there is any data on the screen
            Unload();

            // MFP-9995: List view element won't show if set from designer.
            // Strangly, for this particular control, the detailed view settings no longer show up in the designer.  I am unable to figure
            // out what's the reason.  So I add the code here that'll set the appropriate detailed view property when the windows is open.
            listViewKeywords.View = System.Windows.Forms.View.Details;
            listViewKeywords.OwnerDraw = false;

            // Initialize Tab Drag&Drop support
			m_tabPageDropHelpers = new Dictionary<string, DropTarget>();
            // Under Mono a tab page whose window is made before its tab control's never shows its
            // children, so the windows are made top down first.
            CreateControl();
            // Each page gets its own DropTarget, keyed by page Name and built from the page's
            // window handle, which exists because CreateControl ran just above. Two pages with the
            // same Name would make Dictionary.Add throw.
            foreach (TabPage tp in ultraTabControl.TabPages)
            {
                m_tabPageDropHelpers.Add(tp.Name, new DropTarget(tp.Handle));
                tp.DragOver += new DragEventHandler(ultraTabPageControl_DragOver);
                tp.DragDrop += new DragEventHandler(ultraTabPageControl_DragDrop);
                tp.DragEnter += new DragEventHandler(ultraTabPageControl_DragEnter);
                tp.DragLeave += new EventHandler(ultraTabPageControl_DragLeave);
            }

            // The thumbnail box gets a separate DropTarget, which also depends on a handle created
            // by CreateControl.
            m_dropHelper = new DropTarget(ultraPictureBoxMetadataThumbnail.Handle);

            // Initialize Drag&Drop support for parent and children
			ultraPictureBoxMetadataThumbnail.AllowDrop = true;
			// AllowDrop is set on the view, the tab control, all three pages and the thumbnail, so
			// a drag is accepted over any of them.
			this.AllowDrop = true;
			ultraTabControl.AllowDrop = true;
			ultraTabPageControl1.AllowDrop = true;
			ultraTabPageControl2.AllowDrop = true;
			ultraTabPageControl3.AllowDrop = true;
			

			m_selected = new List<ListViewItem>();

			//update control icons from toolbar item resources
			{
                // The undo, redo, print and refresh images for all three tabs come from one shared
                // toolbar image list. The thumbnail starts on the same placeholder image that
                // Unload restores.
                MAMUISharedResourceManager imageResourceManager = MAMUISharedResourceManager.GetInstance();

                var imageList = imageResourceManager.SharedToolbarItemImageList;

                btnUndoGeneralMetadata.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Edit_Undo);
                btnRedoGeneralMetadata.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Edit_Redo);
                btnPrintGeneralMetadata.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Print);

                btnUndoCustomMetadata.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Edit_Undo);
                btnRedoCustomMetadata.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Edit_Redo);
                btnPrintCustomMetadata.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Print);

                btnUndoKeywordMetadata.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Edit_Undo);
                btnRedoKeywordMetadata.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Edit_Redo);
                btnPrintKeywordMetadata.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Print);

                ultraButtonKeywordDelete.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Delete);
                btnKeywordAdd.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Keyword);
                ultraButtonKeywordCreateSubclips.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.CreateSubclip);
                ultraButtonKeywordReassign.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.ResetMarks);
                ultraButtonKeywordOptions.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Options);
                
                btnRefreshCustom.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Refresh);
                btnRefreshGeneral.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Refresh);
                btnRefreshKeyword.Image = imageResourceManager.SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Refresh);

                ultraPictureBoxMetadataThumbnail.Image = imageResourceManager.GetSharedThumbnailImage(MAMUISharedResourceManager.SharedThumbnailImage.None);
            }

            // Custom metadon Fields properties grid handlers
            m_customDataPropertyBag = new PropertyBag();
            // The custom fields grid reads and writes values through these bag events rather than
            // through bound properties.
            m_customDataPropertyBag.GetValue += new PropertySpecEventHandler(m_customDataPropertyBag_GetValue);
            m_customDataPropertyBag.SetValue += new PropertySpecEventHandler(m_customDataPropertyBag_SetValue);

            // Created unsignaled.
            m_InplaceEditingComplete = new ManualResetEvent(false);

            // This is a static event on the editor dialog, so the view hears about custom field
            // changes made from any instance of that dialog.
            CustomMetadataEditorDlg.OnCustomMetadataUpdated += new CustomMetadataEditorDlg.CustomMetadataUpdated(CustomMetadataEditorDlg_OnCustomMetadataUpdated);

            //auto keyword options
            m_autoKeywordOptions = new AutoKeywordOptions();
        }

        private bool m_bShow_SetToCurrentFrame_MenuItem = true;

        #region CSLA Notification Handling
        /// <summary>
        /// Id of the live metadata subscription; Guid.Empty means there is none. The object below
        /// guards this id in both the subscribe and unsubscribe methods.
        /// </summary>
        Guid m_metadataEventSubscription = Guid.Empty;
        object m_subsSynchronization = new Object();

        // Just subscribe to notifications
        // Do not add/remove subscriptions based on the selection - it causes too many problems
        private void SubscribeToNotifications()
        {
            // Subscribe and unsubscribe take the same lock, so the subscription id is never read
            // and written at the same moment.
            lock (m_subsSynchronization)
            {
                SubscriptionService subscriptionService = SubscriptionService.GetInstance();

                // listen for when metadata values are updated
                try
                {
                    // Only one filter is registered, for MetadataUpdated. Any failure leaves
                    // m_metadataEventSubscription at Guid.Empty, which
                    // UnsubscribeFromNotifications treats as nothing to remove.
                    MetadataSubscriptionFilter[] filters = new MetadataSubscriptionFilter[1]{
                        // Listen for when Keyword has been added/updated/removed
                        new MetadataSubscriptionFilter(MetadataEventType.MetadataUpdated)
                    };
                    m_metadataEventSubscription = subscriptionService.Subscribe(EventType.Metadata, filters);
                }
                catch (Exception)
                {
                }
            }
        }


        private void UnsubscribeFromNotifications()
        {
            lock (m_subsSynchronization)
            {
                SubscriptionService subscriptionService = SubscriptionService.GetInstance();
                // With Guid.Empty there is nothing to remove, so a repeated call, or a call after
                // a failed subscribe, does nothing.
                if (subscriptionService != null && m_metadataEventSubscription != Guid.Empty)
                {
                    try
                    {
                        subscriptionService.Unsubscribe(m_metadataEventSubscription);
                        // The id is reset only after Unsubscribe succeeds. If Unsubscribe throws,
                        // the old id is kept and a later call tries again.
                        m_metadataEventSubscription = Guid.Empty;
                    }
                    catch
                    {
                        // swallow any errors when trying to subscribe / unsubscribe
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The static highlight event is attached while a window exists and detached in
        /// OnHandleDestroyed. Removing it with a new delegate instance works because delegates
        /// compare equal by target and method. If the handle is recreated the pair runs again, so
        /// one subscription stays live.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            HilightingTextRenderer.OnHilightChanged += new HilightChangedHandler(HilightingTextRenderer_OnHilightChanged);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            HilightingTextRenderer.OnHilightChanged -= new HilightChangedHandler(HilightingTextRenderer_OnHilightChanged);

            base.OnHandleDestroyed(e);
        }

        private void textBoxKeywordMarkOut_TextChanged(object sender, EventArgs e)
        {
            UpdateReassignKeywordsButton();
        }

        private void textBoxKeywordMarkIn_TextChanged(object sender, EventArgs e)
        {
            UpdateReassignKeywordsButton();
        }

        #region COM Integration

        /// <summary>
        /// Runs during COM registration of the assembly and adds control entries under the type's
        /// braced CLSID key in HKEY_CLASSES_ROOT. The CLSID key must already exist, because it is
        /// opened here rather than created.
        /// </summary>
        [ComRegisterFunction]
        private static void ComRegister(Type t)
        {
            string regKey = "CLSID\\" + t.GUID.ToString("B");
            //
            // See http://msdn2.microsoft.com/en-us/library/ms694427.aspx for the "Internet Explorer Registry Entries for Toolbars and Bands" information
            //
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(regKey, true))
            {
                key.CreateSubKey("Control").Close();
                using (RegistryKey subkey = key.CreateSubKey("MiscStatus"))
                {
                    subkey.SetValue("", "131457");
                }

                // TypeLib holds the assembly's type library GUID in braced form.
                using (RegistryKey subkey = key.CreateSubKey("TypeLib"))
                    subkey.SetValue("", Marshal.GetTypeLibGuidForAssembly(t.Assembly).ToString("B"));

                using (RegistryKey subkey = key.CreateSubKey("Version"))
                {
                    // The .NET EE doesn't allow to build an assembly with version 0.0, so we got 0.0.0.x and the leanding dots will not be accepted by the regsitry
                    Version ver = t.Assembly.GetName().Version;
                    string version = string.Format("{0}.{1}", ver.Major, ver.Minor);
                    if (version == "0.0") version = "1.0";
                    subkey.SetValue("", version);
                }
            }
        }

        [ComUnregisterFunction]
        private static void ComUnregister(Type t)
        {
            string regKey = "CLSID\\" + t.GUID.ToString("B");
            // Deletes the whole CLSID subtree, including every subkey that ComRegister wrote.
            Registry.ClassesRoot.DeleteSubKeyTree(regKey);
        }
        #endregion
        /// <summary>
        /// To keep the "Tab" key and other keys from being trapped by the built-in MAM shortcuts we override the ProcessDialogKey
        /// event and send the keys to the control to process.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // check for the special keys and return the base
            if ((keyData == Keys.Tab) || (keyData == Keys.Escape))
                return base.ProcessDialogKey(keyData);

            // get the control with focus
            Control focusedControl = null;
            // Focus is read from the native window that holds it. Control.FromHandle returns null
            // when that window is not a .NET control, and in that case the method returns false
            // and the key is not handled here.
            IntPtr hWnd = GetFocus();
            if (hWnd != IntPtr.Zero)
                focusedControl = Control.FromHandle(hWnd);

            // if no control has focus then return
            if (focusedControl == null)
                return false;

            // if this is a text box (or something like a text box) then we allow the control to
            // process the dialog keys first rather than sending them to MAM shortcuts
            // (a disabled PG in locked mode is matched by type name - make sure that cell (editor) shortcuts are not processed)
            if (focusedControl is TextBoxBase ||
                focusedControl is ComboBox ||
                focusedControl is UpDownBase ||
                focusedControl is DateTimePicker ||
                focusedControl is PropertyGrid ||
                focusedControl.GetType().ToString().Contains("PropertyGrid"))
            {
                // Only an enabled editor keeps the key. A disabled one falls through to base like
                // any other control.
                if (focusedControl.Enabled)
                    return false;	// return false to have the control process the shortcuts
            }

            // if we reach here then the control with focus isn't of a type that we explicitly checked
            // so just fall through and process the key and let MAM have it
            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// Reloads m_llAssetSchema for the given domain in three guarded steps: fetch the domain
        /// descriptions, build the domain identity and description, then ask the metadata service
        /// for the searchable schema. The result of the first call is not kept. A failure in any
        /// step shows the same error dialog and stops, so m_llAssetSchema keeps its previous value.
        /// </summary>
        private void UpdateLocalizedLogicalAssetSchema(string domain)
        {
            try
            {
                AskService.GetInstance().GetDomainDescriptions();
            }
            catch (Exception fex)
            {
                MessageBoxEx.Show(Properties.Resources.Error_Failed_To_Update_Localized_Asset_Schema,
                                      fex,
                                      Properties.Resources.Error_Failed_To_Update_Localized_Asset_Schema_Title,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
                return;
            }
            Identity identity;
            DomainDescription description;
            try
            {
                identity = new Identity(URI.CreateDomainUri(domain));
                description = new DomainDescription(identity);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(Properties.Resources.Error_Failed_To_Update_Localized_Asset_Schema,
                                  ex,
                                  Properties.Resources.Error_Failed_To_Update_Localized_Asset_Schema_Title,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Update the LogicalAsset metadata cache
                m_llAssetSchema = MetadataService.GetInstance().GetLogicalAssetSearchableSchema(description);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(Properties.Resources.Error_Failed_To_Update_Localized_Asset_Schema,
                      ex,
                      Properties.Resources.Error_Failed_To_Update_Localized_Asset_Schema_Title,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs when highlighting changes and repaints the keyword list. When an asset is loaded,
        /// it also rebuilds the custom tab from a freshly fetched schema for the asset's domain.
        /// The general tab is only refreshed from its cache, without fetching anything.
        /// </summary>
        private void HilightingTextRenderer_OnHilightChanged()
        {
            listViewKeywords.Invalidate();

            if ((m_CustomMetadataUIController != null) && (m_CurrLogicalAsset != null))
            {
                m_CustomMetadataUIController.ClearAllControls();

                UpdateLocalizedLogicalAssetSchema(m_CurrLogicalAsset.uri.Domain);

                InitializeCustomMetadataDisplay();
            }

            if (m_GeneralMetadataUIController != null)
            {
                m_GeneralMetadataUIController.UpdateAllControlsFromCache();
            }
        }
        /// <summary>
        /// Returns the current playback position, or null. A managed delegate, when set, is used in
        /// preference to the COM callback; when neither is set, the result is null.
        /// </summary>
        private ImageVideoTimeReference CurrentPosition
        {
            get
            {
                if (m_CurrentPositionRequest != null)
                {
                    return m_CurrentPositionRequest();
                }
                else if (m_CurrentPositionRequestCom != null)
                {
                    // -- Call COM Callback ---
                    string assetUri = string.Empty;
                    // The ref values start at their defaults so that a callback which writes
                    // nothing can be recognized below.
                    Int64 timeMarkInSamples = 0;
                    Int64 frameMarkInSamples = 0;
                    string reserved1 = string.Empty;
                    int iMediaFrame_SampleRate = 0;
                    m_CurrentPositionRequestCom(ref assetUri,
                                                                      ref timeMarkInSamples,
                                                                      ref frameMarkInSamples,
                                                                      ref reserved1,
                                                                      ref iMediaFrame_SampleRate);
                    // ---- end COM Callback --

                    MediaFrame_SampleRate mediaFrame_SampleRate = (MediaFrame_SampleRate)iMediaFrame_SampleRate;

                    // If all five values are still at their defaults, the host has no position.
                    // For example, an empty URI, 0 and 0 samples and rate Undefined return null,
                    // while any non-zero sample count goes on to build a reference.
                    if (string.IsNullOrEmpty(assetUri) &&
                        string.IsNullOrEmpty(reserved1) &&
                        timeMarkInSamples == 0 &&
                        frameMarkInSamples == 0 &&
                        mediaFrame_SampleRate == MediaFrame_SampleRate.Undefined)
                    {
                        return null;
                    }

                    // The integer from COM was cast directly to MediaFrame_SampleRate, so it must
                    // match that enum. It is converted to a TemporalSampleRate, and the reference
                    // is then built from the raw sample counts.
                    TemporalSampleRate temporalSampleRate = ConvertComSampleRate(mediaFrame_SampleRate);
                    ImageVideoTimeReference imageVideoTimeReference;
                    MakeImageVideoTimeReference(assetUri, timeMarkInSamples, frameMarkInSamples, reserved1, temporalSampleRate, out imageVideoTimeReference);

                    return imageVideoTimeReference;
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Adds a page whose Name and caption are both strTabName and returns its window handle.
        /// Reading Handle creates the window if needed, so the caller gets a usable handle at once.
        /// </summary>
        public IntPtr AddTabPage(string strTabName)
        {
            TabPage tabPage = new TabPage();
            tabPage.Text = strTabName;
            tabPage.Name = strTabName;
            ultraTabControl.TabPages.Add(tabPage);

            // return the hwnd to the tab we just added
            return tabPage.Handle;
        }

        public void RemoveTabPage(string strTabName)
        {
            // Looks the page up by Name, which AddTabPage set to the same string as the caption.
            TabPage tabPage = ultraTabControl.TabPages[strTabName];
            ultraTabControl.TabPages.Remove(tabPage);
        }

        /// <summary>
        /// Drops the cached asset and URIs and resets every tab to empty. The constructor calls it
        /// to start blank, so all three controllers must exist before it runs.
        /// </summary>
        public void Unload()
        {
            m_uris = null;
            m_CurrLogicalAsset = null;

            m_GeneralMetadataUIController.ClearAllControls();

			ultraPictureBoxMetadataThumbnail.Image = MAMUISharedResourceManager.GetInstance().GetSharedThumbnailImage(MAMUISharedResourceManager.SharedThumbnailImage.None);

            //clear the Keyword section
            listViewKeywords.Items.Clear();

            //clear the duration
            textBoxKeywordMarkIn.Tag = null;
            // Each mark is reset through both Tag and Text. Setting Text also fires the
            // TextChanged handlers, which re-evaluate the Reassign button.
            textBoxKeywordMarkIn.Text = "---:---:---:---";
            textBoxKeywordMarkOut.Tag = null;
            textBoxKeywordMarkOut.Text = "---:---:---:---";

            m_KeywordsMetadataUIController.ClearAllControls();

            m_CustomMetadataUIController.ClearAllControls();
        }


        private void refresh_Click(object sender, EventArgs e)
		{
			Refresh();
		}

        /// <summary>
        /// Fetches the loaded asset again by its URI and rebuilds the controls from it. With
        /// nothing loaded, m_CurrLogicalAsset is null, the dereference throws, and the user sees
        /// the refresh error dialog, as for any service failure.
        /// </summary>
        private void Refresh()
        {
            try
            {
                LogicalAsset logicalAsset = MetadataService.GetInstance().GetLogicalAsset(m_CurrLogicalAsset.uri);

                // update the controls
                UpdateControlsWithMetadata(logicalAsset, logicalAsset.AssociatedUris, logicalAsset.Keywords);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(Properties.Resources.Error_Failed_To_Refresh,
                                      ex,
                                      Properties.Resources.Error_Failed_To_Refresh_Title,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets m_hasProxyVideo to true only if some URI is both in the proxy video category and
        /// classified as a proxy, stopping at the first match. The flag is reset first, so a value
        /// from a previous asset never carries over.
        /// </summary>
        private void CheckHasProxy(URI[] uris)
        {
            m_hasProxyVideo = false;

            URIClassificationHelper uriClassificationHelper = new URIClassificationHelper();

            //if the asset has a proxy
            foreach (URI uri in uris)
            {
                if ((uri.RegisteredType.Category == ProxyAssets.VideoCategory) &&
                    uriClassificationHelper.IsProxy(uri))
                {
                    m_hasProxyVideo = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the material duration as timecode text, or an empty string. The primary physical
        /// asset is preferred; if there is none, the first URI classified as a proxy is used. For
        /// example, URIs holding only a proxy give that proxy's duration, while a chosen URI that
        /// is not a TemporalURI, or a failing conversion, gives "".
        /// </summary>
        private string GetDuration(URI[] uris)
        {
            URI materialUri = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(uris);

            // cannot get a duration from any non-proxy asset
            if (materialUri == null)
            {
                URIClassificationHelper uriClassificationHelper = new URIClassificationHelper();

                // verify that there isn't some proxy asset that we can still use to get a duration
                foreach (URI uri in uris)
                {
                    if (uriClassificationHelper.IsProxy(uri))
                    {
                        materialUri = uri;
                        break;
                    }
                }
            }

            string material_Dur = string.Empty;

            if (materialUri != null)
            {
                TemporalURI proxyUri = materialUri as TemporalURI;

                if (proxyUri != null)
                {
                    try
                    {
                        material_Dur = proxyUri.TemporalSegment.MaterialDuration.ToTimecode().ToString();
                    }
                    catch
                    {
                    }
                }
            }
            return material_Dur;
        }


        /// <summary>
        /// Applies new metadata to the view. With no asset loaded it takes the full
        /// UpdateControlsWithMetadata path; otherwise it updates in place and reuses the existing
        /// controllers. Any exception, for example from a null keywordList, is caught and ignored,
        /// and the update stops at that point.
        /// </summary>
        private void RefreshControlsFromMetadata(LogicalAsset metadata, URI[] uris, Keyword[] keywordList)
        {
            try
            {
                if (m_CurrLogicalAsset == null)
                {
                    // we didn't have an asset before so just do the same thing we do for
                    // unload / load
                    UpdateControlsWithMetadata(metadata, uris, keywordList);
                    return;
                }

                // Compares against the old cache before it is overwritten below, so the thumbnail
                // is reloaded only when its URL has changed.
                if (m_CurrLogicalAsset.ThumbnailURL != metadata.ThumbnailURL)
                {
                    LoadThumbnail(metadata);
                }

                // Update internal cache
                m_CurrLogicalAsset = metadata;
                m_uris = uris;

                // update controls from new metadata values
                m_GeneralMetadataUIController.UpdateMetadataEntry(metadata);
                // For each tab, the new entry is stored first and the controls are then refreshed
                // from it.
                m_GeneralMetadataUIController.UpdateAllControlsFromCache(true);

                m_CustomMetadataUIController.UpdateMetadataEntry(metadata);
                m_CustomMetadataUIController.UpdateAllControlsFromCache(true);

                m_KeywordsMetadataUIController.UpdateMetadataEntry(metadata);
                // The image manager gets the new keyword list before the keyword controls refresh,
                // so it already holds that list when they do.
                m_KeywordImageManager.UpdateKeywords(keywordList);
                m_KeywordsMetadataUIController.UpdateAllControlsFromCache(true);

                // Keyword Details Update.
                if (m_KeywordsLoaded != null)
                {
                    // Managed listeners receive one KeywordInfo per keyword. An empty keyword list
                    // makes no call at all.
                    List<KeywordInfo> keywordInfoList = new List<KeywordInfo>();
                    foreach (Keyword kwd in keywordList)
                    {
                        keywordInfoList.Add(new KeywordInfo(kwd.ID, kwd.Phrase, kwd.StartPoint.Samples, kwd.Duration.Samples));
                    }
                    if (keywordInfoList.Count > 0)
                    {
                        m_KeywordsLoaded(keywordInfoList.ToArray());
                    }
                }

                // Keyword Details Update.
                if (m_KeywordsLoadedCom != null)
                {
                    // COM listeners receive the same data as four parallel arrays plus their
                    // length. The fourth array is filled from each keyword's Duration.Samples, the
                    // same value passed as the last KeywordInfo argument above. For example, two
                    // keywords give arrays of length 2 and a count of 2.
                    List<string> keywordIDs = new List<string>();
                    List<string> keywordPhrases = new List<string>();
                    List<long> keywordMarkInTimes = new List<long>();
                    List<long> keywordMarkOutTimes = new List<long>();
                    foreach (Keyword kwd in keywordList)
                    {
                        keywordIDs.Add(kwd.ID.ToString());
                        keywordPhrases.Add(kwd.Phrase);
                        keywordMarkInTimes.Add(kwd.StartPoint.Samples);
                        keywordMarkOutTimes.Add(kwd.Duration.Samples);
                    }
                    if (keywordIDs.Count > 0)
                    {
                        m_KeywordsLoadedCom(keywordIDs.ToArray(), keywordPhrases.ToArray(), keywordMarkInTimes.ToArray(), keywordMarkOutTimes.ToArray(), keywordIDs.Count);
                    }
                }

                string material_Dur = GetDuration(uris);
                // Text is assigned only when the computed duration differs from what is already
                // shown.
                if (ultraMaskedEditDuration.Text != material_Dur)
                {
                    ultraMaskedEditDuration.Text = material_Dur;
                }

                CheckHasProxy(uris);
            }
            catch
            {
            }
        }

    }
}
