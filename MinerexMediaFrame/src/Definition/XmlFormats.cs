namespace Minerex.MediaFrame.Definition
{
    /// <summary>
    /// Pseudo-enumeration of registered XML formats.
    /// </summary>
	public class XmlFormats
	{
		/// <summary>
		/// Format string for the Xml category.
		/// </summary>
		public static RegisteredType GenericDisplay = new RegisteredType(Categories.Xml, "genericDisplay");
	}
}
