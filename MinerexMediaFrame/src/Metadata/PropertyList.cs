/*
 * Defines a hashtable-based collection of properties whose XML form is described by a schema built
 * in code. XmlSerializer finds GetXmlSchema through the XmlSchemaProvider attribute. The schema
 * declares a PropertyList type holding zero or more Property elements, each with a required Key,
 * an optional Type and one Value of any type. Binary serialization is handed to the base class
 * through the streaming constructor and GetObjectData.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace Minerex.MediaFrame.Metadata
{
	[Serializable]
	[XmlSchemaProvider("GetXmlSchema")]
	public class PropertyList : XmlHashtable, ISerializable
	{
		/// <summary>
		/// These names equal the list and item names declared in GetXmlSchema.
		/// </summary>
		protected override string LocalName
		{
			get { return "PropertyList"; }
		}

		protected override string ItemType
		{
			get { return "Property"; }
		}

		public PropertyList()
		{
		}

		/// <summary>
		/// ISerializable needs this constructor to deserialize; the base class restores all state.
		/// </summary>
		public PropertyList(SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}

		public static XmlQualifiedName GetXmlSchema(XmlSchemaSet set)
		{
			XmlSchemaAttribute keyAttrib = new XmlSchemaAttribute();
			keyAttrib.Name = "Key";
			keyAttrib.SchemaTypeName =
				new XmlQualifiedName("string", XmlSchema.Namespace);
			keyAttrib.Use = XmlSchemaUse.Required;

			XmlSchemaAttribute typeAttrib = new XmlSchemaAttribute();
			typeAttrib.Name = "Type";
			typeAttrib.SchemaTypeName =
				new XmlQualifiedName("string", XmlSchema.Namespace);
			typeAttrib.Use = XmlSchemaUse.Optional;

			XmlSchemaSequence valueSeq = new XmlSchemaSequence();
			XmlSchemaElement valueElem = new XmlSchemaElement();
			valueElem.Name = "Value";
			valueElem.SchemaTypeName =
				new XmlQualifiedName("anyType", XmlSchema.Namespace);
			valueSeq.Items.Add(valueElem);

			XmlSchemaComplexType propertyType = new XmlSchemaComplexType();
			propertyType.Name = "PropertyType";
			propertyType.Attributes.Add(keyAttrib);
			propertyType.Attributes.Add(typeAttrib);
			propertyType.Particle = valueSeq;

			XmlSchemaSequence propertySeq = new XmlSchemaSequence();
			XmlSchemaElement propertyElem = new XmlSchemaElement();
			propertyElem.Name = "Property";
			propertyElem.MaxOccursString = "unbounded";
			propertyElem.MinOccursString = "0";
			// The schema has no target namespace, so this unqualified name points to PropertyType
			// above.
			propertyElem.SchemaTypeName = new XmlQualifiedName(propertyType.Name);
			propertySeq.Items.Add(propertyElem);

			XmlSchemaComplexType listType = new XmlSchemaComplexType();
			listType.Name = "PropertyList";
			listType.Particle = propertySeq;

			XmlSchema schema = new XmlSchema();
			schema.Items.Add(propertyType);
			schema.Items.Add(listType);
			set.XmlResolver = new XmlUrlResolver();
			set.Add(schema);
			// Compiling resolves that reference and fills QualifiedName, which is empty before
			// this call.
			set.Compile();
			return listType.QualifiedName;
		}
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
