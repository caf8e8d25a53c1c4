using System;
using System.Windows.Forms;

namespace SelriRen
{
    public partial class DropTarget : System.IDisposable
    {
        private unsafe IDropTargetHelper* m_pDropTargetHelper;
        private IntPtr m_hwnd;   // Handle of the Window

        // IDisposable            
        public void Dispose()
        {
            // Frees native resources held by this target, so wrap it in using.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
