// Stand-in for the licence server (LicenseManagerWebInterface: it lists the roles but leases none,
// always) and for the settings server (SettingsManagerWebInterface: a global settings tree and one
// user's tree, kept in memory for the run).
using System;
using System.Collections.Generic;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Minerex.NewsBrowse.SettingsManager.Proxy;

namespace MediaFrameServer
{
    public class LicenseService
    {
        readonly Dictionary<Guid, Lease> leases = new Dictionary<Guid, Lease>();

        public Role[] ListRoles()
        {
            return (Role[])Enum.GetValues(typeof(Role));
        }

        /// <summary>
        /// A lease with no leased role: every role is unleased, the excluded ones as excluded.
        /// </summary>
        public Lease LeaseRolesExclude(string appName, string appVersion, ulong processId, Role[] excludeRoles)
        {
            List<Role> excluded = new List<Role>(excludeRoles ?? new Role[0]);
            Lease lease = new Lease { LeaseToken = Guid.NewGuid(), LeasedRoles = new CheckoutResult[0] };
            lease.UnleasedRoles = Array.ConvertAll(ListRoles(), r => new CheckoutResult { Role = r, ResultStatus = excluded.Contains(r) ? "Excluded" : "No licence available" });
            leases[lease.LeaseToken] = lease;
            return lease;
        }

        public Lease ExtendLease(Guid leaseToken, string timeSpan)
        {
            TimeSpan.Parse(timeSpan);
            return Get(leaseToken);
        }

        public void DropLease(Guid leaseToken)
        {
            leases.Remove(Get(leaseToken).LeaseToken);
        }

        Lease Get(Guid token)
        {
            Lease lease;
            if (!leases.TryGetValue(token, out lease))
            {
                throw new ArgumentException("No lease " + token);
            }
            return lease;
        }
    }

    /// <summary>
    /// Requests come without a user identity, so all clients share one user's tree.
    /// </summary>
    public class SettingsService
    {
        Setting user = new Setting(), global = new Setting();

        public bool RetrieveUserSettings(ref Setting settings) { settings = user; return true; }
        public bool RetrieveGlobalSettings(ref Setting settings) { settings = global; return true; }
        public void StoreUserSettings(Setting settings) { user = settings ?? new Setting(); }
        public void StoreGlobalSettings(Setting settings) { global = settings ?? new Setting(); }
    }
}
