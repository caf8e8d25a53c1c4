/*
 * Describes one metadata field: a table-plus-name identifier, a MetadataFieldType, optional choice
 * options, property flags and an owner string. Apart from the parameterless form, constructors
 * chain so that options and owner are layered on top of the identifier, type and properties set by
 * the two base forms. For XML, the flags travel as an integer attribute through XmlProperties,
 * while Properties and Datatype stay out of the document. Equals compares identifier, properties,
 * type and options but not owner, and GetHashCode draws only on type and properties, so equal
 * descriptions land in the same bucket.
 */
namespace Minerex.MediaFrame.Metadata
{
    #region Using Directives

    using System;
    using System.Text;
    using System.Xml.Serialization;

    #endregion

    [Serializable]
    [XmlType("FieldDescription")]
    [XmlInclude(typeof(FieldOption))]
    public class FieldDescription
    {
        #region Global constants

        /// <summary>
        /// Owner given by the name-based constructors; the six-argument constructor replaces it,
        /// and the parameterless one leaves owner null.
        /// </summary>
        public const String DefaultOwner = "MediaFrame";

        #endregion

        #region Attributes

        /// <summary>
        /// Specifies a field name which must be unique in its owning database table
        /// </summary>
        protected FieldIdentifier identifier;

        /// <summary>
        /// Specifies a field type
        /// </summary>
        protected MetadataFieldType type;

        /// <summary>
        /// Specifies possible options for enumerated and option types
        /// </summary>
        protected FieldOption[] options;

        /// <summary>
        /// Specifies properties of the field
        /// </summary>
        protected MetadataFieldProperties properties;

        /// <summary>
        /// Specifies the owner (or source) of this field
        /// </summary>
        protected String owner;
        #endregion

        #region Methods

        #region Constructors

        /// <summary>
        /// XmlSerializer needs this parameterless form; identifier stays null here, so Name and
        /// TableName cannot be read until Identifier is assigned.
        /// </summary>
        public FieldDescription()
            : base()
        {
        }

        /// <summary>
        /// Runs the three-argument constructor first, so properties start as None before options
        /// are stored.
        /// </summary>
        public FieldDescription(String name, MetadataFieldType type, FieldOption[] options, String table)
            : this(name, type, table)
        {
            this.options = options;
        }

        public FieldDescription(String name, MetadataFieldType type, String table)
        {
            // FieldIdentifier takes the table first and the name second, the reverse of this
            // constructor's parameter order.
            this.identifier = new FieldIdentifier(table, name);
            this.type       = type;
            this.properties = MetadataFieldProperties.None;
            this.owner      = FieldDescription.DefaultOwner;
        }

        /// <summary>
        /// Chains to the four-argument constructor, which sets the given properties and the default
        /// owner, and then stores options.
        /// </summary>
        public FieldDescription(String name, MetadataFieldType type, FieldOption[] options, MetadataFieldProperties properties, String table)
            :this(name, type, properties, table)
        {
            this.options = options;
        }

        /// <summary>
        /// Owner is assigned after the chained constructors have set DefaultOwner, so the argument
        /// always wins, even when it is null.
        /// </summary>
        public FieldDescription(String name, MetadataFieldType type, FieldOption[] options, MetadataFieldProperties properties, String table, String owner)
            :this(name, type, options, properties, table)
        {
            this.owner   = owner;
        }

        public FieldDescription(String name, MetadataFieldType type, MetadataFieldProperties properties, String table)
        {
            this.identifier = new FieldIdentifier(table, name);
            this.type       = type;
            this.properties = properties;

            this.owner = FieldDescription.DefaultOwner;
        }
        #endregion

        #region Accessors

        [XmlIgnore]
        public virtual String Name
        {
            get {
                return this.identifier.Name;
            }
        }

        [XmlElement("Name")]
        public virtual FieldIdentifier Identifier
        {
            get {
                return identifier;
            }
            set {
                identifier = value;
            }
        }

        /// <summary>
        /// Translates between the enum and a .NET Type through CoreMetadata on every read and
        /// write; only FieldType is written to XML, so this is a derived view of the same field.
        /// </summary>
        [XmlIgnore]
        public virtual Type Datatype
        {
            get
            {
                return CoreMetadata.GetDotNetFieldType(this.type);
            }
            set
            {
                this.type = CoreMetadata.GetMetadataFieldType(value);
            }
        }

        [XmlElement("Datatype")]
        public virtual MetadataFieldType FieldType
        {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        [XmlArray("Options")]
        public virtual FieldOption[] Options
        {
            get
            {
                return this.options;
            }
            set
            {
                this.options = value;
                return;
            }
        }

        [XmlElement]
        public virtual String Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
                return;
            }
        }

