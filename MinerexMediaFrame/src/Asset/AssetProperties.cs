/*
 * Describes a hash-table-based property collection for XML serialization, with the root name
 * overridden to AssetProperties and the item name to Property, and publishes a matching XML
 * schema. The XmlSchemaProvider attribute makes the XML serializer call the static GetXmlSchema by
 * name to get the type, rather than inferring one.
 */
namespace Minerex.MediaFrame.Asset
{
    using System;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	using Minerex.MediaFrame;

    [Serializable]
    [Obsolete]
    [XmlSchemaProvider("GetXmlSchema")]
    public class AssetProperties : XmlHashtable, IXmlSerializable
    {
        protected override string LocalName
        {
            get { return "AssetProperties"; }
        }

        protected override string ItemType
        {
            get { return "Property"; }
        }

        public AssetProperties()
        {

        }

        /// <summary>
        /// Builds a schema with no target namespace that holds two types. PropertyType has a
        /// required Key attribute, an optional Type attribute and one Value element of xs:anyType.
        /// AssetProperties holds zero or more Property elements of PropertyType. The set is
        /// compiled before returning because only compilation fills in the QualifiedName that is
        /// returned.
        /// </summary>
        public new static XmlQualifiedName GetXmlSchema(XmlSchemaSet set)
        {
            XmlSchemaAttribute att;
            XmlSchemaSequence seq;
            XmlSchemaElement element;

            XmlSchemaComplexType type = new XmlSchemaComplexType();
            type.Name = "PropertyType";

            att = new XmlSchemaAttribute();
            att.Name = "Key";
            att.SchemaTypeName = new XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema");
            att.Use = XmlSchemaUse.Required;
            type.Attributes.Add(att);

            att = new XmlSchemaAttribute();
            att.Name = "Type";
            att.SchemaTypeName = new XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema");
            att.Use = XmlSchemaUse.Optional;
            type.Attributes.Add(att);

            seq = new XmlSchemaSequence();

            element = new XmlSchemaElement();
            element.Name = "Value";
            element.SchemaTypeName = new XmlQualifiedName("anyType", "http://www.w3.org/2001/XMLSchema");
            seq.Items.Add(element);

            type.Particle = seq;

            XmlSchemaComplexType type2 = new XmlSchemaComplexType();
            type2.Name = "AssetProperties";

            seq = new XmlSchemaSequence();

            element = new XmlSchemaElement();
            element.Name = "Property";
            element.MaxOccursString = "unbounded";
            element.MinOccursString = "0";
            // An unqualified name resolves here because the schema sets no target namespace.
            element.SchemaTypeName = new XmlQualifiedName(type.Name);
            seq.Items.Add(element);

            type2.Particle = seq;

            XmlSchema schema = new XmlSchema();
            schema.Items.Add(type);
            schema.Items.Add(type2);

            set.XmlResolver = new XmlUrlResolver();
            set.Add(schema);
            set.Compile();

            return type2.QualifiedName;
        }
    }
}
