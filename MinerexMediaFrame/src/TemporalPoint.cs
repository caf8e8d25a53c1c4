/*
 * Represents a position in time as a TimeSpan paired with a TemporalSampleRate, converting between
 * ticks, sample counts and two-field Timecode values. Points are built from ticks, sample counts
 * or a Timecode, moved by TemporalSpan values, and parsed from or printed as a bracketed
 * "[ticks:ticksPerSample]" string, while XML serialization goes through a string form of the time.
 * Equality quantizes both times to the finer of the two rates, and the four ordering operators
 * test that equality before comparing raw ticks, whereas CompareTo compares raw ticks alone.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
	[Serializable]
	[XmlType("TemporalPoint")]
	[XmlInclude(typeof(TemporalSampleRate))]
	public class TemporalPoint : IComparable
	{
		/// <summary>
		/// Zero is one shared instance, and Time and SampleRate have setters, so a change made
		/// through Zero is seen by every user of it.
		/// </summary>
		public static readonly TemporalPoint Zero = new TemporalPoint(TimeSpan.Zero, TemporalSampleRate.SR_UNDEFINED);

		public const char Divider = ':';
		public const char StartIndicator = '[';
		public const char EndIndicator = ']';

		TimeSpan time;
		TemporalSampleRate sampleRate;

		/// <summary>
		/// XmlSerializer needs a parameterless constructor; it then fills the fields through
		/// XmlTime and SampleRate.
		/// </summary>
		public TemporalPoint()
		{
		}

		public TemporalPoint(TimeSpan time, TemporalSampleRate sampleRate)
		{
			this.time = time;
			this.sampleRate = sampleRate;
		}

		public TemporalPoint(TemporalPoint tp)
		{
			this.time = tp.time;
			this.sampleRate = tp.sampleRate;
		}

		public TemporalPoint(long samples, TemporalSampleRate sampleRate)
		{
			this.sampleRate = sampleRate;

			// Ticks are samples times ticks per sample, for example 25 samples at 400000 ticks per
			// sample give 10000000 ticks, one second.
			long ticks = Convert.ToInt64(samples * sampleRate.TicksPerSample);

			this.time = new TimeSpan(ticks);
		}

		public TemporalPoint(Timecode tc)
		{
			// Timecode FPS codes 1, 2 and 3 map to the 25, 29.97 and 30 Hz rates, the same codes
			// ToTimecode writes back; any other code throws.
			switch (tc.FPS)
			{
				case 1:
					this.sampleRate = TemporalSampleRate.SR_25Hz;
					break;
				case 2:
					this.sampleRate = TemporalSampleRate.SR_29_97Hz;
					break;
				case 3:
					this.sampleRate = TemporalSampleRate.SR_30Hz;
					break;
				default:
					throw new ArgumentException("Unknown Timecode FPS");
			}

			// The Timecode counts two fields per sample, so 50 fields become 25 samples, and an
			// odd count drops its last field through integer division.
			long samples = tc.GetFields() / 2;

			long ticks = Convert.ToInt64(samples * sampleRate.TicksPerSample);
			this.time = new TimeSpan(ticks);
		}

		[XmlIgnore()]
		public TimeSpan Time
		{
			get { return time; }
			set { time = value; }
		}

		/// <summary>
		/// The serializer writes the time as TimeSpan text, which TimeSpan.Parse reads back, since
		/// Time itself is excluded from XML.
		/// </summary>
		[XmlElement("Time")]
		public string XmlTime
		{
			get { return time.ToString(); }
			set { time = TimeSpan.Parse(value); }
		}

		[XmlElement("Rate")]
		public TemporalSampleRate SampleRate
		{
			get { return sampleRate; }
			set { sampleRate = value; }
		}

		[XmlIgnore()]
		public long Samples
		{
			// Ticks are divided by ticks per sample, so 10000000 ticks at 400000 ticks per sample
			// give 25; the quotient goes through Convert.ToInt64 rather than a cast.
			get { return Convert.ToInt64(time.Ticks / sampleRate.TicksPerSample); }
		}

		/// <summary>
		/// The span's own rate is not used; the result keeps this point's rate, as Subtract does.
		/// </summary>
		public TemporalPoint Add(TemporalSpan ts)
		{
			TimeSpan tsAdded = time.Add(ts.TimeSpan);
			TemporalPoint tp = new TemporalPoint(tsAdded, this.sampleRate);
			return tp;
		}

		public TemporalPoint Subtract(TemporalSpan ts)
		{
			TimeSpan tsSubtracted = time.Subtract(ts.TimeSpan);
			TemporalPoint tp = new TemporalPoint(tsSubtracted, this.sampleRate);
			return tp;
		}

		public TemporalSpan Subtract(TemporalPoint tp)
		{
			TimeSpan tsSubtracted = time.Subtract(tp.Time);
			// The difference is labelled with this point's rate, not the other point's.
			TemporalSpan ts = new TemporalSpan(tsSubtracted, this.sampleRate);
			return ts;
		}

		public static TemporalPoint Parse(string s)
		{
			if (s == null)
				throw new ArgumentNullException("s");

			s = s.Trim();

			if (s.Length == 0)
				throw new FormatException("Input string cannot be zero length");

			char c = s[0];
			if (!c.Equals(TemporalPoint.StartIndicator))
				throw new FormatException("Input string has invalid start indicator");

			// Requiring length two stops a lone "[" from counting as both start and end indicator.
			if (s.Length < 2 || !s[s.Length - 1].Equals(TemporalPoint.EndIndicator))
				throw new FormatException("Input string has invalid end indicator");

			char[] trimArray = { TemporalPoint.StartIndicator, TemporalPoint.EndIndicator };
			// Trim removes every leading and trailing bracket, so extra nested brackets are also
			// accepted before the split.
			s = s.Trim(trimArray);
			char[] splitArray = { TemporalPoint.Divider };
			string[] strings = s.Split(splitArray);

			if (strings.Length != 2)
				throw new FormatException("Input string was not the correct format [<ticks>:<ticksPerSample>]");

			TimeSpan time;
			// For "[10000000:400000]" the first part becomes 10000000 ticks and the second 400000
			// ticks per sample; any failure in either step is rethrown as a FormatException.
			try
			{
				time = new TimeSpan(long.Parse(strings[0]));
			}
			catch
			{
				throw new FormatException("Input string had a bad ticks value.");
			}

			TemporalSampleRate tsr;
			try
			{
				double tps = double.Parse(strings[1]);
				tsr = new TemporalSampleRate(tps);
			}
			catch
			{
				throw new FormatException("Input string had a bad ticksPerSample value.");
			}

			TemporalPoint tp = new TemporalPoint(time, tsr);
			return tp;
		}

		public override string ToString()
		{
			string s = string.Format("{0}{1}{2}{3}{4}", TemporalPoint.StartIndicator, time.Ticks, TemporalPoint.Divider, sampleRate.TicksPerSample, TemporalPoint.EndIndicator);
			return s;
		}

		/// <summary>
		///		This overloaded version of ToString
		///		allows for the temporal point string to
		///		be formatted in one of the following 
		///		formats:
		///		
		///		"" -	formats the string in the
		///				"[TemporalPoint]" form
		///				This is the default.
		///		"s" -	format the string in the
		///				"n" form where n is the
		///				current number of samples
		///				for this temporal point.
		///		"s, t" - formats the string in the
		///				"n, t" form where n is
		///				the current number of samples
		///				and t is the sampleRate number
		///				of ticks per sample.
		///		"t" -	format the string into the
		///				hh:mm:ss.ttttttt form.
		///		"t, t" - format the string into the
		///				hh:mm:ss.ttttttt, t form.
		///		
		/// </summary>
		public string ToString(string format)
		{
			string ret = string.Empty;

			// A null format throws here before any branch is tried.
			format = format.Trim();

			if (format == "s")
			{
				ret = string.Format("{0}", this.Samples);
			}
			else if (format == "s, t" || format == "st")
			{
				ret = string.Format("{0}, {1}", this.Samples, this.sampleRate.TicksPerSample);
			}
			else if (format == "t")
			{
				// Fraction is the sub-second ticks, so 1 h 2 min 3.5 s prints as
				// "01:02:03.5000000"; Hours omits whole days.
				long fraction = time.Ticks % (long)TimeSpan.TicksPerSecond;
				ret = string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}.{3,7:D7}", time.Hours, time.Minutes, time.Seconds, fraction);
			}
			else if (format == "t, t" || format == "tt")
			{
				long fraction = time.Ticks % (long)TimeSpan.TicksPerSecond;
				ret = string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}.{3,7:D7}, {4}", time.Hours, time.Minutes, time.Seconds, fraction, this.sampleRate.TicksPerSample);
			}
			else
			{
				// Any unrecognised format, including the empty string, falls back to the bracketed
				// Parse form.
				ret = this.ToString();
			}

			return ret;
		}

		public Timecode ToTimecode()
		{
			Timecode tc = new Timecode();

			if (sampleRate == TemporalSampleRate.SR_25Hz)
			{
				// Samples is narrowed to int before doubling into fields, so the field count is
				// right only while it fits in an int.
				tc.SetFields((int)Samples * 2, 1);
			}
			else if (sampleRate == TemporalSampleRate.SR_29_97Hz)
			{
				tc.SetFields((int)Samples * 2, 2);
			}
			else if (sampleRate == TemporalSampleRate.SR_30Hz)
			{
				tc.SetFields((int)Samples * 2, 3);
			}
			else
			{
				throw new ArgumentException("Illegal TemporalSampleRate to convert to Timecode");
			}

			return tc;
		}

		/// <summary>
		/// Hashes the sample count (the ticks at a zero rate), as Equals matches points at one rate,
		/// so equal points at different rates may still hash differently.
		/// </summary>
		public override int GetHashCode()
		{
			return sampleRate.ticksPerSample == 0 ? time.GetHashCode() : Samples.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// Any non-TemporalPoint argument, as well as null, yields false.
			TemporalPoint tp = obj as TemporalPoint;

			if (tp == null)
				return false;

			return Equals(this, tp);
		}

		public bool Equals(TemporalPoint tp)
		{
			return Equals(this, tp);
		}

		public static bool Equals(TemporalPoint tp1, TemporalPoint tp2)
		{
			// Comparing as object uses reference equality, avoiding a recursive call into the
			// overloaded == operator.
			object o1 = tp1;
			object o2 = tp2;

			if (o1 == null && o2 == null)
				return true;

			if (o1 == null)
				return false;

			if (o2 == null)
				return false;

			// A zero ticks-per-sample rate cannot be divided by, so such points are equal only
			// when both rates are zero and the times match exactly.
			if (tp1.sampleRate.ticksPerSample == 0 || tp2.sampleRate.ticksPerSample == 0)
			{
				if (tp1.sampleRate.ticksPerSample != tp2.SampleRate.ticksPerSample)
					return false;

				if (tp1.time != tp2.time)
					return false;

				return true;
			}

			// Both times are quantized to the finer rate (fewer ticks per sample), as in
			// TemporalSpan.Equals, so points at different rates are equal when they fall in the
			// same fine sample.
			TemporalSampleRate finerRate = tp1.sampleRate;
			if (tp2.sampleRate.TicksPerSample < tp1.sampleRate.TicksPerSample)
				finerRate = tp2.sampleRate;

			// With a finer rate of 100 ticks per sample, times of 1000 and 1030 ticks both come to
			// sample 10 and so compare equal.
			long tp1samples = Convert.ToInt64(tp1.time.Ticks / finerRate.TicksPerSample);
			long tp2samples = Convert.ToInt64(tp2.time.Ticks / finerRate.TicksPerSample);

			return (tp1samples == tp2samples);
		}

		public int CompareTo(object obj)
		{
			TemporalPoint tp = obj as TemporalPoint;

			if (tp == null)
				throw new ArgumentException("object is not a TemporalPoint");

			// Raw ticks are compared here, so CompareTo can return nonzero for two points that ==
			// treats as equal.
			return this.time.CompareTo(tp.Time);
		}

		public static bool operator >(TemporalPoint tp1, TemporalPoint tp2)
		{
			// Equality is checked first so points inside the same fine sample are never ordered
			// apart; two nulls give false here and true for >=, while a single null throws on the
			// time access.
			if (tp1 == tp2)
				return false;

			return (tp1.time > tp2.time);
		}

		public static bool operator >=(TemporalPoint tp1, TemporalPoint tp2)
		{
			if (tp1 == tp2)
				return true;

			return (tp1.time >= tp2.time);
		}

		public static bool operator <(TemporalPoint tp1, TemporalPoint tp2)
		{
			if (tp1 == tp2)
				return false;

			return (tp1.time < tp2.time);
		}

		public static bool operator <=(TemporalPoint tp1, TemporalPoint tp2)
		{
			if (tp1 == tp2)
				return true;

			return (tp1.time <= tp2.time);
		}

		public static bool operator ==(TemporalPoint tp1, TemporalPoint tp2)
		{
			// Both equality operators route to the static Equals, so two null operands compare
			// equal.
			return Equals(tp1, tp2);
		}

		public static bool operator !=(TemporalPoint tp1, TemporalPoint tp2)
		{
			return !Equals(tp1, tp2);
		}

		public static TemporalPoint operator +(TemporalPoint tp1, TemporalSpan ts1)
		{
			return tp1.Add(ts1);
		}

		public static TemporalPoint operator -(TemporalPoint tp1, TemporalSpan ts1)
		{
			return tp1.Subtract(ts1);
		}

		public static TemporalSpan operator -(TemporalPoint tp1, TemporalPoint tp2)
		{
			return tp1.Subtract(tp2);
		}
	}
}
