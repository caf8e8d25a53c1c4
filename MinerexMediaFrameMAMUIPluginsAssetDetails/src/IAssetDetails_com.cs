/*
 * Declares a COM-visible interface with a fixed GUID that exposes one parameterless, void method
 * to COM clients.
 */
using System;
using ClipPlayerView;
using CoreMetadataView;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Minerex.MediaFrame;

namespace Minerex.MediaFrame.MAMUIPlugins.AssetDetails
{
    /// <summary>
    /// Definition of IAssetDetails_com interface
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.Guid("C3E7DADF-3FDB-4984-BAAE-CF5F490E2BE7"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAssetDetails_com
    {
        /// <summary>
        /// Because the interface is dual, COM clients can call this through either its vtable or
        /// IDispatch.
        /// </summary>
        void DummyMethod();

    }

}
