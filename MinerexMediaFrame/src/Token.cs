using System;

namespace Minerex.MediaFrame
{
	/// <summary>
	/// The base token implementation class.
	/// </summary>
	[
	SerializableAttribute(),
	System.Xml.Serialization.XmlType("Token")
	]
	public class Token
	{
    #region Members
  	/// <summary>
  	/// Equality, hashing and both string forms come from this Guid only.
  	/// </summary>
  	private Guid guid;
    #endregion //Members
    #region Constructors
		/// <summary>
		/// Initializes a new instance of the token class.
		/// </summary>
		/// <param name="guid">The guid.</param>
		public Token( Guid guid )
		{
			this.guid = guid;
		}

		/// <summary>
		/// Initializes a new instance of the token class.
		/// </summary>
		/// <param name="t">The system.string guid.</param>
		public Token( string t )
		{
			// No explicit null check here: new Guid(null) throws ArgumentNullException itself, and
			// malformed text throws FormatException.
			this.guid = new Guid ( t );
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Token"/> class.
		/// </summary>
		public Token()
		{
			// XmlSerializer uses this constructor, then XmlGuid replaces the random value with the
			// one from the Guid attribute.
			this.guid = System.Guid.NewGuid();
		}
    #endregion //Constructors
    #region Properties
		/// <summary>
		/// Gets or sets the Guid.
		/// </summary>
		/// <value>The GUID.</value>
		[
		System.Xml.Serialization.XmlIgnore()
		]
		public Guid GUID 
		{
			get 
			{
				return guid;
			} //get
			// Changing the Guid changes GetHashCode, so do not reassign it while the token is a
			// key in a hash collection.
			set 
			{
				guid = value;
			} //set
		} //property GUID
		
		/// <summary>
		/// Gets or sets the XML GUID.
		/// </summary>
		/// <value>The XML GUID.</value>
		[
		System.Xml.Serialization.XmlAttribute("Guid")
		]
		public string XmlGuid 
		{
			// This string property is what XmlSerializer writes and reads as the Guid attribute.
			// GUID itself is excluded from XML.
			get 
			{
				return guid.ToString();
			} //get
			set
			{
				// Text that is not a GUID throws FormatException here. XmlSerializer reports that
				// as an InvalidOperationException, and the token is not deserialized.
				guid = new Guid ( value );
			} //set
		} //property XmlGuid
    #endregion //Properties
    #region Methods
		/// <summary>
		/// Converts this instance of Token to a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString( )
		{
			return guid.ToString();
		} // ToString()
		/// <summary>
		/// Gets a hash about the token.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Equal Guids give the same string and therefore the same hash, matching Equals.
			return this.ToString().GetHashCode();
		}
		/// <summary>
		/// Compares equivalence with another object
		/// </summary>
		/// <param name="obj">Object to compare to</param>
		/// <returns>True if objects are equivalent</returns>
		public override bool Equals(object obj)
		{
			Token token = obj as Token;
			if(token == null)
				return false;	//Not comparable
			// Binds to the static Equals(Token, Token) below as the more specific overload.
			return Equals(this,token);
		}
		/// <summary>
		/// Compares equivalence with another token
		/// </summary>
		/// <param name="t">Token to compare to</param>
		/// <returns>True if guids are equivalent</returns>
		public bool Equals(Token t)
		{
			return Equals(this,t);
		}
		/// <summary>
		/// Returns true if the underlying guids of both tokens are the same
		/// </summary>
		/// <param name="a">first token</param>
		/// <param name="b">second token</param>
		/// <returns>True if the tokens are equivalent</returns>
		public static bool Equals(Token a, Token b)
		{
			if (((object)a == null) && ((object)b == null))	//Both null = null
				return true;
			if ((object)a == null)	//One null is not a match
				return false;
			if ((object)b == null)	//One null is not a match
				return false;
			return a.GUID == b.GUID;
		}
    #endregion //Methods
    #region Operators
		/// <summary>
		/// Compares equivalence between two guids
		/// </summary>
		/// <param name="a">first guid</param>
		/// <param name="b">first guid</param>
		/// <returns></returns>
		public static bool operator== (Token a, Token b)
		{
			// The object casts avoid calling this operator recursively when testing for null.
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
		public static bool operator!= (Token a, Token b)
		{
			// Defined through == so the two operators always agree.
			return (!(a==b));
		}
	}

    #endregion //Operators
}
