namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer
{
    /// <summary>
    /// Event handler event for Active Transfer Job Count Change.
    /// </summary>
    public delegate void ActiveTransferJobCountChangeHandler();
}
