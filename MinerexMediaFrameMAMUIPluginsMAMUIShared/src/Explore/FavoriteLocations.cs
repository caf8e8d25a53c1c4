using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;


namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    /// <summary>
    /// Singleton holding two favourite lists, global and per-user. Each is mirrored in
    /// SettingsService under keys starting with "FavoriteLocations:", and each is guarded by a lock
    /// on the list object itself. A background thread reloads both from the store every 60 seconds
    /// and raises the add/remove events for any differences.
    /// </summary>
    public class FavoriteLocations
    {

        /// <summary>
        /// This is a Synchronus Event. This implies that the callback method is invoked
        /// from the context of the calling thread. The callback method should do 
        /// minimal work to avoid blocking the caller. The callback for switching to
        /// the Managed UI thread context should be done in the application specific
        /// code
        /// NOTE: This event is called from the Context of the Updater thread. The
        /// application needs to transition to the Managed UI thread, by passing the 
        /// event.
        /// </summary>
        public delegate void AsyncFavoriteAdded(URI uri, bool bGlobal);
        /// <summary>
        /// Both events are raised on the updater thread while that list's lock is held, so handlers
        /// must not block on another thread that may call Add, Remove or Change.
        /// </summary>
        public delegate void AsyncFavoriteRemoved(URI uri);
        
        #region Members
        private const string FAVORITE_LOCATIONS = "FavoriteLocations";
        /// <summary>
        /// volatile so the unlocked first check in GetInstance never sees a partly built instance.
        /// </summary>
        private static volatile FavoriteLocations instance;
        private List<URI> m_FavoritesGlobal;
        private List<URI> m_FavoritesUserSpecific;
        private FavoriteLocations.AsyncFavoriteAdded AFAHandler;
        private FavoriteLocations.AsyncFavoriteRemoved AFRHandler;
        private Thread m_updateThread;
        #endregion

        #region Singleton Creation
        /// <summary>
        /// Get the instance of this singleton.
        /// </summary>
        /// <returns></returns>
        public static FavoriteLocations GetInstance()
        {
            // Double-checked locking: the outer check skips the lock once the instance exists, and
            // the inner check stops two threads that both passed the outer one from each creating
            // an instance.
            if (instance == null)
            {
                // Critical Section
                lock (typeof(FavoriteLocations))
                {
                    if (instance == null)
                        instance = new FavoriteLocations();
                }
            }
            return instance;
        }

        private FavoriteLocations()
        {

            // Resource strings such as Location_Formatted_URI follow the WinForms culture in
            // effect when the singleton is first created.
            Resources.Culture = System.Windows.Forms.Application.CurrentCulture;

            m_FavoritesGlobal        = new List<URI>();
            m_FavoritesUserSpecific = new List<URI>();

        }

        ~FavoriteLocations()
        {
            instance = null;
        }
        #endregion

        #region Public Events

        public event FavoriteLocations.AsyncFavoriteAdded OnAsyncFavoriteAdded
        {
            // Synchronized accessors lock the instance, so concurrent subscribers cannot lose a
            // delegate during the combine.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                AFAHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                AFAHandler -= value;
            }
        }
        public event FavoriteLocations.AsyncFavoriteRemoved OnAsyncFavoriteRemoved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                AFRHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                AFRHandler -= value;
            }
        }

        #endregion
               
        #region Public Funcs
        /// <summary>
        /// 
        /// </summary>
        /// <param name="uriToAdd"></param>
        public void Add(URI uriToAdd, bool bGlobal)
        {
            // No duplicate check: adding the same URI twice lists it twice, while both writes go
            // to one storage key.
            if (bGlobal)
            {
                lock (m_FavoritesGlobal)
                {
                    m_FavoritesGlobal.Add(uriToAdd);
                    // The store is written inside the list lock, so the updater, which reads the
                    // store under the same lock, never merges a half-applied change.
                    SaveFavoriteToStorage(uriToAdd, true);
                }
            }
            else
            {
                lock (m_FavoritesUserSpecific)
                {
                    m_FavoritesUserSpecific.Add(uriToAdd);
                    SaveFavoriteToStorage(uriToAdd, false);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="uriToRemove"></param>
        public void Remove(URI uriToRemove)
        {
            // Both lists are searched, and entries match by string form rather than by reference.
            URI itemToRemove = null;

            lock (m_FavoritesGlobal)
            {
                foreach (URI uri in m_FavoritesGlobal)
                {
                    if (uri.ToString().CompareTo(uriToRemove.ToString()) == 0)
                    {
                        itemToRemove = uri;
                        break;
                    }
                }

                if (itemToRemove != null)
                {        // Remove it from the lists & the store too
                    m_FavoritesGlobal.Remove(itemToRemove);
                    RemoveFavoriteFromStorage(itemToRemove, true);
                }
            }
            lock (m_FavoritesUserSpecific)
            {
                foreach (URI uri in m_FavoritesUserSpecific)
                {
                    if (uri.ToString().CompareTo(uriToRemove.ToString()) == 0)
                    {
                        itemToRemove = uri;
                        break;
                    }
                }

                if (itemToRemove != null)
                {        // Remove it from the lists & the store too
                    m_FavoritesUserSpecific.Remove(itemToRemove);
                    RemoveFavoriteFromStorage(itemToRemove, false);
                }
            }
        }

        /// <summary>
        /// Replaces the first entry whose text matches uriOld and keeps its position.
        /// </summary>
        public void Change(URI uriOld, URI uriNew)
        {
            int i = 0;

            lock (m_FavoritesGlobal)
            {
                foreach (URI uri in m_FavoritesGlobal)
                {
                    if (uri.ToString().CompareTo(uriOld.ToString()) == 0)
                    { // Remove & Add. Remove the old one from the store too
                        // Remove runs before save so that, when both URIs map to the same storage
                        // key, the new entry is not deleted.
                        RemoveFavoriteFromStorage(uriOld, true);
                        SaveFavoriteToStorage(uriNew, true);

                        // Changing the list inside foreach only works because break follows at
                        // once; continuing the enumeration would throw InvalidOperationException.
                        m_FavoritesGlobal.Remove(uri);
                        m_FavoritesGlobal.Insert(i, uriNew);
                        break;
                    }
                    i++;
                }           
            }
            i = 0;
            lock (m_FavoritesUserSpecific)
            {
                foreach (URI uri in m_FavoritesUserSpecific)
                {
                    if (uri.ToString().CompareTo(uriOld.ToString()) == 0)
                    { // Remove & Add. Remove the old one from the store too
                        RemoveFavoriteFromStorage(uriOld, false);
                        SaveFavoriteToStorage(uriNew, false);

                        m_FavoritesUserSpecific.Remove(uri);
                        m_FavoritesUserSpecific.Insert(i, uriNew);
                        break;
                    }
                    i++;
                }
            }

        }

        /// <summary>
        /// The getter returns a copy, so callers enumerate without holding the lock. The setter
        /// changes memory only; the next refresh merges from the store and raises events for the
        /// difference.
        /// </summary>
        public URI[] GlobalFavoriteLocations
        {
            get
            {
                URI[] arrURI;

                lock (m_FavoritesGlobal)
                {
                    arrURI = m_FavoritesGlobal.ToArray();
                }
                return arrURI;
            }

            set
            {
                lock (m_FavoritesGlobal)
                {
                    m_FavoritesGlobal.Clear();
                    m_FavoritesGlobal.AddRange(value);
                }
            }
        }

        public URI[] UserSpecificFavoriteLocations
        {
            get
            {
                URI[] arrURI;

                lock (m_FavoritesUserSpecific)
                {
                    arrURI = m_FavoritesUserSpecific.ToArray();
                }
                return arrURI;
            }

            set
            {
                lock (m_FavoritesUserSpecific)
                {
                    m_FavoritesUserSpecific.Clear();
                    m_FavoritesUserSpecific.AddRange(value);
                }
            }
        }

        #endregion

        #region Private Funcs

        private void SaveFavoriteToStorage(URI uri, bool global)
        {
            SettingsService svc = SettingsService.GetInstance();
            // ':' joins the prefix to the name, so colons in the URI text become '_'. For example,
            // text "a:b" gives the key "FavoriteLocations:a_b". URIs whose text differs only by
            // ':' versus '_' share a key.
            string strToSave = uri.ToString().Replace(':', '_');
            svc.Serialize(FAVORITE_LOCATIONS + ":" + strToSave, uri, global);
        }
        private void RemoveFavoriteFromStorage(URI uri, bool global)
        {
            SettingsService svc = SettingsService.GetInstance();
            string strToSave = uri.ToString().Replace(':', '_');
            svc.Remove(FAVORITE_LOCATIONS + ":" + strToSave, global);
        }

        #endregion

        #region Serialization Files

        /// <summary>
        /// Writes nothing, since every change is saved at once; it only stops the updater. That
        /// thread is a foreground thread looping forever, so the process cannot exit until it is
        /// stopped.
        /// </summary>
        public void Serialize()
        {
            // For now....this is done with every addition
            try
            {
                if (m_updateThread != null)
                {
                    m_updateThread.Abort();
                    m_updateThread.Join();
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// A null result from the store leaves that list unchanged, and objects that are not URI
        /// are skipped.
        /// </summary>
        public void Deserialize()
        {
            SettingsService svc = SettingsService.GetInstance();

            List<object> listReturn = svc.GetChildObjects(FAVORITE_LOCATIONS, typeof(URI), false);
            List<object> listReturnGlobal = svc.GetChildObjects(FAVORITE_LOCATIONS, typeof(URI), true);

            if (listReturnGlobal != null)
            {
                lock (m_FavoritesGlobal)
                {
                    m_FavoritesGlobal.Clear();
                    foreach (object obj in listReturnGlobal)
                    {
                        if (obj is URI)
                        {
                            m_FavoritesGlobal.Add(obj as URI);
                        }
                    }
                }
            }

            if (listReturn != null)
            {
                lock (m_FavoritesUserSpecific)
                {
                    m_FavoritesUserSpecific.Clear();
                    foreach (object obj in listReturn)
                    {
                        if (obj is URI)
                        {
                            m_FavoritesUserSpecific.Add(obj as URI);
                        }
                    }
                }
            }

            // Started only after both lists are loaded, so the first merge compares against the
            // stored state.
            m_updateThread = new Thread(new ThreadStart(UpdateStateThread));
            m_updateThread.Priority = ThreadPriority.Lowest;
            m_updateThread.Start();

        }
        #endregion

        
        #region Utilities
        /// <summary>
        /// 
        /// </summary>
        /// <param name="uriToDisplay"></param>
        /// <param name="bShowDomain"></param>
        /// <returns></returns>
        public static string FormatURIForDisplay(URI uriToDisplay, bool bShowDomain)
        {
            // The format receives Location as argument 0 and either "Domain/Device" or just Device
            // as argument 1.
            string strDomain = string.Empty;
            if (bShowDomain)
            {
                strDomain = uriToDisplay.Domain + "/" + uriToDisplay.Device;
            }
            else
            {
                strDomain = uriToDisplay.Device;
            }
            return string.Format(Resources.Location_Formatted_URI, uriToDisplay.Location, strDomain);
        }

        /// <summary>
        /// Called with existingList already locked. Matching uses Contains, meaning URI.Equals,
        /// unlike the string comparison in Remove and Change. For example, existing [A,B] and new
        /// [B,C] removes and reports A, then adds and reports C, leaving [B,C].
        /// </summary>
        private void MergeLists(List<URI> existingList, List<URI> newList, bool bGlobal)
        {
            List<URI> deletedURIs = new List<URI>();
            List<URI> addedURIs = new List<URI>();

            foreach (URI uri in existingList)
            {  // For each item in existing
                if (!newList.Contains(uri))
                {                   // See that each item is correctly in the new list
                    // Not present in the new list             // Marked for deletion
                    deletedURIs.Add(uri);
                }
            }

            // State: for each item in existing we have checked that new is also valid
            // Deleted items to remove are marked in a temp list & the same holds for urls
            // to add

            foreach (URI uri in newList)
            {                // We now check the opposite. The checks for new and existing must be mutex
                if (!existingList.Contains(uri))
                {
                    addedURIs.Add(uri);
                }
            }

            // Merge the two lists by removing all items in the deleted & adding all in added
            // The above ops now guarantee that the new list is merged with existing in a mutex'd way
            foreach (URI uri in deletedURIs)
            {
                existingList.Remove(uri);
                if (AFRHandler != null)
                { // Raise the Async event for the removed URI
                    AFRHandler(uri);
                }
            }

            foreach (URI uri in addedURIs)
            {
                existingList.Add(uri);
                if (AFAHandler != null)
                { // Raise the Async call
                    AFAHandler(uri, bGlobal);
                }
            }
        }

        private void UpdateStateThread()
        {
            SettingsService svc = SettingsService.GetInstance();

            while (true)
            {
                // Sleeps first, so the first refresh comes 60 seconds after start.
                Thread.Sleep(60000);        // Update the state periodically..60 sec
                // Any exception, including a null result from GetChildObjects, ends this round,
                // and the global list may then go unrefreshed. The ThreadAbortException from
                // Serialize is rethrown after the catch, which ends the loop.
                try
                {
                    List<URI> newFavoritesUserSpecific;
                    // The store is read under the lock, so Add and Remove cannot change list and
                    // store between the read and the merge.
                    lock (m_FavoritesUserSpecific)
                    {
                        List<object> listReturn = svc.GetChildObjects(FAVORITE_LOCATIONS, typeof(URI), false);
                        newFavoritesUserSpecific = new List<URI>();

                        foreach (object obj in listReturn)
                        {
                            if (obj is URI)
                            {
                                newFavoritesUserSpecific.Add(obj as URI);
                            }
                        }
                        MergeLists(m_FavoritesUserSpecific, newFavoritesUserSpecific, false);
                    }

                    List<URI> newFavoritesGlobal;
                    lock (m_FavoritesGlobal)
                    {
                        List<object> listReturnGlobal = svc.GetChildObjects(FAVORITE_LOCATIONS, typeof(URI), true);
                        newFavoritesGlobal = new List<URI>();
                        foreach (object obj in listReturnGlobal)
                        {
                            if (obj is URI)
                            {
                                newFavoritesGlobal.Add(obj as URI);
                            }
                        }
                        MergeLists(m_FavoritesGlobal, newFavoritesGlobal, true);            // True is for g.lob.
                    }
                }
                catch
                {
                }

            }
        }
        #endregion
    }
}
