using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

namespace Minerex.MediaFrame.MAMUIPlugins.Group
{
    /// <summary>
    /// What a host joins of the Collections control: its menus and the selection of a
    /// collection, from which it fills its Collections asset list.
    /// </summary>
    public interface IGroupControl : IMAMUIManagedMenuControl
    {
        /// <summary>
        /// Raised with the selected collection's name, kind and contents, or with a null key when
        /// no collection is selected any more.
        /// </summary>
        event GroupSelectionChangedDelegate SelectionChanged;
    }
}
