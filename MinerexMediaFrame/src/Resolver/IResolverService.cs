namespace Minerex.MediaFrame.Resolver
{
    /// <summary>
    /// Interface of the resolver service; the client knows it only by its name (Definition.Services).
    /// </summary>
    public interface IResolverService
    {
    }
}
