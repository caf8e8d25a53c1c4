/*
 * Receives list key, list type, column key and a remove flag.
 */
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
    public delegate void ColumnChooserColumnSelectedHandler(string listKey, AssetListType listType, string columnKey, bool bRemoveSelectedColumn);
}
