/*
 * Enumerates registered types, each tagged with two attribute strings; Any carries "*".
 */
namespace Minerex.MediaFrame.Definition
{
	public enum MediaFrameRegisteredType
	{
		[RegisteredTypeAttribute("MediaFrame", "*")]
		Any = 0,
        
		[RegisteredTypeAttribute("MediaFrame", "domain")]
		Domain,
	}
}
