/*
 * Supplies the category strings that pair with a format string to form a RegisteredType, as
 * ExternalGUIDs does with Guid and XmlFormats with Xml. Because these are const, their values are
 * copied into the code that uses them at compile time, so changing one means rebuilding those
 * callers.
 */
namespace Minerex.MediaFrame.Definition
{
	public class Categories
	{
        public const string MediaFrame = "MediaFrame";
        public const string MediaFrameCoreService = "MFCoreService";
        public const string MediaFrameWebService = "MFWebService";
        public const string Device = "device";
        public const string Container = "container";
        public const string Video = "video";
        public const string StillImage = "stillImage";
        public const string Archive = "archive";
        public const string Edl = "edl";
        public const string Metadata = "metadata";
        public const string ForeignMetadata = "foreignMetadata";
        public const string General = "general";
		public const string Audio = "audio";
        public const string NrcsScript = "nrcsScript";
        public const string Guid = "guid";
		public const string Xml = "xml";
        public const string MultiSite = "multiSite";
	}
}
