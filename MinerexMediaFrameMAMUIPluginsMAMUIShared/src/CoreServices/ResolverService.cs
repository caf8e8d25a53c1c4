/*
 * Wraps a resolver web proxy in a lazily built singleton. Every public lookup goes through Call,
 * which builds the proxy when the initialized flag is clear, using the address and timeout from
 * ServerAddressService. That flag starts clear and is cleared again by Initialize and Cleanup.
 * Each lookup passes a delegate plus the value to hand back when no proxy exists. A success is
 * reported through LogSuccessfulCommunication; a failure is logged and rethrown wrapped.
 */
using System;
using Minerex.MediaFrame.WebApi.Proxy;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using EventType = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    /// <summary>
    /// Singleton client for the resolver web service (URN to URI associations and temporal
    /// segments). The connection is created lazily on the first call after each Initialize; with
    /// no server address the lookups answer empty. Service errors are logged and rethrown as
    /// ServiceConnectionException.
    /// </summary>
    public class ResolverService : SharedObjectsBase
    {
        /// <summary>
        /// Volatile so the unlocked first check in GetInstance reads the field fresh.
        /// </summary>
        private static volatile ResolverService instance;

        /// <summary>
        /// Null before the first call, after Initialize, and whenever the server address is empty;
        /// Call treats null as having no server.
        /// </summary>
        private ResolverWebInterface m_resolverSvc;
        /// <summary>
        /// Cleared by Initialize and Cleanup, so the next Call reads the server address and timeout
        /// again.
        /// </summary>
        private bool m_initialized;

        public static ResolverService GetInstance()
        {
            if (instance == null)
            {
                lock (typeof(ResolverService))
                {
                    // The second check inside the lock stops two threads that both saw null from
                    // each creating an instance.
                    if (instance == null)
                        instance = new ResolverService();
                }
            }
            return instance;
        }

        private ResolverService()
        {
        }

        private void DelayedInit()
        {
            string serverAddress = ServerAddressService.GetInstance().GetServerAddress();
            // Reset first, so an address that is now empty leaves no proxy built for an earlier
            // address.
            m_resolverSvc = null;
            if (serverAddress.Length > 0)
            {
                m_resolverSvc = new ResolverWebInterface(serverAddress);
                m_resolverSvc.Timeout = ServerAddressService.GetInstance().Timeout;
            }
            // Set even when the address is empty, so an empty address is not read again on every
            // call until the next Initialize or Cleanup.
            m_initialized = true;
        }

        public override void Initialize()
        {
            m_initialized = false;
            m_resolverSvc = null;
            base.Initialize();
        }

        public override void Cleanup()
        {
            base.Cleanup();
            m_initialized = false;
        }

        public URN[] GetURNListFromURI(URI uri)
        {
            // Empty arrays are the no-server results, so callers can loop over the result without
            // a null check.
            return Call("GetURNListFromURI", delegate { return m_resolverSvc.GetUrnListFromUri(uri); }, new URN[0]);
        }

        public URI[] GetURIListByType(URN urn, RegisteredType registeredType, URI domain)
        {
            return Call("GetURIListByType", delegate { return m_resolverSvc.GetUriListByType(urn, registeredType, domain); }, new URI[0]);
        }

        public TemporalURI[] GetTemporalUris(URN urn, URI domain)
        {
            return Call("GetTemporalUris", delegate { return m_resolverSvc.GetTemporalUriListFromUrn(urn, domain); }, new TemporalURI[0]);
        }

        public TemporalSegment GetTemporalSegment(TemporalURI uri)
        {
            // Returns null when no server is configured.
            return Call("GetTemporalSegment", delegate { return m_resolverSvc.GetTemporalSegment(uri); }, null);
        }

        public void UpdateTemporalSegment(URI uri, TemporalSegment segment)
        {
            // The void call is wrapped to return true so it fits Call<T>. With no server the
            // update is skipped without an error.
            Call("UpdateTemporalSegment", delegate { m_resolverSvc.UpdateTemporalSegment(uri, segment); return true; }, false);
        }

        private delegate T ServiceCall<T>();

        private T Call<T>(string name, ServiceCall<T> call, T noServer)
        {
            if (!m_initialized)
                DelayedInit();
            if (m_resolverSvc == null)
                return noServer;
            try
            {
                T result = call();
                LogSuccessfulCommunication();
                return result;
            }
            catch (Exception ex)
            {
                LogEvent(this, EventType.User, EventSeverity.Error, "ResolverService." + name + "() error:  " + ex.Message);
                // The original exception is kept as the inner exception; callers see only
                // ServiceConnectionException.
                throw new ServiceConnectionException(ex.Message, ex);
            }
        }
    }
}
