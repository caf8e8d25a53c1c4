using System;
using System.Collections;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{

    /// <summary>
    /// Provides undo/redo of state using the ICollection interface.
    /// </summary>
	/// <remarks>
	///  An undo buffer that's capable of undoing/redoing recorded program states.  Each
	///  recorded step holds an undo memento and a redo memento.
	/// </remarks>
	public class UndoBuffer
	{
		/// <summary>
		/// The undo buffer queue.
		/// </summary>
		protected ArrayList undoBuffer;	// Undo Buffer

		/// <summary>
		/// The redo buffer queue.
		/// </summary>
		protected ArrayList redoBuffer; // Redo Buffer
		
		/// <summary>
		/// The index for redo and undo.
		/// </summary>
		protected int idx;			// Index into buffer: index "points" to the
		// obj whose undoAction will be executed next.
		// i.e., the first time Undo is called, the idx 
		// is decremented then the object at that index is returned.
		
		/// <summary>
		/// Create up a undo and redo queue.
		/// </summary>
		public UndoBuffer()
		{
			undoBuffer = new ArrayList();
			redoBuffer = new ArrayList();
			idx = 0;
		}

		// Read only properties -------------------------------------------------

		/// <summary>
		/// Test the if need to do undo.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				return idx>0;  // if undoBuff is empty then idx is 0
			}
		}

		/// <summary>
		/// Test the if need to do redo.
		/// </summary>
		public bool CanRedo
		{
			get
			{
				// Both lists are the same length, so this is true exactly when an undo has been
				// done and not yet redone.
				return redoBuffer.Count > idx;
				// if we've undone some operations and the do buffer is larger than idx then we can redo
				// the ops in the do buffer
			}
		}

		/// <summary>
		/// Test if at the top of the undo buffer.
		/// </summary>
		public bool AtTop
		{
			get
			{
				return idx == undoBuffer.Count;
			}
		}

		/// <summary>
		/// Readonly properties of the undo queue count.
		/// </summary>
		public int Count
		{
			get
			{
				return undoBuffer.Count;
			}
		}
			
		/// <summary>
		/// Get the action of Undo
		/// </summary>
		public string UndoAction
		{
			get
			{
				string rs = string.Empty;
				if (idx > 0)
				rs = ((IMemento)undoBuffer[idx - 1]).Action;
				return rs;
			}
		}

		/// <summary>
		/// Get the action of Redo
		/// </summary>
		public string RedoAction
		{
			get
			{
				string rs = string.Empty;
				if (idx < redoBuffer.Count)
				rs = ((IMemento)redoBuffer[idx]).Action;
				return rs;
			}
		}
			
		/// <summary>
		/// Set the last action.
		/// </summary>
		public string LastAction
		{
			set
			{
				// With idx at 0 there is no last step whose label could be set.
				if (idx == 0)
					throw new UndoRedoException("Invalid index.");
				((IMemento)undoBuffer[idx - 1]).Action = value;
			}
		}
		//----------------------------------------------------------------------------------


		// State changer methods ------------------------------------------------------------

		/// <summary>
		/// Records a new undo/redo pair, discarding any entries past the current index.
		/// </summary>
		/// <param name="undoMemento">Memento to undo.</param>
		/// <param name="redoMemento">Memento to Redo.</param>
		public virtual void Do(IMemento undoMemento, IMemento redoMemento)
		{
			// Not called after Undo (i.e. idx != undoBuff.Count)  i.e. first (easy) case
			// This is the case where we're not doing a redo: idx == undoBuffer.Count &&
			// count == redoBuffer.Count
			// The case where we've done an undo: then we have idx < undoBuffer.Count &&
			// count == redoBuffer.Count 

			// If the user has done an undo - we need to remove the any redos from the
			// redo buffer as they no longer apply (because we're in a new state!)
			if (undoBuffer.Count > idx)
			{
				// A new step after undo drops every undone entry from both lists. Example: 5 steps
				// with idx at 3 trims both lists to 3, then adds a fourth.
				undoBuffer.RemoveRange(idx, undoBuffer.Count-idx);
				redoBuffer.RemoveRange(idx, redoBuffer.Count-idx);
			}
			// first case implies that if the user's done an undo then count==redoBuffer.Count
			// second case implies that if the user's done an undo then idx<=count

			//add in new ones
			undoBuffer.Add(undoMemento);
			redoBuffer.Add(redoMemento);
			idx++;
		}

		/// <summary>
		/// Get a the undo memento.
		/// </summary>
		/// <returns>Return a the undo memento.</returns>
		public virtual IMemento Undo()
		{
			// check to see if it's possible to do an Undo
			if (idx == 0)
				throw new UndoRedoException("Invalid index.");
			else
			{
				idx--;
				// The index moves down first, so the memento returned is the one at the new index;
				// the next Redo returns the redo memento of the same step.
				return (IMemento)undoBuffer[idx];
			}
		}

		/// <summary>
		/// Check the last memento without doing the undo.
		/// </summary>
		/// <returns>Return the last memento.</returns>
		public IMemento PeekAtUndoMemento()
		{
			// check to see if it's possible to do an Undo
			if (idx == 0)
				throw new UndoRedoException("Invalid index.");
			else
				return (IMemento)undoBuffer[idx - 1];
		}

		/// <summary>
		/// Get the redo memento.
		/// </summary>
		/// <returns>Return the redo memento.</returns>
		public IMemento Redo()
		{
			// Redo has no bounds check; call it only when CanRedo is true, or ArrayList throws
			// ArgumentOutOfRangeException.
			return (IMemento)redoBuffer[idx++];
		}
		//-------------------------------------------------------------------------
		
		/// <summary>
		/// Clear all the undo and redo queue.
		/// </summary>
		public void Flush()
		{
			undoBuffer.Clear();
			redoBuffer.Clear();
			idx = 0;
		}
	}

	/// <summary>
	/// derived class for a undoredo.
	/// </summary>
    public class UndoRedoException : System.ApplicationException
	{
		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="msg">assert message</param>
		public UndoRedoException(string msg) : base(msg)
		{
		}
	}
}
