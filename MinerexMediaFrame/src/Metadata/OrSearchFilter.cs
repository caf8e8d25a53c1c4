/*
 * Represents an OR of several search filters as a singly linked chain. Each node holds one
 * filter's fields plus a Next link, which is serialized as a nested "Next" element. Callers build
 * the chain through the static CreateFilter, which copies the given filters into new nodes in
 * their input order. Equality walks the whole chain, so two chains match only when every node and
 * the chain length match.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Serialization.Advanced;

namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// An OrSearchFilter implementation can be passed as a search parameters
    /// in the xml string used to invoke searchMetadata on the web services.
    /// A OrSearchFilter implementation represents a single OR HQL phrase.
    /// </summary>
    [Serializable]
    [XmlType("OrSearchFilter")]
    public class OrSearchFilter : SearchFilter
    {
        private OrSearchFilter next;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild nodes when reading the
        /// XML.
        /// </summary>
        public OrSearchFilter()
        {
        }

        private OrSearchFilter(string tableName, string name, SearchFilter.ComparisonOperator operand, object comparisonValue, bool invertFilter, SearchFilter.SearchFilterType filterType, OrSearchFilter nextFilter)
            : base(tableName, name, operand, comparisonValue, invertFilter, filterType)
        {
            this.next = nextFilter;
        }

        /// <summary>
        /// Copies the fields of any SearchFilter into a new node, so plain filters become chain
        /// nodes without being changed themselves.
        /// </summary>
        private OrSearchFilter(SearchFilter filter, OrSearchFilter nextFilter)
            : base(filter.TableName, filter.Name, filter.Operand, filter.ComparisonValue, filter.InvertFilter, filter.FilterType)
        {
            this.next = nextFilter;
        }

        /// <summary>
        /// Get next OrSearchFilter which is in the chain of OrSearchFilters
        /// and is OR'd with this one
        /// </summary>
        [XmlElement("Next")]
        public OrSearchFilter Next
        {
            get { return next; }
            set { next = value; }
        }

        /// <summary>
        /// Consumes the list: each call removes the head and recurses on the rest, so [a, b, c]
        /// becomes a→b→c with c.Next null, and the list is left holding only c.
        /// </summary>
        protected static OrSearchFilter CreateFilter(List<SearchFilter> filters)
        {
            if (filters.Count == 1)
            {
                return new OrSearchFilter(filters[0], null);
            }
            else if (filters.Count > 1)
            {
                SearchFilter myFilter = filters[0];
                filters.RemoveAt(0);
                return new OrSearchFilter(myFilter, CreateFilter(filters));
            }

            // Reached only when the list is empty.
            throw new ArgumentException("Filter array must contain at least one filter", "filters");
        }

        public static OrSearchFilter CreateFilter(SearchFilter[] filters)
        {
            // Copying into a new list keeps the caller's array intact, since the list overload
            // removes elements.
            List<SearchFilter> filterList = new List<SearchFilter>(filters);
            return CreateFilter(filterList);
        }

        public override bool Equals(object obj)
        {
            OrSearchFilter f = obj as OrSearchFilter;
            if (f == null) { return false; }

            if (!f.comparisonValue.Equals(this.comparisonValue) ||
                 f.filterType != this.filterType ||
                 f.invertFilter != this.invertFilter ||
                 !f.identifier.Equals(this.identifier) ||
                 !f.myOperator.Equals(this.myOperator))
            {
                    return false;
            }

            // Both Next links null ends the comparison; otherwise the rest of the chain is
            // compared recursively.
            if (f.next == null)
            {
                if (this.next != null)
                {
                    return false;
                }
            }
            else if (!f.next.Equals(this.next))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
