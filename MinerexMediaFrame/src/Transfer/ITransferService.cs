namespace Minerex.MediaFrame.Transfer
{
    /// <summary>
    /// Interface of the transfer service; the client knows it only by its name (Definition.Services).
    /// </summary>
    public interface ITransferService
    {
    }

    /// <summary>
    /// Interface by which the transfer service reports back; known only by its name.
    /// </summary>
    public interface ITransferResponseHandler
    {
    }
}
