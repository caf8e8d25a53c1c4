/*
 * Holds one condition of a metadata search, built in code or read and written by the XML
 * serializer. The field lives in a FieldIdentifier, whose table and name are serialized as flat
 * TableName and Name elements. Equals compares every serialized part of the filter.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// One condition of a search: a field (table and name), an operator and the value to compare
    /// with, optionally inverted.
    /// </summary>
    [Serializable]
    [XmlType("SearchFilter")]
    [XmlInclude(typeof(OrSearchFilter))]
    public class SearchFilter
    {
        public enum ComparisonOperator
        {
            Equal,
            Like,
            LessThan,
            GreaterThanOrEqual,
            DateRange
        }

        public enum SearchFilterType
        {
            Metadata
        }

        /// <summary>
        /// The constructors and the FieldIdentifier setter keep this non-null, which TableName and
        /// Name rely on.
        /// </summary>
        protected FieldIdentifier identifier;
        protected ComparisonOperator myOperator;
        protected object comparisonValue;
        protected bool invertFilter;
        protected SearchFilterType filterType;

        /// <summary>
        /// The XML serializer needs a public parameterless constructor; the empty identifier lets
        /// it then set TableName and Name.
        /// </summary>
        public SearchFilter()
        {
            identifier = new FieldIdentifier();
        }

        /// <summary>
        /// Builds a filter that is not inverted.
        /// </summary>
        public SearchFilter(string tableName, string name, ComparisonOperator op, object value, SearchFilterType type)
            : this(tableName, name, op, value, false, type)
        {
        }

        public SearchFilter(string tableName, string name, ComparisonOperator op, object value, bool invertFilter, SearchFilterType type)
        {
            this.identifier = new FieldIdentifier(tableName, name);
            this.myOperator = op;
            this.comparisonValue = value;
            this.invertFilter = invertFilter;
            this.filterType = type;
        }

        [XmlElement("TableName")]
        public string TableName
        {
            get { return identifier.Table; }
            set { identifier.Table = value; }
        }

        [XmlElement("Name")]
        public string Name
        {
            get { return identifier.Name; }
            set { identifier.Name = value; }
        }

        [XmlElement("Operand")]
        public ComparisonOperator Operand
        {
            get { return myOperator; }
            set { myOperator = value; }
        }

        [XmlElement("ComparisonValue")]
        public object ComparisonValue
        {
            get { return comparisonValue; }
            set { comparisonValue = value; }
        }

        [XmlElement("InvertFilter")]
        public bool InvertFilter
        {
            get { return invertFilter; }
            set { invertFilter = value; }
        }

        [XmlElement("FilterType")]
        public SearchFilterType FilterType
        {
            get { return filterType; }
            set { filterType = value; }
        }

        /// <summary>
        /// The serializer ignores this because TableName and Name already carry its contents;
        /// assigning null gives an empty identifier instead.
        /// </summary>
        [XmlIgnore]
        public FieldIdentifier FieldIdentifier
        {
            get { return identifier; }
            set { identifier = value ?? new FieldIdentifier(); }
        }

        /// <summary>
        /// The comparison value as it was typed in, kept beside the converted ComparisonValue.
        /// </summary>
        [XmlIgnore]
        public object TypedValue { get; set; }

        /// <summary>
        /// Compares value (with object.Equals, so two nulls match), type, inversion, field and
        /// operator. TypedValue is not compared, so filters that differ only in it are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            SearchFilter f = obj as SearchFilter;
            if (f == null)
            {
                return false;
            }
            return object.Equals(f.comparisonValue, comparisonValue) && f.filterType == filterType &&
                   f.invertFilter == invertFilter && f.identifier.Equals(identifier) && f.myOperator == myOperator;
        }

        /// <summary>
        /// Only the field feeds the hash; operator, value, type and inversion are left to Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return identifier.GetHashCode();
        }
    }
}
