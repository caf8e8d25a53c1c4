using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// This class is wrapper class over <see cref="RegisteredType"/> class. Using this class we can fetch and set all the informaitons of RegisteredType.
    /// This is a serialzable class that is passed from Server to Client.
    /// </summary>
    [Serializable]
    [XmlType("RegisteredTypeDescriptor")]
    [XmlInclude(typeof(RegisteredType))]
    public class RegisteredTypeDescriptor
    {
        #region Members
        private RegisteredType m_regType;
        private String m_description;
        private byte[] m_bytearr;
        private REGISTERED_TYPE_CAPABILITY_FLAG m_flags;
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless constructor is required by XmlSerializer to rebuild the object on the
        /// receiving side; all members stay null or zero until the properties are set.
        /// </summary>
        public RegisteredTypeDescriptor()
        {
        }

        /// <summary>
        /// Constructor for <see cref="RegisteredTypeDescriptor"/> class, just sets all the class members.
        /// </summary>
        /// <param name="regType">The Registered Type</param>
        /// <param name="strDescription">String represeting the description</param>
        /// <param name="icon">The icon with which to represent the Registered Type</param>
        /// <param name="flags">Capability flags of the Registered Type</param>
        public RegisteredTypeDescriptor(RegisteredType regType, String strDescription, byte[] icon, REGISTERED_TYPE_CAPABILITY_FLAG flags)
        {
            m_regType = regType;
            m_description = strDescription;
            // The icon array is stored as given, not copied, so later changes to the caller's
            // array show through both Icon and XmlIcon.
            m_bytearr = icon;
            m_flags = flags;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Property for getting and setting RegisteredType
        /// </summary>
        [XmlElement("RegisteredType")]
        public RegisteredType RegisteredType
        {
            get { return m_regType; }
            set { m_regType = value; }
        }

        /// <summary>
        /// Property for getting and setting Description
        /// </summary>
        [XmlElement("Description")]
        public String Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Property for getting Icon
        /// </summary>
        [XmlIgnore]
        public Icon Icon
        {
            get
            {
                // No icon bytes means no icon, so a descriptor with a null icon round-trips
                // without creating an Icon.
                if (m_bytearr == null)
                    return null;
                // Each read builds a new Icon from the stored bytes, so callers get a fresh object
                // every time and should dispose it when done.
                MemoryStream _memStr = new MemoryStream(m_bytearr);
                return new Icon(_memStr);
            }
        }

        /// <summary>
        /// Property for getting and setting Icon via xml serialize
        /// </summary>
        [XmlElement("Icon", IsNullable = true)]
        public byte[] XmlIcon
        {
            // The raw bytes are what travel in XML; the Icon property is ignored by the serializer
            // and rebuilt from these bytes on the client.
            get { return m_bytearr; }
            set { m_bytearr = value; }
        }

        /// <summary>
        /// Property for getting and setting Flags
        /// </summary>
        [XmlIgnore]
        public REGISTERED_TYPE_CAPABILITY_FLAG Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }

        /// <summary>
        /// Property for getting and setting Flags via Xml serialization
        /// </summary>
        [XmlElement("Flags")]
        public Int32 XmlFlags
        {
            // Flags are sent as their integer value; any integer read back is cast to the enum,
            // even one with no matching named flag.
            get { return (int)m_flags; }
            set { m_flags = (REGISTERED_TYPE_CAPABILITY_FLAG)value; }
        }
        #endregion


        #region Others
        /// <summary>
        /// Function for Comparison of <see cref="RegisteredTypeDescriptor"/> objects
        /// </summary>
        /// <param name="obj">Object for comparison</param>
        /// <returns>True if same else False.</returns>
        public override bool Equals(object obj)
        {
            // Equality uses description, flags and the registered type's string form, and leaves
            // the icon bytes out, so two descriptors differing only by icon are equal.
            RegisteredTypeDescriptor _registerdTypeDescr = obj as RegisteredTypeDescriptor;
            if (_registerdTypeDescr == null)
                return false;
            if ((_registerdTypeDescr.m_description == this.m_description) && (_registerdTypeDescr.m_flags == this.m_flags) &&
               (_registerdTypeDescr.m_regType.ToString() == this.m_regType.ToString()))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Hash code is the base one, so equal descriptors can hash differently, and hashed
        /// collections will not treat them as duplicates.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }

}
