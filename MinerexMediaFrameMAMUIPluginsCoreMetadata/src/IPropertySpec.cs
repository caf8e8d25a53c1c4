namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// ConverterTypeName, EditorTypeName and TypeName hold type names as strings, not Type objects.
    /// They are resolved wherever a spec is consumed, so the compiler does not catch a misspelled
    /// name. Attributes is a mutable array that callers can replace whole.
    /// </summary>
    public interface IPropertySpec
    {
        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        /// <value>
        /// The attributes.
        /// </value>
        Attribute[] Attributes {get; set;}

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        string Category { get; set;}

        /// <summary>
        /// Gets or sets the name of the converter type.
        /// </summary>
        /// <value>
        /// The name of the converter type.
        /// </value>
        string ConverterTypeName { get; set;}

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        object DefaultValue { get; set;}

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; set;}

        /// <summary>
        /// Gets or sets the name of the editor type.
        /// </summary>
        /// <value>
        /// The name of the editor type.
        /// </value>
        string EditorTypeName { get; set;}

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; set;}

        /// <summary>
        /// Gets or sets the name of the type.
        /// </summary>
        /// <value>
        /// The name of the type.
        /// </value>
        string TypeName { get; set;}
    }
}
