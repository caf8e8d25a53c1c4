using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.WebApi.Proxy;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Minerex.NewsBrowse.SettingsManager.Proxy;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// Starts the built stand-in server (stubs/MediaFrameServer) under Mono on port 80, where the
    /// clients reach it as "localhost", and stops it after the tests. Test classes that need the
    /// server join the "StandInServer" collection, so they share one server.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        /// <summary>
        /// STANDIN_PORT moves the server off port 80, e.g. when another one runs there.
        /// </summary>
        private static readonly string Port = Environment.GetEnvironmentVariable("STANDIN_PORT") ?? "80";
        /// <summary>
        /// The port is left out when it is 80; with STANDIN_PORT set to 8080 the address is
        /// "localhost:8080".
        /// </summary>
        public static readonly string Address = Port == "80" ? "localhost" : "localhost:" + Port;
        /// <summary>
        /// The server process, owned by this fixture and disposed with it.
        /// </summary>
        private readonly Process m_server;

        public StandInServer()
        {
            // CodeBase: the test runner may run a shadow copy of this assembly.
            string testDir = Path.GetDirectoryName(new Uri(typeof(StandInServer).Assembly.CodeBase).LocalPath);
            // The configuration is the name of the folder above the test folder: for a test folder
            // ending in bin/Debug/net48 it is "Debug".
            string configuration = Path.GetFileName(Path.GetDirectoryName(testDir));
            // Five levels up from the test folder reaches the folder holding stubs, and the server
            // is looked up under the same configuration.
            string exe = Path.GetFullPath(Path.Combine(testDir, "../../../../../stubs/MediaFrameServer/bin", configuration, "net48/MediaFrameServer.exe"));
            // Mono gets the quoted executable path, then the port as the server's argument;
            // EnableRaisingEvents is needed for Exited to fire.
            m_server = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" " + Port), EnableRaisingEvents = true };
            m_server.StartInfo.UseShellExecute = false;
            // Redirection needs UseShellExecute off, and without it the output and error events
            // never fire.
            m_server.StartInfo.RedirectStandardOutput = m_server.StartInfo.RedirectStandardError = true;
            ManualResetEvent ready = new ManualResetEvent(false);
            StringBuilder errors = new StringBuilder();
            // The first output line containing "listening" marks the server as ready.
            m_server.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("listening")) ready.Set(); };
            // Standard error is collected for the exception message if the start fails.
            m_server.ErrorDataReceived += (sender, e) => { lock (errors) errors.AppendLine(e.Data); };
            // An exit also releases the wait, so a server that crashes does not hold up the start
            // for the whole minute.
            m_server.Exited += delegate { ready.Set(); };
            m_server.Start();
            // Asynchronous reading must begin after Start, or the data events never fire.
            m_server.BeginOutputReadLine();
            m_server.BeginErrorReadLine();
            // A timeout or an exit means failure: Dispose reaps the process, and the exception
            // carries whatever it wrote to standard error.
            if (!ready.WaitOne(60000) || m_server.HasExited)
            {
                Dispose();
                throw new InvalidOperationException("The stand-in server did not start: " + errors);
            }
        }

        public void Dispose()
        {
            // Only a running server is killed; WaitForExit then reaps it in both cases before the
            // process object is disposed.
            if (!m_server.HasExited)
            {
                m_server.Kill();
            }
            m_server.WaitForExit();
            m_server.Dispose();
        }
    }

    /// <summary>
    /// Ties the collection name to the fixture, so every class in the collection shares one server
    /// instance.
    /// </summary>
    [CollectionDefinition("StandInServer")]
    public class StandInServerCollection : ICollectionFixture<StandInServer>
    {
    }

    /// <summary>
    /// One call sequence per service of the stand-in server, through the project's own SOAP
    /// client classes.
    /// </summary>
    [Collection("StandInServer")]
    public class StandInServerTests
    {
        private static readonly URI Domain = URI.CreateDomainUri("NEWSROOM");

        [Fact]
        public void ExploringAFolderGivesItsSubfoldersAndAssetsInBatches()
        {
            AskWebInterface ask = new AskWebInterface(StandInServer.Address);
            Assert.Equal("NEWSROOM", ask.GetDomainName().Name);
            // Picks the managed device whose device type is the news type.
            MDI_Identity media = (MDI_Identity)Array.Find(ask.GetMdiList(), id => ((MDI_Identity)id).DeviceType == ManagedDevices.NewsRegisteredType);

            AssetWebInterface assets = new AssetWebInterface(StandInServer.Address);
            URI folder = new URI(media.Uri.Domain, media.Name, "news/2024", "", ManagedDevicesContainers.NewsRegisteredType);
            ExploreToken token = assets.InitExplore(folder, new RegisteredType[] { RegisteredType.Any }, false);
            List<AssetInfo> found = new List<AssetInfo>();
            AssetInfo[] batch;
            bool more;
            do
            {
                more = assets.ExploreNext(token, 2, out batch);
                // No batch may exceed the 2 entries asked for.
                Assert.True(batch.Length <= 2);
                found.AddRange(batch);
            }
            while (more);

            List<string> names = found.ConvertAll(info => info.URI.AssetID.Length > 0 ? info.URI.AssetID : info.URI.Location);
            Assert.Equal(new[] { "FloodValley", "CouncilVote", "MarketFire", "news/2024/interviews" }, names);
            // The fourth entry, the subfolder, carries the container type rather than an asset
            // type.
            Assert.Equal(ManagedDevicesContainers.NewsRegisteredType, found[3].URI.RegisteredType);
            TemporalSpan duration = (TemporalSpan)found[0].AssetProperties[StandardAssetProperties.Duration];
            Assert.Equal(750, duration.Samples);
            // Once the explore has run to the end, its token is no longer valid and the server
            // answers with a SOAP fault.
            Assert.Throws<SoapException>(() => assets.ExploreNext(token, 2, out batch));
        }

        [Fact]
        public void FindAssetsFiltersTheLogicalAssetsByAMetadataValue()
        {
            MetadataWebInterface metadata = new MetadataWebInterface(StandInServer.Address);
            SearchCriteria byReporter = new SearchCriteria();
            byReporter.AddFilter(new SearchFilter(MediaFrameTable.Metadata, "Reporter", SearchFilter.ComparisonOperator.Equal, "Anna Berg", SearchFilter.SearchFilterType.Metadata));

            // The filter matches two logical assets in the domain.
            LogicalAsset[] found = metadata.FindAssets(byReporter, Domain);

            Assert.Equal(new[] { "Flood in the valley", "Interview with the mayor" }, Array.ConvertAll(found, la => la.Name));
            Assert.Equal(3, found[0].Keywords.Length);
            Assert.Contains(found[0].AssociatedUris, uri => uri.RegisteredType == ProxyAssets.MPEGRegisteredType && uri.AssetID == "FloodValley");

            // A second filter narrows the same criteria: both must hold, which leaves one asset.
            byReporter.AddFilter(new SearchFilter(MediaFrameTable.Metadata, "metadataCreated", SearchFilter.ComparisonOperator.LessThan, new DateTime(2024, 3, 5), SearchFilter.SearchFilterType.Metadata));
            Assert.Equal("Flood in the valley", Assert.Single(metadata.FindAssets(byReporter, Domain)).Name);
        }

        [Fact]
        public void ASettingWrittenIsReadBackFromTheUserTreeOnly()
        {
            SettingsManagerWebInterface settings = new SettingsManagerWebInterface(StandInServer.Address);
            Setting user = new Setting();
            // Values are stored as serialized text, such as "<int>42</int>".
            user.SetValue("ClipPlayer:Volume", "<int>42</int>");
            settings.StoreUserSettings(user);

            Setting back = null;
            Assert.True(settings.RetrieveUserSettings(ref back));
            Assert.Equal("<int>42</int>", back.GetValue("ClipPlayer:Volume"));
            Setting global = null;
            Assert.True(settings.RetrieveGlobalSettings(ref global));
            // A key written to the user tree does not appear in the global tree.
            Assert.Null(global.GetValue("ClipPlayer:Volume"));
        }

        [Fact]
        public void TheLicenceServerListsTheRolesButLeasesNone()
        {
            LicenseManagerWebInterface licences = new LicenseManagerWebInterface(StandInServer.Address);
            Role[] roles = licences.ListRoles();
            // ListRoles gives one entry per value of the Role enum.
            Assert.Equal(Enum.GetValues(typeof(Role)).Length, roles.Length);

            // Even with Editor excluded, UnleasedRoles has as many entries as ListRoles and
            // nothing is leased.
            Lease lease = licences.LeaseRolesExclude("MAMUIPlugins.Tests", "1.0", 1, new[] { Role.Editor });
            Assert.Empty(lease.LeasedRoles);
            Assert.Equal(roles.Length, lease.UnleasedRoles.Length);
            // Extending the lease, by a time span given as text, still leases nothing.
            Assert.Empty(licences.ExtendLease(lease.LeaseToken, "00:05:00").LeasedRoles);

            licences.DropLease(lease.LeaseToken);
            // After DropLease the token is unknown to the server, so extending it raises a SOAP
            // fault.
            Assert.Throws<SoapException>(() => licences.ExtendLease(lease.LeaseToken, "00:05:00"));
        }
    }
}
