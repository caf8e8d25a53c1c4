using System;

namespace Minerex.MediaFrame
{
	/// <summary>
	/// The URN type to represent a unique resource name.
	/// </summary>
	[
	SerializableAttribute(), 
	System.Xml.Serialization.XmlType("URN")
	]
	public class URN
	{
    #region Members
   	/// <summary>
   	/// The whole identity of a URN. Equality, hashing and the text form all come from this Guid
   	/// alone.
   	/// </summary>
   	private Guid id;
    #endregion //Members
    #region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="URN"/> class.
		/// </summary>
		/// <param name="s">The system.string.</param>
		/// <exception cref="System.ArgumentNullException"> if s is null</exception>
		public URN( string s )
		{
			// Rejected up front so the exception names parameter s. Any other text that is not a
			// GUID fails in the Guid constructor below.
			if ( s == null )
				throw new ArgumentNullException( "s" );

			// Guid(string) throws FormatException unless the text is a GUID form, such as 32 hex
			// digits with or without hyphens and braces. Letter case does not matter.
			id = new Guid( s );
		}

		/// <summary>
		/// Initializes a new instance of the URN class.
		/// </summary>
		/// <param name="id">guid to create.</param>
		public URN( System.Guid id )
		{
			this.id = id;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="URN"/> class.
		/// </summary>
		public URN()
		{
			// XmlSerializer calls this constructor and then sets ID from the Guid attribute. The
			// random value survives only when that attribute is absent.
			id = Guid.NewGuid();
		}
    #endregion //Constructors
    #region Properties
		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		/// <value>The ID.</value>
		[
		System.Xml.Serialization.XmlAttribute("Guid")
		]
		public Guid ID
		{
			get
			{
				return id;
			}

			// Changing ID changes GetHashCode, so do not reassign it while the instance is a key
			// in a hash table or dictionary.
			set
			{
				id = value;
			}
		} //property ID
    #endregion //Properties
    #region Methods	
		/// <summary>
		/// Converts this instance of the URN to a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString( )
		{
			// Guid.ToString() gives the lowercase hyphenated form, so equal IDs always give equal
			// strings.
			return id.ToString();
		} //ToString
		/// <summary>
		/// Converts a system.string into an URN type.
		/// </summary>
		/// <param name="urnString">The urn string.</param>
		/// <returns>The converted URN</returns>
		public static URN Parse( string urnString )
		{
			if ( urnString == null )
				throw new ArgumentNullException( "urnString" );

			return new URN( urnString );
		} //Parse
		/// <summary>
		/// Gets the hashcode of this object.
		/// </summary>
		/// <returns>int</returns>
		public override int GetHashCode()
		{
			// Consistent with Equals: equal IDs give the same string and so the same hash.
			return this.ToString().GetHashCode();
		}
		/// <summary>
		/// Compares equivalence with another object
		/// </summary>
		/// <param name="obj">Object to compare to</param>
		/// <returns>True if objects are equivalent</returns>
		public override bool Equals(object obj)
		{
			URN urn = obj as URN;
			if(urn == null)
				return false;	//Not comparable
			// Binds to the static Equals(URN, URN) below, not to object.Equals, because it is the
			// more specific overload.
			return Equals(this,urn);
		}
		/// <summary>
		/// Compares equivalence with another URN
		/// </summary>
		/// <param name="urn">URN to compare to</param>
		/// <returns>True if guids are equivalent</returns>
		public bool Equals(URN urn)
		{
			return Equals(this,urn);
		}
		/// <summary>
		/// Returns true if the underlying guids of each URN are the same
		/// </summary>
		/// <param name="a">URN to compare to</param>
		/// <param name="b">objet to compare with</param>
		/// <returns>True if URNS and objects are equivalent</returns>
		public static bool Equals(URN a, URN b)
		{
			// Two null references count as equal, matching operator==.
			if (((object)a == null) && ((object)b == null))	//Both null = null
				return true;
			if ((object)a == null)	//One null is not a match
				return false;
			if ((object)b == null)	//One null is not a match
				return false;
			return a.ID == b.ID;
		}
    #endregion //Methods
    #region Operators
		/// <summary>
		/// Compares equivalence between two guids
		/// </summary>
		/// <param name="a">first guid</param>
		/// <param name="b">first guid</param>
		/// <returns></returns>
		public static bool operator== (URN a, URN b)
		{
			// The casts to object force a reference comparison. Without them, a == null would call
			// this operator again and recurse until the stack overflows.
			if (((object)a == null) && ((object)b == null))	//Both null = null
				return true;
			if ((object)a == null)	//One null is not a match
				return false;
			if ((object)b == null)	//One null is not a match
				return false;
			return Equals(a,b);
		}
		/// <summary>
		/// Compares inquivalence between two guids
		/// </summary>
		/// <param name="a">first guid</param>
		/// <param name="b">first guid</param>
		/// <returns></returns>
		public static bool operator!= (URN a, URN b)
		{
			// Defined through == so the two operators can never disagree, including for null.
			return (!(a==b));
		}
    #endregion //Operators
	}
}
