using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
	/// <summary>
	/// The temporal ticks per sample type.
	/// </summary>
	[Serializable(), XmlType("TemporalSampleRate")]
	public class TemporalSampleRate
	{
		/// <summary>
		/// The constants temporal ticks per sample
		/// </summary>
		static class ConstantTicksPerSample
		{
			/// <summary>
			/// Ticks are 100-nanosecond units, so ticks per sample is 10,000,000 divided by the
			/// rate. Undefined is 1 so that it passes the nonzero check and maps back to
			/// SampleRate.Undefined.
			/// </summary>
			public const double Undefined = 1;						//Ticks per sample undefined
			public const double Ticks_25Hz = 400000;				//25 FPS
			/// <summary>
			/// 10,000,000 × 1001 / 30000 is 333,666.67, held here as the whole number 333667.
			/// </summary>
			public const double Ticks_29_97Hz = 333667;				//29.97 FPS
			/// <summary>
			/// 10,000,000 / 30 is 333,333.333…; this constant keeps three decimals, so the computed
			/// quotient does not equal it.
			/// </summary>
			public const double Ticks_30Hz = 333333.333;			//30 FPS.  Remember round off error
			/// <summary>
			/// 10,000,000 / 48,000 is 208.333…, cut to three decimals.
			/// </summary>
			public const double Ticks_48kHz = 208.333;				//48kHz
			public const double Ticks_50Hz = 200000;				//50 FPS
			/// <summary>
			/// Exactly half of Ticks_29_97Hz (333667 / 2).
			/// </summary>
			public const double Ticks_59_94Hz = 166833.5;			//59.94 FPS
			/// <summary>
			/// 10,000,000 / 60 is 166,666.666…, rounded to 166666.667.
			/// </summary>
			public const double Ticks_60Hz = 166666.667;			//60 FPS
		}
    #region Members
  	[XmlIgnore]
		public double ticksPerSample;
    #endregion //Members
    #region Constructors
                /// <summary>
		/// The TicksPerSample is extracted or injected to/from the provided SampleRate.  If the value has been
		/// set to SampleRate type, the TicksPerSample will return a value greater than 1.  However, if the TicksPerSample
		/// has been set with a value greater than 1, then the SampleRate type will return SampleRate.Undefined.
		/// </summary>
		[System.Xml.Serialization.XmlElement("Ticks")]
		public double TicksPerSample
		{ 
			get 
			{ 
				return ticksPerSample; 
			} 
			set 
			{ 
				// Only exactly 0 is rejected. A default-constructed instance still holds 0 until
				// this setter, the SampleRate setter or a constructor assigns a value.
				if(value == 0)
				{
					throw new ArgumentException("Value must not be 0.","value");
				} //if
				ticksPerSample = value; 
			} 
		}//property
        /// <summary>
        /// The TicksPerSample is extracted or injected to/from the provided SampleRate.  If the value has been
        /// set to SampleRate type, the TicksPerSample will return a value greater than 1.  However, if the TicksPerSample
        /// has been set with a value greater than 1, then the SampleRate type will return SampleRate.Undefined.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
		public SampleRate SampleRate 
		{ 
			get 
			{ 
				// Any ticks value not in the table, including 1, reads back as
				// SampleRate.Undefined.
				return GetSampleRate(ticksPerSample); 
			} 
			set 
			{ 
				// The enum-to-ticks mapping never returns 0, so no nonzero check is needed on this
				// path. Rates outside the switch become 1.
				ticksPerSample = GetSampleRate(value);
			}
		} //property SampleRate
		
		/// <summary>
		/// Returns the SampleRate type that the provided tick values equates to.
		/// </summary>
		/// <param name="ticks">The number of 100 nanoseconds in value per sample.</param>
		/// <returns>The sample rate.</returns>
		static SampleRate GetSampleRate(double ticks)
		{
			// Uses exact double comparison, so only values equal to the constants match. For
			// example, 10,000,000 / 30 computed at run time is 333333.3333… rather than
			// 333333.333, and maps to Undefined.
			if (ticks == ConstantTicksPerSample.Ticks_25Hz)
			{
				return SampleRate.Ticks_25Hz;
			}

			if (ticks == ConstantTicksPerSample.Ticks_29_97Hz)
			{
				return SampleRate.Ticks_29_97Hz;
			}

			if (ticks == ConstantTicksPerSample.Ticks_30Hz)
			{
				return SampleRate.Ticks_30Hz;
			}

			if (ticks == ConstantTicksPerSample.Ticks_48kHz)
			{
				return SampleRate.Ticks_48kHz;
			}

			if (ticks == ConstantTicksPerSample.Ticks_50Hz)
			{
				return SampleRate.Ticks_50Hz;
			}

			if (ticks == ConstantTicksPerSample.Ticks_59_94Hz)
			{
				return SampleRate.Ticks_59_94Hz;
			}

			if (ticks == ConstantTicksPerSample.Ticks_60Hz)
			{
				return SampleRate.Ticks_60Hz;
			}

			return SampleRate.Undefined;
		}
		/// <summary>
		/// Returns value of the provided SampleRate type.
		/// </summary>
		/// <param name="rate">The ram sample rate type.</param>
		/// <returns>The number of 100 nanoseconds value per sample or 1.</returns>
		static double GetSampleRate(SampleRate rate)
		{
			// The inverse of the method above for every named rate. Keep the two tables in step
			// when a rate is added, or the round trip through SampleRate breaks.
			switch (rate)
			{
				case SampleRate.Ticks_25Hz:    return ConstantTicksPerSample.Ticks_25Hz;
				case SampleRate.Ticks_29_97Hz: return ConstantTicksPerSample.Ticks_29_97Hz;
				case SampleRate.Ticks_30Hz:    return ConstantTicksPerSample.Ticks_30Hz;
				case SampleRate.Ticks_48kHz:   return ConstantTicksPerSample.Ticks_48kHz;
				case SampleRate.Ticks_50Hz:    return ConstantTicksPerSample.Ticks_50Hz;
				case SampleRate.Ticks_59_94Hz: return ConstantTicksPerSample.Ticks_59_94Hz;
				case SampleRate.Ticks_60Hz:    return ConstantTicksPerSample.Ticks_60Hz;
				default: /*Ticks_Undefined*/  return ConstantTicksPerSample.Undefined;
			}
		}
		#region Defined SampleRates

		/// <summary>
		/// Undefined sample rate
		/// </summary>
		public static readonly TemporalSampleRate SR_UNDEFINED = new TemporalSampleRate(ConstantTicksPerSample.Undefined);
		/// <summary>
		/// 25 and 50Hz frame rate
		/// </summary>
		public static readonly TemporalSampleRate SR_25Hz = new TemporalSampleRate(ConstantTicksPerSample.Ticks_25Hz);
		/// <summary>
		/// 29.97 and 59.94Hz frame rate
		/// </summary>
		public static readonly TemporalSampleRate SR_29_97Hz = new TemporalSampleRate(ConstantTicksPerSample.Ticks_29_97Hz);
		/// <summary>
		/// 30 and 60Hz frame rate
		/// </summary>
		public static readonly TemporalSampleRate SR_30Hz = new TemporalSampleRate(ConstantTicksPerSample.Ticks_30Hz);
		/// <summary>
		/// 48kHz
		/// </summary>
		public static readonly TemporalSampleRate SR_48kHz = new TemporalSampleRate(ConstantTicksPerSample.Ticks_48kHz);
		/// <summary>
		/// 50Hz frame period
		/// </summary>
		public static readonly TemporalSampleRate SR_50Hz = new TemporalSampleRate(ConstantTicksPerSample.Ticks_50Hz);
		/// <summary>
		/// 59.94Hz frame period
		/// </summary>
		public static readonly TemporalSampleRate SR_59_94Hz = new TemporalSampleRate(ConstantTicksPerSample.Ticks_59_94Hz);
		/// <summary>
		/// 60Hz frame period
		/// </summary>
		public static readonly TemporalSampleRate SR_60Hz = new TemporalSampleRate(ConstantTicksPerSample.Ticks_60Hz);
		#endregion //Defined SampleRates
		/// <summary>
		/// Initializes a new instance of the TemporalSampleRate class.
		/// </summary>
		public TemporalSampleRate()
		{
		}
		/// <summary>
		/// Initializes a new instance of the TemporalTicksPerSample class from another reference.
		/// </summary>
		/// <param name="sr">The reference to copy.</param>
		public TemporalSampleRate(TemporalSampleRate sr)
		{
			// Copies the number only, and a null sr throws NullReferenceException. Copying a
			// default-constructed instance carries its 0 across without the nonzero check.
			this.ticksPerSample = sr.TicksPerSample;
		}
		/// <summary>
		/// Initializes a new instance of the TemporalTicksPerSample class.
		/// </summary>
		/// <param name="ticksPerSample">The ticks per sample.</param>
		public TemporalSampleRate(double ticksPerSample)
		{
			// Only exactly 0 is rejected, the same rule as the TicksPerSample setter.
			if(ticksPerSample == 0)
			{
				throw new System.ArgumentException("TicksPerSample must not be 0.","ticksPerSample");
			} //if
			this.ticksPerSample = ticksPerSample;
		}
    #endregion //Constructors
    #region Methods
		/// <summary>
		/// Converts this instance of TemporalSampleRate to a system string.
		/// </summary>
		/// <returns>A string .</returns>
		public override string ToString( )
		{
			// Formatted with the current culture, so the decimal separator can differ between
			// machines, for example 208.333 or 208,333.
			return ticksPerSample.ToString();
		} //method ToString
		/// <summary>
		/// Initializes the GetHashCode from the base class.
		/// </summary>
		/// <returns>int.</returns>
		public override int GetHashCode()
		{
			// Equal TicksPerSample values give equal hashes. Changing the value through a setter
			// changes the hash.
			return ticksPerSample.GetHashCode();
		}
		/// <summary>
		/// Initializes the equivalence from the base class.
		/// </summary>
		/// <param name="obj">The obj</param>
		/// <returns>Equality function.</returns>
		public override bool Equals(object obj)
		{
			TemporalSampleRate tsr = obj as TemporalSampleRate;
			if(tsr == null)
				return false;	//Not comparable
			// Binds to the static Equals(TemporalSampleRate, TemporalSampleRate) below as the more
			// specific overload.
			return Equals(this,tsr);
		}
		/// <summary>
		/// Function for equivalence.
		/// </summary>
		/// <param name="tsr">The tsr.</param>
		/// <returns>Equality function.</returns>
		public bool Equals(TemporalSampleRate tsr)
		{			
			return Equals(this,tsr);
		}
		/// <summary>
		/// Static equal function.
		/// </summary>
		/// <param name="tsr1">The tsr1.</param>
		/// <param name="tsr2">The tsr2.</param>
		/// <returns>
		/// 	<c>true</c> if the specified tsr1 is equal; otherwise, <c>false</c>.
		/// </returns>
		public static bool Equals(TemporalSampleRate tsr1,TemporalSampleRate tsr2)
		{
			if(((object)tsr1 == null) && ((object)tsr2 == null))	//Both null = null
				return true;
			if ((object)tsr1 == null)	//One null is not a match
				return false;
			if ((object)tsr2 == null)	//One null is not a match
				return false;
			// An exact comparison: 333333.333 and a computed 333333.3333… are different rates
			// here.
			return (tsr1.TicksPerSample == tsr2.TicksPerSample);
		}
    #endregion //Methods
    #region Operators
		/// <summary>
		/// Is the ValueDef equivalent to another.
		/// </summary>
		/// <param name="tp1">The tp1.</param>
		/// <param name="tp2">The tp2.</param>
		/// <returns>
		/// 	<c>true</c> if [is equal or greater than] the [] instance; otherwise, <c>false</c>.
		/// </returns>
		public static bool operator== (TemporalSampleRate tp1, TemporalSampleRate tp2)
		{
			// Static Equals handles null with object casts, so this operator needs no checks of
			// its own and does not recurse.
			return Equals(tp1,tp2);
		}
		/// <summary>
		/// Is the ValueDef different to another.
		/// </summary>
		/// <param name="tp1">The tp1.</param>
		/// <param name="tp2">The tp2.</param>
		/// <returns>
		/// 	<c>true</c> if [is equal or greater than] the [] instance; otherwise, <c>false</c>.
		/// </returns>
		public static bool operator!= (TemporalSampleRate tp1, TemporalSampleRate tp2)
		{
			return !Equals(tp1,tp2);
		}
    #endregion //Operators
	}
}
