using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Reflection;
using System.Windows.Forms; 
using System.Drawing;

namespace Minerex.MediaFrame.MAMUIPlugins.Seekbar
{
    /// <summary>
    /// Internal helper class to install, listen to and respond to WH_MOUSE_LL hooks attached to
    /// to Seekbar instance.  The particular messages that are hooked and how the code responds to
    /// them is application specific.
    /// </summary>
    class MouseHookHelper
    {
        // Constants as defined in WinUser.h and defined by Microsoft...
        // see http://msdn2.microsoft.com/en-us/library/ms644999.aspx.
        private const int WH_MOUSE_LL = 14;
        private const int WM_MOUSEMOVE = 512; //0x0200;
        private const int WM_LBUTTONDOWN = 513; //0x0201;
        private const int WM_RBUTTONDOWN = 516; //0x0204;
        private const int WM_MBUTTONDOWN = 519; //0x0207;
        private const int WM_LBUTTONUP = 514; //0x0202;
        private const int WM_RBUTTONUP = 517; //0x0205;
        private const int WM_MBUTTONUP = 520; //0x0208;
        private const int WM_LBUTTONDBLCLK = 515; //0x0203;
        private const int WM_RBUTTONDBLCLK = 518; //0x0206;
        private const int WM_MBUTTONDBLCLK = 521; //0x0209;
        private const int WM_MOUSEWHEEL = 522;//0x020A;

        #region MouseHookStructs
        [StructLayout(LayoutKind.Sequential)]
        public class POINT
        {
            public int x;
            public int y;
        }
        // Define a class to keep the point and message hook data together.
        [StructLayout(LayoutKind.Sequential)]
        public class MouseHookStructEx
        {
            public POINT pt;
            public int hwnd;
            public int wHitTestCode;
            public int dwExtraInfo;
            public int mouseData;
        }
        #endregion MouseHookStructs

        #region MouseHooking DllImports and base RetVal for UnHookWindowsHookEx
        [System.Runtime.InteropServices.DllImport("user32.dll",
            CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int SetWindowsHookEx(
           int idHook, MouseHookHelper.HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll",
            CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern bool UnhookWindowsHookEx(int idHook);

        [DllImport("user32.dll",
            CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int CallNextHookEx(int idHook, int nCode, IntPtr wParam, IntPtr lParam);

        #endregion MouseHookDllImports and base RetVal for UnHookWindowsHookEx

        /// <summary>
        /// Static, so every helper instance shares one hook handle; while any instance is hooked,
        /// Hook on another returns early.
        /// </summary>
        private static int m_hook = 0;

        private HookProc MouseHookProcedure;

        /// <summary>
        /// Low-level Windows Hook function signature.  Wraps the implementation of MouseHookProc.
        /// </summary>
        /// <param name="nCode">Windows specific nCode.</param>
        /// <param name="wParam">Type of message hooked.</param>
        /// <param name="lParam">Detailed info about message hooked.</param>
        /// <returns>Return implemenation is application specific.</returns>
        public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        // Event defintions that re-publish the events received from the win32 hook.
        public event System.Windows.Forms.MouseEventHandler OnHookedMouseEvent;

        //
        // Seekbar instance that owns this helper instance.
        //
        private Seekbar m_parent;

        /// <summary>
        /// Horizontal pixels of drag needed per one-frame step.
        /// </summary>
        private int m_scale = 10;

        //
        // What was the X position of the mouse when it was first pressed?
        // we'll compare this value with that of MouseMove msgs to determine
        // the direction of the trackInc/dec
        private Point m_hookPoint;

        // accumulated horizontal movement; once it reaches m_scale in either direction
        // a value change is fired and the bucket is reset

        private int m_scaleBucket;

        /// <summary>
        /// Both branches below fire the same delta, so this flag does not yet change the output.
        /// </summary>
        private bool m_bCheckMonotonic;

        public bool CheckMonotonic
        {
            get
            {
                return (m_bCheckMonotonic);
            }
            set
            {
                m_bCheckMonotonic = value;
            }
        }


        /// <summary>
        /// Set object to track seekbar's hook and scale settings, etc.
        /// </summary>
        /// <param name="parent">Seekbar that owns this helper.</param>
        public MouseHookHelper(Seekbar parent)
        {
            if (parent != null)
            {
                m_parent = parent;

                // Wires to the owner's events only when a parent is given; with null, only
                // explicit Hook/UnHook calls do anything.
                m_parent.KeyDown += new KeyEventHandler(m_parent_KeyDown);
                m_parent.KeyUp += new KeyEventHandler(m_parent_KeyUp);
                m_parent.MouseDown += new MouseEventHandler(m_parent_MouseDown);
                m_parent.MouseUp += new MouseEventHandler(m_parent_MouseUp);
                m_parent.LostFocus += new EventHandler(m_parent_LostFocus);
            }
        }

        public int Scale
        {
            set
            {
                m_scale = value;
            }
            get
            {
                return (m_scale);
            }
        }


        private void m_parent_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                UnHook();
            }
        }

        private void m_parent_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A Ctrl+left press starts shuttling from the press point, converted to screen
                // coordinates to match the hook's points.
                if ((Control.ModifierKeys & (Keys.Control)) != 0)
                {
                    Hook(m_parent.PointToScreen(e.Location));

                }
            }
        }

        private void m_parent_KeyUp(object sender, KeyEventArgs e)
        {
            // if the control key isn't pressed, unhook the mouse...
            // strictly speaking only the ctrl key matters since we're going to send out a flurry of timebase events.  
            if (Control.ModifierKeys != (Keys.Control))
            {
                UnHook();
            }
        }

        private void m_parent_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Ctrl partway through a thumb drag starts shuttling from the current cursor
            // position.
            if (m_parent.DraggingThumb)
            {
                if (e.Control)
                {
                    Hook(Control.MousePosition);
                }
            }
        }

