namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// Represents a segment of a Location, including the trailing text.
    /// </summary>
    public class UrlLocationSegment
    {
        /// <summary>
        /// Holds the segment text and whatever separator text follows it; both values are stored
        /// exactly as given, and null is accepted.
        /// </summary>
        private string m_body;
        private string m_trailingSeparator;

        /// <summary>
        /// Create a new instance, setting the body and the trailing separator
        /// text.
        /// </summary>
        /// <param name="body">Text for the body.</param>
        /// <param name="trailingSeparator">The text to the right of the body, but potentially
        /// clipped since it doesn't fit.</param>
        public UrlLocationSegment(string body, string trailingSeparator)
        {
            m_body = body;
            m_trailingSeparator = trailingSeparator;
        }

        /// <summary>
        /// Get or set the body for this instance.
        /// </summary>
        public string Body
        {
            get { return m_body; }
            set { m_body = value; }
        }

        /// <summary>
        /// Get or set the trailing character set.
        /// </summary>
        public string TrailingSeperator
        {
            // The property is spelled TrailingSeperator, but it is backed by m_trailingSeparator,
            // the same field the constructor sets.
            get { return m_trailingSeparator; }
            set { m_trailingSeparator = value; }
        }
    }
}
