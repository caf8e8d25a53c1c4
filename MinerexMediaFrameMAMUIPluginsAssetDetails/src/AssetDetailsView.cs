/*
 * Hosts an asset detail UI made of a component selector docked on top, a fill panel stacking
 * several detail views, and a placeholder shown when nothing is loaded. The constructor creates
 * the views and hands them to a controller object, which does the actual loading; COM callers,
 * drops and service notifications all go through the Load and Unload methods here. After a load,
 * ShowControl reads the asset URI's registered type and decides which panel view is visible.
 * Notifications from the subscription service are run on the control's thread through Invoke and
 * unload the view when the loaded asset is deleted. The controller's events are raised again to
 * the host, and static COM registration functions add the registry keys that let ActiveX hosts use
 * the class as a control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

using SelriRen;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Associations;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Related;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.Asset;


namespace Minerex.MediaFrame.MAMUIPlugins.AssetDetails
{
	#region COM Interop
	/// <summary>
	/// COM interface definition to expose UserControl to VB.
	/// </summary>
	[ComVisible( true )]
	[ComImport()]
	[Guid("DA385494-D24A-41e9-94CB-441037B7F7A3")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAssetDetails_com
	{
		[DispId(10)]
		void LoadDummyAsset();

		[DispId(20)]
		void LoadLogicalAssetByURI(string uri);

		[DispId(30)]
		void LoadLogicalAssetByURN(string urn, string strDomain);

		[DispId(40)]
		IntPtr AddCustomTabPageToCoreMetadataView(string strTabPageName);

		[DispId(50)]
		void RemoveCustomTabPageFromCoreMetadataView(string strTabPageName);

		/// <summary>
		/// Single-argument overload; the class implementation parses the string as a URN and
		/// forwards to the two-argument form with the local domain.
		/// </summary>
		[DispId(60)]
		void LoadLogicalAssetByURN(string urnAsset);

		[DispId(70)]
		void LoadLogicalAssetByUniqueURI(string uniqueURI);

		[DispId(90)]
		void LoadPhysicalAssetByURI(string uriPhysicalAsset);

		[DispId(100)]
		void Unload();

		[DispId(130)]
		void DummyMethod();	//Visual Basic 6 needs the interface to contain two or more methods.
	}
	#endregion


	/// <summary>
	/// ClassInterfaceType.None keeps COM from generating a class interface, so COM clients reach
	/// the class only through the interfaces it implements, such as the dual IAssetDetails_com.
	/// </summary>
	[GuidAttribute("1460E705-3A49-494d-9A03-DACA03B9CFF0"), 
	ClassInterface(ClassInterfaceType.None),
	ProgIdAttribute("MAMUIPlugins.AssetDetailsView1")]
	[ComVisible(true)]
	public class AssetDetailsView : System.Windows.Forms.UserControl, IMAMUIAssetDetailViewsController, IAssetDetails_com, IMAMUIManagedMenuControl
	{
		/// <summary>
		/// Every detail view is added here with Dock Fill, so they overlap and only their Visible
		/// flags decide which one the user sees.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		
		#region Custom Controls
		/// <summary>
		/// Shown whenever nothing is loaded; its Text and ShowProgressAnim also carry the loading
		/// state that LoadLogicalAsset checks before starting a load.
		/// </summary>
		private NoAssetLoaded m_noAssetLoaded;
		/// <summary>
		/// Receives the child views in the constructor and performs the loads; most public and COM
		/// members of this class simply forward to it.
		/// </summary>
		private MAMUIAssetDetailViewsController m_assetDetailsViewsController;
		private MetadataAndProxyContainer m_metadataAndProxyContainer;
		private MDIMetadata.MDIMetadataView m_mdiMetadataView;
		private ForeignMetadata.ForeignMetadataView m_foreignMetadataView;
		private MAMUIShared.Associations.AssociationsControl m_associationsView;
		private MAMUIShared.Related.RelatedControl m_relatedView;
		private Script.ScriptView m_scriptView;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Created from the window Handle in the constructor; the drag overrides pass their events
		/// to it.
		/// </summary>
		SelriRen.DropTarget m_dropHelper;
		private ComponentSelector.ComponentSelectorView componentSelectorView1;
		/// <summary>
		/// Starts at MinValue so the first window message after a host subscribes to
		/// OnControlActive raises the event at once.
		/// </summary>
		DateTime m_lastActivityUpdate = DateTime.MinValue;

		public AssetDetailsView()
		{
			// Set before InitializeComponent and before any resource string is read, so every text
			// taken from Properties.Resources follows the application culture.
			Minerex.MediaFrame.MAMUIPlugins.AssetDetails.Properties.Resources.Culture = Application.CurrentCulture;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Replaces the placeholder text the designer assigned.
			m_noAssetLoaded.Text = Properties.Resources.NoAssetLoaded;

			m_assetDetailsViewsController = new MAMUIAssetDetailViewsController();
			m_metadataAndProxyContainer = new MetadataAndProxyContainer();
			m_mdiMetadataView = new MDIMetadata.MDIMetadataView();
			m_foreignMetadataView = new ForeignMetadata.ForeignMetadataView(); 
			m_associationsView = new MAMUIShared.Associations.AssociationsControl();
			m_relatedView = new MAMUIShared.Related.RelatedControl();
			m_scriptView = new Script.ScriptView();

			// Each view enters the panel hidden; nothing in the panel shows until ShowControl or a
			// selector handler sets a view visible.
			AddControlToPanel( m_metadataAndProxyContainer );
			AddControlToPanel( m_mdiMetadataView );
			AddControlToPanel( m_foreignMetadataView );
			AddControlToPanel( m_associationsView );
			AddControlToPanel( m_relatedView );
			AddControlToPanel( m_scriptView );

			//Hook up events
			componentSelectorView1.SelectedURIChanged += new ComponentSelector.ComponentSelectorView.SelectedURIChangedHandler(ComponentSelectorView_SelectedURIChanged);
			// These selector events bypass ShowControl: each handler hides the data views and
			// shows the associations or related view itself.
			componentSelectorView1.OnLogicalAssetAssociations += new ComponentSelector.ComponentSelectorView.LogicalAssetAssociationsHandler(ComponentSelectorView_OnLogicalAssetAssociations);
			componentSelectorView1.OnPhysicalAssetAssociations += new ComponentSelector.ComponentSelectorView.PhysicalAssetAssociationHandler(ComponentSelectorView_OnPhysicalAssetAssociations);
			componentSelectorView1.OnRelated += new ComponentSelector.ComponentSelectorView.RelatedMaterialHandler(componentSelectorView1_OnRelated);
			m_scriptView.OnMosObjectIDClicked += new Script.MosObjectIDClickedHandler(scriptView_OnMosObjectIDClicked);

			//Give controls to the assetdetailsviewcontroller to control them
			m_assetDetailsViewsController.AddComponentSelectorControl(componentSelectorView1);
			m_assetDetailsViewsController.AddMDIMetadataControl(m_mdiMetadataView);
			// The clip player, core metadata and storyboard views are taken from the container
			// rather than created here, so they live inside it.
			m_assetDetailsViewsController.AddClipPlayerControl(m_metadataAndProxyContainer.GetClipPlayerView());
			m_assetDetailsViewsController.AddCoreMetadataControl(m_metadataAndProxyContainer.GetCoreMetadataView());
			m_assetDetailsViewsController.AddStoryboardControl(m_metadataAndProxyContainer.GetStoryboardView());
			m_assetDetailsViewsController.AddForeignMetadataControl(m_foreignMetadataView);
			m_assetDetailsViewsController.AddScriptControl(m_scriptView);

			// Unlike the views above, these two are not loaded by the controller; this class fills
			// them directly through InitializeControl in its selector handlers.
			m_assetDetailsViewsController.ApplyControlMonitor(m_associationsView);
			m_assetDetailsViewsController.ApplyControlMonitor(m_relatedView);

			// The controller's events are re-raised unchanged through this control's own events of
			// the same names.
			m_assetDetailsViewsController.OnControlIsActive += new ControlIsActive(m_assetDetailsViewsController_OnControlIsActive);
			m_assetDetailsViewsController.OnControlIsInactive += new ControlIsInactive(m_assetDetailsViewsController_OnControlIsInactive);
			m_assetDetailsViewsController.OnMenuUpdate += new MenuUpdate(m_assetDetailsViewsController_OnMenuUpdate);

			//Hook up drag and drop
			m_noAssetLoaded.OnGotAssetDrop += new NoAssetLoaded.GotAssetDrop(View_OnGotAssetDrop);
			// Subscribed through the type name, so every instance shares one event; Dispose
			// removes this handler in both of its paths.
			MAMUIAssetDetailsControl.OnGotAssetDrop += new MAMUIAssetDetailsControl.GotAssetDrop(View_OnGotAssetDrop);

			//hook up to drag drop api
			m_dropHelper = new DropTarget(Handle);
			// Without AllowDrop, WinForms never calls the OnDragEnter, OnDragOver and OnDragLeave
			// overrides below.
			this.AllowDrop = true;
			
			//subscribe to metadata event
			SubscriptionService.GetInstance().MetadataEvent += new MetadataEventDelegate(m_assetDetailsViewsController_MetadataEvent);
			// The handlers marshal onto the control's thread with Invoke; these subscriptions to
			// the singleton service are removed only in Dispose(true).
			SubscriptionService.GetInstance().AssetEvent += new AssetEventDelegate(m_assetDetailsViewsController_AssetEvent);

			// A trim of the currently loaded logical asset causes a full reload, see
			// AssetAction_OnTrimmed.
			AssetAction.OnTrimmed += new AssetAction.Trimmed(AssetAction_OnTrimmed);
		}

		/// <summary>
		/// Drops are routed by runtime type; an object that is neither a LogicalAsset nor an
		/// AssetInfo is ignored.
		/// </summary>
		private void View_OnGotAssetDrop( object asset )
		{
			if( asset is Metadata.LogicalAsset )
			{
				LoadLogicalAsset( asset );
			}
			else if( asset is Asset.AssetInfo )
			{
				LoadPhysicalAsset( asset );
			}
		}

		/// <summary>
		/// This is an interop referenced function that we need to provide. 
		/// </summary>
		[ComVisible(true)]	//THIS FUNCTION DOES NOTHING. ONLY USED TO MAKE VB6 ABLE TO USE THIS COM INTERFACE.
		public void DummyMethod()
		{
		}

        /// <summary>
        /// Called during COM registration of the assembly; adds Control, MiscStatus, TypeLib and
        /// Version subkeys under the class's CLSID key so ActiveX hosts treat it as a control.
        /// </summary>
        [ComRegisterFunctionAttribute]
        static void ComRegister(Type t)
        {
			// The "B" format puts the GUID in braces, the form the CLSID key names use.
			string keyName = @"CLSID\" + t.GUID.ToString("B");
			// OpenSubKey returns null when the key is absent, so this relies on the CLSID key
			// already existing when the function runs.
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true))
			{
				key.CreateSubKey( "Control" ).Close();
				using (RegistryKey miscStatusKey = key.CreateSubKey("MiscStatus"))
				{
					// Writes a fixed MiscStatus default value as a string.
					miscStatusKey.SetValue("", "131457");
				}
				using (RegistryKey typeLibKey = key.CreateSubKey("TypeLib"))
				{
					// Points the control at the assembly's exported type library by GUID, again in
					// brace format.
					typeLibKey.SetValue("", Marshal.GetTypeLibGuidForAssembly( t.Assembly ).ToString("B"));
				}
				using (RegistryKey versionKey = key.CreateSubKey("Version"))
				{
					Version version = t.Assembly.GetName().Version;
					string versionString = String.Format("{0}.{1}", version.Major, version.Minor);
					if (versionString == "0.0")
					{
						versionString = "1.0";
					}
					versionKey.SetValue("", versionString);
				}
			}
        }

        [ComUnregisterFunctionAttribute]
        static void ComUnregister(Type t)
        {
          // Removes the whole CLSID key with every subkey ComRegister wrote; DeleteSubKeyTree
          // throws when the key does not exist.
          Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + t.GUID.ToString("B"));
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The drop event is static: a disposed view must not stay subscribed to it.
			MAMUIAssetDetailsControl.OnGotAssetDrop -= new MAMUIAssetDetailsControl.GotAssetDrop(View_OnGotAssetDrop);
			// Removing with a new delegate works because delegate equality compares target and
			// method; the service and trim subscriptions are removed only when disposing is true.
			if( disposing )
			{
				SubscriptionService.GetInstance().MetadataEvent -= new MetadataEventDelegate(m_assetDetailsViewsController_MetadataEvent);
				SubscriptionService.GetInstance().AssetEvent -= new AssetEventDelegate(m_assetDetailsViewsController_AssetEvent);
				AssetAction.OnTrimmed -= new AssetAction.Trimmed(AssetAction_OnTrimmed);
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.componentSelectorView1 = new Minerex.MediaFrame.MAMUIPlugins.ComponentSelector.ComponentSelectorView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_noAssetLoaded = new NoAssetLoaded();
			this.SuspendLayout();
			// 
			// componentSelectorView1
			// 
			this.componentSelectorView1.Dock = System.Windows.Forms.DockStyle.Top;
			this.componentSelectorView1.Location = new System.Drawing.Point(0, 0);
			this.componentSelectorView1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.componentSelectorView1.Name = "componentSelectorView1";
			this.componentSelectorView1.Size = new System.Drawing.Size(857, 24);
			this.componentSelectorView1.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(857, 491);
			this.panel1.TabIndex = 1;
			// 
			// noAssetLoaded1
			// 
			this.m_noAssetLoaded.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_noAssetLoaded.Location = new System.Drawing.Point(0, 0);
			this.m_noAssetLoaded.Name = "noAssetLoaded1";
			this.m_noAssetLoaded.Size = new System.Drawing.Size(854, 512);
			this.m_noAssetLoaded.TabIndex = 2;
			this.m_noAssetLoaded.Text = "noAssetLoaded1";
			// 
			// AssetDetailsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_noAssetLoaded);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.componentSelectorView1);
			this.Name = "AssetDetailsView";
			this.Size = new System.Drawing.Size(857, 515);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// These three are raised only by the forwarding handlers below, with the controller's
		/// sender passed through.
		/// </summary>
		public event ControlIsActive OnControlIsActive;
		public event ControlIsInactive OnControlIsInactive;
		public event MenuUpdate OnMenuUpdate;
 		/// <summary>
 		/// Raised from WndProc at most once every five seconds, and only while a handler is
 		/// attached.
 		/// </summary>
 		public event ControlActive OnControlActive;

		#region
		

		/// <summary>
		/// Hides every other panel view and shows associations for the physical asset; the
		/// placeholder's visibility is left as it is.
		/// </summary>
		private void ComponentSelectorView_OnPhysicalAssetAssociations(AssetInfo assetInfo)
		{
			m_metadataAndProxyContainer.Visible = false;
			m_mdiMetadataView.Visible = false;
			m_foreignMetadataView.Visible = false;
			m_relatedView.Visible = false;
			m_scriptView.Visible = false;

			m_associationsView.InitializeControl( assetInfo );
			m_associationsView.Visible = true;
		}

		/// <summary>
		/// Same as the physical case, but the associations view is initialized with the logical
		/// asset.
		/// </summary>
		private void ComponentSelectorView_OnLogicalAssetAssociations(Metadata.LogicalAsset logicalAsset)
		{
			m_metadataAndProxyContainer.Visible = false;
			m_mdiMetadataView.Visible = false;
			m_foreignMetadataView.Visible = false;
			m_relatedView.Visible = false;
			m_scriptView.Visible = false;

			m_associationsView.InitializeControl( logicalAsset );
			m_associationsView.Visible = true;
		}

		#endregion

		/// <summary>
		/// The is test also fails when nothing is loaded; the asset info is read before Unload so
		/// the reload uses the asset that was current.
		/// </summary>
		private void AssetAction_OnTrimmed( URN urn )
		{
			if( m_assetDetailsViewsController.CurrentAsset is MediaFrameLogicalAsset )
			{
				Metadata.LogicalAsset la = (m_assetDetailsViewsController.CurrentAsset as MediaFrameLogicalAsset).LogicalAssetInfo;

				if( urn.Equals( la.urn ) )
				{
					Unload();
					LoadLogicalAsset( la );
				}
			}
		}

		/// <summary>
		/// Runs on the control's thread through Invoke from
		/// m_assetDetailsViewsController_MetadataEvent.
		/// </summary>
		private void InvokableMetadataEventHandler(MetadataEvent e)
		{
			//if a logical asset was delete, and it was loaded, clear out the control
			if (e.Event == Metadata.MetadataEventType.MetadataDeleted)
			{
				// Only a deletion whose URN matches the loaded logical asset clears the view;
				// deletions of other assets and other event types are ignored.
				if(m_assetDetailsViewsController.CurrentAsset != null && m_assetDetailsViewsController.CurrentAsset is MediaFrameLogicalAsset
					&& e.Urn.Equals((m_assetDetailsViewsController.CurrentAsset as MediaFrameLogicalAsset).LogicalAssetInfo.urn))
				{
					Unload();
					// Unload has made the placeholder visible, so this text tells the user why the
					// view emptied.
					m_noAssetLoaded.Text = Properties.Resources.AssetDeleted;
				}
			}
		}

		void m_assetDetailsViewsController_MetadataEvent(MetadataEvent e)
		{
			// Invoke blocks until the handler has run on the control's thread; any exception, from
			// Invoke itself or from the handler, is discarded.
			try
			{
				//Deal with metadata deleted events
            	this.Invoke(new MethodInvoker(delegate() { InvokableMetadataEventHandler(e); }));
			}
			catch{};
		}

		private void InvokableAssetEventHandler(AssetEvent e)
		{
			//if a physical asset was deleted, and it was loaded, clear out the control
			if (e.Event == AssetEvent.AssetEventType.Deleted)
			{
				// Same rule as the metadata case, but matched on the loaded physical asset's URI.
				if( m_assetDetailsViewsController.CurrentAsset != null && 
					m_assetDetailsViewsController.CurrentAsset is MediaFramePhysicalAsset && 
					(m_assetDetailsViewsController.CurrentAsset as MediaFramePhysicalAsset).PhysicalAssetInfo.URI.Equals(e.Uri))
				{
					Unload();
					m_noAssetLoaded.Text = Properties.Resources.AssetDeleted;
				}
			}
		}

		void m_assetDetailsViewsController_AssetEvent(AssetEvent e)
		{
			// Mirrors the metadata path: marshal with Invoke and discard any exception.
			try
			{
				//Deal with asset events
                this.Invoke(new MethodInvoker(delegate() { InvokableAssetEventHandler(e); }));
			}
			catch{};

		}

		void m_assetDetailsViewsController_OnMenuUpdate(object sender)
		{
			if( OnMenuUpdate != null )
				OnMenuUpdate( sender );
		}

		void m_assetDetailsViewsController_OnControlIsInactive(object sender)
		{
			if( OnControlIsInactive != null )
				OnControlIsInactive( sender );
		}

		void m_assetDetailsViewsController_OnControlIsActive(object sender)
		{
			if( OnControlIsActive != null )
				OnControlIsActive( sender );
		}

		#region IAssetDetails_com Members

		/// <summary>
		/// Opens a separate details dialog for a MOS object id; the URI uses the local domain and
		/// the MOS registered type, and on a failed load an error box appears and the dialog is
		/// never shown.
		/// </summary>
		private void  scriptView_OnMosObjectIDClicked(string mosObjID)
		{
			AssetDetailsViewDlg assetDetailsDlg = new AssetDetailsViewDlg();
			URI mosURI = new URI( URI.LocalDomain.Domain, "", "", mosObjID, Definition.ExternalGUIDs.MOSObjIDRegisteredType );
			try
			{
				assetDetailsDlg.Controller.LoadLogicalAssetByURI( mosURI.ToString() );
			}
			catch( Exception exc )
			{
				MessageBoxEx.Show(this, Properties.Resources.ErrorLoadingMosID + " '" + mosObjID + "'.", exc, Properties.Resources.ErrorLoadingAsset, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			assetDetailsDlg.Show( this );
		}

		/// <summary>
		/// Parsing through URN normalizes the string before it is passed on with the local domain.
		/// </summary>
		public void LoadLogicalAssetByURN( string urnAsset )
		{
			URN urn = new URN( urnAsset );
			LoadLogicalAssetByURN( urn.ToString(), URI.LocalDomain.Domain );
		}

		/// <summary>
		/// Unload runs first, so the view is empty even when resolution fails; exactly one matching
		/// URN is required, and zero or several throw with a formatted message to the caller.
		/// </summary>
		public void LoadLogicalAssetByUniqueURI(string uniqueURI)
		{
			Unload();
			URI uri = URI.Parse(uniqueURI);
			URN[] matchingAssets = ResolverService.GetInstance().GetURNListFromURI(uri);
			if (matchingAssets.Length > 1)
			{
				throw new Exception( String.Format( Properties.Resources.MoreThanOneAssociation, uniqueURI ) );
			}
			else if (matchingAssets.Length == 0)
			{
				throw new Exception( String.Format( Properties.Resources.NoAssociation, uniqueURI ) );
			}

			//load the matching association
			LoadLogicalAssetByURN( matchingAssets[0].ToString() );
		}

		/// <summary>
		/// Parsing and the service lookup run outside LoadPhysicalAsset's try, so their exceptions
		/// reach the caller instead of the error box.
		/// </summary>
		public void LoadPhysicalAssetByURI(string uriPhysicalAsset)
		{
			LoadPhysicalAsset( AssetManagerService.GetInstance().GetAssetInfo( URI.Parse( uriPhysicalAsset ) ) );
		}

		#endregion
		#region Private Functions


		/// <summary>
		/// Hidden before adding so the new view never flashes; Dock is set after adding so it fills
		/// panel1.
		/// </summary>
		private void AddControlToPanel(UserControl control)
		{
			control.Visible = false;
			panel1.Controls.Add(control);
			control.Dock = DockStyle.Fill;
		}

		private void ComponentSelectorView_SelectedURIChanged(URI newlySelectedURI)
		{
			ShowControl( newlySelectedURI );
		}

		/// <summary>
		/// Branches are tried in order and the first match wins: a MediaFrame type or proxy shows
		/// the container, category "nrcsScript" the script view, material and NTFS, wav or
		/// "text/file" types the MDI view, category "foreignMetadata" the foreign view; with no
		/// match those three keep their earlier visibility.
		/// </summary>
		private void ShowControl(URI uri)
		{
            if (m_associationsView.Visible)
            {
                // Settings are saved before hiding so leaving associations keeps its layout;
                // Cleanup saves them as well.
                m_associationsView.SaveViewSettings();
                m_associationsView.Visible = false;
            }

            if (m_relatedView.Visible)
				m_relatedView.Visible = false;
			m_scriptView.Visible = false;

			Classification.URIClassificationHelper helper = new Classification.URIClassificationHelper();

			// Because the proxy test comes first, a proxy URI goes to the container even if
			// IsMaterial would also accept it.
			if (uri.RegisteredType == Definition.Metadata.MediaFrameRegisteredType ||
                helper.IsProxy(uri))
			{
				m_metadataAndProxyContainer.Visible = true;
				m_mdiMetadataView.Visible = false;
				m_foreignMetadataView.Visible = false;
			}
            else if( uri.RegisteredType.Category == "nrcsScript" )
			{
				m_scriptView.Visible = true;
                m_metadataAndProxyContainer.Visible = false;
				m_mdiMetadataView.Visible = false;
				m_foreignMetadataView.Visible = false;
			}
			else if (helper.IsMaterial(uri))
			{
				//set the ids and load it
                m_assetDetailsViewsController.SetCurrentMDIMetadata(uri);
				m_mdiMetadataView.Visible = true;
                m_metadataAndProxyContainer.Visible = false;
                m_foreignMetadataView.Visible = false;
			}
            else if (uri.RegisteredType == Definition.NTFSAssets.NTFSFileRegisteredType ||
                uri.RegisteredType == Definition.NTFSAssets.WavRegisteredType ||
                uri.RegisteredType == RegisteredType.Parse("text/file"))
			{
				// These file types share the MDI view, loaded through the same
				// SetCurrentMDIMetadata call as material.
				m_assetDetailsViewsController.SetCurrentMDIMetadata(uri);
				m_mdiMetadataView.Visible = true;
				m_metadataAndProxyContainer.Visible = false;
				m_foreignMetadataView.Visible = false;
			}
			else if( uri.RegisteredType.Category == "foreignMetadata" )
			{
				// Foreign metadata gets its own view, fed through SetCurrentForeignMetadata before
				// it is shown.
				m_assetDetailsViewsController.SetCurrentForeignMetadata(uri);
				m_foreignMetadataView.Visible = true;
				m_metadataAndProxyContainer.Visible = false;
				m_mdiMetadataView.Visible = false;
			}

			// The placeholder is hidden even when no branch matched.
			m_noAssetLoaded.Visible = false;
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Controller errors are discarded so the views are still hidden and the placeholder shown;
		/// the placeholder's text is not changed here.
		/// </summary>
		public void Unload()
		{
			try{
			m_assetDetailsViewsController.Unload();
			} catch {}
			m_metadataAndProxyContainer.Visible = false;
			m_mdiMetadataView.Visible = false;
			m_foreignMetadataView.Visible = false;
			m_associationsView.Visible = false;
            m_relatedView.Visible = false;
			m_scriptView.Visible = false;
			m_noAssetLoaded.Visible = true;
		}

		/// <summary>
		/// Any object goes to the controller, but only an AssetInfo makes a view visible; for other
		/// types the display is left unchanged.
		/// </summary>
		public void LoadPhysicalAsset(object physicalAsset)
		{
			try
			{
				//load the physicalAsset
				m_assetDetailsViewsController.LoadPhysicalAsset( physicalAsset );

				//show the url this asset is at
				Asset.AssetInfo assetInfo = physicalAsset as Asset.AssetInfo;
				if(null != assetInfo)
				{
					ShowControl( assetInfo.URI );

					Classification.URIClassificationHelper helper = new Classification.URIClassificationHelper();
					// Only proxies whose URI is local are handed to the container's ShowControls.
					if(helper.IsProxy(assetInfo.URI) && assetInfo.URI.IsLocal)
					{
						m_metadataAndProxyContainer.ShowControls( new URI[]{ assetInfo.URI } );
					}
				}
			}
			catch(Exception exc)
			{
				// Failure path: stop the animation, set a fixed failure text, show the placeholder
				// through Unload, then report the exception in a message box.
				m_noAssetLoaded.ShowProgressAnim = false;
				m_noAssetLoaded.Text = "Failed to Load Asset";

				Unload();
				MessageBoxEx.Show(this, Properties.Resources.ErrorDuringLoad, exc, Properties.Resources.FailedToLoadAsset, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// ShowProgressAnim serves as a busy flag: while set, a new call returns silently, so it is
		/// reset on both the success and the failure path.
		/// </summary>
		public void LoadLogicalAsset( object logicalAsset )
		{
			try
			{
				//We're still loading, so return.
				if( m_noAssetLoaded.ShowProgressAnim )
					return;

				// For an asset named "Clip" the placeholder reads the Loading resource, a space,
				// "Clip" and "..."; other objects get the generic LoadingAsset text.
				if(logicalAsset is Metadata.LogicalAsset)
					m_noAssetLoaded.Text = Properties.Resources.Loading + " " + (logicalAsset as Metadata.LogicalAsset).Name + "...";
				else
					m_noAssetLoaded.Text = Properties.Resources.LoadingAsset + "...";

				m_noAssetLoaded.ShowProgressAnim = true;

				// Unload after setting the text, so the placeholder with its loading message is
				// visible while the controller works.
				Unload();

				//Now load it
				m_assetDetailsViewsController.LoadLogicalAsset( logicalAsset );

				//show it in the appropriate views.
				Metadata.LogicalAsset tempLogicalAsset = logicalAsset as Metadata.LogicalAsset;
				
				//show this asset's uris
				if( tempLogicalAsset != null )
				{
					ShowControl( tempLogicalAsset.uri );
					// The container receives every associated URI even when ShowControl chose a
					// different view.
					m_metadataAndProxyContainer.ShowControls( tempLogicalAsset.AssociatedUris );
				}

				// For a non-LogicalAsset object the placeholder stays visible, now showing the
				// NoAssetLoaded text.
				m_noAssetLoaded.ShowProgressAnim = false;
				m_noAssetLoaded.Text = Properties.Resources.NoAssetLoaded;
			}
			catch(Exception exc)
			{
				m_noAssetLoaded.ShowProgressAnim = false;
				m_noAssetLoaded.Text = "" + Properties.Resources.FailedToLoadAsset;
				Unload();

				MessageBoxEx.Show(this, Properties.Resources.ErrorDuringLoad, exc, Properties.Resources.FailedToLoadAsset, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Only the text and the controller are touched; view visibility is not changed.
		/// </summary>
		public void LoadDummyAsset()
		{
			m_noAssetLoaded.Text = Properties.Resources.LoadingAsset + "...";
			m_assetDetailsViewsController.LoadDummyAsset();
		}
		
		/// <summary>
		/// Forwarded directly; unlike LoadLogicalAsset, this path does not change view visibility
		/// itself.
		/// </summary>
		public void LoadLogicalAssetByURI(string uri)
		{
			m_assetDetailsViewsController.LoadLogicalAssetByURI( uri );
		}

		public void LoadLogicalAssetByURN(string urn, string strDomain)
		{
			m_assetDetailsViewsController.LoadLogicalAssetByURN( urn, strDomain );
		}

		/// <summary>
		/// Returns the controller's value unchanged to the COM caller.
		/// </summary>
		public IntPtr AddCustomTabPageToCoreMetadataView(string strTabPageName)
		{
			return m_assetDetailsViewsController.AddCustomTabPageToCoreMetadataView(strTabPageName);
		}

		public void RemoveCustomTabPageFromCoreMetadataView(string strTabPageName)
		{
			m_assetDetailsViewsController.RemoveCustomTabPageFromCoreMetadataView(strTabPageName);
		}

		/// <summary>
		/// The constructor registers its own views with the controller directly; these public
		/// members pass further controls the same way.
		/// </summary>
		public void AddClipPlayerControl(ClipPlayer.IClipPlayerControl clipPlayerControl)
		{
			m_assetDetailsViewsController.AddClipPlayerControl(clipPlayerControl);
		}

		public void AddStoryboardControl(Storyboard.IStoryboardControl storyboardControl)
		{
			m_assetDetailsViewsController.AddStoryboardControl(storyboardControl);
		}

		public void AddComponentSelectorControl(ComponentSelector.IComponentSelectorControl componentSelectorControl)
		{
			m_assetDetailsViewsController.AddComponentSelectorControl(componentSelectorControl);
		}

		public void AddCoreMetadataControl(CoreMetadata.ICoreMetadataControl coreMetadataControl)
		{
			m_assetDetailsViewsController.AddCoreMetadataControl(coreMetadataControl);
		}

		public void AddMDIMetadataControl(MDIMetadata.IMDIMetadataControl mdiMetadataControl)
		{
			m_assetDetailsViewsController.AddMDIMetadataControl(mdiMetadataControl);
		}
		
		public void AddScriptControl(Script.IScriptControl scriptControl)
		{
			m_assetDetailsViewsController.AddScriptControl(scriptControl);
		}

		public void AddForeignMetadataControl(ForeignMetadata.IForeignMetadataControl foreignMetadataControl)
		{
			m_assetDetailsViewsController.AddForeignMetadataControl( foreignMetadataControl );
		}
		public void Initialize()
		{
			m_assetDetailsViewsController.Initialize();
		}
		/// <summary>
		/// Order: reset the text, empty the views, save association settings, then let the
		/// controller clean up.
		/// </summary>
		public void Cleanup()
		{
			m_noAssetLoaded.Text = Properties.Resources.NoAssetLoaded;
			Unload();
			m_associationsView.SaveViewSettings();
			m_assetDetailsViewsController.Cleanup();
		}

		#endregion

		#region IMAMUIManagedMenuControl Members

		/// <summary>
		/// Menu contents come entirely from the controller.
		/// </summary>
		public MenuGroups GetAvailableMenuGroups()
		{
			return m_assetDetailsViewsController.GetAvailableMenuGroups();
		}

		public ToolStripItem[] GetMenuItems(MenuGroups g)
		{
			return m_assetDetailsViewsController.GetMenuItems( g );
		}

		#endregion

		#region Overrides



		/// <summary>
		/// Effect is reset to None before base raises DragEnter, so it stays None unless a
		/// DragEnter handler changes it; X and Y are screen coordinates, converted before reaching
		/// the drop helper.
		/// </summary>
		protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
		{
			drgevent.Effect = DragDropEffects.None;
			m_dropHelper.DragEnter( PointToClient( new System.Drawing.Point( drgevent.X, drgevent.Y ) ), drgevent.Effect, drgevent.Data );
			base.OnDragEnter( drgevent );
		}		

		protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
		{
			// As in OnDragEnter, the helper receives client coordinates and the effect starts as
			// None.
			drgevent.Effect = DragDropEffects.None;
			System.Drawing.Point mouseLoc = PointToClient( new System.Drawing.Point( drgevent.X, drgevent.Y ) );
			m_dropHelper.DragOver( mouseLoc, drgevent.Effect );

			base.OnDragOver( drgevent );
		}

		protected override void OnDragLeave(System.EventArgs e)
		{
			// Forwards the leave to the helper before the base raises DragLeave.
			m_dropHelper.DragLeave();
			base.OnDragLeave(e);
		}

		/// <summary>
		/// A visible clip player gets the key first; only keys it does not handle reach the normal
		/// dialog key processing.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool result = false;
			if (m_metadataAndProxyContainer.GetClipPlayerView() != null && 
				m_metadataAndProxyContainer.GetClipPlayerView().Visible)
			{
				result = m_metadataAndProxyContainer.GetClipPlayerView().ProcessKey(keyData);
			}
			if (!result)
				result = base.ProcessDialogKey(keyData);
			return result;
		}

		/// <summary>
		/// Every message counts as activity; with messages at 0, 3 and 6 seconds, the event fires
		/// at 0 and at 6, because only the latter is more than five seconds after the last update.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc (ref m);
			//if sufficient time has passed, update the last activity and fire the ControlActiveEvent
			if(OnControlActive != null && DateTime.Now - m_lastActivityUpdate > TimeSpan.FromSeconds( 5 ) )
			{
				m_lastActivityUpdate = DateTime.Now ;
				OnControlActive( this );
			}
		}

		
		#endregion

		//This handles a related item selection event, aka when they go to here from a related part of the ui to the asset
		void componentSelectorView1_OnRelated( URI uri )
		{
			// Hides the other panel views and fills the related view from the selected URI.
			m_metadataAndProxyContainer.Visible = false;
			m_mdiMetadataView.Visible = false;
			m_foreignMetadataView.Visible = false;
			m_associationsView.Visible = false;
			m_scriptView.Visible = false;
			m_relatedView.InitializeControl( uri );
			m_relatedView.Visible = true;
		}
	}

}
