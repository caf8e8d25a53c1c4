/*
 * Reads the MetadataFieldTypeAttribute placed on enum members and turns it into names, flags,
 * FieldDescription objects and data types, and maps MetadataFieldType values to .NET and SQL
 * Server types and back. Each per-field lookup finds the enum member through reflection from the
 * value's ToString text and uses only the first attribute found. When a member has no attribute
 * the methods differ: GetFieldDescription and GetFieldType return null, IsInternal and IsReadOnly
 * return false, GetMetadataFieldType returns Unknown, while GetName and GetFriendlyName throw. The
 * listing methods collect FieldDescription objects in the order Enum.GetValues returns the values.
 * The two legacy classes hold constant field-name strings and a set of Type references.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using Minerex.MediaFrame.Attributes;

namespace Minerex.MediaFrame.Metadata
{
	public class CoreMetadata
	{
		public static FieldDescription GetFieldDescription( Enum field )
		{
			// Reflection finds the enum member by the name ToString gives; inherit is false, so
			// only attributes declared on that member count.
			FieldInfo t = field.GetType().GetField( field.ToString() );
			MetadataFieldTypeAttribute[] attrs = (MetadataFieldTypeAttribute[])t.GetCustomAttributes( typeof( MetadataFieldTypeAttribute ), false );
			if ( attrs.Length > 0 )
				return new FieldDescription( attrs[ 0 ].Name, attrs[ 0 ].Type, attrs[ 0 ].Properties, attrs[ 0 ].Table );
			// Null lets GetFields and the filter methods below skip undecorated members instead of
			// failing.
			return null;
		}

		public static string GetName( Enum field )
		{
			FieldInfo t = field.GetType().GetField( field.ToString() );
			MetadataFieldTypeAttribute[] attrs = (MetadataFieldTypeAttribute[])t.GetCustomAttributes( typeof( MetadataFieldTypeAttribute ), false );
			if ( attrs.Length > 0 )
				return attrs[ 0 ].Name;
            // A missing attribute is an error here, so callers that may pass undecorated members
            // can check GetFieldDescription for null first.
            throw new MediaFrameException("Field does not exist");
		}

        public static string GetFriendlyName(Enum field)
        {
            FieldInfo attributes = field.GetType().GetField(field.ToString());
            MetadataFieldTypeAttribute[] customAttributes = (MetadataFieldTypeAttribute[])attributes.GetCustomAttributes(typeof(MetadataFieldTypeAttribute), false);
            if (customAttributes.Length > 0)
            {
                return customAttributes[0].FriendlyName;
            }
            // The message names the enum value, and "field" is passed as the parameter name.
            throw new ArgumentException("GetFriendlyName( " + field.ToString() + " ): Enumeration value is not decorated with the proper attribute", "field");
        }

		public static bool IsInternal( Enum field )
		{
			FieldInfo t = field.GetType().GetField( field.ToString() );
			MetadataFieldTypeAttribute [] attrs = (MetadataFieldTypeAttribute [])t.GetCustomAttributes( typeof( MetadataFieldTypeAttribute ), false );
			if ( attrs.Length > 0 )
				return ( attrs[ 0 ].Properties & MetadataFieldProperties.Internal ) == MetadataFieldProperties.Internal;
			return false;
		}

		public static bool IsReadOnly( Enum field )
		{
			FieldInfo t = field.GetType().GetField( field.ToString() );
			MetadataFieldTypeAttribute [] attrs = (MetadataFieldTypeAttribute [])t.GetCustomAttributes( typeof( MetadataFieldTypeAttribute ), false );
			// Same bitmask test as IsInternal, for ReadOnly; an undecorated member counts as
			// writable.
			if ( attrs.Length > 0 )
				return ( attrs[ 0 ].Properties & MetadataFieldProperties.ReadOnly ) == MetadataFieldProperties.ReadOnly;
			return false;
		}

		[Obsolete( "A .Net Type is no longer adequate to describe the data type of a field; use MetadataFieldType GetMetadataFieldType( Enum ) instead." )]
		public static Type GetFieldType( Enum field )
		{
			FieldInfo t = field.GetType().GetField( field.ToString() );
			MetadataFieldTypeAttribute[] attrs = ( MetadataFieldTypeAttribute[] )t.GetCustomAttributes( typeof( MetadataFieldTypeAttribute ), false );
			if ( attrs.Length > 0 )
				return GetDotNetFieldType( attrs[0].Type );
			return null;
		}

		public static MetadataFieldType GetMetadataFieldType( Enum field )
		{
			FieldInfo t = field.GetType().GetField( field.ToString() );
			MetadataFieldTypeAttribute [] attrs = (MetadataFieldTypeAttribute [])t.GetCustomAttributes( typeof( MetadataFieldTypeAttribute ), false );
			if ( attrs.Length > 0 )
				return attrs[ 0 ].Type;
			// Unknown, not an exception, marks a member with no attribute.
			return MetadataFieldType.Unknown;
		}

        public static FieldDescription[] GetFields(Type type)
        {
            List<FieldDescription> list = new List<FieldDescription>();
            // type must be an enum type, because Enum.GetValues throws ArgumentException
            // otherwise; any enum works here, unlike the three methods below.
            foreach (Enum @enum in Enum.GetValues(type))
            {
                FieldDescription fieldDescription = GetFieldDescription(@enum);
                if (fieldDescription != null)
                {
                    list.Add(fieldDescription);
                }
            }

            return list.ToArray();
        }


		public static FieldDescription [] GetFilterableFields()
		{
			List<FieldDescription> l = new List<FieldDescription>();
			// Only PredefinedMetadata is scanned, so fields declared on other enums never appear
			// in this result.
			foreach( PredefinedMetadata pm in Enum.GetValues( typeof( PredefinedMetadata ) ) )
			{
				FieldDescription fd = GetFieldDescription( pm );
				// Bitmask test: a field is listed when Filterable is set, whatever other
				// properties it has.
				if ( fd != null && ( ( fd.Properties & MetadataFieldProperties.Filterable ) == MetadataFieldProperties.Filterable ) )
					l.Add( fd );
			}
			return l.ToArray();
		}

		public static FieldDescription [] GetSearchableFields()
		{
			List<FieldDescription> l = new List<FieldDescription>();
			foreach( PredefinedMetadata pm in Enum.GetValues( typeof( PredefinedMetadata ) ) )
			{
				FieldDescription fd = GetFieldDescription( pm );
				if ( fd != null && ( ( fd.Properties & MetadataFieldProperties.Searchable ) == MetadataFieldProperties.Searchable ) )
					l.Add( fd );
			}
			return l.ToArray();
		}

		public static FieldDescription[] GetMatchingFields( MetadataFieldProperties properties )
		{
			List<FieldDescription> l = new List<FieldDescription>();
			foreach( PredefinedMetadata pm in Enum.GetValues( typeof( PredefinedMetadata ) ) )
			{
				FieldDescription fd = GetFieldDescription( pm );
				// Every requested bit must be present. Asking for Filterable | Searchable skips a
				// field with only Filterable. Passing zero flags lists every described field,
				// because x & 0 == 0.
				if( fd != null && ( ( fd.Properties & properties ) == properties ) )
					l.Add( fd );
			}
			return l.ToArray();
		}

		public static Type GetDotNetFieldType( MetadataFieldType type )
		{
			switch ( type )
			{
			case MetadataFieldType.BigInteger:
				return typeof( Int64 );
			case MetadataFieldType.Boolean:
				return typeof( bool );
			case MetadataFieldType.Byte:
				return typeof( Byte );
			case MetadataFieldType.DateTime:
				return typeof( DateTime );
			case MetadataFieldType.Double:
				return typeof( double );
			case MetadataFieldType.Float:
				return typeof( float );
			case MetadataFieldType.Guid:
				return typeof( Guid );
			case MetadataFieldType.Integer:
				return typeof( Int32 );
			// LongString, ShortString, String, String256 and Xml all map to System.String, so the
			// .NET type alone cannot tell them apart.
			case MetadataFieldType.LongString:
				return typeof( string );
			case MetadataFieldType.ShortString:
				return typeof( string );
			case MetadataFieldType.String:
				return typeof( string );
			case MetadataFieldType.String256:
				return typeof( string );
			case MetadataFieldType.Xml:
				return typeof( string );
			case MetadataFieldType.Unknown:
				// Unknown maps to object here, but GetSqlFieldType has no case for it and throws
				// ArgumentException.
				return typeof( object );
			}
			// Reached for a value with no case above, such as an integer cast to MetadataFieldType
			// that matches no member.
			throw new ArgumentException("type");
		}

		public static SqlDbType GetSqlFieldType( MetadataFieldType type )
		{
			switch ( type )
			{
			case MetadataFieldType.BigInteger:
				return SqlDbType.BigInt;
			case MetadataFieldType.Boolean:
				return SqlDbType.Bit;
			case MetadataFieldType.Byte:
				return SqlDbType.TinyInt;
			case MetadataFieldType.DateTime:
				return SqlDbType.DateTime;
			case MetadataFieldType.Double:
				// SQL Server float is 8 bytes and real is 4 bytes, so Double maps to Float and
				// Float maps to Real.
				return SqlDbType.Float;
			case MetadataFieldType.Guid:
				return SqlDbType.UniqueIdentifier;
			case MetadataFieldType.Float:
				return SqlDbType.Real;
			case MetadataFieldType.Integer:
				return SqlDbType.Int;
			case MetadataFieldType.LongString:
				// LongString uses NText, while ShortString, String256 and String share NVarChar;
				// no length is chosen here.
				return SqlDbType.NText;
			case MetadataFieldType.ShortString:
				return SqlDbType.NVarChar;
			case MetadataFieldType.String256:
				return SqlDbType.NVarChar;
			case MetadataFieldType.String:
				return SqlDbType.NVarChar;
			case MetadataFieldType.Xml:
				return SqlDbType.Xml;
			}
			throw new ArgumentException("type");
		}

		/// <summary>
		/// Reverse mapping for the eight .NET types checked below. String always becomes
		/// ShortString, so GetMetadataFieldType(GetDotNetFieldType(MetadataFieldType.String)) gives
		/// ShortString. Guid, short and object are not matched and throw ArgumentException.
		/// </summary>
		public static MetadataFieldType GetMetadataFieldType( Type type )
		{
			if ( type == typeof( bool ) ) return MetadataFieldType.Boolean;
			if ( type == typeof( byte ) ) return MetadataFieldType.Byte;
			if ( type == typeof( DateTime ) ) return MetadataFieldType.DateTime;
			if ( type == typeof( double ) ) return MetadataFieldType.Double;
			if ( type == typeof( float ) ) return MetadataFieldType.Float;
			if ( type == typeof( int ) ) return MetadataFieldType.Integer;
			if ( type == typeof( long ) ) return MetadataFieldType.BigInteger;
			if ( type == typeof( string ) ) return MetadataFieldType.ShortString;
			throw new ArgumentException( "The Type was not valid", "type" );	
		}
	}

	/// <summary>
	/// Const strings are copied into calling assemblies when they are compiled, so a changed value
	/// reaches another assembly only after that assembly is rebuilt.
	/// </summary>
	[Obsolete( "PREDEFINED_MEATADATA_FIELDS has been replaced by the PredefinedMetadata enumeration which provides the same strings in a more accessible format.  For example, instead of using the string defined by PREDEFINED_METADATA_FIELDS.metadataID, you will use the code CoreMetadata.GetName( PredefinedMetadata.MetadataId ).  It is also possible to retrieve a FieldDescription object directly for the field you are interested in by using the following: CoreMetadata.GetFieldDescription( PredefinedMetadata.metadataID )." )]
	public class PREDEFINED_METADATA_FIELDS
	{
		public const string metadataID				= "metadataID";
		public const string URN			= "URN";
		public const string metadataName			= "metadataName";
		public const string metadataCreated			= "metadataCreated";
		public const string metadataModified		= "metadataModified";
		public const string metadataThumbnailURL	= "metadataThumbnailURL";
		public const string metadataExpireDate		= "metadataExpireDate";
		public const string metadataIsProtected		= "metadataIsProtected";
		public const string contentStart			= "contentStart";
		public const string contentDuration		    = "contentDuration";
		public const string durationInFrames		= "durationInFrames";
		public const string description				= "Description";
		public const string sourceID				= "sourceID";
		public const string durationFps				= "durationFPS";
		public const string startTc					= "startTc";
		public const string metadataThumbnailStartPoint = "metadataThumbnailStartPoint";
		public const string metadataThumbnailTicksPerSample = "metadataThumbnailTicksPerSample";
		public const string metadataThumbnailUserSpecified = "metadataThumbnailUserSpecified";

		[Obsolete( "The group mask will be obsolete in MediaFrame 6.x" )]
		public const string metadataGroupMask		= "metadataGroupMask";
		public const string broadcastVideoFormat    = "broadcastVideoFormat";
	}

	/// <summary>
	/// MediaFrame only supports these field data types.
	/// </summary>
	public class SUPPORTED_FIELD_TYPES
	{
		/// <summary>
		/// Static readonly fields are read at run time, not copied into callers like the constants
		/// above; the class lists nine System types.
		/// </summary>
		public static readonly Type BOOL		= typeof( System.Boolean );
		public static readonly Type BYTE		= typeof( System.Byte );
		public static readonly Type DATE_TIME	= typeof( System.DateTime );
		public static readonly Type DOUBLE		= typeof( System.Double );
		/// <summary>
		/// FLOAT is System.Single, the 4-byte type that GetMetadataFieldType(Type) maps to
		/// MetadataFieldType.Float.
		/// </summary>
		public static readonly Type FLOAT		= typeof( System.Single );
		public static readonly Type INT16		= typeof( System.Int16 );
		public static readonly Type INT32		= typeof( System.Int32 );
		public static readonly Type INT64		= typeof( System.Int64 );
		public static readonly Type STRING		= typeof( System.String );

		public SUPPORTED_FIELD_TYPES ()
		{
		}
	}
}
