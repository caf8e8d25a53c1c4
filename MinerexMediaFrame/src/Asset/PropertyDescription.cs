/*
 * Describes one named, typed property with a read-only flag and carries it through XML
 * serialization, where the Type is written as its assembly-qualified name and read back with
 * Type.GetType. Equality compares identifier, type and flag, and the hash is taken from the
 * ToString text, which includes all three.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.Asset
{
	[Serializable]
	[XmlType("PropertyDescription")]
	public class PropertyDescription
	{
		private FieldIdentifier identifier;
		private Type datatype;
		private bool readOnly;

		/// <summary>
		/// XmlSerializer needs this constructor; it fills identifier, datatype and the flag
		/// afterwards through the public setters.
		/// </summary>
		public PropertyDescription()
		{
		}

		public PropertyDescription( string name, Type datatype )
		{
			// A name given as a plain string gets an empty string as the first FieldIdentifier
			// argument; only the four-argument constructor sets both parts.
			identifier = new FieldIdentifier( string.Empty, name );
			this.datatype = datatype;
		}

		public PropertyDescription( string name, Type datatype, bool readOnly )
		{
			identifier = new FieldIdentifier( string.Empty, name );
			this.datatype = datatype;
			this.readOnly = readOnly;
		}

		public PropertyDescription( FieldIdentifier identifier, Type datatype, bool readOnly )
		{
			this.identifier = identifier;
			this.datatype = datatype;
			this.readOnly = readOnly;
		}

		[XmlIgnore]
		public string Name
		{
			// Name reads and writes through the FieldIdentifier object, so identifier must already
			// be set; it is XmlIgnore because the whole identifier is written as the Name element.
			get { return identifier.Name; }
			set { identifier.Name = value; }
		}

		[XmlElement( "Name" )]
		public FieldIdentifier FieldIdentifier
		{
			get { return identifier; }
			set { identifier = value; }
		}

		[XmlIgnore]
		public Type Datatype
		{
			get { return datatype; }
			set { datatype = value; }
		}

		[XmlAttribute( "DataType" )]
		public string XmlDataType
		{
			get { return datatype.AssemblyQualifiedName; }
			// Type.GetType resolves the assembly-qualified name written by the getter and returns
			// null for a name it cannot resolve.
			set { datatype = Type.GetType( value ); }
		}

		[XmlAttribute( "ReadOnly" )]
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		public override bool Equals( object obj )
		{
			PropertyDescription pd = obj as PropertyDescription;
			if( pd == null )
				return false;
			return Equals( this, pd );
		}

		public bool Equals( PropertyDescription pd )
		{
			return Equals( this, pd );
		}

		public static bool Equals( PropertyDescription a, PropertyDescription b )
		{
			if( a == null )
			{
				if( b != null )
					return false;
				return true;
			}
			if( b == null )
				return false;
			if( !a.identifier.Equals( b.identifier ) )
				return false;
			// Runtime Type objects are unique per type, so reference comparison means same type.
			if( a.datatype != b.datatype )
				return false;
			if( a.readOnly != b.readOnly )
				return false;
			return true;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat( "{0}, {1}, ", identifier.ToString(), datatype.ToString() );
			if( ReadOnly )
				sb.AppendFormat( "properties {0}{1}{2}", "{ ", "ReadOnly", " }" );
			else
				sb.Append( "properties { None }" );
			return sb.ToString();
		}
	}
}
