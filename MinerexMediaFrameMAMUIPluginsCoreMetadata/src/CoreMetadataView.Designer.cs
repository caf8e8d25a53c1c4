using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    [System.Runtime.InteropServices.ProgId("MAMUIPlugins.CoreMetadataControl")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("E5BF6B73-EAE9-43b1-8038-763824EEA5AF")]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(ICoreMetadataEvents_com))]
    public partial class CoreMetadataView : Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase.MAMUIAssetDetailsControl, ICoreMetadataControl, Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase.IMAMUIManagedMenuControl, ICoreMetadata_com
    {
        private const string SAVED_SETTINGS = "CoreMetadataView:SavedSettings";

        private const string CUSTOM_METADATA_ORDER = "CustomMetadata:Order";

        private const string AUTO_KEYWORD_OPTIONS = "CoreMetadataView:AutoKeywordOptions";

        private const string DEFAULT_ADD_TYPE = "CoreMetadataView:AddKeywordType";

        private const int GENERALMETADATA_TAB = 0;
        private const int KEYWORDS_TAB = 1;
        private const int CUSTOMMETADATA_TAB = 2;

        private const int MAX_ASSET_NAME_LENGTH = 64;

        [System.Runtime.InteropServices.DllImport("GDI32.dll")]
        private static extern bool DeleteObject(System.IntPtr objectHandle);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern System.IntPtr GetFocus();

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabControlEX ultraTabControl;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabPageEX ultraTabPageControl1;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabPageEX ultraTabPageControl2;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Button ultraButtonKeywordCreateSubclips;
        private System.Windows.Forms.ToolTip tipKeywordCreateSubclips;
        private System.Windows.Forms.Button ultraButtonKeywordDelete;
        private System.Windows.Forms.ToolTip tipKeywordDelete;
        private System.Windows.Forms.Button btnUndoKeywordMetadata;
        private System.Windows.Forms.ToolTip tipUndoKeywordMetadata;
        private MultichoiceButton btnKeywordAdd;
        private System.Windows.Forms.ToolTip tipKeywordAdd;
        private System.Windows.Forms.Button ultraButtonKeywordReassign;
        private System.Windows.Forms.ToolTip tipKeywordReassign;
        private System.Windows.Forms.Label ultraLabel2;
        private System.Windows.Forms.Label ultraLabel1;
        private Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx.ListViewEx listViewKeywords;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabPageEX ultraTabPageControl3;
        private System.Windows.Forms.Button btnUndoCustomMetadata;
        private System.Windows.Forms.ToolTip tipUndoCustomMetadata;
        private MediaFrameCustomPropertyGrid gridCustomMetadata;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting.HilightingRichTextBox ultraMaskedEditAssetName;
        private System.Windows.Forms.TextBox ultraMaskedEditDuration;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting.HilightingRichTextBox ultraMaskedEditSourceID;
        private System.Windows.Forms.Label ultraLabel6;
        private System.Windows.Forms.Label ultraLabel5;
        private System.Windows.Forms.Label ultraLabel4;
        private System.Windows.Forms.Label ultraLabel3;
        private System.Windows.Forms.PictureBox ultraPictureBoxMetadataThumbnail;
        private System.Windows.Forms.Button btnUndoGeneralMetadata;
        private System.Windows.Forms.ToolTip tipUndoGeneralMetadata;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting.HilightingRichTextBox richTextBoxDescription;
        private System.Windows.Forms.Label ultraLabel8;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.NullableDateTimePicker ultraDateTimeEditorExpirationDate;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripThumbnail;
        private System.Windows.Forms.ToolStripMenuItem setToCurrentFrameToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ImageList imageListKeywords;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripKeywordViewMode;
        private System.Windows.Forms.CheckBox ultraCheckEditorHold;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripCustomMetadataView;
        private System.Windows.Forms.TextBox textBoxKeywordDescriptionEditor;
        private System.Windows.Forms.Label textBoxKeywordMarkIn;
        private System.Windows.Forms.Label textBoxKeywordMarkOut;
        private System.Windows.Forms.Label txtCreationDate;
        private HilightingRichTextBox richTextBoxSearchTerms;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnRedoGeneralMetadata;
        private System.Windows.Forms.ToolTip tipRedoGeneralMetadata;
        private System.Windows.Forms.Button btnRedoKeywordMetadata;
        private System.Windows.Forms.ToolTip tipRedoKeywordMetadata;
        private System.Windows.Forms.Button btnRedoCustomMetadata;
        private System.Windows.Forms.ToolTip tipRedoCustomMetadata;
        private System.Windows.Forms.Button btnManageCustomFields;
        private System.Windows.Forms.ToolTip tipManageCustomFields;
        private System.Windows.Forms.Button btnPrintGeneralMetadata;
        private System.Windows.Forms.ToolTip tipPrintGeneralMetadata;
        private System.Windows.Forms.Button btnPrintKeywordMetadata;
        private System.Windows.Forms.ToolTip tipPrintKeywordMetadata;
        private System.Windows.Forms.Button btnPrintCustomMetadata;
        private System.Windows.Forms.ToolTip tipPrintCustomMetadata;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.Button ultraButtonKeywordOptions;
        private System.Windows.Forms.ToolTip tipKeywordOptions;
        private System.Windows.Forms.Button btnRefreshGeneral;
        private System.Windows.Forms.ToolTip tipRefreshGeneral;
        private System.Windows.Forms.Button btnRefreshKeyword;
        private System.Windows.Forms.ToolTip tipRefreshKeyword;
        private System.Windows.Forms.Button btnRefreshCustom;
        private System.Windows.Forms.ToolTip tipRefreshCustom;

        #region Events for specialized script connections
        private KeywordsLoadedEventHandler_com m_KeywordsLoadedCom;
        private KeywordSelectedEventHandler_com m_KeywordSelectedCom;
        private KeywordAddedEventHandler_com m_KeywordAddedCom;
        private KeywordRemovedEventHandler_com m_KeywordRemovedCom;
        private SetToCurrentFrameEventHandler_com m_SetToCurrentFrameCom;
        private KeywordUpdatedEventHandler_com m_KeywordUpdatedCom;
        private KeywordChangeMarksRequestedHandler_com m_KeywordChangeMarksRequestedCom;
        private GotoTimecodeHandler_com m_GotoTimecodeCom;
        private MetadataChangedHandler_com m_MetadataChangedCom;
        private CurrentPositionRequestHandler_com m_CurrentPositionRequestCom;
        #endregion

        private CoreMetadataView.KeywordImageManager m_KeywordImageManager;
        private CoreMetadataViewPersistentSettings m_PersistentSettings;
        private MetadataUIController m_GeneralMetadataUIController;
        private MetadataUIController m_KeywordsMetadataUIController;
        private MetadataUIController m_CustomMetadataUIController;
        private CoreMetadataView.PrintState m_printState;
        private Minerex.MediaFrame.Metadata.LogicalAsset m_CurrLogicalAsset;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.LocalizedLogicalAssetSchema m_llAssetSchema;

        private URI[] m_uris;
        private System.Collections.Generic.Dictionary<System.String, SelriRen.DropTarget> m_tabPageDropHelpers;
        private SelriRen.DropTarget m_dropHelper;
        private bool m_bDraggingFromThumbnail;
        private System.Threading.ManualResetEvent m_InplaceEditingComplete; // event synchronization that ensures keyboard inplace editing controls are removed before an application quits
        private System.Collections.Generic.List<System.Windows.Forms.ListViewItem> m_selected; // selected keyword row, if any

        #region Events for External Event Subscribers
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordsLoadedEventHandler m_KeywordsLoaded;
        private KeywordAdded m_KeywordAdded;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordAddedEventHandler m_KeywordAddedHandler;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordRemovedEventHandler m_KeywordRemoved;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordUpdatedEventHandler m_KeywordUpdated;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordSelectedInCoreMetadataViewEventHandler m_KeywordSelected;
        private SetToCurrentFrame m_SetToCurrentFrame;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.KeywordChangeMarksRequestHandler m_KeywordChangeMarksRequest;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.CurrentPositionRequest m_CurrentPositionRequest;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.AddToStoryboardHandler m_AddToStoryboard;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.GotoTimecode m_GotoTimecode;
        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails.TemporalPointToTimecode m_TemporalPointToTimecode;
        #endregion

        private PropertyBag m_customDataPropertyBag;
        private AutoKeywordOptions m_autoKeywordOptions;
        private System.Boolean m_hasProxyVideo;
        private bool m_bInitialized;

        #region Print Functions
        private float PrintString(System.Drawing.Graphics g, System.Drawing.RectangleF r)
        {
            System.Drawing.StringFormat format = new System.Drawing.StringFormat();
            format.Trimming = System.Drawing.StringTrimming.Word;
            format.FormatFlags = System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;

            int charsFitted;
            int linesFilled;
            System.Drawing.SizeF size;
            using (System.Drawing.Font f = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular))
            {
                size = g.MeasureString(m_printState.WorkingText, f, r.Size, format, out charsFitted, out linesFilled);
                g.DrawString(m_printState.WorkingText, f, System.Drawing.Brushes.Black, r, format);
            }
            m_printState.CharsRendered(charsFitted);

            return (size.Height);
        }

        private float PrintKeyword(System.Drawing.Graphics g, System.Drawing.RectangleF r)
        {
            System.Drawing.RectangleF p = r;
            p.Height = 1;

            KeywordImage image = listViewKeywords.Items[m_printState.CurrentKeyword].Tag as KeywordImage;
            g.DrawImage(m_KeywordImageManager.ImageForKeywordImage(image), new System.Drawing.RectangleF(p.Left, p.Top, 1.33f, p.Height));

            using (System.Drawing.Pen p1 = new System.Drawing.Pen(System.Drawing.Brushes.Black, 0.01f))
            {
                g.DrawRectangle(p1, p.X, p.Y, p.Width, p.Height);
            }
            using (System.Drawing.Font f = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold))
            {
                g.DrawString(Resources.Print_Header_Text_In, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(p.Left + 2, p.Top + 0.01f));
                g.DrawString(Resources.Print_Header_Text_Out, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(p.Left + 4, p.Top + 0.01f));
            }
            using (System.Drawing.Font f1 = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular))
            {
                g.DrawString(image.Keyword.TimecodeStart, f1, System.Drawing.Brushes.Black, new System.Drawing.PointF(p.Left + 2.4f, p.Top + 0.01f));
                g.DrawString(image.Keyword.TimecodeEnd, f1, System.Drawing.Brushes.Black, new System.Drawing.PointF(p.Left + 4.4f, p.Top + 0.01f));

                System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                format.Trimming = System.Drawing.StringTrimming.EllipsisWord;
                format.FormatFlags = System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
                System.Drawing.RectangleF r1 = new System.Drawing.RectangleF(p.Left + 2, p.Top + 0.24f, p.Width - 2.1f, p.Height - 0.25f);
                g.DrawString(image.Keyword.Phrase, f1, System.Drawing.Brushes.Black, r1, format);
            }
            m_printState.IncrementKeyword();

            return 1.1f;
        }

        private float PrintTitle(System.Drawing.Graphics g, System.Drawing.RectangleF r, string t)
        {
            using (System.Drawing.Font f = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold))
            {
                g.DrawString(t, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(r.Left, r.Top));
            }
            using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Brushes.Black, 0.02f))
            {
                g.DrawLine(p, new System.Drawing.PointF(r.Left, r.Top + 0.2f), new System.Drawing.PointF(r.Right, r.Top + 0.2f));
            }
            r.Y += 0.25f;
            r.Height -= 0.25f;
            return 0.25f;
        }

        private float PrintKeywordsWorker(System.Drawing.Graphics g, System.Drawing.RectangleF r)
        {
            float height = 0;
            System.Drawing.RectangleF p = r;
            while (m_printState.CurrentKeyword < listViewKeywords.Items.Count)
            {
                if (p.Y + 1.1f > r.Bottom)
                    break;

                float h = PrintKeyword(g, p);
                p.Y += h;
                height += h;
            }
            return height;
        }

        private float PrintKeywords(System.Drawing.Graphics g, System.Drawing.RectangleF r)
        {
            float height = PrintTitle(g, r, Resources.Print_Header_Text_Keywords);
            System.Drawing.RectangleF p = r;
            p.Y += height;
            p.Height -= height;

            float h = PrintKeywordsWorker(g, p);
            h += height;

            return h;
        }

        private float PrintExtended(System.Drawing.Graphics g, System.Drawing.RectangleF r)
        {
            float height = PrintTitle(g, r, Resources.Print_Header_Text_SearchTerms);
            System.Drawing.RectangleF p = r;
            p.Y += height;
            p.Height -= height;

            float h = PrintString(g, p);
            h += height;

            return h;
        }

        private float PrintDescription(System.Drawing.Graphics g, System.Drawing.RectangleF r)
        {
            float height = PrintTitle(g, r, Resources.Print_Header_Text_Description);
            System.Drawing.RectangleF p = r;
            p.Y += height;
            p.Height -= height;

            float h = PrintString(g, p);
            h += height;

            return h;
        }

        private float PrintCoreMetadata(System.Drawing.Graphics g, System.Drawing.RectangleF r)
        {
            using (System.Drawing.Font f = new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Bold))
            {
                g.DrawString(ultraMaskedEditAssetName.Text, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(r.Left, r.Top));
            }
            using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Brushes.Black, 0.02f))
            {
                g.DrawRectangle(p, r.Left, r.Top + 0.25f, r.Width, 1.2f);
            }

            float topStart    = 0.35f;
            float leftPercent = 0.1f;

            //
            //  thumbnail
            //
            g.DrawImage(ultraPictureBoxMetadataThumbnail.Image, new System.Drawing.RectangleF(r.Left + leftPercent, r.Top + topStart, 1.33f, 1));

            //
            //  core metadata
            //
            using (System.Drawing.Font f = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold))
            {
                g.DrawString(Resources.Label_Text_Name, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(3 + leftPercent, r.Top + topStart));
                g.DrawString(Resources.Label_Text_SourceID, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(3 + leftPercent, r.Top + topStart + 0.166f));
                g.DrawString(Resources.Label_Text_ExpireDate, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(3 + leftPercent, r.Top + topStart + 0.332f));
                g.DrawString(Resources.Label_Text_Duration, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(3 + leftPercent, r.Top + topStart + 0.498f));
                g.DrawString(Resources.Label_Text_Hold, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(3 + leftPercent, r.Top + topStart + 0.664f));
                g.DrawString(Resources.Print_Header_Created, f, System.Drawing.Brushes.Black, new System.Drawing.PointF(3 + leftPercent, r.Top + topStart + 0.84f));
            }

            using (System.Drawing.Font f1 = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular))
            {
                g.DrawString(ultraMaskedEditAssetName.Text, f1, System.Drawing.Brushes.Black, new System.Drawing.PointF(4 + leftPercent, r.Top + topStart));
                g.DrawString(ultraMaskedEditSourceID.Text, f1, System.Drawing.Brushes.Black, new System.Drawing.PointF(4 + leftPercent, r.Top + topStart + 0.166f));
                g.DrawString(ultraDateTimeEditorExpirationDate.Text, f1, System.Drawing.Brushes.Black, new System.Drawing.PointF(4 + leftPercent, r.Top + topStart + 0.332f));
                g.DrawString(ultraMaskedEditDuration.Text, f1, System.Drawing.Brushes.Black, new System.Drawing.PointF(4 + leftPercent, r.Top + topStart + 0.498f));
                g.DrawString(ultraCheckEditorHold.Checked ? Resources.Print_Header_Yes : Resources.Print_Header_No, f1, System.Drawing.Brushes.Black, new System.Drawing.PointF(4 + leftPercent, r.Top + topStart + 0.664f));
                g.DrawString(txtCreationDate.Text, f1, System.Drawing.Brushes.Black, new System.Drawing.PointF(4 + leftPercent, r.Top + topStart + 0.840f));
            }

            return 1.45f;
        }

        private void DrawPageNumber(System.Drawing.Graphics g, System.Drawing.RectangleF r)
        {
            using (System.Drawing.Font f = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular))
            {
                System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                format.Alignment = System.Drawing.StringAlignment.Center;
                g.DrawString(m_printState.CurrentPage.ToString(), f, System.Drawing.Brushes.Black, r, format);
            }
        }

        /// <summary>
        /// To retain settings such as the CuurentPage if Print Preview or Paper size or orientation 
        /// is changed after Print Document has begun, it is best to handle initialization in the BeginPrint handler. 
        /// Behavior of BeginPrint may vary with print controllers. Please refer to the documentation of BeginPrint.
        /// </summary>
        private void printDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            m_printState = new PrintState();
        }

        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.PageUnit = System.Drawing.GraphicsUnit.Inch;

            float left      = e.MarginBounds.Left  / 100.0f;
            float top       = e.MarginBounds.Top    / 100.0f;
            float width     = e.MarginBounds.Width  / 100.0f;
            float height    = e.MarginBounds.Height / 100.0f;

            System.Drawing.RectangleF rect  = new System.Drawing.RectangleF(left, top, width, height);
            m_printState.WorkingRectangle   = rect;

            bool breakout = false;
            while (!breakout)
            {
                switch (m_printState.CurrentState)
                {
                case PrintState.PrintCurrentState.Core:
                    m_printState.Subtract(0.1f + PrintCoreMetadata(e.Graphics, m_printState.WorkingRectangle));
                    m_printState.CurrentState = PrintState.PrintCurrentState.StartDescription;
                    break;
                case PrintState.PrintCurrentState.StartDescription:
                    m_printState.WorkingText = richTextBoxDescription.Text;
                    m_printState.Subtract(0.1f + PrintDescription(e.Graphics, m_printState.WorkingRectangle));
                    if (m_printState.WorkingText.Length > 0)
                    {
                        m_printState.CurrentState = PrintState.PrintCurrentState.ContinueDescription;
                    }
                    else
                    {
                        m_printState.CurrentState = PrintState.PrintCurrentState.StartExtended;
                    }
                    break;
                case PrintState.PrintCurrentState.ContinueDescription:
                    m_printState.Subtract(0.1f + PrintString(e.Graphics, m_printState.WorkingRectangle));
                    if (m_printState.WorkingText.Length == 0)
                    {
                        m_printState.CurrentState = PrintState.PrintCurrentState.StartExtended;
                    }
                    break;
                case PrintState.PrintCurrentState.StartExtended:
                    m_printState.WorkingText = richTextBoxSearchTerms.Text;
                    m_printState.Subtract(0.1f + PrintExtended(e.Graphics, m_printState.WorkingRectangle));
                    if (m_printState.WorkingText.Length > 0)
                    {
                        m_printState.CurrentState = PrintState.PrintCurrentState.ContinueExtended;
                    }
                    else
                    {
                        m_printState.CurrentState = PrintState.PrintCurrentState.StartKeywords;
                    }
                    break;
                case PrintState.PrintCurrentState.ContinueExtended:
                    m_printState.Subtract(0.1f + PrintString(e.Graphics, m_printState.WorkingRectangle));
                    if (m_printState.WorkingText.Length == 0)
                    {
                        m_printState.CurrentState = PrintState.PrintCurrentState.StartKeywords;
                    }
                    break;
                case PrintState.PrintCurrentState.StartKeywords:
                    m_printState.Subtract(0.1f + PrintKeywords(e.Graphics, m_printState.WorkingRectangle));
                    if (m_printState.CurrentKeyword < listViewKeywords.Items.Count)
                    {
                        m_printState.CurrentState = PrintState.PrintCurrentState.ContinueKeywords;
                    }
                    else
                    {
                        m_printState.CurrentState = PrintState.PrintCurrentState.Finished;
                    }
                    break;
                case PrintState.PrintCurrentState.ContinueKeywords:
                    m_printState.Subtract(0.1f + PrintKeywordsWorker(e.Graphics, m_printState.WorkingRectangle));
                    if (m_printState.CurrentKeyword >= listViewKeywords.Items.Count)
                    {
                        m_printState.CurrentState = PrintState.PrintCurrentState.Finished;
                    }
                    break;
                default:
                    break;
                }

                if ((m_printState.WorkingRectangle.Height <= 0) || (m_printState.CurrentState == PrintState.PrintCurrentState.Finished))
                {
                    m_printState.IncrementPage();
                    DrawPageNumber(e.Graphics, new System.Drawing.RectangleF(rect.Left, rect.Bottom + ((e.PageBounds.Bottom / 100.0f) - rect.Bottom) / 2,
                        rect.Width, 0.2f));

                    breakout = true;
                }
            }

            if (m_printState.CurrentState != PrintState.PrintCurrentState.Finished)
            {
                e.HasMorePages = true;
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ultraTabControl = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabControlEX();
            this.ultraTabPageControl1 = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabPageEX();
            this.ultraTabPageControl2 = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabPageEX();
            this.ultraTabPageControl3 = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabPageEX();
            this.ultraPictureBoxMetadataThumbnail = new System.Windows.Forms.PictureBox();
            this.contextMenuStripThumbnail = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setToCurrentFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtCreationDate = new System.Windows.Forms.Label();
            this.ultraLabel3 = new System.Windows.Forms.Label();
            this.ultraMaskedEditAssetName = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting.HilightingRichTextBox();
            this.ultraLabel4 = new System.Windows.Forms.Label();
            this.ultraMaskedEditSourceID = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting.HilightingRichTextBox();
            this.ultraLabel6 = new System.Windows.Forms.Label();
            this.ultraDateTimeEditorExpirationDate = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.NullableDateTimePicker();
            this.ultraLabel5 = new System.Windows.Forms.Label();
            this.ultraMaskedEditDuration = new System.Windows.Forms.TextBox();
            this.ultraCheckEditorHold = new System.Windows.Forms.CheckBox();
            this.ultraLabel8 = new System.Windows.Forms.Label();
            this.richTextBoxDescription = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting.HilightingRichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBoxSearchTerms = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting.HilightingRichTextBox();
            this.btnUndoGeneralMetadata = new System.Windows.Forms.Button();
            this.btnRedoGeneralMetadata = new System.Windows.Forms.Button();
            this.btnPrintGeneralMetadata = new System.Windows.Forms.Button();
            this.btnRefreshGeneral = new System.Windows.Forms.Button();
            this.btnKeywordAdd = new Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MultichoiceButton();
            this.ultraButtonKeywordDelete = new System.Windows.Forms.Button();
            this.ultraButtonKeywordReassign = new System.Windows.Forms.Button();
            this.ultraButtonKeywordCreateSubclips = new System.Windows.Forms.Button();
            this.ultraButtonKeywordOptions = new System.Windows.Forms.Button();
            this.btnUndoKeywordMetadata = new System.Windows.Forms.Button();
            this.btnRedoKeywordMetadata = new System.Windows.Forms.Button();
            this.btnPrintKeywordMetadata = new System.Windows.Forms.Button();
            this.btnRefreshKeyword = new System.Windows.Forms.Button();
            this.ultraLabel1 = new System.Windows.Forms.Label();
            this.textBoxKeywordMarkIn = new System.Windows.Forms.Label();
            this.ultraLabel2 = new System.Windows.Forms.Label();
            this.textBoxKeywordMarkOut = new System.Windows.Forms.Label();
            this.listViewKeywords = new Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx.ListViewEx();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripKeywordViewMode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imageListKeywords = new System.Windows.Forms.ImageList(this.components);
            this.textBoxKeywordDescriptionEditor = new System.Windows.Forms.TextBox();
            this.btnManageCustomFields = new System.Windows.Forms.Button();
            this.btnUndoCustomMetadata = new System.Windows.Forms.Button();
            this.btnRedoCustomMetadata = new System.Windows.Forms.Button();
            this.btnPrintCustomMetadata = new System.Windows.Forms.Button();
            this.btnRefreshCustom = new System.Windows.Forms.Button();
            this.gridCustomMetadata = new Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.MediaFrameCustomPropertyGrid();
            this.contextMenuStripCustomMetadataView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tipUndoGeneralMetadata = new System.Windows.Forms.ToolTip(this.components);
            this.tipRedoGeneralMetadata = new System.Windows.Forms.ToolTip(this.components);
            this.tipPrintGeneralMetadata = new System.Windows.Forms.ToolTip(this.components);
            this.tipRefreshGeneral = new System.Windows.Forms.ToolTip(this.components);
            this.tipKeywordAdd = new System.Windows.Forms.ToolTip(this.components);
            this.tipKeywordDelete = new System.Windows.Forms.ToolTip(this.components);
            this.tipKeywordReassign = new System.Windows.Forms.ToolTip(this.components);
            this.tipKeywordCreateSubclips = new System.Windows.Forms.ToolTip(this.components);
            this.tipKeywordOptions = new System.Windows.Forms.ToolTip(this.components);
            this.tipUndoKeywordMetadata = new System.Windows.Forms.ToolTip(this.components);
            this.tipRedoKeywordMetadata = new System.Windows.Forms.ToolTip(this.components);
            this.tipPrintKeywordMetadata = new System.Windows.Forms.ToolTip(this.components);
            this.tipRefreshKeyword = new System.Windows.Forms.ToolTip(this.components);
            this.tipManageCustomFields = new System.Windows.Forms.ToolTip(this.components);
            this.tipUndoCustomMetadata = new System.Windows.Forms.ToolTip(this.components);
            this.tipRedoCustomMetadata = new System.Windows.Forms.ToolTip(this.components);
            this.tipPrintCustomMetadata = new System.Windows.Forms.ToolTip(this.components);
            this.tipRefreshCustom = new System.Windows.Forms.ToolTip(this.components);
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.ultraTabControl.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabControl
            // 
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl.Name = "ultraTabControl";
            this.ultraTabControl.SelectedIndex = 0;
            this.ultraTabControl.SelectedIndexChanged += new System.EventHandler(this.ultraTabControl_SelectedIndexChanged);
            this.ultraTabControl.TabIndexChanged += new System.EventHandler(this.ultraTabControl_TabIndexChanged);
            // 
            // ultraTabPageControl1: general metadata
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraPictureBoxMetadataThumbnail);
            this.ultraTabPageControl1.Controls.Add(this.txtCreationDate);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel3);
            this.ultraTabPageControl1.Controls.Add(this.ultraMaskedEditAssetName);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel4);
            this.ultraTabPageControl1.Controls.Add(this.ultraMaskedEditSourceID);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel6);
            this.ultraTabPageControl1.Controls.Add(this.ultraDateTimeEditorExpirationDate);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel5);
            this.ultraTabPageControl1.Controls.Add(this.ultraMaskedEditDuration);
            this.ultraTabPageControl1.Controls.Add(this.ultraCheckEditorHold);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel8);
            this.ultraTabPageControl1.Controls.Add(this.richTextBoxDescription);
            this.ultraTabPageControl1.Controls.Add(this.label1);
            this.ultraTabPageControl1.Controls.Add(this.richTextBoxSearchTerms);
            this.ultraTabPageControl1.Controls.Add(this.btnUndoGeneralMetadata);
            this.ultraTabPageControl1.Controls.Add(this.btnRedoGeneralMetadata);
            this.ultraTabPageControl1.Controls.Add(this.btnPrintGeneralMetadata);
            this.ultraTabPageControl1.Controls.Add(this.btnRefreshGeneral);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(592, 394);
            // 
            // ultraPictureBoxMetadataThumbnail
            // 
            this.ultraPictureBoxMetadataThumbnail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ultraPictureBoxMetadataThumbnail.ContextMenuStrip = this.contextMenuStripThumbnail;
            this.ultraPictureBoxMetadataThumbnail.Location = new System.Drawing.Point(8, 8);
            this.ultraPictureBoxMetadataThumbnail.Name = "ultraPictureBoxMetadataThumbnail";
            this.ultraPictureBoxMetadataThumbnail.Size = new System.Drawing.Size(110, 82);
            this.ultraPictureBoxMetadataThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ultraPictureBoxMetadataThumbnail.Click += new System.EventHandler(this.ultraPictureBoxMetadataThumbnail_Click);
            this.ultraPictureBoxMetadataThumbnail.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBoxMetadataThumbnail_MouseMove);
            this.ultraPictureBoxMetadataThumbnail.DragEnter += new System.Windows.Forms.DragEventHandler(this.ultraPictureBoxMetadataThumbnail_DragEnter);
            this.ultraPictureBoxMetadataThumbnail.DragOver += new System.Windows.Forms.DragEventHandler(this.ultraPictureBoxMetadataThumbnail_DragOver);
            this.ultraPictureBoxMetadataThumbnail.DragLeave += new System.EventHandler(this.ultraPictureBoxMetadataThumbnail_DragLeave);
            this.ultraPictureBoxMetadataThumbnail.DragDrop += new System.Windows.Forms.DragEventHandler(this.ultraPictureBoxMetadataThumbnail_DragDrop);
            // 
            // contextMenuStripThumbnail
            // 
            this.contextMenuStripThumbnail.Items.Add(this.setToCurrentFrameToolStripMenuItem);
            this.contextMenuStripThumbnail.Name = "contextMenuStripThumbnail";
            this.contextMenuStripThumbnail.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripThumbnail_Opening);
            this.setToCurrentFrameToolStripMenuItem.Name = "setToCurrentFrameToolStripMenuItem";
            this.setToCurrentFrameToolStripMenuItem.Click += new System.EventHandler(this.setToCurrentFrameToolStripMenuItem_Click);
            // 
            // txtCreationDate
            // 
            this.txtCreationDate.Location = new System.Drawing.Point(8, 92);
            this.txtCreationDate.Name = "txtCreationDate";
            this.txtCreationDate.Size = new System.Drawing.Size(110, 16);
            // 
            // name, source ID, expiry date, duration and hold, right of the thumbnail
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(130, 10);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(90, 18);
            this.ultraMaskedEditAssetName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ultraMaskedEditAssetName.Location = new System.Drawing.Point(224, 8);
            this.ultraMaskedEditAssetName.MaxLength = MAX_ASSET_NAME_LENGTH;
            this.ultraMaskedEditAssetName.Multiline = false;
            this.ultraMaskedEditAssetName.Name = "ultraMaskedEditAssetName";
            this.ultraMaskedEditAssetName.Size = new System.Drawing.Size(360, 20);
            this.ultraLabel4.Location = new System.Drawing.Point(130, 34);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(90, 18);
            this.ultraMaskedEditSourceID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ultraMaskedEditSourceID.Location = new System.Drawing.Point(224, 32);
            this.ultraMaskedEditSourceID.Multiline = false;
            this.ultraMaskedEditSourceID.Name = "ultraMaskedEditSourceID";
            this.ultraMaskedEditSourceID.Size = new System.Drawing.Size(360, 20);
            this.ultraLabel6.Location = new System.Drawing.Point(130, 58);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(90, 18);
            this.ultraDateTimeEditorExpirationDate.Location = new System.Drawing.Point(224, 56);
            this.ultraDateTimeEditorExpirationDate.Name = "ultraDateTimeEditorExpirationDate";
            this.ultraDateTimeEditorExpirationDate.Size = new System.Drawing.Size(200, 20);
            this.ultraLabel5.Location = new System.Drawing.Point(130, 82);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(90, 18);
            this.ultraMaskedEditDuration.Location = new System.Drawing.Point(224, 80);
            this.ultraMaskedEditDuration.Name = "ultraMaskedEditDuration";
            this.ultraMaskedEditDuration.ReadOnly = true;
            this.ultraMaskedEditDuration.Size = new System.Drawing.Size(100, 20);
            this.ultraCheckEditorHold.Location = new System.Drawing.Point(340, 80);
            this.ultraCheckEditorHold.Name = "ultraCheckEditorHold";
            this.ultraCheckEditorHold.Size = new System.Drawing.Size(120, 20);
            // 
            // description and search terms
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(8, 114);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(200, 18);
            this.richTextBoxDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.richTextBoxDescription.Location = new System.Drawing.Point(8, 132);
            this.richTextBoxDescription.Name = "richTextBoxDescription";
            this.richTextBoxDescription.Size = new System.Drawing.Size(576, 100);
            this.label1.Location = new System.Drawing.Point(8, 238);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 18);
            this.richTextBoxSearchTerms.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.richTextBoxSearchTerms.Location = new System.Drawing.Point(8, 256);
            this.richTextBoxSearchTerms.Name = "richTextBoxSearchTerms";
            this.richTextBoxSearchTerms.Size = new System.Drawing.Size(576, 100);
            // 
            // general toolbar: undo, redo, print, refresh
            // 
            this.btnUndoGeneralMetadata.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnUndoGeneralMetadata.Location = new System.Drawing.Point(8, 362);
            this.btnUndoGeneralMetadata.Name = "btnUndoGeneralMetadata";
            this.btnUndoGeneralMetadata.Size = new System.Drawing.Size(28, 26);
            this.btnUndoGeneralMetadata.Click += new System.EventHandler(this.btnRevert_Click);
            this.tipUndoGeneralMetadata.SetToolTip(this.btnUndoGeneralMetadata, Resources.Tip_Text_Undo);
            this.btnRedoGeneralMetadata.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnRedoGeneralMetadata.Location = new System.Drawing.Point(38, 362);
            this.btnRedoGeneralMetadata.Name = "btnRedoGeneralMetadata";
            this.btnRedoGeneralMetadata.Size = new System.Drawing.Size(28, 26);
            this.btnRedoGeneralMetadata.Click += new System.EventHandler(this.btnRedoGeneralMetadata_Click);
            this.tipRedoGeneralMetadata.SetToolTip(this.btnRedoGeneralMetadata, Resources.Tip_Text_Redo);
            this.btnPrintGeneralMetadata.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnPrintGeneralMetadata.Location = new System.Drawing.Point(74, 362);
            this.btnPrintGeneralMetadata.Name = "btnPrintGeneralMetadata";
            this.btnPrintGeneralMetadata.Size = new System.Drawing.Size(28, 26);
            this.btnPrintGeneralMetadata.Click += new System.EventHandler(this.print_Click);
            this.tipPrintGeneralMetadata.SetToolTip(this.btnPrintGeneralMetadata, Resources.Tip_Text_Print);
            this.btnRefreshGeneral.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnRefreshGeneral.Location = new System.Drawing.Point(104, 362);
            this.btnRefreshGeneral.Name = "btnRefreshGeneral";
            this.btnRefreshGeneral.Size = new System.Drawing.Size(28, 26);
            this.btnRefreshGeneral.Click += new System.EventHandler(this.refresh_Click);
            this.tipRefreshGeneral.SetToolTip(this.btnRefreshGeneral, Resources.Tip_Text_Refresh);
            // 
            // ultraTabPageControl2: keywords
            // 
            this.ultraTabPageControl2.Controls.Add(this.btnKeywordAdd);
            this.ultraTabPageControl2.Controls.Add(this.ultraButtonKeywordDelete);
            this.ultraTabPageControl2.Controls.Add(this.ultraButtonKeywordReassign);
            this.ultraTabPageControl2.Controls.Add(this.ultraButtonKeywordCreateSubclips);
            this.ultraTabPageControl2.Controls.Add(this.ultraButtonKeywordOptions);
            this.ultraTabPageControl2.Controls.Add(this.btnUndoKeywordMetadata);
            this.ultraTabPageControl2.Controls.Add(this.btnRedoKeywordMetadata);
            this.ultraTabPageControl2.Controls.Add(this.btnPrintKeywordMetadata);
            this.ultraTabPageControl2.Controls.Add(this.btnRefreshKeyword);
            this.ultraTabPageControl2.Controls.Add(this.ultraLabel1);
            this.ultraTabPageControl2.Controls.Add(this.textBoxKeywordMarkIn);
            this.ultraTabPageControl2.Controls.Add(this.ultraLabel2);
            this.ultraTabPageControl2.Controls.Add(this.textBoxKeywordMarkOut);
            this.ultraTabPageControl2.Controls.Add(this.textBoxKeywordDescriptionEditor);
            this.ultraTabPageControl2.Controls.Add(this.listViewKeywords);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(592, 394);
            // 
            // keyword toolbar: add (with its choices), delete, reassign marks, subclips, options,
            // undo, redo, print, refresh
            // 
            this.btnKeywordAdd.Location = new System.Drawing.Point(8, 6);
            this.btnKeywordAdd.Name = "btnKeywordAdd";
            this.btnKeywordAdd.Size = new System.Drawing.Size(44, 26);
            this.btnKeywordAdd.Click += new System.EventHandler(this.ultraButtonKeywordAdd_Click);
            this.tipKeywordAdd.SetToolTip(this.btnKeywordAdd, Resources.Tip_Text_Add_Keyword);
            this.ultraButtonKeywordDelete.Location = new System.Drawing.Point(54, 6);
            this.ultraButtonKeywordDelete.Name = "ultraButtonKeywordDelete";
            this.ultraButtonKeywordDelete.Size = new System.Drawing.Size(28, 26);
            this.ultraButtonKeywordDelete.Click += new System.EventHandler(this.ultraButtonKeywordDelete_Click);
            this.tipKeywordDelete.SetToolTip(this.ultraButtonKeywordDelete, Resources.Tip_Text_Delete_Keyword);
            this.ultraButtonKeywordReassign.Location = new System.Drawing.Point(84, 6);
            this.ultraButtonKeywordReassign.Name = "ultraButtonKeywordReassign";
            this.ultraButtonKeywordReassign.Size = new System.Drawing.Size(28, 26);
            this.ultraButtonKeywordReassign.Click += new System.EventHandler(this.ultraButtonKeywordReassign_Click);
            this.tipKeywordReassign.SetToolTip(this.ultraButtonKeywordReassign, Resources.Tip_Text_Reassign_Keyword);
            this.ultraButtonKeywordCreateSubclips.Location = new System.Drawing.Point(114, 6);
            this.ultraButtonKeywordCreateSubclips.Name = "ultraButtonKeywordCreateSubclips";
            this.ultraButtonKeywordCreateSubclips.Size = new System.Drawing.Size(28, 26);
            this.ultraButtonKeywordCreateSubclips.Click += new System.EventHandler(this.ultraButtonKeywordCreateSubclips_Click);
            this.tipKeywordCreateSubclips.SetToolTip(this.ultraButtonKeywordCreateSubclips, Resources.Button_Text_Create_Subclips);
            this.ultraButtonKeywordOptions.Location = new System.Drawing.Point(144, 6);
            this.ultraButtonKeywordOptions.Name = "ultraButtonKeywordOptions";
            this.ultraButtonKeywordOptions.Size = new System.Drawing.Size(28, 26);
            this.ultraButtonKeywordOptions.Click += new System.EventHandler(this.ultraButtonKeywordOptions_Click);
            this.tipKeywordOptions.SetToolTip(this.ultraButtonKeywordOptions, Resources.Tip_Text_Keyword_Options);
            this.btnUndoKeywordMetadata.Location = new System.Drawing.Point(180, 6);
            this.btnUndoKeywordMetadata.Name = "btnUndoKeywordMetadata";
            this.btnUndoKeywordMetadata.Size = new System.Drawing.Size(28, 26);
            this.btnUndoKeywordMetadata.Click += new System.EventHandler(this.btnUndoKeywordMetadata_Click);
            this.tipUndoKeywordMetadata.SetToolTip(this.btnUndoKeywordMetadata, Resources.Tip_Text_Undo);
            this.btnRedoKeywordMetadata.Location = new System.Drawing.Point(210, 6);
            this.btnRedoKeywordMetadata.Name = "btnRedoKeywordMetadata";
            this.btnRedoKeywordMetadata.Size = new System.Drawing.Size(28, 26);
            this.btnRedoKeywordMetadata.Click += new System.EventHandler(this.btnRedoKeywordsMetadata_Click);
            this.tipRedoKeywordMetadata.SetToolTip(this.btnRedoKeywordMetadata, Resources.Tip_Text_Redo);
            this.btnPrintKeywordMetadata.Location = new System.Drawing.Point(246, 6);
            this.btnPrintKeywordMetadata.Name = "btnPrintKeywordMetadata";
            this.btnPrintKeywordMetadata.Size = new System.Drawing.Size(28, 26);
            this.btnPrintKeywordMetadata.Click += new System.EventHandler(this.print_Click);
            this.tipPrintKeywordMetadata.SetToolTip(this.btnPrintKeywordMetadata, Resources.Tip_Text_Print);
            this.btnRefreshKeyword.Location = new System.Drawing.Point(276, 6);
            this.btnRefreshKeyword.Name = "btnRefreshKeyword";
            this.btnRefreshKeyword.Size = new System.Drawing.Size(28, 26);
            this.btnRefreshKeyword.Click += new System.EventHandler(this.refresh_Click);
            this.tipRefreshKeyword.SetToolTip(this.btnRefreshKeyword, Resources.Tip_Text_Refresh);
            // 
            // mark in and mark out of a new keyword
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 40);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(64, 18);
            this.textBoxKeywordMarkIn.Location = new System.Drawing.Point(74, 40);
            this.textBoxKeywordMarkIn.Name = "textBoxKeywordMarkIn";
            this.textBoxKeywordMarkIn.Size = new System.Drawing.Size(110, 18);
            this.ultraLabel2.Location = new System.Drawing.Point(196, 40);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(64, 18);
            this.textBoxKeywordMarkOut.Location = new System.Drawing.Point(262, 40);
            this.textBoxKeywordMarkOut.Name = "textBoxKeywordMarkOut";
            this.textBoxKeywordMarkOut.Size = new System.Drawing.Size(110, 18);
            // 
            // listViewKeywords
            // 
            this.listViewKeywords.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listViewKeywords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader5, this.columnHeader1, this.columnHeader15, this.columnHeader7 });
            this.listViewKeywords.ContextMenuStrip = this.contextMenuStripKeywordViewMode;
            this.listViewKeywords.FullRowSelect = true;
            this.listViewKeywords.HideSelection = false;
            this.listViewKeywords.Location = new System.Drawing.Point(8, 64);
            this.listViewKeywords.Name = "listViewKeywords";
            this.listViewKeywords.Size = new System.Drawing.Size(576, 322);
            this.listViewKeywords.SmallImageList = this.imageListKeywords;
            this.listViewKeywords.SubItemClicked += new Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx.SubItemEventHandler(this.listViewKeywords_SubItemClicked);
            this.listViewKeywords.SubItemEndEditing += new Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx.SubItemEndEditingEventHandler(this.listViewKeywords_SubItemEndEditing);
            this.listViewKeywords.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewKeywords_ItemSelectionChanged);
            this.columnHeader5.Width = 250;
            this.columnHeader1.Width = 100;
            this.columnHeader15.Width = 100;
            this.columnHeader7.Width = 100;
            this.contextMenuStripKeywordViewMode.Name = "contextMenuStripKeywordViewMode";
            this.contextMenuStripKeywordViewMode.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripKeywordViewMode_Opening);
            this.contextMenuStripKeywordViewMode.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStripKeywordViewMode_Closed);
            this.imageListKeywords.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListKeywords.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // textBoxKeywordDescriptionEditor: the in-place editor of the keyword list, hidden
            // until an edit starts
            // 
            this.textBoxKeywordDescriptionEditor.Multiline = true;
            this.textBoxKeywordDescriptionEditor.Name = "textBoxKeywordDescriptionEditor";
            this.textBoxKeywordDescriptionEditor.Visible = false;
            // 
            // ultraTabPageControl3: custom metadata
            // 
            this.ultraTabPageControl3.Controls.Add(this.btnManageCustomFields);
            this.ultraTabPageControl3.Controls.Add(this.btnUndoCustomMetadata);
            this.ultraTabPageControl3.Controls.Add(this.btnRedoCustomMetadata);
            this.ultraTabPageControl3.Controls.Add(this.btnPrintCustomMetadata);
            this.ultraTabPageControl3.Controls.Add(this.btnRefreshCustom);
            this.ultraTabPageControl3.Controls.Add(this.gridCustomMetadata);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(592, 394);
            this.btnManageCustomFields.Location = new System.Drawing.Point(8, 6);
            this.btnManageCustomFields.Name = "btnManageCustomFields";
            this.btnManageCustomFields.Size = new System.Drawing.Size(110, 26);
            this.btnManageCustomFields.Click += new System.EventHandler(this.btnAddCustomField_Click);
            this.tipManageCustomFields.SetToolTip(this.btnManageCustomFields, Resources.Button_Text_Manage_Fields);
            this.btnUndoCustomMetadata.Location = new System.Drawing.Point(126, 6);
            this.btnUndoCustomMetadata.Name = "btnUndoCustomMetadata";
            this.btnUndoCustomMetadata.Size = new System.Drawing.Size(28, 26);
            this.btnUndoCustomMetadata.Click += new System.EventHandler(this.btnUndoCustomMetadata_Click);
            this.tipUndoCustomMetadata.SetToolTip(this.btnUndoCustomMetadata, Resources.Tip_Text_Undo);
            this.btnRedoCustomMetadata.Location = new System.Drawing.Point(156, 6);
            this.btnRedoCustomMetadata.Name = "btnRedoCustomMetadata";
            this.btnRedoCustomMetadata.Size = new System.Drawing.Size(28, 26);
            this.btnRedoCustomMetadata.Click += new System.EventHandler(this.btnRedoCustomMetadata_Click);
            this.tipRedoCustomMetadata.SetToolTip(this.btnRedoCustomMetadata, Resources.Tip_Text_Redo);
            this.btnPrintCustomMetadata.Location = new System.Drawing.Point(192, 6);
            this.btnPrintCustomMetadata.Name = "btnPrintCustomMetadata";
            this.btnPrintCustomMetadata.Size = new System.Drawing.Size(28, 26);
            this.btnPrintCustomMetadata.Click += new System.EventHandler(this.print_Click);
            this.tipPrintCustomMetadata.SetToolTip(this.btnPrintCustomMetadata, Resources.Tip_Text_Print);
            this.btnRefreshCustom.Location = new System.Drawing.Point(222, 6);
            this.btnRefreshCustom.Name = "btnRefreshCustom";
            this.btnRefreshCustom.Size = new System.Drawing.Size(28, 26);
            this.btnRefreshCustom.Click += new System.EventHandler(this.refresh_Click);
            this.tipRefreshCustom.SetToolTip(this.btnRefreshCustom, Resources.Tip_Text_Refresh);
            // 
            // gridCustomMetadata
            // 
            this.gridCustomMetadata.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gridCustomMetadata.ContextMenuStrip = this.contextMenuStripCustomMetadataView;
            this.gridCustomMetadata.Location = new System.Drawing.Point(8, 38);
            this.gridCustomMetadata.Name = "gridCustomMetadata";
            this.gridCustomMetadata.Size = new System.Drawing.Size(576, 348);
            this.gridCustomMetadata.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.listViewCustomMetadata_SelectedIndexChanged);
            this.contextMenuStripCustomMetadataView.Name = "contextMenuStripCustomMetadataView";
            this.contextMenuStripCustomMetadataView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripCustomMetadataView_Opening);
            // 
            // printing
            // 
            this.printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument_BeginPrint);
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            this.printPreviewDialog.Document = this.printDocument;
            this.printPreviewDialog.Name = "printPreviewDialog";
            this.printDialog.Document = this.printDocument;
            this.printDialog.UseEXDialog = true;
            // 
            // CoreMetadataView
            // 
            this.Controls.Add(this.ultraTabControl);
            this.Name = "CoreMetadataView";
            this.Size = new System.Drawing.Size(600, 420);
            this.Leave += new System.EventHandler(this.CoreMetadataView_Leave);
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.CoreMetadataView_QueryContinueDrag);
            this.ultraTabControl.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
