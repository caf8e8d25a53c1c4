using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelriRen
{
    public partial class DropTarget : System.IDisposable
    {
        private IDropTargetHelper m_pDropTargetHelper;
        private IntPtr m_hwnd;   // Handle of the Window

        /// <summary>
        /// A drop target for the window, showing the drag image of drags over it.
        /// </summary>
        public DropTarget(IntPtr hwnd)
        {
            m_hwnd = hwnd;
            m_pDropTargetHelper = new DragDropHelper();
        }

        // Called from the window's drag events, with points in its client coordinates.
        public void DragEnter(Point pt, DragDropEffects effect, IDataObject data)
        {
            if (m_pDropTargetHelper != null)
                m_pDropTargetHelper.DragEnter(m_hwnd, data, pt, effect);
        }

        public void DragOver(Point pt, DragDropEffects effect)
        {
            if (m_pDropTargetHelper != null)
                m_pDropTargetHelper.DragOver(pt, effect);
        }

        public void DragLeave()
        {
            if (m_pDropTargetHelper != null)
                m_pDropTargetHelper.DragLeave();
        }

        public void Drop(Point pt, DragDropEffects effect, IDataObject data)
        {
            if (m_pDropTargetHelper != null)
                m_pDropTargetHelper.Drop(data, pt, effect);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                m_pDropTargetHelper = null;
        }

        // IDisposable            
        public void Dispose()
        {
            // Frees native resources held by this target, so wrap it in using.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
