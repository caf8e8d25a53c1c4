/*
 * Extends the shared extended search criteria with a name, so a stored search can be told apart
 * and shown by that name. The named constructor passes every other value to the base constructor
 * and keeps only the name here.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
	[Serializable]
	public class SavedSearchCriteria : Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.ExtendedSearchCriteria
	{
        private string m_name;

        /// <summary>
        /// Leaves the name null; serializers that build an empty object and then set properties
        /// need this constructor.
        /// </summary>
        public SavedSearchCriteria()
        {
        }

        public SavedSearchCriteria(
            string name,
            Minerex.MediaFrame.Metadata.SearchCriteria searchCriteria,
            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices.QueryProviderType queryProviderType,
            URI providerURI,
            string[] searchedAreasList,
            string assetName
        ) : base(searchCriteria, queryProviderType, providerURI, searchedAreasList, assetName)
        {
            m_name = name;
        }

		public string SavedSearchName
		{
			get { return m_name; }
			set { m_name = value; }
		}
	}
}
