/*
 * Placeholder panel shown while no asset is loaded: a centered label, an optional waiting
 * animation and a drop area that accepts a single dragged asset. Drag enter and over decide
 * whether to allow the drop, then pass the point (converted to client coordinates) and the chosen
 * effect to the drop helper. A drop raises OnGotAssetDrop with the first dragged item.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.Metadata;

using SelriRen;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetDetails
{
    internal partial class NoAssetLoaded : UserControl
    {
        /// <summary>
        /// The dropped item arrives as object because it may be either a LogicalAsset or an
        /// AssetInfo.
        /// </summary>
        public delegate void GotAssetDrop(object asset);
        
        GotAssetDrop gotAssetDropHandlers;
        public event GotAssetDrop OnGotAssetDrop
        {
            // Synchronized accessors lock on this instance, so handlers added or removed at the
            // same time are not lost.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                gotAssetDropHandlers += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                gotAssetDropHandlers -= value;
            }
        }

        public NoAssetLoaded()
        {
            // Set before InitializeComponent so that later resource lookups use the application's
            // current culture.
            Properties.Resources.Culture = Application.CurrentCulture;
            
            InitializeComponent();
            // The animation starts hidden, so ShowProgressAnim first reads false.
            waitingControl1.Visible = false;
            // Reading Handle creates the window handle if it does not exist yet.
            m_dropHelper = new DropTarget(Handle);
        }

        public bool ShowProgressAnim
        {
            get
            {
                // Visibility stands in for the running state, because the setter changes both
                // together.
                return waitingControl1.Visible;
            }
            set
            {
                if (value)
                {
                    waitingControl1.Start();
                }
                else
                {
                    waitingControl1.Stop();
                }
                waitingControl1.Visible = value;
            }
        }

        /// <summary>
        /// Routes text to the label, so callers change the message shown rather than the control's
        /// own text.
        /// </summary>
        public string Text
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }

        #region Drag drop
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Only a single item is accepted: dragging two LogicalAssets, or data of any other
            // type, gives None.
            if ((drgevent.Data.GetDataPresent(typeof(LogicalAsset[])) && (drgevent.Data.GetData(typeof(LogicalAsset[])) as LogicalAsset[]).Length == 1) ||
                (drgevent.Data.GetDataPresent(typeof(Minerex.MediaFrame.Asset.AssetInfo[])) && (drgevent.Data.GetData(typeof(Minerex.MediaFrame.Asset.AssetInfo[])) as Minerex.MediaFrame.Asset.AssetInfo[]).Length == 1))
                drgevent.Effect = DragDropEffects.Move;
            else
                drgevent.Effect = DragDropEffects.None;

            // The helper is called after Effect is set, so it receives the decision just made.
            m_dropHelper.DragEnter(PointToClient(new Point(drgevent.X, drgevent.Y)), drgevent.Effect, drgevent.Data);
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if ((drgevent.Data.GetDataPresent(typeof(LogicalAsset[])) && (drgevent.Data.GetData(typeof(LogicalAsset[])) as LogicalAsset[]).Length == 1) ||
                (drgevent.Data.GetDataPresent(typeof(Minerex.MediaFrame.Asset.AssetInfo[])) && (drgevent.Data.GetData(typeof(Minerex.MediaFrame.Asset.AssetInfo[])) as Minerex.MediaFrame.Asset.AssetInfo[]).Length == 1))
                drgevent.Effect = DragDropEffects.Move;
            else
                drgevent.Effect = DragDropEffects.None;
            System.Drawing.Point p = PointToClient(new Point(drgevent.X, drgevent.Y));
            m_dropHelper.DragOver(p, drgevent.Effect);

            base.OnDragOver(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            Point p = PointToClient(new Point(drgevent.X, drgevent.Y));
            m_dropHelper.Drop(p, drgevent.Effect, drgevent.Data);

            // LogicalAsset is checked first, so if both formats are present the AssetInfo array is
            // ignored.
            if (drgevent.Data.GetDataPresent(typeof(LogicalAsset[])))
            {
                LogicalAsset[] data = drgevent.Data.GetData(typeof(LogicalAsset[])) as LogicalAsset[];
                if (gotAssetDropHandlers != null)
                {
                    // Only the first element is sent, since the drag checks allow a move only for
                    // one-item arrays.
                    gotAssetDropHandlers(data[0]);
                }
            }
            else if (drgevent.Data.GetDataPresent(typeof(Minerex.MediaFrame.Asset.AssetInfo[])))
            {
                Minerex.MediaFrame.Asset.AssetInfo[] data = drgevent.Data.GetData(typeof(Minerex.MediaFrame.Asset.AssetInfo[])) as Minerex.MediaFrame.Asset.AssetInfo[];
                if (gotAssetDropHandlers != null)
                {
                    gotAssetDropHandlers(data[0]);
                }
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            // Matches the DragEnter call that was made on the helper when the drag entered.
            m_dropHelper.DragLeave();
            base.OnDragLeave(e);
        }
        #endregion
    }
}
