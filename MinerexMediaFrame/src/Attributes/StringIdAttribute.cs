/*
 * Tags a field with one string name, stored as given; a field can carry only one.
 */
using System;

namespace Minerex.MediaFrame.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class StringIdAttribute : Attribute
    {
        public string Name;

        public StringIdAttribute(string name)
        {
            Name = name;
        }
    }
}
