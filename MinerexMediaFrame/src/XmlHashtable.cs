/*
 * Wraps a Dictionary<string, object> that derived classes name through LocalName and ItemType, and
 * lets it cross both XmlSerializer and binary formatters. ReadXml and WriteXml work on element
 * content only, with one ItemType element per entry. Each entry's Type attribute records the
 * value's runtime type so that ReadXml can build an XmlSerializer for it. Binary serialization
 * stores each entry as one SerializationInfo value under its key, and the protected constructor
 * reads them back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Minerex.MediaFrame
{
    /// <summary>
    /// A string-keyed property bag that serializes itself as
    /// &lt;LocalName&gt;&lt;ItemType Key="" Type=""&gt;&lt;Value&gt;…&lt;/Value&gt;&lt;/ItemType&gt;…,
    /// each value written by XmlSerializer for the type named in Type. The indexer gives null for
    /// a missing key.
    /// </summary>
    [Serializable]
    public abstract class XmlHashtable : IXmlSerializable, ISerializable, IEnumerable<KeyValuePair<string, object>>
    {
        private const string KeyAttribute = "Key";
        private const string TypeAttribute = "Type";
        private const string ValueElement = "Value";

        /// <summary>
        /// Uses the default ordinal, case-sensitive string comparer, and a null key throws
        /// ArgumentNullException.
        /// </summary>
        private Dictionary<string, object> table = new Dictionary<string, object>();

        protected abstract string LocalName { get; }

        protected abstract string ItemType { get; }

        protected XmlHashtable()
        {
        }

        /// <summary>
        /// A derived class needs a constructor with this signature that calls this one, or binary
        /// deserialization cannot rebuild it.
        /// </summary>
        protected XmlHashtable(SerializationInfo info, StreamingContext context)
        {
            foreach (SerializationEntry entry in info)
            {
                table[entry.Name] = entry.Value;
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (KeyValuePair<string, object> kv in table)
            {
                info.AddValue(kv.Key, kv.Value);
            }
        }

        public object this[string key]
        {
            get
            {
                object value;
                // A missing key and a key stored with null both give null; use ContainsKey or
                // TryGetValue to tell them apart.
                table.TryGetValue(key, out value);
                return value;
            }
            // Overwrites an existing key, whereas Add throws ArgumentException on a duplicate.
            set { table[key] = value; }
        }

        public int Count
        {
            get { return table.Count; }
        }

        public void Add(string key, object value)
        {
            table.Add(key, value);
        }

        public bool ContainsKey(string key)
        {
            return table.ContainsKey(key);
        }

        public bool TryGetValue(string key, out object value)
        {
            return table.TryGetValue(key, out value);
        }

        /// <summary>
        /// Gives Key and Value, and KeyValuePair&lt;string, object&gt; items to foreach.
        /// </summary>
        public IDictionaryEnumerator GetEnumerator()
        {
            return table.GetEnumerator();
        }

        IEnumerator<KeyValuePair<string, object>> IEnumerable<KeyValuePair<string, object>>.GetEnumerator()
        {
            return table.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return table.GetEnumerator();
        }

        /// <summary>
        /// Derived classes provide their schema through XmlSchemaProvider; this one accepts any
        /// content.
        /// </summary>
        public static XmlQualifiedName GetXmlSchema(XmlSchemaSet set)
        {
            return new XmlQualifiedName("anyType", XmlSchema.Namespace);
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            table.Clear();
            // This must be read before ReadStartElement moves past the tag; a self-closing element
            // has no end tag for ReadEndElement to consume.
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (empty)
            {
                return;
            }
            reader.MoveToContent();
            // Any element name is accepted as an item, and the loop ends at the container's end
            // tag.
            while (reader.NodeType == XmlNodeType.Element)
            {
                // A missing Key attribute gives a null key, which the dictionary rejects at the
                // assignment below.
                string key = reader.GetAttribute(KeyAttribute);
                string typeName = reader.GetAttribute(TypeAttribute);
                object value = null;
                // An item with no Type or no content is skipped whole and stored as null, which is
                // the form WriteXml gives a null value.
                if (reader.IsEmptyElement || string.IsNullOrEmpty(typeName))
                {
                    reader.Skip();
                }
                else
                {
                    reader.ReadStartElement();
                    reader.MoveToContent();
                    // Type.GetType throws when the name cannot be resolved; the root is the Value
                    // element in the reader's current namespace.
                    XmlSerializer serializer = new XmlSerializer(Type.GetType(typeName, true), new XmlRootAttribute(ValueElement) { Namespace = reader.NamespaceURI });
                    value = serializer.Deserialize(reader);
                    // Deserialize leaves the reader after the Value element, so these calls close
                    // the item element.
                    reader.MoveToContent();
                    reader.ReadEndElement();
                }
                table[key] = value;
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<string, object> kv in table)
            {
                writer.WriteStartElement(ItemType);
                writer.WriteAttributeString(KeyAttribute, kv.Key);
                if (kv.Value != null)
                {
                    Type type = kv.Value.GetType();
                    // Core library types are written by full name, for example "System.Int32", and
                    // all others assembly-qualified, so Type.GetType in ReadXml can find both.
                    writer.WriteAttributeString(TypeAttribute, type.Assembly == typeof(object).Assembly ? type.FullName : type.AssemblyQualifiedName);
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // An empty prefix mapping keeps the xsi and xsd namespace declarations off
                    // each Value element.
                    ns.Add(string.Empty, string.Empty);
                    new XmlSerializer(type, new XmlRootAttribute(ValueElement)).Serialize(writer, kv.Value, ns);
                }
                writer.WriteEndElement();
            }
        }
    }
}
