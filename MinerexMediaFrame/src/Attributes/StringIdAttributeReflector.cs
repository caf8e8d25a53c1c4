/*
 * Maps an enumeration value to the Name of the StringIdAttribute on its declaring field, or to an
 * empty string when that field carries none.
 */
namespace Minerex.MediaFrame.Attributes
{
    #region Using Directives

    using System;
    using System.Reflection;

    #endregion

    public class AttributeConstant
    {
        public const string InvalidEnum = "Enumeration value is not decorated with the proper attribute";
    }

    public class StringIdReflector
    {
        public static String GetStringId(Enum enumeration)
        {
            // The value's ToString gives the member name, which names the public static field that
            // reflection looks up.
            FieldInfo stringIdField = enumeration.GetType().GetField(enumeration.ToString());

            StringIdAttribute[] attributes = (StringIdAttribute[])stringIdField.GetCustomAttributes(typeof(StringIdAttribute), false);

            if (attributes.Length > 0)
            {
                return attributes[0].Name;
            }

            return string.Empty;
        }
    }
}
