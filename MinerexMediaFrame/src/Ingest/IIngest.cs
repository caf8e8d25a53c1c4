namespace Minerex.MediaFrame.Ingest
{
    /// <summary>
    /// Interface of the ingest service; the client knows it only by its name (Definition.Services).
    /// </summary>
    public interface IIngest
    {
    }

    public delegate void IngestStateEventHandler(object sender, IngestStateEventArgs e);

    public delegate void IngestResultEventHandler(object sender, IngestResultEventArgs e);
}
