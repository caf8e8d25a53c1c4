using System.Diagnostics.CodeAnalysis;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    /// <summary>
    ///   <para>Represents an action that can be done or undone.</para>
    /// </summary>
    public interface ISupportMemento
    {
        /// <summary>
        /// Gets or sets the undo/redo memento which allows the scripter to track changes.
        /// </summary>
        /// <value>
        /// The memento.
        /// </value>
        IMemento Memento {get; set;}

        /// <summary>
        /// This Identity has only a getter, while IMemento.Identity can be set.
        /// </summary>
        string Identity { get; }

    }
}
