/*
 * Shows a drag image over the desktop while a Windows Forms drag-and-drop runs from a source
 * control. Initiate loads the image into a 32-bit image list, starts the image drag through
 * DragHelper, then blocks in DoDragDrop. QueryContinueDrag has to be wired to the source control's
 * QueryContinueDrag event so that, during that call, it can enter and then move the image. When
 * DoDragDrop returns, Initiate ends the image drag and clears the dragging flag.
 */
using System.Windows.Forms;
using System.Drawing;


namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Helpers
{
    public class DesktopImageDragSourceManager
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="dragSourceWindow"></param>
        public DesktopImageDragSourceManager(Control dragSourceWindow)
        {
            m_DragImageList = new ImageList();
            m_DragImageList.ColorDepth = ColorDepth.Depth32Bit;
            m_bDragging = false;
            m_bDragInitialized = false;
            m_DragSourceWindow = dragSourceWindow;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mousePosRelativeToDragImage"></param>
        /// <param name="imageScreenPos"></param>
        /// <param name="dragData"></param>
        /// <param name="dragImage"></param>
        /// <param name="dragDropEffects"></param>
        public void Initiate(Point mousePosRelativeToDragImage, Point imageScreenPos, object dragData,
            Image dragImage, DragDropEffects dragDropEffects)
        {
            m_DragImageList.Images.Clear();
            // ImageSize is taken from the image before adding it, so the list keeps it at its own
            // size; index 0 in BeginDrag is this single image.
            m_DragImageList.ImageSize = dragImage.Size;
            m_DragImageList.Images.Add(dragImage);
            m_DragImageStartPoint = imageScreenPos;
            m_bDragging = true;
            // Reset so the first QueryContinueDrag of this drag enters the image instead of moving
            // it.
            m_bDragInitialized = false;

            if (DragHelper.ImageList_BeginDrag(m_DragImageList.Handle, 0,
                mousePosRelativeToDragImage.X, mousePosRelativeToDragImage.Y))
            {
                // Blocks until drop or cancel; QueryContinueDrag is raised from inside this call.
                m_DragSourceWindow.DoDragDrop(dragData, dragDropEffects);
                DragHelper.ImageList_DragLeave(DragHelper.GetDesktopWindow());
                DragHelper.ImageList_EndDrag();
            }

            // Outside the if, so a failed begin still clears the flag.
            m_bDragging = false;
        }

        

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (m_bDragging)
            {
                Point posImageScreenNew =
                    Control.MousePosition;
                // Example: mouse at (300,200) with start point (250,180) gives (50,20).
                posImageScreenNew.X -= m_DragImageStartPoint.X;
                posImageScreenNew.Y -= m_DragImageStartPoint.Y;

                if (!m_bDragInitialized)
                {
                    m_bDragInitialized = true;

                    DragHelper.ImageList_DragEnter(
                        DragHelper.GetDesktopWindow(), posImageScreenNew.X, posImageScreenNew.Y);
                }
                else
                {
                    DragHelper.ImageList_DragMove(posImageScreenNew.X, posImageScreenNew.Y);
                }
            }
        }


        public bool Dragging { get { return m_bDragging; } }

        private ImageList m_DragImageList;
        private bool m_bDragging;      // Flag to indicate if we are currently D&D
        private bool m_bDragInitialized;
        private Point m_DragImageStartPoint;
        private Control m_DragSourceWindow;
    }
}
