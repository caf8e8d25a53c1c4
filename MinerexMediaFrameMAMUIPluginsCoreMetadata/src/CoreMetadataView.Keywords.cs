/*
 * Manages the keyword list of the asset details view: undo/redo buttons, inline editing of keyword
 * timecodes, adding keyframes and auto-marked keywords, setting the asset thumbnail, and moving
 * keyword in/out points. Every keyword change goes through m_KeywordImageManager. A memento is
 * taken first and handed with the new state to the undo controller's Do; on failure the earlier
 * memento is put back. After a change, the registered callbacks are raised in two forms: managed
 * ones taking Guid, KeywordInfo or time objects, and COM ones taking strings and sample counts.
 * The inline-edit handler runs the reassignment on the UI thread through Invoke, may start a
 * background metadata reload, and sets m_InplaceEditingComplete.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx;
using Microsoft.Win32;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    /// <summary>
    /// This is the main class that represents the UserControl that can be hosted inside our core application.
    /// 
    /// The host wraps this class in a regular winforms usercontrol.
    /// </summary>
    public partial class CoreMetadataView : MAMUIAssetDetailsControl, ICoreMetadataControl, IMAMUIManagedMenuControl, ICoreMetadata_com
    {
        #region interface events (methods on form button click that have if-statement to see if interface event is null and if not invokes a function and parameters)

        /// <summary>
        /// Redo for keywords. Since redo can add, remove or move keywords, the whole list is
        /// re-sent to listeners and the single selection is announced again; the undo handler below
        /// does the same.
        /// </summary>
        void btnRedoKeywordsMetadata_Click(object sender, EventArgs e)
        {
            // The controller restores the manager's state first, so the loops below read the list
            // view as it stands after the redo.
            m_KeywordsMetadataUIController.AttemptRedo();

            List<Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo> keyWordInfoList;
            KeywordImage image;

            // Every item's Tag must be a KeywordImage; any other Tag makes image null and the next
            // line throws.
            if (m_KeywordsLoaded != null) // send all keywords that exist in this asset
            {
                keyWordInfoList = new List<Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo>();

                foreach (ListViewItem oLVI in this.listViewKeywords.Items)
                {
                    image = oLVI.Tag as KeywordImage;
                    // Start point and duration are passed as sample counts, not as timecode
                    // strings.
                    keyWordInfoList.Add(new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo(image.Keyword.ID, image.Keyword.Phrase, image.Keyword.StartPoint.Samples, image.Keyword.Duration.Samples));
                }

                m_KeywordsLoaded(keyWordInfoList.ToArray());
            }

            // COM listeners get parallel arrays; index i in each array describes the same keyword,
            // and the count comes last.
            if (m_KeywordsLoadedCom != null) // send all keywords that exist in this asset
            {
                List<string> keyWordIDList = new List<string>();
                List<string> keyWordPhraseList = new List<string>();
                List<long> keyWordStartPointsList = new List<long>();
                List<long> keyWordDurationsList = new List<long>();

                Keyword keyWord;

                foreach (ListViewItem oLVI in this.listViewKeywords.Items)
                {
                    keyWord = (oLVI.Tag as KeywordImage).Keyword;
                    keyWordIDList.Add(keyWord.ID.ToString());
                    keyWordPhraseList.Add(keyWord.Phrase);
                    keyWordStartPointsList.Add(keyWord.StartPoint.Samples);
                    keyWordDurationsList.Add(keyWord.Duration.Samples);
                }

                // The COM event is skipped when the list is empty, while the managed event above
                // is raised even with an empty array.
                if (keyWordIDList.Count > 0)
                    m_KeywordsLoadedCom(keyWordIDList.ToArray(), keyWordPhraseList.ToArray(), keyWordStartPointsList.ToArray(), keyWordDurationsList.ToArray(), keyWordIDList.Count);
            }

            // Only a selection of exactly one item is announced; no selection or several selected
            // items raise nothing.
            if (this.listViewKeywords.SelectedItems.Count == 1)
            {
                if (m_KeywordSelected != null)
                    m_KeywordSelected((this.listViewKeywords.SelectedItems[0].Tag as KeywordImage).Keyword.ID, (this.listViewKeywords.SelectedItems[0].Tag as KeywordImage).Keyword.StartPoint);

                if (m_KeywordSelectedCom != null)
                    m_KeywordSelectedCom((this.listViewKeywords.SelectedItems[0].Tag as KeywordImage).Keyword.ID.ToString());
            }
        }

        /// <summary>
        /// The grid is refreshed after redo so it redraws the restored custom metadata values.
        /// </summary>
        void btnRedoCustomMetadata_Click(object sender, EventArgs e)
        {
            m_CustomMetadataUIController.AttemptRedo();
            this.gridCustomMetadata.Refresh();
        }

        /// <summary>
        /// Undo for keywords, with the same broadcast sequence as the redo handler: full list to
        /// both listener kinds, then the single selection.
        /// </summary>
        void btnUndoKeywordMetadata_Click(object sender, EventArgs e)
        {
            m_KeywordsMetadataUIController.AttemptUndo();

            List<Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo> keyWordInfoList;
            KeywordImage image;

            if (m_KeywordsLoaded != null) // send all keywords that exist in this asset
            {
                keyWordInfoList = new List<Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo>();

                foreach (ListViewItem oLVI in this.listViewKeywords.Items)
                {
                    image = oLVI.Tag as KeywordImage;
                    keyWordInfoList.Add(new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo(image.Keyword.ID, image.Keyword.Phrase, image.Keyword.StartPoint.Samples, image.Keyword.Duration.Samples));
                }

                m_KeywordsLoaded(keyWordInfoList.ToArray());
            }

            if (m_KeywordsLoadedCom != null) // send all keywords that exist in this asset
            {
                List<string> keyWordIDList = new List<string>();
                List<string> keyWordPhraseList = new List<string>();
                List<long> keyWordStartPointsList = new List<long>();
                List<long> keyWordDurationsList = new List<long>();

                Keyword keyWord;

                foreach (ListViewItem oLVI in this.listViewKeywords.Items)
                {
                    keyWord = (oLVI.Tag as KeywordImage).Keyword;
                    keyWordIDList.Add(keyWord.ID.ToString());
                    keyWordPhraseList.Add(keyWord.Phrase);
                    keyWordStartPointsList.Add(keyWord.StartPoint.Samples);
                    keyWordDurationsList.Add(keyWord.Duration.Samples);
                }

                if (keyWordIDList.Count > 0)
                    m_KeywordsLoadedCom(keyWordIDList.ToArray(), keyWordPhraseList.ToArray(), keyWordStartPointsList.ToArray(), keyWordDurationsList.ToArray(), keyWordIDList.Count);
            }

            if (this.listViewKeywords.SelectedItems.Count == 1)
            {
                if (m_KeywordSelected != null)
                    m_KeywordSelected((this.listViewKeywords.SelectedItems[0].Tag as KeywordImage).Keyword.ID, (this.listViewKeywords.SelectedItems[0].Tag as KeywordImage).Keyword.StartPoint);

                if (m_KeywordSelectedCom != null)
                    m_KeywordSelectedCom((this.listViewKeywords.SelectedItems[0].Tag as KeywordImage).Keyword.ID.ToString());
            }
        }
       #endregion // interface events

        #region standard code (methods not clearly used by the interface)
        /// <summary>
        /// Splits both timecodes on ':', ';' and ',' and compares the fields numerically from left
        /// to right. It returns 1 or -1 at the first field that differs and 0 when all are equal.
        /// Example: "00:01:00:00" against "00:00:59:24" gives 1 at the second field (1 &gt; 0).
        /// </summary>
        int CompareTimecode(string tc1, string tc2)
        {
            try
            {
                string[] split1 = tc1.Split(":;,".ToCharArray());
                string[] split2 = tc2.Split(":;,".ToCharArray());

                // Timecodes with different field counts count as equal; a field that does not
                // parse also ends up returning 0 through the empty catch.
                if (split1.Length != split2.Length)
                    return 0;

                for (int i = 0; i < split1.Length; i++)
                {
                    if (int.Parse(split1[i]) > int.Parse(split2[i]))
                        return 1;

                    if (int.Parse(split1[i]) < int.Parse(split2[i]))
                        return -1;
                }
            }
            catch { }

            return 0;
        }

        /// <summary>
        /// Runs when an inline edit of a keyword row ends. In Details view the Start and End cells
        /// are edited separately. In Thumbnail view one End cell holds both timecodes. Any other
        /// edit goes to UpdateMetadata. Afterwards a dirty list starts a reload, and the completion
        /// event is set.
        /// </summary>
        private void listViewKeywords_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            // Plugin user can edit keyword inline timestamps
            if (m_KeywordImageManager.ViewMode == KeywordImageManager.KeywordViewMode.Details &&
                (e.SubItem == (int)KeywordImageManager.KeywordColumns.StartColumn || e.SubItem == (int)KeywordImageManager.KeywordColumns.EndColumn))
            {
                try
                {
                    string tcIn, tcOut;
                    Guid guid;

                    // Both cells are read again, whichever one was edited, because both timecodes
                    // are sent on.
                    tcIn = e.Item.SubItems[(int)KeywordImageManager.KeywordColumns.StartColumn].Text;
                    tcOut = e.Item.SubItems[(int)KeywordImageManager.KeywordColumns.EndColumn].Text;

                    guid = (e.Item.Tag as KeywordImage).Keyword.ID;

                    // A zero duration marks a keyframe, which has no out point, so only the edited
                    // in timecode matters.
                    if ((e.Item.Tag as KeywordImage).Keyword.Duration.Samples == 0) // Duration is 0
                    {
                        if (m_GotoTimecode != null)
                            m_GotoTimecode(tcIn);

                        if (m_GotoTimecodeCom != null)
                            m_GotoTimecodeCom(tcIn);

                        // Invoke runs synchronously on the UI thread. ReassignPositionToKeyframe
                        // takes the new in point from CurrentPosition, not from tcIn. The result
                        // therefore follows the seek requested just above only if the host has
                        // already moved the position.
                        this.Invoke(new UpdateListViewItemDelegate(ReassignPositionToKeyframe), new object[] { e.Item });
                    }
                    else
                    {
                        // An out point before the in point throws, and the catch below restores
                        // both cells. Unparsable or mismatched timecodes compare as 0 and pass
                        // this check.
                        if (CompareTimecode(tcOut, tcIn) < 0)
                            throw new Exception("Bad Value");

                        if (m_KeywordChangeMarksRequest != null)
                            m_KeywordChangeMarksRequest(guid, tcIn, tcOut);
                        if (m_KeywordChangeMarksRequestedCom != null)
                            m_KeywordChangeMarksRequestedCom(guid.ToString(), tcIn, tcOut);

                        // ReassignMarksToKeyword reads the time objects stored in the mark-in and
                        // mark-out text boxes' Tags, not the text typed into the cells.
                        this.Invoke(new UpdateListViewItemDelegate(ReassignMarksToKeyword), new object[] { e.Item });
                    }
                }
                catch
                {
                    // Any failure drops the edit and shows the keyword's stored start and end
                    // timecodes again.
                    Keyword keyword = (e.Item.Tag as KeywordImage).Keyword;
                    e.Item.SubItems[(int)KeywordImageManager.KeywordColumns.StartColumn].Text = keyword.TimecodeStart;
                    e.Item.SubItems[(int)KeywordImageManager.KeywordColumns.EndColumn].Text = keyword.TimecodeEnd;
                }
            }
            // Plugin user can edit keyword in/out timestamps
            else if (m_KeywordImageManager.ViewMode == KeywordImageManager.KeywordViewMode.Thumbnail && e.SubItem == (int)KeywordImageManager.KeywordColumns.EndColumn)
            {
                string   sInPoint, sOutPoint;
                Guid     keyGuid;
                
                try
                {
                    // The cell holds the in and out timecodes separated by CR/LF and spaces; empty
                    // pieces are dropped. Example: "01:00:00:00\r\n01:00:05:00 " yields the in
                    // point "01:00:00:00" and the out point "01:00:05:00".
                    string[] sInOut = (e.Item.SubItems[(int)KeywordImageManager.KeywordColumns.EndColumn].Text).Split(new char[]{'\n',' ','\r'});
                    List<string> splitItems = new List<string>();
                    foreach(string str in sInOut)
                        if(str.Length != 0)       
                            splitItems.Add(str);

                    // If the cell has no non-empty piece, indexing throws and the catch restores
                    // the cell.
                    sInPoint = splitItems[0].Trim();
                    sOutPoint = string.Empty;
                    // With a single piece the out point is sent as an empty string.
                    if (splitItems.Count > 1)
                        sOutPoint = splitItems[1].Trim();

                    keyGuid = (e.Item.Tag as KeywordImage).Keyword.ID;

                    if ((e.Item.Tag as KeywordImage).Keyword.Duration.Samples == 0) // Duration is 0
                    {
                        if (m_GotoTimecode != null)
                            m_GotoTimecode(sInPoint);

                        if (m_GotoTimecodeCom != null)
                            m_GotoTimecodeCom(sInPoint);

                        this.Invoke(new UpdateListViewItemDelegate(ReassignPositionToKeyframe), new object[] { e.Item });
                    }
                    else
                    {
                        // Unlike the Details branch, no check of in against out is made here
                        // before the request is sent.
                        if (m_KeywordChangeMarksRequest != null)
                            m_KeywordChangeMarksRequest(keyGuid, sInPoint, sOutPoint);
                        if (m_KeywordChangeMarksRequestedCom != null)
                            m_KeywordChangeMarksRequestedCom(keyGuid.ToString(), sInPoint, sOutPoint);

                        this.Invoke(new UpdateListViewItemDelegate(ReassignMarksToKeyword), new object[] { e.Item });
                    }
                }
                catch
                {
                    Keyword keyword = (e.Item.Tag as KeywordImage).Keyword;
                    // Rebuilds the cell in its display form: start, CR/LF, end, and a trailing
                    // space.
                    e.Item.SubItems[(int)KeywordImageManager.KeywordColumns.EndColumn].Text = keyword.TimecodeStart + "\r\n" + keyword.TimecodeEnd + " ";
                }
            }
            else if (UpdateMetadata(m_KeywordImageManager) && e.Item.Tag is KeywordImage)
            {
                KeywordImage img = (KeywordImage)e.Item.Tag;

                if (m_KeywordUpdated != null)
                    m_KeywordUpdated(new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo(img.Keyword.ID, img.Keyword.Phrase, img.Keyword.StartPoint.Samples, img.Keyword.Duration.Samples));
                if (m_KeywordUpdatedCom != null)
                    m_KeywordUpdatedCom(img.Keyword.ID.ToString(), img.Keyword.Phrase, img.Keyword.StartPoint.Samples, img.Keyword.Duration.Samples);
            }

            // Runs after every branch. A dirty list triggers a reload for the current asset's uri
            // on a new thread, so the UI thread is not blocked.
            if(m_KeywordImageManager.KeywordListDirty)
            {
                ParameterizedThreadStart pts = new ParameterizedThreadStart(ObtainNewMetadataInfo);
                Thread thread = new Thread(pts);
                thread.Start(m_CurrLogicalAsset.uri);
            }

            // Waiting code is released once the branches above return normally; the timecode
            // branches catch their own failures.
            m_InplaceEditingComplete.Set();
        }


        /// <summary>
        /// Takes object so COM clients can call it. The argument must be an ImageVideoTimeReference
        /// or it throws. The success flag from the implementation is discarded.
        /// </summary>
        public void SetThumbnail(object thumbnailFrameObj)
        {
            ImageVideoTimeReference ivtr = thumbnailFrameObj as ImageVideoTimeReference;

            if (ivtr == null)
                    throw new Exception("The thumbnailFrame parameter to the SetThumbnail() method must be a valid object of type ImageVideoTimeReference.");

            SetThumbnail_Implementation(ivtr.ProxyURI, ivtr.ThumbnailImage);
        }

        /// <summary>
        /// Works in two stages. First the image is stored in proxy storage under a key built from
        /// the proxy URL and registered type. Then the returned path is written to the thumbnail
        /// metadata field on the service and in the local Fields, and the thumbnail is reloaded. It
        /// returns true only when both stages succeed; errors are shown in message boxes, not
        /// thrown.
        /// </summary>
        private bool SetThumbnail_Implementation(URI proxyUri, Image thumbnailImage)
        {
            bool bSuccess = false;
            string imagePath = string.Empty;

            // A missing proxy URI, an empty asset id or no image returns false without any
            // message.
            if (proxyUri == null || string.IsNullOrEmpty(proxyUri.AssetID) || thumbnailImage == null) return false;

            try
            {
                URI key = new URI(proxyUri.URL, proxyUri.RegisteredType);
                imagePath = ProxyManagerService.GetInstance().AddImageToProxyStorage(key, thumbnailImage);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this,
                                  Resources.Error_Setting_Thumbnail,
                                  ex,
                                  Resources.Error_Setting_Thumbnail_Title,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
            }

            // An empty path means the storage stage failed or returned nothing, so the metadata
            // field is left untouched.
            if (imagePath != string.Empty)
            {
                try
                {
                    string name = Minerex.MediaFrame.Metadata.CoreMetadata.GetName(PredefinedMetadata.MetadataThumbnailUrl);
                    Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.MetadataService.GetInstance().UpdateFieldValue(this.m_CurrLogicalAsset.urn, this.m_CurrLogicalAsset.uri, name, imagePath);
                    // Updating the local field cache lets LoadThumbnail pick up the new path
                    // without fetching the asset again.
                    this.m_CurrLogicalAsset.Fields[name] = imagePath;
                    LoadThumbnail(m_CurrLogicalAsset);
                    bSuccess = true;
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(this,
                                      String.Format(Resources.Error_Setting_Thumbnail, imagePath),
                                      ex,
                                      Resources.Error_Setting_Thumbnail_Title,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// A keyframe is a keyword with no out point. A null name makes RetrieveValidKeywordObject
        /// generate the next automatic name.
        /// </summary>
        public void InsertKeyFrame_WithName(string suppliedName, object ivtr)
        {
            if (!(ivtr is ImageVideoTimeReference))
                throw new Exception("The ivtr parameter to the InsertKeyFrame() method must be a valid object of type ImageVideoTimeReference.");

            AddKeyword_WithName(suppliedName, ivtr, null);
        }

        public void InsertKeyFrame(object ivtr)
        {
            InsertKeyFrame_WithName(null, ivtr);
        }

        /// <summary>
        /// Maps a temporal sample rate to a timecode frame-rate constant. Each field rate and its
        /// frame rate share one constant: 25 Hz and 50 Hz both give FPS_50. Any other rate gives
        /// FPS_UNDEF.
        /// </summary>
        int SampleRateToFps(TemporalSampleRate sampleRate)
        {
            if (sampleRate.Equals(TemporalSampleRate.SR_25Hz) ||
                sampleRate.Equals(TemporalSampleRate.SR_50Hz))
            {
                return Timecode.FPS_50;
            }
            else if (sampleRate.Equals(TemporalSampleRate.SR_29_97Hz) ||
                     sampleRate.Equals(TemporalSampleRate.SR_59_94Hz))
            {
                return Timecode.FPS_5994;
            }
            else if (sampleRate.Equals(TemporalSampleRate.SR_30Hz) ||
                     sampleRate.Equals(TemporalSampleRate.SR_60Hz))
            {
                return Timecode.FPS_60;
            }
            return Timecode.FPS_UNDEF;
        }

        /// <summary>
        /// Adds a keyword whose out point is the in point plus the configured MarkOutDuration. When
        /// that option is "00:00:00:00", no out point is built and the result is a keyframe.
        /// </summary>
        public void AutoMark_WithName(string suppliedName, object ivtr)
        {
            ImageVideoTimeReference attr = ivtr as ImageVideoTimeReference;

            if (attr == null)
                throw new Exception("The ivtr parameter to the InsertKeyFrame() method must be a valid object of type ImageVideoTimeReference.");

            VideoTimeReference outPoint = null;

            if(m_autoKeywordOptions.MarkOutDuration != "00:00:00:00")
            {
                outPoint = new VideoTimeReference();

                // The duration string is read at the frame rate taken from the in point's sample
                // rate, so the span matches the in point's timebase.
                Timecode tc = new Timecode(m_autoKeywordOptions.MarkOutDuration,SampleRateToFps(attr.TemporalPoint.SampleRate));
                TemporalSpan ts = new TemporalSpan( tc );
                outPoint.TemporalPoint = attr.TemporalPoint.Add(ts);

                string outTC = string.Empty;
                
                // The host callback gives the out point's display timecode when one is registered.
                if (m_TemporalPointToTimecode != null)
                     outTC = m_TemporalPointToTimecode(outPoint.TemporalPoint);  

                // Fallback when there is no callback or it returns null or empty: the duration is
                // added to the in point's display timecode.
                if(String.IsNullOrEmpty(outTC))
                {
                    Timecode inTime = new Timecode(attr.TimecodeDisplayString, SampleRateToFps(attr.TemporalPoint.SampleRate));
                    outTC = (inTime.Add(tc)).ToString();
                }

                outPoint.TimecodeDisplayString = outTC;
            }
            
            AddKeyword_WithName(suppliedName, attr, outPoint );
        }

        public void AutoMark(object ivtr)
        {
            AutoMark_WithName(null, ivtr);
        }

        /// <summary>
        /// This implements the public AddKeyword() method that would be used by a client using Interop to add a keyword to the list programatically
        /// (instead of using point and click).
        /// </summary>
        public void AddKeyword_WithName(string suppliedName, object inPointObj, object outPointObj )
        {
            // The wait cursor is set before the role check.
            Cursor.Current = Cursors.WaitCursor;
            
            // Users without the browse logging role get nothing added and no message.
            if( !UserHasBrowseLoggingRole )
                return;
            
            try
            {
                // The in point must be an ImageVideoTimeReference. An out point that is null or of
                // another type becomes null, which adds a keyframe.
                ImageVideoTimeReference inPoint = inPointObj as ImageVideoTimeReference;
                VideoTimeReference outPoint = outPointObj as VideoTimeReference;

                if (inPoint == null)
                    throw new Exception("The inPoint parameter to the AddKeyword() method must be a valid object of type ImageVideoTimeReference.");

                // RetrieveValidKeywordObject returns null after showing an error when the
                // thumbnail cannot be stored. AddKeywordHelper returns null when the manager fails
                // to add the keyword. The events fire only when both steps give a result.
                Minerex.MediaFrame.Metadata.Keyword newKeyword = this.RetrieveValidKeywordObject(suppliedName, inPoint, outPoint);
                KeywordImage keywordImage = null;

                if (newKeyword != null)
                    keywordImage = this.AddKeywordHelper(newKeyword);

                if (keywordImage != null)
                {
                    // Three notifications follow: the raw time references, a KeywordInfo, and the
                    // COM form with a string id and sample counts.
                    if (m_KeywordAdded != null)
                        m_KeywordAdded(inPoint, outPoint);

                    if (m_KeywordAddedHandler != null)
                        m_KeywordAddedHandler(new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo(newKeyword.ID, newKeyword.Phrase, newKeyword.StartPoint.Samples, newKeyword.Duration.Samples));

                    if (m_KeywordAddedCom != null)
                        m_KeywordAddedCom(newKeyword.ID.ToString(), newKeyword.Phrase, newKeyword.StartPoint.Samples, newKeyword.Duration.Samples);

                    // Selects the tab at index 1 unless it is already selected.
                    if (this.ultraTabControl.SelectedIndex != 1)
                        this.ultraTabControl.SelectTab(1);
                }
            }
            finally
            {
                // Restores the default cursor even when the in-point check or a helper throws.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// This implements the public AddKeyword() method that would be used by a client using Interop to add a keyword to the list programatically
        /// (instead of using point and click).
        /// </summary>
        public void AddKeyword(object inPointObj, object outPointObj)
        {
            AddKeyword_WithName(null, inPointObj, outPointObj);
        }

        /// <summary>
        /// Moves a keyframe's in point to the player's current position, raises the update events
        /// and records one undo step. Any exception puts the earlier memento back and is swallowed.
        /// If CurrentPosition is null, nothing moves, but the events and the undo step still
        /// happen.
        /// </summary>
        void ReassignPositionToKeyframe(ListViewItem lvi)
        {
            IMemento prevMemento = m_KeywordImageManager.Memento;

            try
            {
                ImageVideoTimeReference attr = this.CurrentPosition;

                KeywordImage img = lvi.Tag as KeywordImage;
                // Returning here skips the Do call, so no undo entry is recorded for a row without
                // a KeywordImage.
                if (img == null)
                    return;

                if (attr != null)
                    ModifyKeywordInAndOutPoints(img.Keyword.ID, attr, null);
                if (m_KeywordUpdated != null)
                    m_KeywordUpdated(new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo(img.Keyword.ID, img.Keyword.Phrase, img.Keyword.StartPoint.Samples, img.Keyword.Duration.Samples));
                if (m_KeywordUpdatedCom != null)
                    m_KeywordUpdatedCom(img.Keyword.ID.ToString(), img.Keyword.Phrase, img.Keyword.StartPoint.Samples, img.Keyword.Duration.Samples);

                m_KeywordsMetadataUIController.Do(prevMemento, m_KeywordImageManager.Memento);
            }
            catch (Exception)
            {
                m_KeywordImageManager.Memento = prevMemento;
            }
        }
        /// <summary>
        /// Applies the time objects held in the mark-in and mark-out text boxes' Tags to the row's
        /// keyword. A Tag of the wrong type makes the cast throw, and the catch rolls back. A null
        /// Tag leaves that side of the keyword unchanged.
        /// </summary>
        void ReassignMarksToKeyword(ListViewItem lvi)
        {
            IMemento prevMemento = m_KeywordImageManager.Memento;

            try
            {
                ImageVideoTimeReference tcIn = (ImageVideoTimeReference)this.textBoxKeywordMarkIn.Tag;
                VideoTimeReference tcOut = (VideoTimeReference)this.textBoxKeywordMarkOut.Tag;

                KeywordImage img = lvi.Tag as KeywordImage;
                if (img == null)
                    return;

                ModifyKeywordInAndOutPoints(img.Keyword.ID, tcIn, tcOut);
                if (m_KeywordUpdated != null)
                    m_KeywordUpdated(new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords.KeywordInfo(img.Keyword.ID, img.Keyword.Phrase, img.Keyword.StartPoint.Samples, img.Keyword.Duration.Samples));
                if (m_KeywordUpdatedCom != null)
                    m_KeywordUpdatedCom(img.Keyword.ID.ToString(), img.Keyword.Phrase, img.Keyword.StartPoint.Samples, img.Keyword.Duration.Samples);

                m_KeywordsMetadataUIController.Do(prevMemento, m_KeywordImageManager.Memento);
            }
            catch (Exception)
            {
                m_KeywordImageManager.Memento = prevMemento;
            }
        }

        void ReassignMarksToCurrentKeyword()
        {
            // Needs at least one selected row; with none, SelectedItems[0] throws.
            ReassignMarksToKeyword(this.listViewKeywords.SelectedItems[0]);
        }

        /// <summary>
        /// This implements the public ModifyKeyword() method that would be used by a client using Interop to modify keyword in and out
        /// points also redraw the thumbnail image and mark.
        /// </summary>
        public void ModifyKeyword(object guid, object timeRef)
        {
            // A guid that is not a boxed Guid, or a timeRef of another type, is ignored without
            // any message.
            if (guid is Guid)
            {
                if ((timeRef is ImageVideoTimeReference || timeRef is VideoTimeReference))
                {
                    IMemento prevMemento = m_KeywordImageManager.Memento;

                    try
                    {
                        Guid id = (Guid)guid;

                        // ImageVideoTimeReference is tested first, so such an object always moves
                        // the in point; a plain VideoTimeReference moves only the out point.
                        if (timeRef is ImageVideoTimeReference)
                            ModifyKeywordInAndOutPoints(id, timeRef as ImageVideoTimeReference, null);
                        else if (timeRef is VideoTimeReference)
                            ModifyKeywordInAndOutPoints(id, null, timeRef as VideoTimeReference);

                        // Serialize and the undo step run even when ModifyKeywordInAndOutPoints
                        // reports that nothing changed.
                        m_KeywordImageManager.Serialize();
                        m_KeywordsMetadataUIController.Do(prevMemento, m_KeywordImageManager.Memento);
                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.Show(this,
                                          String.Format(Resources.Error_Updating_Keyword, m_KeywordImageManager.Identity),
                                          ex,
                                          Resources.Error_Updating_Keyword_Title,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);

                        m_KeywordImageManager.Memento = prevMemento;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a Keyword from the in and out points. The thumbnail is saved to proxy storage
        /// first when the in point has an image but no path yet. Returns null if that save fails.
        /// </summary>
        Keyword RetrieveValidKeywordObject(string suppliedName, ImageVideoTimeReference inPoint, VideoTimeReference outPoint)
        {
            // Storage needs a proxy with an asset id and an image. An in point that already has an
            // ImagePath keeps it, so the image is not stored twice.
            if (inPoint.ProxyURI != null && !string.IsNullOrEmpty(inPoint.ProxyURI.AssetID) && inPoint.ThumbnailImage != null && string.IsNullOrEmpty(inPoint.ImagePath))
            {
                try
                {
                    URI key = new URI(inPoint.ProxyURI.URL, inPoint.ProxyURI.RegisteredType);
                    inPoint.ImagePath = ProxyManagerService.GetInstance().AddImageToProxyStorage(key, inPoint.ThumbnailImage);
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(this,
                                      Resources.Error_Adding_Keyword,
                                      ex,
                                      Resources.Error_Adding_Keyword_Title,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
                    return null;
                }
            }

            TemporalSpan duration = null;
            // With an out point, the duration comes from CalculateDuration. Without one it is a
            // zero span at the in point's sample rate, which marks a keyframe.
            if (outPoint != null)
                duration = CalculateDuration(inPoint.TemporalPoint, outPoint.TemporalPoint);
            else
                // Need to set the duration to 0 so that the Keyword object and the data stored in the asset is consitent.
                duration = new TemporalSpan(0, inPoint.TemporalPoint.SampleRate);

            // Only a null name triggers automatic naming from the current list; an empty string is
            // kept as supplied.
            return new Keyword(suppliedName == null ? m_autoKeywordOptions.GetNextKeywordName(listViewKeywords) : suppliedName,
                               inPoint.TemporalPoint,
                               duration,
                               inPoint.TimecodeDisplayString,
                               outPoint == null ? null : outPoint.TimecodeDisplayString) { ImagePath = inPoint.ImagePath };
        }

        /// <summary>
        /// Adds the keyword to the manager, saves it and records one undo step. If AddKeyword
        /// throws, the error is shown, the earlier memento is restored and null is returned.
        /// </summary>
        KeywordImage AddKeywordHelper(Keyword newKeyword)
        {
            KeywordImage keywordImage = null;
            IMemento prevMemento = m_KeywordImageManager.Memento;

            try
            {
                keywordImage = m_KeywordImageManager.AddKeyword(newKeyword);

                m_KeywordImageManager.Serialize();
                m_KeywordsMetadataUIController.Do(prevMemento, m_KeywordImageManager.Memento);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this,
                                  String.Format(Resources.Error_Updating_Keyword, m_KeywordImageManager.Identity),
                                  ex,
                                  Resources.Error_Updating_Keyword_Title,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);

                m_KeywordImageManager.Memento = prevMemento;
            }
            return keywordImage;
        }

        #region Updates keyword in/out points (if non-null) and updates the thumnail image and mark
        /// <summary>
        /// Applies a new in point, a new out point or both to the keyword with this id. It keeps
        /// the duration consistent, redraws and saves when anything changed, and returns whether
        /// anything was applied. An unknown id returns false.
        /// </summary>
        bool ModifyKeywordInAndOutPoints(Guid id, ImageVideoTimeReference inPoint, VideoTimeReference outPoint)
        {
            bool bIn = false, bOut = false;
            Keyword keyword = m_KeywordImageManager.GetKeyword(id);

            if (keyword != null)
            {
                TemporalSpan duration = null;
                // With an out point, the duration runs from the new in point when one is given,
                // otherwise from the current start. The end timecode text is updated here, before
                // the in-point steps below.
                if (outPoint != null)
                {
                    TemporalPoint tp;
                    if (inPoint != null)
                        tp = inPoint.TemporalPoint;
                    else
                        tp = keyword.StartPoint;
                    duration = CalculateDuration(tp, outPoint.TemporalPoint);
                    keyword.TimecodeEnd = outPoint.TimecodeDisplayString;
                    bOut = true;
                }

                if (inPoint != null)
                {
                    if (duration == null)
                    {
                        // A keyframe keeps its zero duration when only the in point moves.
                        if (keyword.Duration.Samples == 0)
                            //  Don't use calculateDuration() because the difference may produce a negative duration.
                            duration = keyword.Duration;
                        else
                        {
                            // Without a new out point, the duration is adjusted so the end stays
                            // in place. Example: start 100 samples, duration 50 and new in 120
                            // gives 50 + (100 − 120) = 30. A new in point past the end makes it
                            // negative.
                            duration = keyword.Duration + keyword.StartPoint.Subtract(inPoint.TemporalPoint);

                            // Rejected before any field of the keyword is changed.
                            if (duration.Samples < 0)
                                return false;
                        }
                    }

                    // Stores the in point's image only when it has no path yet. The key here is
                    // the proxy URI itself, while RetrieveValidKeywordObject builds a new URI from
                    // its URL and type.
                    if (inPoint.ProxyURI != null && !string.IsNullOrEmpty(inPoint.ProxyURI.AssetID) && inPoint.ThumbnailImage != null && string.IsNullOrEmpty(inPoint.ImagePath))
                    {
                        try
                        {
                            inPoint.ImagePath = ProxyManagerService.GetInstance().AddImageToProxyStorage(inPoint.ProxyURI, inPoint.ThumbnailImage);
                        }
                        catch (Exception ex)
                        {
                            MessageBoxEx.Show(this,
                                              Resources.Error_Adding_Keyword,
                                              ex,
                                              Resources.Error_Adding_Keyword_Title,
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Error);
                            return false;
                        }
                        // The manager is told about a new image only when the path actually
                        // differs, which avoids a redundant image update.
                        if (keyword.ImagePath.CompareTo(inPoint.ImagePath) != 0)
                            m_KeywordImageManager.SetKeywordImage(keyword.ID, inPoint.ImagePath);
                    }

                    // Preserve the key frame index image regardless of whether the thumbnail image was different.
                    keyword.ImagePath = inPoint.ImagePath;

                    // The start point and its display timecode are always set together, so the
                    // list and the stored data agree.
                    keyword.StartPoint = inPoint.TemporalPoint;
                    keyword.TimecodeStart = inPoint.TimecodeDisplayString;
                    bIn = true;
                }

                if (duration != null)
                    keyword.Duration = duration;

                // Redraw and save happen only when a side was applied. The storyboard callback is
                // raised only for in-point changes.
                if (bIn || bOut)
                {
                    m_KeywordImageManager.UpdateDisplayControlFromCache(false);
                    m_KeywordImageManager.Serialize();

                    if(bIn)
                        if (m_AddToStoryboard != null)
                            m_AddToStoryboard(inPoint);
                }
            }

            // True when at least the in point or the out point was applied.
            return bIn || bOut;
        }

       #endregion
     #endregion
    }
}
