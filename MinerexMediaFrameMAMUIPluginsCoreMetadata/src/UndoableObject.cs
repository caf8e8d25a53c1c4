namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
	///<summary>
	///This is an implementation of a base class for all undoable objects that the
	///undo manager can use that reduces the actual code that needs to be written in the
	///undoable object.
	///</summary>
	internal class UndoableObject : ISupportMemento
	{
		#region Constructor
		public UndoableObject(string identity)
		{
			m_identity = identity;
		}
		#endregion Constructor

		#region ISupportMemento Members

		/// <summary>
		/// The base memento carries only the identity, and the setter ignores its value, so
		/// restoring through this base implementation changes nothing.
		/// </summary>
		public virtual IMemento Memento
		{
			get
			{
				IMemento memento = new Memento();
				memento.Identity = m_identity;
				return memento;
			}
			set
			{
			}
		}

		public string Identity
		{
			get
			{
				return m_identity;
			}
		}

		#endregion

		#region Member Variables
		string m_identity;
		#endregion Member Variables

	}//internal class UndoableObject : ISupportMemento
}
