/*
 * Keeps one process-wide connection to the license manager web endpoint and answers role questions
 * from the lease it holds. Initialize reads the server address, requests a lease and starts a
 * background thread that keeps extending it. Cleanup stops that thread and drops the lease. Role
 * queries and the renewal thread both lock on the shared m_lease. Roles switched on through
 * EnableLicensing only change which roles are requested the next time Initialize runs, because the
 * exclusion list is built there.
 */
using System;
using System.Threading;
using System.Reflection;
using System.Security.Principal;
using System.Collections.Generic;
using System.Web.Services;
using System.Diagnostics;

using Minerex.NewsBrowse.LicenseManager.Proxy;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing
{
	public class LicenseManagerService : SharedObjectsBase, ILicenseManagerService
	{
        private string m_serverAddress;
        private LicenseManagerWebInterface m_licenseMgrSvc;
        private Lease m_lease;
        /// <summary>
        /// Every Role value is seeded false in the constructor, so the indexer in
        /// IsLicensingEnabled finds a key for any defined role; true means the role is included in
        /// the lease request.
        /// </summary>
        private System.Collections.Generic.Dictionary<Role, bool> m_licensingEnabled;
        private Thread m_leaseRenewalThread;
        /// <summary>
        /// StopWorker sets this to wake the renewal thread out of its wait, then resets it so a
        /// later thread waits normally again.
        /// </summary>
        private ManualResetEvent m_threadKiller;
    
        private DateTime m_lastActivity;
        private string m_appName;
        private string m_appVersion;

        // singleton
        private static volatile LicenseManagerService instance;
        
        public static LicenseManagerService GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both saw null from each creating an instance.
            if(instance == null)
            {
                lock (typeof(LicenseManagerService))
                {
                    if(instance == null)
                        instance = new LicenseManagerService();
                }
            }
            return instance;
        }

        private LicenseManagerService()
        {

            m_lastActivity = DateTime.Now;
            m_licensingEnabled = new System.Collections.Generic.Dictionary<Role, bool>();
            foreach(Role r in Enum.GetValues(typeof(Role)))
            {
                m_licensingEnabled[r] = false;
            }

            m_threadKiller = new ManualResetEvent(false);

            // The name and version are sent with the lease request. If reading the entry
            // assembly's version throws, for instance when there is no entry assembly, the product
            // version is used instead.
            m_appName = System.Windows.Forms.Application.ProductName;
            try
            {
                m_appVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
            catch
            {
                m_appVersion = System.Windows.Forms.Application.ProductVersion;
            }
        }
        
		public override void Initialize()
		{
            base.Initialize ();
            // disconnect in case we are already connected
            DisconnectFromServer();

			m_serverAddress = ServerAddressService.GetInstance().GetServerAddress();
			// With no address, no client or lease is created; m_lease stays null, so the role
			// queries report no assignment.
			if ( m_serverAddress.Length > 0 )
			{
				// create licensemanager
				try
				{
                    m_licenseMgrSvc  = new LicenseManagerWebInterface (m_serverAddress);
                    m_licenseMgrSvc.Timeout = ServerAddressService.GetInstance ().Timeout;

                }
                catch (Exception e)
				{
                    LogEvent(this, EventType.User, EventSeverity.Warning, "Failed to connect to license manager: " + e.Message);
					throw (e);
				}             

                try
                {
                    // create a list of role assignments that are required and not already enabled
                    System.Collections.Generic.List<Role> excludeList = new List<Role>();
                    List<Role> availableRoleList = new List<Role>(m_licenseMgrSvc.ListRoles());
                    LogSuccessfulCommunication();

                    // A role is excluded only if the server lists it and licensing is not enabled
                    // for it. Example: the server lists A and B and only A is enabled, so B is
                    // excluded and A is requested.
                    foreach (KeyValuePair<Role, bool> r in m_licensingEnabled)
                        if (r.Value == false && availableRoleList.Contains(r.Key))
                            excludeList.Add(r.Key);
                   

                    m_lease = m_licenseMgrSvc.LeaseRolesExclude(m_appName, m_appVersion, (UInt64)Process.GetCurrentProcess().Id, excludeList.ToArray());

                    // The duration is passed as a TimeSpan string, here "00:05:00".
                    m_licenseMgrSvc.ExtendLease(m_lease.LeaseToken, TimeSpan.FromMinutes(5).ToString());
                    LogSuccessfulCommunication();

                    // Started only after m_lease is set, because the renewal loop locks on it.
                    StartWorker();

                }
				catch(Exception e)
				{
					LogEvent(this, EventType.User, EventSeverity.Warning,"Failed to obtain lease: "+e.Message);

					throw (e);
				}
			}
			else
			{
				LogEvent(this, EventType.User, EventSeverity.Warning,"Failed to connect to license manager" );
			}
		}

		public override void Cleanup()
		{
			base.Cleanup();
            DisconnectFromServer();
		}

        ~LicenseManagerService()
        {
            instance = null;
        }

        private void StartWorker() {
            m_leaseRenewalThread = new System.Threading.Thread(LeaseRenewal);
            m_leaseRenewalThread.Start();
        }

        /// <summary>
        /// Set wakes the waiting thread and Join blocks until it has left its loop, so no renewal
        /// can run after this returns.
        /// </summary>
        private void StopWorker() {
            if (m_leaseRenewalThread != null) {
                m_threadKiller.Set();
                m_leaseRenewalThread.Join();
                m_threadKiller.Reset();

                m_leaseRenewalThread = null;
            }
        }

        private void DisconnectFromServer() {
            StopWorker();
            if (m_licenseMgrSvc != null) {
                try {
                    // Any failure here is ignored, including a null m_lease when Initialize failed
                    // before leasing, so both fields are still cleared.
                    m_licenseMgrSvc.DropLease(m_lease.LeaseToken);
                    LogSuccessfulCommunication();
                }
                catch { }

                m_lease = null;
                m_licenseMgrSvc = null;
            }
        }

        private void LeaseRenewal() {

            // WaitOne returns false after two minutes with no signal, which triggers another
            // renewal, and true once StopWorker sets the event. Extending by eight minutes every
            // two keeps the lease well ahead of expiry.
            while (!m_threadKiller.WaitOne(TimeSpan.FromMinutes(2), false)) {
                try {
                    // Locking on m_lease keeps the renewal from running at the same time as the
                    // role queries that read the lease.
                    lock (m_lease) {
			                m_licenseMgrSvc.ExtendLease(m_lease.LeaseToken, TimeSpan.FromMinutes(8).ToString());
                    }
                    LogSuccessfulCommunication();
                }
                catch (Exception e) {
                    LogEvent(this, EventType.User, EventSeverity.Warning, "Failed to extend lease: " + e.Message);
                    // After one failed extension the thread ends, and nothing renews the lease
                    // again until Initialize runs.
                    break;
                }
            }

        }

        #region ILicenseManagerService Members

        /// <summary>
        /// Builds a new list on each read that holds every Role value except LetMeDrive.
        /// </summary>
        public List<Minerex.NewsBrowse.LicenseManager.Proxy.Role> UserAssignableRoles
        {
            get
            {
                List<Minerex.NewsBrowse.LicenseManager.Proxy.Role> roles = new List<Role>();
                foreach (Role r in Enum.GetValues(typeof(Role)))
                    if(r != Role.LetMeDrive)
                        roles.Add(r);
                return roles;
            }
        }

        public bool IsLicensingEnabled(Minerex.NewsBrowse.LicenseManager.Proxy.Role role)
        {
            return m_licensingEnabled[role];
        }

        public void EnableLicensing(Minerex.NewsBrowse.LicenseManager.Proxy.Role role)
        {
            m_licensingEnabled[role] = true;
        }

        /// <summary>
        /// Collects roles from both the leased and unleased lists. With no lease, lock(null) throws
        /// ArgumentNullException, which is swallowed, so the result is an empty array.
        /// </summary>
        public Minerex.NewsBrowse.LicenseManager.Proxy.Role[] GetUserAssignedRoles()
        {
            List<Minerex.NewsBrowse.LicenseManager.Proxy.Role> retVal = new List<Minerex.NewsBrowse.LicenseManager.Proxy.Role>();
            try
            {
                lock (m_lease)
                {
                    foreach (CheckoutResult cr in m_lease.LeasedRoles)
                        retVal.Add(cr.Role);
                    foreach (CheckoutResult cr in m_lease.UnleasedRoles)
                        retVal.Add(cr.Role);
                }

            }
            catch
            {
            }
            return retVal.ToArray();            
        }

        /// <summary>
        /// Same as GetUserAssignedRoles, but it returns only roles that were actually leased.
        /// </summary>
        public Minerex.NewsBrowse.LicenseManager.Proxy.Role[] GetUserAssignedLicensedRoles()
        {
            List<Minerex.NewsBrowse.LicenseManager.Proxy.Role> retVal = new List<Minerex.NewsBrowse.LicenseManager.Proxy.Role>();
            try
            {
                lock (m_lease)
                {
                    foreach (CheckoutResult cr in m_lease.LeasedRoles)
                        retVal.Add(cr.Role);
                }

            }
            catch
            {
            }
            return retVal.ToArray();            
        }

        public bool IsUserAssignedRole(Minerex.NewsBrowse.LicenseManager.Proxy.Role role)
        {
            string dummy;
            return IsUserAssignedRole(role, out dummy);
        }

        /// <summary>
        /// Determine if user is assigned to role
        /// </summary>
        /// <param name="role">role to check</param>
        /// <param name="description">if returns false, this will contain a reason.  often a license expired string.</param>
        /// <returns>true if user is assigneed, false if license is expired or user is not assigned to role</returns>
        public bool IsUserAssignedRoleLicensed(Minerex.NewsBrowse.LicenseManager.Proxy.Role role, out string description)
        {
            // When licensing is off for the role, only assignment matters. The description is set
            // this way even when the user turns out not to be assigned.
            if (!IsLicensingEnabled(role)) {
                description = "License not needed for role";
                return IsUserAssignedRole(role);
            }

            try
            {
                lock (m_lease)
                {
                    // A leased role returns true and an unleased role returns false, each with the
                    // server's status text. A role in neither list falls through to "User not
                    // assigned to role".
                    foreach (CheckoutResult cr in m_lease.LeasedRoles)
                        if (cr.Role == role)
                        {
                            description = cr.ResultStatus;
                            return true;
                        }
                    foreach (CheckoutResult cr in m_lease.UnleasedRoles)
                        if (cr.Role == role)
                        {
                            description = cr.ResultStatus;
                            return false;
                        }
                }
                description = "User not assigned to role";
                return false;
            }
            catch
            {
            }

            // Reached only when an exception was swallowed, for instance locking on a null
            // m_lease.
            description = "No Lease";
            return false;
        }
        /// <summary>
        /// Determine if a user is (licensed or not) assigned to a role
        /// </summary>
        /// <param name="role">the role to check</param>
        /// <param name="description">empty string, or contains the exception's error message</param>
        /// <returns>true if assigned to role, false otherwise</returns>
        public bool IsUserAssignedRole(Minerex.NewsBrowse.LicenseManager.Proxy.Role role, out string description)
        {
            description = "";
            try
            {
                // Checked explicitly because locking on a null lease would throw
                // ArgumentNullException.
                if(m_lease == null)
                {
                    description = "Unable to obtain lease";
                    return false;
                }

                lock (m_lease)
                {
                    // Leased and unleased roles both count as assignments, so the order of the two
                    // loops does not change the result.
                    foreach (CheckoutResult cr in m_lease.UnleasedRoles)
                        if (cr.Role == role)
                            return true;
                    foreach (CheckoutResult cr in m_lease.LeasedRoles)
                        if (cr.Role == role)
                            return true;
                }
            }
            catch(Exception ex) { description = ex.Message; }
            return false;
        }
        /// <summary>
        /// Updates the timestamp under a lock on the service instance.
        /// </summary>
        public void ResetIdleCounter()
        {
            lock (this)
                m_lastActivity = DateTime.Now;
        }
        #endregion
    }
}
