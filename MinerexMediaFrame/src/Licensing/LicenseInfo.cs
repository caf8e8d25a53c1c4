using System;

namespace Minerex.MediaFrame.Licensing
{
	/// <summary>
	/// - description:
	///		A data structure to define license information for each line in<BR>
	///		license key file or server license pak report.</BR>
	/// </summary>
	[Serializable]
	public class LicenseInfo
	{
		/// <summary>
		/// A license class group, see BSFC section 8.6.
		/// </summary>
		public enum LcClass
		{
			DontCare = 0,
			Normal = 1,
			Evaluation = 2,
			Backup = 3,
			Emergency = 4,
		}

		/// <summary>
		/// A license type, see BSFC section 8.6.
		/// </summary>
		public enum LcType
		{
			DontCare = 0,
			Floating = 1,
			NodeLocked = 2,
		}

		/// <summary>
		/// <calls>none</calls>
		/// </summary>
		public static LicenseInfo.LcClass GetLicenseClass ( uint licenseClass )
		{
			// Maps a raw numeric class to the enum. Any value outside 0 to 4 becomes DontCare
			// rather than throwing.
			switch (licenseClass)
			{
				case 0:
					return LicenseInfo.LcClass.DontCare;
				case 1:
					return LicenseInfo.LcClass.Normal;
				case 2:
					return LicenseInfo.LcClass.Evaluation;
				case 3:
					return LicenseInfo.LcClass.Backup;
				case 4:
					return LicenseInfo.LcClass.Emergency;
				default:
					return LicenseInfo.LcClass.DontCare;
			}
		}

		/// <summary>
		/// <calls>none</calls>
		/// </summary>
		public static LicenseInfo.LcType GetLicenseType ( uint licenseType )
		{
			// Any value outside 0 to 2 becomes DontCare.
			switch (licenseType)
			{
				case 0:
					return LicenseInfo.LcType.DontCare;
				case 1:
					return LicenseInfo.LcType.Floating;
				case 2:
					return LicenseInfo.LcType.NodeLocked;
				default:
					return LicenseInfo.LcType.DontCare;
			}
		}

		///	<summary>
		/// Properties for LicenseInfo class
		///	</summary>
		public string LicenseKeyName
		{
			get
			{
				return m_licenseKeyName;
			}
			// Every setter on this class throws. Values can only be supplied through the
			// constructor, so an instance never changes after it is built.
			set
			{
				// Since it is only exposed for XML serialization, no need for a post
				// set accessor.  
				throw new Exception( "Set Accessor is provided only for XML serialization" );
			}

		}

		/// <summary>
		/// Returns the remaining count passed to the constructor, not a value computed from Total.
		/// </summary>
		public int Availability
		{
			get
			{
				return m_numRemaining;
			}
			set
			{
				// Since it is only exposed for XML serialization, no need for a post
				// set accessor.  
				throw new Exception( "Set Accessor is provided only for XML serialization" );
			}
		}

		public int Total
		{
			get
			{
				return m_totalLicenses;
			}
			set
			{
				// Since it is only exposed for XML serialization, no need for a post
				// set accessor.  
				throw new Exception( "Set Accessor is provided only for XML serialization" );
			}
		}

		public string Status
		{
			get
			{
				return m_status;
			}
			set
			{
				// Since it is only exposed for XML serialization, no need for a post
				// set accessor.  
				throw new Exception( "Set Accessor is provided only for XML serialization" );
			}
		}

		public LcType LicenseType
		{
			get
			{
				return m_licenseType;
			}
			set
			{
				// Since it is only exposed for XML serialization, no need for a post
				// set accessor.  
				throw new Exception( "Set Accessor is provided only for XML serialization" );
			}
		}

		public LcClass LicenseClass
		{
			get
			{
				return m_licenseClass;
			}
			set
			{
				// Since it is only exposed for XML serialization, no need for a post
				// set accessor.  
				throw new Exception( "Set Accessor is provided only for XML serialization" );
			}
		}

		public Guid LicenseId
		{
			get
			{
				return m_licenseId;
			}
			set
			{
				// Since it is only exposed for XML serialization, no need for a post
				// set accessor.  
				throw new Exception( "Set Accessor is provided only for XML serialization" );
			}
		}

		public bool IsRole
		{
			get
			{
				return m_isRole;
			}
			set
			{
				// Since it is only exposed for XML serialization, no need for a post
				// set accessor.  
				throw new Exception( "Set Accessor is provided only for XML serialization" );
			}
		}

		/// <summary>
		/// Constructor for LicenseInfo class
		/// </summary>
		/// <param name="licenseKeyName">Hardware key type number</param>
		/// <param name="numRemaining">Remaining licenses</param>
		/// <param name="totalLicenses">Total licenses</param>
		/// <param name="status">If the license is unlimited or if at least one</param>
		///		license is present present
		/// <param name="licenseType">Floating or node locked license</param>
		/// <param name="licenseClass">Normal, Evaluation, or Emergency license</param>
		/// <param name="licenseId">License GUID</param>
		/// <param name="isRole">True if the license info describes a Role, False if 
		///		a Service.</param>
		public LicenseInfo ( string licenseKeyName, int numRemaining, int totalLicenses, 
							 string status, LcType licenseType, LcClass licenseClass,
							 Guid licenseId, bool isRole )
		{
			// The constructor is the only place the fields are assigned. Nothing checks that
			// numRemaining stays within totalLicenses.
			m_licenseKeyName = licenseKeyName;
			m_numRemaining   = numRemaining;
			m_totalLicenses  = totalLicenses;
			m_status			= status;
			m_licenseType    = licenseType;
			m_licenseClass   = licenseClass;
			m_licenseId		= licenseId;
			m_isRole			= isRole;
		}
		
		/// <summary>
		/// To support serialization, the default constructor has to be included.
		/// Properties are available to use to set each field.
		/// </summary>
		private LicenseInfo () : this ( null, 0, 0, null, LcType.DontCare, LcClass.DontCare, new Guid (), false)
		{
		}

		///	<summary>
		/// Member data for the LicenseInfo class
		///	</summary>
		private string  m_licenseKeyName;
		private int     m_numRemaining;
		private int     m_totalLicenses;
		private string	m_status;
		private LcType  m_licenseType;
		private LcClass m_licenseClass;
		private Guid	m_licenseId;
		private bool	m_isRole;
	}
}
