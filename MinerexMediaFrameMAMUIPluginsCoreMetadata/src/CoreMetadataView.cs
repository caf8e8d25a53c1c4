/*
 * Exposes the asset metadata view to COM hosts through thin wrappers that convert COM-friendly
 * arguments and forward to the managed methods of the view. Strings are parsed into URNs, URIs and
 * Guids, Int64 values are treated as GDI bitmap handles that are copied into managed Bitmaps,
 * deleted and scaled to thumbnail size, and COM sample-rate values are mapped to
 * TemporalSampleRate. ProxyUri and StoryboardUri pick URIs out of the shared m_uris list, and the
 * event accessors store COM subscribers in private delegate fields. Failures mostly come back as
 * false; loading failures also show a message box.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.Properties;

using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Classification;
using System.Security.Principal;
using System.Drawing;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
	/// <summary>
	/// The .Net interop with COM custom interface. (interface defined in mancontrolbase.tlb)
	/// This class defines the GUI layout and its methods.
	/// </summary>
	public partial class CoreMetadataView : MAMUIControlBase.MAMUIAssetDetailsControl, ICoreMetadataControl, IMAMUIManagedMenuControl, ICoreMetadata_com
	{
		#region virtual overrides

		#region MAMUIControlBase methods

		[ComVisible( true )]
		public void Initialize_com()
		{
			Initialize();
			// Initialize leaves the set-to-current-frame menu item hidden, so a host that wants it
			// must call ShowSetToCurrentFrameMenuItem(true) after Initialize_com.
			ShowSetToCurrentFrameMenuItem( false );
		}

		[ComVisible( true )]
		public void Cleanup_com()
		{
			Cleanup();
		}

		#endregion

		#region MAMUIBase methods

		[ComVisible( true )]
		public void Enable_com( bool bEnable )
		{
			Enabled = bEnable;
		}

		[ComVisible( true )]
		public void ReadOnly_com( bool bReadOnly )
		{
			// Only the direct children of each tab page are toggled; nested controls follow their
			// parent's Enabled state. The foreach casts each page to TabPageEX, so a page of any
			// other type throws InvalidCastException.
			foreach( TabPageEX page in ultraTabControl.TabPages )
			{
				foreach( Control ctrl in page.Controls )
				{
					ctrl.Enabled = !bReadOnly;
				}
			}
			// Everything is enabled first and the role and asset rules then disable some controls
			// again; doing these in the other order would undo the rules.
			if( !bReadOnly )
			{
				UseRolesAndAssetToDisableControls();
			}
		}

		[ComVisible( true )]
		public void Show_com( bool bShow )
		{
			Visible = bShow;
		}

		[ComVisible( true )]
		public IntPtr AddTabPage_com( string tabName )
		{
			return AddTabPage( tabName );
		}

		[ComVisible( true )]
		public void RemoveTabPage_com( string tabName )
		{
			this.RemoveTabPage( tabName );
		}

		#endregion

		#region MAMUIAssetDetailsControl methods

		[ComVisible(true)]
		public bool Load_com(string logicalAssetUrn)
		{
			// Unload runs before any parsing, so every failure below returns false with the
			// previous asset already unloaded.
			this.Unload();
			URN lUrn;
			bool bLoaded = false;

			try
			{
				// URN.Parse throws on malformed text; the exception is shown to the user and false
				// is returned instead of propagating to the COM caller.
				lUrn = URN.Parse( logicalAssetUrn );
			}
			catch (System.Exception e)
			{
				MessageBoxEx.Show( this, CoreMetadata.Properties.Resources.Error_Bad_Urn, e, CoreMetadata.Properties.Resources.Error_Loading_Metadata_Title, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error );
				return false;
			}

			LogicalAsset metadata = new LogicalAsset();

			try
			{
				DomainDescription local_domain = AskService.GetInstance().GetLocalDomain();

				// The metadata service URI is built from the local domain name and the parsed
				// URN's text; any failure fetching the domain or the asset is reported as a
				// missing asset.
				URI uri = new URI( local_domain.Name, "DEFAULTMetadataSvc", "", lUrn.ToString(),
					Minerex.MediaFrame.Definition.Metadata.MediaFrameRegisteredType );

				metadata = MetadataService.GetInstance().GetLogicalAsset( uri );
			}
			catch (System.Exception e)
			{
				MessageBoxEx.Show( this, CoreMetadata.Properties.Resources.Error_Loading_NoAsset, e, CoreMetadata.Properties.Resources.Error_Loading_Metadata_Title, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error );
				return false;
			}

			try
			{
				Load( metadata );
				bLoaded = true;
			}
			catch (System.Exception e)
			{
				MessageBoxEx.Show( this, CoreMetadata.Properties.Resources.Error_LoadingAsset, e, CoreMetadata.Properties.Resources.Error_Loading_Metadata_Title, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error );
				return false;
			}

			// bLoaded is set only after Load succeeds; each failure path has already returned
			// false.
			return bLoaded;
		}

		public void Unload_com()
		{
			Unload();
		}
		#endregion


		#endregion

		//delegates for exposed events
		public event KeywordsLoadedEventHandler_com KeywordsLoadedEvent_com
		{
			// The explicit accessors keep COM subscribers in the m_...Com fields, so code that
			// raises these events must invoke those fields; a field stays null while nobody is
			// subscribed.
			add
			{
				m_KeywordsLoadedCom += value;
			}
			remove
			{
				m_KeywordsLoadedCom -= value;
			}
		}
		public event KeywordSelectedEventHandler_com KeywordSelectedEvent_com
		{
			add
			{
				m_KeywordSelectedCom += value;
			}
			remove
			{
				m_KeywordSelectedCom -= value;
			}
		}
		public event KeywordAddedEventHandler_com KeywordAddedEvent_com
		{
			add
			{
				m_KeywordAddedCom += value;
			}
			remove
			{
				m_KeywordAddedCom -= value;
			}
		}
		public event KeywordRemovedEventHandler_com KeywordRemovedEvent_com
		{
			add
			{
				m_KeywordRemovedCom += value;
			}
			remove
			{
				m_KeywordRemovedCom -= value;
			}
		}
		public event SetToCurrentFrameEventHandler_com SetToCurrentFrameEvent_com
		{
			add
			{
				m_SetToCurrentFrameCom += value;
			}
			remove
			{
				m_SetToCurrentFrameCom -= value;
			}
		}
		public event KeywordUpdatedEventHandler_com KeywordUpdatedEvent_com
		{
			add
			{
				m_KeywordUpdatedCom += value;
			}
			remove
			{
				m_KeywordUpdatedCom -= value;
			}
		}

		public event KeywordChangeMarksRequestedHandler_com KeywordChangeMarksRequested_com
		{
			add
			{
				m_KeywordChangeMarksRequestedCom += value;
			}
			remove
			{
				m_KeywordChangeMarksRequestedCom -= value;
			}
		}
		public event GotoTimecodeHandler_com GotoTimecode_com
		{
			add
			{
				m_GotoTimecodeCom += value;
			}
			remove
			{
				m_GotoTimecodeCom -= value;
			}
		}

		public event MetadataChangedHandler_com MetadataChanged_com
		{
			add
			{
				m_MetadataChangedCom += value;
			}
			remove
			{
				m_MetadataChangedCom -= value;
			}
		}

		public event CurrentPositionRequestHandler_com CurrentPositionRequest_com
		{
			add
			{
				m_CurrentPositionRequestCom += value;
			}
			remove
			{
				m_CurrentPositionRequestCom -= value;
			}
		}

		#region interface exposed methods

		/// <summary>
		/// Loads media format and story board thumbnail into the tabview.
		/// </summary>
		/// <param name="hBitmap">The story board thumbnail.</param>
		[ComVisible(true)]
		public bool SetThumbnail_com( string strProxyUri, System.Int64 hBitmap )
		{
			bool bSetThumbnail = false;
			Bitmap thumb;

			try
			{
				// FromHbitmap copies the pixels into a managed Bitmap, so the GDI handle is
				// deleted at once; the view takes ownership of the handle. If the copy throws, the
				// handle is not deleted and the caller gets a generic exception.
				thumb = Bitmap.FromHbitmap( (IntPtr)hBitmap );
				DeleteObject( (IntPtr)hBitmap );
			}
			catch
			{
				throw new System.Exception( "The hBitmap parameter to the SetThumbnailViaCom() method must be a valid GDI object handle." );
			}

			URI uri;

			// An unparsable proxy URI returns false without storing anything, though the handle
			// has already been deleted.
			if ((null != thumb) && (URI.TryParse( strProxyUri, out uri )))
			{
				if (!ThumbnailSize.IsThumbnail( thumb ))
				{
					Bitmap unused = (Bitmap)ThumbnailSize.MakeThumbnail( thumb );
				}
				// The result of SetThumbnail_Implementation becomes the return value.
				bSetThumbnail = SetThumbnail_Implementation( uri, (Bitmap)ThumbnailSize.MakeThumbnail( thumb ) );
			}

			return bSetThumbnail;
		}

		/// <summary>
		/// Adds a new keyword marker, with the passed time information.
		/// </summary>
		[ComVisible(true)]
		public bool AddKeyword_com(string strProxyUri, System.Int64 hBitmap, 
			System.Int64 inPointSamples, string inPointTimecode,
			System.Int64 outPointSamples, string outPointTimecode, 
			MediaFrame_SampleRate sampleRate)
		{
			// Passing a null name selects the unnamed AddKeyword path in AddKeywordWithName_com.
			return AddKeywordWithName_com( strProxyUri, null, hBitmap,
				inPointSamples, inPointTimecode,
				outPointSamples, outPointTimecode, sampleRate );
		}
		[ComVisible(true)]
		public bool AddKeywordWithName_com(string strProxyUri, string strName, System.Int64 hBitmap, 
			System.Int64 inPointSamples, string inPointTimecode,
			System.Int64 outPointSamples, string outPointTimecode, 
			MediaFrame_SampleRate sampleRate)
		{
			bool bRet = false;

			// Sample rates without a mapping become SR_UNDEFINED; they are not rejected here.
			TemporalSampleRate rate = ConvertComSampleRate( sampleRate );

			ImageVideoTimeReference ivtr;
			// MakeImageVideoTimeReference fails only for a non-empty proxy URI that does not
			// parse; an empty URI still yields a reference with no URI and no bitmap.
			if (MakeImageVideoTimeReference( strProxyUri, hBitmap, inPointSamples, inPointTimecode, rate, out ivtr ))
			{
				// The out point reuses the in point's sample rate and carries no thumbnail.
				TemporalPoint tp = new TemporalPoint( outPointSamples, rate );
				VideoTimeReference vtr = new VideoTimeReference( tp, outPointTimecode );

				// Only null selects AddKeyword; an empty string still takes the named path.
				if (strName == null)
				{
					AddKeyword( ivtr, vtr );
				}
				else
				{
					AddKeyword_WithName( strName, ivtr, vtr );
				}

				bRet = true;
			}

			return bRet;
		}

		/// <summary>
		/// Adds a new keyframe marker, with the passed time information.
		/// </summary>
		[ComVisible(true)]
		public bool InsertKeyFrame_com(string strProxyUri, System.Int64 hBitmap, 
			System.Int64 inPointSamples, string inPointTimecode, 
			MediaFrame_SampleRate sampleRate)
		{
			return InsertKeyFrameWithName_com( strProxyUri, null, hBitmap,
				inPointSamples, inPointTimecode, sampleRate );
		}
		[ComVisible(true)]
		public bool InsertKeyFrameWithName_com(string strProxyUri, string strName, System.Int64 hBitmap, 
			System.Int64 inPointSamples, string inPointTimecode, 
			MediaFrame_SampleRate sampleRate)
		{
			bool bRet = false;

			TemporalSampleRate rate = ConvertComSampleRate( sampleRate );

			ImageVideoTimeReference ivtr;
			if (MakeImageVideoTimeReference( strProxyUri, hBitmap, inPointSamples, inPointTimecode, rate, out ivtr ))
			{
				// Unlike AddKeywordWithName_com, a null name is passed straight through to
				// InsertKeyFrame_WithName.
				InsertKeyFrame_WithName( strName, ivtr );

				bRet = true;
			}

			return bRet;
		}

		/// <summary>
		/// Adds a new automarked keyframe marker, with the passed time information.
		/// </summary>
		public bool AutoMark_com(string strProxyUri, System.Int64 hBitmap, 
			System.Int64 inPointSamples, string inPointTimecode, 
			MediaFrame_SampleRate sampleRate)
		{
			return AutoMarkWithName_com( strProxyUri, null, hBitmap,
				inPointSamples, inPointTimecode, sampleRate );
		}
		public bool AutoMarkWithName_com(string strProxyUri, string strName, System.Int64 hBitmap, 
			System.Int64 inPointSamples, string inPointTimecode, 
			MediaFrame_SampleRate sampleRate)
		{
			bool bRet = false;

			TemporalSampleRate rate = ConvertComSampleRate( sampleRate );

			ImageVideoTimeReference ivtr;
			if (MakeImageVideoTimeReference( strProxyUri, hBitmap, inPointSamples, inPointTimecode, rate, out ivtr ))
			{
				AutoMark_WithName( strName, ivtr );

				bRet = true;
			}

			return bRet;
		}

		/// <summary>
		/// Creates another copy of the last keyword used, with an updated in-point.
		/// It is marked as selected and is ready to place out-points with PlaceKeywordOutMarker
		/// </summary>
		[ComVisible(true)]
		public bool SetNewKeywordMarkIn_com(string strProxyUri, System.Int64 hBitmap, 
			System.Int64 inPointSamples, string inPointTimecode, 
			MediaFrame_SampleRate sampleRate)
		{
			bool bRet = false;

			TemporalSampleRate rate = ConvertComSampleRate( sampleRate );

			ImageVideoTimeReference ivtr;
			if (MakeImageVideoTimeReference( strProxyUri, hBitmap, inPointSamples, inPointTimecode, rate, out ivtr ))
			{
				// SetNewKeywordMarkIn is reached only when the in-point reference could be built.
				SetNewKeywordMarkIn( ivtr );

				bRet = true;
			}
			return bRet;
		}

		/// <summary>
		/// Sets the out-point of the keyword associated with the 
		///  "Mark In" led indicator.
		/// </summary>
		[ComVisible(true)]
		public bool SetNewKeywordMarkOut_com( 
			System.Int64 outPointSamples, string outPointTimecode, 
			MediaFrame_SampleRate sampleRate)
		{
			TemporalSampleRate rate = ConvertComSampleRate( sampleRate );

			TemporalPoint tp = new TemporalPoint( outPointSamples, rate );
			VideoTimeReference vtr = new VideoTimeReference( tp, outPointTimecode );
		

			SetNewKeywordMarkOut( vtr );
			
			
			// No check is made on the out point; true is returned whatever SetNewKeywordMarkOut
			// does.
			return true;
		}

		/// <summary>
		/// Sets the keyword marker that's currently displayed on the timeline markers. This will
		/// highlight the keyword in the keyword treeview.
		/// </summary>
		[ComVisible(true)]
		public bool SetSelectedKeyword_com( string kwdGuid )
		{
			Guid guid = Guid.Empty;
			try
			{
				// The Guid constructor throws on null or malformed text; both end in a false
				// return.
				guid = new Guid(kwdGuid);
			}
			catch
			{
				return false;
			}
			Keyword foundKwd = m_KeywordImageManager.GetKeyword( guid );

			// The selection is applied even when no keyword has this GUID; the return value only
			// reports whether m_KeywordImageManager knew it.
			SetSelectedKeyword(guid);
			
			if ( foundKwd == null )
				return false;
			else
				return true;
		}

		/// <summary>
		/// Modifies the InPoint of a keyword
		/// </summary>
		/// <param name="kwdGuid">The keyword to be modified</param>
		/// <param name="hBitmap">The new thumbnail</param>
		[ComVisible(true)]
		public bool ModifyKeywordInPoint_com( string kwdGuid, System.Int64 inPointSamples, string inPointTimecode, System.Int64 hBitmap)
		{
			Guid guid = Guid.Empty;
			try
			{
				guid = new Guid(kwdGuid);
			}
			catch
			{
				return false;
			}
			bool bRet = false;
			Keyword modifiedKwd = m_KeywordImageManager.GetKeyword( guid );
			if (modifiedKwd != null)
			{
				// This conversion is not wrapped in a try, so an invalid handle raises its
				// exception to the COM caller.
				Bitmap thumb = System.Drawing.Image.FromHbitmap( (IntPtr)hBitmap );

				if (thumb != null)
				{
					DeleteObject( (IntPtr)hBitmap );
					Bitmap bitmap;
					if (ThumbnailSize.IsThumbnail( thumb ))
					{
						bitmap = thumb;
					}
					else
					{
						bitmap = (Bitmap)ThumbnailSize.MakeThumbnail( thumb );
					}
					// No sample rate is passed in, so the new in point uses the keyword's existing
					// rate: a keyword at 25 Hz with inPointSamples 250 gets TemporalPoint(250, 25
					// Hz).
					TemporalPoint tp = new TemporalPoint( inPointSamples, modifiedKwd.StartPoint.SampleRate );


					// The view's current ProxyUri is used, which is null while m_uris is null.
					ImageVideoTimeReference newIvtr = new ImageVideoTimeReference( ProxyUri, tp, inPointTimecode, bitmap, true );

					// Null is passed for the out point, the mirror of ModifyKeywordOutPoint_com,
					// which passes null for the in point.
					bRet = ModifyKeywordInAndOutPoints( guid, newIvtr, null );
				}

			}

			return bRet;
		}

		/// <summary>
		/// Modifies the OutPoint of a keyword
		/// </summary>
		/// <param name="kwdGuid">The keyword to be modified</param>
		[ComVisible( true )]
		public bool ModifyKeywordOutPoint_com( string kwdGuid, System.Int64 outPointSamples, string outPointTimecode )
		{
			Guid guid = Guid.Empty;
			try
			{
				guid = new Guid(kwdGuid);
			}
			catch
			{
				return false;
			}
			bool bRet = false;
			Keyword modifiedKwd = m_KeywordImageManager.GetKeyword( guid );
			if (modifiedKwd != null)
			{
				// The out point also takes its rate from the keyword's StartPoint.
				TemporalPoint tp = new TemporalPoint( outPointSamples, modifiedKwd.StartPoint.SampleRate );
				VideoTimeReference newVtr = new VideoTimeReference( tp, outPointTimecode );

				bRet = ModifyKeywordInAndOutPoints( guid, null, newVtr );
			}

			return bRet;
		}

		/// <summary>
		/// Set the Name of the asset
		/// </summary>
		[ComVisible(true)]
		public bool SetName(string assetName)
		{
			bool bRet = false;
			// Null or empty names are rejected. The text is set before the Tag check, so without a
			// MetadataObject tag the box changes but UpdateMetadata is not called and false is
			// returned.
			if(!String.IsNullOrEmpty(assetName) && ultraMaskedEditAssetName != null)
			{
				ultraMaskedEditAssetName.Text = assetName;
				if (ultraMaskedEditAssetName.Tag is MetadataObject)
				{
					MetadataObject ulmdo = ultraMaskedEditAssetName.Tag as MetadataObject;
					UpdateMetadata(ulmdo);
					bRet = true;
				}
			}
			return bRet;
		}
		/// <summary>
		/// Get the Name of the asset
		/// </summary>
		[ComVisible(true)]
		public string GetName()
		{
			string str;
			if (ultraMaskedEditAssetName != null && ultraMaskedEditAssetName.Text != null)
			{
				str = ultraMaskedEditAssetName.Text;
			}
			else
			{
				// "unknown" is returned only when the control or its text is null; an empty name
				// comes back as an empty string.
				str = "unknown";
			}
			return str;
		}
		
		/// <summary>
		/// Set the Description of the asset
		/// </summary>
		[ComVisible(true)]
		public bool SetDescription(string assetDescription)
		{
			bool bRet = false;
			// Unlike SetName, an empty description is accepted and clears the text.
			if(assetDescription != null && richTextBoxDescription != null)
			{
				richTextBoxDescription.Text = assetDescription;
				if (richTextBoxDescription.Tag is MetadataObject)
				{
					MetadataObject ulmdo = richTextBoxDescription.Tag as MetadataObject;
					UpdateMetadata(ulmdo);
					bRet = true;
				}
			}
			return bRet;
		}
		
		/// <summary>
		/// Get the Description of the asset
		/// </summary>
		[ComVisible(true)]
		public string GetDescription()
		{
			string str;
			if (richTextBoxDescription != null && richTextBoxDescription.Text != null)
			{
				str = richTextBoxDescription.Text;
			}
			else
			{
				str = "unknown";
			}
			return str;
		}
		
		/// <summary>
		/// Get the ExpireDate of the asset
		/// </summary>
		[ComVisible(true)]
		public bool GetExpireDate(out int year, out int month, out int day)
		{
			bool bRet = false;

			// Value is an object; the is DateTime test alone already rejects null.
			if(ultraDateTimeEditorExpirationDate.Value != null && ultraDateTimeEditorExpirationDate.Value is DateTime)
			{
				DateTime dt = (DateTime)ultraDateTimeEditorExpirationDate.Value;
				year = dt.Year;
				month = dt.Month;
				day = dt.Day;
				bRet = true;
			}
			else
			{
				// Out parameters must be assigned on every path, so failure reports zeros.
				year = month = day = 0;
				bRet = false;
			}

			return bRet;
		}

		/// <summary>
		/// Set the ExpireDate of the asset
		/// </summary>
		[ComVisible(true)]
		public bool SetExpireDate(int year, int month, int day)
		{
			bool bRet = false;
			try
			{
				// Invalid parts such as month 13 or day 31 in a 30-day month make the DateTime
				// constructor throw, which ends in false before the editor is touched.
				DateTime dt = new DateTime(year, month, day);
				ultraDateTimeEditorExpirationDate.Value = dt;

				if (ultraDateTimeEditorExpirationDate.Tag is MetadataObject)
				{
					MetadataObject ulmdo = ultraDateTimeEditorExpirationDate.Tag as MetadataObject;
					UpdateMetadata(ulmdo);
					bRet = true;
				}
			}
			catch (System.Exception)
			{
				bRet = false;
			}

			return bRet;
		}

		[ComVisible( true )]
		public void ShowSetToCurrentFrameMenuItem( bool bShow )
		{
			// The flag is only stored here; it takes effect wherever the menu reads it.
			m_bShow_SetToCurrentFrame_MenuItem = bShow;
		}

		[ComVisible(true)]
		public string GetProxyUri()
		{
			// An empty string stands for no proxy, and any exception from ToString is swallowed to
			// the same result.
			string strProxyUri = String.Empty;
			try
			{
				if (null != ProxyUri)
				{
					strProxyUri = ProxyUri.ToString();
				}
			}
			catch
			{
			}
			return strProxyUri;
		}

		[ComVisible(true)]
		public string GetStoryboardUri()
		{
			string strStoryboardUri = String.Empty;
			try
			{
				if (null != StoryboardUri)
				{
					strStoryboardUri = StoryboardUri.ToString();
				}
			}
			catch
			{
			}
			return strStoryboardUri;
		}
		
		[ComVisible(true)]
		public bool IsFrameNumberKeywordLocation(Int64 frameIndex)
		{
			// The frame index is passed through unchanged; no sample-rate conversion is applied.
			return m_KeywordImageManager.IsKeywordLocation( frameIndex );
		}
		#endregion

		private TemporalSampleRate ConvertComSampleRate(MediaFrame_SampleRate rate)
		{
			// Undefined and any value not listed fall through to SR_UNDEFINED.
			TemporalSampleRate ret = TemporalSampleRate.SR_UNDEFINED;

			switch (rate)
			{
				case MediaFrame_SampleRate.Ticks_25Hz:
					ret = TemporalSampleRate.SR_25Hz;
					break;
				case MediaFrame_SampleRate.Ticks_29_97Hz:
					ret = TemporalSampleRate.SR_29_97Hz;
					break;
				case MediaFrame_SampleRate.Ticks_30Hz:
					ret = TemporalSampleRate.SR_30Hz;
					break;
				case MediaFrame_SampleRate.Ticks_48kHz:
					ret = TemporalSampleRate.SR_48kHz;
					break;
				case MediaFrame_SampleRate.Ticks_50Hz:
					ret = TemporalSampleRate.SR_50Hz;
					break;
				case MediaFrame_SampleRate.Ticks_59_94Hz:
					ret = TemporalSampleRate.SR_59_94Hz;
					break;
				case MediaFrame_SampleRate.Ticks_60Hz:
					ret = TemporalSampleRate.SR_60Hz;
					break;

			}

			return ret;
		}

		/// <summary>
		/// Inverse of ConvertComSampleRate: Ticks_25Hz maps to SR_25Hz and back to Ticks_25Hz;
		/// unmatched rates give Undefined.
		/// </summary>
		public static MediaFrame_SampleRate ConvertTemporalSampleRate(TemporalSampleRate rate)
		{
			MediaFrame_SampleRate ret = MediaFrame_SampleRate.Undefined;
			switch ( rate.SampleRate )
			{
                case SampleRate.Ticks_25Hz:
					ret = MediaFrame_SampleRate.Ticks_25Hz;
					break;
                case SampleRate.Ticks_29_97Hz:
					ret = MediaFrame_SampleRate.Ticks_29_97Hz;
					break;
                case SampleRate.Ticks_30Hz:
					ret = MediaFrame_SampleRate.Ticks_30Hz;
					break;
                case SampleRate.Ticks_48kHz:
					ret = MediaFrame_SampleRate.Ticks_48kHz;
					break;
                case SampleRate.Ticks_50Hz:
					ret = MediaFrame_SampleRate.Ticks_50Hz;
					break;
                case SampleRate.Ticks_59_94Hz:
					ret = MediaFrame_SampleRate.Ticks_59_94Hz;
					break;
                case SampleRate.Ticks_60Hz:
					ret = MediaFrame_SampleRate.Ticks_60Hz;
					break;

			}
			return ret;
		}

		private URI StoryboardUri
		{
			get
			{
				// Returns null when no URIs are held or none matches; otherwise the first proxy in
				// m_uris order with category "stillImage" wins.
				if (null == m_uris)
				{
					return null;
				}

				URI uriStoryboard = null;
				URIClassificationHelper helper = new URIClassificationHelper();
				foreach (URI uri in m_uris)
				{
					if (helper.IsProxy( uri ) &&
						(uri.RegisteredType.Category == "stillImage"))
					{
						uriStoryboard = uri;
						break;
					}
				}
				return uriStoryboard;
			}
		}

		private URI ProxyUri
		{
			get
			{
				if (null == m_uris)
				{
					return null;
				}

				URI uri = null;
				URIClassificationHelper helper = new URIClassificationHelper();
				foreach (URI frameUri in m_uris)
				{
					// Same search as StoryboardUri, but for the first proxy whose category is
					// "video".
					if (helper.IsProxy( frameUri ) &&
						(frameUri.RegisteredType.Category == "video"))
					{
						uri = frameUri;
						break;
					}
				}
				return uri;
			}
		}

		private bool MakeImageVideoTimeReference( string strProxyUri, System.Int64 hBitmap, 
			System.Int64 inPointSamples, string inPointTimecode, 
			TemporalSampleRate sampleRate, out ImageVideoTimeReference ivtr )
		{
			Bitmap bitmap = null;
			URI uri = null;
			// The bitmap is handled only when a proxy URI is given and hBitmap is non-zero;
			// otherwise the reference carries a null bitmap.
			if (!String.IsNullOrEmpty( strProxyUri ))
			{
				if (!URI.TryParse( strProxyUri, out uri ))
				{
					ivtr = null;
					return false;
				}
				if (hBitmap != 0)
				{
					Bitmap thumb = null;
					try
					{
						// As in SetThumbnail_com, the managed copy lets the handle be deleted at
						// once; a conversion failure leaves it undeleted.
						thumb = System.Drawing.Image.FromHbitmap( (IntPtr)hBitmap );
						DeleteObject( (IntPtr)hBitmap );
					}
					catch
					{
						throw new System.Exception( "The hBitmap parameter to the AddKeyword_com() method must be a valid GDI object handle." );
					}
					if (thumb != null)
					{
						// Images already at thumbnail size are kept; others are scaled by
						// MakeThumbnail.
						if (ThumbnailSize.IsThumbnail( thumb ))
						{
							bitmap = thumb;
						}
						else
						{
							bitmap = (Bitmap)ThumbnailSize.MakeThumbnail( thumb );
						}
					}
				}
			}
			TemporalPoint tp = new TemporalPoint( inPointSamples, sampleRate );
			ivtr = new ImageVideoTimeReference( uri, tp, inPointTimecode, bitmap, true );
			return true;
		}

		internal static bool UserHasMediaManagerRole
		{
			get
			{
				string msg;
				// The explanatory message from the license query is discarded; only the bool is
				// returned.
				return LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed( NewsBrowse.LicenseManager.Proxy.Role.MediaManager, out msg );
			}
		}
		internal static bool UserHasBrowseLoggingRole
		{
			get
			{
				string msg;
				// Holding the MediaManager role also grants BrowseLogging; the second license
				// query runs only when the first returns false.
				return LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed( NewsBrowse.LicenseManager.Proxy.Role.BrowseLogging, out msg ) || CoreMetadataView.UserHasMediaManagerRole;
			}
		}
	}
}
