/*
 * Lets search filters pass through XML serialization by swapping each DateTimeSpecification
 * comparison value for a fresh Guid and keeping the Guid and spec together in a side list, then
 * swapping them back after reading. SerializableSearchFilterDescriptor does this for a filter
 * descriptor, SerializableSavedSearch for the filters of a saved search. In each, a packed flag
 * records which form the filters hold: the serialized property packs on read, the XmlIgnore
 * property unpacks on read, and Dispose restores the time specs.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    /// <summary>
    /// A single time spec, associated with a guid
    /// </summary>
    [Serializable]
    public class GuidDateTimeSpecPair
    {
        /// <summary>
        /// Key that stands in for the time spec as a filter comparison value while filters are
        /// packed.
        /// </summary>
        Guid guid;
        DateTimeSpecification dateTime;

        public GuidDateTimeSpecPair()
        {
            guid = Guid.Empty;
            // Gives a non-null spec so a deserializer can fill an empty pair.
            dateTime = new DateTimeSpecification();
        }

        public GuidDateTimeSpecPair(Guid guid, DateTimeSpecification spec)
        {
            this.guid = guid;
            dateTime = spec;
        }

        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public DateTimeSpecification DateTimeSpec
        {
            get { return dateTime; }
            set { dateTime = value; }
        }
    }

    /// <summary>
    /// The serializable version of a search filter descriptor.
    /// When packed, specific comparison values that cause serialization
    /// issues are replaced by a guid value, and are then unpacked
    /// after deserialization. This way, they remain serializable.
    /// </summary>
    [Serializable]
    public class SerializableSearchFilterDescriptor : IDisposable
    {
        /// <summary>
        /// Pairs created by Pack; while packed, this list is the only place the time specs live, so
        /// it must be serialized along with the descriptor.
        /// </summary>
        private List<GuidDateTimeSpecPair> timeSpecs;
        private SearchFilterDescriptor searchFilterDescriptor;
        /// <summary>
        /// True when comparison values hold Guids instead of time specs.
        /// </summary>
        private bool packed;

        public SerializableSearchFilterDescriptor()
        {
            //provide for serialization
            timeSpecs = new List<GuidDateTimeSpecPair>();
            searchFilterDescriptor = null;
        }

        /// <summary>
        /// The search filter descriptor provided to the serialization engine.
        /// </summary>
        public SearchFilterDescriptor SearchFilterDescriptor
        {
            get
            {
                // Packing first means the serializer sees Guids; the returned descriptor is the
                // stored object itself, so its filters stay packed until Unpack runs.
                if (!packed) Pack();
                return searchFilterDescriptor;
            }
            set
            {
                // A value set here is taken as already packed, as after deserialization, so Unpack
                // can only restore it once DateTimeSpecs has supplied the matching pairs.
                packed = true;
                searchFilterDescriptor = value;
            }
        }

        /// <summary>
        /// The initialized search filter descriptor. Note that only
        /// time spec comparison values are replaced by a guid for serialization
        /// purposes at this time, and that this search filter must not be stored.
        /// </summary>
        [XmlIgnore()]
        public SearchFilterDescriptor UnpackedSearchFilters
        {
            get
            {
                // Restores time specs in place on the stored descriptor; a later read of
                // SearchFilterDescriptor then packs again with new Guids and appends new pairs.
                Unpack();
                return searchFilterDescriptor;
            }
            set
            {
                //since we expect this to be an unpacked search filter,
                // a temporary search filter descriptor will be created
                // and then packed into the seriliazable object

                List<SearchFilter> filters = new List<SearchFilter>();
                // A null coalesced list becomes an empty one, since the List constructor throws on
                // null.
                List<string> coalescedFieldNames = new List<string>(value.CoalescedFieldNameList ?? new string[0]);
                SearchFilter tempFilter;
                // Copying each filter means Pack rewrites comparison values on the copies, not on
                // the caller's filters.
                foreach (SearchFilter sf in value.SearchFilters)
                {
                    tempFilter = new SearchFilter();
                    tempFilter.ComparisonValue = sf.ComparisonValue;
                    tempFilter.FieldIdentifier = sf.FieldIdentifier;
                    tempFilter.FilterType = sf.FilterType;
                    tempFilter.InvertFilter = sf.InvertFilter;
                    tempFilter.Name = sf.Name;
                    tempFilter.Operand = sf.Operand;
                    tempFilter.TableName = sf.TableName;
                    tempFilter.TypedValue = sf.TypedValue;
                    filters.Add(tempFilter);
                }
                searchFilterDescriptor = new SearchFilterDescriptor(
                    value.Provider, filters.ToArray(), value.LocalizedName, coalescedFieldNames.ToArray());
                // Pack returns at once if packed is already set; otherwise the copies now hold
                // Guids.
                Pack();
            }
        }

        public GuidDateTimeSpecPair[] DateTimeSpecs
        {
            get
            {
                // Returns a new array, so changes to it leave the list alone; the setter copies
                // into a new list and throws on null.
                return timeSpecs.ToArray();
            }
            set
            {
                timeSpecs = new List<GuidDateTimeSpecPair>(value);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposing an unpacked object causes the original timespec to be restored
        /// </summary>
        public void Dispose()
        {
            // Puts the time specs back into the stored filters so objects handed out earlier see
            // their original values.
            if (packed) Unpack();
        }

        #endregion

        private void Pack()
        {
            if (packed) return;

            // Each time spec gets its own Guid; two time spec filters yield two pairs with
            // distinct keys.
            foreach(SearchFilter filter in searchFilterDescriptor.SearchFilters)
            {
                if (filter.ComparisonValue is DateTimeSpecification)
                {
                    Guid guid = Guid.NewGuid();
                    DateTimeSpecification dateTime = filter.ComparisonValue as DateTimeSpecification;
                    timeSpecs.Add(new GuidDateTimeSpecPair(guid,dateTime));
                    filter.ComparisonValue = guid;
                }
            }

            packed = true;
        }

        private void Unpack()
        {
            if (!packed) return;

            foreach (SearchFilter filter in searchFilterDescriptor.SearchFilters)
            {
                // A Guid matching no pair stays a Guid; the inner loop stops at the first match.
                if (filter.ComparisonValue is Guid)
                {
                    foreach (GuidDateTimeSpecPair pair in timeSpecs)
                    {
                        if ((Guid)filter.ComparisonValue == pair.Guid)
                        {
                            filter.ComparisonValue = pair.DateTimeSpec;
                            break;
                        }
                    }
                }
            }

            packed = false;
        }
    }

    /// <summary>
    /// Serializable search criteria,
    /// </summary>
    [Serializable]
    public class SerializableSavedSearch : IDisposable
    {
        /// <summary>
        /// Same role as in SerializableSearchFilterDescriptor: the Guid and time spec pairs made by
        /// Pack.
        /// </summary>
        private List<GuidDateTimeSpecPair> timeSpecs;
        private SavedSearchCriteriaDisplayHelper savedSearchCriteria;
        private bool packed;

        public SerializableSavedSearch()
        {
            //provide for serialization
            timeSpecs = new List<GuidDateTimeSpecPair>();
            savedSearchCriteria = null;
        }

        public SavedSearchCriteriaDisplayHelper SavedSearchCriteria
        {
            get
            {
                if (!packed) Pack();
                return savedSearchCriteria;
            }
            set
            {
                // Taken as already packed, as after deserialization.
                packed = true;
                savedSearchCriteria = value;
            }
        }

        [XmlIgnore()]
        public SavedSearchCriteriaDisplayHelper UnpackedSavedSearchCriteria
        {
            get
            {
                // Checks packed here because Unpack itself does not.
                if (packed) Unpack();
                return savedSearchCriteria;
            }
            set
            {
                // The caller's object is kept directly, so Pack rewrites that object's filters in
                // place.
                savedSearchCriteria = value;
                // Pack has no packed check here, so each call appends a pair for every time spec
                // filter it finds.
                Pack();
            }
        }

        public GuidDateTimeSpecPair[] DateTimeSpecs
        {
            get
            {
                return timeSpecs.ToArray();
            }
            set
            {
                timeSpecs = new List<GuidDateTimeSpecPair>(value);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposing an unpacked object causes the original timespec to be restored
        /// </summary>
        public void Dispose()
        {
            if (packed) Unpack();
        }

        #endregion

        private void Pack()
        {
            // Requires savedSearchCriteria and its SearchCriteria to be non-null, because the loop
            // dereferences both.
            foreach (SearchFilter filter in savedSearchCriteria.SearchCriteria.Filters)
            {
                if (filter.ComparisonValue is DateTimeSpecification)
                {
                    Guid guid = Guid.NewGuid();
                    DateTimeSpecification dateTime = filter.ComparisonValue as DateTimeSpecification;
                    timeSpecs.Add(new GuidDateTimeSpecPair(guid, dateTime));
                    filter.ComparisonValue = guid;
                }
            }

            packed = true;
        }

        private void Unpack()
        {
            // The cast to object compares references and skips any equality operator on the
            // criteria type; with no criteria the method returns and packed keeps its value.
            if ((object)savedSearchCriteria.SearchCriteria == null) return;

            foreach (SearchFilter filter in savedSearchCriteria.SearchCriteria.Filters)
            {
                // Guids with no matching pair are left in place.
                if (filter.ComparisonValue is Guid)
                {
                    foreach (GuidDateTimeSpecPair pair in timeSpecs)
                    {
                        if ((Guid)filter.ComparisonValue == pair.Guid)
                        {
                            filter.ComparisonValue = pair.DateTimeSpec;
                            break;
                        }
                    }
                }
            }

            // Lets the SavedSearchCriteria getter pack again on its next read.
            packed = false;
        }
    }

}
