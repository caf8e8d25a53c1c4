namespace Minerex.MediaFrame.Definition
{
    /// <summary>
    /// The ports the core services listen on unless the configuration file says otherwise.
    /// </summary>
    public enum DefaultPortsEnum
    {
        ASKService = 8001
    }
}
