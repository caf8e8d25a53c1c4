using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;


using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.ListViewEx;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties;

using MediaFrame = Minerex.MediaFrame;
using MetadataEntry = Minerex.MediaFrame.Metadata.MetadataEntry;
using Minerex.MediaFrame.Metadata;
using System.Text.RegularExpressions;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
	public partial class CoreMetadataView : MAMUIAssetDetailsControl, ICoreMetadataControl, IMAMUIManagedMenuControl, ICoreMetadata_com
	{

		#region KeywordImageManager Class
		///<summary>
		///Loads and manages keyword images to support thumbnail view
		///</summary>
		internal partial class KeywordImageManager : MetadataObject
		{
			#region Methods

			#region MetadataObject Members

			///<summary>
			///Write the data in the control to the data cache
			///</summary>
			public override void Serialize()
			{
				// Order matters: adds go first so new keywords get their service ids, modifies
				// skip anything also queued for removal, and removes go last. The lock is held
				// across every service call, so the image loader's snapshot of KeywordImages waits
				// until they return.
				Guid uniqueId;
				bool bUpdate;

				//write data from the UI into the data cache
				lock (m_KeywordData)
				{
					//get all added keywords, add them to the asset
					if (m_KeywordData.AddedKeywordImages.Count > 0)
					{
						foreach (KeywordImage key in m_KeywordData.AddedKeywordImages)
						{
							// The returned Guid is stored as the keyword's XmlId.
							uniqueId = MAMUIShared.CoreServices.MetadataService.GetInstance().AddKeyword(m_me.urn, m_me.uri, key.Keyword);
							//assign new id to retrieved keyword
							key.Keyword.XmlId = uniqueId.ToString();
						}
						// Each list is cleared only after its loop finishes, so an exception from
						// the service leaves the whole list queued, including entries already
						// sent.
						m_KeywordData.AddedKeywordImages.Clear();
					}

					//get all keywords that have been modified, update them
					if (m_KeywordData.ModifiedKeywordImages.Count > 0)
					{
						foreach (KeywordImage ki in m_KeywordData.ModifiedKeywordImages)
						{
							bUpdate = false;
							foreach (KeywordImage ki2 in m_KeywordData.RemovedKeywordImages)
							{
								//if the keyword was deleted, it will show up in both the modified and deleted lists
								if ((ki.Keyword).Equals(ki2))
								{
									bUpdate = true;
									break;
								}
							}
							if (!bUpdate)
							{
								// Modified keywords are addressed by Keyword.ID, not by the XmlId
								// assigned on add.
								MAMUIShared.CoreServices.MetadataService.GetInstance().ModifyKeyword(m_me.urn, m_me.uri, ki.Keyword.ID, ki.Keyword);
							}
						}
						m_KeywordData.ModifiedKeywordImages.Clear();
					}

					//finally, clear out the guids of the deleted keywords
					if (m_KeywordData.RemovedKeywordImages.Count > 0)
					{
						foreach (KeywordImage ki in m_KeywordData.RemovedKeywordImages)
						{
							MAMUIShared.CoreServices.MetadataService.GetInstance().RemoveKeyword(m_me.urn, m_me.uri, ki.Keyword.ID);
						}
						m_KeywordData.RemovedKeywordImages.Clear();
					}
				}
			}


			///<summary>
			///Determine if the we have unsersialized data in the control
			///</summary>
			///<returns>data state</returns>
			public override bool IsDisplayControlDataModified()
			{
				// Visible list items are compared first, outside the lock, then the three pending
				// lists; any one hit marks the control dirty.
				bool bIsDirty = false;

				//determine if display control data has been modified
				foreach (ListViewItem lvi in m_ListView.Items)
				{
					bIsDirty = KeywordImageModified(lvi);
					if (bIsDirty)
						break;
				}

				lock (m_KeywordData)
				{
					//determine if the keyword data cache has been modified
					if (!bIsDirty)
						bIsDirty = (m_KeywordData.ModifiedKeywordImages.Count > 0);
					if (!bIsDirty)
						bIsDirty = (m_KeywordData.AddedKeywordImages.Count > 0);
					if (!bIsDirty)
						bIsDirty = (m_KeywordData.RemovedKeywordImages.Count > 0);
				}
				return bIsDirty;
			}

			///<summary>
			///Write the visible data from the control into the data cache
			///</summary>
			public override void UpdateCacheFromDisplayControl()
			{
				KeywordImage ki;

				// Only the phrase is copied back here; start and end cells are compared but not
				// written to the keyword.
				foreach (ListViewItem lvi in m_ListView.Items)
				{
					if (KeywordImageModified(lvi))
					{
						ki = lvi.Tag as KeywordImage;

						// In thumbnail mode the phrase sits in the second column, in details mode
						// in the first.
						if (ViewMode == KeywordViewMode.Thumbnail)
						{
							ki.Keyword.Phrase = lvi.SubItems[1].Text;
						}
						else
						{
							ki.Keyword.Phrase = lvi.SubItems[0].Text;
						}
						lock (m_KeywordData)
						{
							m_KeywordData.ModifiedKeywordImages.Add(ki);
						}
					}
				}
			}

			///<summary>
			///Write the cached data into the visible control.  This is called after a
			///cut operation to update the control with the cleared data
			///</summary>
			///<param name="dontUpdateFocused">True if we should update focused items in list view, otherwise false</param>
			public override void UpdateDisplayControlFromCache(bool dontUpdateFocused)
			{
				KeywordImage ki;

				// BeginUpdate suppresses repainting while every row is rewritten; EndUpdate must
				// be reached or the list stays frozen.
				m_ListView.BeginUpdate();

				// Just update all the list view items
				foreach (ListViewItem lvi in m_ListView.Items)
				{
					if (KeywordImageModified(lvi))
					{
						if (lvi.Tag is KeywordImage)
						{
							ki = lvi.Tag as KeywordImage;

							// Columns are looked up by key, so only the columns present in the
							// current view are refreshed.
							if (lvi.SubItems.ContainsKey("Phrase"))
							{
								lvi.SubItems["Phrase"].Text = ki.Keyword.Phrase;
							}
							if (lvi.SubItems.ContainsKey("Start"))
							{
								lvi.SubItems["Start"].Text = ki.Keyword.TimecodeStart;
							}
							if (lvi.SubItems.ContainsKey("End"))
							{
								lvi.SubItems["End"].Text = ki.Keyword.TimecodeEnd;
							}
							if (lvi.SubItems.ContainsKey("Start_End"))
							{
								lvi.SubItems["Start_End"].Text = MakeInPointOutPointString(ki);
							}
							if (lvi.SubItems.ContainsKey("Duration"))
							{
								// A zero-sample duration shows as an empty cell rather than a zero
								// timecode.
								lvi.SubItems["Duration"].Text = (ki.Keyword.Duration.Samples == 0) ? string.Empty : ki.Keyword.Duration.ToTimecode().ToString();
							}
							if (lvi.ImageIndex != ki.ImageIndex)
							{
								lvi.ImageIndex = ki.ImageIndex;
							}
							//must cache the image if it's been updated, since
							//on serialize we'll be using the LI data to create the images
							lock (m_KeywordData)
							{
								m_KeywordData.ModifiedKeywordImages.Add(ki);
							}
							m_ListView.RedrawItems(lvi.Index, lvi.Index, true);
						}
					}
				}
				m_ListView.EndUpdate();
			}

			#endregion

			/// <summary>
			/// Fires repeatedly during a drag; it only marks the widths dirty.
			/// </summary>
			private void m_ListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
			{
				m_bColumnWidthDirty = true;
			}

			/// <summary>
			/// Saving only when the flag is set writes settings once per drag and skips width
			/// changes that did not come through a drag.
			/// </summary>
			private void m_ListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
			{
				//save the column widths when we finally...finish changing them
				if (m_bColumnWidthDirty)
				{
					UpdatePersistentSettings();
					m_bColumnWidthDirty = false;
				}
			}

			#region Image Loading Worker Thread
			///<summary>
			///Queue a load of all new keyword images on the image loader thread
			///</summary>
			private void RunKeywordImageLoadWorkerThread()
			{
				// Only one loader thread runs at a time; a new one starts only if none exists or
				// the last has exited. IsBackground keeps it from holding the process open.
				if ((m_KeywordImageLoadThread == null) || (!m_KeywordImageLoadThread.IsAlive))
				{
					//Do not use the thread pool, because if it gets too busy
					//the keyword loader thread might be in queue for so long that
					//it will load the images after the control has been released.
					//this is bad, because its queued via BeginInvoke which will throw
					//an ObjectDisposedException due to the delegate not existing anymore.
					m_KeywordImageLoadThread = new Thread(KeywordImageLoadWorker);
					m_KeywordImageLoadThread.IsBackground = true;
					m_KeywordImageLoadThread.Start();
				}

				//Use an event to queue a keyword image load, as opposed to what this
				//procedure used to do before, which was to start the KeywordImageLoadWorker 
				//thread whenever a keyword is added.  This doesn't scale, since there may
				//be hundreds of keywords in an asset, and all images could be loaded via on thread.
				//so we'll use an event to queue a load each time a keyword is added.
				m_queueKeywordImageLoad.Set();
			}

			///<summary>
			///Worker that does the actual task of loading the keyword images.
			///</summary>
			private void KeywordImageLoadWorker()
			{
				// Waits on the queue event (index 0) and the kill event (index 1); WaitAny
				// returning 1 ends the thread. Several Set calls before the worker wakes collapse
				// into one pass, which still covers every keyword because each pass scans the full
				// list for ImageLoadPending.
				Image image;
				KeywordImage[] keywordImageList;
				WaitHandle[] waitHandleArray = new WaitHandle[] { m_queueKeywordImageLoad, m_imageLoaderKiller };
				while (WaitHandle.WaitAny(waitHandleArray) == 0)
				{
					// Reset comes before the snapshot, so a load queued during this pass sets the
					// event again and triggers another pass.
					m_queueKeywordImageLoad.Reset();
					// An error outside the per-image try is logged and the loop goes back to
					// waiting rather than ending the thread.
					try
					{
						// note that in addition to snagging a shallow copy of the keyword image list, 
						// we need this shallow copy to maintain reference !!
						lock (m_KeywordData)
						{
							// The copy lets files load without holding the lock and keeps
							// additions on the UI thread from breaking this enumeration.
							keywordImageList = m_KeywordData.KeywordImages.ToArray();
						}

						// The kill event is polled between items so shutdown does not wait for the
						// rest of the list.
						foreach (KeywordImage keywordImage in keywordImageList)
						{
							//Kill request received
							if (m_imageLoaderKiller.WaitOne(0, false) == true)
							{
								return;
							}

							//Only load images that need to be loaded, and obviously cannot be /loaded/
							//while another thread is loading them.
							if (keywordImage.ImageLoadPending == true)
							{
								// A keyword with no ImagePath yields a null image, which the
								// handler turns into a fixed index. A Bitmap built from a file
								// keeps that file open until the Bitmap is disposed.
								try
								{
									//Load if we have it loaded, otherwise null the image so we can get our default
									image = (String.IsNullOrEmpty(keywordImage.Keyword.ImagePath) == false) ?
										new Bitmap(keywordImage.Keyword.ImagePath) : null;

									//We loaded keyword, but did not request a load for it since the last load
									keywordImage.ImageLoadPending = false;

									// ImageList and ListView must be touched on the UI thread, so
									// the result is posted there with BeginInvoke; the third
									// argument carries any load exception.
									m_ListView.BeginInvoke(m_keywordImageAcquiredHandler, new object[] { keywordImage, image, null });
								}
								catch (System.Exception ex)
								{
									//We tried to load keyword, but did not request a load for it since the last load
									keywordImage.ImageLoadPending = false;

									//trouble loading the keyword, hopefully we can revert 
									//to a place holder
									//retry will be eligable if we modify the phrase again
									m_ListView.BeginInvoke(m_keywordImageAcquiredHandler, new object[] { keywordImage, null, ex });
								}
							}
						}
					}
					catch (System.Exception ex)
					{
						//any errors at this point unknown 
						EventLoggingService.GetInstance().LogEvent(this, EventType.User,
							EventSeverity.Error, "Error in CoreMetadataView Load Keyword Image Worker Thread:  " + ex.Message);
						//just unwind, cuz we obviously can't handle what just happened.
					}
				}// while (WaitHandle.WaitAny(waitHandleArray) == 0)
			}

			///<summary>
			///Attach the image object that was just loaded by the worker thread to the current keyword
			///</summary>
			///<param name="keywordImage">the keyword image to load</param>
			///<param name="image">the source image</param>
			///<param name="ex"></param>
			public void KeywordImageAcquiredHandler(KeywordImage keywordImage, Image image, Exception ex)
			{
				// Runs on the UI thread. The index is taken before Add, so it names the image
				// about to be added; with 3 images present the new one gets index 3. The 16x16
				// copy goes into the detail list at the same position, keeping both lists aligned
				// so ImageIndex stays valid when UpdateKeywordListStyle swaps SmallImageList.
				if (image != null)
				{
					//assign the image index to the image
					//and increment the image index counter
					keywordImage.ImageIndex = m_KeywordImageList.Images.Count;
					m_KeywordImageList.Images.Add(image);
					m_detailViewKeywordImageList.Images.Add(new Bitmap(image, new Size(16, 16)));
				}
				else
					keywordImage.ImageIndex = 1;

				//go find the list item that owns the keyword listview. note that there is a possibility
				//that this might spin for a time, but it's unknown. (look above at the comment about
				//queueing the list view items as to why!)
				foreach (ListViewItem lvi in m_ListView.Items)
				{
					// Items are matched by Keyword.ID and only the first match is repainted, by
					// invalidating its bounds instead of the whole list.
					if ((lvi.Tag as KeywordImage).Keyword.ID == keywordImage.Keyword.ID)
					{
						//invalidate the item region. note that the image index for the listview item
						//should already by set in the keyword image.
						lvi.ImageIndex = keywordImage.ImageIndex;
						Rectangle invalidRegion = lvi.GetBounds(ItemBoundsPortion.Entire);
						m_ListView.Invalidate(invalidRegion);
						break;
					}

				}
			}
			#endregion

			#region Helper Routines
			#region Keyword List Styling
			///<summary>
			///Updates the list control from a detailed keyword list to a thumbnail list and back
			///according to the user's preferences
			///</summary>
			private void UpdateKeywordListStyle()
			{
				// Thumbnail mode uses the full-size image list with no header and multi-line text;
				// details mode uses the 16x16 list with a fixed header.
				if (m_PersistentSettings.ShowKeywordThumbnails)
				{
					m_ListView.SmallImageList = m_KeywordImageList;
					m_ListView.HeaderStyle = ColumnHeaderStyle.None;
					m_ListView.MultiLineText = true;
				}
				else
				{
					m_ListView.SmallImageList = m_detailViewKeywordImageList;
					m_ListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
					m_ListView.MultiLineText = false;
				}
			}
			#endregion Keyword List Styling

			/// <summary>
			/// Added under the lock because the loader thread snapshots KeywordImages.
			/// </summary>
			private KeywordImage AddKeywordInternal(Keyword keyword)
			{
				KeywordImage ki = new KeywordImage(keyword, 0);
				lock (m_KeywordData)
				{
					m_KeywordData.KeywordImages.Add(ki);
				}
				return ki;
			}

			///<summary>
			///Determine if the visible control data for the given list view item has been modified
			///</summary>
			///<param name="lvi"></param>
			///<returns></returns>
			private bool KeywordImageModified(ListViewItem lvi)
			{
				// A column counts as changed when its text differs from the keyword; columns
				// absent from the current view are skipped.
				KeywordImage ki = lvi.Tag as KeywordImage;

				if (lvi.SubItems.ContainsKey("Phrase"))
				{
					if (ki.Keyword.Phrase.CompareTo(lvi.SubItems["Phrase"].Text) != 0)
					{
						return true;
					}
				}
				if (lvi.SubItems.ContainsKey("Start"))
				{
					if (ki.Keyword.TimecodeStart.CompareTo(lvi.SubItems["Start"].Text) != 0)
					{
						return true;
					}
				}
				if (lvi.SubItems.ContainsKey("End"))
				{
					// A null end timecode matches only an empty End cell.
					if (ki.Keyword.TimecodeEnd == null && lvi.SubItems["End"].Text.Length != 0)
					{
						return true;
					}
					if (ki.Keyword.TimecodeEnd != null && ki.Keyword.TimecodeEnd.CompareTo(lvi.SubItems["End"].Text) != 0)
					{
						return true;
					}
				}
				if (lvi.SubItems.ContainsKey("Start_End"))
				{
					string inoutString = MakeInPointOutPointString(ki);
					if (inoutString.CompareTo(lvi.SubItems["Start_End"].Text) != 0)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Start alone, or start and end on two lines, e.g. "00:00:01:00\r\n00:00:11:00". The
			/// same string fills and checks the Start_End cell, so both must stay built here.
			/// </summary>
			private string MakeInPointOutPointString(KeywordImage kwi)
			{
				Keyword keyword = kwi.Keyword;
				if (keyword.TimecodeEnd != null)
				{
					return keyword.TimecodeStart.ToString() + "\r\n" + keyword.TimecodeEnd;
				}
				return keyword.TimecodeStart.ToString();
			}

			#endregion Helper Routines


			public enum KeywordViewMode { Details, Thumbnail };

			/// <summary>
			/// Columns of the keyword list whose text is a timecode: in details view the mark in
			/// and mark out, in thumbnail view the end column holds both lines.
			/// </summary>
			public enum KeywordColumns { StartColumn = 1, EndColumn = 2 };

			#endregion Methods
		}//class KeywordImageManager : MetadataObject
		#endregion

		///<summary>
		///This class is used to provide an interface to which the user can add new keywords
		///according to a set of parameters for new keywords.  There should be one instance of a class that implements this
		///interface for each view which the user can use to add a new keyword.
		///</summary>
		public class AutoKeywordOptions
		{
			private bool m_autoKeywordName;
			private string m_keywordRoot;
			private string m_markOutDuration;
 

			public AutoKeywordOptions()
			{
				// Defaults: numbered names from "Keyword-%" and a mark-out duration of ten seconds
				// in timecode form.
				m_autoKeywordName = true;
				m_keywordRoot = "Keyword-%";
				m_markOutDuration = "00:00:10:00";
			}

			/// <summary>
			/// pattern to use for all keyword names.  ie *-% -> munge(asset name without extension)-(keyword #)
			/// </summary>
			public string KeywordRoot
			{
				get
				{
					return m_keywordRoot;
				}
				set
				{
					m_keywordRoot = value;
				}
			}

			/// <summary>
			/// force to use my default and always append a # from 0-max available
			/// </summary>
			public bool AutoKeywordName
			{
				get
				{
					return m_autoKeywordName;
				}
				set
				{
					m_autoKeywordName = value;
				}
			}
		
			/// <summary>
			/// must be in timecode as in 00:00:00:00 - length of keyword interval
			/// </summary>
			public string MarkOutDuration
			{
				get
				{
					return m_markOutDuration;
				}
				set
				{
					m_markOutDuration = value;
				}
			}
			/// <summary>
			/// returns the next keyword name given the control and existing name(s)
			/// </summary>
			/// <param name="lv">control to parse for an index</param>
			/// <returns>the next unique keyword name</returns>
			public string GetNextKeywordName(ListView lv)
			{
				// Finds the highest number already used under the root and returns one more.
				// Regex.Escape leaves '%' untouched, so it can then be swapped for a digit group.
				// With root "Keyword-%" and phrases "Keyword-2" and "Keyword-7" the pattern is
				// "Keyword-([0-9]+)" and the result is "Keyword-8"; an empty list gives
				// "Keyword-1". A root without '%' gets "-" and the number appended, so "Clip"
				// gives "Clip-1".
				string tmp;

				//If Auto keyword naming is turned off, just go back
				//to default and return it.
				if (AutoKeywordName == false)
				{
					return Resources.Placeholder_Text_NewKeyword;
				}

				string regexString = Regex.Escape(KeywordRoot);
				if (regexString.Contains("%"))
				{
					regexString = regexString.Replace("%", "([0-9]+)");
				}
				else
				{
					regexString = regexString + "-([0-9]+)";
				}
				int newKeyword = 0;
				foreach (ListViewItem lvi in lv.Items)
				{
					tmp = (lvi.Tag as KeywordImage).Keyword.Phrase;
					// The match is unanchored, so a number anywhere in the phrase counts; "Old
					// Keyword-12 copy" raises the next number to 13.
					Match m = Regex.Match(tmp, regexString);
					if (m.Success)
					{
						// A digit run larger than int.MaxValue makes int.Parse throw.
						int foundKeyword = int.Parse(m.Result("$1"));
						if (foundKeyword > newKeyword)
							newKeyword = foundKeyword;
					}
				}

				newKeyword = newKeyword + 1;

				if (KeywordRoot.Contains("%"))
				{
					return KeywordRoot.Replace("%", newKeyword.ToString());
				}

				return KeywordRoot + "-" + newKeyword.ToString();
			}
		}
	
		//used when updating list cause stupid dotnet seems not to like passing ListViewItems to thread pools etc
		private delegate void UpdateListViewItemDelegate(ListViewItem lvi);
		//another silly delegate used for the same purpose as above
		private delegate void UpdateThumbnailSizeDelegate();
	
	}//class CoreMetadataView : UserControl
}//namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
