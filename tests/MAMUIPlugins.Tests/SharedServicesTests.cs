using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.NewsBrowse.SettingsManager.Proxy;
using Xunit;
using LicenceRole = Minerex.NewsBrowse.LicenseManager.Proxy.Role;
using LogType = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The shared services as the services controller's MediaFrameServicesHelper sets them going: a UI thread
    /// owning the event log, the address set, AskService initialized on the calling thread and
    /// every other service on its own thread, then Cleanup.
    /// </summary>
    public sealed class SharedServicesHost : IDisposable
    {
        /// <summary>
        /// One UI thread for the whole run: the event log is a singleton bound to the thread that
        /// created it, so every test class using this fixture shares the thread (a background one).
        /// </summary>
        private static Thread s_uiThread;

        public SharedServicesHost()
        {
            // Locking on the type lets each fixture and every OnUiThread call run this
            // constructor; only the first call creates the thread.
            lock (typeof(SharedServicesHost))
            {
                // Later calls return at once, so the event log stays bound to the first thread for
                // the whole run.
                if (s_uiThread != null)
                    return;
                // The event blocks the constructor until the new thread has created the event-log
                // singleton, so an Invoke on it straight afterwards has a thread to run on.
                ManualResetEvent ready = new ManualResetEvent(false);
                // GetInstance must run on this thread before Application.Run, so that the log is
                // bound to the thread whose message loop then serves its Invoke calls.
                s_uiThread = new Thread(() => { EventLoggingService.GetInstance(); ready.Set(); Application.Run(); });
                // Windows Forms needs its UI threads in a single-threaded apartment.
                s_uiThread.SetApartmentState(ApartmentState.STA);
                // As a background thread it never keeps the test process alive; nothing joins it,
                // and it ends with the run.
                s_uiThread.IsBackground = true;
                s_uiThread.Start();
                ready.WaitOne();
            }
        }

        /// <summary>
        /// Runs the steps on the UI thread (STA, with its message loop) that owns the event log, as
        /// the host runs the plug-ins, and rethrows what they throw. Every test's windows live there:
        /// under Mono, a UI thread of a test's own can take the X events that this one waits for,
        /// and once it ends, what invokes on its windows waits for good.
        /// </summary>
        public static void OnUiThread(Action steps)
        {
            // Constructing here makes sure the UI thread exists even if no fixture has run yet;
            // the instance itself is dropped.
            new SharedServicesHost();
            Exception error = null;
            // Invoke blocks until the steps finish on the UI thread; the exception is caught there
            // and carried back in error.
            EventLoggingService.GetInstance().Invoke((MethodInvoker)delegate
            {
                try { steps(); }
                catch (Exception e) { error = e; }
            });
            // ExceptionDispatchInfo rethrows the same exception with its original stack trace, so
            // xUnit reports the assert that really failed.
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Starts the services on the address; returns the services whose Initialize threw.</summary>
        public static List<string> Start(string address)
        {
            ServerAddressService.GetInstance().Timeout = 30000;
            ServerAddressService.GetInstance().SetServerAddress(address);
            // AskService is brought up on the calling thread and queried before any other service
            // starts; the domain descriptions are fetched once here and the result is discarded.
            AskService.GetInstance().Initialize();
            AskService.GetInstance().GetDomainDescriptions();
            // Every value of the licence Role enum is enabled, so the tests see the licence
            // server's answer for each role.
            foreach (LicenceRole role in Enum.GetValues(typeof(LicenceRole)))
                LicenseManagerService.GetInstance().EnableLicensing(role);
            List<string> failed = new List<string>();
            List<Thread> threads = new List<Thread>();
            foreach (SharedObjectsBase service in Services)
            {
                // Each thread closes over its own copy of the service.
                SharedObjectsBase s = service;
                // A service whose Initialize throws is recorded by its type name, for example
                // "LicenseManagerService" when the server is down; the lock guards the list that
                // all the threads share.
                Thread t = new Thread(() => { try { s.Initialize(); } catch (Exception) { lock (failed) failed.Add(s.GetType().Name); } });
                t.Start();
                threads.Add(t);
            }
            // Start returns only after every Initialize has returned or thrown.
            threads.ForEach(t => t.Join());
            return failed;
        }

        public static void Stop()
        {
            // The services are cleaned up in array order and AskService last, the reverse of Start
            // bringing it up first.
            foreach (SharedObjectsBase service in Services)
                service.Cleanup();
            AskService.GetInstance().Cleanup();
        }

        /// <summary>
        /// A new array on each read, but built from the singletons, so Start and Stop work on the
        /// same instances.
        /// </summary>
        private static SharedObjectsBase[] Services
        {
            get
            {
                return new SharedObjectsBase[] { LicenseManagerService.GetInstance(), SettingsService.GetInstance(),
                    SubscriptionService.GetInstance(), ResolverService.GetInstance(), MetadataService.GetInstance(),
                    TransferManagerService.GetInstance(), AssetManagerService.GetInstance(), ProxyManagerService.GetInstance() };
            }
        }

        /// <summary>An address on loopback where nothing listens: the host answers a ping, no server does.</summary>
        public static string DownAddress()
        {
            // Port 0 makes the system pick a free loopback port; stopping the listener frees it
            // again, so a connection to, say, "localhost:43817" is refused while the host itself
            // still answers.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "localhost:" + port;
        }

        /// <summary>
        /// Log entries may appear after the call that logs them has returned, so the entries are
        /// searched up to 50 times, 100 ms apart, about five seconds in all.
        /// </summary>
        public static bool Logged(string text)
        {
            // The sleep sits in the loop's increment, so it runs only after a check that found
            // nothing.
            for (int i = 0; i < 50; i++, Thread.Sleep(100))
                if (Array.Exists(EventLoggingService.GetInstance().Entries, e => e.Description.Contains(text)))
                    return true;
            return false;
        }

        /// <summary>The UI thread stays for the other test classes; it ends with the run.</summary>
        public void Dispose()
        {
        }
    }

    [Collection("StandInServer")]
    public class SharedServicesTests : IClassFixture<SharedServicesHost>
    {
        /// <summary>
        /// The asset URI used by the asset-info test and by the down-server test; its asset ID is
        /// one of the names the explore test expects.
        /// </summary>
        private static readonly URI Flood = new URI("NEWSROOM", "MEDIA1", "news/2024", "FloodValley", NewsAssets.MasterClipRegisteredType);

        [Fact]
        public void TheServerAddressIsCheckedByPingThenAskAndAnEmptyOneIsRefused()
        {
            CheckAddressError error;
            // An empty address fails before any ping with EmptyAddress; a good one reports
            // Undefined as its error.
            Assert.False(ServerAddressService.CheckAddress("", out error));
            Assert.Equal(CheckAddressError.EmptyAddress, error);
            Assert.True(ServerAddressService.CheckAddress(StandInServer.Address, out error));
            Assert.Equal(CheckAddressError.Undefined, error);

            // The stored address comes back without the leading backslashes.
            ServerAddressService.GetInstance().SetServerAddress(@"\\" + StandInServer.Address);
            Assert.Equal(StandInServer.Address, ServerAddressService.GetInstance().GetServerAddress());
        }

        [Fact]
        public void ABadAddressFailsThePingAndAnAddressWithoutServerFailsTheAskCheck()
        {
            CheckAddressError error;
            // The ping runs first: an unresolvable name stops at NoPing, and only an address that
            // answers the ping reaches the ASK check and fails with NoAsk.
            Assert.False(ServerAddressService.CheckAddress("no-such-host.invalid", out error));
            Assert.Equal(CheckAddressError.NoPing, error);
            Assert.False(ServerAddressService.CheckAddress(SharedServicesHost.DownAddress(), out error));
            Assert.Equal(CheckAddressError.NoAsk, error);
        }

        [Fact]
        public void TheServicesInitializeOnTheStandInServer()
        {
            try
            {
                // An empty list means that every service's Initialize returned without throwing.
                Assert.Empty(SharedServicesHost.Start(StandInServer.Address));
                DomainDescription[] domains = AskService.GetInstance().GetDomainDescriptions();
                Assert.Equal("NEWSROOM", Assert.Single(domains).Name);
                // Starting the services sets URI.LocalDomain to the server's single domain.
                Assert.Equal("NEWSROOM", URI.LocalDomain.Domain);
                Assert.Contains(AskService.GetInstance().GetLocalDomainAssetProviders(), id => id.Name == "MEDIA1");
                Assert.Equal(SharedObjectsBase.CommunicationState.OK, LicenseManagerService.GetInstance().CommState);
            }
            finally
            {
                SharedServicesHost.Stop();
            }
        }

        [Fact]
        public void AssetManagerServiceBrowsesAFolderAndGivesAnAssetsInfo()
        {
            try
            {
                SharedServicesHost.Start(StandInServer.Address);
                AssetManagerService assets = AssetManagerService.GetInstance();
                // The provider found by name supplies the device part of the folder URI.
                Identity media = Array.Find(assets.GetAssetProviders(URI.LocalDomain), id => id.Name == "MEDIA1");
                URI folder = new URI("NEWSROOM", media.Uri.Device, "news/2024", "", ManagedDevicesContainers.NewsRegisteredType);

                // The type filter is null here, where the direct SOAP test passes
                // RegisteredType.Any; both expect the same four entries.
                ExploreToken token = assets.InitExplore(folder, null, false);
                List<string> names = new List<string>();
                AssetInfo[] batch;
                bool more;
                do
                {
                    // At most 2 entries per call; the loop runs until ExploreNext reports no more,
                    // so the four entries take at least two calls.
                    more = assets.ExploreNext(token, 2, out batch);
                    // Assets are named by their asset ID; the subfolder has an empty asset ID and
                    // is named by its location instead.
                    Array.ForEach(batch, info => names.Add(info.URI.AssetID.Length > 0 ? info.URI.AssetID : info.URI.Location));
                }
                while (more);
                // The token is ended once the loop is done.
                assets.EndExplore(token);
                // The three assets come first, then the subfolder.
                Assert.Equal(new[] { "FloodValley", "CouncilVote", "MarketFire", "news/2024/interviews" }, names);

                AssetInfo flood = assets.GetAssetInfo(Flood);
                Assert.Equal(Flood.ToString(), flood.URI.ToString());
                // The duration property is a TemporalSpan, read here as a count of samples.
                Assert.Equal(750, ((TemporalSpan)flood.AssetProperties[StandardAssetProperties.Duration]).Samples);
            }
            finally
            {
                SharedServicesHost.Stop();
            }
        }

        [Fact]
        public void MetadataServiceFindsAnAssetAndUpdatesAFieldWithALocalNotification()
        {
            MetadataEvent received = null;
            // The listener is kept in a variable so that the same delegate can be removed in the
            // finally block.
            MetadataEventDelegate listener = e => received = e;
            SubscriptionService events = SubscriptionService.GetInstance();
            try
            {
                SharedServicesHost.Start(StandInServer.Address);
                MetadataService metadata = MetadataService.GetInstance();
                SearchCriteria criteria = new SearchCriteria();
                criteria.MaxResults = 50;
                criteria.Terms = new[] { new SearchTerm("flood") };
                // Searches the local database of the local domain for the term "flood", with at
                // most 50 results.
                LogicalAsset[] found = metadata.QueryLogicalAssets(new ExtendedSearchCriteria(criteria, QueryProviderType.LocalDatabase, URI.LocalDomain, null, ""));
                LogicalAsset la = Array.Find(found, a => a.Name == "Flood in the valley");
                Assert.NotNull(la);

                events.MetadataEvent += listener;
                // All three metadata event kinds are subscribed to; only the update is expected.
                events.Subscribe(Minerex.MediaFrame.Subscriptions.EventType.Metadata, new SubscriptionFilter[] {
                    new MetadataSubscriptionFilter(MetadataEventType.MetadataAdded | MetadataEventType.MetadataUpdated | MetadataEventType.MetadataDeleted) });
                // The old value is kept so the finally block can put it back for the other tests
                // that read this asset.
                object before = la.Fields["Description"];
                metadata.UpdateFieldValue(la.urn, la.uri, "Description", "Updated by SharedServicesTests");
                try
                {
                    // The new value reads back at once, but the notification may lag, so it is
                    // awaited up to 50 times 100 ms.
                    Assert.Equal("Updated by SharedServicesTests", metadata.GetLogicalAsset(la.uri).Fields["Description"]);
                    for (int i = 0; i < 50 && received == null; i++)
                        Thread.Sleep(100);
                    Assert.NotNull(received);
                    Assert.Equal(MetadataEventType.MetadataUpdated, received.Event);
                    // The event must name the updated asset's URN.
                    Assert.Equal(la.urn, received.Urn);
                }
                finally
                {
                    // Restores the field even when an assert above fails.
                    metadata.UpdateFieldValue(la.urn, la.uri, "Description", before);
                }
            }
            finally
            {
                // The listener comes off before Stop, so later tests' events never reach it.
                events.MetadataEvent -= listener;
                SharedServicesHost.Stop();
            }
        }

        [Fact]
        public void SettingsAreSavedToAndReloadedFromTheSettingsServer()
        {
            // A fresh key for each run, so values left by an earlier run can never satisfy the
            // asserts.
            string key = "SharedServicesTests:Value" + Guid.NewGuid().ToString("N");
            SettingsService settings = SettingsService.GetInstance();
            // A direct SOAP client reads the server's copy without going through the settings
            // service.
            SettingsManagerWebInterface server = new SettingsManagerWebInterface(StandInServer.Address);
            SharedServicesHost.Start(StandInServer.Address);
            try
            {
                // The flag picks the tree: false writes the user tree and true the global one, as
                // the reads below show.
                settings.Serialize(key, "user value", false);
                settings.Serialize(key, 7, true);
            }
            finally
            {
                // The services are stopped before the server is read, and the values may reach the
                // server later, hence the polling below.
                SharedServicesHost.Stop();
            }

            Setting user = null, global = null;
            // Polls up to 50 times until the key appears; values are stored as serialized text, so
            // they are matched with Contains.
            for (int i = 0; i < 50 && (user == null || user.GetValue(key) == null); i++, Thread.Sleep(100))
                server.RetrieveUserSettings(ref user);
            Assert.Contains("user value", user.GetValue(key));
            for (int i = 0; i < 50 && (global == null || global.GetValue(key) == null); i++, Thread.Sleep(100))
                server.RetrieveGlobalSettings(ref global);
            Assert.Contains("7", global.GetValue(key));

            // changed on the server: the services must read the server's copy when they start
            user.SetValue(key, user.GetValue(key).Replace("user value", "changed on the server"));
            server.StoreUserSettings(user);
            // A short pause before the services start again and read the settings.
            Thread.Sleep(500);
            try
            {
                // Starting again makes the settings service read the server's changed copy.
                SharedServicesHost.Start(StandInServer.Address);
                // Deserialize turns the stored text back into the requested type: the changed
                // string from the user tree and 7 as an int from the global tree.
                Assert.Equal("changed on the server", settings.Deserialize(key, typeof(string), false));
                Assert.Equal(7, settings.Deserialize(key, typeof(int), true));
            }
            finally
            {
                // Both entries are removed before Stop.
                settings.Remove(key, false);
                settings.Remove(key, true);
                SharedServicesHost.Stop();
            }
        }

        [Fact]
        public void TheLicenceLeaseIsRefusedSoRolesAreNotLicensed()
        {
            try
            {
                SharedServicesHost.Start(StandInServer.Address);
                LicenseManagerService licences = LicenseManagerService.GetInstance();
                string reason;
                // With the lease refused, the reason is set but is not "No Lease", which is the
                // reason when no lease was obtained at all, as in the down-server test.
                Assert.False(licences.IsUserAssignedRoleLicensed(LicenceRole.BrowseView, out reason));
                Assert.False(string.IsNullOrEmpty(reason));
                Assert.NotEqual("No Lease", reason);
                // The service returns an empty array here, where the controller returns one
                // holding None.
                Assert.Empty(licences.GetUserAssignedLicensedRoles());
            }
            finally
            {
                SharedServicesHost.Stop();
            }
        }

        [Fact]
        public void EventsAreLoggedInTheEventLoggingService()
        {
            string text = "SharedServicesTests " + Guid.NewGuid();
            // Logging needs no Start: the log already exists on the fixture's UI thread.
            Assert.True(EventLoggingService.GetInstance().LogEvent(this, LogType.User, EventSeverity.Info, text));
            Assert.True(SharedServicesHost.Logged(text));

            MetadataService metadata = MetadataService.GetInstance();
            Assert.True(metadata.LogEvent(this, LogType.User, EventSeverity.Warning, text + " warning"));
            // A warning logged through a service moves that service's communication state to
            // Warning.
            Assert.Equal(SharedObjectsBase.CommunicationState.Warning, metadata.CommState);
            Assert.True(SharedServicesHost.Logged(text + " warning"));
        }

        [Fact]
        public void WithTheServerDownTheServicesFailAndSayWhy()
        {
            try
            {
                // With nothing listening, the license manager's Initialize throws; the test does
                // not require the other services to fail.
                List<string> failed = SharedServicesHost.Start(SharedServicesHost.DownAddress());
                Assert.Contains("LicenseManagerService", failed);
                // With the server down there are no domains, and an asset call throws
                // ServiceConnectionException rather than returning nothing.
                Assert.Empty(AskService.GetInstance().GetDomainDescriptions());
                Assert.Throws<SharedObjectsBase.ServiceConnectionException>(() => AssetManagerService.GetInstance().GetAssetInfo(Flood));
                // The license manager logs its failed lease.
                Assert.True(SharedServicesHost.Logged("Failed to obtain lease"));
                string reason;
                Assert.False(LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(LicenceRole.BrowseView, out reason));
                // Without any lease, every role check gives the reason "No Lease".
                Assert.Equal("No Lease", reason);
            }
            finally
            {
                SharedServicesHost.Stop();
            }
        }
    }
}
