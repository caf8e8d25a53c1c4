using System.Runtime.InteropServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
    /// <summary>
    /// Defines the interface of the Explore tree control. This interface provides
    /// developer the control and client to query the most recent selected item,
    /// set the selected item, and handle events that are raised when the selection
    /// changes.
    /// </summary>
    [GuidAttribute("6C749A97-B764-4d96-8A06-D5A6190A9587")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IExploreControl : IMAMUIManagedMenuControl
    {

        /// <summary>
        /// Sets the selected object to be the given object.
        /// </summary>
        /// <param name="selectedItem">An object that is contained in the current data source.</param>
        ///<returns> The result of the operation true if ok or false if not.</returns> 
        /// <exception cref="MAMUINotSupportedException">Thrown when the item cannot be found in the current data source.</exception>
        /// <docmap:api title="SetSelectedItem" order="1"/>
        bool SetSelectedItem(object selectedItem);


        /// <summary>
        /// Sets the given asset to be synchronized to.
        /// </summary>
        /// <param name="selectedItem">An object that is contained in the current data source.</param>
        ///<returns> The result of the operation true if ok or false if not.</returns> 
        /// <exception cref="MAMUINotSupportedException">Thrown when the item cannot be found in the current data source.</exception>
        /// <docmap:api title="SynchronizeAsset" order="2"/>
        bool SynchronizeAsset(object selectedItem);


        /// <summary>
        /// Navigate one level up the tree.
        /// </summary>
        /// <docmap:api title="NavigateUp" order="3"/>
        void NavigateUp();

        /// <summary>
        /// Loads the Control with whatever field is selected in the ExploreJob
        /// </summary>
        void Load();

        /// <summary>
        /// Event that is raised when the selection changes.
        /// </summary>
        event SelectionChangedDelegate SelectionChanged;

        /// <summary>
        /// Event that is raised when the media asset represented in the Explore
        /// tree needs to synchronize data.
        /// </summary>
        event SynchronizeExploreAssetDelegate SynchronizeExploreAsset;

        /// <summary>
        /// Event that is raised when more children of a node are requested.
        /// </summary>
        event MoreChildrenDelegate MoreChildren;

        /// <summary>
        /// Event that is raised when BeginGetChildrenAsync is called by our
        /// control to request for more childrens from the host. Then the
        /// EndGetChildren event will be raised when this client has finished
        /// adding the requested children in the host thread.
        /// </summary>
        event BeginGetChildrenDelegate BeginGetChildren;

        /// <summary>
        /// Event that is raised when BeginGetChildrenAsync is called by our
        /// control to request for more childrens from the host.
        /// </summary>
        event EndGetChildrenDelegate EndGetChildren;
    }
}
