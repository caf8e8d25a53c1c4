using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.HilightedDrawText.Interop
{
    /// <summary>
    /// COM face of the hilighted text drawing (HilightedText). It declares no members of its own:
    /// the drawing is done by HilightingTextRenderer.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHilightedText
    {
    }
}
