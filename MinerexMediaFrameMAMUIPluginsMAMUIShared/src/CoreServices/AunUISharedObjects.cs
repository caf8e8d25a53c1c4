/*
 * Keeps icons ready for UI lists, describes domains, and caches registered-type descriptors.
 * RegisteredTypeImageList keeps three structures in step: a string key list, a master icon list,
 * and one ImageList for each size and colour depth, built on first request. Position i means the
 * same icon in all three, which is why lookups return one index for any list. DomainDescription
 * copies an identity's name and whether it is local or remote. RegisteredTypeDescriptorCache reads
 * a per-server binary file from isolated storage. It refetches from the web service when that file
 * is missing, older than the server's timestamp, or more than seven days old, and Serialize writes
 * it back.
 */
using System;
using System.Collections.Generic;
using Minerex.MediaFrame.Definition;
using System.Windows.Forms;

using MAMUIShared = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using System.Drawing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    /// <summary>
    /// Icons are registered once at their source size. A resized copy is made for each ImageList
    /// that a caller asks for, so the same index works for every size and depth.
    /// </summary>
    public class RegisteredTypeImageList
    {
        /// <summary>
        /// Key layout is set by CreateKey: width in bits 48–63, height in bits 32–47, and
        /// ColorDepth in the low 32 bits.
        /// </summary>
        private Dictionary<long, ImageList> m_imageLists;       // indexed by encoded size and color depth
        /// <summary>
        /// Holds the original icons and is the source for every resize. Its order matches
        /// m_stringKeys.
        /// </summary>
        private List<Icon> m_iconList;                          // The working (un-sized) list of icons
        /// <summary>
        /// A key's position here is the image index returned by every GetImageIndex overload. A
        /// missing key gives -1 from IndexOf.
        /// </summary>
        private List<string> m_stringKeys;                      // icon designations (device type strings and/or special key strings)

        public RegisteredTypeImageList()
        {
            m_imageLists = new Dictionary<long, ImageList>();
            m_iconList = new List<Icon>();
            m_stringKeys = new List<string>();
        }

        /// <summary>
        /// Example: 16x16 at ColorDepth.Depth32Bit (enum value 32) gives 0x0010001000000020, so
        /// each size and depth pair gets its own dictionary entry.
        /// </summary>
        private static long CreateKey(short width, short height, ColorDepth depth)
        {
            return ((long)width << 48) | ((long)height << 32) | ((long)depth);
        }
        
        private static long CreateKey(Size sz, ColorDepth depth)
        {
            return CreateKey((short)sz.Width, (short)sz.Height, depth);
        }

        // strip the key back to its size and color depth parts
        private static ColorDepth DecodeKey(long key, out short width, out short height)
        {
            // Reverses CreateKey. 0x0010001000000020 yields depth 32, width 0x10 = 16 and height
            // 0x10 = 16.
            ColorDepth depth = (ColorDepth)(key & 0xffffffff);
            width = (short)(key >> 48);
            height = (short)((key & 0x0000ffff00000000) >> 32);

            return depth;
        }

        /// <summary>
        /// Appends the icon to the master list and to every ImageList already built, so indices
        /// stay aligned. Lists built later pick it up in CreateImageList.
        /// </summary>
        public void AddIcon(string strKey, Icon icon)
        {
            // A duplicate key is ignored, and the first icon registered under it is kept.
            if (!m_stringKeys.Contains(strKey))
            {
                m_stringKeys.Add(strKey);
                m_iconList.Add(icon);

                foreach (KeyValuePair<long, ImageList>imageListAssoc in m_imageLists)
                {
                    short width, height;
                    RegisteredTypeImageList.DecodeKey(imageListAssoc.Key, out width, out height);
                    // The Icon(Icon, width, height) constructor picks the best match in the source
                    // icon for the list's size, so each list gets its own copy.
                    imageListAssoc.Value.Images.Add(new Icon(icon, width, height));
                }
            }
        }

        /// <summary>
        /// Drops every key, icon and cached list together. After this, indices start again from 0
        /// and GetImageList rebuilds lists on demand.
        /// </summary>
        public void Clear()
        {
            m_stringKeys.Clear();
            m_iconList.Clear();
            m_imageLists.Clear();
        }

        /// <summary>
        /// Lazily builds the list for a size and depth on first request. Later calls with the same
        /// values return that same ImageList instance.
        /// </summary>
        public ImageList GetImageList(short width, short height, ColorDepth depth)
        {
            if (!m_imageLists.ContainsKey(RegisteredTypeImageList.CreateKey(width, height, depth)))
                CreateImageList(width, height, depth);

            return m_imageLists[RegisteredTypeImageList.CreateKey(width, height, depth)];
        }

        public ImageList GetImageList(Size sz, ColorDepth depth)
        {
            return GetImageList((short)sz.Width, (short)sz.Height, depth);
        }

        /// <summary>
        /// Unlike GetImageList, this does not build a list. GetImageList must already have been
        /// called for this size and depth, or the dictionary lookup throws KeyNotFoundException.
        /// </summary>
        public Image GetImage(RegisteredType rt, short width, short height, ColorDepth depth)
        {
            int imageIndex = GetImageIndex(rt);
            ImageList imgList = m_imageLists[RegisteredTypeImageList.CreateKey(width, height, depth)];

            return imgList.Images[imageIndex];
        }

        public Image GetImage(RegisteredType rt, Size sz, ColorDepth depth)
        {
            return GetImage(rt, (short)sz.Width, (short)sz.Height, depth);
        }

        /// <summary>
        /// Works from the master icon list, so no ImageList needs to exist. Each call returns a new
        /// Icon at the requested size.
        /// </summary>
        public Icon GetIcon(RegisteredType rt, short width, short height)
        {
            int imageIndex = GetImageIndex(rt);
            // An unregistered type whose category fallback icon was not added either gives -1, and
            // null is returned.
            if (imageIndex == -1)
                return null;

            Icon src = m_iconList[imageIndex];
            return new Icon(src, width, height);
        }

        public Icon GetIcon(RegisteredType rt, Size sz)
        {
            return GetIcon(rt, (short)sz.Width, (short)sz.Height);
        }

        //MAM GUI Extension
        public Image GetImage(MAMUISharedResourceManager.SharedIcons iconID, short width, short height, ColorDepth depth)
        {
            // Has the same precondition as the RegisteredType overload: the list for this size and
            // depth must already be built through GetImageList.
            int imageIndex = GetImageIndex(iconID);
            ImageList imgList = m_imageLists[RegisteredTypeImageList.CreateKey(width, height, depth)];

            return imgList.Images[imageIndex];
        }

        public Image GetImage(MAMUISharedResourceManager.SharedIcons iconID, Size sz, ColorDepth depth)
        {
            return GetImage(iconID, (short)sz.Width, (short)sz.Height, depth);
        }
        
        // given a URI, find the specific icon for it.
        public int GetImageIndex(URI uri)
        {
            // Domain URIs use the LocalDomain or RemoteDomain shared icon keys, chosen by IsLocal.
            // Any other URI is looked up by its registered type. The result is -1 if the chosen
            // key was never added.
            if (uri.RegisteredType.Equals(RegisteredTypeReflector.GetRegisteredType(MediaFrameRegisteredType.Domain)))
            {
                if (uri.IsLocal)
                    return m_stringKeys.IndexOf(MAMUISharedResourceManager.SharedIcons.LocalDomain.ToString());
                else
                    return m_stringKeys.IndexOf(MAMUISharedResourceManager.SharedIcons.RemoteDomain.ToString());
            }
            else
            {
                return GetImageIndex(uri.RegisteredType);
            }
        }

        /// <summary>
        /// GetIconName chooses between the exact type key and a category fallback name. The
        /// fallback name itself may not have been added, and then the result is -1.
        /// </summary>
        public int GetImageIndex(RegisteredType rt)
        {
            string iconName = GetIconName(rt);
            int iconIndex = m_stringKeys.IndexOf(iconName);

            return iconIndex;
        }

        /// <summary>
        /// Shared icons are looked up by their enum name, so they must be added with
        /// iconID.ToString() as the key.
        /// </summary>
        public int GetImageIndex(MAMUISharedResourceManager.SharedIcons iconID)
        {
            int iconIndex = m_stringKeys.IndexOf(iconID.ToString());

            return iconIndex;
        }

        /// <summary>
        /// Builds a list from every master icon in order, so index i here matches m_stringKeys[i].
        /// </summary>
        private void CreateImageList(short width, short height, ColorDepth depth)
        {
            ImageList imgList = new ImageList();
            imgList.ImageSize = new Size(width, height);
            imgList.ColorDepth = depth;
            foreach (Icon icon in this.m_iconList)
            {
                imgList.Images.Add(new Icon(icon, width, height)); 
            }

            // Dictionary.Add throws on a duplicate key. GetImageList checks for the key before
            // calling this.
            m_imageLists.Add(RegisteredTypeImageList.CreateKey(width, height, depth), imgList);
        }

        /// <summary>
        /// We should only manipulate the RegisteredType.Category string and not
        /// the entire RegisteredType when setting icons for MAM services and plugins.
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        protected string GetDefaultIconName(RegisteredType rt)
        {
            // Chooses a shared icon name from the type's Category alone, using exact
            // case-sensitive string comparisons. For example, "video" gives Asset_Video_Default.
            // Both service categories share Service_Default, and any unlisted category gives
            // Unknown.
            string iconName;

            if (rt.Category == "device")
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Device_Default.ToString();
            }
            else if (rt.Category == "metadata")
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Metadata_Default.ToString();
            }
            else if (rt.Category == "container")
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Location.ToString();
            }
            else if (rt.Category == "stillImage")
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Asset_Image_Default.ToString();
            }
            else if (rt.Category == "video")
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Asset_Video_Default.ToString();
            }
            else if (rt.Category == "archive")
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Asset_Archived_Default.ToString();
            }
            else if (rt.Category == "edl")
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Asset_EDL_Default.ToString();
            }
            else if (rt.Category == "guid")
            {
                iconName = MAMUISharedResourceManager.SharedIcons.GUID_Default.ToString();
            }
            else if (rt.Category == "MFCoreService" || rt.Category == "MFWebService")
            {
                iconName =  MAMUISharedResourceManager.SharedIcons.Service_Default.ToString();
            }
            else if (rt.Category == "audio") //MAM GUI Extension
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Asset_Audio_Default.ToString();
            }

            //Now Dispatcher asset Types.
            else if (rt.Category == "general") //MAM GUI Extension
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Asset_Default.ToString();
            }
            else if (rt.Category == "nrcsScript") //MAM GUI Extension
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Asset_NRCS_Default.ToString();
            }
            else
            {
                iconName = MAMUISharedResourceManager.SharedIcons.Unknown.ToString();
            }

            return iconName;
        }

        protected string GetIconName(RegisteredType rt)
        {
            string iconName;

            // Prefers an icon added under the full rt.ToString() key. Otherwise it falls back to
            // the category-level name, which is returned whether or not that icon was added.
            if (m_stringKeys.Contains(rt.ToString()))
            {
                iconName = rt.ToString();
            }
            else
            {
                // attempt to fall back to category-level icons
                iconName = GetDefaultIconName(rt);
            }

            return iconName;
        }
    }

    /// <summary>
    /// Class describing a domain -- the overall entity that may contain two sub-entities,
    /// the local MF and the remote (background) MF
    /// </summary>
    public class DomainDescription : DomainIdentity
    {
        private string m_domainDescription;
        private DomainType m_domainType;

        /// <summary>
        /// The base gets the identity's Uri and State. The local or remote flag and the name are
        /// kept here.
        /// </summary>
        public DomainDescription(Identity domainIdentity)
            : base(domainIdentity.Uri, domainIdentity.State)
        {
            // Classified once when the object is built, from the identity's IsLocal at that
            // moment.
            this.m_domainType = (domainIdentity.IsLocal) ? DomainType.Local : DomainType.Remote;
            this.m_domainDescription = domainIdentity.Name;
        }

        public DomainType DomainType
        {
            get { return m_domainType; }
        }

        public string Description
        {
            get { return m_domainDescription; }
        }
    }

    /// <summary>
    /// Class providing caching for the Device Type information and providing
    /// serialization for one or more instances.
    /// </summary>
    [Serializable]
    public class RegisteredTypeDescriptorCache
    {
        /// <summary>
        /// Each name is prefixed with the current server address plus "_", so each server has its
        /// own cache file.
        /// </summary>
        private static readonly string m_fileName = "RegisteredTypeDescriptorCache.bin";
        /// <summary>
        /// Holds descriptors whose category equals ManagedDevices.Category. Every other descriptor
        /// goes to the assets array.
        /// </summary>
        private RegisteredTypeDescriptor[] m_registeredTypeDescriptorsDevices;
        private RegisteredTypeDescriptor[] m_registeredTypeDescriptorsAssets;
        /// <summary>
        /// The server timestamp the descriptors were fetched under. It is DateTime.MinValue when
        /// the data is empty or the fetch failed.
        /// </summary>
        private DateTime m_lastChanged;

        public RegisteredTypeDescriptor[] Devices
        {
            set { m_registeredTypeDescriptorsDevices = value; }
            get { return m_registeredTypeDescriptorsDevices; }
        }
        
        public RegisteredTypeDescriptor[] Assets
        {
            set { m_registeredTypeDescriptorsAssets = value; }
            get { return m_registeredTypeDescriptorsAssets; }
        }

        public DateTime LastChanged
        {
            set { m_lastChanged = value; }
            get { return m_lastChanged; }
        }

        /// <summary>
        /// Returns false instead of throwing when any step fails, including store access, file
        /// creation or formatting.
        /// </summary>
        public bool Serialize()
        {
            bool bSuccess = true;

            System.IO.IsolatedStorage.IsolatedStorageFile store = null;
            try
            {
                try
                {
                    // Tries the application-scoped machine store first and falls back to the
                    // assembly-scoped one. CreateInstance uses the same order, so reads and writes
                    // reach the same store.
                    store = System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForApplication();
                }
                catch
                {
                    store = System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForAssembly();
                }

                SerializeToStore(store, this);
            }
            catch
            {
                bSuccess = false;
            }
            finally
            {
                // The store is disposed whether the write succeeded or not.
                if(null != store)
                    store.Dispose();
            }

            return bSuccess;
        }

        // only lets the cache's own data types be restored from the shared store
        private sealed class CacheBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Only types that resolve can be restored. Array types are unwrapped to their element
            /// type before checking. Primitives, enums, string, DateTime, and types from this
            /// assembly or the RegisteredTypeDescriptor assembly are accepted.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (null != type)
                {
                    Type elementType = type;
                    while (elementType.IsArray)
                        elementType = elementType.GetElementType();

                    if (elementType.IsPrimitive || elementType.IsEnum
                        || elementType == typeof(string) || elementType == typeof(DateTime)
                        || elementType.Assembly == typeof(RegisteredTypeDescriptorCache).Assembly
                        || elementType.Assembly == typeof(RegisteredTypeDescriptor).Assembly)
                    {
                        return type;
                    }
                }

                // This exception ends deserialization. DeserializeFromStore's empty catch turns it
                // into a null cache, so CreateInstance refetches.
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in cache: " + typeName);
            }
        }
        
        /// <summary>
        /// Returns null on any failure, such as a missing file, unreadable data or a rejected type.
        /// </summary>
        private static RegisteredTypeDescriptorCache DeserializeFromStore(System.IO.IsolatedStorage.IsolatedStorageFile store)
        {
            RegisteredTypeDescriptorCache cache = null;

            try
            {
                // Built the same way as in SerializeToStore, so a read finds the file written for
                // the same server address.
                string filename = ServerAddress.ServerAddressService.GetInstance().GetServerAddress() + "_" + m_fileName;
                System.IO.IsolatedStorage.IsolatedStorageFileStream fileStream
                    = new System.IO.IsolatedStorage.IsolatedStorageFileStream(filename, System.IO.FileMode.Open, store);
                
                try
                {
                    System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The binder restricts which types BinaryFormatter may create from the stored
                    // bytes.
                    formatter.Binder = new CacheBinder();
                    cache = (RegisteredTypeDescriptorCache)(formatter.Deserialize(fileStream));
                }
                finally
                {
                    if (null != fileStream)
                        fileStream.Dispose();
                }
            }
            catch
            {
            }

            return cache;
        }

        /// <summary>
        /// FileMode.Create replaces any earlier file for this server. Exceptions pass up to
        /// Serialize, which reports them as false.
        /// </summary>
        private static void SerializeToStore(System.IO.IsolatedStorage.IsolatedStorageFile store, RegisteredTypeDescriptorCache cache)
        {
            string filename = ServerAddress.ServerAddressService.GetInstance().GetServerAddress() + "_" + m_fileName;
            System.IO.IsolatedStorage.IsolatedStorageFileStream fileStream
                = new System.IO.IsolatedStorage.IsolatedStorageFileStream(filename, System.IO.FileMode.Create, store);

            try
            {
                System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(fileStream, cache);
            }
            finally
            {
                if (null != fileStream)
                    fileStream.Dispose();
            }
        }

        /// <summary>
        /// Private, so new caches come only from CreateInstance. BinaryFormatter does not run
        /// constructors, so a deserialized cache keeps its stored LastChanged.
        /// </summary>
        private RegisteredTypeDescriptorCache() 
        {
            m_lastChanged = DateTime.MinValue;
        }


        /// <summary>
        /// Reads the server's timestamp, then a stored cache, and returns the stored one only if it
        /// is still fresh. Otherwise it builds a new cache but does not save it. A caller must call
        /// Serialize to persist it.
        /// </summary>
        public static RegisteredTypeDescriptorCache CreateInstance(WebApi.Proxy.AskWebInterface askSvc)
        {
            DateTime currentTime;
            
            if (null != askSvc)
            {
                try
                {
                    currentTime = askSvc.GetRegisteredTypeDescriptorTimeStamp();
                }
                catch
                {
                    // With DateTime.Now as the comparison point, any stored cache stamped earlier
                    // counts as stale, so a reload from the service is attempted.
                    currentTime = DateTime.Now;
                }
            }
            else
            {
                // With no service, MinValue makes the timestamp test always pass. Only the
                // seven-day age limit can discard the stored cache.
                currentTime = DateTime.MinValue;
            }


            // try to deserialize to pick up cached data 
            RegisteredTypeDescriptorCache cache = null;
            System.IO.IsolatedStorage.IsolatedStorageFile store = null;
            try
            {
                try
                {
                    store = System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForApplication();
                }
                catch
                {
                    store = System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForAssembly();
                }
                cache = DeserializeFromStore(store);
            }
            catch
            {
            }
            // The store is released right after reading, before any call to the web service.
            if (null != store)
                store.Dispose();


            // if the deserialized results are too old, toss it away and start fresh
            if ((null == cache) || (cache.LastChanged < currentTime) || ((DateTime.Now - cache.LastChanged) > TimeSpan.FromDays(7)))
            {
                RegisteredTypeDescriptorCache newCache = new RegisteredTypeDescriptorCache();

                // start with empty lists
                if (null == askSvc)
                {
                    // With no service, an empty cache is returned, and its MinValue stamp makes it
                    // stale on the next load.
                    newCache.Assets = new RegisteredTypeDescriptor[0];
                    newCache.Devices = new RegisteredTypeDescriptor[0];
                    newCache.LastChanged = DateTime.MinValue;
                }
                else
                {
                    // retieve the new list.  If too expensive a proposition, retrieve them one at a time as
                    // individual devices are referenced
                    try
                    {
                        // The whole descriptor set comes in one call. A failure here, including a
                        // null array reaching the foreach, falls to the catch below.
                        RegisteredTypeDescriptor[] descriptors = askSvc.GetRegisteredTypeDescriptors();
                        List<RegisteredTypeDescriptor> listDevices = new List<RegisteredTypeDescriptor>();
                        List<RegisteredTypeDescriptor> listAssets = new List<RegisteredTypeDescriptor>();

                        foreach (RegisteredTypeDescriptor desc in descriptors)
                        {
                            // Exactly one category counts as a device. Every other category,
                            // including unknown ones, becomes an asset.
                            if (desc.RegisteredType.Category == Minerex.MediaFrame.Definition.ManagedDevices.Category)
                                listDevices.Add(desc);
                            else
                                listAssets.Add(desc);
                        }

                        newCache.Assets = listAssets.ToArray();
                        newCache.Devices = listDevices.ToArray();
                        // Stamped with the server's time, so the next CreateInstance keeps this
                        // data until the server's timestamp moves on or seven days pass.
                        newCache.LastChanged = currentTime;
                    }
                    catch
                    {
                        // On failure, empty arrays stamped MinValue guarantee that the next
                        // CreateInstance discards this cache and tries the service again.
                        newCache.Devices = new RegisteredTypeDescriptor[0];
                        newCache.Assets = new RegisteredTypeDescriptor[0];
                        newCache.LastChanged = DateTime.MinValue;
                    }
                }

                return newCache;
            }


            return cache;
        }
    }

}
