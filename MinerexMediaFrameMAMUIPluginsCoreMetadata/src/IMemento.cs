namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
	using System;

	// Defines an undo/redo "memento" (the action to be taken)

	public interface IMemento
	{
		/// <summary>
		/// Commands that share State must agree on its runtime type, because it is only an object.
		/// </summary>
		object	State {get;set;}	// A state used for the command (cases need to share data)
		string	Action{get;set;}	// The action name ... user friendly and useful for reflection
		string	Identity{get;set;}	// Use if an object explicityly needs to know a unique object identity (useful for reflection)
	}
}
