using System;

namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// Interface for operations related to asset properties.
    /// </summary>
    public interface IAssetProperty
    {
        /// <summary>
        /// Gets a list of all possible asset (metadata) properties that can be desired via the GetProperty call.
        /// </summary>
        /// <returns>Array of PropertyDescription objects that detail all of the properties that are
        /// available for a particular asset in the asset store. </returns>
        /// <seealso cref="GetProperties"/>
        PropertyDescription[] GetPropertyDescriptions();

        /// <summary>
        /// Initializes the desired properties to harvest via the GetDesiredProperties.  
        /// </summary>
        /// <remarks>
        /// Only the desired properties will be available.
        /// This method uses the default configuration of GetPropertyDescriptions to set the default list of properties.
        /// </remarks>
        /// <returns>A token to be used in subsequent calls to get properties and to end the
        /// search.</returns>
        Token InitPropertyFilter();
        
        /// <summary>
        /// When a desired property freefrom filtered was initially requested, the AssetManager returned
        /// an asset info.  This method informs the AssetManager at the end of the use of that asset info
        /// that the asset manager will release its resource.
        /// </summary>		
        void EndPropertyFilter( Token propertyFilterToken );
        
        /// <summary>
        /// Sets the desired properties for the property filter.  This api object could be used in conjunction with
        /// the GetPropertyDescriptions method to determine the desired properties.  The default options 
        /// that were setup with the GetPropertyDescriptions method will be used. 
        /// </summary>
        /// <param name="activeToken">The property filter token that was orginally gotten from the GetDesriedProperties Method.</param>
        /// <param name="properties">array of strings indicating any property names '*' are accceptable.</param>
        void SetDesiredProperties(Token activeToken, PropertyDescription[] properties);
    }
} // namespace
