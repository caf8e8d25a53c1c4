namespace AuroraClipPlayer
{
    /// <summary>
    /// Enumeration for the status of a clip when being loaded.
    /// </summary>
    public enum LoadStatus
    {
        /// <summary>Clip has not been loaded.</summary>
        NotLoaded,
        /// <summary>Clip is loading.</summary>
        Loading,
        /// <summary>Clip has been loaded successfully.</summary>
        Loaded,
        /// <summary>Clip fails the loading process.</summary>
        LoadFailed
    }
}
