using System;
using System.Collections.Generic;

using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.Search.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    /// <summary>
    /// Contains a search filter, used in the UI.
    /// </summary>
    [Serializable]
    public class SearchFilterDescriptor
    {
        private SearchFilter[] m_searchFilters;
        private string m_localizedName;
        private string [] m_coalescedFieldNameList;
        private string m_provider;

        /// <summary>
        /// Creates a search filter descriptor containg one or more SearchFilter objects all sharing the same name.
        /// </summary>
        /// <param name="provider">The search provider that supports this SearchFilter.</param>
        /// <param name="searchFilters">One or more SearchFilter objects all sharing the same name.</param>
        /// <param name="localizedName">A nice, friendly, localized name.</param>
        public SearchFilterDescriptor(string provider, SearchFilter[] searchFilters, string localizedName, string [] coalescedFieldNameList)
        {
            // verify that they all have the same search field name
            if (!VerifyAllFiltersShareSameName(searchFilters))
            {
                // The check dereferences the array, so a null searchFilters argument throws before
                // this point.
                throw new Exception("Internal Error:  all search filters in a search filter descriptor must share the same name.");
            }
            m_searchFilters = searchFilters;
            m_localizedName = localizedName;
            m_coalescedFieldNameList = coalescedFieldNameList;
            m_provider = provider;
        }

        /// <summary>
        /// Creates a search filter descriptor without any search filters.
        /// </summary>
        /// <param name="provider">The search provider that supports this SearchFilter.</param>
        /// <param name="localizedName">A nice, friendly, localized name.</param>
        public SearchFilterDescriptor(string provider, string localizedName, string [] coalescedFieldNameList)
        {
            // add an empty array of search filters
            m_searchFilters = new SearchFilter[0];
            m_localizedName = localizedName;
            m_coalescedFieldNameList = coalescedFieldNameList;
            m_provider = provider;
        }

        /// <summary>
        /// Creates a completely empty search filter descriptor.  You'll want to fill it in with the
        /// AddSearchFilter method or assign it with the SearchFilters property.
        /// </summary>
        public SearchFilterDescriptor()
        {
            // The filter array and the coalesced name list stay null until assigned. ToString
            // handles both being null; the single-filter MultipleAllowed does not.
            m_searchFilters = null;
            m_localizedName = String.Empty;
            m_coalescedFieldNameList = null;
            m_provider = String.Empty;
        }

        /// <summary>
        /// Returns true if all filters share the same name.
        /// </summary>
        private bool VerifyAllFiltersShareSameName(SearchFilter[] searchFilters)
        {
            // verify that they all have the same search field name
            bool bSuccess = true;
            // An empty array counts as a match, so a descriptor with no filters is valid. A null
            // array is not checked here and fails on Length.
            if (searchFilters.Length > 0)
            {
                string sName = searchFilters[0].Name;
                foreach (SearchFilter searchFilter in searchFilters)
                {
                    if (searchFilter.Name != sName)
                    {
                        bSuccess = false;
                        break;
                    }
                }
            }
            return bSuccess;
        }

		/// <summary>
        /// Adds a new SearchFilter to this SearchFilterDescriptor.  It must have the same search field name as the
        /// other SearchFilters in this descriptor.  If this is the first SearchFilter you're adding, then
        /// it is ok.
		/// </summary>
        /// <param name="searchFilterToAdd">The new SearchFilter to add.</param>
		public void AddSearchFilter(SearchFilter searchFilterToAdd)
		{
            // Builds the candidate array first and assigns it only after the name check. A
            // rejected filter therefore leaves the existing filters unchanged.
            List<SearchFilter> temp = new List<SearchFilter>();
            // The parameterless constructor leaves the array null, so the first add starts from an
            // empty list.
            if (m_searchFilters != null)
                temp.AddRange(m_searchFilters);
            temp.Add(searchFilterToAdd);
            SearchFilter [] newSearchFilters = temp.ToArray();

            if (!VerifyAllFiltersShareSameName(newSearchFilters))
            {
                throw new Exception("Internal Error:  Unable to add search filter; all search filters in a search filter descriptor must share the same name.");
            }
            m_searchFilters = newSearchFilters;
		}

        /// <summary>
        /// Allows you to directly set the array of search filters.  They must all share the same search field name.
        /// </summary>
        public SearchFilter[] SearchFilters
        {
            get { return m_searchFilters; }
            set { m_searchFilters = value; }
        }

        /// <summary>
        /// Allows you to directly set the FieldNameList.
        /// </summary>
        public String[] CoalescedFieldNameList
        {
            get { return m_coalescedFieldNameList; }
            set { m_coalescedFieldNameList = value; }
        }

        /// <summary>
        /// Allows you to directly set the localized name.
        /// </summary>
        public string LocalizedName
        {
            get { return m_localizedName; }
            set { m_localizedName = value; }
        }

        /// <summary>
        /// Allows you to directly set the provider that services this SearchFilter.
        /// </summary>
        public string Provider
        {
            get { return m_provider; }
            set { m_provider = value; }
        }

        /// <summary>
        /// Returns true if the array of SearchFilters appears to be a date range.  
        /// In other words, it returns true if the array has exactly two SearchFilters
        /// the first has the GreaterThanOrEqualTo comparision operator an the second SearchFilter 
        /// contains the LessThan comparison operator, and both
        /// search filters have a ComparisonValue of either a DateTime
        /// or a DateTimeSpecification.
        /// </summary>
        public static bool IsDateRange(SearchFilter[] searchFilters)
        {
            bool bSuccess = false;
            // Null or any length other than 2 is never a date range. The element order matters:
            // the lower bound must come first, the upper bound second.
            if (searchFilters != null)
            {
                // there must be two search filters
                if (searchFilters.Length == 2)
                {
                    // the first search filter must have a field value type of either DateTime or DateTimeSpecification
                    if (searchFilters[0].ComparisonValue.GetType() == typeof(DateTime) || searchFilters[0].ComparisonValue.GetType() == typeof(DateTimeSpecification))
                    {
                        // the first search filter must have a greater than or equal comparison operator
                        if (searchFilters[0].Operand == SearchFilter.ComparisonOperator.GreaterThanOrEqual)
                        {
                            // the second search filter must have a field value type of either DateTime or DateTimeSpecification
                            if (searchFilters[1].ComparisonValue.GetType() == typeof(DateTime) || searchFilters[1].ComparisonValue.GetType() == typeof(DateTimeSpecification))
                            {
                                // the second search filter must have a less than comparison operator
                                if (searchFilters[1].Operand == SearchFilter.ComparisonOperator.LessThan)
                                {
                                    bSuccess = true;
                                }
                            }
                        }
                    }
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// A pretty display name suitable for the SearchResults dialog.
        /// </summary>
        public override string ToString()
        {
            // With no filters, the summary is just the localized name.
            String displayText = m_localizedName;

            if (IsDateRange(m_searchFilters))
            {
                String operand = MAMUISharedResourceManager.GetInstance().GetOperandDescription(SearchFilter.ComparisonOperator.DateRange, typeof(DateTimeSpecification), false, false);
                // Each bound is shown by its own ToString, a DateTimeSpecification or a plain DateTime. The operand
                // text is looked up for the DateRange operator rather than for either filter's own
                // operator, so the summary reads as one range, not two comparisons.
                displayText = displayText + " " + operand + " " + m_searchFilters[0].ComparisonValue.ToString() + " " + Resources.Search_Value_Separator_And + " " + m_searchFilters[1].ComparisonValue.ToString();
            }
            else
            {
                //If the filter compares against a coalesced field, then build a list of the fieldnames rather than the localized text (which must match exactly in the coalesced fields)
                bool bCoalescedField = false;
                if (m_searchFilters != null && m_searchFilters.Length > 0)
                {
                    if (m_coalescedFieldNameList != null)
                    {
                        foreach (String fieldname in m_coalescedFieldNameList)
                        {
                            // Only the first filter's name is checked. All filters in a descriptor
                            // share one name, so that name stands for the whole group.
                            if (fieldname == m_searchFilters[0].Name)
                            {
                                bCoalescedField = true;
                                break;
                            }
                        }
                    }

                    // The operand wording comes from the first filter alone: its operator, value
                    // type and inversion flag. Later filters are assumed to use the same operator.
                    displayText = displayText + " " + MAMUISharedResourceManager.GetInstance().GetOperandDescription(m_searchFilters[0].Operand, m_searchFilters[0].ComparisonValue.GetType(), m_searchFilters[0].InvertFilter, bCoalescedField) + " ";
                    int iLoop = 0;
                    // The separator count is based on the top-level filters only. For example,
                    // with 3 filters the text is "a, b, c". Values reached through an Or chain
                    // increment iLoop too, so a chain can use up commas early.
                    int iMaxCount = m_searchFilters.Length;
                    foreach (SearchFilter sf in m_searchFilters)
                    {
                        SearchFilter currentSearch = sf;
                        // Walks an Or chain through Next until it ends. Each link after the first
                        // is joined with " or ".
                        while (currentSearch != null)
                        {
                            Object comparisonValue = null;
                            // Asset type filters hold a registered type value. The summary shows
                            // its description when a registered descriptor's type renders to the
                            // same string. If several match, the last one wins.
                            if (currentSearch.Name == "URIType")
                            {
                                RegisteredTypeDescriptor[] descriptors = AskService.GetInstance().GetAssetRegisteredTypeDescriptors();
                                foreach (RegisteredTypeDescriptor descriptor in descriptors)
                                {
                                    if (descriptor.RegisteredType.ToString() == currentSearch.ComparisonValue.ToString())
                                    {
                                        comparisonValue = descriptor.Description;
                                    }
                                }
                                // If no descriptor matches, the raw value text is shown, so the
                                // summary never shows an empty entry.
                                if (comparisonValue == null)
                                {
                                    comparisonValue = currentSearch.ComparisonValue.ToString();
                                }
                            }
                            else
                            {
                                comparisonValue = currentSearch.ComparisonValue.ToString();
                            }
                            displayText = displayText + comparisonValue;

                            iLoop++;
                            if (iLoop < iMaxCount)
                                displayText = displayText + ", ";
                            // Only OrSearchFilter carries a successor. Any other filter ends the
                            // inner loop after one value.
                            if (currentSearch is OrSearchFilter)
                            {
                                currentSearch = (currentSearch as OrSearchFilter).Next;
                                if (currentSearch != null)
                                    displayText = displayText + " or ";
                            }
                            else
                                currentSearch = null;
                        }
                    }
                }
            }
            return displayText;
        }

        /// <summary>
        /// Some SearchFilters do not allow multiple values, e.g. date range
        /// search or a drop down list.  This method returns true if this
        /// search filter allows multiple values;  otherwise it returns false.
        /// Static version used in the ConstructSearchFilterDialog.
        /// </summary>
        public static bool MultipleAllowed(SearchFilter sf, string[] listNonMultipleFieldNames)
        {
            bool bMultiples = true;

            // does it have an enumeration associated with it?
            if (sf.ComparisonValue.GetType().IsEnum || sf.ComparisonValue.GetType()==typeof(DateTimeSpecification))
            {
                // then it does NOT allow multiples
                bMultiples = false;
            }
            else
            {
                // search in the name list
                foreach (string fieldName in listNonMultipleFieldNames)
                {
                    if (sf.Name == fieldName)
                    {
                        bMultiples = false;
                        break;
                    }
                }
            }

            return bMultiples;
        }

        /// <summary>
        /// Some SearchFilters do not allow multiple values, e.g. date range
        /// search or a drop down list.  This method returns true if this
        /// search filter allows multiple values;  otherwise it returns false.
        /// Non-static version used in the SearchResultsDialog.
        /// </summary>
        public bool MultipleAllowed(string [] listNonMultipleAllowedNames)
        {
            // Judges the whole descriptor by its first filter. This requires at least one filter.
            return MultipleAllowed(m_searchFilters[0], listNonMultipleAllowedNames);
        }
    }
}
