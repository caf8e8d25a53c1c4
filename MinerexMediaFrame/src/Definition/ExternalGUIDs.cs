/*
 * Registers three external identifier formats under the Guid category and returns them together in
 * one array from GetAllRegisteredTypes.
 */
namespace Minerex.MediaFrame.Definition
{
	public class ExternalGUIDs
	{
		public const string MOSObjID = "mos.objID";
		public const string MOSScriptID = "mos.scriptID";
		public const string SMPTE_UMID = "smpte.umid";

		/// <summary>
		/// These static fields are shared and not readonly, so assigning a new value changes what
		/// every later GetAllRegisteredTypes call returns.
		/// </summary>
		public static RegisteredType MOSObjIDRegisteredType = new RegisteredType(Categories.Guid, MOSObjID);
		public static RegisteredType MOSScriptIDRegisteredType = new RegisteredType(Categories.Guid, MOSScriptID);
		public static RegisteredType SMPTE_UMIDRegisteredType = new RegisteredType(Categories.Guid, SMPTE_UMID);

		public static RegisteredType[] GetAllRegisteredTypes()
		{
			System.Collections.Generic.List<RegisteredType> returnedTypes = new System.Collections.Generic.List<RegisteredType>();

			returnedTypes.Add(MOSObjIDRegisteredType);
			returnedTypes.Add(MOSScriptIDRegisteredType);
			returnedTypes.Add(SMPTE_UMIDRegisteredType);

			return returnedTypes.ToArray();
		}
	}
}
