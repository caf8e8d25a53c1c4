/*
 * Ties a RegisteredType to an enumeration member through an attribute and reads it back by
 * reflection, returning null for a member without one.
 */
namespace Minerex.MediaFrame.Definition
{
    /// <summary>
    /// The enumeration attribute.  Place this attribute on an enumeration member
    /// to register it with the System.
    /// </summary>
	[System.AttributeUsage(System.AttributeTargets.Field,AllowMultiple=false)]
	public sealed class RegisteredTypeAttribute : System.Attribute
	{
		public RegisteredType RegisteredType;

		public RegisteredTypeAttribute(string category, string format)
		{
			RegisteredType = new RegisteredType(category, format);
		}
	}

	public class RegisteredTypeReflector
	{
		public static RegisteredType GetRegisteredType(System.Enum enumeration)
		{
			// Looks up the field named by ToString, so the value must be a single defined member;
			// a combined or undefined value has no such field, and the next step then fails on a
			// null FieldInfo.
			System.Reflection.FieldInfo enumerationField = enumeration.GetType().GetField(enumeration.ToString());

			RegisteredTypeAttribute[] attributes = 
                (RegisteredTypeAttribute[])enumerationField.GetCustomAttributes(typeof(RegisteredTypeAttribute), false);

			if (attributes.Length > 0)
			{
				return attributes[0].RegisteredType;
			}

			return null;
		}
	}
}
