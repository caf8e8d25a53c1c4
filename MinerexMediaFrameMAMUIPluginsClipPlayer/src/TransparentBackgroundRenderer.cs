/*
 * Paints a control's parent background into the control's Graphics by making the parent run its
 * own erase and print-client handling on the control's device context. The parent is drawn with
 * the context's origin shifted, so its pixels line up under the control. POINT matches the Win32
 * point layout for the interop calls. The file also declares an unrelated delegate that takes an
 * integer balance.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.ClipPlayer
{
    public delegate void BalanceChangedHandler(int balance);

    public static class TransparentBackgroundRenderer
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }

            public static implicit operator Point(POINT p)
            {
                return new Point(p.X, p.Y);
            }

            public static implicit operator POINT(Point p)
            {
                return new POINT(p.X, p.Y);
            }
        }

        /// <summary>
        /// Win32 message identifiers and the print flag sent to the parent window.
        /// </summary>
        private static uint WM_ERASEBKGND = 0x0014;
        private static uint WM_PRINTCLIENT = 0x0318;
        private static int PRF_CLIENT = 0x00000004;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int MapWindowPoints(HandleRef hwndFrom, HandleRef hwndTo,
            ref POINT lpPoints, [MarshalAs(UnmanagedType.U4)] int cPoints);

        [DllImport("gdi32.dll")]
        static extern bool SetViewportOrgEx(IntPtr hdc, int X, int Y, ref POINT lpPoint);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(HandleRef hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        public static void DrawParentBackground(Control c, Graphics g, Rectangle r)
        {
            IntPtr hDc = IntPtr.Zero;
            try
            {
                hDc = g.GetHdc();

                HandleRef hDcRef = new HandleRef(c, hDc);
                // A control without a parent throws here, inside the try; the empty catch swallows
                // the exception, nothing is painted, and the finally still releases the hdc.
                HandleRef parentHandle = new HandleRef(c.Parent, c.Parent.Handle);
                HandleRef clientHandle = new HandleRef(c, c.Handle);
                POINT p = new POINT(r.X, r.Y);

                // Converts r's corner from parent coordinates to control client coordinates: a
                // control placed at (50,30) with r at (0,0) gives p = (-50,-30).
                MapWindowPoints(parentHandle, clientHandle, ref p, 1);

                POINT oldP = new POINT();
                // With the origin at (-50,-30), the parent's drawing at its (50,30) lands at the
                // control's (0,0); oldP receives the previous origin.
                SetViewportOrgEx(hDc, p.X, p.Y, ref oldP);

                // The erase paints the background first, and the print-client call then draws the
                // parent's client content over it.
                SendMessage(parentHandle, WM_ERASEBKGND, hDc, IntPtr.Zero);
                SendMessage(parentHandle, WM_PRINTCLIENT, hDc, (IntPtr)PRF_CLIENT);

                POINT p2 = new POINT();
                // Restores the original origin so that later drawing on the same context is not
                // offset.
                SetViewportOrgEx(hDc, oldP.X, oldP.Y, ref p2);
            }
            catch { }
            finally
            {
                // The hdc is released only if GetHdc succeeded, because the Graphics cannot be
                // used again until it is released.
                if (hDc != IntPtr.Zero)
                {
                    g.ReleaseHdc(hDc);
                }
            }
        }
    }

}
