/*
 * Paints the part of a parent window that lies under a child control onto a given Graphics, which
 * lets a control imitate transparency. DrawParentBackground maps the rectangle's origin into child
 * coordinates and moves the device context's viewport origin by that offset. It then has the
 * parent erase and print its client area into that context, restores the origin and releases the
 * HDC. Any exception ends the drawing quietly.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public static class TransparentBackgroundRenderer
    {
        /// <summary>
        /// Sequential layout matches the native two-int point that the imported functions read and
        /// write.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }

            public static implicit operator Point(POINT p)
            {
                return new Point(p.X, p.Y);
            }
            public static implicit operator POINT(Point p)
            {
                return new POINT(p.X, p.Y);
            }
            public int X;
            public int Y;
        }

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int MapWindowPoints(HandleRef hwndFrom, HandleRef hwndTo, ref POINT lpPoints, [MarshalAs(UnmanagedType.U4)] int cPoints);

        [DllImport("gdi32.dll")]
        private static extern bool SetViewportOrgEx(IntPtr hdc, int X, int Y, ref POINT lpPoint);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(HandleRef hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        public static void DrawParentBackground(Control c, Graphics g, Rectangle r)
        {
            IntPtr hdc = IntPtr.Zero;
            try
            {
                hdc = g.GetHdc();

                HandleRef hrThis = new HandleRef(c, hdc);
                HandleRef hrParent = new HandleRef(c.Parent, c.Parent.Handle);
                HandleRef hrChild = new HandleRef(c, c.Handle);

                POINT p = new POINT(r.X, r.Y);
                // Converts the point from parent to child coordinates; for a child at (30,10) in
                // its parent and r at the origin, p becomes (-30,-10).
                MapWindowPoints(hrParent, hrChild, ref p, 1);

                POINT oldOrg = new POINT();
                // Shifting the viewport origin by that offset makes the parent's drawing land so
                // that the area under the child lines up with the child's origin.
                SetViewportOrgEx(hdc, p.X, p.Y, ref oldOrg);

                SendMessage(hrParent, WM_ERASEBKGND, hdc, IntPtr.Zero);
                // Erasing first and then printing gets both the parent's background and its client
                // painting into the context.
                SendMessage(hrParent, WM_PRINTCLIENT, hdc, new IntPtr(PRF_CLIENT));

                POINT tempPoint = new POINT();
                // Restores the previous origin so that later drawing on g is not offset.
                SetViewportOrgEx(hdc, oldOrg.X, oldOrg.Y, ref tempPoint);
            }
            catch
            {
            }
            finally
            {
                // The HDC is released even after a failure, because g cannot be used again while
                // it is held.
                if (hdc != IntPtr.Zero)
                {
                    g.ReleaseHdc(hdc);
                }
            }
        }

        private static uint WM_ERASEBKGND = 0x0014;
        private static uint WM_PRINTCLIENT = 0x0318;
        private static int PRF_CLIENT = 0x00000004;
    }
}
