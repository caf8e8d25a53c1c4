using System;
using System.Xml.Serialization;


namespace Minerex.MediaFrame.ASK
{
    /// <summary>
    /// Contains a collection of flags that represent a combination of ASK event triggers.
    /// </summary>
    [Serializable]
    [Flags]
    public enum AskEventType
    {
        /// <summary>
        /// None is zero, so a filter of None matches no events, and bitwise tests against it are
        /// always false.
        /// </summary>
        None = 0,

        DeviceAdded   = (1 << 0),
        DeviceRemoved = (1 << 1),
        DeviceChanged = (1 << 2),

        DeviceUp   = (1 << 3),
        DeviceDown = (1 << 4),
                
        DomainAdded   = (1 << 5),
        DomainRemoved = (1 << 6),
        DomainChanged = (1 << 7),
        
        DomainUp   = (1 << 8),
        DomainDown = (1 << 9),

        /// <summary>
        /// Discoveries the Explore view subscribes to: a folder found to hold no children,
        /// an item found in the catalog, network or project view.
        /// </summary>
        CHILDLESS_DIR_DISCOVERED = (1 << 11),
        EXPLORE_CATALOG_VIEW_ITEM_DISCOVERED = (1 << 12),
        EXPLORE_NETWORK_VIEW_ITEM_DISCOVERED = (1 << 13),
        EXPLORE_PROJECT_VIEW_ITEM_DISCOVERED = (1 << 14),

        /// <summary>
        /// The client has obtained the domain's query providers (the search lists them).
        /// </summary>
        OBTAINED_QUERY_PROVIDERS = (1 << 10),
        
        /// <summary>
        /// Any must be widened whenever a new flag is added, or subscribers using Any will miss the
        /// new event.
        /// </summary>
        Any   
        = DeviceAdded   | DeviceRemoved | DeviceChanged 
        | DeviceUp      | DeviceDown 
        | DomainAdded   | DomainRemoved | DomainChanged
        | DomainUp      | DomainDown
        | CHILDLESS_DIR_DISCOVERED | EXPLORE_CATALOG_VIEW_ITEM_DISCOVERED
        | EXPLORE_NETWORK_VIEW_ITEM_DISCOVERED | EXPLORE_PROJECT_VIEW_ITEM_DISCOVERED
        | OBTAINED_QUERY_PROVIDERS
    }
}
