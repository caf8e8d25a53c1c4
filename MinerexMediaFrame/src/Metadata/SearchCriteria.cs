/*
 * Serializable search criteria that add nothing to SearchCriteriaBase; Equals and GetHashCode only
 * defer to it, and XmlInclude lets OrSearchFilter instances be serialized within criteria.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Serialization.Advanced;

namespace Minerex.MediaFrame.Metadata
{
    [Serializable]
    [XmlInclude(typeof(OrSearchFilter))]
    [XmlType("SearchCriteria")]
    [XmlInclude(typeof(SearchCriteriaBase))]
    public class SearchCriteria : SearchCriteriaBase
    {
        public SearchCriteria()
        {

        }
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

}
