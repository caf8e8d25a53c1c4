namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// Indicates whether to show up/down/error arrows on a folder
    /// node in the explorer
    /// </summary>
    public enum NodeState
    {
       /// <summary>
       /// Down is the default value at 0.
       /// </summary>
       Down,
       Up,
       Error
    }
}
