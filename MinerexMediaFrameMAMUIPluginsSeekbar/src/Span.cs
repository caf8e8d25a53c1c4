using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// Abstract the concept of a segment or block or range of frames
    /// </summary>
    public class Span
    {
        /// <summary>
        /// Frame offset of the first frame; no range is enforced, so callers may store negative
        /// values.
        /// </summary>
        long m_start;
        long m_duration;

        /// <summary>
        /// Create an empty span
        /// </summary>
        public Span()
        {
            // Matches the state tested by IsEmpty, so a default span counts as empty.
            m_start = m_duration = 0;
        }

        /// <summary>
        /// Create a span at a starting offset for a specified duration of frames.
        /// </summary>
        /// <param name="start">Starting offset.</param>
        /// <param name="duration">Total duration.</param>
        public Span(long start, long duration)
        {
            // Stored as given: a negative duration is kept here, unlike through the End setter,
            // which clamps it to zero.
            m_start = start;
            m_duration = duration;
        }

        /// <summary>
        /// Reset the span.
        /// </summary>
        /// <param name="start">Starting offset.</param>
        /// <param name="duration">Total duration.</param>
        public void Set(long start, long duration)
        {
            m_start = start;
            m_duration = duration;
        }

        /// <summary>
        /// Gets or sets the offset to the start of the span.
        /// </summary>
        public long Start
        {
            get
            {
                return m_start;
            }
            set
            {
                m_start = value;
            }
        }

        /// <summary>
        /// Gets or sets the total duration of the span.
        /// </summary>
        public long Duration
        {
            get
            {
                return m_duration;
            }
            set
            {
                m_duration = value;
            }
        }

        /// <summary>
        /// Gets or sets the offset to the end of the span.
        /// </summary>
        /// <remarks>
        /// Setting this property will adjust the duration of the segment to match.  If
        /// this offset preceeds the starting offset, the duration will be set to 0.
        /// </remarks>
        public long End
        {
            get
            {
                // Exclusive end: a span with Start 10 and Duration 5 ends at 15, the first frame
                // not covered.
                return m_start + m_duration;
            }
            set
            {
                // Start stays fixed and only the duration moves, so set Start before End when
                // moving a span; Start 10 with End 4 leaves Duration 0.
                m_duration = value - m_start;
                if (m_duration < 0)
                    m_duration = 0;
            }
        }

        /// <summary>
        /// Creates an "empty" span, i.e. where both the offset and duration are zero.
        /// </summary>
        public static Span Empty
        {
            get
            {
                // A new instance on each call, so callers can change the result without touching
                // any shared value.
                return new Span(0, 0);
            }
        }


        /// <summary>
        /// Determines whether and instance of a Span "is empty", i.e. the offset and duration
        /// are both zero.
        /// </summary>
        /// <param name="s">Source Span</param>
        /// <returns>true if empty, false otherwise</returns>
        public static bool IsEmpty(Span s)
        {
            // Only the pair 0/0 counts as empty; a zero-length span at a nonzero start does not.
            return (s.Start == 0 && s.Duration == 0);
        }

        /// <summary>
        /// String representation of the span.  Currently does not honor format or
        /// IFormatProvider parameters.
        /// </summary>
        /// <returns>string.</returns>
        public override string ToString()
        {
            return "{Start=" + m_start + ",End=" + End + ",Duration=" + m_duration + "}";
        }


        /// <summary>
        /// Determines if the object passed in is considered equal.  Both objects must
        /// be of type Span and have equal Start and Duration properties.
        /// </summary>
        /// <param name="obj">object to test</param>
        /// <returns>true if equal, false otherwise</returns>
        public override bool Equals(object obj)
        {
            Span other = obj as Span;
            if (other == null)
                return false;
            // Value equality on Start and Duration; a ChannelSegment with the same numbers is a
            // different type and never compares equal.
            if ((m_start != other.Start) || (m_duration != other.Duration))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Hashcode for the span.
        /// </summary>
        /// <returns>int hashcode</returns>
        public override int GetHashCode()
        {
            // Equal spans hash equally, but swapped pairs collide: Start 3 Duration 5 and Start 5
            // Duration 3 share a hash.
            return (int)(m_start ^ m_duration);
        }

    } // public class Span
} // namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
