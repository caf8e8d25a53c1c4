/*
 * Hosts a COM story viewer control inside an asset-details user control and exposes it to COM
 * callers through IScriptControl. The constructor first runs the designer setup, then creates the
 * viewer sized to fill the control. It gives the viewer a finder object, a root folder and click
 * and tab handlers, and then loads a built-in MOS story through Load. Load hands the story ID and
 * XML to the viewer and returns the status text from a redraw. If the viewer cannot be created, a
 * label showing the error takes its place and m_StoryViewer stays null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using vbrStoryViewerFinderLib;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using AxweltaTo;

namespace Minerex.MediaFrame.MAMUIPlugins.Script
{
    /// <summary>
    /// Receives the ID taken from a clicked MOS object in the story viewer.
    /// </summary>
    public delegate void MosObjectIDClickedHandler(string mosObjID);

    /// <summary>
    /// Dual COM interface, so both early-bound and scripting clients can call Load and subscribe to
    /// the click event.
    /// </summary>
    [ComVisible(true)]
    [Guid("ECF3C038-E69A-4cb4-A835-DBEAC14E95B8")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IScriptControl
    {
        string Load(string storyID, string strXML);
        event MosObjectIDClickedHandler OnMosObjectIDClicked;
    }

    /// <summary>
    /// The control's Size is already 343 by 340 from InitializeComponent before the viewer is
    /// created, so the viewer starts at that size and then follows later resizes.
    /// </summary>
    public class ScriptView : MAMUIAssetDetailsControl, IScriptControl
    {
        /// <summary>
        /// Stays null when creation fails, and ScriptView_Resize relies on that to skip the viewer.
        /// </summary>
        AxweltaTo.AxvbrStoryViewer m_StoryViewer;
        vbrStoryViewerFinderLib.vbrStoryViewerFinder m_StoryViewerFinder;

        public event MosObjectIDClickedHandler OnMosObjectIDClicked;
        private System.ComponentModel.IContainer components = null;

        public ScriptView()
        {
            // This must run first: it sets the control's size, which the viewer copies, and hooks
            // the Resize handler.
            InitializeComponent();

            // Any exception while building or adding the viewer falls through to the label
            // fallback below.
            try
            {
                this.m_StoryViewer = new AxweltaTo.AxvbrStoryViewer();
                ((System.ComponentModel.ISupportInitialize)(this.m_StoryViewer)).BeginInit();
                this.Controls.Add(this.m_StoryViewer);
                this.m_StoryViewer.Location = new System.Drawing.Point(0, 0);
                this.m_StoryViewer.Size = this.Size;
                this.m_StoryViewer.TabIndex = 3;
                ((System.ComponentModel.ISupportInitialize)(this.m_StoryViewer)).EndInit();
            }
            catch (Exception ex)
            {
                // Disposing may itself throw, or m_StoryViewer may still be null. This inner try
                // swallows that so the label is still shown.
                try
                {
                    m_StoryViewer.Dispose();
                }
                catch (Exception)
                {
                }

                m_StoryViewer = null;

                Label label = new Label();
                Controls.Add(label);

                label.Location = new Point(0, 0);
                label.Size = this.Size;
                label.Text = "Error instantiating vbrStoryViewer.  " + ex.Message;

                // Returning here skips all setup that needs a working viewer, including the
                // initial Load.
                return;
            }

            IContainer container = m_StoryViewer.Container;
            Control containingControl = m_StoryViewer.ContainingControl;
            ISite site = m_StoryViewer.Site;

            // The viewer only receives this finder through its StoryViewerFinder property.
            m_StoryViewerFinder = new vbrStoryViewerFinderLib.vbrStoryViewerFinderClass();

            m_StoryViewer.StoryViewerFinder = m_StoryViewerFinder;
            // Activate is called before RootFolder is set and before the event handlers are
            // attached.
            m_StoryViewer.Activate();
            // The viewer's folder sits beside this plug-in, as it sat in the SDK folder.
            m_StoryViewer.RootFolder = Path.Combine(Path.GetDirectoryName(typeof(ScriptView).Assembly.Location), "vbrStoryViewer");

            int readRate;
            readRate = m_StoryViewer.ReadRate;

            // Both handlers are attached before the first Load, so events raised during loading
            // are already handled.
            m_StoryViewer.OnClickMosObject += new _IvbrStoryViewerEvents_OnClickMosObjectEventHandler(StoryViewer_OnClickMosObject);
            m_StoryViewer.OnTabSwitch += new _IvbrStoryViewerEvents_OnTabSwitchEventHandler(StoryViewer_OnTabSwitch);

            // A complete MOS roStorySend message, used as the first story the viewer shows.
            string strXML = @"<?xml version=""1.0""?><mos><mosID>thom.nqp.mos</mosID><ncsID>ENPSII</ncsID><roStorySend><roID>ENPSII;P_SYSTEM\W;60A81ABC-3A8D-4006-B165A8444A5B8273</roID><storyID>ENPSII;P_SYSTEM\W\R_60A81ABC-3A8D-4006-B165A8444A5B8273;39F399B3-DD90-4775-8E57B272DA4EE283</storyID><storySlug>CULPEPPER TO DOLPHINS</storySlug><storyNum></storyNum><storyBody><storyPresenter>Pat Presenter</storyPresenter><p></p><p></p><p>FOXSports.com has learned the Vikings and Dolphins have agreed on a trade, with Miami sending a second-round pick to the Vikings in exchange for the Pro Bowl quarterback. </p><p>The trade is contingent upon Culpepper passing a physical, and took Miami out of the running for free-agent quarterback Drew Brees. Shortly after the trade, Brees agreed to terms with the Saints on a six-year deal. </p><p></p><p></p><p>Culpepper was a three-time Pro Bowl selection for Minnesota but played poorly last season before tearing three ligaments in his right knee in a game Oct. 30. He has been at odds with the Vikings  over his 10-year, $102 million contract and wants to be traded. </p><p>'If a trade does not happen then I am asking the Vikings to terminate my contract as soon as possible,' he said in a recent e-mail to media outlets.</p><p></p><p></p><storyItem><itemID>1</itemID><objID>X062RH83</objID><mosID>thom.nqp.mos</mosID><mosAbstract>CULPEPPER TO DOLPHINS</mosAbstract><mosExternalMetadata><mosScope>PLAYLIST</mosScope><mosSchema>NewsQ Pro</mosSchema><mosPayload><source>/default/CULPEPPER TO DOLPHINS_X062RH83</source></mosPayload></mosExternalMetadata><objDur>0</objDur><objTB>60</objTB><itemSlug>CULPEPPER TO DOLPHINS-1</itemSlug></storyItem><p></p><p></p><p>Culpepper let his longtime agent, Mason Ashe, go in the offseason. He has been representing himself since then, saying he wanted to be more involved in his financial affairs, and issued several statements to the media conveying his general unhappiness with the organization. </p><p>Culpepper signed a 10-year, $102 million contract in 2003, but much of that money was not guaranteed. He restructured his contract during training camp last season to give him nearly $8 million more in guaranteed money, but the quarterback had not been a steady presence with the team during its coaching change to Brad Childress.</p><p></p><p>[INSERT SOT</p><p>NAME: Culp Intvw</p><p>NUMBER: 235</p><p>INCUE: I FELT THAT THE TEAM</p><p>OUTCUE: AND LOOK FORWARD TO IT</p><p>ITEM TIME:0'10""]</p><p></p><p></p><storyItem><mosID>thom.oct.mos</mosID><mosItemBrowserProgID>GVG.XMOSCtrl.1</mosItemBrowserProgID><abstract>Culpepper interview</abstract><objID>X1L4RH83</objID><objTB>60</objTB><objDur>0</objDur><itemEdDur>0</itemEdDur><mosExternalMetadata><mosSchema>NewsQ Pro</mosSchema></mosExternalMetadata><itemID>2</itemID><itemSlug>CULPEPPER TO DOLPHINS-2</itemSlug></storyItem><p></p><p></p><p>[TAKE VO</p><p>NAME: DOLPHIN VO</p><p>NUMBER: 45</p><p>DURATION:0'05""]</p><p></p><p>Culpepper let his longtime agent, Mason Ashe, go in the offseason. He has been representing himself since then, saying he wanted to be more involved in his financial affairs, and issued several statements to the media conveying his general unhappiness with the organization. </p><p>Culpepper signed a 10-year, $102 million contract in 2003, but much of that money was not guaranteed. He restructured his contract during training camp last season to give him nearly $8 million more in guaranteed money, but the quarterback had not been a steady presence with the team during its coaching change to Brad Childress.</p></storyBody><mosExternalMetadata><mosSchema>http://ENPSII/schema/enps.dtd</mosSchema><Approved>0</Approved><ModBy>ADMINISTRATOR</ModBy><ModTime>20060314200623</ModTime><Owner>ADMINISTRATOR</Owner><Creator>ADMINISTRATOR</Creator><TextTime>92</TextTime><MediaTime>5</MediaTime><MOSSlugs>CULPEPPER TO DOLPHINS-1 CULPEPPER TO DOLPHINS-2</MOSSlugs><MOSObjSlugs>CULPEPPER TO DOLPHINS Culpepper interview</MOSObjSlugs><MOSItemEdDurations>0</MOSItemEdDurations><MOSStatus>NOT READY</MOSStatus><MOSItemDurations>00</MOSItemDurations><ENPSItemType>3</ENPSItemType></mosExternalMetadata></roStorySend></mos>";
            string storyID = "JALNOVIA-ENPS1;P_KFMBNEWS\\W\\R_59132BF7-7302-4AFA-92B4C35DA1EBBDFC;1840E4DD-BB1C-4A87-B28E3831B485AAB4";
            string IrundownName = string.Empty;

            // The status text that Load returns is discarded here.
            Load(storyID, strXML);
        }

        /// <summary>
        /// Attached so the viewer's tab-switch event has a handler, but it does nothing.
        /// </summary>
        private void StoryViewer_OnTabSwitch(object sender, AxweltaTo._IvbrStoryViewerEvents_OnTabSwitchEvent e)
        {
        }

        /// <summary>
        /// Loads a story into the viewer and redraws it, returning whatever status text the viewer
        /// writes back during UpdateDisplay.
        /// </summary>
        protected string LoadStory(string storyName, string rundownID, string storyID, string strXML)
        {
            m_StoryViewer.SetMOSScript(storyName, rundownID, storyID, strXML);
            string statusMessage = "";
            // Passing 0 as the item to centre on, as the resize handler also does.
            int centerOnItem = 0;
            // statusMessage is passed by ref. It starts empty, so an empty result means the viewer
            // reported nothing.
            m_StoryViewer.UpdateDisplay(centerOnItem, ref statusMessage);
            return statusMessage;
        }

        /// <summary>
        /// The viewer's event carries the clicked object's ID in its mosID field, which is passed
        /// on unchanged.
        /// </summary>
        private void StoryViewer_OnClickMosObject(object sender,
            AxweltaTo._IvbrStoryViewerEvents_OnClickMosObjectEvent e)
        {
            string mosObjectID = e.mosID;

            // The message box blocks, so subscribers are only notified after the user closes it.
            MessageBox.Show("OnClickMosObject:  " + mosObjectID);

            // The null check stops an exception when no COM or .NET client has subscribed.
            if (OnMosObjectIDClicked != null)
            {
                OnMosObjectIDClicked(mosObjectID);
            }
        }

        /// <summary>
        /// Implements IScriptControl.Load with an empty story name and rundown ID, so callers only
        /// supply the story ID and the MOS XML.
        /// </summary>
        public string Load(string storyID, string strXML)
        {
            return LoadStory("", "", storyID, strXML);
        }

        /// <summary>
        /// Keeps the viewer filling the whole control, as set in the constructor, and redraws it at
        /// the new size.
        /// </summary>
        private void ScriptView_Resize(object sender, System.EventArgs e)
        {
            // After a failed creation m_StoryViewer is null, and resizing then leaves only the
            // fallback label in place.
            if (m_StoryViewer != null)
            {
                int centerOnItem = 0;
                string statusMessage = string.Empty;
                // The viewer is resized before UpdateDisplay so the redraw uses the new size.
                m_StoryViewer.Size = this.Size;
                m_StoryViewer.UpdateDisplay(centerOnItem, ref statusMessage);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ScriptView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ScriptView";
            this.Size = new System.Drawing.Size(343, 340);
            this.Resize += new System.EventHandler(this.ScriptView_Resize);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Disposes the designer container when disposing is true. In every case base.Dispose runs
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // This also runs on the finalizer path, where disposing is false.
            base.Dispose(disposing);
        }
    }
}
