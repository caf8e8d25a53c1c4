/*
 * Lets a PropertyGrid edit values that no class declares. Each IPropertySpec in Properties becomes
 * a PropertySpecDescriptor when the grid asks for properties. Every read or write on that
 * descriptor goes to the bag's GetValue or SetValue handlers. Types, converters and editors are
 * given as names and resolved through FindType when the descriptors are built. Specs changed after
 * the grid has asked appear only once it asks again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    /// <summary>
    /// The object a PropertyGrid shows for a list of property specs: the grid sees one property
    /// per spec, in list order, and reads and writes the values through the GetValue and SetValue
    /// events, so the values live wherever the handlers keep them.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        /// <summary>
        /// Callers change this list directly through Properties, since no copy is taken.
        /// </summary>
        private List<IPropertySpec> m_properties = new List<IPropertySpec>();

        public event PropertySpecEventHandler GetValue;
        public event PropertySpecEventHandler SetValue;

        public List<IPropertySpec> Properties
        {
            get { return m_properties; }
        }

        internal object OnGetValue(IPropertySpec spec)
        {
            // Value starts as null. With no GetValue handler, or a handler that leaves Value
            // alone, the grid shows null for the property.
            PropertySpecEventArgs e = new PropertySpecEventArgs(spec, null);
            if (GetValue != null)
                GetValue(this, e);
            return e.Value;
        }

        internal void OnSetValue(IPropertySpec spec, object value)
        {
            // With no SetValue handler the edit is dropped, and the next GetValue decides what the
            // grid shows.
            if (SetValue != null)
                SetValue(this, new PropertySpecEventArgs(spec, value));
        }

        /// <summary>
        /// A type named as written by Type.ToString() is looked up in this assembly too.
        /// </summary>
        internal static Type FindType(string name)
        {
            // A null or empty name gives null without any lookup. A name that neither lookup
            // resolves also gives null, because both of these overloads return null rather than
            // throw.
            return string.IsNullOrEmpty(name) ? null : (Type.GetType(name) ?? typeof(PropertyBag).Assembly.GetType(name));
        }

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// The attributes filter is ignored, so every spec yields a descriptor. The descriptors are
        /// built anew on each call, so spec changes show on the next call.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
            foreach (IPropertySpec spec in m_properties)
                descriptors.Add(new PropertySpecDescriptor(this, spec));
            return new PropertyDescriptorCollection(descriptors.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(new Attribute[0]);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The bag is the owner of every descriptor, so the grid passes the bag as the
            // component to GetValue and SetValue, which do not use it.
            return this;
        }

        /// <summary>
        /// These members give the default reflection answers for the bag's own type. The true
        /// argument bypasses the custom descriptor, which would otherwise call back into this
        /// class.
        /// </summary>
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }

        #endregion

        /// <summary>
        /// One spec as a property: its attributes plus category, description, converter and
        /// editor given by name. Read-only when the spec carries ReadOnlyAttribute(true).
        /// </summary>
        private class PropertySpecDescriptor : PropertyDescriptor
        {
            private PropertyBag m_bag;
            private IPropertySpec m_spec;

            /// <summary>
            /// MakeAttributes is static because it runs in the base constructor call, before m_bag
            /// and m_spec are set.
            /// </summary>
            public PropertySpecDescriptor(PropertyBag bag, IPropertySpec spec)
                : base(spec.Name, MakeAttributes(spec))
            {
                m_bag = bag;
                m_spec = spec;
            }

            private static Attribute[] MakeAttributes(IPropertySpec spec)
            {
                List<Attribute> attributes = new List<Attribute>();
                // A null Attributes array is allowed and adds nothing.
                if (spec.Attributes != null)
                    attributes.AddRange(spec.Attributes);
                if (spec.Category != null)
                    attributes.Add(new CategoryAttribute(spec.Category));
                if (spec.Description != null)
                    attributes.Add(new DescriptionAttribute(spec.Description));
                // An unresolved converter or editor name is dropped without notice, and the grid
                // falls back to what the property type itself provides.
                Type converter = FindType(spec.ConverterTypeName);
                if (converter != null)
                    attributes.Add(new TypeConverterAttribute(converter));
                Type editor = FindType(spec.EditorTypeName);
                if (editor != null)
                    attributes.Add(new EditorAttribute(editor, typeof(UITypeEditor)));
                return attributes.ToArray();
            }

            public override Type ComponentType { get { return typeof(PropertyBag); } }
            /// <summary>
            /// Contains compares attributes by equality, so a new ReadOnlyAttribute(true) in the
            /// spec matches ReadOnlyAttribute.Yes.
            /// </summary>
            public override bool IsReadOnly { get { return Attributes.Contains(ReadOnlyAttribute.Yes); } }
            /// <summary>
            /// An empty or unresolved TypeName makes the property a string, which gives it the
            /// string converter.
            /// </summary>
            public override Type PropertyType { get { return FindType(m_spec.TypeName) ?? typeof(string); } }
            /// <summary>
            /// Reset and serialization are both off, so the grid offers no Reset and never shows a
            /// value in bold as changed.
            /// </summary>
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return m_bag.OnGetValue(m_spec); }
            public override void SetValue(object component, object value) { m_bag.OnSetValue(m_spec, value); }
        }
    }

    /// <summary>
    /// A property of a PropertyBag: its name and type, with optional attributes, category,
    /// description, default value, converter and editor.
    /// </summary>
    public class PropertySpec : IPropertySpec
    {
        private Attribute[] m_attributes;
        private string m_category;
        private string m_converterTypeName;
        private object m_defaultValue;
        private string m_description;
        private string m_editorTypeName;
        private string m_name;
        private string m_typeName;

        public PropertySpec(string name, Type type)
        {
            m_name = name;
            // The assembly-qualified name lets Type.GetType load the type from any assembly. A
            // null type throws here.
            m_typeName = type.AssemblyQualifiedName;
        }

        public Attribute[] Attributes { get { return m_attributes; } set { m_attributes = value; } }
        public string Category { get { return m_category; } set { m_category = value; } }
        /// <summary>
        /// Converter and editor names go through FindType, so they must be assembly-qualified
        /// unless the type lives in this assembly or mscorlib.
        /// </summary>
        public string ConverterTypeName { get { return m_converterTypeName; } set { m_converterTypeName = value; } }
        public object DefaultValue { get { return m_defaultValue; } set { m_defaultValue = value; } }
        public string Description { get { return m_description; } set { m_description = value; } }
        public string EditorTypeName { get { return m_editorTypeName; } set { m_editorTypeName = value; } }
        public string Name { get { return m_name; } set { m_name = value; } }
        public string TypeName { get { return m_typeName; } set { m_typeName = value; } }
    }

    /// <summary>
    /// The property whose value a PropertyBag asks for (GetValue: the handler sets Value) or
    /// passes on (SetValue).
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
        private IPropertySpec m_property;
        private object m_value;

        public PropertySpecEventArgs(IPropertySpec property, object value)
        {
            m_property = property;
            m_value = value;
        }

        public IPropertySpec Property
        {
            get { return m_property; }
        }

        public object Value
        {
            get { return m_value; }
            // GetValue handlers set this to answer the grid. If several handlers set it,
            // OnGetValue returns the last value written.
            set { m_value = value; }
        }
    }
}
