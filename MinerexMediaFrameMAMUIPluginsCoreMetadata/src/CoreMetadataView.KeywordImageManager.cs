/*
 * Keeps a keyword model and a Windows Forms list view in step for the metadata view, and keeps
 * keyword thumbnails loading in the background. The model, m_KeywordData, holds the current
 * keyword images plus added, removed and modified lists, and is read and written under a lock on
 * itself. Two image lists share index 0 (loading) and index 1 (no image) as placeholders. Edits
 * arrive through AddKeyword, RemoveKeyword, SetKeywordImage and the bulk update methods, which
 * change the model, add or patch rows built by ListViewItemFromKeywordImage, and call
 * RunKeywordImageLoadWorkerThread. A persisted flag picks the thumbnail or details layout, and the
 * Memento property snapshots and restores the model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx;
using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
	public partial class CoreMetadataView : MAMUIAssetDetailsControl, ICoreMetadataControl
	{

        #region KeywordImageManager

        /// <summary>
        /// Class to BLT Keywords in and out of the metadata and maintain the underlying complex object
        /// There is no prysical grid control housed in this class. Instead the so called keyword "graph" 
        /// is kept up to date via the controlling object, ie the CoreMetaData object
        /// </summary>
        internal partial class KeywordImageManager : MetadataObject
        {
            #region -> Initialization

            /// <summary>
            /// 
            /// </summary>
            public void Init()
            {
                // clear the list
                m_KeywordImageList.Images.Clear();
                m_detailViewKeywordImageList.Images.Clear();

                // add the dummy image, which is never deleted
                Image sharedDefaultKeywordImage = MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUISharedResourceManager.SharedToolbarItem.Keyword);
                // Init must run after both lists are emptied so the placeholders land at index 0
                // and 1; SetKeywordImage and the memento setter rely on 0 meaning "loading" and 1
                // meaning "no image".
                Image sharedDefaultThumbnailImage = MAMUISharedResourceManager.GetInstance().GetSharedThumbnailImage(MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedThumbnailImage.Loading);
                // ImageSize is set from the loading thumbnail before anything is added, so every
                // image stored in this list, placeholders included, is kept at that size.
                m_KeywordImageList.ImageSize = sharedDefaultThumbnailImage.Size;
                m_KeywordImageList.Images.Add(sharedDefaultThumbnailImage);
                // The details list gets the small keyword icon at the same index 0, so one
                // ImageIndex on a KeywordImage is valid in whichever list the current layout uses.
                m_detailViewKeywordImageList.Images.Add(sharedDefaultKeywordImage);

                // add the dummy image, which is never deleted
                Image noImage = MAMUISharedResourceManager.GetInstance().GetSharedThumbnailImage(MAMUISharedResourceManager.SharedThumbnailImage.None);
                // Index 1 holds the "None" thumbnail, which SetKeywordImage assigns when a
                // keyword's image path is empty; the details list again uses the keyword icon so
                // indices stay aligned.
                m_KeywordImageList.Images.Add(noImage);
                m_detailViewKeywordImageList.Images.Add(sharedDefaultKeywordImage);

                UpdateKeywordListStyle();
            }

            /// <summary>
            /// Stops the image loader, then empties the model and both image lists, placeholders
            /// included, so nothing can be shown from ImageForKeywordImage until Init fills the
            /// lists again.
            /// </summary>
            public void Clear()
            {
                //send a signal to stop the thread if one is running
                //and wait for it to finish what it's doing
                //keyword images loader

                m_imageLoaderKiller.Set();
                // Join blocks the calling thread until the loader thread has finished.
                m_KeywordImageLoadThread.Join(); //block until the thread dies
                // The stop event is lowered only after the worker has exited, so the signal stays
                // raised for the whole time the worker is finishing and a later loader does not
                // start with it already set.
                m_imageLoaderKiller.Reset();

                // The change lists are cleared together with KeywordImages, so no add, remove or
                // modify record survives a Clear.
                lock (m_KeywordData)
                {
                    m_KeywordData.KeywordImages.Clear();
                    m_KeywordData.AddedKeywordImages.Clear();
                    m_KeywordData.RemovedKeywordImages.Clear();
                    m_KeywordData.ModifiedKeywordImages.Clear();
                }
                m_KeywordImageList.Images.Clear();
                m_detailViewKeywordImageList.Images.Clear();
            }

            /// <summary>
            /// Rows are removed before FillKeywordListView runs, so that method finds no selected
            /// row and the rebuilt list starts with nothing selected.
            /// </summary>
            public void Refresh()
            {
                m_ListView.Items.Clear();
                FillKeywordListView();
            }
            #endregion

            #region -> Input / Output
            /// <summary>
            /// Call this method to set initial list of metadata keywords
            /// This is supposed to be called only when the control loads metadata for the first time
            /// so it stops all image loading operations and then restarts the loading tread
            /// </summary>
            /// <param name="keywords"></param>
            public void UpdateKeywords(Keyword[] keywords)
            {
                // If the grid is open then don't update but set a flag for sorting update.
                // Updating the grid in the middle of an edit causes problems.
                if(m_ListView.AmEditing)
                {
                    // The keywords passed in are not kept; only the flag records that the list is
                    // out of date while a cell editor is open.
                    m_bKeywordListDirty = true;
                    return;
                }

                // The dirty flag is cleared only when an update really goes through.
                m_bKeywordListDirty = false;

                lock (m_KeywordData)
                {
                    // Only the current list is emptied; the added, removed and modified lists keep
                    // their entries across this reload.
                    m_KeywordData.KeywordImages.Clear();

                    // create new rows
                    foreach (Keyword keyword in keywords)
                        AddKeywordInternal(keyword);
                }

                // trigger a list view update
                UpdateKeywordListView();

                // start an image loader worker thread
                RunKeywordImageLoadWorkerThread();
            }

            /// <summary>
            /// Appends without clearing the model or checking for an open editor, and rebuilds the
            /// whole list view with FillKeywordListView instead of patching rows; it does not
            /// record the keywords in AddedKeywordImages or change m_LogicalAsset.
            /// </summary>
            public void AddKeywords(Keyword[] keywords)
            {
                // create new rows
                foreach (Keyword keyword in keywords)
                    AddKeywordInternal(keyword);

                // trigger a list view update
                FillKeywordListView();

                // start an image loader worker thread
                RunKeywordImageLoadWorkerThread();
            }

            /// <summary>
            /// add a new keywordRow to the big dictionary
            /// </summary>
            /// <param name="keyword"></param>
            public KeywordImage AddKeyword(Keyword keyword)
            {
                // add to the back end data structures
                KeywordImage ki = AddKeywordInternal(keyword);

                // The row is built for whichever layout is active, and its Tag is the new model
                // object.
                ListViewItem lvi = ListViewItemFromKeywordImage(ki);

                // EnsureVisible uses lvi.Index, which only has a real value once the row is in the
                // list, so selection and scrolling come after Add.
                if (m_ListView.Items.Add(lvi) != null)
                {
                    m_ListView.SelectedItems.Clear();
                    m_ListView.EnsureVisible(lvi.Index); //If the keywords overflow, scroll down
                    lvi.Selected = true;
                }

                // Marks the keyword as added since the last snapshot, under the same lock used for
                // the rest of the model.
                lock (m_KeywordData)
                {
                    m_KeywordData.AddedKeywordImages.Add(ki);
                }

                // The asset's keyword array is rebuilt as a copy plus the new keyword, since
                // arrays cannot grow; the same Keyword object ends up in both the model and the
                // asset.
                List<Keyword> kl = new List<Keyword>();
                foreach (Keyword k in m_LogicalAsset.Keywords)
                    kl.Add(k);
                kl.Add(keyword);

                m_LogicalAsset.Keywords = kl.ToArray();

                // start an image loader worker thread
                RunKeywordImageLoadWorkerThread();
                return ki;
            }

            /// <summary>
            /// called from the CoreMetadataView
            /// when a user selects an image with a mouse
            /// it changes the image index and signals the image loading thread
            /// </summary>
            /// <param name="id">the keyword id</param>
            /// <param name="imagePath"></param>
            public bool SetKeywordImage(Guid id, string imagePath)
            {
                // Looks for the keyword among the list rows, not the model, so a keyword without a
                // row is not found and the method returns false. A row matches only when the ID is
                // equal and the stored path differs, so passing the same path again changes
                // nothing. imagePath is only compared and tested for emptiness here; this method
                // does not store it.
                bool retval = false;

                foreach (ListViewItem lvi in m_ListView.Items)
                {
                    if (!(lvi.Tag is KeywordImage))
                        continue;
                    KeywordImage ki = lvi.Tag as KeywordImage;
                    if ((ki.Keyword.ID == id) && (ki.Keyword.ImagePath.CompareTo(imagePath) != 0))
                    {
                        // An empty path shows the "None" image at index 1 and is not added to
                        // ModifiedKeywordImages; a non-empty path shows the loading image at index
                        // 0 and flags the item for the loader.
                        if (string.IsNullOrEmpty(imagePath))
                            ki.ImageIndex = 1;
                        else
                        {
                            ki.ImageIndex = 0;
                            ki.ImageLoadPending = true;

                            lock (m_KeywordData)
                            {
                                // The Contains check keeps one entry per object even when the
                                // image is changed several times.
                                if (!m_KeywordData.ModifiedKeywordImages.Contains(ki))
                                    m_KeywordData.ModifiedKeywordImages.Add(ki);
                            }
                        }
                        // The loader is started in both branches, and break limits the change to
                        // the first matching row.
                        RunKeywordImageLoadWorkerThread();
                        retval = true;
                        break;
                    }
                }

                return retval;
            }

            /// <summary>
            /// Linear search of the model under its lock; returns the first keyword with the given
            /// ID, or null when none matches.
            /// </summary>
            public Keyword GetKeyword(Guid id)
            {
                lock (m_KeywordData)
                {
                    foreach (KeywordImage ki in m_KeywordData.KeywordImages)
                        if (ki.Keyword.ID == id)
                            return ki.Keyword;
                }
                return null;

            }

            /// <summary>
            /// The asset array is filtered by reference, so only this exact Keyword object is
            /// dropped, not other objects that share its ID.
            /// </summary>
            public void RemoveKeyword(KeywordImage keywordImage)
            {
                List<Keyword> kl = new List<Keyword>();
                foreach (Keyword k in m_LogicalAsset.Keywords)
                    if (k != keywordImage.Keyword)
                        kl.Add(k);

                m_LogicalAsset.Keywords = kl.ToArray();

                // remove from the model
                lock (m_KeywordData)
                {
                    // An item added in this session is taken out of AddedKeywordImages and still
                    // appended to RemovedKeywordImages.
                    m_KeywordData.KeywordImages.Remove(keywordImage);
                    m_KeywordData.AddedKeywordImages.Remove(keywordImage);
                    m_KeywordData.RemovedKeywordImages.Add(keywordImage);
                }

                // remove from the list view
                ListViewItem lvi = null;

                // The row is found by Tag reference, which only works while the row's Tag is this
                // same KeywordImage object; UpdateKeywordListView replaces Tags with the current
                // model objects.
                foreach (ListViewItem existing in m_ListView.Items)
                    if (existing.Tag == keywordImage)
                    {
                        lvi = existing;
                        break;
                    }

                if (lvi != null)
                    m_ListView.Items.Remove(lvi);
            }

            /// <summary>
            /// Any argument that is not a boxed Guid, null included, just leaves the list with
            /// nothing selected; otherwise the first row whose keyword has that ID is selected and
            /// scrolled into view.
            /// </summary>
            public void SetSelectedKeyword(object keywordGuid)
            {
                m_ListView.SelectedItems.Clear();
                if (!(keywordGuid is Guid))
                    return;
                Guid id = (Guid)keywordGuid;

                foreach (ListViewItem lvi in m_ListView.Items)
                {
                    if (lvi.Tag is KeywordImage && (lvi.Tag as KeywordImage).Keyword.ID == id)
                    {
                        lvi.Selected = true;
                        lvi.EnsureVisible();
                        break;
                    }
                }
            }

            /// <summary>
            /// The getter returns the persisted flag, but the setter compares the value with the
            /// layout the columns actually show (ViewMode), so setting the value the list already
            /// displays does nothing.
            /// </summary>
            public bool ShowThumbnails
            {
                get
                { return m_PersistentSettings.ShowKeywordThumbnails; }
                set
                {
                    if ((this.ViewMode == KeywordViewMode.Thumbnail) && !value
                        || ((this.ViewMode == KeywordViewMode.Details) && (value == true)))
                    {
                        int sortColumn;
                        MAMUIShared.List.SortOrder sortOrder;
                        m_ListView.GetSortColumn(out sortColumn, out sortOrder);

                        // Selection and rows are cleared before the flag changes, so
                        // FillKeywordListView builds rows for the new layout and finds no old
                        // selection to restore.
                        m_ListView.SelectedItems.Clear();
                        m_ListView.Items.Clear();
                        m_PersistentSettings.ShowKeywordThumbnails = value;
                        UpdateKeywordListStyle();
                        FillKeywordListView();

                        // The thumbnail layout has one extra leading image column, so the sort
                        // column index is shifted by one: sorting by keyword is column 1 in
                        // thumbnails and column 0 in details.
                        if (value)
                        {
                            m_ListView.SetSortColumn(sortColumn + 1, sortOrder);
                        }
                        else
                        {
                            m_ListView.SetSortColumn(sortColumn - 1, sortOrder);
                        }
                        m_ListView.ConditionalSort();
                    }
                }
            }

            /// <summary>
            /// Reads the layout from the first column's Tag: FillKeywordListView sets it to null in
            /// the thumbnail layout and to typeof(string) in the details layout.
            /// </summary>
            public KeywordViewMode ViewMode
            {
                get
                {
                    //assumes this can only be set to one of two values, details view and thumbnail view.
                    if (m_ListView.Columns[0].Tag != null)
                    {
                        return KeywordViewMode.Details;
                    }
                    return KeywordViewMode.Thumbnail;
                }
            }

            /// <summary>
            /// Always reads from the thumbnail image list, whatever layout is showing.
            /// </summary>
            public Image ImageForKeywordImage(KeywordImage ki)
            {
                return m_KeywordImageList.Images[ki.ImageIndex];
            }

            /// <summary>
            /// refreshes the grid as a result of an update on the current keyword
            /// </summary>
            public void UpdateKeywordListView()
            {
                // Patches rows in place instead of rebuilding them. For each model entry it builds
                // a fresh row, finds the existing row with the same keyword ID, copies over only
                // the texts that differ, and appends the fresh row when no match exists; a second
                // pass drops rows whose ID is no longer in the model. BeginUpdate and EndUpdate
                // hold off repainting during the patch.
                m_ListView.BeginUpdate();

                lock (m_KeywordData)
                {
                    // update items
                    foreach (KeywordImage ki in m_KeywordData.KeywordImages)
                    {
                        bool createdListItem = false;
                        
                        ListViewItem lviKeywordNew = ListViewItemFromKeywordImage(ki);

                        foreach (ListViewItem lviKeywordExisting in m_ListView.Items)
                        {
                            // Rows are matched by keyword ID, not by object, so a model object
                            // replaced by one with the same ID still updates its existing row.
                            if (!(lviKeywordExisting.Tag as KeywordImage).Keyword.ID.Equals(ki.Keyword.ID))
                                continue;

                            // update only the resulting subitem which is different than before
                            // to ensure that there is no screen flickering
                            for (int i = 0; i < lviKeywordNew.SubItems.Count; i++)
                            {
                                // Cells are matched by Name, which is why
                                // ListViewItemFromKeywordImage names every cell; a fresh cell with
                                // no name, or a name the existing row lacks, is skipped.
                                if (lviKeywordNew.SubItems[i].Name != null && lviKeywordExisting.SubItems.ContainsKey(lviKeywordNew.SubItems[i].Name))
                                {
                                    // Item found.
                                    if (lviKeywordNew.SubItems[i].Text != lviKeywordExisting.SubItems[lviKeywordNew.SubItems[i].Name].Text)
                                        lviKeywordExisting.SubItems[lviKeywordNew.SubItems[i].Name].Text = lviKeywordNew.SubItems[i].Text;

                                    // Update Tag field.
                                    lviKeywordExisting.SubItems[lviKeywordNew.SubItems[i].Name].Tag = lviKeywordNew.SubItems[i].Tag;
                                }
                            }

                            if (lviKeywordExisting.Text != lviKeywordNew.Text)
                                lviKeywordExisting.Text = lviKeywordNew.Text;
                            // The Tag is swapped to the current model object so that lookups by
                            // Tag reference, as in RemoveKeyword, find this row.
                            lviKeywordExisting.Tag = lviKeywordNew.Tag;

                            // The row's image index is compared with the one built from the
                            // current model object.
                            if (lviKeywordExisting.ImageIndex != lviKeywordNew.ImageIndex)
                                lviKeywordExisting.ImageIndex = lviKeywordNew.ImageIndex;

                            if (lviKeywordExisting.Name != lviKeywordNew.Name)
                                lviKeywordExisting.Name = lviKeywordNew.Name;

                            createdListItem = true;
                            break;
                        }

                        if (!createdListItem)
                            m_ListView.Items.Add(lviKeywordNew);
                    }

                    // remove stale items
                    List<ListViewItem> itemsToRemove = new List<ListViewItem>();

                    // Stale rows are collected first and removed afterwards, because the Items
                    // collection cannot be changed while it is being enumerated.
                    foreach (ListViewItem existing in m_ListView.Items)
                    {
                        bool stale = true;
                        foreach (KeywordImage ki in m_KeywordData.KeywordImages)
                        {
                            if (ki.Keyword.ID == (existing.Tag as KeywordImage).Keyword.ID)
                            {
                                stale = false;
                                break;
                            }
                        }
                        if (stale)
                            itemsToRemove.Add(existing);
                    }

                    foreach (ListViewItem lvi in itemsToRemove)
                        m_ListView.Items.Remove(lvi);
                }

                // EndUpdate comes before sorting, so the sort runs on the fully patched rows.
                m_ListView.EndUpdate();

                m_ListView.ConditionalSort();
            }

            /// <summary>
            /// refreshes data model and reloads images
            /// </summary>
            public void FillKeywordListView()
            {
                //determine if an item is selected
                int selected = -1;
                // Selection is remembered by position, not by keyword: if the third row was
                // selected, the third model entry is selected after the rebuild, whichever keyword
                // that is.
                for (int i = 0; i < m_ListView.Items.Count; ++i)
                {
                    ListViewItem lvi = m_ListView.Items[i];
                    if (null != lvi && lvi.Selected)
                    {
                        selected = i;
                        break;
                    }
                }
                
                lock (m_KeywordData)
                {
                    m_ListView.BeginUpdate();

                    // discard the old grid
                    m_ListView.Items.Clear();
                    // Clearing the list view removes its columns as well as its rows, so both
                    // layouts rebuild all columns below.
                    m_ListView.Clear();

                    // create new grid

                    if (m_PersistentSettings.ShowKeywordThumbnails)
                    {
                        m_ListView.SmallImageList = m_KeywordImageList;

						//create first custom instance of ColumnHeader for our own purpose
						ColumnHeader givenHeader;
                        m_ListView.MultiLineText = true;
                        m_ListView.HeaderStyle = ColumnHeaderStyle.Clickable;
                        // The keyword column gets the width left after the image, the fixed 72 and
                        // the 2 for borders; for example a 500 pixel wide list with 64 pixel
                        // thumbnails gives 500 - 64 - 72 - 2 = 362.
                        int middleColWidth = m_ListView.DisplayRectangle.Width - m_KeywordImageList.ImageSize.Width - 72-2; //-2 accounts for column border 

                        // add a thumbnail column
                        givenHeader = m_ListView.Columns.Add("Thumbnail", Resources.Header_Text_Thumbnail);
                        // A null Tag on the first column is what ViewMode reads as the thumbnail
                        // layout.
                        givenHeader.Tag = null;

                        // add a keyword column
                        givenHeader = m_ListView.Columns.Add(Resources.Header_Text_Keyword, middleColWidth, HorizontalAlignment.Left);
                        givenHeader.Tag = typeof(string);

                        // add timecoded columns
                        givenHeader = m_ListView.Columns.Add(Resources.Header_Text_MarkInOut, 80, HorizontalAlignment.Left);
                        givenHeader.Tag = typeof(string);

                        // add timecoded columns
                        givenHeader = m_ListView.Columns.Add(Resources.Header_Text_Duration, 80, HorizontalAlignment.Left);
                        givenHeader.Tag = typeof(string);

                        foreach (ColumnHeader ch in m_ListView.Columns)
                        {
                            int Width = ch.Width;
                        }
                    }
                    else
                    {
                        // The details layout shows the small keyword icons from the second image
                        // list, at the same indices as the thumbnails.
                        m_ListView.SmallImageList = m_detailViewKeywordImageList;
                        m_ListView.HeaderStyle = ColumnHeaderStyle.Clickable;
                        m_ListView.MultiLineText = false;

                        //create first custom instance of ColumnHeader for our own purpose
                        ColumnHeader givenHeader;
                        
                        // add a keyword column
                        givenHeader = m_ListView.Columns.Add(Resources.Header_Text_Keyword, 10, HorizontalAlignment.Left);
                        // typeof(string) on column 0 is what makes ViewMode report the details
                        // layout.
                        givenHeader.Tag = typeof(string);
                        m_ListView.Columns[0].Name = "Thumbnail";
                        // add timecoded columns
                        givenHeader = m_ListView.Columns.Add(Resources.Header_Text_MarkIn, 80, HorizontalAlignment.Left);
                        givenHeader.Tag = typeof(string);

                        givenHeader = m_ListView.Columns.Add(Resources.Header_Text_MarkOut, 80, HorizontalAlignment.Left);
                        givenHeader.Tag = typeof(string);

                        givenHeader = m_ListView.Columns.Add(Resources.Header_Text_Duration, 80, HorizontalAlignment.Left);
                        givenHeader.Tag = typeof(string);
                    }

                    // populate the list view
                    int nIterator = 0;
                    // Rows are added in model order before sorting, which is the order the
                    // remembered selection index refers to.
                    foreach (KeywordImage ki in m_KeywordData.KeywordImages)
                    {
                        ListViewItem lvi = ListViewItemFromKeywordImage(ki);
                        if (nIterator == selected)
                            lvi.Selected = true;
                        m_ListView.Items.Add(lvi);
                        nIterator++;
                    }

                    if (m_PersistentSettings.ShowKeywordThumbnails)
                    {
                        // Fixup column widths if needed.
                        if (m_PersistentSettings.KeywordThumbnailsViewColumnWidths.Length == 0)
                        {
                            // The first time through, the width array is created with three
                            // entries while this layout has four columns, so
                            // UpdatePersistentSettings saves min(3, 4) = 3 widths and a later
                            // restore sets only columns 0 to 2.
                            m_PersistentSettings.KeywordThumbnailsViewColumnWidths = new int[3];

							// The image column is the thumbnail width plus 5; the two time columns
							// fit their content when rows exist and their header text otherwise,
							// then the keyword column takes the remaining width.
							m_ListView.Columns[0].Width = m_ListView.SmallImageList.ImageSize.Width + 5;
							ColumnHeaderAutoResizeStyle autoResizeStyle = m_ListView.Items.Count > 0 ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize;
							m_ListView.AutoResizeColumn(2, autoResizeStyle);
							m_ListView.AutoResizeColumn(3, autoResizeStyle);

							FitRemainingColumn(1); //width to remaining space

                            UpdatePersistentSettings();
                        }
                        else
                        {
                            // restore saved column widths
                            for (int i = 0; i < m_PersistentSettings.KeywordThumbnailsViewColumnWidths.Length; i++)
                            {
                                // Restored widths are applied by index to the columns just
                                // created.
                                m_ListView.Columns[i].Width = m_PersistentSettings.KeywordThumbnailsViewColumnWidths[i];
                            }
                        }
                    }
                    else //Now in details view
                    {
                        if (!m_bDetailViewKeywordItemRectInitialized)
                        {
                            m_bDetailViewKeywordItemRectInitialized = true;
                        }
                        // Fixup column widths if needed.
                        if (m_PersistentSettings.KeywordDetailsViewColumnWidths.Length == 0)
                        {
                            // Four entries, one for each details column; the three time columns
                            // are sized first so column 0 can take what is left.
                            m_PersistentSettings.KeywordDetailsViewColumnWidths = new int[4];
                            ColumnHeaderAutoResizeStyle autoResizeStyle = m_ListView.Items.Count > 0 ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize;
                            m_ListView.AutoResizeColumn(1, autoResizeStyle);
                            m_ListView.AutoResizeColumn(2, autoResizeStyle);
                            m_ListView.AutoResizeColumn(3, autoResizeStyle);

							FitRemainingColumn(0);

                            UpdatePersistentSettings();
                        }
                        else
                        {
                            // restore saved column widths
                            for (int i = 0; i < m_PersistentSettings.KeywordDetailsViewColumnWidths.Length; i++)
                            {
                                m_ListView.Columns[i].Width = m_PersistentSettings.KeywordDetailsViewColumnWidths[i];
                            }
                        }
                    }

                    m_ListView.EndUpdate();

                    // Sorting runs after EndUpdate, still inside the model lock.
                    m_ListView.ConditionalSort();
                }
			}

            /// <summary>
            /// True when any keyword's StartPoint equals the given point by Equals; a null point,
            /// or keywords with no start point, never match.
            /// </summary>
            public bool IsKeywordLocation(TemporalPoint tp)
            {
                if (tp == null)
                    return false;
                lock (m_KeywordData)
                {
                    foreach (KeywordImage ki in m_KeywordData.KeywordImages)
                    {
                        if (ki.Keyword.StartPoint != null)
                        {
                            if (ki.Keyword.StartPoint.Equals(tp))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Matches on the start point's Samples value alone, so any keyword starting at that
            /// frame count returns true.
            /// </summary>
            public bool IsKeywordLocation(long frameNumber)
            {
                lock (m_KeywordData)
                {
                    if (m_KeywordData == null)
                        return false;
                    foreach (KeywordImage ki in m_KeywordData.KeywordImages)
                    {
                        if (ki.Keyword.StartPoint != null)
                        {
                            if (ki.Keyword.StartPoint.Samples == frameNumber)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;

            }

            /// <summary>
            /// Sums the widths of every other column and gives the chosen column what is left of
            /// the list's display width; for example a 500 pixel list with other columns of 69, 80
            /// and 80 gives the target 500 - 229 = 271.
            /// </summary>
            public void FitRemainingColumn(int iColumnNumber)
            {
                // Get list width.
                Rectangle rcList = m_ListView.DisplayRectangle;

                // Get width of all columns.
                int nTotalWidth = 0;
                int nColumnNumber = 0;
                foreach (ColumnHeader colHead in m_ListView.Columns)
                {
                    if (nColumnNumber != iColumnNumber)
                        nTotalWidth += colHead.Width;
                    nColumnNumber++;
                }

                // Compute remaining width.
                rcList.Width -= nTotalWidth;

                // Set column width to fit remaining space.
                m_ListView.Columns[iColumnNumber].Width = rcList.Width;
            }


            /// <summary>
            /// Builds a new row for the active layout without adding it to the list. Thumbnail rows
            /// have an empty main cell for the image, then cells named Phrase, Start_End and
            /// Duration; details rows put the phrase in the main cell, then Start, End and
            /// Duration. UpdateKeywordListView relies on these cell names.
            /// </summary>
            public ListViewItem ListViewItemFromKeywordImage(KeywordImage keywordImage)
            {
                ListViewItem lvi;

                if (m_PersistentSettings.ShowKeywordThumbnails)
                {
                    lvi = new ListViewItem("");                
                    // The index refers to whichever image list FillKeywordListView attached; both
                    // lists keep the same placeholder indices.
                    lvi.ImageIndex = keywordImage.ImageIndex;

                    ListViewItem.ListViewSubItem firstName = new ListViewItem.ListViewSubItem();
                    firstName.Text = keywordImage.Keyword.Phrase;
                    firstName.Name = "Phrase";
                    firstName.Tag = new MediaFrameListView.HilightedField("phrase");
                    lvi.SubItems.Add(firstName);
                    
                    ListViewItem.ListViewSubItem InOutSubItem = new ListViewItem.ListViewSubItem();
                    InOutSubItem.Text = MakeInPointOutPointString(keywordImage);
                    InOutSubItem.Name = "Start_End";
                    lvi.SubItems.Add(InOutSubItem);

                    ListViewItem.ListViewSubItem DurationSubItem = new ListViewItem.ListViewSubItem();
                    // A duration of zero samples shows as an empty cell instead of a zero
                    // timecode.
                    if (keywordImage.Keyword.Duration.Samples == 0)
                    {
                        DurationSubItem.Text = "";
                    }
                    else
                    {
                        DurationSubItem.Text = keywordImage.Keyword.Duration.ToTimecode().ToString();
                    }
                    DurationSubItem.Name = "Duration";
                    lvi.SubItems.Add(DurationSubItem);
                }
                else
                {
                    lvi = new ListViewItem(keywordImage.Keyword.Phrase);
                    lvi.ImageIndex = keywordImage.ImageIndex;
                    lvi.Name = "Phrase";
                    // .NET names the first sub item with the item; Mono keeps the two names apart.
                    lvi.SubItems[0].Name = lvi.Name;

                    ListViewItem.ListViewSubItem firstName = new ListViewItem.ListViewSubItem();
                    firstName.Text = keywordImage.Keyword.TimecodeStart.ToString();
                    firstName.Name = "Start";
                    lvi.SubItems.Add(firstName);

                    ListViewItem.ListViewSubItem secondName = new ListViewItem.ListViewSubItem();
                    // A keyword without an end timecode shows an empty End cell.
                    if (keywordImage.Keyword.TimecodeEnd == null)
                    {
                        secondName.Text = "";
                    }
                    else
                    {
                        secondName.Text = keywordImage.Keyword.TimecodeEnd.ToString();
                    }
                    secondName.Name = "End";
                    lvi.SubItems.Add(secondName);

                    ListViewItem.ListViewSubItem DurationSubItem = new ListViewItem.ListViewSubItem();
                    if (keywordImage.Keyword.Duration.Samples == 0)
                    {
                        DurationSubItem.Text = "";
                    }
                    else
                    {
                        DurationSubItem.Text = keywordImage.Keyword.Duration.ToTimecode().ToString();
                    }
                    DurationSubItem.Name = "Duration";
                    lvi.SubItems.Add(DurationSubItem);
                    // In the details layout the phrase is in cell 0, so the highlight marker goes
                    // there instead of on a separate cell.
                    lvi.SubItems[0].Tag = new MediaFrameListView.HilightedField("phrase");
                }

                lvi.Tag = keywordImage; // important for one-to-one model-grid mapping
                return lvi;
            }
            #endregion

            #region -> Event Handlers
            /// <summary>
            /// Call this method to update persistent grid view settings
            /// </summary>
            public void UpdatePersistentSettings()
            {
                if (ViewMode == KeywordViewMode.Details)
                {
                    // save column widths
                    for (int i = 0; i < Math.Min(m_PersistentSettings.KeywordDetailsViewColumnWidths.Length, m_ListView.Columns.Count); i++)
                    {
                        m_PersistentSettings.KeywordDetailsViewColumnWidths[i] = m_ListView.Columns[i].Width;
                    }
                }
                else
                {
                    // save column widths
                    for (int i = 0; i < Math.Min(m_PersistentSettings.KeywordThumbnailsViewColumnWidths.Length, m_ListView.Columns.Count); i++)
                    {
                        m_PersistentSettings.KeywordThumbnailsViewColumnWidths[i] = m_ListView.Columns[i].Width;
                    }
                }
            }

            /// <summary>
            /// Opens the editor on the phrase cell of the first selected row: cell 1 in the
            /// thumbnail layout, cell 0 in the details layout. It goes through
            /// KeywordSubItemClicked, so the same role and local-asset checks apply.
            /// </summary>
            public void InvokeSelectedKeywordDescriptionInplaceEdit()
            {
                if (m_ListView.SelectedItems == null || m_ListView.SelectedItems.Count < 1)
                    return;

                // make an "instant" edit subitem clicked event
                ListViewItem selectedListViewItem = m_ListView.SelectedItems[0];

                int subItem = 0;
                if (this.ViewMode == KeywordViewMode.Thumbnail)
                {
                    subItem = 1;
                }
                else
                    subItem = 0;

                SubItemEventArgs sie = new SubItemEventArgs(selectedListViewItem, subItem);
                KeywordSubItemClicked(m_ListView, sie);
            }

            public void KeywordSubItemClicked(object sender, SubItemEventArgs e)
            {
                // Editing needs both the browse-logging role and an asset whose URI is local;
                // otherwise clicks do nothing.
                if (UserHasBrowseLoggingRole && m_LogicalAsset.uri.IsLocal)
                {
                    if (this.ViewMode == CoreMetadataView.KeywordImageManager.KeywordViewMode.Thumbnail)
                    {
                        // In the thumbnail layout the phrase (1) and the in/out cell (2) are
                        // editable, while the image (0) and duration (3) cells are not.
                        if (e.SubItem == 1)
                        {
                            m_ListView.StartEditing(m_txtBoxKeywordDescriptionEditor, e.Item, e.SubItem);
                        }
                        else if (e.SubItem == 2)
                        {
                            m_ListView.StartEditing(m_txtBoxKeywordDescriptionEditor, e.Item, e.SubItem);
                        }
                    }
                    else
                    {
                        // In the details layout the phrase, start and end cells (0 to 2) are
                        // editable and duration (3) is not; every editable cell uses the same text
                        // box editor.
                        if (e.SubItem == 0)
                        {
                            m_ListView.StartEditing(m_txtBoxKeywordDescriptionEditor, e.Item, e.SubItem);
                        }
                        else if (e.SubItem == 1)
                        {
                            m_ListView.StartEditing(m_txtBoxKeywordDescriptionEditor, e.Item, e.SubItem);
                        }
                        else if (e.SubItem == 2)
                        {
                            m_ListView.StartEditing(m_txtBoxKeywordDescriptionEditor, e.Item, e.SubItem);
                        }
                    }
                }
            }
            #endregion
            #region -> Memento Management

            /// <summary>
            /// The getter stores a clone of the model, taken under the lock, as the base memento's
            /// state.
            /// </summary>
            public override IMemento Memento
            {
                get
                {
                    IMemento m = base.Memento;
                    lock (m_KeywordData)
                        m.State = m_KeywordData.Clone();
                    return m;
                }
                set
                {
                    lock (m_KeywordData)
                    {
                        // The restored state is read as KeywordImageUndoData, and the diff results
                        // below are appended to that snapshot's own change lists, which keep
                        // whatever they held when it was cloned.
                        KeywordImageUndoData kiud = value.State as KeywordImageUndoData;

                        // find added keywords
                        foreach (KeywordImage newKeywordImage in kiud.KeywordImages)
                        {
                            bool exists = false;
                            foreach (KeywordImage oldKeywordImage in m_KeywordData.KeywordImages)
                            {
                                if (oldKeywordImage.Keyword.ID.CompareTo(newKeywordImage.Keyword.ID) == 0)
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            if (!exists)
                                kiud.AddedKeywordImages.Add(newKeywordImage);
                        }

                        // find removed keywords
                        foreach (KeywordImage oldKeywordImage in m_KeywordData.KeywordImages)
                        {
                            bool exists = false;
                            foreach (KeywordImage newKeywordImage in kiud.KeywordImages)
                            {
                                if (oldKeywordImage.Keyword != null && oldKeywordImage.Keyword.ID.CompareTo(newKeywordImage.Keyword.ID) == 0)
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            if (!exists)
                                kiud.RemovedKeywordImages.Add(oldKeywordImage);
                        }

                        // find modified keywords
                        foreach (KeywordImage newKeywordImage in kiud.KeywordImages)
                        {
                            bool modified = false;
                            foreach (KeywordImage oldKeywordImage in m_KeywordData.KeywordImages)
                            {
                                if (oldKeywordImage.Keyword.ID.CompareTo(newKeywordImage.Keyword.ID) == 0)
                                {
                                    if (!(oldKeywordImage.Keyword.Phrase.CompareTo(newKeywordImage.Keyword.Phrase) == 0))
                                    {
                                        modified = true;
                                        break;
                                    }
                                    else if (!((oldKeywordImage.Keyword.TimecodeEnd == null && newKeywordImage.Keyword.TimecodeEnd == null)
                                        || (oldKeywordImage.Keyword.TimecodeEnd != null && oldKeywordImage.Keyword.TimecodeEnd.CompareTo(newKeywordImage.Keyword.TimecodeEnd) == 0)))
                                    {
                                        modified = true;
                                        break;
                                    }
                                    else if (!(oldKeywordImage.Keyword.TimecodeStart.CompareTo(newKeywordImage.Keyword.TimecodeStart) == 0))
                                    {
                                        modified = true;
                                        break;
                                    }
                                }
                            }
                            if (modified)
                                kiud.ModifiedKeywordImages.Add(newKeywordImage);
                        }

                        // Entries still showing the loading placeholder are flagged again, so the
                        // loader started below picks them up.
                        foreach (KeywordImage ki in kiud.KeywordImages)
                            if (ki.ImageIndex == 0)
                                ki.ImageLoadPending = true;

                        // assume value.State is KeywordImageUndoData
                        m_KeywordData = kiud;
                    }
                    // The view is rebuilt and the loader restarted after the lock is released.
                    FillKeywordListView();
                    RunKeywordImageLoadWorkerThread();
                }
            }
            #endregion

            #region MetaDataObject Overloads
            /// <summary>
            /// Clearing the display stops the image loader and empties the model and both image
            /// lists through Clear.
            /// </summary>
            public override void ClearDisplayControl()
            {
                Clear();
            }

            public override void Deserialize()
            {
            }

            #endregion
        }
        #endregion
	}

}
