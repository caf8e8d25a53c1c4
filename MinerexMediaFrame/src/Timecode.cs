using System;
using System.Text;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
	/// <summary>
	/// Defines a Timecode type. It can be defined to be 30fps, 29.97fps or 25fps.
	/// The underlying physical storage medium is a 32 bit integer.
	/// bit 0	-> 6  : field count
	/// bit 7	-> 12 : second within minute (0-59)
	/// bit 13	-> 18 : minute within hour	 (0-59)
	/// bit 19	-> 23 : hour within day		 (0-23)
	/// bit 24	-> 26 : fps 0  = undef
	///				      1	 = 25
	///					  2  = 29.97
	///					  3  = 30
	/// </summary>
	[Serializable]
	[XmlType("Timecode")]
	public class Timecode
	{
		/// <summary>
		/// Returns InvalidTimecode string
		/// </summary>
		public const string	InvalidTimecodeString = "--:--:--;--";
		
		public const int FPS_UNDEF		= 0;
		public const int FPS_50			= 1;
		public const int FPS_5994		= 2;
		public const int FPS_60			= 3;

		public const int FPF_1			= 1;
		public const int FPF_2			= 2;

		#region private const and static values
		const int FPSSHIFT  = 24;
		const int FPSMASK   = 0x7000000;

		const int HHSHIFT   = 19;
		const int HHMASK    = 0xf80000;
			
		const int MMSHIFT   = 13;
		const int MMMASK    = 0x07e000;

		const int SSSHIFT   = 7;
		const int SSMASK    = 0x001f80;

		const int FLDSHIFT  = 0;
		const int FLDMASK   = 0x00007f;

		/// <summary>
		/// -1 has bits set outside every field mask, so it marks the invalid timecode. Every getter
		/// treats a negative m_tc as invalid.
		/// </summary>
		const int invalidTimecodeInt = -1; //Internal representation for the InvalidTimecode
		#endregion //private const and static values

		#region private member variables
		int					m_tc;				    // 32 bit integer representing Timecode
		FieldsPerFrameEnum	m_fieldsPerFrame;		// Number of fields per frame
		#endregion

		#region constructor declarations

		/// <summary>
		/// Default constructor for the Timecode class.  Calls the default constructors
		/// of this class and the timecode's base class.
		/// </summary>
		public Timecode()
		{
			m_tc	= 0;
			m_fieldsPerFrame = FieldsPerFrameEnum.FPF_2;
		}

		/// <summary>
		/// Timecode constructor which call the default constructors of the
		/// class and the base class.  In addition it passes in the number of fields
		/// per frame.  It can be defined progressive or interlaced.
		/// </summary>
		/// <param name="fieldsPerFrame">Either the value 1 or 2</param>
		public Timecode ( int fieldsPerFrame )
		{
			m_tc	= 0;
			switch(fieldsPerFrame)
			{
				case FPF_1:
					m_fieldsPerFrame = FieldsPerFrameEnum.FPF_1;
					break;
				case FPF_2:
					m_fieldsPerFrame = FieldsPerFrameEnum.FPF_2;
					break;
				default:
					m_fieldsPerFrame = FieldsPerFrameEnum.FPF_2;
					break;
			}
		}

		/// <summary>
		/// /// Timecode constructor which call the default constructors of the
		/// class and the base class.  In addition it passes in the number of fields
		/// per frame.  It can be defined progressive or interlaced.
		/// </summary>
		/// <param name="fieldsPerFrame">Either of the values FPF_1 or FPF_2</param>
		public Timecode ( FieldsPerFrameEnum fieldsPerFrame )
		{
			m_tc	= 0;
			m_fieldsPerFrame = fieldsPerFrame;
		}

		/// <summary>
		/// Timecode constructor which call the default constructors of the
		/// class and the base class.  In addition it passes in the number of fields
		/// per frame and a timecode type of either 25fps or 29.97fps.
		/// </summary>
		/// <param name="frames">5 bits to represent number of frames</param>
		public Timecode ( int frames, int fps )
		{
			// Frames become fields at two per frame, whatever the instance's fields-per-frame. A
			// negative argument gives the invalid value, which is how InvalidTimecode is built.
			if ( frames >= 0 && fps >= 0 ) 
				SetFields( frames * GetFieldsPerFrame( FieldsPerFrameEnum.FPF_2 ), fps );
			else
				m_tc = invalidTimecodeInt;
		}

		/// <summary>
		/// Timecode constructor which calls the timecode default constructor and then
		/// calls the FromString method to set the timecode address of the object
		/// </summary>
		/// <param name="timecodeAddress">String with four fields of data separated with
		/// no spaces by colons(:)</param>
		/// <param name="fps">The FPS property of the timecode determines the number of fields
		/// per second</param>
		public Timecode ( string timecodeAddress, int fps )
		{
			// The string is parsed into a temporary instance and only the packed value is copied.
			// A parse failure therefore leaves this instance at -1.
			Timecode tc = new Timecode();
			tc.FromString(timecodeAddress, fps);

			this.m_tc = tc.Tc;
		}
		#endregion //constructors

		#region public non-property members
		/// <summary>
		/// InvalidTimecode field - read only
		/// </summary>
		public static readonly Timecode InvalidTimecode = new Timecode(invalidTimecodeInt, invalidTimecodeInt);
		#endregion

		/// <summary>
		/// Gets the tc.
		/// </summary>
		/// <value>The tc.</value>
		[XmlIgnore()]
		public int Tc
		{
			get
			{
				return m_tc;
			}
			set
			{
				// Masking to bits 0 to 26 clears the sign bit. A value written here can never read
				// back as the invalid marker.
				m_tc = (int)(value & 0x07ffffff);
			}
		}

		/// <summary>
		/// Gets or sets the fields per frame.
		/// </summary>
		/// <value>The fields per frame.</value>
		[XmlElement()]
		public FieldsPerFrameEnum FieldsPerFrame
		{
			get
			{
				return m_fieldsPerFrame;
			}
			set
			{
				m_fieldsPerFrame = value;
			}
		}

		/// <summary>
		/// Gets or sets the FPS.
		/// </summary>
		/// <value>The FPS.</value>
		[XmlIgnore()]
		public int FPS
		{
			get
			{
				// The FPS bits can hold 0 to 7. Codes above 3 are reported as undefined.
				if ( m_tc >= 0 )
				{
					int fps = ( m_tc & FPSMASK ) >> FPSSHIFT;
					if ( fps > FPS_60 )
						fps = FPS_UNDEF;
					return fps;
				}
				else
					return FPS_UNDEF;
			}
			set
			{
				// Values above FPS_60 are ignored, leaving the old rate in place. Negative values
				// are not checked.
				if ( value <= FPS_60 )
				{
					m_tc &= ~FPSMASK;
					m_tc |=  value << FPSSHIFT;
				}
			}
		}

		/// <summary>
		/// Gets the FPS string.
		/// </summary>
		/// <value>The FPS string.</value>
		[XmlIgnore()]
		public string FPSString
		{
			get
			{
				if ( m_tc >= 0 )
				{
					int fps = ( m_tc & FPSMASK ) >> FPSSHIFT;
					return FPSStringFromFPS( fps );
				}
				else
					return FPSStringFromFPS( FPS_UNDEF );
			}
		}

		/// <summary>
		/// Gets or sets the hour.
		/// </summary>
		/// <value>The hour.</value>
		[XmlIgnore()]
		public int HH
		{
			get
			{
				if ( m_tc >= 0 )
					return ( m_tc & HHMASK ) >> HHSHIFT;
				else
					return 0;
			}
			set
			{
				m_tc &= ~HHMASK;
				// Values that do not fit the 5 hour bits are truncated by the mask rather than
				// rejected, and 24 hours still fits. The minute, second and field setters behave
				// the same way.
				m_tc |= ( value << HHSHIFT) & HHMASK;
			}
		}
			
		/// <summary>
		/// Gets the MAXHH.
		/// </summary>
		/// <value>The MAXHH.</value>
		[XmlIgnore()]
		public int MAXHH
		{
			get 
			{
				// The largest value the 5 hour bits can hold. It is not the 23 hour limit.
				return 31;
			}
		}
		/// <summary>
		/// Gets or sets the minute.
		/// </summary>
		/// <value>The minute.</value>
		[XmlIgnore()]
		public int MM
		{
			get
			{
				if ( m_tc >= 0 )
					return ( m_tc & MMMASK ) >> MMSHIFT;
				else
					return 0;
			}
			set
			{
				m_tc &= ~MMMASK;
				m_tc |= ( value << MMSHIFT ) & MMMASK;
			}
		}

		/// <summary>
		/// Gets the MAXMM.
		/// </summary>
		/// <value>The MAXMM.</value>
		[XmlIgnore()]
		public int MAXMM
		{
			get 
			{
				return 63;
			}
		}

		/// <summary>
		/// Gets or sets the second.
		/// </summary>
		/// <value>The SS.</value>
		[XmlIgnore()]
		public int SS
		{
			get
			{
				if ( m_tc >= 0 )
					return ( m_tc & SSMASK ) >> SSSHIFT;
				else
					return 0;
			}
			set
			{
				m_tc &= ~SSMASK;
				m_tc |= ( value << SSSHIFT ) & SSMASK;
			}
		}

		/// <summary>
		/// Gets the MAXSS.
		/// </summary>
		/// <value>The MAXSS.</value>
		[XmlIgnore()]
		public int MAXSS
		{
			get 
			{
				return 63;
			}
		}
				
		/// <summary>
		/// Gets or sets the field.
		/// </summary>
		/// <value>The FLD.</value>
		[XmlIgnore()]
		public int FLD
		{
			get
			{
				if ( m_tc >= 0 )
					return m_tc & FLDMASK;
				else
					return 0;
			}
			set
			{
				m_tc &= ~FLDMASK;
				m_tc |= value & FLDMASK;
			}
		}

		/// <summary>
		/// Gets the MAXFLD.
		/// </summary>
		/// <value>The MAXFLD.</value>
		[XmlIgnore()]
		public int MAXFLD
		{
			get
			{
				// Fields are 7 bits, so 0 to 127. Frames are half this value.
				return FLDMASK;
			}
		}

		/// <summary>
		/// Serialises the raw packed integer, including -1 for the invalid timecode. Unlike Tc,
		/// this setter does not mask the value.
		/// </summary>
		[XmlElement("tc")]
		public int TimecodeProperty
		{
			get
			{
				return m_tc;
			}
			set
			{
				m_tc = value;
			}
		}
		#region public and protected member functions
		/// <summary>
		/// Given an integer value of the number of frames derived from the GetFields method
		/// call and the appropriate fps value determine the timecode address values and assign
		/// them to the object's timecode property.
		/// </summary>
		/// <param name="nflds">Integer value to determine from.  If its a negative number
		/// zero is used instead.</param>
		/// <param name="fps">Options are the following: FPS_UNDEF, FPS_50(25), FPS_5994(29.97),
		/// FPS_60(30)</param>
		public void SetFields( int nflds, int fps)
		{
			// Negative counts are clamped to zero, which is midnight.
			if ( nflds < 0 )
				nflds = 0;
			
			int tc = nflds;

			m_tc = 0;
			// m_tc is cleared first so that no old field bits survive into the new value.
			FPS = fps;

			int timecodeHours = 0;
			int timecodeMinutes = 0;
			int timecodeSeconds = 0;
			int timecodeFrames = 0;

			// Drop frame: 35964 fields make up each ten minutes, which is 17982 frames times 2.
			// Each minute after the tenth-minute boundary has 3596 fields, because its first 4
			// field numbers (frames 0 and 1) are skipped. For example, 3600 fields give minute 1,
			// and the remainder 0 is shifted back up by 4 to field 4, frame 2. The result is
			// 00:01:00;02.
			if (fps == FPS_5994)
			{
				/* 29.97 FPS */
				int HH = tc / 35964;
				timecodeHours    = HH / 6;
				timecodeMinutes  = (HH % 6) * 10;
				tc              %= 35964;

				if (tc > 4)
				{
					tc -= 4; /* discard first four entries   */
					timecodeMinutes += tc / 3596;
					tc              %= 3596;
					tc              += 4;
				}
				else
				{
					timecodeMinutes += tc /3596;
					tc              %= 3596;
				}
	
				timecodeSeconds = tc /  60;
				tc             %= 60;
				timecodeFrames   = tc;
			}
			else
			{
				int fieldsPerSecond;
				switch (fps)
				{
					// FPS_5994 never reaches this branch. The branch therefore uses 50 fields
					// per second for 25 fps and 60 for everything else.
					case FPS_5994:
						fieldsPerSecond = 60;
						break;
					case FPS_50:
						fieldsPerSecond = 50;
						break;
					default:
						fieldsPerSecond = 60;
						break;
				}
				timecodeFrames   = tc % fieldsPerSecond;
				tc              /= fieldsPerSecond;

				timecodeSeconds  = tc % 60;
				tc              /= 60;

				timecodeMinutes = tc %  60;
				timecodeHours  = tc / 60;
			}

			// FPSSHIFT equals 24, so hours wrap past a day. For example, 25 hours becomes 1.
			timecodeHours %= FPSSHIFT; // ensure that it is at most 24 hours.

			HH = timecodeHours;
			MM = timecodeMinutes;
			SS = timecodeSeconds;
			FLD = timecodeFrames;
		}

		/// <summary>
		/// Use this in conjunction with SetFields to retrieve the original values that
		/// came in in a previous SetFields call.
		/// </summary>
		/// <param name="nflds">Number of frames</param>
		/// <param name="fps">value of the fps in the timecode(see set fields for details).</param>
		public void GetFields( out int nflds, out int fps)
		{
			// GetTicks reads the fps from the packed value, so the count and the rate stay
			// consistent with each other.
			nflds = GetTicks( m_tc);
			fps   = FPS;
		}

		/// <summary>
		/// Use this in conjunction with SetFields to retrieve the original value
		/// that was retrieved in the last SetFields call
		/// </summary>
		/// <returns>Integer value representing the number of frames</returns>
		public int GetFields()
		{
			return GetTicks(m_tc);
		}

		/// <summary>
		/// Formats and returns the timecode in the following format ##:##:##:##.  If
		/// the FPS is set to FPS_5994 it uses a ";" rather than a ":" as the delimiter
		/// for the last field or number of frames.  Otherwise it always uses ":".
		/// </summary>
		public override string ToString ()
		{
			if ( m_tc >= 0 )
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat("{0,2:D2}:{1,2:D2}:{2,2:D2}", HH, MM, SS);
				// FLD / 2 converts fields to frames. A semicolon marks drop frame.
				if ( FPS == FPS_5994 )
					sb.AppendFormat(";{0,2:D2}", FLD / 2);
				else
					sb.AppendFormat(":{0,2:D2}", FLD / 2);
				return sb.ToString();
			}
			else
				return InvalidTimecodeString;
		}

		/// <summary>
		/// Method used for determining the timecode statistics.  Sets the timecode and fps
		/// of the object from a passed in timecode string
		/// </summary>
		/// <param name="tcStr">Must have four fields of data each separated by colons(:).
		/// For instance hh:mm:ss:fl.</param>
		/// <param name="fps">User can pass in FPS_5994 for 29.97 fps, FPS_50 for 25 fps or FPS_60 for
		/// 30 fps</param>
		public void FromString( string tcStr, int fps )
		{
			if ( 0 <= fps && fps <= FPS_60 )
			{
				char[] separator = {':',';','.',','};
				// Any of the four separators is accepted. The limit of 4 means any extra
				// separators stay in the last piece, where Convert then fails.
				string[] values = tcStr.Split( separator, 4 );
				if ( values.Length == 4 )
				{
					int HH;
					int MM;
					int SS;
					int FL;
					try
					{
						// Only FormatException is caught. Overflow, or a null piece from a null
						// string, still propagates.
						HH = Convert.ToInt32( values[0] );
						MM = Convert.ToInt32( values[1] );
						SS = Convert.ToInt32( values[2] );
						FL = Convert.ToInt32( values[3] );
					}
					catch ( FormatException )
					{
						/// Don't really know what the C++ implementation should do yet
						/// so at least it doesn't crash.
						m_tc = invalidTimecodeInt;
						return;
					}

					// Out-of-range frames carry into seconds, using 25 per second at 25 fps and 30
					// otherwise. For example, 00:00:00:55 at 30 fps becomes 00:00:01:25.
					if ( fps == FPS_50 )
					{
						//Convert.ToInt32 is used, since we are sure that the other
						//operand will never exceed Int32.MaxValue
						if ( FL >= 25 )
						{
							SS += Convert.ToInt32( FL/25 ); // to take care of the case where 
							FL %= 25;
						}
					}
					else // need drop frame or non drop frame type.
					{
						if ( FL >= 30 ) //drop frame and non drop frame are now allowed to have higher then the alloted frames for the type.
						{
							SS += Convert.ToInt32( FL/30 ); // to take care of the case where 
							FL %= 30;
						}
					}
					// Seconds carry into minutes and minutes carry into hours, and hours then wrap
					// at 24 (FPSSHIFT).
					if ( SS >= 60 )
					{
						MM += Convert.ToInt32( SS/60 );
						SS %= 60;
					}
					if ( MM >= 60 )
					{
						HH += Convert.ToInt32( MM/60 );
						MM %= 60;
					}
					if ( HH >= FPSSHIFT )
						HH %= FPSSHIFT;

					// In drop frame, frames 0 and 1 of second 0 do not exist except in minutes
					// divisible by 10, so they move up to frame 2.
					if ( fps == FPS_5994 && (MM % 10) != 0 && SS == 0 )
					{
						if ( FL == 0 || FL == 1 )
							FL = 2;
					}

					// Packs the values and round-trips them through ticks and SetFields. This
					// normalises the stored value into its canonical packed form.
					Timecode tcTemp = new Timecode ( this.FieldsPerFrame );
					tcTemp.FPS = fps;
					tcTemp.HH  = HH;
					tcTemp.MM  = MM;
					tcTemp.SS  = SS;
					// The string holds frames, and the packed value holds two fields per frame.
					tcTemp.FLD = FL * 2;			 // 2 fielder
					int nflds = GetTicks ( tcTemp.Tc );
					SetFields ( nflds, fps );
				}
				else
					throw new ArgumentException( "tcStr is an illegal timecode address." );
			}
			else
				throw new ArgumentException( "fps is an illegal value." );
		}

		/// <summary>
		/// Takes the passed in timecode and adds it to the object timecode.  Creates a 
		/// new timecode object and sets it with the appropriate values by calling
		/// SetFields and returns a copy of it.
		/// </summary>
		public Timecode Add ( Timecode tc )
		{
			if ( this.FPS != tc.FPS )
				throw new ArgumentException("tc's FPS values do not equal this.FPS");

			// Invalid operands give the invalid timecode. This is checked after the FPS
			// comparison, so mismatched rates still throw first.
			if ( this.Equals(Timecode.InvalidTimecode) || tc.Equals(Timecode.InvalidTimecode ) )
				return Timecode.InvalidTimecode;
				
			// A sum beyond one day wraps through the hour limit in SetFields.
			int nFlds = this.GetTicks( this.m_tc ) + this.GetTicks( tc.Tc );
			Timecode timecodeTemp = new Timecode ( );
			timecodeTemp.SetFields( nFlds, this.FPS);
			return timecodeTemp;
		}

		/// <summary>
		/// Takes the passed in timecode and subtracts it from the object timecode.  Creates a 
		/// new timecode object and sets it with the appropriate values by calling
		/// SetFields and returns a copy of it.
		/// </summary>
		public Timecode Subtract ( Timecode tc )
		{
			if ( this.FPS != tc.FPS )
				throw new ArgumentException("FPS values do not match", "tc");

			if ( this.Equals(Timecode.InvalidTimecode) || tc.Equals(Timecode.InvalidTimecode ) )
				return Timecode.InvalidTimecode;
				
			int nFlds = this.GetTicks( this.m_tc ) - this.GetTicks( tc.Tc) ;
			// A negative difference wraps backwards across midnight by adding one full day of
			// ticks.
			if ( nFlds < 0 )
			{
				Timecode newTC = new Timecode();
				if ( this.FieldsPerFrame != tc.FieldsPerFrame )
					throw new ArgumentException("FieldsPerFrame values do not match", "tc");
				newTC.FPS = this.FPS;
				// 24 fits in the 5 hour bits, so this timecode encodes exactly one day for the
				// given rate.
				newTC.HH = FPSSHIFT;
				nFlds = this.GetTicks( newTC.Tc ) + nFlds;
			}
			Timecode timecodeTemp = new Timecode( this.FieldsPerFrame );
			timecodeTemp.SetFields( nFlds, this.FPS);
			return timecodeTemp;
		}

		/// <summary>
		/// Takes the passed in string and converts it into a Timecode and calls the
		/// overloaded version of add and returns the result.
		/// </summary>
		/// <param name="timecodeAddress">String representing a timecode address</param>
		public Timecode Add ( string timecodeAddress )
		{
			Timecode timecodeTemp = new Timecode ( timecodeAddress, this.FPS );
			return this.Add ( timecodeTemp );
		}
		
		/// <summary>
		/// Takes the passed in string and converts it into a Timecode and calls the
		/// overloaded version of subtract and returns the result.
		/// </summary>
		/// <param name="timecodeAddress">String representing a timecode address</param>
		public Timecode Subtract ( string timecodeAddress )
		{
			Timecode timecodeTemp = new Timecode ( timecodeAddress, this.FPS );
			return this.Subtract ( timecodeTemp );
		}
		
		/// <summary>
		/// Compares to see if the internal timecode value of the passed in object is
		/// equal to the Timecode of this object.
		/// </summary>
		public override bool Equals( object obj )
		{
			Timecode tcObj = obj as Timecode;
			if ( tcObj == null )
				return false;
			
			//Checks to see if the timecode values are the same
			if ( this.m_tc != tcObj.m_tc )
				return false;
			
			return true;
		}

		/// <summary>
		/// Calculate and return the Hash Value for this Timecode Object
		/// </summary>
		public override int GetHashCode ()
		{
			return this.m_tc.GetHashCode ();
		}
		#endregion

		#region Static public and protected member functions
		/// <summary>
		/// Converts a string value to one of the following: FPS_50(25), FPS_5994(29.97) or FPS_60(30).
		/// The allowed values for the argument FPSString are "FPS_50","FPS_5994","FPS_60"
		/// </summary>
		/// <param name="FPSString">String value representing one of the allowed options</param>
		/// <returns>The appropriate FPS value correctly associated with the string.  Returns
		/// FPS_UNDEF by default.</returns>
		public static  int FPSFromFPSString(string FPSString )
		{
			int ivalue = FPS_UNDEF; //default

			if ( FPSString != null ) 
			{
				if ( FPSString.Trim() == "FPS_50" ) 
				{
					ivalue = FPS_50;
				} 
				else if ( FPSString.Trim() == "FPS_5994" ) 
				{
					ivalue = FPS_5994;
				} 
				else if ( FPSString.Trim() == "FPS_60" ) 
				{
					ivalue = FPS_60;
				}
			}	
			return ivalue;
		}

		/// <summary>
		/// Converts an integer FPS value into one of the following
		/// string representations: "FPS_50","FPS_5994","FPS_60" or
		/// (default) "FPS_UNDEF"
		/// </summary>
		/// <param name="fps">FPS_50, FPS_5994 or FPS_60</param>
		/// <returns>Returns a string value representing the FPS equivalent</returns>
		public static string FPSStringFromFPS ( int fps )
		{
			string sFPS;
			if ( FPS_50 == fps ) 
			{
				sFPS = "FPS_50";
			} 
			else if ( FPS_5994 == fps ) 
			{
				sFPS = "FPS_5994";
			} 
			else if ( FPS_60 == fps ) 
			{
				sFPS = "FPS_60";
			}
			else
			{
				sFPS = "FPS_UNDEF";
			}
			return sFPS;
		}

		/// <summary>
		/// Given one of the FieldsPerFrame enumerations(FPF_1 or FPF_2), returns the 
		/// value of FieldsPerFrame(ie. 1 or 2).  If the value passed in is neither,
		/// it returns 2 or FPF_2.
		/// </summary>
		/// <param name="value">Either the value FPF_1 or FPF_2</param>
		/// <returns>Integer value representing the fields per frame</returns>
		public static int GetFieldsPerFrame ( FieldsPerFrameEnum value )
		{
			int nFieldsPerFrame = 2;
			switch ( value )
			{
				case FieldsPerFrameEnum.FPF_1:
					nFieldsPerFrame = 1;
					break;
				case FieldsPerFrameEnum.FPF_2:
					nFieldsPerFrame = 2;
					break;
			}
			return nFieldsPerFrame;
		}
		#endregion

		#region Private and protected member functions
		/// <summary>
		/// GetTicks returns the number of ticks(fields) that have passed since
		/// the beginning of the current day.  Input is tc integer value and 
		/// the FPS value returns tc type and ticks.
		/// </summary>
		/// <param name="tc">The timecode address or tc value</param>
		/// <returns>Returns an integer representation of the number of ticks(fields)
		/// that have passed since the beginning of the current day</returns>
		private int GetTicks( int tc )
		{
			// This checks the argument, not the instance's own value. An invalid tc returns 0.
			if ( tc >= 0 )  
			{
				Timecode timecodeTemp = new Timecode( this.FieldsPerFrame );
				timecodeTemp.Tc = tc;
				int nTicks = 0;
				int HH, MM, SS, FL, FPS;
				HH  = timecodeTemp.HH;
				MM  = timecodeTemp.MM;
				SS  = timecodeTemp.SS;
				FL  = timecodeTemp.FLD;
				FPS = timecodeTemp.FPS;

				int fieldsPerSecond;
				switch ( FPS )
				{
					case FPS_50:
						fieldsPerSecond = 50;
						break;
					case FPS_5994:
						fieldsPerSecond = 60;
						break;
					case FPS_60:
						fieldsPerSecond = 60;
						break;
					default:
						fieldsPerSecond = 60;
						break;
				}
				// At 25 fps, 50 fields make a second. Every other rate uses 60.
				nTicks = ( (HH * 60 + MM) * 60 + SS) * fieldsPerSecond + FL;

				if ( FPS == FPS_5994 )
				{
					// Subtracts the 4 dropped fields for each minute not divisible by 10: 54 such
					// minutes per hour, plus those in the current hour. For example, 00:01:00;02
					// gives 3604 - 4 = 3600.
					nTicks -= 4 * ((HH * (60-6)) + (MM - MM / 10)); 
				}
				return nTicks;	// return ticks
			}
			else
				return 0;
		}
		#endregion

		#region overloaded operators

		/// <summary>
		/// Adds two timecodes together
		/// </summary>
		public static Timecode operator+ ( Timecode tc1, Timecode tc2 )
		{
			if ( tc1.FPS != tc2.FPS )
				throw new ArgumentException( "tc1 and tc2's FPS values do not equal" );
			Timecode timecodeResult = new Timecode ( );
			// Rebuilds tc1 from its tick count, then delegates to Add. tc1 itself is not modified.
			timecodeResult.SetFields( tc1.GetFields(), tc1.FPS );

			return timecodeResult.Add( tc2 );
		}

		/// <summary>
		/// Subtracts one Timecode from another
		/// </summary>
		public static Timecode operator- ( Timecode tc1, Timecode tc2 )
		{
			if ( tc1.FPS != tc2.FPS )
				throw new ArgumentException( "FPS values do not match", "tc1" );
			// The operator checks fields-per-frame up front. Subtract checks it only when the
			// result goes negative.
			if ( tc1.FieldsPerFrame != tc2.FieldsPerFrame )
				throw new ArgumentException( "FieldsPerFrame values do not match", "tc1" );
				
			Timecode timecodeResult = new Timecode ( tc1.FieldsPerFrame );
			timecodeResult.SetFields( tc1.GetFields(), tc1.FPS );
			return timecodeResult.Subtract ( tc2 );
		}

		#endregion //overloaded operators
	}
}
