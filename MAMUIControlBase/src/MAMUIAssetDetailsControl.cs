using System;
using System.Windows.Forms;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    /// <summary>
    /// What the asset details controller calls on each of its views.
    /// </summary>
    public interface IMAMUIAssetDetailsControl
    {
        void Initialize();
        void Unload();
        void Cleanup();
        void ShowErrorPanel(string message);
        void HideErrorPanel();
    }

    /// <summary>
    /// A view of the asset details. Unload drops the current asset but keeps the view ready for
    /// the next. A subclass that sets AllowDrop accepts a drop of exactly one LogicalAsset or
    /// AssetInfo (as LogicalAsset[]/AssetInfo[] data) and passes it on to OnGotAssetDrop.
    /// </summary>
    public class MAMUIAssetDetailsControl : MAMUIControl, IMAMUIAssetDetailsControl
    {
        public delegate void GotAssetDrop(object asset);

        /// <summary>
        /// Static: raised for a drop on any details view, with the LogicalAsset or AssetInfo.
        /// </summary>
        public static event GotAssetDrop OnGotAssetDrop;

        /// <summary>
        /// The media player and browser attached to this view; nothing in the tree attaches one.
        /// </summary>
        protected object m_MediaPlayer;
        protected object m_MediaBrowser;

        public virtual void Unload()
        {
        }

        #region Drag drop

        /// <summary>
        /// The single LogicalAsset or AssetInfo in the data, or null for anything else (an empty
        /// array or several items too). LogicalAsset[] wins if both are present.
        /// </summary>
        private static object GetDroppedAsset(IDataObject data)
        {
            if (data == null)
                return null;
            Array items = null;
            if (data.GetDataPresent(typeof(LogicalAsset[])))
                items = data.GetData(typeof(LogicalAsset[])) as LogicalAsset[];
            else if (data.GetDataPresent(typeof(AssetInfo[])))
                items = data.GetData(typeof(AssetInfo[])) as AssetInfo[];
            return (items != null && items.Length == 1) ? items.GetValue(0) : null;
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            drgevent.Effect = GetDroppedAsset(drgevent.Data) != null ? DragDropEffects.Move : DragDropEffects.None;
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            drgevent.Effect = GetDroppedAsset(drgevent.Data) != null ? DragDropEffects.Move : DragDropEffects.None;
            base.OnDragOver(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            object asset = GetDroppedAsset(drgevent.Data);
            GotAssetDrop handler = OnGotAssetDrop;
            if (asset != null && handler != null)
                handler(asset);
        }

        #endregion
    }
}
