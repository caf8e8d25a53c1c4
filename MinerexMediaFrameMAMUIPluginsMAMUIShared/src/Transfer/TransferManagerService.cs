/*
 * Caches, for each transfer provider in the local domain, the source and destination types it can
 * handle, and answers drag, copy, transfer and rename checks from that cache. `Initialize` clears
 * the state, stops any running worker, and calls `DelayedInit`. `DelayedInit` reads the server
 * address, builds the web proxy when the address is non-empty, and starts a worker thread that
 * fills the description list and then sets `bCompatibleTypesCached`. The query methods run
 * `DelayedInit` first when the service is not yet initialized and go through `HaveCached`, which
 * may block. They then scan the cached descriptions by flag bits: bit value 8 marks a provided
 * destination and bit value 4 blocks rename in place.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using Minerex.MediaFrame;
using Minerex.MediaFrame.WebApi.Proxy;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer
{
	/// <summary>
	/// Summary description for TransferManagerService.
	/// </summary>
	public class TransferManagerService : SharedObjectsBase
	{
        private string m_serverAddress;
		private static volatile TransferManagerService instance = null;
        private TransferWebInterface m_TransferManagerSvc;
        private ITransferManagerControl m_registeredTransferProvider;
        private Thread m_cacheServiceDescriptionsThread;
        private bool m_initialized;
        /// <summary>
        /// Filled by the worker thread and read by the query methods; cleared only by `Initialize`.
        /// </summary>
        private List<TransferServiceDescription> m_listTransferServiceDescriptions;
        /// <summary>
        /// Set to true only by the worker once the provider list has been read; reset by
        /// `Initialize` and by a failed provider-list request.
        /// </summary>
        private bool bCompatibleTypesCached;


		/// <summary>
		/// Same double-checked lazy creation as the other shared services.
		/// </summary>
		public static TransferManagerService GetInstance()
		{
			if(instance == null) 
			{
				lock(typeof(TransferManagerService)) 
				{
					if(instance == null) 
					{
						instance = new TransferManagerService();
					}
				}
			}
			return(instance);
		}
        private TransferManagerService()
		{
            m_listTransferServiceDescriptions = new List<TransferServiceDescription>();
		}
		~TransferManagerService()
		{
			instance = null;
		}

        private void DelayedInit()
        {			
			// Delayed Init has to be called from Main thread (non-worker thread) because the first time we use Service,
			// the ServerAddressService object is instantiated.
			
			m_serverAddress = ServerAddressService.GetInstance().GetServerAddress();
			// With an empty address no proxy is built, so the worker finds `m_TransferManagerSvc`
			// null, does nothing, and the cache flag stays false.
			if (m_serverAddress.Length > 0)
			{
				m_TransferManagerSvc = new TransferWebInterface(m_serverAddress);
				m_TransferManagerSvc.Timeout = ServerAddressService.GetInstance().Timeout;
			}
			// No new worker is started while a previous one is still alive; `m_initialized` is set
			// only after the worker has been started.
			RunCacheTransferServiceDescriptionsWorkerThread();		
			m_initialized = true;
        }

        /// <summary>
        /// The old worker is aborted and joined before `DelayedInit` starts a new one, so the
        /// cleared list is refilled by exactly one fresh worker.
        /// </summary>
        public override void Initialize()
        {
            m_initialized = false;
            m_TransferManagerSvc = null;
            m_listTransferServiceDescriptions.Clear();
            bCompatibleTypesCached = false;

            StopCacheTransferServiceDescriptionsWorkerThread();
            base.Initialize();

            DelayedInit();
        }

        /// <summary>
        /// Leaves the cached list and flag in place, so the next query re-runs `DelayedInit`, and
        /// the new worker finds the cache already set and does nothing.
        /// </summary>
        public override void Cleanup()
        {
            m_initialized = false;
            StopCacheTransferServiceDescriptionsWorkerThread();
            base.Cleanup();
        }

        /// <summary>
        /// Holds a single provider; a later call replaces the earlier one.
        /// </summary>
        public void RegisterTransferProvider(ITransferManagerControl providerInterface)
        {
            m_registeredTransferProvider = providerInterface;
        }

        public ITransferManagerControl TransferProvider
        {
            get
            {
                return (m_registeredTransferProvider);
            }
        }

        /// <summary>
        /// Returns the first match in list order, or null when the cache is not ready.
        /// </summary>
        private TransferCompatibleType FindTransferCompatibleType(URI uriDestination, URI srcObjectToTransfer)
        {
            if (m_initialized == false)
                DelayedInit();
            
            if (HaveCached() == false)
                return null;

            URI uriDestContainee;
            // A container destination is replaced by a URI with the same domain, device and
            // location plus "*" and `RegisteredType.Any`, so destination patterns are matched
            // against an item inside the container rather than the container itself.
            if (uriDestination.RegisteredType.Category == "container")
            {
                uriDestContainee = new URI(uriDestination.Domain, uriDestination.Device, uriDestination.Location, "*", RegisteredType.Any);
            }
            else
            {
                uriDestContainee = uriDestination;
            }
			
            // Get compatible types for this Provider.

			foreach (TransferServiceDescription trDescr in m_listTransferServiceDescriptions)
			{
				// Now, iterate through the service provider's compatible types to find destination pattern that matches.
				
				foreach (TransferCompatibleType trCompatible in trDescr.CompatibleTypes)
				{
					// The transfer provider MUST "provide" the destination type (bit value of 8).
					if ( (((int)trCompatible.Flags & 8) > 0) &&
						(trCompatible.SourcePattern.Equals(srcObjectToTransfer) == true) )
					{
						foreach (URI uriDestPattern in trCompatible.DestinationPatterns)
						{
							if (uriDestPattern.Equals(uriDestContainee) == true)
							{
								// Transfer IS compatible
								return(trCompatible);
							}
						}
					}
				}	
			}

            return(null);
        }

        public bool CanTransfer(TransferType type, URI uriDestination, URI srcObjectToTransfer)
        {
           return (FindTransferCompatibleType(uriDestination, srcObjectToTransfer) != null);
        }

        /// <summary>
        /// Example: flags 12 (8 plus 4) pass the bit-8 check in `FindTransferCompatibleType`, but
        /// 12 AND 4 is 4, so the result is false; flags 8 give true.
        /// </summary>
        public bool SupportsRenameInPlace(TransferGoal trGoal)
        {
            TransferCompatibleType foundCompatibleType = FindTransferCompatibleType(trGoal.DestinationURI, trGoal.SourceURI);
            if (foundCompatibleType == null)
                return false;

            // Rename in place is taken to be allowed only while bit value 4 is clear.
            if (((int)foundCompatibleType.Flags & 4) > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Looks only at source patterns and ignores flags and destinations; returns true as soon
        /// as any provider lists the object as a source.
        /// </summary>
        public bool IsDragOrCopyAllowed(URI objectToDragOrCopy)
        {
            if (m_initialized == false)
                DelayedInit();

            if (HaveCached() == false)
                return false;

            foreach (TransferServiceDescription trDescr in m_listTransferServiceDescriptions)
            {
                foreach (TransferCompatibleType trCompatibleType in trDescr.CompatibleTypes)
                {
                    URI uriCurrDest = trCompatibleType.SourcePattern;
                    if (uriCurrDest.Equals(objectToDragOrCopy))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When the cache is not ready, this blocks the calling thread for 3 seconds and checks
        /// once more. Every call made while the flag is false pays that wait again and logs a
        /// warning.
        /// </summary>
        private bool HaveCached()
        {
            if (m_initialized == false)
			    DelayedInit();

            bool bRetVal = false;
			if (bCompatibleTypesCached == false)
			{
                // Wait for the CacheWorker to finish its work.
                Thread.Sleep(3000);
                if (bCompatibleTypesCached == false)
                {
                    LogEvent(this, EventType.User, EventSeverity.Warning, "Unable to get cached service descriptions in TransferManagerSerivce.IsDragOrCopyAllowed.");
                    bRetVal = false;
                }
                else
                {
                    bRetVal = true;
                }
			}
            else
            {
                bRetVal = true;
            }

            return(bRetVal);
        }

        /// <summary>
        /// May return null when the server address was empty.
        /// </summary>
        public TransferWebInterface TransferService
        {
            get
            {
                if (m_initialized == false)
                    DelayedInit();

                return(m_TransferManagerSvc);
            }
        }

        /// <summary>
        /// A thread is started only when none exists or the previous one has finished.
        /// </summary>
        private void RunCacheTransferServiceDescriptionsWorkerThread()
        {
            if (m_cacheServiceDescriptionsThread == null || (m_cacheServiceDescriptionsThread.IsAlive == false))
            {
                ThreadStart backgroundWorkerStart = new ThreadStart(this.backgroundWorkerCacheServices);
                m_cacheServiceDescriptionsThread = new Thread(backgroundWorkerStart);
                m_cacheServiceDescriptionsThread.Start();
            }
        }

        /// <summary>
        /// `Join` waits until the aborted worker has actually ended, so `Initialize` never clears
        /// state under a running worker's feet; the worker swallows the `ThreadAbortException`.
        /// </summary>
        private void StopCacheTransferServiceDescriptionsWorkerThread()
        {
            if (m_cacheServiceDescriptionsThread != null)
            {
                if (m_cacheServiceDescriptionsThread.IsAlive)
                {
                    m_cacheServiceDescriptionsThread.Abort();
                    m_cacheServiceDescriptionsThread.Join();
                }

                m_cacheServiceDescriptionsThread = null;
            }
        }

        /// <summary>
        /// A single provider's failure is logged and skipped, and the cache still counts as
        /// complete. A failure to read the provider list leaves the flag false, so queries keep
        /// returning false until `Initialize` or `Cleanup` lets `DelayedInit` start another worker.
        /// </summary>
        private void backgroundWorkerCacheServices_DoWork()
        {
            if ((m_TransferManagerSvc != null) && (bCompatibleTypesCached == false))
            {
                try
                {
                    Identity[] arrLocalDomainTransProviders = AskService.GetInstance().GetLocalDomainTransferProviders();
                    LogSuccessfulCommunication();
					// loop through transfer providers.
                    foreach (Identity currProvider in arrLocalDomainTransProviders)
                    {						
						// Get compatible types for this Provider.
						try
						{
						    TransferCompatibleType[] arrCompatibleTypes = m_TransferManagerSvc.GetCompatibleTypesByProvider(currProvider.Uri);
						    m_listTransferServiceDescriptions.Add(new TransferServiceDescription(currProvider, arrCompatibleTypes));
						} 
						catch (Exception exProvider)
						{
							// Log and continue
							LogEvent(this, EventType.User, EventSeverity.Warning, "Unable to retrieve transfer compatible types for provider '" + currProvider.Name + "' from Transfer Manager.  " + exProvider.Message);
						}
                    }

                    // Set only after the loop, so queries see the flag as true only once every
                    // provider has been processed.
                    bCompatibleTypesCached = true;
                }
                catch (Exception exGeneral)
                {
                    LogEvent(this, EventType.User, EventSeverity.Warning, "Unable to retrieve list of Transfer Providers from Transfer Manager.  " + exGeneral.Message);
                    bCompatibleTypesCached = false;
                }
            }
        }
        /// <summary>
        /// Thread entry point. The abort raised by
        /// `StopCacheTransferServiceDescriptionsWorkerThread` is swallowed, and any other escaping
        /// exception is logged through `EventLoggingService` as a debug error.
        /// </summary>
        private void backgroundWorkerCacheServices()
        {
            try
            {
                backgroundWorkerCacheServices_DoWork();
            }
            catch (ThreadAbortException)
            {
                //just a domain unload event happening, nothing to do here.
            }
            catch (Exception exception)
            {
                Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventLoggingService.GetInstance().LogEvent(this,
                    EventLog.EventType.Debug, EventLog.EventSeverity.Error, 
                    "Error in TransferManagerService Cache Transfer Service Descriptions Worker Thread:  " + exception.Message);
            }
        }
	}
}