        [XmlIgnore]
        public virtual bool IsInternal
        {
            get {
                // Masks out every other bit, so the result is true whenever the Internal bits are
                // set, whatever other flags accompany them.
                return (MetadataFieldProperties.Internal == (MetadataFieldProperties.Internal & this.properties));
            }
        }

        [XmlIgnore]
        public virtual bool IsReadOnly
        {
            get
            {
                // Same mask test as IsInternal, applied to the ReadOnly bits.
                return (MetadataFieldProperties.ReadOnly == (MetadataFieldProperties.ReadOnly & this.properties));
            }
        }

        [XmlIgnore]
        public virtual MetadataFieldProperties Properties
        {
            get
            {
                return this.properties;
            }
            set
            {
                this.properties = value;
            }
        }

        /// <summary>
        /// The flag set is written as its integer value; on reading, the integer is cast back
        /// unchecked, so combinations without a named member are kept as they are.
        /// </summary>
        [XmlAttribute("Properties")]
        public int XmlProperties
        {
            get
            {
                return (int)this.properties;
            }
            set
            {
                this.properties = (MetadataFieldProperties)value;
            }
        }

        [XmlIgnore]
        public virtual String TableName
        {
            get {
                return this.identifier.Table;
            }
        }
        #endregion

        #region Usual Suspects

        /// <summary>
        /// Overridden equivalence operator lets us compare field descriptions
        /// </summary>
        public override bool Equals(Object obj)
        {
            // Owner is not part of the comparison, so descriptions differing only in owner are
            // equal; identifier, properties, type and options are checked in that order.
            FieldDescription otherDescription = obj as FieldDescription;
            if (otherDescription == null)
            {
                return false;
            }

            // Basic comparisons
            if (!this.identifier.Equals(otherDescription.identifier)
                || this.properties != otherDescription.properties
                || (!this.type.Equals(otherDescription.type))
                )
            {
                return false;
            }

            // Options comparisons
            if (this.options == null)
            {
                if (otherDescription.options != null)
                {
                    return false;
                }
            }
            else
            {
                // Unequal when the other has no options or a different number of them.
                if (otherDescription.options == null
                    || this.options.Length != otherDescription.options.Length)
                {
                    return false;
                }

                // Arrays of the same length, let's check the values
                for (int index = 0; index < this.options.Length; index++)
                {
                    // Options are compared position by position with FieldOption.Equals, so the
                    // same options in a different order make the descriptions unequal.
                    if (!this.options[index].Equals(otherDescription.options[index]))
                    {
                        return false;
                    }
                }

                return true;
            }

            return true;
        } // Equals()

        public bool HasProperty (MetadataFieldProperties properties)
        {
            // True only when every bit of the argument is set here; with a combined argument, a
            // single missing flag gives false.
            if ((this.properties & properties) == properties)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Value-based hash over type and properties; equal descriptions hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // Identifier and options are left out, so fields of the same type and flags share a
            // hash even when their names differ; Equals still tells them apart.
            return this.type.GetHashCode() ^ this.properties.GetHashCode();
        }

        /// <summary>
        /// We don't want to compare reference IDs,
        /// we just want to compare the field data to see if they are identical...
        /// </summary>
        public static bool Equals(FieldDescription objA, FieldDescription objB)
        {
            // objA is dereferenced, so it must not be null; a null objB yields false through the
            // instance Equals.
            return (objA.Equals(objB));
        } // Equals()


        /// <summary>
        /// Returns a readable representation of the field description
        /// </summary>
        public override String ToString()
        {
            // Create a string builder for ease of operations
            StringBuilder buffer = new StringBuilder();

            // Append the field name
            buffer.AppendFormat("{0}, {1}, ", this.identifier.ToString(), this.type.ToString());

            // Set options
            if (this.options != null
                && (this.options.Length > 0))
            {
                // Output reads like "id, type, options { a, b, }, properties { flags }, owned by
                // owner", with a trailing comma after each option; the options block is omitted
                // when the array is null or empty.
                buffer.Append("options { ");
                foreach (FieldOption option in this.options)
                {
                    buffer.AppendFormat("{0}, ", option.ToString());
                }

                buffer.Append("}, ");
            }

            // Set Properties
            buffer.AppendFormat("properties {0}{1}{2}", "{ ", this.properties.ToString(), " }, ");

            // Set owner
            buffer.AppendFormat("owned by {0}", this.owner);
            return buffer.ToString();
        }
        #endregion

        #endregion
    }
}
