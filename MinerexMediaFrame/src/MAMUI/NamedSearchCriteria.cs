/*
 * Pairs a name with a search criteria object; both are set once in the constructor and exposed
 * read-only, and the criteria reference is stored as given.
 */
using System;

using Minerex.MediaFrame;
using Minerex.MediaFrame.Metadata;

using Minerex.MediaFrame.MAMUI;

namespace Minerex.MediaFrame.MAMUI
{
	#region NamedSearchCriteria
	[Serializable]
	public class NamedSearchCriteria
	{
		private string				m_SearchCriteriaName;
		private SearchCriteriaBase	m_SearchCriteria;

		public NamedSearchCriteria( string searchCriteriaName, SearchCriteriaBase searchCriteria )
		{
			m_SearchCriteriaName = searchCriteriaName;
			m_SearchCriteria     = searchCriteria;
		}

		public string Name
		{
			get{ return m_SearchCriteriaName; }
		}

		public SearchCriteriaBase SearchCriteria
		{
			get{ return m_SearchCriteria; }
		}
	}
	#endregion
}
