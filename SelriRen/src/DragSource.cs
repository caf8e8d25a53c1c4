using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelriRen
{
    public class DragSource
    {
        /// <summary>
        /// The constructor does nothing, and instances hold no state.
        /// </summary>
        public DragSource()
        {
        }

        /// <summary>
        /// Drags the data from the control with the bitmap as its drag image: the image goes to
        /// the drag-image helper, then Windows Forms runs the drag. Returns the effect of the drop.
        /// </summary>
        /// <param name="offset">Where the cursor is in the image.</param>
        /// <param name="hBitmap">The image (from GetHbitmap); the helper takes it over.</param>
        /// <param name="colorKey">The colour shown transparent.</param>
        public static DragDropEffects DoDragDrop(ExtendedDataObject data, Control control,
            DragDropEffects allowedEffects, Point offset, IntPtr hBitmap, Color colorKey)
        {
            SHDRAGIMAGE dragImage = new SHDRAGIMAGE();
            dragImage.hbmpDragImage = hBitmap;
            dragImage.ptOffset = offset;
            dragImage.crColorKey = colorKey;
            IDragSourceHelper helper = new DragDropHelper();
            helper.InitializeFromBitmap(dragImage, data.GetDataObject());
            return control.DoDragDrop(data, allowedEffects);
        }
    }

}
