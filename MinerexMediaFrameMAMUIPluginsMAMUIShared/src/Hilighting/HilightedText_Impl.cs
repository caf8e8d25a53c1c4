using Minerex.MediaFrame.HilightedDrawText.Interop;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting
{
    /// <remarks>
    /// 	<para>
    /// Implementation of IHilightedText
    ///</para>
    /// </remarks>
    public partial class HilightedText : SharedObjectsBase, IHilightedText
    {
    }
} 
