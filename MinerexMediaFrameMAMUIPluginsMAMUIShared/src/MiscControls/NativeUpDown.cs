using System;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// Native window hook for an up-down control: releases the handle when the
    /// window is destroyed and suppresses background erasing.
    /// </summary>
    internal class NativeUpDown : NativeWindow
    {
        private const int WM_DESTROY = 0x0002;
        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_NCDESTROY = 0x0082;

        public NativeUpDown()
        {
        }

        protected override void WndProc(ref Message m)
        {
            // The handle is released on destroy, and the message is still passed on so default
            // processing runs.
            if (m.Msg == WM_DESTROY || m.Msg == WM_NCDESTROY)
            {
                ReleaseHandle();
            }
            else if (m.Msg == WM_ERASEBKGND)
            {
                // Returning 1 tells Windows the background is already erased, which avoids
                // flicker; base processing is skipped on purpose.
                m.Result = (IntPtr)1;
                return;
            }

            base.WndProc(ref m);
        }
    }
}
