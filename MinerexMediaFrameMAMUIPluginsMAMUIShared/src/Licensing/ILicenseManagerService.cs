using System.Collections.Generic;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.NewsBrowse.LicenseManager.Proxy;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing
{
	/// <summary>
	/// <para>
	/// Interface to the license manager
	/// </para>
	/// </summary>
    public interface ILicenseManagerService
    {
        /// <summary>
        /// Gets current license status for this client.
        /// </summary>
        bool IsLicensingEnabled(Role role);

        /// <summary>
        /// Enables licensing for this client.
        /// </summary>
        void EnableLicensing(Role role);

        /// <summary>
        /// Returns a list of roles which are assigned to the user by sys admin.                
        /// </summary>
        Role[] GetUserAssignedRoles();

        /// <summary>
        /// Returns a list of roles which have successfully been granted to user based on HOST.
        /// </summary>
        Role[] GetUserAssignedLicensedRoles();

        /// <summary>
        /// Returns whether the user-assigned role has successfully been granted 
        /// to user based on HOST licensing association.
        /// </summary>
        bool IsUserAssignedRoleLicensed(Role role, out string description);

        /// <summary>
        /// Returns whether the role is assigned to the user.
        /// </summary>
        bool IsUserAssignedRole(Role role, out string description);

		/// <summary>
		/// Returns whether the role is assigned to the user.
		/// </summary>
		bool IsUserAssignedRole(Role role);

        /// <summary>
        /// List to all the possible roles a user can be classified as
        /// </summary>
        List<Role> UserAssignableRoles { get; }

        /// <summary>
        /// Resets the idle counter
        /// </summary>
        void ResetIdleCounter();
    }
}
