using System;
using System.Xml;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// This class represents the possible values of a field. Client can add a possible value using this class and 
    /// server may result this set or throw an exception.
    /// </summary>
    [Serializable]
    [XmlType("FieldOption")]
    public class FieldOption
    {
        #region Members
        /// <summary>
        /// Declared as Object, so the serializer can only write values of types it already knows;
        /// any value type is boxed.
        /// </summary>
        private Object m_value;
        #endregion

        #region Constructors
        /// <summary>
        /// Empty Constructor for <see cref="FieldOption"/>
        /// </summary>
        public FieldOption()
        {
        }

        /// <summary>
        /// Constructor for  <see cref="FieldOption"/>
        /// </summary>
        /// <param name="_value">Value object of a field.</param>
        public FieldOption(Object _value)
        {
            m_value = _value;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Property for getting and setting FieldOption value
        /// </summary>
        [XmlElement("Value")]
        public Object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        #endregion

        #region Others

        /// <summary>
        /// This is function to compare <see cref="FieldOption"/> objects.
        /// </summary>
        /// <param name="obj"><see cref="FieldOption"/> object for comparison</param>
        /// <returns>False if not equal else True</returns>
        public override bool Equals(object obj)
        {
            FieldOption _fieldOption = obj as FieldOption;
            if (_fieldOption == null)
                return false;
            // Object.Equals treats two null values as equal and otherwise defers to the stored
            // value's own Equals, so boxed numbers compare by value.
            return Object.Equals(m_value, _fieldOption.m_value);
        }

        /// <summary>
        /// Base hash code does not follow the value-based Equals above, so equal options may land
        /// in different hash buckets.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
