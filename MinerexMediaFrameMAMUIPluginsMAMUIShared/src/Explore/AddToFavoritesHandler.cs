namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// Event handler for Add To Favorites action
    /// </summary>
    public delegate void AddToFavoritesEventDelegate(Explore.FavoriteGroups group, URI uri);
}
