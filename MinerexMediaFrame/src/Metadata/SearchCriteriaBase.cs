/*
 * Holds a search request as a list of terms, a list of filters and a result cap. The lists are
 * exposed as arrays for XML serialization and as a mutable list or Add methods for code. The array
 * getters return copies, while FilterList, AddFilter and AddTerm change the stored lists. Equality
 * compares the cap and both lists without regard to order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Metadata
{
	[Serializable]
	[XmlType( "SearchCriteriaBase" )]
	[XmlInclude( typeof( OrSearchFilter ) )]
	public class SearchCriteriaBase
	{
		protected List<SearchTerm> terms;
		private List<SearchFilter> filters;

		private int m_maxResults;

		public SearchCriteriaBase()
		{
			// The default cap is 50 results until MaxResults or the XML attribute sets another
			// value.
			m_maxResults = 50;
			filters = new List<SearchFilter>();
			terms = new List<SearchTerm>();
		}

		[XmlIgnore]
		[Obsolete( "A SearchCriteriaBase instance may contain more than one set of search terms.  This property will continue to get the first term, but to be fully compliant callers should get the full list using the SearchCriteriaBase.Terms property and determine all of the search terms and the fields they are being applied to.  The set will also continue to work, but a richer feature set is available by specifying a complete list of SearchTerms using the SearchCriteriaBase.Terms property or adding terms individually." )]
		public string Criteria
		{
			get
			{
				if( terms.Count > 0 )
				{
					return terms[ 0 ].Terms;
				}
				return string.Empty;
			}
			set
			{
				// Setting Criteria replaces every term with one SearchTerm built from the string,
				// so any terms added before are dropped.
				terms = new List<SearchTerm>( 1 );
				terms.Add( new SearchTerm( value ) );
			}
		}

		[XmlElement( "Terms" )]
		public virtual SearchTerm[] Terms
		{
			get { return terms.ToArray(); }
			set
			{
				// A null array becomes an empty list, so AddTerm and the getter keep working after
				// deserialization.
				if( value == null )
				{
					terms = new List<SearchTerm>();
				}
				else
				{
					terms = new List<SearchTerm>( value.Length );
					terms.AddRange( value );
				}
			}
		}

		[XmlElement( "Filters" )]
		public virtual SearchFilter[] Filters
		{
			get { return filters.ToArray(); }
			set
			{
				if( value == null )
				{
					filters = new List<SearchFilter>();
				}
				else
				{
					filters = new List<SearchFilter>( value.Length );
					filters.AddRange( value );
				}
			}
		}

		[XmlIgnore]
		public virtual List<SearchFilter> FilterList
		{
			// Returns the stored list itself, so changes made through it show up in Filters and in
			// Equals.
			get { return filters; }
			set { filters = value; }
		}

		[XmlAttribute( "MaxResults" )]
		public int MaxResults
		{
			get { return m_maxResults; }
			set { m_maxResults = value; }
		}

		public void AddFilter( SearchFilter filter )
		{
			filters.Add( filter );
		}

		public void AddTerm( SearchTerm term )
		{
			terms.Add( term );
		}

		#region Equality

		public override bool Equals( object obj )
		{
			SearchCriteriaBase sc = obj as SearchCriteriaBase;
			if( sc == null )
				return false;

			if( sc.m_maxResults != m_maxResults )
				return false;

			// These null checks cover a list set to null through FilterList; when both lists are
			// null they count as equal.
			if( sc.filters == null )
			{
				if( filters != null )
					return false;
			}
			else
			{
				if( filters == null )
					return false;
				// Equal counts, with each of sc's filters found by List.Contains, make the
				// comparison independent of order: filters [A, B] equal [B, A].
				if( sc.filters.Count != filters.Count )
					return false;
				foreach( SearchFilter f in sc.filters )
				{
					if( !filters.Contains( f ) )
						return false;
				}
			}

			if( sc.terms == null )
			{
				if( terms != null )
					return false;
			}
			else
			{
				if( terms == null )
					return false;
				if( sc.terms.Count != terms.Count )
					return false;
				foreach( SearchTerm t in sc.terms )
				{
					// Contains uses SearchTerm.Equals, so term equality rests on that type's
					// comparison.
					if( !terms.Contains( t ) )
						return false;
				}
			}

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion
	}
}
