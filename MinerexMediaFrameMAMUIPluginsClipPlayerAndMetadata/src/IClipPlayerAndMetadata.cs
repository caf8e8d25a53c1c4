using System;
using System.Runtime.InteropServices;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayerAndMetadata
{
	#region Events

	/// <summary>
	/// Each delegate here has the same parameter list as the matching method in
	/// IClipPlayerAndMetadataEvents. The host dispatches events by that sink method, so a changed
	/// signature on one side without the other breaks delivery to COM clients. This one carries
	/// only the GUID string of the keyword that was selected.
	/// </summary>
	[ComVisible(true)]
	public delegate void KeywordSelectedEventHandler(String kwdGuid);
	/// <summary>
	/// It matches KeywordUpdated (DispId 5) in the sink interface. startPoint and duration are
	/// long, which is 64 bits in .NET, so positions past the 32-bit range reach the host without
	/// truncation.
	/// </summary>
	[ComVisible(true)]
	public delegate void KeywordUpdatedEventHandler(String kwdGuid, String description, long startPoint, long duration);
	/// <summary>
	/// It has the same shape as KeywordUpdatedEventHandler: a keyword GUID, its description, and a
	/// start point and duration as 64-bit values. It must stay in step with KeywordAdded (DispId 3)
	/// in the sink interface.
	/// </summary>
	[ComVisible(true)]
	public delegate void KeywordAddedEventHandler(String kwdGuid, String description, long startPoint, long duration);
	/// <summary>
	/// It matches KeywordRemoved (DispId 4). Only the GUID is passed, so the host must resolve the
	/// removed keyword from a GUID it received earlier through KeywordsLoaded or KeywordAdded.
	/// </summary>
	[ComVisible(true)]
	public delegate void KeywordRemovedEventHandler(String kwdGuid);
	/// <summary>
	/// SizeParamIndex is zero-based, so 4 points at the fifth parameter, size, and all four arrays
	/// take their element count from it. The arrays are parallel: entry i of kwdGuids,
	/// descriptions, starts and durations describes the same keyword. For example, with size 3 each
	/// array carries exactly three elements to the host. Every array must therefore hold at least
	/// size entries. This signature must stay identical to KeywordsLoaded in
	/// IClipPlayerAndMetadataEvents, including the marshalling attributes, or the host receives
	/// mismatched data.
	/// </summary>
	[ComVisible(true)]
	public delegate void KeywordsLoadedEventHandler([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] string[] kwdGuids, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] string[] descriptions, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] long[] starts, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] long[] durations, Int32 size);
	/// <summary>
	/// It matches MetadataChanged (DispId 6), which takes three strings: a GUID, a name and a
	/// description. The parameter order must stay the same, because COM passes these arguments by
	/// position.
	/// </summary>
	[ComVisible(true)]
	public delegate void MetadataChangedHandler(String guid,String name, String description);
  /// <summary>
  /// It takes no arguments and matches MediaReloaded (DispId 7). A host that cached keyword data
  /// from earlier events has to request it again itself, since nothing is passed here.
  /// </summary>
  [ComVisible(true)]
  public delegate void MediaReloadedHandler();

  #endregion
  
	#region Interfaces

  /// <summary>
  /// Specifies the clip loading result.
  /// </summary>
  [ComVisible(true)]
  public enum Load_Result
  {
    /// <summary>
    /// The clip successfully loaded.
    /// </summary>
    Success = 0x0,
    /// <summary>
    /// Could not load the ClipPlayer component.
    /// </summary>
    Error_Loading_ClipPlayer = 0x1,
    /// <summary>
    /// Could not load the CoreMetadata component.
    /// </summary>
    Error_Loading_CoreMetadata = 0x2,
    /// <summary>
    /// The URN resource could not be found in the database.
    /// </summary>
    Error_Bad_Urn = 0x4,
    /// <summary>
    /// Could not load the metadata.
    /// </summary>
    Error_Bad_Metadata = 0x8,
    /// <summary>
    /// Could not load the logical asset.
    /// </summary>
    Error_Bad_LogicalAsset = 0x10
  }

  /// <summary>
  /// Specifies the result of <see cref="IClipPlayerAndMetadata.Initialize"/>.
  /// </summary>
  [ComVisible(true)]
  public enum Initialize_Result
  {
    /// <summary>
    /// Zero means no error. The error values 0x1 and 0x2 are distinct bits, like those of
    /// Load_Result, so a caller that tests "result != Success" catches every failure. Any new error
    /// value should take the next unused bit, 0x4, so the two existing ones stay distinguishable.
    /// </summary>
    Success = 0x0,
    /// <summary>
    /// Could not load the ClipPlayer component.
    /// </summary>
    Error_NoClipPlayer = 0x1,
    /// <summary>
    /// Could not load the CoreMetadata component.
    /// </summary>
    Error_NoCoreMetadata = 0x2
  }

  ///	<summary>
  ///	Represents an object that controls a ClipPlayer control and its associated metadata.
  ///	</summary>
	[Guid("47A21DF7-004A-462d-82DE-CDFFBC176C07")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IClipPlayerAndMetadata
	{
    /// <summary>
    /// Initializes this project-level scripting object. Must be called before any other methods of this interface.
    /// </summary>
    /// <returns><see cref="Initialize_Result.Success"/> if this object successfully initialized.</returns>
    /// <seealso cref="Load_Result"/>
    Initialize_Result Initialize();

    /// <summary>
    /// Cleans up the objects used for a clip. LoadLogicalAsset can be called after this method.
    /// </summary>
    void Unload();

    /// <summary>
    /// Cleans up all objects. No other method can be called after this method.
    /// </summary>
		void Cleanup();

    /// <summary>
    /// Loads a logical asset with the specified URN into the ClipPlayer control. This method loads the proxy with the URN,
    /// as well as the metadata (keywords and the forced expiration date) of the media file the proxy represents.
    /// </summary>
    /// <param name="stringUrn">A string that identifies the logical asset.</param>
    /// <returns>A bitwise-combined enumerator value that identifies the errors encountered.</returns>
    Load_Result LoadLogicalAsset(String stringUrn);

    /// <summary>
    /// Toggles the currently loaded object's core metadata view control to/from read-only mode. You must call
    /// <see cref="EnableCoreMetadataView"/> before calling this method.
    /// </summary>
    void ReadOnlyCoreMetadataView(Boolean bReadOnly);

    /// <summary>
    /// Toggles whether the currently loaded object should display its core metadata view control.
    /// </summary>
    /// <param name="bEnable">True to enable the core metadata view; false to disable.</param>
    void EnableCoreMetadataView(Boolean bEnable);

    /// <summary>
    /// Retrieves the forced expiration date value of the currently loaded object.
    /// </summary>
    /// <param name="year">The year.</param>
    /// <param name="month">The month.</param>
    /// <param name="day">The day.</param>
    /// <returns>True if the values of the other parameters are valid; false otherwise.</returns>
    bool GetExpireDate(out int year, out int month, out int day);

    /// <summary>
    /// Sets the forced expiration date value of the currently loaded object.
    /// </summary>
    /// <param name="year">The year.</param>
    /// <param name="month">The month.</param>
    /// <param name="day">The day.</param>
    /// <returns>True if the value of the expiration date was successfully changed; false otherwise.</returns>
    bool SetExpireDate(int year, int month, int day);

    /// <summary>
    /// Directly adds a keyword, if a file never had video to associate it with, this would be how a keyword would be placed
    /// on the timeline. This method creates a new keyword in the currently loaded object.
    /// </summary>
    /// <param name="strProxyUri">The unique proxy URI identifier.</param>
    /// <param name="strName">The name of the keyword.</param>
    /// <param name="hBitmap">The value representing a bitmap.</param>
    /// <param name="inPointSamples">The in-point, in samples.</param>
    /// <param name="inPointTimecode">The in-point, in timecode.</param>
    /// <param name="outPointSamples">The out-point, in samples.</param>
    /// <param name="outPointTimecode">The out-point, in timecode.</param>
    /// <param name="sampleRate">Specifies the sample rate constants.</param>
    bool AddKeywordWithName(string strProxyUri, string strName, long hBitmap, long inPointSamples,
                             string inPointTimecode, long outPointSamples, string outPointTimecode, MediaFrame_SampleRate sampleRate);

    /// <summary>
    /// Inserts a keyframe at the timeline cursor of a keyword.
    /// </summary>
    /// <param name="strProxyUri">The unique proxy URI identifier.</param>
    /// <param name="strName">The name of the keyword.</param>
    /// <param name="hBitmap">The value representing a bitmap.</param>
    /// <param name="inPointSamples">The in-point, in samples.</param>
    /// <param name="inPointTimecode">The in-point, in timecode.</param>
    /// <param name="sampleRate">Specifies the sample rate constants.</param>
    bool InsertKeyFrameWithName(string strProxyUri, string strName, long hBitmap, long inPointSamples,
                                 string inPointTimecode, MediaFrame_SampleRate sampleRate);

    /// <summary>
    /// This method adds a keyword and automatically adds info from the timeline cursor, as would happen in AirTime.
    /// </summary>
    /// <param name="strProxyUri">The unique proxy URI identifier.</param>
    /// <param name="strName">The name of the keyword.</param>
    /// <param name="hBitmap">The value representing a bitmap.</param>
    /// <param name="inPointSamples">The in-point, in samples.</param>
    /// <param name="inPointTimecode">The in-point, in timecode.</param>
    /// <param name="sampleRate">Specifies the sample rate constants.</param>
    bool AutoMarkWithName(string strProxyUri, string strName, long hBitmap, long inPointSamples,
                           string inPointTimecode, MediaFrame_SampleRate sampleRate);

    /// <summary>
    /// Gets a keyword from the timeline cursor's "in" point.
    /// </summary>
    Object GetNewKeywordMarkIn();

    /// <summary>
    /// Gets a keyword from the timeline cursor's "out" point.
    /// </summary>
    Object GetNewKeywordMarkOut();

    /// <summary>
    /// Gets the current cursor position in sample rate.
    /// </summary>
    Object GetCurrentPosition();

    /// <summary>
    /// Gets the current position on the timeline and its time code in a textual form.
    /// </summary>
    /// <param name="currentPosition">The current position on the timeline.</param>
    /// <param name="timeCode">The timecode value at the current position.</param>
    /// <returns>True if the timecode value is valid; false otherwise.</returns>
    bool GetCurrentPositionTimeCode(out Int64 currentPosition, out String timeCode);

    /// <summary>
    /// Enables keyboard shortcuts that allow you to control the shuttle, jog, and split-edit functions via the keyboard. 
    /// </summary>
    /// <param name="bEnable">True if enabling, false if disabling.</param>
    void EnableActiveXKeyStrokeProcessing(Boolean bEnable);

    /// <summary>
    /// Sets the shuttle rate. The values range from -10.0f (all the way to the left of the clipPlayer ShuttleWheels) to 10.0f (all the way to the right).
    /// </summary>
    /// <param name="rate">The speed at which to shuttle the clip.</param>
    void SetShuttle(Double rate);
}

  /// <summary>
  /// Represents the event sink for the <see cref="IClipPlayerAndMetadata"/> object.
  /// </summary>
	[Guid("524005E0-074E-447a-B9E1-76C920699EBF")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IClipPlayerAndMetadataEvents
	{
    /// <summary>
    /// Raised whenever keywords are loaded.
    /// </summary>
		[ DispId(1) ]
    void KeywordsLoaded([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] string[] kwdGuids,
		                    [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] string[] descriptions,
                        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] long[] starts,
                        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] long[] durations,
                        Int32 size);
    /// <summary>
    /// Raised whenever a keyword has been selected.
    /// </summary>
		[ DispId(2) ]
    void KeywordSelected(String kwdGuid);
    /// <summary>
    /// Raised whenever a keyword has been added.
    /// </summary>
		[ DispId(3) ]
    void KeywordAdded(String kwdGuid, String description, long startPoint, long duration);
    /// <summary>
    /// Raised whenever a keyword has been removed.
    /// </summary>
		[ DispId(4) ]
    void KeywordRemoved(String kwdGuid);
    /// <summary>
    /// Raised whenever a keyword has been updated.
    /// </summary>
		[ DispId(5) ]
    void KeywordUpdated(String kwdGuid, String description, long startPoint, long duration);
    /// <summary>
    /// Raised whenever the metadata of the file has changed.
    /// </summary>
		[ DispId(6) ]
    void MetadataChanged(String guid,String name, String description);
    /// <summary>
    /// Raised whenever the media has been reloaded.
    /// </summary>
		[ DispId(7) ]
    void MediaReloaded();
	}
	#endregion
}