        private void m_parent_LostFocus(object sender, EventArgs e)
        {
        }

        public event HookedValueChangedEventHandler OnHookedValueChanged;
        public delegate void HookedValueChangedEventHandler(int delta);

        public void Hook(Point location)
        {
            // One hook at a time; a second Hook keeps the first anchor point and accumulated
            // bucket.
            if (m_hook != 0)
            {
                return;
            }
            // needed otherwise you get:
            // a callback was made on a garbage collected delegate of type
            MouseHookProcedure = new HookProc(MouseHookProc);
            // Module handle of this assembly, passed as the hook's instance handle.
            IntPtr hInstance = Marshal.GetHINSTANCE(Assembly.GetExecutingAssembly().GetModules()[0]);
            // Zero hooks all threads on the desktop, so every mouse event in the system passes
            // through MouseHookProc while hooked.
            int threadId = 0;

            m_hook=SetWindowsHookEx(
                  WH_MOUSE_LL, MouseHookProcedure, hInstance, threadId);

            //If SetWindowsHookEx fails.
            if (m_hook == 0)
            {
                int errCode = Marshal.GetLastWin32Error();
                // On failure the anchor point and bucket are left untouched and MouseHooked stays
                // false.
                return;
            }
            m_hookPoint = location;
            m_scaleBucket = 0;
        }

        public void UnHook()
        {
            if (m_hook != 0)
            {
                //Uninstalls the hook.
                bool ret = UnhookWindowsHookEx(m_hook);
                // Cleared even if unhooking fails, so a later Hook can install again.
                m_hook = 0;

                //If UnhookWindowsHookEx fails.
                if (ret == false)
                {
                    int errCode = Marshal.GetLastWin32Error();
                }
            }
        }

        public bool MouseHooked
        {
            get
            {
                return (m_hook != 0);
            }
        }

        /// <summary>
        /// Interprets mouse hook messages, fires events that are translated to
        /// timebase events by <see cref="Seekbar"/>.
        /// </summary>
        /// <param name="nCode">Windows specific nCode.</param>
        /// <param name="wParam">Type of message hooked.</param>
        /// <param name="lParam">Detailed info about message hooked.</param>
        /// <returns>1 when a handled mouse move is consumed, otherwise the next hook's result.</returns>
        private int MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // left click up should unhook the sucker regardless of how the hook was initiated...

            MouseHookStructEx MyMouseHookStructEx = (MouseHookStructEx)
               Marshal.PtrToStructure(lParam, typeof(MouseHookStructEx));

            if (nCode < 0)
            {
                return CallNextHookEx(m_hook, nCode, wParam, lParam);
            }
            else
            {
                // A left button release anywhere on screen ends the hook, even outside the
                // seekbar.
                if ((int)wParam == WM_LBUTTONUP)
                {
                    UnHook();
                }
                else if ((Control.ModifierKeys & (Keys.Control)) != 0)
                {
                    
                    // during mousemoves, we shuttle according to position relative to m_hookPoint... 
                    if ((int)wParam == WM_MOUSEMOVE && (OnHookedMouseEvent != null || OnHookedValueChanged != null))
                    {
                        if (OnHookedMouseEvent != null)
                        {
                            MouseEventArgs e = new MouseEventArgs(Control.MouseButtons, 0, MyMouseHookStructEx.pt.x, MyMouseHookStructEx.pt.y, 0);
                            OnHookedMouseEvent(this, e);
                        }

                        if (OnHookedValueChanged != null)
                        {
                            // speed of pointer is affected by m_scale...
                            m_scaleBucket += (MyMouseHookStructEx.pt.x - m_hookPoint.X);
                            
                            // With scale 10, a bucket reaching 10 fires +1 and empties; one event
                            // 30 pixels away still fires only one step.
                            if (m_scaleBucket >= m_scale)
                            {
                                // increment operation...
                                if (CheckMonotonic)
                                {
                                    OnHookedValueChanged(1);
                                }
                                else
                                     OnHookedValueChanged(1);
                                m_scaleBucket = 0;
                            }
                            else if (m_scaleBucket <= -(m_scale))
                            {
                                // dec operation...
                                if (CheckMonotonic)
                                {
                                    OnHookedValueChanged(-1);
                                }
                                else
                                    OnHookedValueChanged(-1);
                                m_scaleBucket = 0;
                            }
                        }

                        // Passed on to the next hook, but returning nonzero blocks the move, so
                        // the cursor stays put while shuttling.
                        CallNextHookEx(m_hook, nCode, wParam, lParam);
                        return 1;
                    }
                    else
                    {
                        return CallNextHookEx(m_hook, nCode, wParam, lParam);
                    }
                }
                
                else // the control key isn't pressed, unhook the mouse...
                {
                    // Releasing Ctrl during any hooked message ends shuttling; the message still
                    // goes on to the next hook.
                    UnHook();
                }
            }

            return CallNextHookEx(m_hook, nCode, wParam, lParam);
        }


    // End hooks
	}
}
