namespace Minerex.MediaFrame.Proxy
{
    /// <summary>
    /// Interface of the proxy (storyboard) manager service; the client knows it only by its name
    /// (Definition.Services).
    /// </summary>
    public interface IStoryboardManager
    {
    }
}
