using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.WindowsFormsBase.Objects;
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

            float left      = e.MarginBounds.Left  / 100;
            float top       = e.MarginBounds.Top    / 100;
            float width     = e.MarginBounds.Width  / 100;
            float height    = e.MarginBounds.Height / 100;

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
