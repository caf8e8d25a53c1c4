using System.Collections.Generic;
using System.Runtime.InteropServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetList
{
    /// <summary>
    /// The order is fixed, so each value keeps its underlying integer from 0 to 3.
    /// </summary>
    public enum AssetState { Disconnected, Recording, Remote, Restricted }

    /// <summary>
    /// Exposes Asset List methods 
    /// </summary>
    [ComVisible(false)]
    public interface IAssetListView : IAssetListControl, IMAMUIManagedMenuControl
    {
        /// <summary>
        /// Event requesting that the host navigate upward - going from a folder to its parent 
        /// This event will not fire unless you explicitly support it by calling AddList and setting 
        /// bEnableNavigateUp = true.
        /// </summary>
        event NavigateUpEventHandler OnNavigateUp;
        /// <summary>
        /// (Deprecated) Event signaling that the items have been activated and sending them 
        /// in an array of objects.  Use Old Com wrapper, but implement functionality to 
        /// handle securing/infrastructure references in Managed Code.
        /// </summary>
        event AssetsActivatedEventHandler OnAssetsActivated;
        /// <summary>
        /// Event signaling that the items have been activated and sending them 
        /// in an array of strings.  Use Old Com wrapper.
        /// </summary>
        event AssetsActivatedAsXMLEventHandler OnAssetsActivatedAsXML;
        /// <summary>
        /// Event signaling that the selection has changed and sending them 
        /// in an array of strings.  Use Old Com wrapper.
        /// </summary>
        event AssetsSelectedAsXMLEventHandler OnAssetsSelectedAsXML;
    }
}
