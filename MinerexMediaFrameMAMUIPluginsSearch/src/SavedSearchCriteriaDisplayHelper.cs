/*
 * Adds canned, global and default flags to a named saved search for display. ToString returns the
 * saved search name, so anything that renders an item through ToString shows that name.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
	[Serializable()]
    public class SavedSearchCriteriaDisplayHelper : SavedSearchCriteria
	{
	    private bool m_bGlobal;
		private bool m_bDefault;
		private bool m_bCanned;

		#region properties

		public bool Canned
		{
			get {return m_bCanned;}
			set { m_bCanned = value;}
		}

		public bool Global
		{
			get { return m_bGlobal;	}
			set	{ m_bGlobal = value; }
		}

		public bool Default
		{
			get {return m_bDefault;}
			set {m_bDefault = value;}
		}

		#endregion

        /// <summary>
        /// Sets all three flags to false explicitly, which also matches their default values.
        /// </summary>
        public SavedSearchCriteriaDisplayHelper()
        {
            m_bGlobal = false;
            m_bDefault = false;
            m_bCanned = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SavedSearchCriteriaDisplayHelper(SavedSearchCriteria ssc,
            bool bGlobal,
            bool bDefault
        )
            :
            base(ssc.SavedSearchName, ssc.SearchCriteria, ssc.QueryProviderType,
            ssc.QueryProviderURI, ssc.SearchedAreasList, ssc.AssetName)
        {
            // The base call above reads every member of ssc before this body runs, so ssc must not
            // be null; Canned starts false here whatever the caller passes.
            m_bGlobal = bGlobal;
            m_bDefault = bDefault;
            m_bCanned = false;
        }

        /// <summary>
        /// Returns null when no name was set, so callers that render the text should allow for
        /// that.
        /// </summary>
        public override string ToString()
        {
            return SavedSearchName;
        }
    }
}
