using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Asset
{
	/// <summary>
	/// The exploration token represents an object that allows the admin to navigate asset collections
	/// </summary>
	[
	SerializableAttribute(), 
	System.Xml.Serialization.XmlType("ExploreToken")
	]
	public class ExploreToken : Token
	{
    #region Constructors
		/// <summary>
		/// Initializes a new instance of the ExploreToken class.
		/// </summary>
		/// <param name="token">The Guid.</param>
		public ExploreToken( Guid token ) : base ( token )
		{
		}
		/// <summary>
		/// Initializes a new instance of the exploration token class.
		/// </summary>
		/// <param name="t">The unparsed guid.</param>
		public ExploreToken( string t ) : base ( t )
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ExploreToken"/> class.
		/// </summary>
		public ExploreToken() : base( System.Guid.NewGuid() )
		{
		}
    #endregion //Constructors
    #region Methods
		/// <summary>
		/// Converts this instance of ExploreToken to a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString( )
		{
			// Same text as Token.ToString, so an ExploreToken and a Token with the same Guid hash
			// alike.
			return this.GUID.ToString();
		} // ToString()
		/// <summary>
		/// Gets the hashcode.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}
		/// <summary>
		/// equals implementation.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Only another ExploreToken can compare equal here. A plain Token with the same Guid
			// gives false.
			ExploreToken et = obj as ExploreToken;
			if(et == null)
				return false;	//Not comparable
			return Equals(this,et);
		}
		/// <summary>
		/// Determines whether the specified token is equal.
		/// </summary>
		/// <param name="t">The token.</param>
		/// <returns>
		/// 	<c>true</c> if the specified token is equal; otherwise, <c>false</c>.
		/// </returns>
		public bool Equals(ExploreToken t)
		{
			return Equals(this,t);
		}
		/// <summary>
		/// Determines whether the specified et1 is equal.
		/// </summary>
		/// <param name="a">The a.</param>
		/// <param name="b">The b.</param>
		/// <returns>
		/// 	<c>true</c> if the specified et1 is equal; otherwise, <c>false</c>.
		/// </returns>
		public static bool Equals(ExploreToken a, ExploreToken b)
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
		/// Equalities the specified a.
		/// </summary>
		/// <param name="a">The a.</param>
		/// <param name="b">The b.</param>
		/// <returns></returns>
		public static bool operator== (ExploreToken a, ExploreToken b)
		{
			// Operators are picked by static type. When either operand is typed as Token, Token's
			// operator runs instead of this one.
			if (((object)a == null) && ((object)b == null))	//Both null = null
				return true;
			if ((object)a == null)	//One null is not a match
				return false;
			if ((object)b == null)	//One null is not a match
				return false;
			// The null checks above use object casts, so this call cannot recurse into the
			// operator.
			return Equals(a,b);
		}
		/// <summary>
		/// Differneces the specified a.
		/// </summary>
		/// <param name="a">The a.</param>
		/// <param name="b">The b.</param>
		/// <returns></returns>
		public static bool operator!= (ExploreToken a, ExploreToken b)
		{
			return (!(a==b));
		}
    #endregion //Operators
	}
}
