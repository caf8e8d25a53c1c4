/*
 * Handles the keyword, thumbnail, clipboard and drag-and-drop behaviour of the core metadata view.
 * It also holds a page-by-page print cursor and the keyword image manager's constructor and
 * finalizer. The mark-in and mark-out text boxes keep their time reference objects in Tag. The Get
 * methods, the reassign button check and SetSelectedInfo all read or write those Tags. Keyword
 * selection order is tracked in m_selected, so the detail fields follow the newest still-selected
 * item. While a drag started from the thumbnail is running, m_bDraggingFromThumbnail is set, and
 * the thumbnail's own drop handlers refuse it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CustomMetadata;

using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions;


using SelriRen;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata {
	public partial class CoreMetadataView : MAMUIAssetDetailsControl, ICoreMetadataControl, IMAMUIManagedMenuControl, ICoreMetadata_com {

		#region PRIVATE PRINT CLASS
		/// <summary>
		/// Cursor for a print job that may span several pages: the current stage, the text still to
		/// print, the page and keyword counters, and the part of the page still free. CharsRendered
		/// drops already printed characters from the front of WorkingText. Subtract moves the free
		/// rectangle's top edge down by the height used.
		/// </summary>
		private class PrintState {
			/// <summary>
			/// Each text section (description, extended, keywords) has both a Start and a Continue
			/// stage. Finished is the last value.
			/// </summary>
			public enum PrintCurrentState : int { Core, StartDescription, ContinueDescription, StartExtended, 
				ContinueExtended, StartKeywords, ContinueKeywords, Finished };
				
			private PrintCurrentState m_currentState;
			private string m_workingText;
			private int m_currentPage;
			private int m_currentKeyword;
			private RectangleF m_workingRectangle;
			public PrintState() {
				m_currentState = PrintCurrentState.Core;
				m_workingText = string.Empty;
				m_currentPage = 0;
				m_workingRectangle = RectangleF.Empty;
				m_currentKeyword = 0;
			}
			public PrintCurrentState CurrentState { get { return m_currentState; } set { m_currentState = value; } }
			public string WorkingText { 
				get { return m_workingText; }
				// The value is trimmed. Empty or whitespace-only text becomes "< Empty >", so a
				// section never prints blank. A null value throws when Trim is called.
				set { m_workingText = value.Trim(); if (m_workingText.Length == 0) m_workingText = "< Empty >"; }
			}
			public RectangleF WorkingRectangle { get { return m_workingRectangle; } set { m_workingRectangle = value; } }
			public int CurrentKeyword { get { return m_currentKeyword; } }
			public int CurrentPage { get { return m_currentPage; } }
			public void IncrementPage() { m_currentPage++; }
			public void IncrementKeyword() { m_currentKeyword++; }
			/// <summary>
			/// chars must not exceed the remaining length or Remove throws. Example: WorkingText
			/// "abcdef" and CharsRendered(4) leaves "ef".
			/// </summary>
			public void CharsRendered(int chars) { m_workingText = m_workingText.Remove(0, chars); }
			/// <summary>
			/// Y plus Height stays the same, so the bottom edge is fixed. Example: Y=100,
			/// Height=500 and Subtract(120) give Y=220, Height=380.
			/// </summary>
			public void Subtract(float height) {
				m_workingRectangle.Y += height;
				m_workingRectangle.Height -= height;
			}
		}
		#endregion

		#region INTERNAL KEYWORD IMAGE MANAGER CLASS
		internal partial class KeywordImageManager : MetadataObject {
			private KeywordImageUndoData m_KeywordData;
			private ImageList m_KeywordImageList;
			private ListViewEx.ListViewEx m_ListView;
			private Thread m_KeywordImageLoadThread;
			private KeywordImageAcquired m_keywordImageAcquiredHandler;
			private bool m_bDetailViewKeywordItemRectInitialized;
			private ImageList m_detailViewKeywordImageList;
			private CoreMetadataViewPersistentSettings m_PersistentSettings;
			private TextBox m_txtBoxKeywordDescriptionEditor;
			private LogicalAsset m_LogicalAsset;
			private bool m_bColumnWidthDirty;
			private bool m_bKeywordListDirty;
			private ManualResetEvent m_queueKeywordImageLoad;
			private ManualResetEvent m_imageLoaderKiller;
			public bool KeywordListDirty { get { return m_bKeywordListDirty; } }

			/// <summary>
			/// Passes the asset and "Keywords.InternalIdentity" to the base class, then builds the
			/// image lists and the acquired-image handler before calling Init. After Init it picks
			/// the sort column, hooks the column width events and creates both reset events
			/// unsignalled.
			/// </summary>
			public KeywordImageManager(LogicalAsset la, ListViewEx.ListViewEx listView, CoreMetadataViewPersistentSettings persistentSettings,
					TextBox txtBoxKeywordDescriptionEditor) : base(la, "Keywords.InternalIdentity") {
				m_bColumnWidthDirty = false;
				m_bKeywordListDirty = false;
				m_LogicalAsset = la;
				m_KeywordData = new KeywordImageUndoData();
				m_KeywordImageList = new ImageList();
				m_KeywordImageList.ColorDepth = ColorDepth.Depth32Bit;

				m_detailViewKeywordImageList = new ImageList();
				// Only the detail view list is fixed at 16x16. The main keyword list keeps the
				// ImageList default size.
				m_detailViewKeywordImageList.ImageSize = new Size(16, 16);
				m_detailViewKeywordImageList.ColorDepth = ColorDepth.Depth32Bit;

				m_ListView = listView;
				m_keywordImageAcquiredHandler = new KeywordImageAcquired(KeywordImageAcquiredHandler);
				m_PersistentSettings = persistentSettings;
				m_txtBoxKeywordDescriptionEditor = txtBoxKeywordDescriptionEditor;

				Init();
				// The sort is ascending either way. It uses the thumbnail column when thumbnails
				// are shown and the primary column otherwise.
				if (m_PersistentSettings.ShowKeywordThumbnails) {
					m_ListView.SetSortColumn((int)CoreMetadataViewPersistentSettings.KeywordColumn.Thumbnail, MAMUIShared.List.SortOrder.Ascending);
				}
				else {
					m_ListView.SetSortColumn((int)CoreMetadataViewPersistentSettings.KeywordColumn.Primary, MAMUIShared.List.SortOrder.Ascending);
				}
				m_ListView.ColumnWidthChanging += new ColumnWidthChangingEventHandler(m_ListView_ColumnWidthChanging);
				m_ListView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(m_ListView_ColumnWidthChanged);

				m_queueKeywordImageLoad = new ManualResetEvent(false);
				m_imageLoaderKiller = new ManualResetEvent(false);
			}
			/// <summary>
			/// Runs on the finalizer thread whenever the object is collected, and calls Clear.
			/// </summary>
			~KeywordImageManager() {
				Clear();
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// A left-button move starts a drag of the current thumbnail. The drag carries an
		/// ImageVideoTimeReference built from empty URI fields, a fixed temporal point, a fixed
		/// timecode string and the current image, plus the image as a plain bitmap. DoDragDrop
		/// blocks until the drag ends, so the flag around it covers the whole drag.
		/// </summary>
		private void ultraPictureBoxMetadataThumbnail_MouseMove(object sender, MouseEventArgs e) {
			if (m_CurrLogicalAsset == null) return;
			if (e.Button == MouseButtons.Left) {
				ImageVideoTimeReference timeReference = new ImageVideoTimeReference(
					new URI(string.Empty, string.Empty, string.Empty, string.Empty, ProxyAssets.MPEGRegisteredType),
					new TemporalPoint(1, new TemporalSampleRate(333667.0)),
					"01:02:03:04",
					ultraPictureBoxMetadataThumbnail.Image,
					true);
			
				ExtendedDataObject dataObj = new ExtendedDataObject();
				dataObj.SetData(typeof(ImageVideoTimeReference), timeReference);
				dataObj.SetData(DataFormats.Bitmap, (System.Drawing.Bitmap)ultraPictureBoxMetadataThumbnail.Image);
				if (dataObj != null && ultraPictureBoxMetadataThumbnail.Image != null) {
					// The offset is the cursor position inside the picture box, so the drag image
					// stays under the cursor at the point where it was grabbed. Magenta is passed
					// as the image's transparent colour.
					Point pntDragImageOffset = ultraPictureBoxMetadataThumbnail.PointToClient(Control.MousePosition);
					m_bDraggingFromThumbnail = true;
					DragSource.DoDragDrop(dataObj, this, DragDropEffects.All, pntDragImageOffset, 
						(ultraPictureBoxMetadataThumbnail.Image as Bitmap).GetHbitmap(), Color.Magenta);
					m_bDraggingFromThumbnail = false;
				}
			}
		}

		/// <summary>
		/// The Tag, not the text, is what GetNewKeywordMarkIn and UpdateReassignKeywordsButton use.
		/// Null or any object that is not an ImageVideoTimeReference throws before either box
		/// changes.
		/// </summary>
		public void SetNewKeywordMarkIn(object inPointObj) {
			ImageVideoTimeReference inPoint = inPointObj as ImageVideoTimeReference;
			if (inPoint == null) {
				throw new Exception("The inPoint parameter to the SetNewKeywordMarkIn() method must be a valid object of type ImageVideoTimeReference.");
			}
			textBoxKeywordMarkIn.Text = inPoint.TimecodeDisplayString;
			textBoxKeywordMarkIn.Tag = inPoint;			
		}

		/// <summary>
		/// Returns a new ImageVideoTimeReference built from the Tag's proxy URI, temporal point,
		/// display string and thumbnail, so callers get an object of their own. Returns null when
		/// no mark-in is stored.
		/// </summary>
		public object GetNewKeywordMarkIn() {
			return (textBoxKeywordMarkIn != null && textBoxKeywordMarkIn.Tag is ImageVideoTimeReference)
				? new ImageVideoTimeReference((textBoxKeywordMarkIn.Tag as ImageVideoTimeReference).ProxyURI,
					(textBoxKeywordMarkIn.Tag as ImageVideoTimeReference).TemporalPoint,
					(textBoxKeywordMarkIn.Tag as ImageVideoTimeReference).TimecodeDisplayString,
					(textBoxKeywordMarkIn.Tag as ImageVideoTimeReference).ThumbnailImage, true) : null;
		}

		/// <summary>
		/// Unlike the mark-in, only a VideoTimeReference is needed here. Null or a wrong type
		/// throws before the Tag is set.
		/// </summary>
		public void SetNewKeywordMarkOut(object outPointObj) {
			VideoTimeReference outPoint = outPointObj as VideoTimeReference;
			if (outPoint == null) {
				throw new Exception("The outPoint parameter to the SetNewKeywordMarkOut() method must be a valid object of type VideoTimeReference.");
			}
			textBoxKeywordMarkOut.Tag = outPoint;
			textBoxKeywordMarkOut.Text = outPoint.TimecodeDisplayString;
		}

		/// <summary>
		/// Same copy pattern as the mark-in getter: a new VideoTimeReference from the stored point
		/// and display string, or null when no mark-out is set.
		/// </summary>
		public object GetNewKeywordMarkOut() {
			object val = null;
			if (textBoxKeywordMarkOut != null && textBoxKeywordMarkOut.Tag is VideoTimeReference) {
				VideoTimeReference keywordTime = (textBoxKeywordMarkOut.Tag as VideoTimeReference);
				val = new VideoTimeReference(keywordTime.TemporalPoint, keywordTime.TimecodeDisplayString);
			}

			return val;
		}

		/// <summary>
		/// Forwards straight to the keyword image manager, which owns the list selection.
		/// </summary>
		public void SetSelectedKeyword(object keywordGuid) {
			m_KeywordImageManager.SetSelectedKeyword(keywordGuid);
		}

        /// <summary>
        /// Raises the managed and the COM callback in turn, each only when it has a subscriber.
        /// </summary>
        private void setToCurrentFrameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.m_SetToCurrentFrame != null)
            {
                this.m_SetToCurrentFrame();
            }
            if (this.m_SetToCurrentFrameCom != null)
            {
                this.m_SetToCurrentFrameCom();
            }

        }		

		/// <summary>
		/// First cuts the phrase to its first 32 characters, then replaces each character in the
		/// asset manager's invalid list with '_'. Example: a 40-character phrase keeps 32
		/// characters, and if ':' is in the list, "Goal: A" becomes "Goal_ A".
		/// </summary>
		private string NormalizePhrase(URI physAsset, string str) {
			string phrase = str;
			// Shorten phrases that are 32 or more chars long
			if (phrase.Length > 32)
				phrase = phrase.Substring(0, 32);
			// Strip out invalid chars
			char[] invalidChars = AssetManagerService.GetInstance().GetInvalidChars();
			foreach (char c in invalidChars)
				phrase = phrase.Replace(c, '_');
			return phrase;
		}

		/// <summary>
		/// Works only when the primary physical asset exists and is online material; otherwise it
		/// shows a warning. For each selected keyword it creates a subclip named by the normalized
		/// phrase. On a failure it shows an error, and if items remain it asks whether to go on;
		/// answering No ends the loop.
		/// </summary>
		private void ultraButtonKeywordCreateSubclips_Click(object sender, EventArgs e) {
			Cursor currCursor = this.Cursor;
			ListView.SelectedListViewItemCollection selItems = listViewKeywords.SelectedItems;
			URI physAsset = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(m_CurrLogicalAsset.AssociatedUris);
			Minerex.MediaFrame.Classification.URIClassificationHelper urlHelper = new Minerex.MediaFrame.Classification.URIClassificationHelper();
			if (physAsset != null && urlHelper.IsOnlineMaterial(physAsset)) {
				List<string> succeedList = new List<string>();
				// Decremented before each item is handled, so it reaches 0 on the last item. With
				// 3 selected it reads 2, 1, 0, and only a failure on the third shows an OK-only
				// box with no question.
				int remainItems = selItems.Count;
				foreach (ListViewItem selItem in selItems) {
					remainItems--;
					KeywordImage keyImage = selItem.Tag as KeywordImage;
					string resultMsg;
					// The wait cursor is set for each item and the previous cursor is restored
					// after each result, before any message box appears.
					this.Cursor = Cursors.WaitCursor;
					// The end point is the start plus the duration in samples, at the start's
					// sample rate. Example: start 1000 and duration 250 give an end of 1250.
					bool bSucceed = AssetAction.CreateSubclip(physAsset, keyImage.Keyword.StartPoint,
						new TemporalPoint(keyImage.Keyword.StartPoint.Samples + keyImage.Keyword.Duration.Samples, keyImage.Keyword.StartPoint.SampleRate),
						NormalizePhrase(physAsset, keyImage.Keyword.Phrase), out resultMsg);
					if (bSucceed) {
						this.Cursor = currCursor;
						succeedList.Add(resultMsg);
					} else {
						this.Cursor = currCursor;
						// Defect ID: STIU00021399, Display the friendly keyword name if keyword is too long.
						string strKeywordName = keyImage.Keyword.Phrase;
						// Only the message text is cut here: a 40-character phrase shows its first
						// 32 characters followed by "...".
						if (strKeywordName.Length > 32) {
							strKeywordName = strKeywordName.Substring(0, 32);
							strKeywordName += "...";
						}
						string failedMsg = string.Format(Properties.Resources.Error_Creating_Keyword_Subclip, strKeywordName);
						failedMsg += "\n" + resultMsg + ".";
						if (remainItems > 0) {
							failedMsg += "\n" + Properties.Resources.Question_Continue_Creating_Subclips;
							if (MessageBox.Show(this, failedMsg, Properties.Resources.Error_Creating_Keyword_Subclip_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
								break;	// Close the questionnaire loop
						} else
							MessageBox.Show(this, failedMsg, Properties.Resources.Error_Creating_Keyword_Subclip_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			} else {
				MessageBox.Show(this, Properties.Resources.Error_Creating_Keyword_Subclip_Not_Online, Properties.Resources.Error_Creating_Keyword_Subclip_Title,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Passing true to SetDataObject keeps the data on the clipboard after the application
		/// exits. Any exception while building or copying is shown as a warning instead of being
		/// thrown.
		/// </summary>
		private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e) {
			try {
				IDataObject dataObject = null;
				MakeKeywordsCopyDragDataObject(out dataObject);
				if (dataObject != null)
					Clipboard.SetDataObject(dataObject, true);
			} catch (Exception ex) {
				MessageBoxEx.Show(this, Properties.Resources.Error_Unable_To_Copy, ex,
					Properties.Resources.Error_Unable_To_Copy_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Builds one line of drag text per selected item. Returns false and leaves dataObject null
		/// when nothing is selected, so callers must check for null.
		/// </summary>
		private bool MakeKeywordsCopyDragDataObject(out IDataObject dataObject) {
			dataObject = null;
			bool makeDataObject = false;
			StringBuilder sbTab = new StringBuilder();
			foreach (ListViewItem item in listViewKeywords.SelectedItems) {
				sbTab.AppendLine(listViewKeywords.GetDragText(item.Index));
				// Defect 19491: sets the bool to true if at least one item is selected
				makeDataObject = true;
			}
			// Defect 19491: checks if at least one data object exists before creating it.
			if (makeDataObject) {
				dataObject = new DataObject();
				dataObject.SetData(DataFormats.Text, sbTab.ToString()); // as .NET puts text on the clipboard; Mono would serialize the builder
				// A bitmap is added only for exactly one selected item. Its ImageIndex must fall
				// inside the small image list, so -1 (no image) is skipped.
				if (listViewKeywords.SelectedItems.Count == 1) {
					int index = listViewKeywords.SelectedItems[0].ImageIndex;
					if (index >= 0 && index < listViewKeywords.SmallImageList.Images.Count) {
						dataObject.SetData(DataFormats.Bitmap, listViewKeywords.SmallImageList.Images[index]);
					}
				}
			}
			return makeDataObject;
		}

		/// <summary>
		/// The order matters: clear the controls and the property bag first, then set the schema
		/// for the asset's domain, then rebuild the controls against that schema, then repaint the
		/// grid. Without a current asset nothing happens.
		/// </summary>
		private void RefreshCustomMetadata() {
			if (m_CurrLogicalAsset == null) return;

			// Reset the controller and propertybag
			m_CustomMetadataUIController.ClearAllControls();
			m_customDataPropertyBag.Properties.Clear();
			
			// Set the schema based on the domain of the asset
			UpdateLocalizedLogicalAssetSchema(m_CurrLogicalAsset.uri.Domain);

			// Initialize the custom metadata controls
			if (m_CurrLogicalAsset != null) {
				InitializeCustomMetadataDisplay();
			}
			gridCustomMetadata.Refresh();
		}

		/// <summary>
		/// Acts only when the dialog reports a change. It then reloads the logical asset from the
		/// metadata service and sends a local MetadataUpdated notification. A failure there is
		/// reported, but the custom metadata is refreshed either way.
		/// </summary>
		private void btnAddCustomField_Click(object sender, EventArgs e) {
			CustomMetadataEditorDlg dlg = new CustomMetadataEditorDlg();
			dlg.ShowDialog(this);
			if (dlg.CustomMetadataChanged) {
				try {
					m_CurrLogicalAsset = MetadataService.GetInstance().GetLogicalAsset(m_CurrLogicalAsset.uri);
					MetadataEvent metadataEvent = new MetadataEvent(MetadataEventType.MetadataUpdated, m_CurrLogicalAsset.uri, m_CurrLogicalAsset.urn);
					SubscriptionService.GetInstance().InvokeLocalNotify(metadataEvent);
				} catch (Exception exc) {
					MessageBoxEx.Show(this, Properties.Resources.Error_Updating_Following_Modifications, exc, 
						Properties.Resources.Error_Updating_Following_Modifications_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				RefreshCustomMetadata();
			}
		}

		/// <summary>
		/// The context menu items are rebuilt on every selection change. m_selected keeps the order
		/// of selection: after selecting A, B and C, deselecting C shows B's details, and
		/// deselecting the last item clears them.
		/// </summary>
		private void listViewKeywords_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
            // When the selection is changed of list items clear the existing one.
            contextMenuStripKeywordViewMode.Items.Clear();
            //Then get the fresh menu items and add them.
            var addedMenuItems = GetKeywordContextMenuItems();
            contextMenuStripKeywordViewMode.Items.AddRange(addedMenuItems.ToArray());
			if (e.IsSelected) {
				m_selected.Add(e.Item);
				SetSelectedInfo(e.Item);
			} else {
				if (m_selected.Contains(e.Item)) {
					m_selected.Remove(e.Item);
					if (m_selected.Count > 0) {
						SetSelectedInfo(m_selected[m_selected.Count - 1]);
					} else
						SetSelectedInfo(null);
				}
			}
			// this Raises the ListChanged event so that the context menu will be updated.
			NotifyMenuUpdate();
		}

		/// <summary>
		/// Reassign is enabled only with the logging role, a local asset URI, exactly one selected
		/// keyword, and both mark Tags set.
		/// </summary>
		private void UpdateReassignKeywordsButton() {
			// Use m_CurrLogicalAsset.uri.IsLocal instead of property LocalAccessFile to check local access file because the function
			// LocalAccessFile() may call to network.
			if (UserHasBrowseLoggingRole && m_CurrLogicalAsset != null && m_CurrLogicalAsset.uri != null && m_CurrLogicalAsset.uri.IsLocal &&
					listViewKeywords.SelectedItems.Count == 1 && textBoxKeywordMarkOut.Tag != null && textBoxKeywordMarkIn.Tag != null)
				ultraButtonKeywordReassign.Enabled = true;
			else
				ultraButtonKeywordReassign.Enabled = false;
		}

		/// <summary>
		/// For an item still in the list, it enables delete and subclip when the role and a local
		/// asset allow it. A keyword with a nonzero duration fills both marks, with the out point
		/// being start plus duration; a zero-duration keyword leaves the marks as they were. Both
		/// selection callbacks then get the keyword's ID.
		/// </summary>
		private void SetSelectedInfo(ListViewItem item) {
			if (item != null && listViewKeywords.Items.Contains(item))
			{
				if (UserHasBrowseLoggingRole && m_CurrLogicalAsset.uri.IsLocal)
				{
					ultraButtonKeywordDelete.Enabled = true;
					ultraButtonKeywordCreateSubclips.Enabled = true;
				}
				KeywordImage keyImage = (KeywordImage)item.Tag;
				if (keyImage != null) {
					if (keyImage.Keyword.Duration.Samples != 0) {
						// Update key window in/out points
						Keyword keyword = keyImage.Keyword;
						textBoxKeywordMarkIn.Text = keyword.TimecodeStart;
						textBoxKeywordMarkIn.Tag = new ImageVideoTimeReference(keyword.ImagePath, keyword.StartPoint, keyword.TimecodeStart,
							m_KeywordImageManager.ImageForKeywordImage(keyImage), true);
						textBoxKeywordMarkOut.Tag = new VideoTimeReference(keyword.StartPoint.Add(keyword.Duration), keyword.TimecodeEnd);
						textBoxKeywordMarkOut.Text = keyword.TimecodeEnd;
					}

					if (m_KeywordSelected != null) {
						m_KeywordSelected(keyImage.Keyword.ID, keyImage.Keyword.StartPoint);
					}

					if (m_KeywordSelectedCom != null) {
						m_KeywordSelectedCom(keyImage.Keyword.ID.ToString());
					}
				}
			} else {
				// No valid item: the three keyword buttons are disabled, and listeners get
				// Guid.Empty with TemporalPoint.Zero, or an empty string for COM.
				ultraButtonKeywordDelete.Enabled = false;
				ultraButtonKeywordReassign.Enabled = false;
				ultraButtonKeywordCreateSubclips.Enabled = false;

				if (m_KeywordSelected != null) {
					m_KeywordSelected(Guid.Empty, TemporalPoint.Zero);
				}

				if (m_KeywordSelectedCom != null) {
					m_KeywordSelectedCom("");
				}
			}

			// Runs on both paths because the mark Tags may have just changed.
			UpdateReassignKeywordsButton();
		}
		#endregion

		/// <summary>
		/// When set-to-current-frame is the menu's only item and must stay hidden, opening is
		/// cancelled so no empty menu appears. Otherwise only that item's visibility is changed.
		/// </summary>
		private void contextMenuStripThumbnail_Opening(object sender, CancelEventArgs e)
		{
			if (contextMenuStripThumbnail.Items.Count == 1 && contextMenuStripThumbnail.Items[0].Name == setToCurrentFrameToolStripMenuItem.Name && !m_bShow_SetToCurrentFrame_MenuItem)
			{
				e.Cancel = true;
				return;
			}
			
			// Remove the set to current frame menu item if set to current frame item should not be displayed.
			if (contextMenuStripThumbnail.Items.Count > 1 && !m_bShow_SetToCurrentFrame_MenuItem && contextMenuStripThumbnail.Items.ContainsKey(setToCurrentFrameToolStripMenuItem.Name))
			{
				contextMenuStripThumbnail.Items[setToCurrentFrameToolStripMenuItem.Name].Visible = false;
			}

			// Need to add back the set to current frame menu item if it should be displayed, 
			//	because otherwise the set to current frame item will only be shown once until the window is active again.
			if (m_bShow_SetToCurrentFrame_MenuItem && contextMenuStripThumbnail.Items.ContainsKey(setToCurrentFrameToolStripMenuItem.Name))
			{
				contextMenuStripThumbnail.Items[setToCurrentFrameToolStripMenuItem.Name].Visible = true;
			}
		}

		/// <summary>
		/// Arrays of logical assets or URIs go to the control's own drag handling. Any other data
		/// over a TabPage gets no effect and is passed to the drop helper stored under that page's
		/// Name, so each page needs an entry there. e.X and e.Y are screen coordinates and are
		/// converted to page coordinates.
		/// </summary>
		private void ultraTabPageControl_DragEnter(object sender, DragEventArgs e) {
			Point pt = new Point(e.X, e.Y);
			if (e.Data.GetDataPresent(typeof(LogicalAsset[]))) {
				OnDragEnter(e);
			} else if (e.Data.GetDataPresent(typeof(URI[]))) {
				OnDragEnter(e);
			} else  if (sender is TabPage) {
				e.Effect = DragDropEffects.None;
				m_tabPageDropHelpers[(sender as TabPage).Name].DragEnter((sender as TabPage).PointToClient(pt), e.Effect, e.Data);
			} 
		}

		/// <summary>
		/// Same routing as DragEnter, so the two stay consistent during one drag.
		/// </summary>
		private void ultraTabPageControl_DragOver(object sender, DragEventArgs e) {
			Point pt = new Point(e.X, e.Y);
			if (e.Data.GetDataPresent(typeof(LogicalAsset[]))) {
				OnDragOver(e);
			} else if (e.Data.GetDataPresent(typeof(URI[]))) {
				OnDragOver(e);
			} else if (sender is TabPage) {
				e.Effect = DragDropEffects.None;
				m_tabPageDropHelpers[(sender as TabPage).Name].DragOver((sender as TabPage).PointToClient(pt), e.Effect);
			} 
		}

		/// <summary>
		/// Same routing as DragEnter. Non-asset data is only passed on to the page helper with
		/// effect None.
		/// </summary>
		private void ultraTabPageControl_DragDrop(object sender, DragEventArgs e) {
			Point pt = new Point(e.X, e.Y);
			if (e.Data.GetDataPresent(typeof(LogicalAsset[]))) {
				OnDragDrop(e);
			} else if (e.Data.GetDataPresent(typeof(URI[]))) {
				OnDragDrop(e);
			} else if (sender is TabPage) {
				e.Effect = DragDropEffects.None;
				m_tabPageDropHelpers[(sender as TabPage).Name].Drop((sender as TabPage).PointToClient(pt), e.Effect, e.Data);
			} 
		}

		/// <summary>
		/// The page helper is told only when the sender is a TabPage, but the control's own
		/// DragLeave always runs.
		/// </summary>
		private void ultraTabPageControl_DragLeave(object sender, EventArgs e) {
			if (sender is TabPage) m_tabPageDropHelpers[(sender as TabPage).Name].DragLeave();
			OnDragLeave(e);
		}

		/// <summary>
		/// A drop is refused without the logging role, for a non-local asset, or while the drag
		/// came from this thumbnail. Otherwise a single ImageVideoTimeReference or an array of them
		/// is accepted as Copy, and other data keeps its current effect. The helper always sees the
		/// event.
		/// </summary>
		private void ultraPictureBoxMetadataThumbnail_DragEnter(object sender, DragEventArgs e) {
			// Make sure the user has the right to update the thumbnail
			if (!UserHasBrowseLoggingRole || m_CurrLogicalAsset.uri.IsLocal == false || m_bDraggingFromThumbnail) {
				e.Effect = DragDropEffects.None;
			} else {
				if (e.Data.GetDataPresent(typeof(ImageVideoTimeReference)) || e.Data.GetDataPresent(typeof(ImageVideoTimeReference[]))) {
					e.Effect = DragDropEffects.Copy;
				}
			}
			m_dropHelper.DragEnter(this.PointToClient(new Point(e.X, e.Y)), e.Effect, e.Data);
		}

		/// <summary>
		/// Repeats the DragEnter checks on every move, but passes the current mouse position to the
		/// helper instead of the event point.
		/// </summary>
		private void ultraPictureBoxMetadataThumbnail_DragOver(object sender, DragEventArgs e) {
			// Make sure the user has the right to update the thumbnail
			if (!UserHasBrowseLoggingRole || m_CurrLogicalAsset.uri.IsLocal == false || m_bDraggingFromThumbnail) {
				e.Effect = DragDropEffects.None;
			} else {
				if (e.Data.GetDataPresent(typeof(ImageVideoTimeReference)) || e.Data.GetDataPresent(typeof(ImageVideoTimeReference[]))) {
					e.Effect = DragDropEffects.Copy;
				}
			}
			m_dropHelper.DragOver(this.PointToClient(Control.MousePosition), e.Effect);
		}

		private void ultraPictureBoxMetadataThumbnail_DragLeave(object sender, EventArgs e) {
			m_dropHelper.DragLeave();
		}

		/// <summary>
		/// Checks the same rules again at the drop itself. A single reference wins over an array,
		/// and from an array only the first element sets the thumbnail. An empty array changes
		/// nothing. The helper's Drop runs whether or not the thumbnail was set.
		/// </summary>
		private void ultraPictureBoxMetadataThumbnail_DragDrop(object sender, DragEventArgs e) {
			// Make sure the user has the right to update the thumbnail
            if (UserHasBrowseLoggingRole && m_CurrLogicalAsset.uri.IsLocal && m_bDraggingFromThumbnail == false) {
                if (e.Data.GetDataPresent(typeof(ImageVideoTimeReference))) {
				    ImageVideoTimeReference dragObj = (ImageVideoTimeReference)e.Data.GetData(typeof(ImageVideoTimeReference));
				    if (dragObj != null) {
                        SetThumbnail(dragObj);
                    }
                } else if (e.Data.GetDataPresent(typeof(ImageVideoTimeReference[]))) {
				    ImageVideoTimeReference[] dragObjs = (ImageVideoTimeReference[])e.Data.GetData(typeof(ImageVideoTimeReference[]));
				    if (dragObjs.Length > 0) {
					    SetThumbnail(dragObjs[0]);
				    }
			    }
			}
			m_dropHelper.Drop(this.PointToClient(Control.MousePosition), e.Effect, e.Data);
		}

		private void CoreMetadataView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e) {
		}

	}
}
