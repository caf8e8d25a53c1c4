using System;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords;

namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// Contract for the seekbar control: values are frame offsets in the output timebase, and marks
    /// and keywords report changes through the events below.
    /// </summary>
    public interface ISeekbar
    {

        /// <summary>
        /// Read-only value indicating whether updates to logged marks are complete.
        /// </summary>
        /// <remarks>
        /// The Seekbar will ask to log marks on a thread, to alleviate the Seekbar's
        /// ultimate control over the UI thread when logging data out.  Logging marks, 
        /// changes to marks and keywords is a little time consuming depending on the 
        /// machines resource availablity and BIN responsiveness.  To avert the appearance
        /// of spinning anchors on the Seekbar, a thread is used to do requests for a logged mark
        /// using BIN calls etc..
        /// </remarks>
        bool MarkUpdatesComplete { get; }

        /// <summary>
        ///  Gets or sets active marker track decorations, i.e. storyboard.
        /// </summary>
        MarkerMode MarkerMode { get; set; }

        /// <summary>
        /// Gets or sets whether storyboard menups are visible
        /// </summary>
        bool ShowStoryboardMenuItems
        {
            get;
            set;
        }

        /// <summary>
        /// Set segments on the Seekbar.
        /// </summary>
        /// <param name="hiresStart">Starting offset of the hires segment.</param>
        /// <param name="hiresDuration">Duration of the hires segment.</param>
        /// <param name="proxyStart">Starting offset of the proxy segment.</param>
        /// <param name="proxyDuration">Duration of the proxy segment.</param>
        /// <param name="bResetMarkers">Whether the markers are reset.</param>
        void SetSpans(long hiresStart, long hiresDuration, long proxyStart, long proxyDuration, bool bResetMarkers);

        /// <summary>
        /// Reset the visual state of the bar to it's default (empty) state.
        /// </summary>
        void Reset();

        /// <summary>
        /// Gets or sets the current position (having value in units of output timebase frame offset).
        /// </summary>
        /// <remarks>
        /// Valid range is 0 through some arbitrary number of frames set by <see cref="Seekbar.SetSpans"/>.
        /// </remarks>
        long Value { get; set; }

        /// <summary>
        /// Gets or sets the array of thumbnails that represent the storyboard.
        /// </summary>
        ThumbnailInfo[] StoryboardItems { get; set; }

        /// <summary>
        /// Add a thumbnail to the Seekbar.
        /// </summary>
        /// <param name="ti">ThumbnailInfo.</param>
        /// <returns>true if added, false otherwise</returns>
        bool AddStoryboardItem(ThumbnailInfo ti);

        /// <summary>
        /// Remove a thumbnail based on offset.
        /// </summary>
        /// <param name="frame">Offset.</param>
        /// <returns>true if removed, false otherwise</returns>
        bool RemoveStoryboardItem(long frame);

        /// <summary>
        /// Gets a read-only reference to a storyboard item which allows 
        /// us to call storyboard observer methods based on marks, lengths, IDs, etc.
        /// </summary>
        /// <param name="frame">frame position along the track</param>
        /// <returns>ThumbnailInfo object</returns>
        ThumbnailInfo GetStoryboardItemAt(long frame);

        /// <summary>
        /// Set or update an array of KeywordInfo discibing the keywords.
        /// </summary>
        KeywordInfo[] Keywords
        {
            get;
            set;
        }

        /// <summary>
        /// Replaces the stored data of a known keyword; false when it is not updated.
        /// </summary>
        bool UpdateKeywordInfo( KeywordInfo kwi );

        /// <summary>
        /// Add a Keyword to the array of keywords.
        /// </summary>
        /// <param name="keyword">keyword to add.</param>
        /// <returns>true if keyword added, false the keyword is overlapping with an existing keyword.</returns>
        bool AddKeyword(KeywordInfo keyword);

        /// <summary>
        /// Remove a keyword from the array of keywords.
        /// </summary>
        /// <param name="kwGuid">GUID representing the keyword internally.</param>
        /// <returns>true if removed, false otherwise</returns>
        bool RemoveKeyword(Guid kwGuid);

        /// <summary>
        /// Called from external methods where keyword is being changed (editted)
        /// via the framebouncer, service proxy, etc. and the Seekbar needs updating
        /// </summary>
        /// <param name="kwGuid">GUID representing the keyword internally.</param>
        /// <param name="markIn">offset to mark in.</param>
        /// <param name="markOut">offset to mark out.</param>
        void KeywordChangeMarksRequest( Guid kwGuid, long markIn, long markOut );

        /// <summary>
        /// Gets or sets the selected keyword.
        /// </summary>
        Guid SelectedKeyword
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the visibility of the marker track.
        /// </summary>
        bool MarkerTrackVisible { get; set; }

        /// <summary>
        /// Gets or sets placement behavior for keywords
        /// </summary>
        KWHitMode KWHitMode
        {
            get;
            set;
        }

        // events...

        /// <summary>
        /// <see cref="System.Windows.Forms.TrackBar.ValueChanged"/>.
        /// </summary>
        event EventHandler ValueChanged;

        /// <summary>
        /// <see cref="System.Windows.Forms.TrackBar.Scroll"/>.
        /// </summary>
        event ScrollEventHandler Scroll;

        /// <summary>
        /// Called before changes to mark out begin
        /// </summary>
        event EventHandler MarkOutChanging;
        /// <summary>
        /// Called when mark out changes.
        /// </summary>
        event MarkChangedEventHandler MarkOutChanged;

        /// <summary>
        /// Called before changes to mark in begin
        /// </summary>
        event EventHandler MarkInChanging;
        /// <summary>
        /// Called when mark in changes.
        /// </summary>
        event MarkChangedEventHandler MarkInChanged;

        /// <summary>
        /// Called when storyboard item is clicked.
        /// </summary>
        event SBMarkerClickedEventHandler SBMarkerClicked;

        /// <summary>
        /// Called when keyword is chosen based on currently selected keyword.
        /// </summary>
        event KeywordClickedEventHandler KeywordClicked;
    }
}
