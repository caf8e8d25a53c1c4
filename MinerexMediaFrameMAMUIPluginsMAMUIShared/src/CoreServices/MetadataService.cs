/*
 * Wraps a metadata web service for the UI plugins: a single shared instance connects on first use,
 * caches schemas, runs searches and applies metadata edits. The first call to most methods runs
 * DelayedInit, which reads the server address and builds the web proxy. When no address is
 * configured the proxy stays null, and most methods then return empty results or do nothing.
 * Logical-asset schemas are cached per domain name, and physical-asset schemas and query providers
 * are cached once; field and property names are localized through the shared resource manager.
 * Initialize clears every cache and the proxy, while Cleanup only resets the flag; either way the
 * next call reconnects.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Text.RegularExpressions;

using Minerex.MediaFrame.WebApi.Proxy;

using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using EventType = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
/// <summary>
/// Connection to the metadata service plus its schema caches, shared by all callers through
/// GetInstance; callers that change the server address call Initialize so the next request
/// reconnects.
/// </summary>
public class MetadataService : SharedObjectsBase
    {
        public const string URITYPE_METADATA_FIELD_NAME = "URIType";    // All logical and physical assets in the system will have a field named URITYPE
        /// <summary>
        /// The value is in milliseconds (120000) and is applied only for the duration of the
        /// FindAssets call in QueryLogicalAssets.
        /// </summary>
        public const int SEARCH_TIMEOUT = 2 * 60000;        // 2 minutes for search timeout

        #region Singleton Member Variables

        /// <summary>
        /// Marked volatile so the unlocked first check in GetInstance reads the field's current
        /// value rather than a stale one.
        /// </summary>
        private static volatile MetadataService instance;

        #endregion

        #region Regular Member Variables

        // Flags
        private bool m_initialized;

        // Web Services Dependancies
        private string m_serverAddress;
        /// <summary>
        /// Stays null until DelayedInit finds a non-empty server address; most methods test it and
        /// return an empty or default result when it is null.
        /// </summary>
        private MetadataWebInterface m_metadataSvc;

        /// <summary>
        /// Null means not fetched yet; once set, even to an empty array after a failure, it is
        /// reused until Initialize clears it.
        /// </summary>
        private Identity [] m_queryProviders;
        /// <summary>
        /// Keyed by DomainDescription.Name; only schemas built from fields the service actually
        /// returned are stored, so fallback schemas are rebuilt on every request.
        /// </summary>
        private Dictionary<string, LocalizedLogicalAssetSchema> m_localizedLogicalAssetSearchableSchema;
        /// <summary>
        /// Null until GetPhysicalAssetSearchableSchemas builds it;
        /// GetLocalizedSearchableSchemaByDevice reads it directly, so that builder must run first.
        /// </summary>
        private LocalizedPhysicalAssetSchema [] m_localizedPhysicalAssetSearchableSchema;

        public delegate void CustomMetadataSchemaChanged();
        /// <summary>
        /// Raised after a custom field is added or removed, once the logical-schema cache has been
        /// dropped, so handlers that re-read the schema get fresh data.
        /// </summary>
        public event CustomMetadataSchemaChanged OnCustomMetadataSchemaChanged;
       
        #endregion

        #region Singleton Methods

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// check stops two threads that both passed the first check from each creating one.
        /// </summary>
        public static MetadataService GetInstance()
        { 

        if (instance == null) 
        {
            lock (typeof(MetadataService)) 
            {
                if (instance == null) 
                {
                    instance = new MetadataService();
                }
            }
        }
        return instance;
         }

         /// <summary>
         /// The constructor makes no network calls; connecting is deferred to DelayedInit on first
         /// use.
         /// </summary>
         private MetadataService() { 
            m_metadataSvc = null;
    
            m_localizedLogicalAssetSearchableSchema = null;
            m_localizedPhysicalAssetSearchableSchema = null;
        }

		/// <summary>
		/// Builds the proxy from the current server address and copies its timeout. The flag is set
		/// even when the address is empty, so an unconfigured service is not retried until
		/// Initialize or Cleanup resets the flag.
		/// </summary>
		private void DelayedInit()
		{
			m_serverAddress = ServerAddressService.GetInstance().GetServerAddress();

			if (m_serverAddress.Length > 0)
			{
				m_metadataSvc = new MetadataWebInterface(m_serverAddress);
				m_metadataSvc.Timeout = ServerAddressService.GetInstance().Timeout;
			}
			m_initialized = true;
		}

        /// <summary>
        /// Resets the service to its unconnected state: schema caches, query providers and the
        /// proxy are dropped. The next call to a method that checks the flag then runs DelayedInit
        /// again with whatever server address is current.
        /// </summary>
        public override void Initialize()
        {
	        // Clear Cached Items
            m_localizedLogicalAssetSearchableSchema = null;
	        m_localizedPhysicalAssetSearchableSchema = null;
	        m_queryProviders = null;
	        
	        // Disposal of web service dependancies
	        if (m_metadataSvc != null)
	        {
	            m_metadataSvc = null;
	        }					
	        
	        m_initialized = false;
	        
	        // Call Base Class for remaining dispose
	        base.Initialize();
        }

        /// <summary>
        /// Unlike Initialize, this keeps the caches and the existing proxy and only clears the
        /// flag, so the next call rebuilds the proxy but reuses cached schemas.
        /// </summary>
        public override void Cleanup()
        {
            // Call Base Class for remaining cleanup
            base.Cleanup();
	        m_initialized = false;
        }      

        ~MetadataService()
        {   
            //Free the instance variable.
            instance = null;
        }
        #endregion
        
        #region Cached Service Methods

        /// <summary>
        /// Query providers come from AskService, but the metadata proxy must exist for the call to
        /// be made. When offline, an empty array is returned without caching it. A successful
        /// result, or the empty array that replaces a failed call, is cached.
        /// </summary>
        public Identity[] GetPhysicalAssetQueryProviders()
        {
			if (m_initialized == false)
				DelayedInit();

            if (m_queryProviders == null)
            {
                Identity [] queryProviders = null;

	            if (m_metadataSvc == null)
	            {
		            return new MDI_Identity [0];
	            }

                try
                {
                    queryProviders = AskService.GetInstance().GetLocalDomainQueryProviders();
                    LogSuccessfulCommunication();
                }
                catch(Exception e) 
                {
                    LogEvent( this, EventLog.EventType.Debug, EventSeverity.Warning, "Error invoking MetadataService.GetQueryProvider() - " + e.ToString() );
                    queryProviders = new MDI_Identity[0];
                }
                // Caching the empty fallback means a failed lookup is not retried until Initialize
                // clears the field.
                m_queryProviders = queryProviders;
            }

            return m_queryProviders;
        }
        
        /// <summary>
        /// Removes one domain's entry so the next GetLogicalAssetSearchableSchema call for that
        /// domain asks the service again; other domains stay cached.
        /// </summary>
        public void FlushCachedLogicalAssetSearchableSchema(DomainDescription domain)
        {
			if (m_initialized == false)
				DelayedInit();
        	
	        if( m_localizedLogicalAssetSearchableSchema != null)
	        {
	            if (m_localizedLogicalAssetSearchableSchema.ContainsKey(domain.Name))
	            {
		            m_localizedLogicalAssetSearchableSchema.Remove(domain.Name);
	            }
	        }
        }
        
        /// <summary>
        /// Returns the localized searchable schema for a domain and does all its work under the
        /// instance lock. A cached entry is returned at once. Otherwise the fields come from the
        /// service, or from the predefined core fields when offline, when the call fails or when it
        /// returns no fields. Example: if the service returns zero fields for a domain, the
        /// predefined schema is returned but not stored, so the next call asks the service again.
        /// </summary>
        public LocalizedLogicalAssetSchema GetLogicalAssetSearchableSchema(DomainDescription domain)
        {
            lock (this)
            {
				if (m_initialized == false)
                        DelayedInit();

                LocalizedLogicalAssetSchema cachedSchema = null;

                if (m_localizedLogicalAssetSearchableSchema != null)
                {
                    if (m_localizedLogicalAssetSearchableSchema.ContainsKey(domain.Name))
                    {
                        cachedSchema = m_localizedLogicalAssetSearchableSchema[domain.Name];
                    }
                }
                else
                {
                    // The dictionary is created lazily here; Initialize and the custom-field
                    // methods set it back to null to drop every domain at once.
                    m_localizedLogicalAssetSearchableSchema = new Dictionary<string, LocalizedLogicalAssetSchema>();
                }

                if (cachedSchema == null)
                {
                    bool cacheResult = false;

                    FieldDescription[] fds = null;
                    if (m_metadataSvc == null)
                    {
                        fds = CoreMetadata.GetFields( typeof(PredefinedMetadata));
                        cacheResult = false;
                    }
                    else
                    {
                        // All three conditions must hold for caching, so an exception, a null
                        // array or an empty array all take the predefined-field fallback.
                        if (GetMetadataFieldDescriptorsForDomainName(domain, out fds) && fds != null && fds.Length > 0)
                        {
                            cacheResult = true;
                        }
                        else
                        {
                            fds = CoreMetadata.GetFields(typeof(PredefinedMetadata));
                            cacheResult = false;
                        }
                    }

                    LocalizedTableDescription[] ltdsOut;
                    LocalizedFieldDescription[] localizedFDS = LocalizeFieldDescriptions(fds, out ltdsOut);
                    cachedSchema = new LocalizedLogicalAssetSchema(domain, localizedFDS, ltdsOut);

                    if (cacheResult)
                    {
                        // Guards Dictionary.Add, which throws on a key that already exists.
                        if (m_localizedLogicalAssetSearchableSchema.ContainsKey(domain.Name) == false)
                        {
                            m_localizedLogicalAssetSearchableSchema.Add(domain.Name, cachedSchema);
                        }
                    }
                }

                return cachedSchema;
            }
        }

        /// <summary>
        /// Returns true only when the proxy call completed. On any exception it logs a warning,
        /// sets fds to an empty array and returns false, so callers never receive an unassigned out
        /// value.
        /// </summary>
        private bool GetMetadataFieldDescriptorsForDomainName(DomainDescription dd, out FieldDescription [] fds)
        {
            bool result = false;
            try
            {
                fds = m_metadataSvc.GetAllFieldDescriptions(dd.Uri);
                LogSuccessfulCommunication();
                result = true;
            }
            catch (Exception e)
            {
                LogEvent(this, EventLog.EventType.Debug, EventSeverity.Warning, "Error invoking MetadataService.GetFieldDescriptions() - " + e.ToString());
                fds = new FieldDescription[0];
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Pairs each field with a display label and builds one table entry per distinct TableName.
        /// A field label comes from the resources, or else is the raw name. A table label comes
        /// from the resources, or else from the registered type whose Format equals the table name,
        /// or else is the raw table name. Example: fields A and B in table T and C in table U give
        /// three localized fields and two tables, and T is resolved only once.
        /// </summary>
        private LocalizedFieldDescription [] LocalizeFieldDescriptions(FieldDescription [] fds, out LocalizedTableDescription [] ltdsOut)
        {        
            List<LocalizedFieldDescription> lfds = new List<LocalizedFieldDescription>();
            Dictionary<string, LocalizedTableDescription> ltds = new Dictionary<string, LocalizedTableDescription>();
            MAMUISharedResourceManager rm = MAMUISharedResourceManager.GetInstance();

            foreach (FieldDescription fd in fds)
            {
                string localizedFieldDescription = rm.GetStandardCoreMetadataFieldString(fd.Name);

                if (localizedFieldDescription == null)
                {
                    localizedFieldDescription = fd.Name;
                }
                
                if (ltds.ContainsKey(fd.TableName) == false)
                {
                    string locTablelName = rm.GetDatabaseTableNameString(fd.TableName);

                    if (locTablelName == null)
                    {
                        // AskService is consulted only when the resources have no label for a
                        // table not yet seen, at most once per distinct table.
                        RegisteredTypeDescriptor[] rtds = AskService.GetInstance().GetAssetRegisteredTypeDescriptors();
                        foreach (RegisteredTypeDescriptor rtd in rtds)
                        {
                            if (rtd.RegisteredType.Format == fd.TableName)
                            {
                                locTablelName = rtd.Description;
                                break;
                            }
                        }
                    }

                    if (locTablelName == null)
                    {
                        // default to the XML DB table name
                        locTablelName = fd.TableName;
                    }

                    // Every table is added here before the lookup below, so each field's
                    // TryGetValue finds its table.
                    ltds.Add(fd.TableName, new LocalizedTableDescription(fd.TableName, locTablelName));
                }
            
                string locDbTableName = "UNKNOWN";
                LocalizedTableDescription ltdOut;
                if(ltds.TryGetValue(fd.TableName, out ltdOut))
                {
                    locDbTableName = ltdOut.LocalizedDescription;
                }
            
                LocalizedFieldDescription lfd = new LocalizedFieldDescription(fd, localizedFieldDescription, locDbTableName);
                lfds.Add(lfd);
            }

            List<LocalizedTableDescription> localizedTDS = new List<LocalizedTableDescription>();
            foreach (LocalizedTableDescription ltd in ltds.Values)
            {
                localizedTDS.Add(ltd);
            }
            // The tables are listed in the dictionary's enumeration order, not necessarily in the
            // order the fields named them.
            ltdsOut = localizedTDS.ToArray();

            return lfds.ToArray();
        }

        public LocalizedPhysicalAssetSchema[] GetPhysicalAssetSearchableSchemas()
        {
            // Uses the cached schemas when they exist.
            return GetPhysicalAssetSearchableSchemas(false);
        }

        /// <summary>
        /// Builds one schema per registered device type found among the local query providers,
        /// under the instance lock. Providers sharing a type cause only one
        /// GetSearchablePropertyDescriptions call. A type whose call fails is logged and left out.
        /// If the provider list itself fails, the result is empty, and that empty array is cached
        /// like any other result.
        /// </summary>
        public LocalizedPhysicalAssetSchema [] GetPhysicalAssetSearchableSchemas(bool forceRefresh)
        {
            if (m_initialized == false)
                DelayedInit();

            lock(this)
            {

                try 
                {                
	                if (forceRefresh)
	                {
		                // Dropping the cache forces a rebuild below.
		                m_localizedPhysicalAssetSearchableSchema = null;
	                }

                    if (m_localizedPhysicalAssetSearchableSchema == null)
                    {
                        Dictionary<string, PropertyDescription []> capabilitiesMap = new Dictionary<string, PropertyDescription[]>();

                        if (m_metadataSvc == null)
                        {
                            // The offline result is returned without being cached, so a later call
                            // after reconnecting builds the real list.
                            return new LocalizedPhysicalAssetSchema [0];
                        }

                        try
                        {
                            Identity[] identities = AskService.GetInstance().GetLocalDomainQueryProviders();
                            LogSuccessfulCommunication();

                            foreach (Identity identity in identities)
                            {
                                // The key is the registered type's string form, which the loop
                                // below splits on '/' into exactly the two parts RegisteredType is
                                // built from.
                                if (capabilitiesMap.ContainsKey(identity.Uri.RegisteredType.ToString()) == false)
                                {
                                    try
                                    {
                                        PropertyDescription[] pd = m_metadataSvc.GetSearchablePropertyDescriptions(identity.Uri);
                                        LogSuccessfulCommunication();
                                        capabilitiesMap.Add(identity.Uri.RegisteredType.ToString(), pd);
                                    }
                                    catch (Exception e)
                                    {
                                        LogEvent(this, EventLog.EventType.Debug, EventSeverity.Warning, "Error invoking MetadataService.GetSearchablePropertyDescriptions() - " + e.ToString());			
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            LogEvent(this, EventLog.EventType.Debug, EventSeverity.Warning, "Error retrieving list of local domain query providers from Ask Service. - " + e.ToString());			
                        }

                        List<LocalizedPhysicalAssetSchema> searchPhysicalSchemaList = new List<LocalizedPhysicalAssetSchema>();
                        MAMUISharedResourceManager rm = MAMUISharedResourceManager.GetInstance();

                        Dictionary<string, PropertyDescription[]>.Enumerator en = capabilitiesMap.GetEnumerator();
                        while (en.MoveNext())
                        {
                            KeyValuePair<string, PropertyDescription[]> kvp = en.Current;
                            LocalizedPropertyDescription[] pds = new LocalizedPropertyDescription[kvp.Value.Length];
                
                            for (int j = 0; j < kvp.Value.Length; j++)
                            {
                                // Uses the resource label when one exists, or else the property's
                                // raw name.
                                string locPropName = rm.GetStandardAssetMDIPropertyString(kvp.Value[j].Name);
                                if (locPropName == null)
                                {
                                    locPropName = kvp.Value[j].Name;
                                }

                                pds[j] = new LocalizedPropertyDescription(kvp.Value[j], locPropName);
                            }

                            char[] splitchar = new char[1] {'/'};
                            // A key with no '/' leaves split with one element, so split[1] throws;
                            // the outer catch then returns an empty array without caching it.
                            string[] split = kvp.Key.Split(splitchar);		
                            searchPhysicalSchemaList.Add(new LocalizedPhysicalAssetSchema(new RegisteredType(split[0], split[1]), pds));
                        }

                        m_localizedPhysicalAssetSearchableSchema = searchPhysicalSchemaList.ToArray();
                    }
                    
                    return m_localizedPhysicalAssetSearchableSchema ;
                }
                catch (Exception ex)
                {
                    // Any failure while building returns an empty array and leaves the cache
                    // unset, so the next call tries again.
                    return new LocalizedPhysicalAssetSchema [0];
                }
            }
        }

        /// <summary>
        /// Works from the built-in standard property list only: it makes no web call and needs no
        /// initialization, so it also works offline.
        /// </summary>
        public LocalizedPropertyDescription [] GetPhysicalAssetStandardPropertyDescriptions() {
            List<LocalizedPropertyDescription> lpds = new List<LocalizedPropertyDescription>();
            PropertyDescription [] pds = StandardAssetProperties.GetStandardAssetProperties();
            MAMUISharedResourceManager rm = MAMUISharedResourceManager.GetInstance();

            foreach (PropertyDescription pd in pds)
            {
                string localizedAssetMDIPropertyDescription = rm.GetStandardAssetMDIPropertyString(pd.Name);
                if (localizedAssetMDIPropertyDescription == null)
                {
                    localizedAssetMDIPropertyDescription = pd.Name;
                }
              
                lpds.Add(new LocalizedPropertyDescription(pd, localizedAssetMDIPropertyDescription));
            }

            return lpds.ToArray();
        }

        #endregion

        #region Logical Asset Query Methods

        /// <summary>
        /// Runs a logical-asset search and returns an empty array when offline. Exceptions from
        /// FindAssets are not caught here and reach the caller. When search areas are selected, the
        /// caller's criteria object is rewritten to a single term limited to those fields before
        /// being resolved.
        /// </summary>
        public LogicalAsset [] QueryLogicalAssets( ExtendedSearchCriteria esc )
        {
			if (m_initialized == false)
				DelayedInit();

            LogicalAsset[] logAssetRes = new LogicalAsset[0];

	        if (m_metadataSvc != null)
	        {
                // update search criteria with selected  areas (from search criteria view)
	            if (esc.SearchedAreasList.Length > 0)
	            {
	                // The domain comes from the query provider URI, so the schema matches the
	                // domain being searched.
	                Identity id = new Identity(URI.CreateDomainUri(esc.QueryProviderURI.Domain));
	                DomainDescription dd = new DomainDescription(id);
	                LocalizedLogicalAssetSchema llasList = GetLogicalAssetSearchableSchema(dd);

                    List<FieldIdentifier> fids = new List<FieldIdentifier>();

                    Dictionary<string, FieldDescription> fdsAllDic = new Dictionary<string, FieldDescription>();
                    foreach (LocalizedFieldDescription lfd in llasList.LocalizedFieldDescriptions)
                    {
                        // Keys have the form TableName.FieldName, matching the strings in
                        // SearchedAreasList; Add throws if two fields share the same table and
                        // name.
                        fdsAllDic.Add(lfd.Field.TableName + "." + lfd.Field.Name, lfd.Field);
                    }

                    foreach (string selectedField in esc.SearchedAreasList)
                    {
                        FieldDescription fd;
                        // Area names with no matching field are skipped silently, so if none
                        // match, the term's field list is empty.
                        if (fdsAllDic.TryGetValue(selectedField, out fd))
                        {
                            fids.Add(fd.Identifier);
                        }
                    }

                    SearchTerm term = new SearchTerm();
                    // Only the first term's words are kept; if there is no first term or it has no
                    // words, the new term keeps its default Terms.
                    if (esc.SearchCriteria.Terms.Length > 0 && esc.SearchCriteria.Terms[0].Terms.Length > 0) term.Terms = esc.SearchCriteria.Terms[0].Terms;
                    term.Fields = fids.ToArray();
                    esc.SearchCriteria.Terms = new SearchTerm [] { term };
	            }

                SearchCriteria sc = esc.GetResolvedSearchCriteria();

                // The proxy's own timeout is saved so the finally block restores it even when
                // FindAssets throws.
                int initialTimeout = m_metadataSvc.Timeout;
                try
                {
                    m_metadataSvc.Timeout = SEARCH_TIMEOUT;
                    logAssetRes = m_metadataSvc.FindAssets(sc, esc.QueryProviderURI);
                }
                finally
                {
                    m_metadataSvc.Timeout = initialTimeout;
                }
                LogSuccessfulCommunication();
            }

            return logAssetRes;
        }

        // in constraint to the Ask Service, for physical assets the searchable fields are defined by the device provider (and NOT Asset Server)
        // so need to determine device provider based on resource locator
        private LocalizedPropertyDescription[] GetLocalizedSearchableSchemaByDevice(URI deviceURI)
        {
            Identity[] qps = GetPhysicalAssetQueryProviders();
            if (qps != null)
            {
                foreach (Identity qp in qps)
                {
                    if (qp.Name == deviceURI.Device)
                    {
                        foreach (LocalizedPhysicalAssetSchema las in m_localizedPhysicalAssetSearchableSchema)
                        {
                            if (las.DeviceType == qp.Uri.RegisteredType)
                            {
                                return las.LocalizedPropertyDescriptions;
                            }
                        }
                    }
                }
            }

            return new LocalizedPropertyDescription[0];
        }

        // physical
		public Token InitQueryPhysicalAssets( ExtendedSearchCriteria esc )
		{
			// Starts a paged physical-asset search and returns the token that
			// QueryPhysicalAssetsNext and EndQueryPhysicalAssets take.
			if(m_initialized == false)
				DelayedInit();
        	
			// Passed as the last argument of InitFindMdiMetadata.
			int maxAssets = 100;
        
			// Update search criteria with selected  areas (from search criteria view)
			List<FieldIdentifier> fids = new List<FieldIdentifier>();
			LocalizedPropertyDescription[] qpLocProps = GetLocalizedSearchableSchemaByDevice(esc.QueryProviderURI);

			// Keys here are localized labels, so SearchedAreasList must hold display names for
			// physical searches, unlike the TableName.FieldName keys of logical searches; Add
			// throws on duplicate labels.
			Dictionary <string, PropertyDescription> searchableProperties = new Dictionary<string, PropertyDescription>();
			foreach (LocalizedPropertyDescription lpd in qpLocProps)
			{
				searchableProperties.Add(lpd.LocalizedDescription, lpd.Property);
			}

			// add selected areas
			foreach (string selectedField in esc.SearchedAreasList)
			{
				PropertyDescription pd;
				if (searchableProperties.TryGetValue(selectedField, out pd))
				{
					fids.Add(pd.FieldIdentifier);
				}
			}

			SearchTerm term = new SearchTerm();
			if (esc.SearchCriteria.Terms.Length > 0 && esc.SearchCriteria.Terms[0].Terms.Length > 0) term.Terms = esc.SearchCriteria.Terms[0].Terms;
			term.Fields = fids.ToArray();
			// Like the logical search, this replaces the caller's search terms with one term
			// limited to the selected fields.
			esc.SearchCriteria.Terms = new SearchTerm [] { term };

			SearchCriteria sc = esc.GetResolvedSearchCriteria();

			// and call the search...       
			Token queryToken = null;
            // No try/catch surrounds this call, so service errors reach the caller as they are; an
            // empty property list is sent.
            queryToken = m_metadataSvc.InitFindMdiMetadata(esc.QueryProviderURI, sc, new PropertyDescription[0], maxAssets);
			LogSuccessfulCommunication();

			return queryToken;
		}

		/// <summary>
		/// Fetches the next batch for a token from InitQueryPhysicalAssets; bMore comes from the
		/// service and tells the caller whether to call again before EndQueryPhysicalAssets.
		/// </summary>
		public AssetInfo [] QueryPhysicalAssetsNext( Token queryToken, out bool bMore)
		{
			if(m_initialized == false)
				DelayedInit();

			AssetInfo [] assetInfos = new AssetInfo [0];
			bMore = false;
			assetInfos = m_metadataSvc.FindMdiMetadataNext(queryToken, out bMore);
			LogSuccessfulCommunication();
			
			return assetInfos;        
		}

        /// <summary>
        /// Ends the server-side query for the token.
        /// </summary>
        public void EndQueryPhysicalAssets( Token queryToken)
        {
			if (m_initialized == false)
				DelayedInit();

            m_metadataSvc.EndFindMdiMetadata(queryToken);
            LogSuccessfulCommunication();
        }

        #endregion

        #region Logical Asset Metadata Methods

        /// <summary>
        /// Returns an empty array when offline. Any service error is logged as a user-visible error
        /// and rethrown as ServiceConnectionException, the pattern the other edit and read methods
        /// below also follow.
        /// </summary>
        public Keyword [] GetKeywords( URI uriMetadata )
        {
			if (m_initialized == false)
				DelayedInit();

			Keyword [] keywords;
        
        	if (m_metadataSvc != null)
        	{		
				try
				{
					keywords = m_metadataSvc.GetKeywords(uriMetadata);
					LogSuccessfulCommunication();
				}
				catch (Exception ex)
				{
					LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Error, "MetadataService.GetKeywords() error:  " + ex.Message);
					throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
				}
			}
			else
			{
				keywords = new Keyword [0];
			}

            return keywords;
        }

        /// <summary>
        /// Returns Guid.Empty when offline, so callers cannot tell that case from a keyword the
        /// service gave an empty id.
        /// </summary>
        public Guid AddKeyword(URN urnAsset, URI uriMetadata, Keyword keywordToAdd)
        {
			if (m_initialized == false)
				DelayedInit();

			Guid guidAdded;
        
	        if (m_metadataSvc != null)
	        {
				try
				{
					guidAdded = m_metadataSvc.AddKeyword(uriMetadata, keywordToAdd);
					LogSuccessfulCommunication();
				}
				catch (Exception ex)
				{
					LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Error, "MetadataService.AddKeyword() error:  " + ex.Message);
					throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
				}
			}
			else
			{
				guidAdded = System.Guid.Empty;
			}

            return guidAdded;
        }

        /// <summary>
        /// Does nothing when offline. One failure, matched by its exact message, is ignored without
        /// logging; every other failure is logged and rethrown wrapped.
        /// </summary>
        public void RemoveKeyword(URN urnAsset, URI uriMetadata, Guid keywordGuidToRemove)
        {
			if (m_initialized == false)
				DelayedInit();

            if (m_metadataSvc != null)
            {
				try 
				{
					m_metadataSvc.RemoveKeyword(keywordGuidToRemove);
					LogSuccessfulCommunication();
				}
				catch (Exception ex)
				{
					// The comparison is exact and case-sensitive, so any change to the service's
					// wording makes this case throw like the others.
					if (ex.Message != "Could not remove keyword: Specified cast is not valid.")
					{
					LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Error, "MetadataService.RemoveKeyword() error:  " + ex.Message);
						throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
					}
				}
			}
        }

        /// <summary>
        /// After the service accepts the update, a MetadataUpdated event for the asset is posted to
        /// the thread pool. Local subscribers are therefore notified on another thread and possibly
        /// after this method returns. If the update throws, no event is queued.
        /// </summary>
        public void UpdateFieldValue(URN urnAsset, URI uriMetadata, string fieldName, object fieldValue)
        {
			if (m_initialized == false)
				DelayedInit();

			if (m_metadataSvc != null)
			{
				try
				{
					m_metadataSvc.UpdateFieldValue(uriMetadata, fieldName, fieldValue);
					ThreadPool.QueueUserWorkItem(delegate
					{
						MetadataEvent me = new MetadataEvent(MetadataEventType.MetadataUpdated, uriMetadata, urnAsset);
						SubscriptionService.GetInstance().InvokeLocalNotify(me);
					});
					LogSuccessfulCommunication();
				}
				catch (Exception ex)
				{
					LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Error, "MetadataService.UpdateFieldValue(" + fieldName + ") error:  " + ex.Message);
					throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
				}
				}
        }
        
        /// <summary>
        /// fieldValue is set to null first, so it stays null when offline; on failure the exception
        /// is rethrown instead.
        /// </summary>
        public void GetFieldValue( URI uriMetadata, FieldDescription fieldDescription, out object fieldValue)
        {
			if (m_initialized == false)
				DelayedInit();

			fieldValue = null;
        
	        if (m_metadataSvc != null)
	        {
				try
				{
					fieldValue = m_metadataSvc.GetFieldValue(uriMetadata, fieldDescription);
					LogSuccessfulCommunication();
				}
				catch (Exception ex)
				{
					LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Error, "MetadataService.GetFieldValue(" + fieldDescription.Name + ") error:  " + ex.Message);
					throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
				}
			}                    
        }
        
        /// <summary>
        /// Returns an empty string when offline; the service is asked using the URI's own
        /// registered type.
        /// </summary>
        public string GetMetadataXML( URI uriMetadata )
        {
			if (m_initialized == false)
				DelayedInit();

			string metadataXML = string.Empty;

			if (m_metadataSvc != null)
			{
				try
				{
					metadataXML = m_metadataSvc.GetMetadataXml(uriMetadata.RegisteredType, uriMetadata);
					LogSuccessfulCommunication();
				}
				catch (Exception ex)
				{
					LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Error, "MetadataService.GetMetadataXML(" + uriMetadata.ToString() + ") error:  " + ex.Message);
					throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
				}
			}
			return metadataXML;
        }

        /// <summary>
        /// Does nothing when offline; failures are logged and rethrown wrapped.
        /// </summary>
        public void ModifyKeyword(URN urnAsset, URI uriMetadata, Guid keywordGuidToModify, Keyword modifiedKeyword)
        {
			if (m_initialized == false)
				DelayedInit();

			if (m_metadataSvc != null)
			{
				try
				{
					m_metadataSvc.ModifyKeyword(keywordGuidToModify, modifiedKeyword);
					LogSuccessfulCommunication();
				}
				catch (Exception ex)
				{
					LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Error, "MetadataService.UpdateKeyword(" + keywordGuidToModify.ToString() + ") error:  " + ex.Message);
					throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
				}
			}
		}
        
        /// <summary>
        /// Returns null when offline; failures are logged at Info severity, unlike the Error
        /// severity of the other methods here, then rethrown wrapped.
        /// </summary>
        public LogicalAsset GetLogicalAsset(URI uriAsset)
        {
			if (m_initialized == false)
				DelayedInit();

			LogicalAsset logAssetOut = null;
        
	        if (m_metadataSvc != null)
	        {
				try
				{
					logAssetOut = m_metadataSvc.GetAsset(uriAsset);
					LogSuccessfulCommunication();
				}
				catch (Exception ex)
				{
					LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Info, "MetadataService.GetLogicalAsset(" + uriAsset.ToString() + ") error:  " + ex.Message);
					throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
				}
			}
            
            return logAssetOut;
        }
        
        #endregion
        
        #region Custom Field Methods
        
        /// <summary>
        /// When offline, nothing is checked, sent or raised. When online, a name containing
        /// whitespace is rejected before the service is called. On success the whole logical-schema
        /// cache, across all domains, is dropped and OnCustomMetadataSchemaChanged is raised; on
        /// failure the exception is rethrown before the event can fire.
        /// </summary>
        public void AddCustomMetadataField(string strFieldName, MetadataFieldType fieldType)
        {
			if (m_initialized == false)
				DelayedInit();

			if (m_metadataSvc != null)
	        {
                // \s matches any whitespace character, including tabs and line breaks, not only
                // spaces.
                Match spaceContained = Regex.Match(strFieldName, @"\s");
                if (spaceContained.Success)
                    throw new Exception("'" + strFieldName + "' is not a valid custom metadata field name.  Custom Metadata Field Names cannot contain embedded spaces.");
                try
	            {
		            m_metadataSvc.AddField(strFieldName, fieldType);
		            LogSuccessfulCommunication();
		            // Every domain's schema is dropped, not just one, because the new field may
		            // appear in any domain's field list.
		            m_localizedLogicalAssetSearchableSchema = null;
	            }
	            catch (Exception ex)
	            {
		            LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Error, "MetadataService.AddField(" + strFieldName + ", " + fieldType.ToString() + ") error:  " + ex.Message);
		            throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
	            }

                // The event is outside the try, so handler exceptions are not wrapped in
                // ServiceConnectionException.
                if (OnCustomMetadataSchemaChanged != null)
                    OnCustomMetadataSchemaChanged();
	        }
        }

        /// <summary>
        /// Mirrors AddCustomMetadataField without the name check: on success it drops every cached
        /// logical schema and raises the event, and it does nothing when offline.
        /// </summary>
        public void RemoveCustomMetadataField(string strFieldName)
        {
			if (m_initialized == false)
				DelayedInit();

			if (m_metadataSvc != null)
	        {
	            try
	            {
		            m_metadataSvc.RemoveField(strFieldName);
		            LogSuccessfulCommunication();
		            m_localizedLogicalAssetSearchableSchema = null;
	            }
	            catch (Exception ex)
	            {
		            LogEvent(this, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType.User, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventSeverity.Error, "MetadataService.RemoveCustomMetadataField(" + strFieldName + ") error:  " + ex.Message);
		            throw new SharedObjectsBase.ServiceConnectionException(ex.Message, ex);
	            }

                if (OnCustomMetadataSchemaChanged != null)
                    OnCustomMetadataSchemaChanged();
	        }
        }

	    /// <summary>
	    /// Unlike adding or removing a field, adding an option neither clears the schema cache nor
	    /// raises the schema-changed event.
	    /// </summary>
	    public void AddFieldOption(string strFieldName, string strFieldOption)
	    {
	        if( m_initialized == false )
		        DelayedInit();
    	        
            if(m_metadataSvc != null )
            {
	            try
	            {
		            m_metadataSvc.AddFieldOption(strFieldName, strFieldOption);
		            LogSuccessfulCommunication();
	            }
	            catch(Exception ex) 
	            {
		            LogEvent( this, EventType.User, EventSeverity.Error, "MetadataService.AddFieldOption(" + strFieldName + ", " + strFieldOption + ") error:  " + ex.Message );
		            throw new ServiceConnectionException(ex.Message, ex);
	            }
            }
	    }

	    /// <summary>
	    /// Like AddFieldOption, this leaves the schema cache untouched and raises no event; when
	    /// offline it does nothing.
	    /// </summary>
	    public void RemoveFieldOption(string strFieldName, string strFieldOption)
	    {
	        if( m_initialized == false )
		        DelayedInit();

	        if (m_metadataSvc != null)
	        {
	            try
	            {
		            m_metadataSvc.RemoveFieldOption(strFieldName, strFieldOption);
		            LogSuccessfulCommunication();
	            }
	            catch (Exception ex)
	            {
		            LogEvent(this, EventType.User, EventSeverity.Error, "MetadataService.RemoveFieldOption(" + strFieldName + ", " + strFieldOption + ") error:  " + ex.Message);
		            throw new ServiceConnectionException(ex.Message, ex);
	            }
	        }
        }

        #endregion
    }
}
