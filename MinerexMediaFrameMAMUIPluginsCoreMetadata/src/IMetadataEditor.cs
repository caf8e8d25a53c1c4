namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{

    /// <summary>
    /// This is only a contract. Each method name gives the direction of a copy. No order between
    /// the calls is enforced at this level.
    /// </summary>
    internal interface IMetadataEditor
    {
        /// <summary>
        /// Updates the display control from cache.
        /// </summary>
        /// <param name="dontUpdateFocused">if set to <c>true</c> [dont update focused].</param>
        void UpdateDisplayControlFromCache(bool dontUpdateFocused);

        /// <summary>
        /// Updates the cache from display control.
        /// </summary>
        void UpdateCacheFromDisplayControl();

        /// <summary>
        /// Clears the display control.
        /// </summary>
        void ClearDisplayControl();

        /// <summary>
        /// Determines whether [is display control data modified].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is display control data modified]; otherwise, <c>false</c>.
        /// </returns>
        bool IsDisplayControlDataModified();
    }
}
