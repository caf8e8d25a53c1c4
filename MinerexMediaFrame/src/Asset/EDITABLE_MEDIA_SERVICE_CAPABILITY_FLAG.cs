using System;

namespace Minerex.MediaFrame.Asset
{
	/// <summary>
	/// Describes editing capabilities provided by an {MediaFrame:LogicalAsset} resolver service.
	/// </summary>
	[Serializable]
	[Flags]
	public enum EDITABLE_MEDIA_SERVICE_CAPABILITY_FLAG
	{
		/// <summary>None specified.</summary>
		NO_FLAGS = 0x0000,

		/// <summary>Indicates that consolidate operations preserve identity.</summary>
		CONSOLIDATION_MAINTAIN_IDENTITY = 0x0001,

		/// <summary>Indicates that consolodate opertations do not preserve identity.</summary>
		CONSOLIDATION_NEW_IDENTITY = 0x0002,

		/// <summary>Indicates that reference objects are supported. To reference model is not yet supported by media frame services.</summary>
		REFERENCE_OBJECT_CREATION = 0x0004,

		/// <summary>Supports media mark sequences and markable media.</summary>
		MARK_EDITING = 0x0008,

		/// <summary>Supports MediaFrame:GetFileMarks</summary>
		CAN_GET_FILE_MARKS = 0x0010,
	}
}
