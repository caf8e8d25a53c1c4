using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// Specifies type of segment for each colored segment on the trackbar
    /// </summary>
    public enum SegmentType
    {
        /// <summary>
        /// Segment type is unknown.  The segment isn't rendered.
        /// </summary>
        Empty,

        /// <summary>
        /// Where 'H' means High-Resolution segment. <seealso cref="SegmentColor.HiResColor"/>.
        /// </summary>
        H,   

        /// <summary>
        /// Represents single proxy segment.  <seealso cref="SegmentColor.ProxyRuleAColor"/>.
        /// </summary>
        AP, 

        /// <summary>
        /// Rpresents a single invalid proxy segment.  <seealso cref="SegmentColor.ProxyRuleABColor"/>.
        /// </summary>
        IP,

        /// <summary>
        /// Represents a proxy segment that ends where an HI segment begins.  <seealso cref="SegmentColor.ProxyRuleACColor"/>.
        /// </summary>
        APH, // Where 'PH' means Proxy that start where an 'H' segment that ends
        
        /// <summary>
        /// Represents an invalid proxy segment that ends where an HI segment begins.  <seealso cref="SegmentColor.ProxyRuleBCColor"/>.
        /// </summary>
        IPH, // Where 'IPH' means Invalid Proxy that starts where an 'H' segment that ends
    }

    /// <summary>
    /// Abstract the idea of a segment (where segment really could be called a clip, range, etc. )
    /// of frames.
    /// </summary>
    public class ChannelSegment
    {
        /// <summary>
        /// Same frame arithmetic as Span, plus a type that sets how the segment is drawn.
        /// </summary>
        long m_start;
        long m_duration;
        SegmentType m_type;

        /// <summary>
        /// Default construtor.  Creates an "empty" segment.
        /// </summary>
        public ChannelSegment()
        {
            // Empty is the type marking a segment that is not rendered, so a default segment draws
            // nothing.
            m_type = SegmentType.Empty;
            m_start = m_duration = 0;
        }

        /// <summary>
        /// Create a segment for specific start offset with some duration.
        /// </summary>
        /// <param name="type">
        /// <seealso cref="SegmentType"/>.
        /// </param>
        /// <param name="start">Starting offset.</param>
        /// <param name="duration">Duration.</param>
        public ChannelSegment(SegmentType type, long start, long duration)
        {
            m_type = type;
            m_start = start;
            // Values are stored unchecked; only the End setter clamps a negative duration.
            m_duration = duration;
        }

        /// <summary>
        /// Get or set segment type.
        /// </summary>
        public SegmentType Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        /// <summary>
        /// Gets or sets the offset to the start of the segment.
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
        /// Gets or sets the duration of the segment.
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
        /// Gets or sets the offset to the end of the segment.
        /// </summary>
        /// <remarks>
        /// Setting this property will adjust the duration of the segment to match.  If
        /// this offset preceeds the starting offset, the duration will be set to 0.
        /// </remarks>
        public long End
        {
            get
            {
                // Exclusive end: Start 100 with Duration 25 gives End 125.
                return m_start + m_duration;
            }
            set
            {
                // Changes only the duration; an End before Start collapses the segment to zero
                // length rather than moving its start.
                m_duration = value - m_start;
                if (m_duration < 0)
                    m_duration = 0;
            }
        }

        /// <summary>
        /// String representation of the span.  Currently does not honor format or
        /// IFormatProvider parameters.
        /// </summary>
        /// <returns>string.</returns>
        public override string ToString()
        {
            // The enum name is written out, so an empty segment shows Type=Empty.
            return "{Type=" + m_type + ",Start=" + m_start + ",End=" + End + ",Duration=" + m_duration + "}";
        }
    }

}
