/*
 * Lists the fields of a URN-to-URI metadata record. Each member except Unknown carries a
 * MetadataFieldType attribute, which passes a field key, a display label, a value type, a
 * MetadataFieldProperties value and the group string "URN2URI". Code that reads these attributes
 * by reflection gets the field's layout from them, so changing an attribute changes how that field
 * is described.
 */
using System;

namespace Minerex.MediaFrame.Metadata
{
	using Minerex.MediaFrame.Attributes;

	[Serializable]
	public enum Urn2UriField
	{
		/// <summary>
		/// Unknown is 0, the enum's default, and has no attribute, so an uninitialised field reads
		/// as Unknown.
		/// </summary>
		Unknown=0,
		/// <summary>
		/// Urn is the only member typed Guid and the only one marked ReadOnly.
		/// </summary>
		[MetadataFieldType("URN", "URN", MetadataFieldType.Guid, MetadataFieldProperties.ReadOnly, "URN2URI")]
		Urn,
		/// <summary>
		/// The six members from UriDomain through UriFormat are all String256 and Required.
		/// </summary>
		[MetadataFieldType("URIDomain", "Domain", MetadataFieldType.String256, MetadataFieldProperties.Required, "URN2URI")]
		UriDomain,
		[MetadataFieldType("URIDevice", "Device", MetadataFieldType.String256, MetadataFieldProperties.Required, "URN2URI")]
		UriDevice,
		[MetadataFieldType("URILocation", "Location", MetadataFieldType.String256, MetadataFieldProperties.Required, "URN2URI")]
		UriLocation,
		[MetadataFieldType("URIAssetID", "Asset Identifier", MetadataFieldType.String256, MetadataFieldProperties.Required, "URN2URI")]
		UriAssetId,
		[MetadataFieldType("URICategory", "Registered Type Category", MetadataFieldType.String256, MetadataFieldProperties.Required, "URN2URI")]
		UriCategory,
		[MetadataFieldType("URIFormat", "Registered Type Format", MetadataFieldType.String256, MetadataFieldProperties.Required, "URN2URI")]
		UriFormat,
		/// <summary>
		/// From CreationDate to the end, every member is Filterable rather than Required.
		/// </summary>
		[MetadataFieldType("CreationDate", "Creation Date", MetadataFieldType.DateTime, MetadataFieldProperties.Filterable, "URN2URI")]
		CreationDate,
		[MetadataFieldType("ModifiedDate", "Modified Date", MetadataFieldType.DateTime, MetadataFieldProperties.Filterable, "URN2URI")]
		ModifiedDate,
		[MetadataFieldType("AbsoluteStart", "Absolute Start", MetadataFieldType.BigInteger, MetadataFieldProperties.Filterable, "URN2URI")]
		AbsoluteStart,
		[MetadataFieldType("MaterialOffset", "Material Offset", MetadataFieldType.BigInteger, MetadataFieldProperties.Filterable, "URN2URI")]
		MaterialOffset,
		[MetadataFieldType("MaterialDuration", "Material Duration", MetadataFieldType.BigInteger, MetadataFieldProperties.Filterable, "URN2URI")]
		MaterialDuration,
		/// <summary>
		/// TicksPerSample is the only Float field, while the three members above it use BigInteger.
		/// </summary>
		[MetadataFieldType("TicksPerSample", "Ticks per Sample", MetadataFieldType.Float, MetadataFieldProperties.Filterable, "URN2URI")]
		TicksPerSample
	}
}
