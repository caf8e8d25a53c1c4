namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ActiveX
{
    /// <summary>
    /// Used for interacting with our ActiveX controls in conjucntion with 
    /// ActiveXKeyStrokeProcessingAdapterControl
    /// </summary>
    public interface IActiveXKeyStrokeProcessing
    {
        /// <summary>
        /// Used to enable/disable hotkeys (only if the current ActiveX control has focus)
        /// </summary>
        bool ActiveXKeyStrokeProcessingEnabled { get; set; }
   } 
}
