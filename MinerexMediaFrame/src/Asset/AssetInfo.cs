namespace Minerex.MediaFrame.Asset
{
    #region Using Directives

    using System;
    using System.Xml.Serialization;

    using Minerex.MediaFrame.Metadata;
    #endregion

    /// <summary>
    /// An asset's URI with its property list.
    /// </summary>
    [Serializable]
    [XmlType("AssetInfo")]
    public class AssetInfo
    {
        #region Attributes

        // the properties of an asset
        private PropertyList assetProperties;

        // the asset's URI
        private URI uri;
        #endregion

        #region Constructors

        // constructor
        public AssetInfo()
        {
            this.assetProperties = new PropertyList();
        }

        // constructor
        public AssetInfo(URI uri)
        {
            this.uri = uri;
            this.assetProperties = new PropertyList();
        }

        // creates an asset information object with given uri and properties
        public AssetInfo(URI uri, PropertyList properties)
        {
            this.uri = uri;
            this.assetProperties = properties;
        }
        #endregion

        #region Accessors

        // sets and retrieves the uri of this asset
        [XmlElement("Uri")]
        public URI URI
        {
            get
            {
                return this.uri;
            }
            set
            {
                this.uri = value;
            }
        }

        [XmlElement("Properties")]
        public PropertyList AssetProperties
        {
            get
            {
                return this.assetProperties;
            }
            set
            {
                this.assetProperties = value;
            }
        }
        #endregion

        #region Methods

        // sets an asset's property
        public void SetProperty(String propertyName, Object propertyValue)
        {
            // Behaviour on an existing name depends on PropertyList.Add.
            this.assetProperties.Add(propertyName, propertyValue);
        }

        // gets an asset's property
        public Object GetProperty(String propertyName)
        {
            return this.assetProperties[propertyName];
        }

        /// <summary>
        /// Allow for comparison of asset info.
        /// </summary>
        /// <param name="obj">
        /// The other object.
        /// </param>
        /// <returns>
        /// True if the two are identical, otherwise false.
        /// </returns>
        /// <remarks>
        /// The other object must be of type AssetInfo
        /// </remarks>
        public override bool Equals(object obj)
        {
            AssetInfo otherAssetInfo = obj as AssetInfo;
            if (otherAssetInfo == null)
            {
                return false;
            }

            // URIs are compared by string form; a null URI matches only another null URI.
            if ((this.URI == null ? null : this.URI.ToString()) != (otherAssetInfo.URI == null ? null : otherAssetInfo.URI.ToString()))
            {
                return false;
            }

            // A null property list equals only another null list.
            if (this.AssetProperties == null)
            {
                if (otherAssetInfo.AssetProperties != null)
                {
                    return false;
                }
            }
            else if (!this.AssetProperties.Equals(otherAssetInfo.AssetProperties))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hash based on the URI's string form, consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.uri == null ? 0 : this.uri.ToString().GetHashCode();
        }
        #endregion

    }  // class

} // namespace
