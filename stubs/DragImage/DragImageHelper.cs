// Stands in for the Windows shell's drag-image helper (the DragDropHelper COM object with its
// IDragSourceHelper and IDropTargetHelper interfaces), which Linux lacks. No shell window shows
// the image: the source side keeps the image and its offset in the data object, as the shell
// does, and the target side keeps that image and where over its window it would be shown.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelriRen
{
    /// <summary>
    /// The drag image handed to the helper (the shell's SHDRAGIMAGE).
    /// </summary>
    internal class SHDRAGIMAGE
    {
        public IntPtr hbmpDragImage;
        public Point ptOffset;
        public Color crColorKey;
    }

    internal interface IDragSourceHelper
    {
        void InitializeFromBitmap(SHDRAGIMAGE dragImage, IDataObject dataObject);
    }

    internal interface IDropTargetHelper
    {
        void DragEnter(IntPtr hwndTarget, IDataObject dataObject, Point pt, DragDropEffects effect);
        void DragOver(Point pt, DragDropEffects effect);
        void DragLeave();
        void Drop(IDataObject dataObject, Point pt, DragDropEffects effect);
    }

    /// <summary>
    /// Both helpers in one object, as the shell's DragDropHelper.
    /// </summary>
    internal class DragDropHelper : IDragSourceHelper, IDropTargetHelper
    {
        /// <summary>The format under which the shell keeps the drag image in the data object.</summary>
        public const string DragImageFormat = "DragImageBits";

        /// <summary>The image of the drag; on the target side null while no drag is over it.</summary>
        public SHDRAGIMAGE Image;
        public IntPtr Window;
        public Point Position;
        public DragDropEffects Effect;

        public void InitializeFromBitmap(SHDRAGIMAGE dragImage, IDataObject dataObject)
        {
            Image = dragImage;
            if (dataObject != null)
                dataObject.SetData(DragImageFormat, false, dragImage);
        }

        public void DragEnter(IntPtr hwndTarget, IDataObject dataObject, Point pt, DragDropEffects effect)
        {
            Window = hwndTarget;
            Image = dataObject != null ? dataObject.GetData(DragImageFormat) as SHDRAGIMAGE : null;
            DragOver(pt, effect);
        }

        public void DragOver(Point pt, DragDropEffects effect)
        {
            Position = pt;
            Effect = effect;
        }

        public void DragLeave()
        {
            Image = null;
            Window = IntPtr.Zero;
        }

        public void Drop(IDataObject dataObject, Point pt, DragDropEffects effect)
        {
            DragOver(pt, effect);
            DragLeave();
        }
    }
}
