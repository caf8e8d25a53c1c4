/// <summary>
/// Contains a snapshot of the state of an object.
/// </summary>
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    /// <summary>
    /// A snapshot held by UndoBuffer: the state, the action label, and the control it belongs to.
    /// </summary>
    public class Memento : IMemento
    {
        // State records the state of the object.
        protected object state;

        // Action records the function that caused the state to present.
        protected string action;

        // Identify the action belong to which control.
        protected string identity;
        /// <summary>
        /// State parameter for the Memento pattern.
        /// </summary>
        public virtual object State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }

        /// <summary>
        /// The action to undo or redo.
        /// </summary>
        public string Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
            }
        }

        /// <summary>
        /// Identify the control to undo or redo.
        /// </summary>
        public string Identity
        {
            get
            {
                return identity;
            }
            set
            {
                identity = value;
            }
        }
    }
}
