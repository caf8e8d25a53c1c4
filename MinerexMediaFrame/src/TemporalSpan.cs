using System;
using System.Xml.Serialization;
using Minerex;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// Used to describes the temporal start point or duration of selected irregularly sampled media (such as film or video).  
    /// This temporal start point or duration is stored as both a count of contiguous samples as well as an elapsed TimeSpan, 
    /// the internal value.  This <see cref="TemporalSpan"/> class describes both a duration and a start of time
    /// of temporal media. 
    /// </summary>
    /// <remarks>The sample counts are computed from this <see cref="TemporalSpan"/>'s TimeSpan and the TicksPerSample property of a specific
    /// TemporalSampleRate.</remarks>
    [Serializable]
    [XmlInclude(typeof(TemporalSampleRate))]
    [XmlType("TemporalSpan")]
    public class TemporalSpan : IComparable
    {
        /// <summary>
        /// This class is used to represent temporal data, either start time or durations, by utilizing 
        /// a value represented by a TimeSpan and a value respresenting a TemporalSampleRate.  The choice of which type
        /// of temporal data this class represents is determined by the use made of this class.  If this class
        /// is used to represents a temporal start time of a clip, then only the TimeSpan value is important.  If
        /// this class is used to represent a temporal duration of a clip, then both the TimeSpan and TemporalSampleRates 
        /// vales are important.
        /// </summary>
        private TimeSpan timeSpan;
        private TemporalSampleRate sampleRate;

        /// <summary>
        /// This class is used to represent temporal data, either start time or durations, by utilizing 
        /// a value represented by a TimeSpan and a value respresenting a TemporalSampleRate.  The choice of which type
        /// of temporal data this class represents is determined by the use made of this class.  This <see cref="TemporalSpan"/>
        /// will always have a TimeSpan of 0 so therefore will represent a zero amount of time.
        /// It is the caller's responsibility to set the appropriate 
        /// TimeSpan at a later time (if this <see cref="TemporalSpan"/> is to represent a temporal duration).
        /// </summary>
        public TemporalSpan()
        {
        }

        /// <summary>
        /// This class is used to represent temporal data, either start time or durations, by utilizing 
        /// a value represented by a TimeSpan and a value respresenting a TemporalSampleRate.  The choice of which type
        /// of temporal data this class represents is determined by the use made of this class.  This <see cref="TemporalSpan"/>
        /// will be set with passed in TimeSpan and TemporalSampleRate.
        /// </summary>
        public TemporalSpan(TimeSpan timeSpan, TemporalSampleRate sampleRate)
        {
            this.timeSpan = timeSpan;
            this.sampleRate = sampleRate;
        }

        /// <summary>
        /// Copy Constructor: This class is used to represent temporal data, either start time or durations, by utilizing 
        /// a value represented by a TimeSpan and a value respresenting a TemporalSampleRate.  The choice of which type
        /// of temporal data this class represents is determined by the use made of this class.  This <see cref="TemporalSpan"/>
        /// will be initialized with the passed in TimeSpan and TemporalSampleRate of the passed in <see cref="TemporalSpan"/>.
        /// </summary>
        /// <param name="ts">Initializes the contents of this <see cref="TemporalSpan"/> to the same contents as the specified <see cref="TemporalSpan"/>.</param>
        public TemporalSpan(TemporalSpan ts)
        {
            // The sample rate is copied as a reference here. If TemporalSampleRate is mutable, the
            // copy and the original share it.
            this.timeSpan = ts.timeSpan;
            this.sampleRate = ts.sampleRate;
        }

        /// <summary>
        /// This class is used to represent temporal data, either start time or durations, by utilizing 
        /// a value represented by a TimeSpan and a value respresenting a TemporalSampleRate.  The choice of which type
        /// of temporal data this class represents is determined by the use made of this class.  This <see cref="TemporalSpan"/>
        /// will be initialized with the TimeSpan and TemporalSampleRate indicated by the contents of the passed in parameters.
        /// </summary>
        /// <param name="samples">Used to initialize the desired duration.</param>
        /// <param name="sampleRate">Used to initialize the TemporalSampleRate.</param>
        public TemporalSpan(long samples, TemporalSampleRate sampleRate)
        {
            this.sampleRate = sampleRate;
            // Multiplying a long by the double TicksPerSample gives a double. Convert.ToInt64
            // rounds it to whole ticks and throws OverflowException if the product exceeds the
            // long range.
            long ticks = Convert.ToInt64(samples * sampleRate.TicksPerSample);
            this.timeSpan = new TimeSpan(ticks);
        }

        /// <summary>
        /// This class is used to represent temporal data, either start time or durations, by utilizing 
        /// a value represented by a TimeSpan and a value respresenting a TemporalSampleRate.  The choice of which type
        /// of temporal data this class represents is determined by the use made of this class.  This <see cref="TemporalSpan"/>
        /// will be initialized with the TimeSpan and TemporalSampleRate indicated by the contents of the passed in parameters.
        /// </summary>
        /// <param name="samples">Used to initialize the desired duration.</param>
        /// <param name="ticksPerSample">Used to initialize the TemporalSampleRate.</param>
        public TemporalSpan(long samples, Double ticksPerSample) : this(samples, new TemporalSampleRate(ticksPerSample))
        {
        }

        /// <summary>
        /// This class is used to represent temporal data, either start time or durations, by utilizing 
        /// a value represented by a TimeSpan and a value respresenting a TemporalSampleRate.  The choice of which type
        /// of temporal data this class represents is determined by the use made of this class.  This <see cref="TemporalSpan"/>
        /// will be initialized with the TimeSpan and TemporalSampleRate indicated by the contents of the passed in parameters.
        /// </summary>
        /// <param name="tc">This timecode is used to initialize this <see cref="TemporalSpan"/>.</param>
        public TemporalSpan(Timecode tc)
        {
            // Only these three timecode rates map to a sample rate. Any other rate throws instead
            // of producing a span with no usable rate.
            switch (tc.FPS)
            {
                case Timecode.FPS_50:
                    this.sampleRate = TemporalSampleRate.SR_25Hz;
                    break;
                case Timecode.FPS_5994:
                    this.sampleRate = TemporalSampleRate.SR_29_97Hz;
                    break;
                case Timecode.FPS_60:
                    this.sampleRate = TemporalSampleRate.SR_30Hz;
                    break;
                default:
                    throw new ArgumentException("Unknown Timecode FPS");
            }
            // The timecode is counted in fields. Two fields make one sample at the rates accepted
            // above, so an odd field count loses its last field in the integer division.
            long samples = tc.GetFields() / 2;
            long ticks = Convert.ToInt64(samples * this.sampleRate.TicksPerSample);
            this.timeSpan = new TimeSpan(ticks);
        }

        /// <summary>
        /// Gets or sets the <see cref="TimeSpan"/> of this <see cref="TemporalSpan"/>.  This should always provide Seconds, Ticks,
        /// etc.  It is this internal state of this <see cref="TemporalSpan"/> that really represents a human readable form.  The other
        /// properties and methods of this class are to provide other useful ways to view this temporal data.
        /// </summary>
        [XmlIgnore]
        public TimeSpan TimeSpan
        {
            get { return this.timeSpan; }
            set { this.timeSpan = value; }
        }

        /// <summary>
        /// Gets or sets a string indicating the <see cref="TimeSpan"/> of this <see cref="TemporalSpan"/>.  This should always provide Seconds, Ticks,
        /// etc.  It is this internal state of this <see cref="TemporalSpan"/> that really represents a human readable form
        /// </summary>
        [XmlElement("TimeSpan")]
        public string XmlTimeSpan
        {
            get { return this.timeSpan.ToString(); }
            // TimeSpan.Parse throws FormatException on bad text and ArgumentNullException on null.
            // XML deserialization surfaces these as errors.
            set { this.timeSpan = TimeSpan.Parse(value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="TemporalSampleRate"/> of this <see cref="TemporalSpan"/>.  This should always store a native sampleing rate that is
        /// utilized to subdivide the temporal data.
        /// </summary>
        [XmlElement("SampleRate")]
        public TemporalSampleRate SampleRate
        {
            get { return this.sampleRate; }
            set { this.sampleRate = value; }
        }

        /// <summary>
        /// Read-only: Gets the sample count.  The TimeSpan value of this <see cref="TemporalSpan"/> is divided by the TicksPerSample of the
        /// TemporalSampleRate of this <see cref="TemporalSpan"/>.  Since 
        /// a TimeSpan is measured in 10 millionth of a second (tick) and a video can be measured in 59.96hz or something similar,
        /// a certain ambiguity is introduced when using only a TimeSpan.
        /// </summary>
        [XmlIgnore]
        public long Samples
        {
            get
            {
                // The tick count divided by ticks per sample is rounded to the nearest whole
                // sample by Convert.ToInt64. Example: 500000000 ticks at 416666.6666665 ticks per
                // sample give 1200 samples.
                long samples = Convert.ToInt64((timeSpan.Ticks / this.sampleRate.TicksPerSample));
                return samples;
            }
        }

        /// <summary>
        /// Adds together this and another <see cref="TemporalSpan"/> and returns the results in a new <see cref="TemporalSpan"/>.
        /// The new <see cref="TemporalSpan"/> keeps the TemporalSampleRate of this <see cref="TemporalSpan"/>.
        /// </summary>
        /// <param name="ts">The <see cref="TemporalSpan"/> to be added to this temporal media and returned as a new <see cref="TemporalSpan"/>.</param>
        /// <returns>Returns the results in a new <see cref="TemporalSpan"/>.</returns>
        public TemporalSpan Add(TemporalSpan ts)
        {
            TimeSpan newts = this.timeSpan.Add(ts.timeSpan);
            // The result always keeps the left operand's rate. The right operand's rate is
            // discarded, even when it is finer.
            TemporalSpan ret = new TemporalSpan(newts, this.sampleRate);
            return ret;
        }

        /// <summary>
        /// Subtracts another <see cref="TemporalSpan"/> from this <see cref="TemporalSpan"/> and returns the results in a new <see cref="TemporalSpan"/>.  
        /// The new <see cref="TemporalSpan"/> will be this <see cref="TemporalSpan"/> minus the parameter <see cref="TemporalSpan"/>.
        /// </summary>
        /// <param name="ts">The <see cref="TemporalSpan"/> to subtract from this <see cref="TemporalSpan"/> and return as a new <see cref="TemporalSpan"/>.</param>
        /// <returns>Returns the results in a new <see cref="TemporalSpan"/>.</returns>
        public TemporalSpan Subtract(TemporalSpan ts)
        {
            TimeSpan newts = this.timeSpan.Subtract(ts.timeSpan);
            // The difference can be negative when the argument is longer. It is not clamped at
            // zero.
            TemporalSpan ret = new TemporalSpan(newts, this.sampleRate);
            return ret;
        }

        /// <summary>
        /// This value represents a zero amount of time or temporal data.  This static <see cref="TemporalSpan"/> value can be 
        /// used when parameters of other methods need a to pass a <see cref="TemporalSpan"/> but you do not have an actual 
        /// <see cref="TemporalSpan"/> object that you want to pass.
        /// </summary>
        public static readonly TemporalSpan Zero = new TemporalSpan(TimeSpan.Zero, TemporalSampleRate.SR_UNDEFINED);

        /// <summary>
        /// The character that is used to designate the beginning of a memento version of this TimeSpan.  The parse method
        /// uses this character to know that the <see cref="TemporalSpan"/> is being specified.
        /// </summary>
        public const Char StartIndicator = '[';

        /// <summary>
        /// The character that is used to designate the end of a memento version of this TimeSpan.  The parse method
        /// uses this character to know that the <see cref="TemporalSpan"/> is being specified.
        /// </summary>
        public const Char EndIndicator = ']';

        /// <summary>
        /// The character that is used to divide a memento version of this TimeSpan.  The parse method
        /// uses this character to differentiate the two value that comprise the memento.
        /// </summary>
        public const Char Divider = ':';

        /// <summary>
        /// Parse a specially formatted string to construct a <see cref="TemporalSpan"/>.  This format is also the written
        /// output of ToString().  This string, currently, is the ticks and ticksPerSample of the <see cref="TemporalSpan"/>
        /// separated by a divider character and contained within start and end indicators.
        /// 
        /// Example: [500000000:416666.6666665]
        /// ticks == "500000000"
        /// divider == ":"
        /// ticksPerSample == "416666.6666665"
        /// TemporalSpan parse begin character == "["
        /// TemporalSpan parse end character == "]"
        /// </summary>
        /// <param name="s">The <see cref="TemporalSpan"/> memento that is to be parsed.</param>
        /// <returns>Returns a <see cref="TemporalSpan"/> that results from the string parse operation.</returns>
        public static TemporalSpan Parse(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }
            s = s.Trim();
            if (s.Length == 0)
            {
                throw new FormatException("Input string cannot be zero length");
            }
            // The first and last characters are checked before Trim strips the brackets. Trim
            // would also strip repeated brackets, so both checks are needed to reject input
            // lacking either indicator.
            if (!s[0].Equals(StartIndicator))
            {
                throw new FormatException("Input string has invalid start indicator");
            }
            // A single "[" passes the start check, yet it has no separate closing character, so it
            // is rejected here.
            if (s.Length >= 2)
            {
                if (!s[s.Length -1].Equals(EndIndicator))
                {
                    throw new FormatException("Input string has invalid end indicator");
                }
            }
            else
            {
                throw new FormatException("Input string has invalid end indicator");
            }

            char[] splitArray1 = { StartIndicator, EndIndicator };
            s = s.Trim(splitArray1);
            char[] splitArray2 = { Divider };
            // Exactly one divider is required. Input with no divider, or with a third field, is
            // rejected rather than read partly.
            string[] items = s.Split(splitArray2);
            if (items.Length != 2)
            {
                throw new FormatException("Input string was not the correct format [<ticks>:<ticksPerSample>]");
            }
            
            TimeSpan ts = new TimeSpan();
            
            try
            {
                
                // long.Parse and double.Parse use the current culture. A ticksPerSample written
                // with a decimal comma elsewhere may fail or read differently.
                ts = new TimeSpan((long.Parse(items[0])));
            }
            catch
            {
                throw new FormatException("Input string had a bad ticks value.");
            }

            TemporalSampleRate ssr;
            double rate;
            try
            {
                rate = double.Parse(items[1]);
                ssr = new TemporalSampleRate(rate);
            }
            catch
            {
                throw new FormatException("Input string had a bad ticksPerSample value.");
            }

            return new TemporalSpan(ts, ssr);
        }

        /// <summary>
        /// Formats this <see cref="TemporalSpan"/> as a string that is specific to this class.  The string representation of
        /// this <see cref="TemporalSpan"/> will be ticks and the ticksPerSample of this <see cref="TemporalSpan"/> 
        /// separated by a divider character and contained within start and end indicators.
        /// 
        /// Example: [500000000:416666.6666665]
        /// ticks == "500000000"
        /// divider == ":"
        /// ticksPerSample == "416666.6666665"
        /// TemporalSpan start character == "["
        /// TemporalSpan end character == "]"
        /// </summary>
        /// <returns>The string representation of this <see cref="TemporalSpan"/>=[ticks:ticksPerSample]</returns>
        public override string ToString()
        {
            // This output is the form Parse reads back. Any change to these parts or their order
            // must be mirrored in Parse. The double is written with the current culture's default
            // formatting.
            return String.Format("{0}{1}{2}{3}{4}", StartIndicator, this.timeSpan.Ticks, Divider, this.sampleRate.TicksPerSample, EndIndicator);
        }

        /// <summary>
        /// Formats this <see cref="TemporalSpan"/> as a string that is specific to this class according to the
        /// given format.  This method can convert this TimeSpan into a string that represents a TemporalSpan (duration or start time).
        /// The default format ToString() is for a TemporalSpan.  The format for a TemporalSpan should either be 
        /// a start indicator followed by two integers separated by a semicolon and followed by am end indicator.
        /// The first integer is the ticks of this TimeSpan and the second is the ticksPerSample of this TemporalSampleRate.
        /// 
        /// If the parameter is not one of the understood formats then the default ToString() method is invoked.
        /// 
        /// Valid Formats:
        /// "s" 
        /// Formats a string indicating the count of samples.  The returned value will represent a TemporalDuration.
        /// Example:
        /// "200678"
        /// (Note: that there are no surrounding start and end indicators.)
        /// 
        /// "s, t" 
        /// or "st" 
        /// Formats a string indicating the count of samples and the ticks per sample.  The returned value will represent a TemporalDuration.
        /// Example:
        /// "200678, 3.666666"
        /// (Note: that there are no surrounding start and end indicators.)
        /// 
        /// "t"
        /// Formats a string indicating the elapsed time in this TimeSpan of this <see cref="TemporalSpan"/>.  The format
        /// follows for hours, minutes, seconds, and partial seconds where ticks are the smallest measurement.
        /// 
        /// Example:
        /// "01:03:20.0001125"
        /// (Note: that there are no surrounding start and end indicators.)
        /// 
        /// "t, t"
        /// or
        /// "tt"
        /// Formats a string indicating the elapsed time and the ticksPerSample.  This format is very similar to the format above
        /// except that it additionally will format the ticksPerSample following the elapsed time.  This is useful to represent the
        /// elapsed time as a human readable format and the ticksPerSample that computes the durations sample count.
        /// 
        /// Example:
        /// "01:03:20.0001125, 3.666666"
        /// (Note: that there are no surrounding start and end indicators.)
        /// </summary>
        /// <param name="format">Is a specially formatted string that selects the representation.</param>
        public string ToString(string format)
        {
            string ret = string.Empty;
            // A null format throws NullReferenceException at Trim. Unrecognised formats fall back
            // to the bracketed form.
            format = format.Trim();
            if (format == "s")        // Format as a Sample Count only.
            {
                ret = String.Format("{0}", this.Samples);
            }
            else if ((format == "s, t") || (format == "st"))        // Format as a Sample Count, ticksPerSample.
            {
                ret = String.Format("{0}, {1}", this.Samples, this.sampleRate.TicksPerSample);
            }
            else if (format == "t")   // Only format elapsed time in this timespan according to hrs, min, sec, ticks
            {
                // Only the sub-second ticks are taken here, since Hours, Minutes and Seconds
                // supply the rest. Example: 1h 3m 20s plus 1125 ticks prints "01:03:20.0001125".
                long ticks = timeSpan.Ticks % TimeSpan.TicksPerSecond;
                // Hours is the hour component, not the total hours. Spans of a day or more drop
                // the days in this output.
                ret = String.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}.{3,7:D7}", this.timeSpan.Hours, this.timeSpan.Minutes, this.timeSpan.Seconds, ticks);
            }
            else if ((format == "t, t") || (format == "tt"))  // Format elapsed time and the ticksPerSample.
            {
                long ticks = timeSpan.Ticks % TimeSpan.TicksPerSecond;
                ret = String.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}.{3,7:D7}, {4}", 
                    this.timeSpan.Hours, this.timeSpan.Minutes, this.timeSpan.Seconds, ticks, this.sampleRate.TicksPerSample);
            }
            else
            {
                ret = ToString();
            }
            return ret;
        }

        /// <summary>
        /// This method will provide a Timecode that is equivalent to this <see cref="TemporalSpan"/>.  The internal state of
        /// this class in regards to ticks and TickPerSample will be used to determine this TemporalSampleRate.
        /// The returned Timecode is a new instance.  There is a two-to-one relationship
        /// between samples and video fields, except at 59.94Hz where each sample is one field.
        /// </summary>
        /// <returns>This <see cref="TemporalSpan"/> represented with a Timecode.</returns>
        public Timecode ToTimecode()
        {
            // Every rate except 59.94Hz builds a timecode with two fields per frame, so the sample
            // count is doubled into fields. At 59.94Hz each sample is one field, so the timecode
            // is set to one field per frame and given the sample count unchanged.
            Timecode tc = new Timecode(FieldsPerFrameEnum.FPF_2);
            // The rate is matched with ==. The result depends on how TemporalSampleRate defines
            // equality. A rate built from a parsed double may not match these predefined rates.
            if (this.sampleRate == TemporalSampleRate.SR_25Hz)
            {
                // The sample count is cast to int before it is doubled. Spans with more samples
                // than an int holds do not convert correctly.
                tc.SetFields((int)this.Samples * 2, Timecode.FPS_50);
            }
            else if (this.sampleRate == TemporalSampleRate.SR_29_97Hz)
            {
                tc.SetFields((int)this.Samples * 2, Timecode.FPS_5994);
            }
            else if (this.sampleRate == TemporalSampleRate.SR_30Hz)
            {
                tc.SetFields((int)this.Samples * 2, Timecode.FPS_60);
            }
            else if (this.sampleRate == TemporalSampleRate.SR_59_94Hz)
            {
                tc.FieldsPerFrame = FieldsPerFrameEnum.FPF_1;
                tc.SetFields((int)this.Samples, Timecode.FPS_5994);
            }
            else
            {
                // Any rate not listed above returns the shared invalid timecode rather than
                // throwing. This includes SR_UNDEFINED, which Zero carries.
                return Timecode.InvalidTimecode;
            }
            return tc;
        }

        /// <summary>
        /// Overridden implementation of a hashing code retrieval function. The
        /// hashing code value is computed from the sample count (the time span at a zero rate).
        /// </summary>
        public override int GetHashCode()
        {
            // Equals matches by rounded sample counts, so spans whose ticks differ inside one
            // sample hash alike. Equal spans at different rates may still hash differently.
            return sampleRate.TicksPerSample == 0 ? timeSpan.GetHashCode() : Samples.GetHashCode();
        }

        /// <summary>
        /// Overridden implementation of a value-based object comparison function.
        /// This function does NOT perform a straight compare on the state, instead
        /// the individual properties of the state are compared to determine the
        /// result.
        /// </summary>
        /// <param name="obj">The object being compared against</param>
        /// <returns>True if the objects are determined to be equivalent, false if not</returns>
        public override bool Equals(object obj)
        {
			TemporalSpan temporalSpan = obj as TemporalSpan;
			if (temporalSpan == null)
			{
				return false;
			}
			return TemporalSpan.Equals(this, temporalSpan);
        }

        /// <summary>
        /// Uses the more accurate of the TemporalRates to compare the Samples of the two TemporalSpans.  The lower
        /// ticksPerSample of the two is used to convert each TemporalSpan to samples to compare.
        /// </summary>
        /// <param name="ts">The TemporalSpan to compare with this one.</param>
        /// <returns>true if the TemporalSpans are "equal", false otherwise</returns>
        public bool Equals(TemporalSpan ts)
        {
            return TemporalSpan.Equals(this, ts);
        }

        /// <summary>
        /// Uses the more accurate of the TemporalRates to compare the Samples of the two TemporalSpans.  The lower
        /// ticksPerSample of the two is used to convert each TemporalSpan to samples to compare.
        /// </summary>
        /// <param name="ts1">First TemporalSpan to compare.</param>
        /// <param name="ts2">Second TemporalSpan to compare with first</param>
        /// <returns>true if the TemporalSpans are "equal", false otherwise</returns>
        public static bool Equals(TemporalSpan ts1, TemporalSpan ts2)
        {
			object object1 = ts1;
			object object2 = ts2;
			if (object1 == null && object2 == null)
			{
				return true;
			}
			if (object1 == null)
			{
				return false;
			}
			if (object2 == null)
			{
				return false;
			}

            // Equality compares whole sample counts at the finer rate, the smaller TicksPerSample.
            // Two spans that fall inside the same sample at that rate count as equal even when
            // their ticks differ. Example: at 400000 ticks per sample, 1000000 and 1100000 ticks
            // both give 2.5 and 2.75 samples. Both round to 3, so they are equal.
            TemporalSampleRate tsr = ts1.sampleRate;           // Assume that ts1 has a lesser or equal ticksPerSample
            if (ts2.sampleRate.TicksPerSample < ts1.sampleRate.TicksPerSample)        // if ts2 has a smaller ticksPerSample use it
            {
                tsr = ts2.sampleRate;                   // ts2 has lesser ticksPerSample, so use it
            }
            long ts1Samples = 0;
            long ts2Samples = 0;

            // A TicksPerSample of zero would make the division yield infinity, which
            // Convert.ToInt64 cannot represent. In that case this falls back to an exact tick
            // comparison.
            if (tsr.TicksPerSample != 0)
            {
                // Convert.ToInt64 rounds the double quotient to the nearest whole number, with
                // halves going to the even neighbour. It does not truncate, so a span just short
                // of a sample boundary counts as the next sample.
                ts1Samples = Convert.ToInt64((ts1.TimeSpan.Ticks / tsr.TicksPerSample));
                ts2Samples = Convert.ToInt64((ts2.TimeSpan.Ticks / tsr.TicksPerSample));
            }
            else
            {
                return (ts1.TimeSpan.Ticks == ts2.TimeSpan.Ticks);
            }

            return ts1Samples == ts2Samples;

        }

        /// <summary>
        /// Implements the comparable interface.  This comparison will be done with TimeSpan.  This class only 
        /// contains two fields, TimeSpan and TemporalSampleRate.  This class is used to represent temporal data,
        /// either start time or durations, by utilizing a value represented by a TimeSpan and a value respresenting
        /// a TemporalSampleRate.  The choice of which type of temporal data this class represents is determined by the use 
        /// made of this class. 
        /// 
        /// The sample count is a temporal measurement of media that is time dependent and this count is found 
        /// by using the native TemporalSampleRate that determined this TimeSpan.  This class encapulates
        /// a TemporalSampleRate and TimeSpan to allow this class to provide such temporal measured samples.
        /// 
        /// When using this method to compare two TemporalSpans the best practice would
        /// be to convert each TemporalSpan to the same rate and then compare.
        /// </summary>
        /// <param name="obj">TemporalSpan to compare to this TemporalSpan.</param>
        /// <returns>A CompareTo value where less than 0 is indicative of lesser value.</returns>
        public int CompareTo(Object obj)
        {
			TemporalSpan temporalSpan = obj as TemporalSpan;
			if (temporalSpan == null)
			{
				throw new ArgumentException("object is not a TemporalSpan");
			}
			// Ordering goes by ticks alone, unlike Equals. CompareTo can report a nonzero result
			// for two spans that Equals calls equal. A null argument throws here, because the
			// as-cast yields null.
			return this.timeSpan.CompareTo(temporalSpan.TimeSpan);
        }

        /// <summary>
        /// A null left operand throws NullReferenceException, and so does a null right operand once
        /// Add reads its ticks.
        /// </summary>
        public static TemporalSpan operator +(TemporalSpan ts1, TemporalSpan ts2)
        {
            return ts1.Add(ts2);
        }

        public static TemporalSpan operator -(TemporalSpan ts1, TemporalSpan ts2)
        {
            return ts1.Subtract(ts2);
        }

        /// <summary>
        /// Unlike ==, which accepts nulls, this throws NullReferenceException when exactly one side
        /// is null.
        /// </summary>
        public static bool operator >(TemporalSpan ts1, TemporalSpan ts2)
        {
			// This goes through operator ==, which uses sample equality. Spans that are equal at
			// the finer rate are neither greater nor less, even when their ticks differ. Only
			// spans that differ in samples fall through to the tick comparison.
			if (ts1 == ts2)
			{
				return false;
			}
			return ts1.timeSpan > ts2.timeSpan;
        }

        public static bool operator >=(TemporalSpan ts1, TemporalSpan ts2)
        {
            // Sample equality answers true here before ticks are consulted. A span a few ticks
            // smaller can still count as >= when both round to the same sample.
            if (ts1 == ts2)
            {
                return true;
            }
            return (ts1.timeSpan >= ts2.timeSpan);
        }

        public static bool operator <(TemporalSpan ts1, TemporalSpan ts2)
        {
			if (ts1 == ts2)
			{
				return false;
			}
			return ts1.timeSpan < ts2.timeSpan;
        }

        public static bool operator <=(TemporalSpan ts1, TemporalSpan ts2)
        {
            if (ts1 == ts2)
            {
                return true;
            }
            return ts1.timeSpan <= ts2.timeSpan;
        }

        public static bool operator ==(TemporalSpan ts1, TemporalSpan ts2)
        {
            return TemporalSpan.Equals(ts1, ts2);
        }

        public static bool operator !=(TemporalSpan ts1, TemporalSpan ts2)
        {
            return !TemporalSpan.Equals(ts1, ts2);
        }

    }
}
