using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The services controller as MAMUIHost calls it: on a UI thread, the address set
    /// (checked), the unlicensed roles given, the services initialized, then Cleanup.
    /// </summary>
    [Collection("StandInServer")]
    public class ServicesControllerTests : IClassFixture<SharedServicesHost>
    {
        [Fact]
        public void TheHostConnectsThroughTheControllerAndTheTransferPluginCountsNoJobs()
        {
            // The controller's event log and windows belong to the shared UI thread; OnUiThread
            // runs the lambda there and rethrows its failure on the test thread.
            SharedServicesHost.OnUiThread(() =>
            {
                MediaFrameServicesController controller = new MediaFrameServicesController();
                List<string> statuses = new List<string>(), errors = new List<string>();
                bool complete = false;
                // The handlers only record what they see; the asserts after InitializeServices
                // expect every status, any error and the completion to have arrived by the time it
                // returns.
                controller.InitStatusChanged += status => statuses.Add(status);
                controller.InitError += (service, description) => errors.Add(description);
                controller.InitComplete += () => complete = true;
                try
                {
                    Assert.Equal(CheckAddress_Result.GoodAddress_HasAsk, controller.CheckServerAddress(StandInServer.Address));
                    // Only the set, not the check, makes IsMediaFrameServerAddressSet true; the
                    // result name shows that the address was verified against the server.
                    Assert.Equal(SetAddress_Result.Success_AddressVerified, controller.SetServerAddress(StandInServer.Address, true, 30000));
                    Assert.True(controller.IsMediaFrameServerAddressSet());
                    controller.SetUnlicensedRoles(new MediaFrame_Role[] { MediaFrame_Role.BrowseView });

                    Assert.Equal(Initialize_Result.Success, controller.InitializeServices());
                    Assert.Empty(errors);
                    Assert.True(complete);
                    // Only the first status has a fixed position; the nine "initialized." messages
                    // are matched anywhere in the list, so their order is not part of the test.
                    Assert.Equal("Connecting to ASK...", statuses[0]);
                    foreach (string service in new[] { "ASK", "License Manager", "Settings", "Subscription", "Resolver", "Metadata", "Transfer Manager", "Asset Manager", "Proxy Manager" })
                        Assert.Contains(service + " initialized.", statuses);
                    Assert.True(controller.IsControllerInitialized());
                    Assert.Equal(StandInServer.Address, controller.GetServerAddress());
                    // While initialized, a second InitializeServices and a second SetServerAddress
                    // are both refused rather than restarting the services.
                    Assert.Equal(Initialize_Result.Error_AlreadyInitialized, controller.InitializeServices());
                    Assert.Equal(SetAddress_Result.Error_AddressAlreadySet, controller.SetServerAddress(StandInServer.Address, true));

                    Assert.IsType<TransferManagerPlugin>(TransferManagerService.GetInstance().TransferProvider);
                    Assert.Equal(0, controller.GetCurrentUserActiveTransferJobCount());
                    Assert.Equal(0, controller.GetAllActiveTransferJobCount());
                }
                finally
                {
                    // Cleanup runs even when an assert fails, so the shared singletons are stopped
                    // before the next test.
                    controller.Cleanup();
                }
                // After Cleanup the controller reports itself uninitialized and the address reads
                // back as an empty string, not null.
                Assert.False(controller.IsControllerInitialized());
                Assert.Equal("", controller.GetServerAddress());
            });
        }

        [Fact]
        public void AnAddressWithoutServerOrHostIsRefused()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                MediaFrameServicesController controller = new MediaFrameServicesController();
                // A loopback port with no listener: the host answers a ping but no server does,
                // hence BadAddress_GoodPing_NoAsk.
                string down = SharedServicesHost.DownAddress();
                Assert.Equal(CheckAddress_Result.BadAddress_GoodPing_NoAsk, controller.CheckServerAddress(down));
                Assert.Equal(SetAddress_Result.Error_NoAsk_AddressNotSet, controller.SetServerAddress(down, true));
                // Names under the reserved .invalid top-level domain never resolve, so the check
                // fails at the ping step.
                Assert.Equal(CheckAddress_Result.BadAddress_NoPing, controller.CheckServerAddress("no-such-host.invalid"));
                Assert.Equal(SetAddress_Result.Error_NoServer_AddressNotSet, controller.SetServerAddress("no-such-host.invalid", true));
                // An empty address is refused before any network check, and the stored address is
                // left as it was.
                Assert.Equal(SetAddress_Result.Error_EmptyAddress_AddressNotChanged, controller.SetServerAddress("", true));
                // None of the refused addresses initializes the controller.
                Assert.False(controller.IsControllerInitialized());
            });
        }

        [Fact]
        public void UnderTheRefusingLicenceServerNoRoleIsLicensed()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                MediaFrameServicesController controller = new MediaFrameServicesController();
                try
                {
                    Assert.Equal(SetAddress_Result.Success_AddressVerified, controller.SetServerAddress(StandInServer.Address, true, 30000));
                    controller.SetUnlicensedRoles(new MediaFrame_Role[] { MediaFrame_Role.BrowseView });
                    // Initialization succeeds even though the licence server leases nothing.
                    Assert.Equal(Initialize_Result.Success, controller.InitializeServices());
                    // With no role leased, the controller returns an array holding just None,
                    // where the licence service itself returns an empty array.
                    Assert.Equal(new[] { MediaFrame_Role.None }, controller.GetUserAssignedLicensedRoles());
                }
                finally
                {
                    controller.Cleanup();
                }
            });
        }
    }
}
