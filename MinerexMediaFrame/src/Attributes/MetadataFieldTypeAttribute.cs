/*
 * Attaches one descriptor to an enumeration field, holding a field's name, display name, metadata
 * type, property flags and table. All of these are readable through public fields once reflection
 * fetches the attribute.
 */
namespace Minerex.MediaFrame.Attributes
{
    #region Using Directives

    using System;

    using Minerex.MediaFrame;
    using Minerex.MediaFrame.Metadata;

    #endregion

    /// <summary>
    /// Defines the MetadataFieldType for a specified enumeration field
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple=false)]
    public sealed class MetadataFieldTypeAttribute : Attribute
    {
        public string Name;

        public string FriendlyName;

        public MetadataFieldType Type;

        public MetadataFieldProperties Properties;

        public string Table;

        #region Constructors

        /// <summary>
        /// Private, so every use in source must pass all five values through the public
        /// constructor.
        /// </summary>
        private MetadataFieldTypeAttribute()
        {
        }

        public MetadataFieldTypeAttribute(String name, String friendlyName, MetadataFieldType type, MetadataFieldProperties properties, string table)
        {
            this.Name = name;

            this.FriendlyName = friendlyName;

            this.Type = type;

            this.Properties = properties;

            this.Table = table;
        }
        #endregion

    } // class
}
