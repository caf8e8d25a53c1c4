using System;
using Minerex.MediaFrame.Metadata;
using System.Collections.Generic;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    public class ExtendedSearchCriteria
    {
        /// <summary>
        /// One tick is 100 ns, matching DateTime and TimeSpan ticks.
        /// </summary>
        public const int TICKS_PER_SECOND = 10000000;
        
        // contains the search criterion
        private SearchCriteria m_searchCriteria;

        // the type of provider (Database or Device)
        private QueryProviderType m_queryProviderType;

        // uri of the provider that can search this data
        private URI m_providerURI;

        // Name of asset to be searched
        private string m_assetName = string.Empty;

        // the areas that have been seached for the given search criterion
        private List<string> m_searchedAreasList;

        public ExtendedSearchCriteria()
        {
            // The list is never null, but the search criteria and provider URI stay unset until
            // assigned.
            m_searchedAreasList = new List<string>();
        }

        public ExtendedSearchCriteria(
            SearchCriteria searchCriteria,
            QueryProviderType queryProviderType,
            URI providerURI,
            string[] searchedAreasList,
            string assetName)
        {
            m_searchCriteria = searchCriteria;
            m_queryProviderType = queryProviderType;
            m_providerURI = providerURI;
            m_searchedAreasList = new List<string>();
            m_assetName = assetName;
            // A null array leaves the list empty rather than null, so the getter always returns an
            // array.
            if (searchedAreasList != null)
                m_searchedAreasList.AddRange(searchedAreasList);
        }

        public SearchCriteria SearchCriteria
        {
            get { return m_searchCriteria; }
            set { m_searchCriteria = value; }
        }
        public string AssetName
        {
            get { return m_assetName; }
            set { m_assetName = value; }
        }
        public QueryProviderType QueryProviderType
        {
            get { return m_queryProviderType; }
            set { m_queryProviderType = value; }
        }

        public URI QueryProviderURI
        {
            get { return m_providerURI; }
            set { m_providerURI = value; }
        }

        /// <summary>
        /// The getter returns a copy, so changing that array does not affect the stored list. The
        /// setter appends to the existing areas instead of replacing them, and a null value throws
        /// ArgumentNullException from AddRange.
        /// </summary>
        public string[] SearchedAreasList
        {
            get
            {
                return m_searchedAreasList.ToArray();
            }
            set
            {
                m_searchedAreasList.AddRange(value);
            }
        }
        public SearchCriteria GetResolvedSearchCriteria()
        {
            // Builds a new criteria object, so m_searchCriteria and its filter list are not
            // modified. Requires m_searchCriteria to be set, which the parameterless constructor
            // leaves null. AssetName must also be non-null for the Length check below.
            SearchCriteria resolvedSearchCriteria = new SearchCriteria();
            resolvedSearchCriteria.MaxResults = m_searchCriteria.MaxResults;

            // A search criteria filter that restricts the search to the specified asset
            if (this.AssetName.Length != 0)
            {
                SearchFilter filter;
                // Device providers match on a plain "Name" field with no table, while database
                // providers need MetadataTbl and the predefined asset-name field.
                if (this.QueryProviderType == QueryProviderType.Device)
                {
                    filter = new SearchFilter(
                            string.Empty,
                            "Name",
                            SearchFilter.ComparisonOperator.Like,
                            this.AssetName,
                            SearchFilter.SearchFilterType.Metadata);
                }
                else
                {
                    filter = new SearchFilter(
                        "MetadataTbl",
                        CoreMetadata.GetName(PredefinedMetadata.MetadataName),
                        SearchFilter.ComparisonOperator.Like,
                        this.AssetName,
                        SearchFilter.SearchFilterType.Metadata);
                }

                // Add it as a filter
                resolvedSearchCriteria.AddFilter(filter);
            }
            // Add all the terms from the current search criteria to the resolved criteria
            foreach (SearchTerm term in m_searchCriteria.Terms)
            {
                resolvedSearchCriteria.AddTerm(term);
            }

            // For the given filter in the current search criterion resolve to specific dates, 
            // wherever the ComparisonValue is of type DateTimeSpecification
            // Then add it to the resolved search criterion
            foreach (SearchFilter filter in m_searchCriteria.Filters)
            {
                // if the filter has a value of type DateTimeSpecification
                if (filter.ComparisonValue.GetType() == typeof(DateTimeSpecification))
                {
                    // The exact-type check above means subclasses of DateTimeSpecification are not
                    // resolved here. They fall through to the later branches.
                    DateTimeSpecification dtSpec = filter.ComparisonValue as DateTimeSpecification;

                    // if the filter is of type "=" then resolve it to a range
                    if (filter.Operand == SearchFilter.ComparisonOperator.Equal)
                    {
                        // if the date time is of type date or specific date, the resolution will be from specific date to specific date+1 (time will be 12:00:00 AM)
                        // if the time is of type relative range then the resolution will be from past relative(or future realtive) to now in past(or future)
                        if (dtSpec.Type == DateTimeSpecificationType.Today || dtSpec.Type == DateTimeSpecificationType.SpecificDate)
                        {
                            // An Equal on a whole day becomes a half-open range. Example: a
                            // resolved value of 5 March 00:00 gives >= 5 March 00:00 and < 6 March
                            // 00:00, so the next midnight is excluded.
                            resolvedSearchCriteria.AddFilter(new SearchFilter(
                                filter.TableName,
                                filter.Name,
                                SearchFilter.ComparisonOperator.GreaterThanOrEqual,
                                dtSpec.GetResolvedDateTime(),
                                SearchFilter.SearchFilterType.Metadata));
                            resolvedSearchCriteria.AddFilter(new SearchFilter(
                                filter.TableName,
                                filter.Name,
                                SearchFilter.ComparisonOperator.LessThan,
                                dtSpec.GetResolvedDateTime().AddDays(1),
                                SearchFilter.SearchFilterType.Metadata));
                        }
                        else if (dtSpec.Type == DateTimeSpecificationType.FutureRelativeRange ||
                            dtSpec.Type == DateTimeSpecificationType.PastRelativeRange)
                        {
                            // For a past range this bound is "< now" and the next one is ">=
                            // resolved date". For a future range it is ">= now" and "< resolved
                            // date". The window always runs between now and the resolved point.
                            resolvedSearchCriteria.AddFilter(new SearchFilter(
                                filter.TableName,
                                filter.Name,
                                (dtSpec.Type == DateTimeSpecificationType.FutureRelativeRange ?
                                         SearchFilter.ComparisonOperator.GreaterThanOrEqual
                                         : SearchFilter.ComparisonOperator.LessThan),
                                DateTime.Now,
                                SearchFilter.SearchFilterType.Metadata));

                            // This uses the opposite operator to the filter above, so the two
                            // together bound the window on both sides.
                            resolvedSearchCriteria.AddFilter(new SearchFilter(
                                filter.TableName,
                                filter.Name,
                                (dtSpec.Type == DateTimeSpecificationType.FutureRelativeRange ?
                                         SearchFilter.ComparisonOperator.LessThan
                                         : SearchFilter.ComparisonOperator.GreaterThanOrEqual),
                                dtSpec.GetResolvedDateTime(),
                                SearchFilter.SearchFilterType.Metadata));
                        }
                    }
                    // only resolve the value in the DateTimeSpecification,the comparison remains the same as before
                    else
                    {
                        // Only the value is resolved. Less-than, greater-than and similar
                        // operators compare against the concrete date unchanged.
                        resolvedSearchCriteria.AddFilter(new SearchFilter(
                            filter.TableName,
                            filter.Name,
                            filter.Operand,
                            dtSpec.GetResolvedDateTime(),
                            SearchFilter.SearchFilterType.Metadata));
                    }
                }
                // special case for UrnLifetime and ContentDate metadata, we are adding 7 zeros because they are recorded as Ticks/Second
                else if ((filter.FieldIdentifier.Table == "KeywordTbl" && filter.FieldIdentifier.Name == "ContentDate") ||
                        (filter.FieldIdentifier.Table == "URN2URI" && filter.FieldIdentifier.Name == "URNLifeTime"))
                {
                    // Multiply the filter value by ticks per second(10-000-000)
                    long multipliedSecondsValue = ((long)filter.ComparisonValue) * TICKS_PER_SECOND;
                    // The cast unboxes, so ComparisonValue must hold a boxed long; a boxed int or
                    // any other type throws InvalidCastException. Example: 60 seconds becomes
                    // 600,000,000 ticks. The product is unchecked, so values above about
                    // 922,337,203,685 seconds wrap silently.
                    resolvedSearchCriteria.AddFilter(new SearchFilter(
                        filter.TableName,
                        filter.Name,
                        filter.Operand,
                        multipliedSecondsValue,
                        SearchFilter.SearchFilterType.Metadata));
                }
                else
                {
                    // Filters needing no conversion are passed through as the same instance, not
                    // copied.
                    resolvedSearchCriteria.AddFilter(filter);
                }
            }

            return resolvedSearchCriteria;
        }

    }
}
