using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Helpers
{
    /// <summary>
    /// The comctl32 ImageList drag functions and the desktop window handle that
    /// DesktopImageDragSourceManager draws its drag image with.
    /// </summary>
    internal static class DragHelper
    {
        [DllImport("comctl32.dll")]
        public static extern bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot);

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragEnter(IntPtr hwndLock, int x, int y);

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragMove(int x, int y);

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragLeave(IntPtr hwndLock);

        [DllImport("comctl32.dll")]
        public static extern void ImageList_EndDrag();

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();
    }
}
