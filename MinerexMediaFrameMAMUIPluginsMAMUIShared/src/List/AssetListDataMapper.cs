using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Classification;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Asset;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
    /// <summary>
    /// Provides the data mapping function of an Asset List
    /// </summary>
    public class AssetListDataMapper
    {
        /// <summary>
        /// Shared service
        /// </summary>
        static AskService m_askService;

		private static void SetForeColor(object asset, ListViewItem lvi)
		{
			LogicalAsset logAsset = asset as LogicalAsset;
            // Blue marks logical assets with zero or one associated URI. Every other asset keeps
            // the default colour.
            if (asset is LogicalAsset && (logAsset.AssociatedUris.Length<=1))
			{
                lvi.ForeColor=Color.Blue;
			}

		}

        /// <summary>
        /// Given an object (<see cref="AssetInfo"/> or <see cref="URI"/>), creates a row item for this asset
        /// </summary>
        /// <param name="list">Asset list, owner of this item</param>
        /// <param name="asset">Asset info or URI</param>
        /// <returns>Newly created item</returns>
        static public ListViewItem AddRowItem(AssetList list, object asset)
        {
            ListViewItem item = null;

            // get image index
            int imageIndex = GetImageIndex(asset);

            // get URI
            URI uri = null;
            // For an unsupported object this returns null and nothing is added to the list, so
            // callers must check the result.
            if (GetURI(asset, out uri) == false)
            {
                return null;
            }

            // set the item
            string emptyString = "-";
            // Each AddSubItem call below inserts at its column's index. When every column has a
            // descriptor, the "-" placeholder is pushed past the last column, and item.Text ends
            // up holding column 0's value.
            item = list.Items.Add(emptyString);
            if (item != null)
            {
                // add subitem by column
                foreach (ColumnHeader column in list.Columns)
                {
                    AddSubItem(item, column, asset);
                }
               
                // check if any properties exist and can be accessed
                bool hasAnyProperty = HasAnyProperties(asset);
                if (!hasAnyProperty)
                {
                    // State image 0 flags rows whose properties cannot be read. For a logical
                    // asset, the text set below replaces column 0's value.
                    item.StateImageIndex = 0;
                    if (asset is LogicalAsset)
                    {
                        item.Text = Resources.AssetListDataMapper_UnresolvedLogicalAsset;
                    }
                }

                // general settigs
                item.Tag = asset;
                // The name is the URI string, which is the key ListView uses for Items.Find and
                // ContainsKey. A TemporalURI is named after its URI rebuilt without the temporal
                // segment, so segments of the same media share one name.
                item.Name = uri.ToString();
                item.ImageIndex = imageIndex;
				SetForeColor(asset, item);
            }

            return item;
        }

        /// <summary>
        /// Fill all items with sub items
        /// </summary>
        /// <param name="list">List view</param>
        static public void RefillAllRowItems(AssetList list)
        {
            // Each row is rebuilt from the asset that AddRowItem stored in its Tag.
            foreach (ListViewItem item in list.Items)
            {
                RefillRowItem(list, item);
            }
        }

        /// <summary>
        /// Fill one of items with sub items
        /// </summary>
        /// <param name="list">List view</param>
        /// <param name="item">Item</param>
        static public void RefillRowItem(AssetList list, ListViewItem item)
        {
            foreach (ColumnHeader column in list.Columns)
            {
                // Existing cells are rewritten in place, and a column exactly one past the last
                // cell is appended. Columns are visited in index order, so after one append every
                // later column also appends. Unlike AddSubItem, this fills columns that have no
                // ColumnTypeDescriptor too, keyed by the column name.
                if (column.Index < item.SubItems.Count)
                {
                    SetSubItem(column, item.SubItems[column.Index], item.Tag);
                }
                else if (column.Index == item.SubItems.Count)
                {
                    // add new item
                    ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem(
                        item, string.Empty);
                    SetSubItem(column, subitem, item.Tag);
                    // The index equals SubItems.Count here, so this insert is an append.
                    item.SubItems.Insert(column.Index, subitem);
                }
            }

        }

        /// <summary>
        /// Gets URI from an object
        /// </summary>
        /// <param name="asset">MAM asset</param>
        /// <param name="uri">URI</param>
        /// <returns>True if the object is supported in this method</returns>
        static public bool GetURI(object asset, out URI uri)
        {
            // Supported inputs are AssetInfo, Identity, LogicalAsset, TemporalURI and URI.
            // Anything else, including null, gives false.
            bool ret = false;

            // check object type
            if (asset is AssetInfo)
            {
                uri = (asset as AssetInfo).URI;
                ret = true;
            }
            else if (asset is Identity)
            {
                uri = (asset as Identity).Uri;
                ret = true;
            }
            else if (asset is LogicalAsset)
            {
                uri = (asset as LogicalAsset).uri;
                ret = true;
            }
            else if (asset is TemporalURI)
            {
                // This test sits ahead of the URI branch. That way a temporal URI is rebuilt from
                // its URL and type, dropping the segment, instead of being returned as it is.
                TemporalURI tempUri = asset as TemporalURI;

                // chop the duration parameters off the URI
                uri = new URI(tempUri.URL, tempUri.RegisteredType);
                ret = true;
            }
            else if (asset is URI)
            {
                uri = asset as URI;
                ret = true;
            }
            else
            {
                // The out parameter must always be assigned; null goes with a false result.
                uri = null;
            }

            return ret;
        }

        /// <summary>
        /// Gets the image index from the resource
        /// </summary>
        /// <param name="asset">Asset object</param>
        /// <returns>Image index of the asset object</returns>
        static public int GetImageIndex(object asset)
        {
            int imageIndex = -1;

            // The service is fetched once and cached in a static field. If GetInstance returns
            // null, this call returns -1 and the next call tries again.
            if (m_askService == null)
            {
                m_askService = AskService.GetInstance();
            }

            if (m_askService != null)
            {
                // locate the PrimaryPhysicalAsset uri 
                URI theURI = null;
                // A logical asset takes its icon from its primary physical asset's type. It falls
                // back to its own URI when there is no primary.
                if (asset is LogicalAsset)
                {
                    theURI = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset((
                        asset as LogicalAsset).AssociatedUris);
                }

                // if theURI is still null, set theURI to asset object
                if (theURI == null)
                {
                    // The result is ignored. For an unsupported object theURI stays null and the
                    // index stays -1.
                    AssetListDataMapper.GetURI(asset, out theURI);
                }

                // find the image index for theURI
                if (theURI != null)
                {
                    imageIndex = m_askService.RegisteredTypeImageList.GetImageIndex(theURI);
                }
            }

            return imageIndex;
        }

        /// <summary>
        /// Assignes the values to a subitem
        /// </summary>
        /// <param name="column">Column header for this subitem</param>
        /// <param name="subItem">SubItem</param>
        /// <param name="asset">MAM asset or URI</param>
        static void SetSubItem(ColumnHeader column, ListViewItem.ListViewSubItem subItem, object asset)
        {
            // The column name is the property key unless the Tag holds a ColumnTypeDescriptor,
            // whose PropertyName then wins.
            string propName = column.Name;
            ColumnTypeDescriptor colDesc = null;

            if (column.Tag is ColumnTypeDescriptor)
            {
                colDesc = column.Tag as ColumnTypeDescriptor;
            }
            if (colDesc != null)
            {
                propName = colDesc.PropertyName;
            }

            // Tag is cleared so a refilled cell keeps nothing from an earlier asset. Only the
            // location, proxy and locked columns and DateTime columns set it again.
            subItem.Tag = null;

            // check for non standard properties
            if (propName == "Location_Online_Offline")
            {
                // Location 
                SetLocationInfo(subItem, asset);
            }
            else if (propName == "Proxy_Status")
            {
                // Proxy Status
                SetProxyStatus(subItem, asset);
            }
            else if (propName == "metadataIsProtected")
            {
                // Locked status
                SetLockedStatus(subItem, asset);
            }
            else if (propName == "PrimaryPhysicalAsset_Duration")
            {
                // set duration from a primaryPhysicalAsset
                SetPrimaryPhysicalAssetDuration(subItem, asset);
            }
            else if (propName == "Domain_Name")
            {
                // set domain name
                SetDomainName(subItem, asset);
            }
            else
            {
                // default action gets the text value
                subItem.Text = GetSubitemText(propName, asset);
            }

            // for datetime we need to prepate for sorting
            // save the datetime into the Tag member so when sort is called I can get a good value for comparison
            if (colDesc != null && colDesc.DataType.Name == "DateTime")
            {
                // Tag gets the parsed value as the sort key. Text that does not parse, including
                // empty text, becomes DateTime.MinValue and sorts before every real date. Parsing
                // uses the current culture, so the cell text must be in a format that culture
                // accepts.
                DateTime dt;
                if (!DateTime.TryParse(subItem.Text, out dt))
                {
                    dt = DateTime.MinValue;
                }
                subItem.Tag = dt;
            }
        }
        
        /// <summary>
        /// Add a new sub item
        /// </summary>
        /// <param name="item"></param>
        /// <param name="column"></param>
        /// <param name="asset"></param>
        static bool AddSubItem(ListViewItem item, ColumnHeader column, object asset)
        {
            bool ret = false;

            // Only columns tagged with a ColumnTypeDescriptor get a cell; the others are skipped.
            // The caller ignores the returned flag.
            if (column.Tag is ColumnTypeDescriptor)
            {
                ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem();
                SetSubItem(column, subitem, asset);
                item.SubItems.Insert(column.Index, subitem);

                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Sets Domain Name
        /// </summary>
        /// <param name="subItem">Sub item</param>
        /// <param name="asset">MAM asset</param>
        static bool SetDomainName(ListViewItem.ListViewSubItem subItem, object asset)
        {
            // check object type
            if (asset is AssetInfo)
            {
                subItem.Text = (asset as AssetInfo).URI.Domain;
                return true;
            }
            else if (asset is LogicalAsset)
            {
                subItem.Text = (asset as LogicalAsset).uri.Domain;
                return true;
            }


            // Other asset types leave Text untouched, so on a refill the previous value stays.
            return false;
        }

        /// <summary>
        /// Sets Locked Status
        /// </summary>
        /// <param name="subItem">Sub item</param>
        /// <param name="asset">MAM asset</param>
        static bool SetLockedStatus(ListViewItem.ListViewSubItem subItem, object asset)
        {
            // For a logical asset this holds "True" or "False" from IsProtected; for every other
            // type it stays empty. The cell text is always cleared, so the status lives only in
            // Tag.
            LockedStatusProperties props = new LockedStatusProperties();

            // check object type
            if (asset is LogicalAsset)
            {
                props.Add( (asset as LogicalAsset).IsProtected.ToString());
            }
            subItem.Text = string.Empty;
            subItem.Tag = props;
            return true;
        }


        /// <summary>
        /// Sets Proxy Status
        /// </summary>
        /// <param name="subItem">Sub item</param>
        /// <param name="asset">MAM asset</param>
        static bool SetProxyStatus(ListViewItem.ListViewSubItem subItem, object asset)
        {
            ProxyStatusProperties props = new ProxyStatusProperties();
            // For other asset types neither Text nor Tag is set here, so Tag stays null as
            // SetSubItem left it.
            if (asset is LogicalAsset)
            {
                LogicalAsset logicalAsset = asset as LogicalAsset;
                RegisteredType[] types = {
                                            ProxyAssets.MPEG4RegisteredType,
                                            ProxyAssets.WindowsMediaRegisteredType,
                                            ProxyAssets.MPEGRegisteredType,
                                            ProxyAssets.RealRegisteredType
                                         };
                 
                // The order of this array fixes the order of entries in the Tag. The break stops
                // after the first matching URI, so each type is listed at most once.
                foreach(RegisteredType type in types)
                {
                    // foreach casts each associated URI to TemporalURI, so an element of any other
                    // type throws InvalidCastException here.
                    foreach (TemporalURI uri in logicalAsset.AssociatedUris)
                    {
                        if (uri.RegisteredType.Equals(type) == true)
                        {
                            props.Add(type.ToString());
                            break;
                        }
                    }
                }


                subItem.Text = string.Empty;
                subItem.Tag = props;
            }

            return true;
        }

        /// <summary>
        /// Sets Location
        /// </summary>
        /// <param name="subItem">Sub item</param>
        /// <param name="asset">MAM asset</param>
        static bool SetLocationInfo(ListViewItem.ListViewSubItem subItem, object asset)
        {
            bool ret = false;

            LocationProperties props = null;


            // An existing LocationProperties in Tag is emptied and reused rather than replaced.
            if (subItem.Tag is LocationProperties)
            {
                props = subItem.Tag as LocationProperties;
                props.Clear();
            }
            else
            {
                props = new LocationProperties();
            }

            // check object type
            if (asset is AssetInfo)
            {
                AssetInfo assetInfo = asset as AssetInfo;
                URIClassificationHelper helper = new URIClassificationHelper();

                // Both tests run independently, so one asset can carry both physical_online and
                // physical_offline.
                if (helper.IsOnlineMaterial(assetInfo.URI) == true)
                {
                    props.Add("physical_online");
                }
                if (helper.IsOfflineMaterial(assetInfo.URI) == true)
                {
                    props.Add("physical_offline");
                }

                ret = true;
            }
            else if (asset is LogicalAsset)
            {
                LogicalAsset logAsset = asset as LogicalAsset;
                bool addOnline = false;
                bool addOffline = false;
                URIClassificationHelper helper = new URIClassificationHelper();

                // Each flag is added at most once. The loop stops as soon as both have been found.
                foreach(URI uri in logAsset.AssociatedUris)
                {
                    if ( (helper.IsOnlineMaterial(uri) == true) && 
                        (addOnline == false))
                    {
                        props.Add("logical_online");
                        addOnline = true;
                    }
                    if ( (helper.IsOfflineMaterial(uri) == true) &&
                        (addOffline == false))
                    {
                        props.Add("logical_offline");
                        addOffline = true;
                    }
                    if (addOnline && addOffline)
                    {
                        break;
                    }
                }

                ret = true;
            }
            else if (asset is Identity)
            {
                Identity id = asset as Identity;

                // Proxy and NRCS device identities get no location entry. The three archive types
                // count as offline, and any other device counts as online.
                if ( !(id.Uri.RegisteredType == ManagedDevicesContainers.ProxyRegisteredType) &&
                    !(id.Uri.RegisteredType == ManagedDevicesContainers.NrcsRegisteredType) )
                {
                    if ( (id.Uri.RegisteredType == ManagedDevicesContainers.AvalonArchiveRegisteredType)
                        || (id.Uri.RegisteredType == ManagedDevicesContainers.DivaCategoryRegisteredType)
                        || (id.Uri.RegisteredType == ManagedDevicesContainers.FlashNETArchiveRegisteredType)
                        )
                    {
                        props.Add("device_offline");
                    }
                    else
                    {
                        props.Add("device_online");
                    }
                }

                ret = true;
            }

            // Unsupported types still get an empty LocationProperties in Tag, blank text and a
            // false result.
            subItem.Tag = props;
            subItem.Text = "";

            return ret;
        }

        /// <summary>
        /// Sets Duration of  PrimaryPhysicalAsset
        /// </summary>
        /// <param name="subItem">Sub item</param>
        /// <param name="asset">MAM asset</param>
        static void SetPrimaryPhysicalAssetDuration(ListViewItem.ListViewSubItem subItem, object asset)
        {
            // Only logical assets are handled; any other object leaves Text unchanged.
            try
            {
                // check object type
                if (asset is LogicalAsset)
                {
                    LogicalAsset logAsset = asset as LogicalAsset;
                    URI primUri = MediaFrameLogicalAsset.GetPrimaryPhysicalAsset(logAsset.AssociatedUris);

                    // Without a primary physical asset, the first associated proxy supplies the
                    // duration.
                    if (primUri == null)
                    {
                        // get a proxy
                        URIClassificationHelper helper = new URIClassificationHelper();
                        foreach (URI uri in logAsset.AssociatedUris)
                        {
                            if (helper.IsProxy(uri) == true)
                            {
                                primUri = uri;
                                break;
                            }
                        }
                    }

                    if (primUri != null)
                    {
                        // cast URI to TemporalURI
                        TemporalURI tempUri = primUri as TemporalURI;

                        // Only a TemporalURI carries a duration. For any other URI the text is
                        // left as it was.
                        if (tempUri != null)
                        {
                            subItem.Text = tempUri.TemporalSegment.MaterialDuration.ToTimecode().ToString();
                        }
                    }
                    else
                    {
                        subItem.Text = "";
                    }
                }
            }
            catch
            {
                // Any exception while reading the duration blanks the cell.
                subItem.Text = "";
            }
        }

        /// <summary>
        /// Checks if an item has any properties that can be read
        /// </summary>
        /// <param name="asset">Asset</param>
        /// <returns>True if any prop are available for this item</returns>
        private static bool HasAnyProperties(object asset)
        {
            bool hasAnyProperties = false;

            try
            {
                if (asset is AssetInfo)
                {
                    AssetInfo assetInfo = asset as AssetInfo;
                    // Containers and devices always count as readable, whatever their property
                    // count.
                    if (assetInfo.URI.RegisteredType.Category == "container" ||
                        assetInfo.URI.RegisteredType.Category == "device")
                    {
                        hasAnyProperties = true;
                    }
                    else
                    {
                        // assetinfo with non-zero count in Properties means there is at least one prop        
                        hasAnyProperties = !(assetInfo.AssetProperties.Count == 0);
                    }
                }
                else if (asset is LogicalAsset)
                {
                    // Logical asset. In most cases it has "rendition" property by default
                    hasAnyProperties = ((asset as LogicalAsset).Fields.Count > 1 ? true : false);
                }
                else
                {
                    // URIs, temporal URIs and identities are always treated as readable.
                    hasAnyProperties = true;
                }
            }
            catch
            {
                // Any exception during the check counts as having no readable properties.
                hasAnyProperties = false;
            }
            

            return hasAnyProperties;
        }

        /// <summary>
        /// Gets text for a specified subitem (column)
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="asset">asset</param>
        /// <returns>Sub item text</returns>
        private static string GetSubitemText(string propertyName, object asset)
        {
            string ret = null;

            // check object type
            if (asset is AssetInfo)
            {
                AssetInfo info = asset as AssetInfo;

                if (propertyName == "Name")
                {
                    // Containers show the last segment of their location; other assets show their
                    // asset ID.
                    if (info.URI.RegisteredType.Category == "container")
                    {
                        ret = ExploreHelper.GetTerminalLocationSegment(info.URI.Location);
                    }
                    else
                    {
                        ret = info.URI.AssetID;
                    }
                }
                else if (propertyName == "Location_Online_Offline")
                {
                    // return empty as this should be different
                    ret = string.Empty;
                }
                else if (propertyName == "Proxy_Status")
                {
                    // return empty as this should be different
                    ret = string.Empty;
                }
                else if (propertyName == "Domain_Name")
                {
                    ret = (asset as AssetInfo).URI.Domain;
                }
                else
                {
                    // check if this property is an asset property
                    object propVal = null;
                    // If the property is missing from AssetProperties, or its value is null, the
                    // result stays null.
                    if ((asset as AssetInfo).AssetProperties.ContainsKey(propertyName))
                    {
                        propVal = (asset as AssetInfo).GetProperty(propertyName);
                    }

                    if (propVal != null)
                    {
                        // Only a Duration held as a TemporalSpan is shown as timecode. A Duration
                        // of any other type falls through to ToString.
                        if (propertyName == "Duration" && propVal is TemporalSpan)
                        {
                            TemporalSpan span = propVal as TemporalSpan;
					        try
					        {
                                ret = (span.ToTimecode()).ToString();
                            }
                            catch (Exception e)
                            {
                                // This is the fallback when the timecode conversion throws. The
                                // hundredths are Milliseconds / 10, truncated, and are appended
                                // after the TimeSpan text. A span of exactly 90 seconds gives
                                // "00:01:30.00". The failure is logged as a warning, not an error.
                                string ms = (span.TimeSpan.Milliseconds / 10).ToString("00");
                                //convert to string with ms limited to 2 decimal places
                                ret = span.TimeSpan.ToString() + "." + ms;
                                
                                EventLoggingService.GetInstance().LogEvent(
                                    asset,
                                    EventType.User,
                                    EventSeverity.Warning,
                                "Failed to get Duration property value in GetSubitemText() = " + e.Message);
                            }
                        }
                        else if (propertyName == "SampleRate")
                        {
                            double ticksPerSample = 0.0;
                            if ( propVal is TemporalSampleRate)
				            {
                                ticksPerSample = (propVal as TemporalSampleRate).TicksPerSample;
                            }

                            double sampleRate = 0.0;
                            if (ticksPerSample > 0.0)
                            {
                                // The constant means ticks are 100 nanoseconds, 10,000,000 per
                                // second. For example, 400,000 ticks per sample gives 25. A
                                // missing rate or a non-positive tick count leaves 0, and the
                                // all-optional format "######.##" prints 0 as an empty string.
                                sampleRate = 10000000.0 / ticksPerSample;
                            }

                            ret = sampleRate.ToString("######.##");
                        }
                        else if (propVal is string)
                        {
                            ret = (string)propVal;
                        }
                        else
                        {
                            ret = propVal.ToString();
                        }
                    }
                }
            }
            else if (asset is Identity)
            {
                Identity id = asset as Identity;

                switch (propertyName)
                {
                    case "Name":
                        ret = id.Name;
                        break;

                    case "URI":
                        ret = id.Uri.ToString();
                        break;

                    case "IsOnline":
                        ret = id.State.ToString();
                        break;

                    case "IsLocal":
                        ret = id.IsLocal.ToString();
                        break;

                    case "Location_Online_Offline":
                        // return empty as this should be different
                        ret = string.Empty;
                        break;

                    case "Proxy_Status":
                        // return empty as this should be different
                        ret = string.Empty;
                        break;

                    // Identities give empty text, not null, for column names not listed above.
                    default:
                        ret = "";
                        break;
                }
            }
            else if (asset is LogicalAsset)
            {
                LogicalAsset logAsset = asset as LogicalAsset;

                if (propertyName == "Location_Online_Offline")
                {
                    // return empty as this should be different
                    ret = string.Empty;
                }
                else if (propertyName == "Proxy_Status")
                {
                    // return empty as this should be different
                    ret = string.Empty;
                }
                else if (propertyName == "Domain_Name")
                {
                    ret = (asset as LogicalAsset).uri.Domain;
                }
                else
                {
                    object propVal = null;
                    if (logAsset.Fields.ContainsKey(propertyName))
                    {
                        propVal = logAsset.Fields[propertyName];
                    }

                    if (propVal != null)
                    {
                        if (propertyName == "broadcastVideoFormat")
                        {
                            // The field must hold a BroadcastVideoFormat. Any other type makes
                            // this cast throw, and nothing in this method catches it.
                            BroadcastVideoFormat videoFormat = (BroadcastVideoFormat)propVal;
                            ret = videoFormat.ToString();
                        }
                        else if (propVal is string)
                        {
                            ret = propVal as string;
                        }
                        else
                        {
                            ret = propVal.ToString();
                        }
                    }
                }
            }
            else if (asset is TemporalURI)
            {
                TemporalURI tempUri = asset as TemporalURI;
                // get the uri property
                bool uriPropVal = GetURIPropertyValueString(tempUri, propertyName, out ret);

                // this is a url however if there is a temporal segment then we should return the temporal props as well.
                if (uriPropVal == false)
                {
                    if (tempUri.TemporalSegment != null)
                    {
                        switch (propertyName)
                        {
                            case "TemporalURIAsset_Property_AbsoluteStart":
                                // Each timecode failure in this switch is logged as an error and
                                // leaves the cell empty.
                                try
                                {
                                    ret = (tempUri.TemporalSegment.AbsoluteStart.ToTimecode()).ToString();
                                }
                                catch (Exception e)
                                {
                                    EventLoggingService.GetInstance().LogEvent(
                                        asset,
                                        EventType.User,
                                        EventSeverity.Error,
                                    "Failed to get AbsoluteStart property value in GetSubitemText() = " + e.Message);
                                    ret = "";
                                }
                                break;

                            case "TemporalURIAsset_Property_MaterialStart":
                                try
                                {
                                    ret = (tempUri.TemporalSegment.MaterialStart.ToTimecode()).ToString();
                                }
                                catch (Exception e)
                                {
                                    EventLoggingService.GetInstance().LogEvent(
                                        asset,
                                        EventType.User,
                                        EventSeverity.Error,
                                    "Failed to get MaterialStart property value in GetSubitemText() = " + e.Message);
                                    ret = "";
                                }
                                break;

                            case "TemporalURIAsset_Property_MaterialDuration":
                                try
                                {
                                    ret = (tempUri.TemporalSegment.MaterialDuration.ToTimecode()).ToString();
                                }
                                catch (Exception e)
                                {
                                    EventLoggingService.GetInstance().LogEvent(
                                        asset,
                                        EventType.User,
                                        EventSeverity.Error,
                                    "Failed to get MaterialDuration property value in GetSubitemText() = " + e.Message);
                                    ret = "";
                                }
                                break;

                            case "TemporalURIAsset_Property_SampleRate":
                                double sampleRate =
                                    10000000.0 / (tempUri.TemporalSegment.MaterialOffset.SampleRate.TicksPerSample);
                                // This uses the same 10,000,000 ticks-per-second conversion as the
                                // AssetInfo SampleRate column.
                                ret = sampleRate.ToString("######.##");
                                break;

                            default:
                                ret = "";
                                break;
                        }
                    }
                    else
                    {
                        // Temporal columns on a URI without a segment show empty text.
                        ret = "";
                    }
                }
            }
            else if (asset is URI)
            {
                URI uri = asset as URI;
                bool uriPropVal = GetURIPropertyValueString(uri, propertyName, out ret);

                if (uriPropVal == false)
                {
                    ret = "";
                }
            }

            // Null is returned for object types not handled above.
            return ret;
        }

        /// <summary>
        /// Gets URI SubItem Text
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="propertyValue">Property value as string</param>
        /// <returns>True if this is a URI property</returns>
        static bool GetURIPropertyValueString(URI uri, string propertyName, out string propertyValue)
        {
            bool isURIProp = false;
            propertyValue = null;

            switch (propertyName)
            {
                case "URIAsset_Property_Name":
                    propertyValue = uri.AssetID;
                    isURIProp = true;
                    break;

                case "Name":
                    // For a bare URI the Name column shows the full location, not the asset ID
                    // that AssetInfo uses.
                    propertyValue = uri.Location;
                    isURIProp = true;
                    break;

                case "URIAsset_Property_Type":
                    AskService service = AskService.GetInstance();
                    if (service != null)
                    {
                        RegisteredTypeDescriptor desc = service.GetRegisteredTypeDescriptorByType(uri.RegisteredType);
                        if (desc != null)
                        {
                            propertyValue = desc.Description;
                            isURIProp = true;
                        }
                    }
                    // If there is no service or no descriptor, the unknown-type text is used, so
                    // this column always counts as a URI property.
                    if (isURIProp == false)
                    {
                        propertyValue = Resources.RegisteredType_Unknown;
                        isURIProp = true;
                    }
                    break;

                case "URIAsset_Property_Location":
                    propertyValue = uri.Location;
                    isURIProp = true;
                    break;

                case "URIAsset_Property_Device":
                    propertyValue = uri.Device;
                    isURIProp = true;
                    break;

                case "URIAsset_Property_Domain":
                    propertyValue = uri.Domain;
                    isURIProp = true;
                    break;

                // Any other name returns false with a null value, so callers fall back to their
                // own sources.
                default:
                    break;
            }

            return isURIProp;
        }

        /// <summary>
        /// Gets content ready property of ana asset
        /// </summary>
        /// <param name="asset">Aset</param>
        /// <returns>Content ready status: false, true, pending, error or null if unsupported</returns>
        static string ContentReady(object asset)
        {
            // Null means the object is not an AssetInfo, the value is not a string, or the read
            // threw. Exceptions are swallowed.
            string ret = null;

            try
            {
                if (asset is AssetInfo)
                {
                    AssetInfo info = asset as AssetInfo;
                    object contentReady = info.GetProperty("ContentReady");

                    if (contentReady is string)
                    {
                        ret = (string)contentReady;
                    }
                }
            }
            catch
            {
            }

            return ret;
        }
    }

    /// <summary>
    /// Generic class implements container holding the list of string values 
    /// </summary>
    public class GenericProperties
    {
        /// <summary>
        /// Insertion order is kept, and each string appears at most once because Add refuses
        /// duplicates.
        /// </summary>
        private List<string> m_properties;

        /// <summary>
        /// Constructor: creates instance of List container for strings.
        /// </summary>
        public GenericProperties()
        {
            m_properties = new List<string>();
        }

        /// <summary>
        /// Gets the array of all string values, stored in this class instance.
        /// </summary>
        /// <returns>Array of string values</returns>
        public string[] Properties
        {
            // Returns a new array on each call; changing it does not change the list.
            get { return m_properties.ToArray();}
        }

        /// <summary>
        /// Adds string to the list
        /// </summary>
        /// <param name="property">String to add</param>
        /// <returns>True if added to list. False if property is already in the list or not added due to any other reason.</returns>
        public bool Add(string property)
        {
            bool ret = false;

            // store string property
            if (m_properties.Contains(property) == false)
            {
                m_properties.Add(property);
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Checks for specific property
        /// </summary>
        /// <param name="property">String to look for in the collection of property strings</param>
        /// <returns>True if this string is contained. </returns>
        public bool Contains(string property)
        {
            return m_properties.Contains(property);
        }

        /// <summary>
        /// Removes a string from the list
        /// </summary>
        /// <param name="property">String to remove</param>
        /// <returns>True if the string was removed. False if the string was not in the list or not removed due to any other reason.</returns>
        public bool Remove(string property)
        {
            bool ret = false;

            // remove string property
            if (m_properties.Contains(property) == true)
            {
                // Add keeps entries unique, so this removes the only copy.
                m_properties.Remove(property);
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Removes all strings in the list
        /// </summary>
        public void Clear()
        {
            m_properties.Clear();
        }
    }

    /// <summary>
    /// Location properties descriptor
    /// </summary>
    public class LocationProperties : GenericProperties
    {
        /// <summary>
        /// Holds the flags SetLocationInfo writes: physical, logical or device online and offline
        /// entries.
        /// </summary>
        public LocationProperties() { }

    }

    /// <summary>
    /// Proxy status properties descriptor. Stores:
    /// * MPEG,
    /// * MPEG-4, 
    /// * Windows Media, 
    /// * Real. 
    /// </summary>
    public class ProxyStatusProperties : GenericProperties
    {
        public ProxyStatusProperties() { }

    }

    /// <summary>
    /// Locked status properties descriptor
    /// </summary>
    public class LockedStatusProperties : GenericProperties
    {
        public LockedStatusProperties() { }
    }

    /// <summary>
    /// Column type
    /// </summary>
    public class ColumnTypeDescriptor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="propertyName">Name of a property</param>
        /// <param name="displayName">Display text of the column</param>
        /// <param name="dataType">Data type of the property</param>
        public ColumnTypeDescriptor(string propertyName, string displayName, Type dataType )
        {
            m_propertyName = propertyName;
            m_localizedDisplayText = displayName;
            m_dataType = dataType;

        }


        // properties.  NOTE:  these are currently pass through and could be extended.
        public string PropertyName
        {
            get {return m_propertyName;}
        }
        public string DisplayName
        {
            get { return m_localizedDisplayText; }
        }
        /// <summary>
        /// SetSubItem reads DataType.Name and compares it to "DateTime", so a descriptor used on a
        /// column needs a non-null type. Any type with that name gets date sorting.
        /// </summary>
        public Type DataType
        {
            get {return m_dataType;}
        }

        string m_propertyName;
        string m_localizedDisplayText;
        Type m_dataType;
    }

}
