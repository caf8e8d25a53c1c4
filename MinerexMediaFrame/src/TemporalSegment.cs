using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
	/// <summary>
	/// Represents a temporal segment of a stream.  Constructed from a TemporalPoint and two TemporalSpans.
	/// </summary>
	[Serializable, XmlType("TemporalSegment"),
	 XmlInclude(typeof(TemporalPoint)), XmlInclude(typeof(TemporalSpan))]
	public class TemporalSegment : IComparable
	{
		/// <summary>
		/// These markers are shared by ToString and Parse, so changing any of them breaks parsing
		/// of text already written. For example, start 100 ticks, offset 20, duration 50 and 2
		/// ticks per sample give "[100:20:50:2]".
		/// </summary>
		public const char Divider = ':';
        public const char StartIndicator = '[';
        public const char EndIndicator = ']';
        /// <summary>
        /// Marks an absent part in the text form; Parse matches it exactly and case-sensitively.
        /// </summary>
        private const string NullString = "null";

		/// <summary>
		/// The abosolute start point of the stream.  AbsoluteStart + internalOffset is the
		/// internal (or arithmetic) start point of the stream.
		/// AbsoluteStart should be non null.
		/// </summary>
		private TemporalPoint absoluteStart;

		/// <summary>
		/// The offset of start of the stream from the absolute start.  This is the
		/// materialOffset start of the stream.  The internal start + the materialOffset start
		/// gives the materialOffset start.
		/// materialOffset should be non null.
		/// </summary>
		private TemporalSpan materialOffset;

		/// <summary>
		/// The materialOffset duration of the stream.  When added to the materialOffsetStart, the
		/// result is the materialOffset end of the stream.
		/// Duration should be non null.
		/// </summary>
		private TemporalSpan materialDuration;

		/// <summary>
		/// Constructor which creates an empty TemporalSegment
		/// </summary>
		public TemporalSegment () 
		{ 
		}

		/// <summary>
		/// Constructor which initializes a TemporalSegment using a
		/// TemporalPoint, TemporalSpan, and a TemporalSpan.
		/// </summary>
		/// <param name="absoluteStart">First point of the TemporalSegment</param>
		/// <param name="materialOffset">Offset of the start point</param>
		/// <param name="materialDuration">Duration of the TemporalSegment</param>
		public TemporalSegment ( TemporalPoint absoluteStart, 
			TemporalSpan materialOffset, TemporalSpan materialDuration )
		{
			// Parts are stored as given, nulls included. ToString, Parse and Equals cope with null
			// parts, but CompareTo needs a non-null start.
			this.absoluteStart   = absoluteStart;
			this.materialOffset  = materialOffset;
			this.materialDuration = materialDuration;
		}

		/// <summary>
		/// Gets and sets the absoluteStart time.
		/// </summary>
		[XmlElement( "Start", IsNullable = true )]
		public TemporalPoint AbsoluteStart 
		{
			// With IsNullable set, a null part is written as an element marked xsi:nil instead of
			// being left out; the same holds for Offset and Duration.
			get { return this.absoluteStart; }
			set { this.absoluteStart = value; }
		}

		/// <summary>
		/// Gets and sets the materialOffset.
		/// </summary>
		[XmlElement( "Offset", IsNullable = true )]
		public TemporalSpan MaterialOffset
		{
			get { return this.materialOffset; }
			set { this.materialOffset = value; }
		}

		/// <summary>
		/// Gets and sets the materialDuration.
		/// </summary>
		[XmlElement( "Duration", IsNullable = true )]
		public TemporalSpan MaterialDuration 
		{
			get { return this.materialDuration; }
			set { this.materialDuration = value; }
		}
		
		/// <summary>
		/// Gets the materialOffsetStart temporal point by adding the materialOffset
		/// to the absoluteStart
		/// </summary>
		[XmlIgnore]
		public TemporalPoint MaterialStart { get { return this.AbsoluteStart + this.MaterialOffset; } }
		
		/// <summary>
		/// Gets the materialOffsetEnd temporal point by adding the materialDuration
		/// to the materialOffsetStart
		/// </summary>
		[XmlIgnore]
		public TemporalPoint MaterialEnd { get { return this.MaterialStart.Add( materialDuration ); } }

        /// <summary>
        /// convert temporal segment to string (all fields)
        /// </summary>
        /// <returns>string representation of all fields in temporal segment</returns>
        public override string ToString()
        {
            string absoluteStartDisplay  = NullString;
            string materialOffsetDisplay = NullString;
            string materialDurationDisplay = NullString;
            // Only one rate is written. Each non-null part overwrites it in turn, so duration's
            // rate wins over offset's, and offset's wins over start's.
            string ticksPerSampleDisplay = NullString;

            if (this.absoluteStart  != null)
            {
                // Values are raw TimeSpan ticks of 100 ns each, which Parse turns back into
                // TimeSpans.
                absoluteStartDisplay  = this.absoluteStart.Time.Ticks.ToString();
                ticksPerSampleDisplay = ((double)this.absoluteStart.SampleRate.TicksPerSample).ToString();
            }

            if (this.materialOffset != null)
            {
                materialOffsetDisplay = this.materialOffset.TimeSpan.Ticks.ToString();
                ticksPerSampleDisplay = ((double)this.materialOffset.SampleRate.TicksPerSample).ToString();
            }

            if (this.materialDuration != null)
            {
                materialDurationDisplay = this.materialDuration.TimeSpan.Ticks.ToString();
                ticksPerSampleDisplay = ((double)this.materialDuration.SampleRate.TicksPerSample).ToString();
            }

            return string.Format ("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                StartIndicator, absoluteStartDisplay,
                Divider, materialOffsetDisplay,
                Divider, materialDurationDisplay,
                Divider, ticksPerSampleDisplay,
                EndIndicator);

        }

        /// <summary>
        /// convert from string to a new temporal segment object.
        /// Each segment, absoluteStart, materialOffset, and materialDuration
        /// can be null, and the string must contain at least the 4 segment characters
        /// (divider/divider/divider/startIndicator and endIndicator)
        /// and one ticksPerSample value)
        /// </summary>
        public static TemporalSegment Parse (string s)
        {
            TemporalPoint absoluteStart = null;
            TemporalSpan materialOffset = null;
            TemporalSpan materialDuration = null;
                        
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            // Surrounding whitespace is allowed; the indicators are checked after it is cut away.
            s = s.Trim();

            if (s.Length == 0)
            {
                throw new FormatException("Input string cannot be zero length");
            }

            char start = s[0];

            if (!start.Equals (StartIndicator))
            {
                throw new FormatException("Input string has invalid start indicator");
            }

            char end = s[s.Length - 1];

            if (s.Length < 2 || !end.Equals (EndIndicator))
            {
                throw new FormatException("Input string has invalid end indicator");
            }

            // remove the indicators
            char [] endTrim = { StartIndicator,  EndIndicator };
            // Trim removes every leading and trailing bracket, not just one of each, so
            // "[[1:2:3:4]]" parses too.
            s = s.Trim( endTrim );

            char [] dividerChar = { Divider };
            // Exactly four parts are required. An empty part is not treated as null and fails to
            // parse as a number.
            string [] segments = s.Split (dividerChar);

            // four segments should exist
            if (segments.Length != 4)
            {
                throw new FormatException("Input string was not the correct" +
                                          " format <absoluteStart>:<materialOffset>" +
                                          ":<materialDuration>:<ticksPerSample>");
            }

            TemporalSampleRate sampleRate;
            try
            {
                // The rate is read first because all three rebuilt parts share it. Any exception
                // from Double.Parse or the TemporalSampleRate constructor, overflow included,
                // becomes a FormatException without the inner exception.
                double ticksPerSample = Double.Parse(segments[3]);
                sampleRate = new TemporalSampleRate(ticksPerSample);                
            }
            catch
            {
                throw new FormatException (string.Format ("Input string had a bad ticksPerSample value."));
            }
            
            try
            {
                // Only the exact text "null" leaves a part unset. Anything else must parse as a
                // long, and negative values are accepted.
                if (segments[0] != NullString)
                {
                    long ticksAbsoluteStart                 = long.Parse(segments[0]);
                    TimeSpan timeAbsolute                   = new TimeSpan( ticksAbsoluteStart );
                    absoluteStart                           = new TemporalPoint( timeAbsolute, sampleRate );
                }
            }
            catch
            {
                throw new FormatException (string.Format ("Input string had a bad absoluteStart value."));
            }
            
            try
            {
                if (segments[1] != NullString)
                {
                    long ticksMaterialOffset                = long.Parse(segments[1]);
                    TimeSpan timeMaterialOffset             = new TimeSpan( ticksMaterialOffset );
                    materialOffset                          = new TemporalSpan( timeMaterialOffset, sampleRate );
                }
            }
            catch
            {
                throw new FormatException (string.Format ("Input string had a bad materialOffset value."));
            }

            try
            {
                if (segments[2] != NullString)
                {
                    long materialDurationTicks              = long.Parse(segments[2]);
                    TimeSpan materialDurationTimeSpan       = new TimeSpan( materialDurationTicks );
                    materialDuration                        = new TemporalSpan (materialDurationTimeSpan, sampleRate );
                }
            }
            catch
            {
                throw new FormatException (string.Format ("Input string had a bad materialDuration value."));
            }

            return new TemporalSegment( absoluteStart, materialOffset, materialDuration );
        }

        /// <summary>
        /// override get hash code
        /// </summary>
        public override int GetHashCode()
        {
            // Derived from the parts' hashes, which agree with the parts' == used by Equals, so it
            // changes whenever a part is set. A segment must not be changed while it is a key in a
            // hash table.
            return (this.absoluteStart == null ? 0 : this.absoluteStart.GetHashCode()) ^
                (this.materialOffset == null ? 0 : this.materialOffset.GetHashCode()) ^
                (this.materialDuration == null ? 0 : this.materialDuration.GetHashCode());
        }

        /// <summary>
        /// test for equality
        /// </summary>
        public override bool Equals(object obj)
        {

            TemporalSegment segment = obj as TemporalSegment;

            if (segment == null)
            {
                return false;
            }
            return TemporalSegment.Equals(this, segment);
        }

        /// <summary>
        /// test for equality
        /// </summary>
        public bool Equals(TemporalSegment ts)
        {
            return TemporalSegment.Equals(this, ts);
        }

        /// <summary>
        /// test for equality between two temporal segments
        /// </summary>
        /// <param name="a">temporal segment to compare to</param>
        /// <param name="b">temporal segment to compare from</param>
        /// <returns>true if equal, else false</returns>
        public static bool Equals(TemporalSegment a,TemporalSegment b)
        {
            // Casting to object forces reference comparison. Without it these checks would call
            // operator ==, which calls back here and recurses without end.
            if (a == (object)null && b == (object)null)
            {
                return true;
            }

            if (a == (object)null)
            {
                return false;
            }

            if (b == (object)null)
            {
                return false;
            }

            // Each part is compared with its own type's == operator.
            if (a.AbsoluteStart == b.AbsoluteStart && 
                a.MaterialOffset == b.MaterialOffset &&
                a.materialDuration == b.materialDuration)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


       #region IComparable Members

        /// <summary>
        /// test for comparison
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>if current temporal segment is greater than obj,
        ///  returns 1.  If command temporal segment is less than obj,
        ///  returns -1, else return 0 if they are equal
        /// 
        /// note: (1 > -1)
        /// </returns>
        public int CompareTo(object obj)
        {

            TemporalSegment otherTemporalSegment = obj as TemporalSegment;

            if (otherTemporalSegment == null)
            {
                throw new ArgumentException ("object is not a TemporalSegment", "obj");
            }

            // Orders by absolute start time only, so segments that differ in offset or duration
            // compare as 0 while Equals reports them different. A null start on either side throws
            // NullReferenceException; a null or non-segment obj throws ArgumentException.
            return  (this.absoluteStart.Time.CompareTo( otherTemporalSegment.AbsoluteStart.Time ));
         
        }

        #endregion

        #region Overload Operators

        

        /// <summary>
        /// test for equality
        /// </summary>
        /// <param name="a">temporal segment to compare to</param>
        /// <param name="b">temporal segment to compare from</param>
        /// <returns>true if equal, else false</returns>
        public static bool operator ==( TemporalSegment a, TemporalSegment b )
        {

            // These are the same reference-based null checks as in the static Equals, which
            // repeats them.
            if (a == (object)null && b == (object)null)
            {
                return true;
            }

            if (a == (object)null)
            {
                return false;
            }

            if (b == (object)null)
            {
                return false;
            }

            return TemporalSegment.Equals(a,b);
        }

        /// <summary>
        /// test for inequality
        /// </summary>
        /// <param name="a">temporal segment to compare to</param>
        /// <param name="b">temporal segment to compare from</param>
        /// <returns>true if not equal, else false</returns>
        public static bool operator !=( TemporalSegment a, TemporalSegment b )
        {
            // Defined through == so the two operators never disagree.
            return( !(a == b) );
        }
        #endregion
    }
}
