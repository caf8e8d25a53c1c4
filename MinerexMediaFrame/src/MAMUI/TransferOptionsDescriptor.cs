/*
 * Records which transfer options apply to a given source type, destination type and MDI type; all
 * four values are set in the constructor and only read afterward.
 */
using System;

using Minerex.MediaFrame;
using Minerex.MediaFrame.Transfer;


namespace Minerex.MediaFrame.MAMUI
{
	#region TransferOptionsDescriptor
	[Serializable]
	public class TransferOptionsDescriptor
	{
		private RegisteredType				m_sourceType;
		private RegisteredType				m_destinationType;
		private RegisteredType				m_mdiType;
		private TransferOption[]			m_TransferOptions;
		
		public TransferOptionsDescriptor( RegisteredType  srcType,
										  RegisteredType  destType,
										  RegisteredType  mdiType,
										  Minerex.MediaFrame.Transfer.TransferOption[] options )
		{
			m_sourceType       = srcType;
			m_destinationType  = destType;
			m_mdiType		   = mdiType;
			m_TransferOptions  = options;
		}

		public RegisteredType SourceType
		{
			get{ return m_sourceType; }
		}

		public RegisteredType DestinationType
		{
			get{ return m_destinationType; }
		}

		public RegisteredType MDIType
		{
			get{ return m_mdiType; }
		}


		public Minerex.MediaFrame.Transfer.TransferOption[] Options
		{
			// Returns the stored array itself, so changes to its elements are seen by every holder
			// of this descriptor.
			get{ return m_TransferOptions; }
		}
	}
	#endregion
}
