namespace Minerex.MediaFrame.MAMUIPlugins.SearchAndAssetList
{
    /// <summary>
    /// Failures of Initialize, combined with |; Success is none.
    /// </summary>
    [System.Flags]
    public enum Initialize_Result
    {
        Success = 0,
        Error_NoSearchView = 1
    }
}
