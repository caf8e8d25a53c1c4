using System;
using System.Runtime.InteropServices;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
	#region IClipPlayerControl

	/// <summary>
	/// IClipPlayerControl enables AFs and Scripters to interact with the ClipPlayer control 
	/// delivered as part of MAM UI
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[GuidAttribute("7F835E0D-207F-4520-B15F-8925DF41D21D")]
	public interface IClipPlayerControl : IMAMUIManagedMenuControl
	{
		/// <summary>
		/// Loads the Media
		/// </summary>
		/// <param name="proxyURI">URI of Proxy File</param>
		/// <param name="primaryHiResAssetURI">URI of Primary High Resolution Asset</param>
		/// <param name="aspectRatio">Aspect ratio of the input media, less than or equal to 0 means no settings were specified.</param>
		void LoadMedia(Object proxyURI, Object primaryHiResAssetURI,double aspectRatio);
	
		/// <summary>
		/// Reloads the Media
		/// </summary>
		void ReloadMedia();

		/// <summary>
		/// Loads the Storyboard Data
		/// </summary>
		/// <param name="thumbnails">Thumbnail Info to load into the Storyboard</param>
		void LoadStoryboardInfo(ThumbnailInfo[] thumbnails);

		/// <summary>
		/// Appends storyboard items
		/// </summary>
		/// <param name="sbItems">Storyboard items to be appended</param>
		/// <returns>Status. The returned value is negative to indicate an error
		/// and zero or positive to indicate success.  If success, the absolute value 
		///  of the return value is the total number of images remaining on append list
		/// </returns>
		int AddStoryboardItems(ThumbnailInfo[] sbItems);
		
		/// <summary>
		/// Removes storyboard items
		/// </summary>
		/// <param name="sbItems">Storyboard items to be removed</param>
		/// <returns>Status. The returned value is negative to indicate an error
		/// and zero or positive to indicate success.  If success, the absolute value 
		/// of the return value is the total number of images remaining on remove list
		/// </returns>
		int RemoveStoryboardItems(ThumbnailInfo[] sbItems);

		/// <summary>
		/// Loads Keyword List Data
		/// </summary>
		/// <param name="keywords">Keywords loaded into Keyword Window</param>
		void LoadKeywordInfo(KeywordInfo[] keywords);

		/// <summary>
		/// Adds a Keyword to the list
		/// </summary>
		/// <param name="keyword">Keyword to add</param>
		bool AddKeywordInfo(KeywordInfo keyword);

		/// <summary>
		/// Updates the Keyword info
		/// </summary>
		/// <param name="newKeywordInfo">Keyword to update</param>
		bool UpdateKeywordInfo(KeywordInfo newKeywordInfo);

		/// <summary>
		/// Removes the Keyword 
		/// </summary>
		/// <param name="kwGuid">Keyword to remove</param>
		bool RemoveKeywordInfo(Guid kwGuid);

		/// <summary>
		/// Sets the Active keyword
		/// </summary>
		/// <param name="kwGuid">Active Keyword</param>
		/// <returns>true if Keyword in Keyword list, otherwise false</returns>
		bool SetSelectedKeyword(Guid kwGuid);

		/// <summary>
		/// Requests MAM UI to update a keyword's mark-in and mark-out by guid
		/// </summary>
		void KeywordChangeMarksRequest(Guid kwGuid, String markIn, String markOut);

		/// <summary>
		/// Gets the timecode of the specified position
		/// </summary>
		/// <param name="position">Position in timescale units</param>
		/// <returns>Timecode of the specified position</returns>
		String GetTimecode(Object position);

		/// <summary>
		/// Gets the current position in IVTR
		/// </summary>
		/// <returns>current position in IVTR</returns>
		Object GetCurrentPosition();

		/// <summary>
		/// Gets the current image in IVTR timescale
		/// </summary>
		/// <returns>current image in IVTR timescale</returns>
		Object GetCurrentImageVideoTimeReference();

		/// <summary>
		/// Sets the Current Position in Player
		/// </summary>
		/// <param name="position">Position in player time units</param>
		/// <returns>true if successful, else returns false</returns>
		bool SetCurrentPosition(Object position);

		/// <summary>
		/// Sets the Current Playback Position
		/// </summary>
		/// <param name="timecode">Timecode to move playback to</param>
		/// <returns>True if Timecode is in range, else returns false</returns>
		bool SetCurrentTimecodePosition(String timecode);

		/// <summary>
		/// Gets the Playback In Point
		/// </summary>
		/// <returns>Playback In Point</returns>
		Object GetMarkIn();

		/// <summary>
		/// Gets the Playback Out Point
		/// </summary>
		/// <returns>Playback Out Point</returns>
		Object GetMarkOut();

		/// <summary>
		/// Sets the PLayback In Point
		/// </summary>
		/// <param name="inPoint">PLayback In Point</param>
		void SetMarkIn(Object inPoint);

		/// <summary>
		/// Sets the Playback Out Point
		/// </summary>
		/// <param name="outPoint">PLayback Out Point</param>
		void SetMarkOut(Object outPoint);

		/// <summary>
		/// Performs a Play operation
		/// </summary>
		/// <returns>true if succesful, otherwise false</returns>
		bool Play();

		/// <summary>
		/// Performs a Pause operation
		/// </summary>
		/// <returns>true if successful, otherwise false</returns>
		bool Pause();

		/// <summary>
		/// Performs a FastForward operation
		/// </summary>
		void FastForward();

		/// <summary>
		/// Performs a Reverse operation
		/// </summary>
		void Reverse();

		/// <summary>
		/// Sets the Playback volume
		/// </summary>
		/// <param name="iVolume">Playback Volume</param>
		void SetVolume(int iVolume);

		/// <summary>
		/// Sets the Playback balance
		/// </summary>
		/// <param name="iBalance">Playback Balance</param>
		void SetBalance(int iBalance);

		/// <summary>
		/// Gets the Number of Audio Tracks
		/// </summary>
		/// <returns>Number of Audio Tracks</returns>
		int GetNumAudioTracks();

		/// <summary>
		/// Gets the Number of Video Tracks
		/// </summary>
		/// <returns>Number of Video Tracks</returns>
		int GetNumVideoTracks();

		/// <summary>
		/// Gets Playback Window Active area
		/// </summary>
		/// <returns>Playback Window Active area</returns>
		object GetActiveArea();

		/// <summary>
		/// Gets the Preferred Width
		/// </summary>
		/// <returns>Preferred Width</returns>
		int GetPreferredWidth();

		/// <summary>
		/// Gets the Preferred Height
		/// </summary>
		/// <returns>Preferred Height</returns>
		int GetPreferredHeight();

		/// <summary>
		/// Gets or Sets Storyboard Menu Items
		/// </summary>
		bool ShowStoryboardMenuItems { get; set; }

		/// <summary>
		/// Callers of this interface can only read this value, since it has no setter. The
		/// interface is COM-visible and dual, so early-bound clients reach members by their
		/// declared order in the vtable. Without DispId attributes, script callers use dispatch ids
		/// that also follow that order. Inserting, removing or reordering members around this one
		/// breaks clients that are already compiled against the interface unless the interface GUID
		/// changes too. Through COM the bool is exposed as VARIANT_BOOL, where true is -1, not 1.
		/// </summary>
		bool MediaLoaded { get; }

		/// <summary>
		/// Enables or disables KeyStroke processing
		/// </summary>
		/// <param name="bEnable">bool indicating if we should enable or disable processing</param>
		void EnableActiveXKeyStrokeProcessing(bool bEnable);

		/// <summary>
		/// Sets the speed to the provided rate
		/// </summary>
		/// <param name="rate">the rate to set</param>
		void SetShuttle(double rate);

		/// <summary>
		/// Occurs when the user sets the Headline thumbnail in MAM UI
		/// </summary>
		event SetThumbnailHandler OnSetThumbnail;
		/// <summary>
		/// Occurs when the user adds an item to the Storyboard in MAM UI
		/// </summary>
		event AddToStoryboardHandler OnAddToStoryboard;
		/// <summary>
		/// Occurs when the user adds a keyword in MAM UI
		/// </summary>
		event AddKeywordHandler OnAddKeyword;
		/// <summary>
		/// Occurs when the playback in mark has changed in MAM UI
		/// </summary>
		event MarkInChangeHandler OnMarkInChanged;
		/// <summary>
		/// Occurs when the playback out mark has changed in MAM UI
		/// </summary>
		event MarkOutChangeHandler OnMarkOutChanged;
		/// <summary>
		/// Occurs when the user selects itesm in the storyboard player
		/// </summary>
		event StoryboardItemSelectedInClipPlayer OnStoryboardItemSelected;
		/// <summary>
		/// Occurs when a user selects a keyword in the keyword player
		/// </summary>
		event KeywordSelectedInClipPlayer OnKeywordSelected;
		/// <summary>
		/// Occurs when a keyword start time is changed
		/// </summary>
		event KeywordStartChangedInClipPlayer OnKeywordStartChanged;
		/// <summary>
		/// Occurs when a keyword end time has changed
		/// </summary>
		event KeywordEndChangedInClipPlayer OnKeywordEndChanged;
		/// <summary>
		/// Occurs when the current position has changed
		/// </summary>
		event CurrentPositionChangedInClipPlayer OnCurrentPositionChanged;
		/// <summary>
		/// Occurs when the user automarks in MAM UI
		/// </summary>
		event AutoMark OnAutoMark;
		/// <summary>
		/// Occurs when the user marks a insert keyframe in MAM UI
		/// </summary>
		event InsertKeyFrame OnInsertKeyFrame;

		/// <summary>
		/// Occurs when the media in ClipPlayer is reloaded
		/// </summary>
		event MediaReloaded OnMediaReloaded;
	}

	#endregion

	#region Event Handler Signatures

	/// <summary>
	/// Value Changed Event Handler
	/// </summary>
	/// <param name="sender">Invoker of this event</param>
	/// <param name="value">value that stores the float value</param>
	public delegate void ValueChangedHandler(object sender, decimal value);

	/// <summary>
	/// Volume Changed Event Handler
	/// </summary>
	/// <param name="volume">Volume of the player</param>
	public delegate void VolumeChangedHandler(int volume);

	#endregion

}
