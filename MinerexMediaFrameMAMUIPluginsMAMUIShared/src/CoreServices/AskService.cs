/*
 * Provides a process-wide service that asks a MediaFrame server, through an AskWebInterface, for
 * domains, MDIs, versions and device host names, and keeps a cache of registered-type descriptors
 * and their icons. Initialize reads the server address, clears the cached answers and starts a
 * background thread that builds the descriptor cache and icon list while holding
 * m_initSerialization. Every reader of that cache takes the same lock, so readers block until the
 * thread finishes. Domain and MDI lists are fetched lazily on first request and kept until the
 * next Initialize. The small Localized* classes pair schema descriptions with display text and
 * look entries up by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;


using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Configuration;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.WebApi.Proxy;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    public class AskService : SharedObjectsBase
    {
        #region Singleton
        /// <summary>
        /// Volatile so that a thread reading it outside the lock in GetInstance sees a fully
        /// constructed instance once it is non-null.
        /// </summary>
        private static volatile AskService instance;
        public static AskService GetInstance()
        {
            if (instance == null)
            {
                // Double-checked locking: the second null test stops two threads that both passed
                // the first test from each creating an instance.
                lock (typeof(AskService))
                {
                    if (instance == null)
                        instance = new AskService();
                }
            }
            return instance;
        }

        private AskService()
        {
            // Ensure that the culture of the MAMUIShared resources is the culture 
            // of the user interface.
            Properties.Resources.Culture = Application.CurrentCulture;
            // Device-to-asset type mapping, read by GetTypeMappingForDeviceType; the constructor
            // only sets up state, and no server is contacted until Initialize.
            m_regTypeMapping = RegisteredTypeMapping.Mapping;
            m_registeredTypeIconList = new RegisteredTypeImageList();
            m_hostnameCache = new Dictionary<URI, List<string>>();
            m_initSerialization = new object();
        }

        /// <summary>
        /// Returns true only when a server at the given address answers GetDomainName with a
        /// non-empty name; any exception, such as an unreachable host or a timeout, is swallowed
        /// and yields false.
        /// </summary>
        public static bool IsMediaFrameServer(string strServerAddress)
        {
            bool bResult = false;
            try
            {
                AskWebInterface askSvc = new AskWebInterface(strServerAddress);
                Identity id = askSvc.GetDomainName();
                if (id.Name.Length > 0)
                {
                    bResult = true;
                }
            }
            catch
            {
            }
            return bResult;
        }
        #endregion // Singleton

        #region Constructors and Destructors
        /// <summary>
        /// Adds one icon per value of the SharedIcons enum, keyed by the enum member's name, so
        /// standard icons are present before the server-supplied ones.
        /// </summary>
        private void FillIconListWithDefaultIcons()
        {
            Array san = Enum.GetValues(typeof(MAMUISharedResourceManager.SharedIcons));
            foreach (object o in san)
            {
                MAMUISharedResourceManager rm = MAMUISharedResourceManager.GetInstance();
                MAMUISharedResourceManager.SharedIcons iconType = (MAMUISharedResourceManager.SharedIcons)o;
                Icon ico = rm.GetStandardIcon(iconType);
                string strName = Enum.GetName(typeof(MAMUISharedResourceManager.SharedIcons), o);
                m_registeredTypeIconList.AddIcon(strName, ico);
            }
        }

        public override void Initialize()
        {
            // Nulling both caches makes the next GetDomainDescriptions or
            // GetLocalDomainMDIIdentities call query the server again.
            m_domainDescriptions = null;
            m_mdiIdentities = null;

            if (m_askSvc != null)
                m_askSvc = null;

            m_serverAddress = ServerAddressService.GetInstance().GetServerAddress();
            // Provisional local domain, used until GetDomainDescriptions replaces it with the one
            // the server reports.
            URI.LocalDomain = new URI ("DEFAULTDOMAIN", "", "", "", RegisteredTypeReflector.GetRegisteredType(MediaFrameRegisteredType.Domain));

            if (m_serverAddress.Length > 0)
            {
                m_askSvc = new AskWebInterface(m_serverAddress);
                m_askSvc.Timeout = ServerAddressService.GetInstance().Timeout;
            }

            // Clearing the cache under the lock before the thread starts means no reader can see
            // the previous cache once Initialize has run, and Initialize waits until InitThread
            // holds the lock, so a reader waits for the new cache instead of finding it null.
            lock (m_initSerialization)
            {
                m_registeredTypeDescriptorCache = null;
            }

            // The event must be reset before the thread starts, or WaitOne could return on a
            // signal left over from an earlier Initialize before the new thread holds the lock.
            m_initLockTaken.Reset();
            Thread initThread = new Thread(new ThreadStart(InitThread));
            initThread.Start();
            // Blocks only until InitThread has taken the lock, not until the cache is built, so
            // Initialize returns quickly while readers still wait on the lock.
            m_initLockTaken.WaitOne();

            base.Initialize();
        }

        /// <summary>
        /// Runs on its own thread and holds m_initSerialization for the whole build, so every
        /// lock-taking reader sees either the finished cache and icons or waits for them.
        /// </summary>
        private void InitThread()
        {
            lock (m_initSerialization)
            {
                // Signalling from inside the lock is what lets Initialize proceed knowing any
                // reader arriving later will queue behind this thread.
                m_initLockTaken.Set();
                // m_askSvc may be null here when no server address is configured.
                m_registeredTypeDescriptorCache = RegisteredTypeDescriptorCache.CreateInstance(m_askSvc);
                AcquireAllIcons(); // Need the icons before anything can occur.
            }
        }

        public override void Cleanup()
        {
            // Serializing under the lock ensures it does not run while InitThread is still
            // building the cache.
            lock (m_initSerialization)
            {
                if (m_registeredTypeDescriptorCache != null)
                {
                    m_registeredTypeDescriptorCache.Serialize();
                }
            }
            m_registeredTypeDescriptorCache = null;
            base.Cleanup();
        }

        ~AskService()
        {
            // Lets a later GetInstance call build a fresh instance after this one is collected.
            instance = null;
        }
        #endregion // Constructors and Destructors

        #region Convenience Functions
        private byte[] IconToByteArray(Icon ico)
        {
            MemoryStream memStream = new MemoryStream();
            ico.Save(memStream);
            byte[] pBuffer = memStream.GetBuffer();
            memStream.Close();
            return pBuffer;
        }

        /// <summary>
        /// Wraps a registered type in a descriptor that uses the type's own format, the given icon
        /// as bytes and no capability flags.
        /// </summary>
        private RegisteredTypeDescriptor ManufactureRegTypeDescriptor(RegisteredType rt, Icon ico)
        {
            return new RegisteredTypeDescriptor(rt, rt.Format, IconToByteArray(ico), REGISTERED_TYPE_CAPABILITY_FLAG.NO_FLAGS);
        }
        #endregion //Convenience Functions

        #region Properties
        /// <summary>
        /// Taking the lock makes callers wait until InitThread has filled the icon list, rather
        /// than seeing a partially filled one.
        /// </summary>
        public RegisteredTypeImageList RegisteredTypeImageList
        {
            get
            {
                lock (m_initSerialization)
                {
                    return m_registeredTypeIconList;
                }
            }
        }
        #endregion // Properties

        #region Public Methods
        /// <summary>
        /// Blocks until the background build finishes because InitThread holds the same lock until
        /// then.
        /// </summary>
        public RegisteredTypeDescriptor[] GetDeviceRegisteredTypeDescriptors()
        {
            lock (m_initSerialization)
            {
                return m_registeredTypeDescriptorCache.Devices;
            }
        }

        public RegisteredTypeDescriptor[] GetAssetRegisteredTypeDescriptors()
        {
            lock (m_initSerialization)
            {
                return m_registeredTypeDescriptorCache.Assets;
            }
        }

        /// <summary>
        /// Called only from InitThread while it holds m_initSerialization. Defaults go in first,
        /// then asset icons, then device icons, each keyed by RegisteredType.ToString(), the same
        /// key form GetIconByRegisteredType relies on through the image list.
        /// </summary>
        private void AcquireAllIcons()
        {
            m_registeredTypeIconList.Clear();
            FillIconListWithDefaultIcons();

            RegisteredTypeDescriptor[] assets = m_registeredTypeDescriptorCache.Assets;
            for (int i = 0; i < assets.Length; i++)
            {
                RegisteredTypeDescriptor rtd = assets[i];
                // XmlIcon holds the icon bytes from the descriptor, and they are decoded into an
                // Icon here.
                m_registeredTypeIconList.AddIcon(rtd.RegisteredType.ToString(), new Icon(new MemoryStream(rtd.XmlIcon)));
            }

            RegisteredTypeDescriptor[] devices = m_registeredTypeDescriptorCache.Devices;
            for (int i = 0; i < devices.Length; i++)
            {
                RegisteredTypeDescriptor rtd = devices[i];
                m_registeredTypeIconList.AddIcon(rtd.RegisteredType.ToString(), new Icon(new MemoryStream(rtd.XmlIcon)));
            }
        }

        /// <summary>
        /// Returns the first matching descriptor, or null when none matches. Device types are found
        /// in the device list by comparing their string forms, and every other category is found in
        /// the asset list using the == operator.
        /// </summary>
        public RegisteredTypeDescriptor GetRegisteredTypeDescriptorByType(RegisteredType rt)
        {
            lock (m_initSerialization)
            {
                RegisteredTypeDescriptor rtd = null;

                if (rt.Category == ManagedDevices.Category)
                {
                    foreach (RegisteredTypeDescriptor current in m_registeredTypeDescriptorCache.Devices)
                    {
                        if (current.RegisteredType.ToString() == rt.ToString())
                        {
                            rtd = current;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (RegisteredTypeDescriptor current in m_registeredTypeDescriptorCache.Assets)
                    {
                        if (current.RegisteredType == rt)
                        {
                            rtd = current;
                            break;
                        }
                    }
                }

                return rtd;
            }
        }

        public Icon GetIconByRegisteredType(RegisteredType rt, Size sz)
        {
            // Goes through the locking property, so this waits for the background build as well.
            return RegisteredTypeImageList.GetIcon(rt, sz);
        }

        /// <summary>
        /// Linear scan using the == operator. An unmatched device gets a mapping of type "unknown"
        /// with empty asset and device arrays, so callers can iterate the result without a null
        /// check.
        /// </summary>
        public TypeMapping GetTypeMappingForDeviceType(RegisteredType rtDevice)
        {
            
            foreach (KeyValuePair<RegisteredType, TypeMapping> kvp in m_regTypeMapping)
            {
                if (kvp.Key == rtDevice)
                {
                    return kvp.Value;
                }
            }

            return new TypeMapping(new RegisteredType("unknown", "unknown"), new RegisteredType[0], new RegisteredType[0]);
        }

        /// <summary>
        /// For an unmapped device type the mapping's asset array is empty and the result is an
        /// empty array. Asset types with no cached descriptor are skipped silently, so the result
        /// can be shorter than the mapping's list.
        /// </summary>
        public RegisteredTypeDescriptor[] GetAssetRegisteredTypeDescriptorsForDeviceType(RegisteredType rtDevice)
        {
            List<RegisteredTypeDescriptor> regTypeDescriptorList = new List<RegisteredTypeDescriptor>();

            TypeMapping tm = GetTypeMappingForDeviceType(rtDevice);

            RegisteredType[] assetTypes = tm.Assets;
            foreach (RegisteredType rtlAsset in assetTypes)
            {
                RegisteredTypeDescriptor rtd = GetRegisteredTypeDescriptorByType(rtlAsset);
                if (rtd != null)
                {
                    regTypeDescriptorList.Add(rtd);
                }
            }

            return regTypeDescriptorList.ToArray();
        }

        public MDI_Identity[] GetLocalDomainMDIIdentities()
        {
            // First try to get the list of registered MDIs.
            if (m_mdiIdentities == null)
            {
                // The MDI list is filled as a side effect of fetching domain descriptions. If that
                // call failed before GetMdiList returned, m_mdiIdentities stays null and null is
                // returned.
                GetDomainDescriptions();
            }

            return m_mdiIdentities;
        }

        public MDI_Identity[] GetLocalDomainAssetProviders()
        {
            return GetLocalDomainMDIIdentity("Minerex.MediaFrame.Asset.IAssetService");
        }

        public MDI_Identity[] GetLocalDomainQueryProviders()
        {
            return GetLocalDomainMDIIdentity("Minerex.MediaFrame.Asset.IQueryService");
        }

        public MDI_Identity[] GetLocalDomainTransferProviders()
        {
            return GetLocalDomainMDIIdentity("Minerex.MediaFrame.Transfer.ITransferService");
        }

        public MDI_Identity[] GetLocalDomainEditableMediaProviders()
        {
            return GetLocalDomainMDIIdentity("Minerex.MediaFrame.Asset.IEditableMediaAssetService");
        }

        /// <summary>
        /// Keeps each MDI that exposes at least one service whose name begins with the given
        /// interface name. The inner break adds an MDI at most once, even when several of its
        /// services match. The result is empty, never null, when no MDIs are known.
        /// </summary>
        public MDI_Identity[] GetLocalDomainMDIIdentity(string serviceInterfaceFullName)
        {
            GetLocalDomainMDIIdentities();

            List<MDI_Identity> l = new List<MDI_Identity>();

            if (m_mdiIdentities != null)
            {
                foreach (MDI_Identity mdiId in m_mdiIdentities)
                {
                    MediaFrameService[] services = mdiId.MediaFrameServices;
                    foreach (MediaFrameService service in services)
                    {
                        if (service.ServiceName.StartsWith(serviceInterfaceFullName))
                        {
                            l.Add(mdiId);
                            break;
                        }
                    }
                }
            }
            
            return l.ToArray();
        }

        public DomainDescription[] GetDomainDescriptions()
        {
            // A non-null cached array is returned as is, including the empty array cached after a
            // communication failure; only Initialize clears it for another attempt.
            if (m_domainDescriptions == null)
            {
                DomainDescription[] dd = null;

                // The offline default is not stored in m_domainDescriptions, so each call rebuilds
                // it, while the empty MDI list set here stays cached.
                if (m_askSvc == null)
                {
                    URI uriLocalDomain = URI.CreateDomainUri("DEFAULTDOMAIN");

                    // There is no "server", so just set it to a reasonable default...
                    URI.LocalDomain = uriLocalDomain;
                    DomainDescription localDomain = new DomainDescription(new Identity(uriLocalDomain));
                    DomainDescription[] defaultDescription = { localDomain };
                    m_mdiIdentities = new MDI_Identity[0];
                    return defaultDescription;
                }

                try
                {
                    Identity idLocalDomain = m_askSvc.GetDomainName();
                    URI.LocalDomain = idLocalDomain.Uri;

                    // Get the MDIs.
                    Identity[] mdis = m_askSvc.GetMdiList();
                    List<MDI_Identity> l = new List<MDI_Identity>();
                    // The foreach casts each Identity to MDI_Identity; an element of another type
                    // throws, and the catch below then handles it like a communication failure.
                    foreach (MDI_Identity mdi in mdis)
                    {
                        l.Add(mdi);
                    }

                    m_mdiIdentities = l.ToArray();

                    // Now the domains.
                    Identity[] domainIds = m_askSvc.GetDomainList();
                    LogSuccessfulCommunication();
                    List<DomainDescription> domainDescriptions = new List<DomainDescription>();
                    foreach (Identity id in domainIds)
                    {
                        // The domain the server marks as local overrides the URI set from
                        // GetDomainName; if several are marked, the last one wins.
                        if (id.IsLocal)
                        {
                            URI.LocalDomain = id.Uri;
                        }
                        domainDescriptions.Add(new DomainDescription(id));
                    }

                    dd = domainDescriptions.ToArray();
                }
                catch (Exception e)
                {
                    // If the failure happened after GetMdiList, m_mdiIdentities keeps the list
                    // already fetched, while the domain list is cached as empty.
                    LogEvent(
                        this,
                        EventType.Debug,
                        EventSeverity.Warning,
                        "Error invoking AskService.GetDomainName() and GetDomainList() - " + e.ToString() );

                    // If we reach this block then there were communications
                    // issues.

                    // Cache and return the empty array.
                    dd = new DomainDescription[0];
                }

                m_domainDescriptions = dd;
            }

            return m_domainDescriptions;
        }

        /// <summary>
        /// Returns the first domain whose type is Local, or null when there is none, for example
        /// after a failed query left an empty cached array.
        /// </summary>
        public DomainDescription GetLocalDomain()
        {
            DomainDescription ddLocal = null;

            foreach (DomainDescription dd in GetDomainDescriptions())
            {
                if (dd.DomainType == DomainType.Local)
                {
                    ddLocal = dd;
                    break;
                }
            }

            return ddLocal;
        }

        /// <summary>
        /// One row of the version report: display name, component version and interface version.
        /// </summary>
        public struct VersionInfo
        {
            public string componentName;
            public Version   componentVersion;
            public Version   interfaceVersion;
        }

        /// <summary>
        /// Collects core services first, then MDIs, and keeps only identities that are
        /// ServiceIdentity objects. MDI names get the device type in parentheses, e.g. "Importer
        /// (VTR)". An exception ends collection and returns what was gathered so far; with no web
        /// interface the first call fails and the result is empty.
        /// </summary>
        public VersionInfo[] GetVersionInfo()
        {
            List<VersionInfo> retVal = new List<VersionInfo>();
            try
            {
                // Core Services and MDIs return ServiceIdentity objects.
                Identity[] coreServices = m_askSvc.GetCoreServicesList();
                Identity[] mdiServices= m_askSvc.GetMdiList();
                List<Identity> identities = new List<Identity>(coreServices);
                identities.AddRange(mdiServices);
                foreach (Identity identity in identities)
                {
                    ServiceIdentity serviceIdentity = identity as ServiceIdentity;
                    if (serviceIdentity != null)
                    {
                        VersionInfo vi = new VersionInfo();
                        if (identity is MDI_Identity)
                        {
                            vi.componentName = serviceIdentity.Name + " (" + (identity as MDI_Identity).DeviceType.ToString() + ")";
                        }
                        else
                        {
                            vi.componentName = serviceIdentity.Name;
                        }
                        vi.componentVersion = serviceIdentity.ComponentVersion;
                        vi.interfaceVersion = serviceIdentity.InterfaceVersion;
                        retVal.Add(vi);
                    }
                }
            }
            catch
            {
                // Returned partial list
            }
            
            return retVal.ToArray();
        }

        public Version GetInstalledVersion()
        {
            Version installedVersion = new Version(0,0,0,0);
            if (m_askSvc != null)
            {
                try
                {
                    installedVersion = new Version(m_askSvc.GetInstalledVersion());
                }
                catch
                {
                    // Use default version
                }
            }
            return installedVersion;
        }

        /// <summary>
        /// Returns null when there is no server or the request fails. Successful answers are cached
        /// per URI, failures are not, so a failed URI is asked again on the next call. Each call
        /// returns a new array built from the cached list.
        /// </summary>
        public string[] GetDeviceHostNames(URI uri)
        {
            if (m_askSvc != null)
            {
                if (m_hostnameCache.ContainsKey(uri))
                {
                    return m_hostnameCache[uri].ToArray();
                }

                try
                {
                    List<string> newList = new List<string>(m_askSvc.GetDeviceHostNames(uri));
                    m_hostnameCache[uri] = newList;
                    return newList.ToArray();
                }
                catch
                {
                    // Do nothing
                }
            }
            return null;
        }

        #endregion // Public Methods

        #region Instance Variables
        /// <summary>
        /// Built by InitThread; read, and set to null by Cleanup, only under m_initSerialization.
        /// </summary>
        private RegisteredTypeDescriptorCache m_registeredTypeDescriptorCache;
        private DomainDescription[] m_domainDescriptions;

        private string m_serverAddress;
        private AskWebInterface m_askSvc;

        // Maps RegisteredTypes to supporting types
        private Dictionary<RegisteredType,TypeMapping> m_regTypeMapping;
        /// <summary>
        /// Filled by InitThread and read through the RegisteredTypeImageList property.
        /// </summary>
        private RegisteredTypeImageList m_registeredTypeIconList;

        private MDI_Identity[] m_mdiIdentities;

        /// <summary>
        /// Per-device cache for GetDeviceHostNames; Initialize does not clear it.
        /// </summary>
        private Dictionary<URI, List<string>> m_hostnameCache;

        // Used around the initialization of the registered types between the
        // Initialize method and the InitThread method to asynchronously
        // get the registered types.
        private object m_initSerialization;

        // Signalled by InitThread once it holds m_initSerialization.
        private ManualResetEvent m_initLockTaken = new ManualResetEvent(false);

        #endregion
    }

    /// <summary>
    /// Pairs a device's registered type with the localized descriptions of its properties.
    /// </summary>
    public class LocalizedPhysicalAssetSchema
    {
        public LocalizedPhysicalAssetSchema(RegisteredType deviceRegisteredType, LocalizedPropertyDescription[] lpds)
        {
            m_deviceRegisteredType = deviceRegisteredType;
            m_lpds = lpds;
        }

        public RegisteredType DeviceType
        {
            get
            {
                return m_deviceRegisteredType;
            }
        }

        public LocalizedPropertyDescription[] LocalizedPropertyDescriptions
        {
            get
            {
                return m_lpds;
            }
        }

        /// <summary>
        /// Returns the first description whose property name compares equal under String.CompareTo,
        /// which uses the current culture, or null when none does.
        /// </summary>
        public LocalizedPropertyDescription LocalizedPropertyDescriptionByName(string strPropertyName)
        {
            LocalizedPropertyDescription lpd = null;
            foreach (LocalizedPropertyDescription lpd2 in m_lpds)
            {
                if (lpd2.Property.Name.CompareTo (strPropertyName) == 0)
                {
                    lpd = lpd2;
                    break;
                }
            }

            return lpd;
        }

        private RegisteredType m_deviceRegisteredType;
        private LocalizedPropertyDescription[] m_lpds;
    }

    /// <summary>
    /// Groups a domain with the localized descriptions of its fields and tables.
    /// </summary>
    public class LocalizedLogicalAssetSchema
    {
        public LocalizedLogicalAssetSchema(DomainDescription domainDescription, LocalizedFieldDescription[] lfds, LocalizedTableDescription[] ltds)
        {
            m_domainDescription = domainDescription;
            m_lfds = lfds;
            m_ltds = ltds;
        }

        public DomainDescription DomainDescription
        {
            get
            {
                return m_domainDescription;
            }
        }

        public LocalizedFieldDescription[] LocalizedFieldDescriptions
        {
            get
            {
                return m_lfds;
            }
        }

        public LocalizedTableDescription[] LocalizedTableDescriptions
        {
            get
            {
                return m_ltds;
            }
        }

        /// <summary>
        /// Exact ordinal match on the field name; the first match wins, and null means not found.
        /// </summary>
        public LocalizedFieldDescription LocalizedFieldDescriptionByName(string fieldName)
        {
            LocalizedFieldDescription lfd = null;
            foreach (LocalizedFieldDescription lfd2 in m_lfds)
            {
                if (lfd2.Field.Name == fieldName)
                {
                    lfd = lfd2;
                    break;
                }
            }

            return lfd;
        }

        /// <summary>
        /// Exact ordinal match on the table name; returns null when no table matches.
        /// </summary>
        public LocalizedTableDescription LocalizedTableDescriptionByName(string tableName)
        {
            LocalizedTableDescription ltd = null;
            foreach (LocalizedTableDescription ltd2 in m_ltds)
            {
                if (ltd2.TableName == tableName)
                {
                    ltd = ltd2;
                    break;
                }
            }

            return ltd;
        }

        DomainDescription m_domainDescription;
        LocalizedFieldDescription[] m_lfds;
        LocalizedTableDescription[] m_ltds;
    }

    /// <summary>
    /// Pairs a property description with its localized display text.
    /// </summary>
    public class LocalizedPropertyDescription
    {
        public LocalizedPropertyDescription(PropertyDescription pd, string localizedDescription)
        {
            m_pd = pd;
            m_LocalizedDescription = localizedDescription;
        }

        public PropertyDescription Property
        {
            get
            {
                return m_pd;
            }
        }

        public string LocalizedDescription
        {
            get
            {
                return m_LocalizedDescription;
            }
        }

        /// <summary>
        /// Yields the localized text, so the object shows as that text wherever it is converted to
        /// a string.
        /// </summary>
        public override string ToString()
        {
            return m_LocalizedDescription;
        }

        PropertyDescription m_pd;
        string m_LocalizedDescription;
    }

    /// <summary>
    /// Pairs a table name with its localized display text.
    /// </summary>
    public class LocalizedTableDescription
    {
        public LocalizedTableDescription(string tableName, string localizedDescription)
        {
            m_tableName = tableName;
            m_LocalizedDescription = localizedDescription;
        }

        public string TableName
        {
            get
            {
                return m_tableName;
            }
        }

        public string LocalizedDescription
        {
            get
            {
                return m_LocalizedDescription;
            }
        }

        public override string ToString()
        {
            return m_LocalizedDescription;
        }

        string m_tableName;
        string m_LocalizedDescription;
    }

    /// <summary>
    /// Pairs a field description with its localized text and the localized name of its table.
    /// </summary>
    public class LocalizedFieldDescription
    {
        public LocalizedFieldDescription(FieldDescription fd, string localizedDescription, string localizedTableName)
        {
            m_fd = fd;
            m_LocalizedDescription = localizedDescription;
            m_LocalizedTableName = localizedTableName;
        }

        public FieldDescription Field
        {
            get
            {
                return m_fd;
            }
        }

        public string LocalizedDescription
        {
            get
            {
                return m_LocalizedDescription;
            }
        }

        public string LocalizedTableName
        {
            get
            {
                return m_LocalizedTableName;
            }
        }
        /// <summary>
        /// Combines table and field text with a dot, e.g. "Clips" and "Duration" give
        /// "Clips.Duration".
        /// </summary>
        public override string ToString()
        {
            return LocalizedTableName + "." + LocalizedDescription;
        }

        /// <summary>
        /// True only for the six 16-, 32- and 64-bit signed and unsigned integer types; byte,
        /// decimal, float and double all count as non-numeric.
        /// </summary>
        public bool IsNumeric()
        {
            bool bResult = false;
            Type t = m_fd.Datatype;
            if (t == typeof(Int16) || t == typeof(Int32) || t == typeof(UInt16) || t == typeof(UInt32) || t == typeof(Int64) || t == typeof(UInt64))
            {
                bResult = true;
            }

            return bResult;
        }

        /// <summary>
        /// Numeric fields get decimal zero, not a value of the field's own integer type. DateTime
        /// fields get DateTime.MinValue and bool fields get false. Every other type, including the
        /// floating-point ones, falls through to an empty string.
        /// </summary>
        public object GetDefaultValue()
        {
            object o = null;

            if (IsNumeric())
            {
                o = 0m;
            }
            else if (m_fd.Datatype == typeof(DateTime))
            {
                o = DateTime.MinValue;
            }
            else if (m_fd.Datatype == typeof(bool))
            {
                o = false;
            }
            else
            {
                o = "";
            }

            return o;
        }

        FieldDescription m_fd;
        string m_LocalizedDescription;
        string m_LocalizedTableName;
    }
}
