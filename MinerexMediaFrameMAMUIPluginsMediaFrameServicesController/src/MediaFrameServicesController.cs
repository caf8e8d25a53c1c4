/*
 * Exposes media-frame service control to COM clients by passing each call to a
 * MediaFrameServicesHelper obtained in the constructor and returning its result unchanged. Helper
 * events are relayed through private handlers to this class's own events, which COM clients
 * receive through the IMediaFrameServicesControllerEvents source interface. The two helper events
 * that carry sender and argument objects are flattened into plain parameters on the way. Apart
 * from the helper reference, no state is kept here, so initialization status, server address and
 * URN subscriptions are read and changed only through the helper.
 */
using System;
using System.Runtime.InteropServices;

using Minerex.MediaFrame.MAMUI;

namespace Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController
{   
    /// <summary>
    /// The Guid and ProgId give COM clients a fixed identity for creating this class, and
    /// ClassInterfaceType.None means clients reach it only through the implemented interface, not
    /// through a generated class interface.
    /// </summary>
    [Guid("3C45D4F7-BDD2-4464-94A2-EF17E2E34E26")]                 
    [ComSourceInterfaces(typeof(IMediaFrameServicesControllerEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MAMUIPlugins.MediaFrameServices")]
    [ComVisible(true)]
    public class MediaFrameServicesController : MAMUIPlugins.MediaFrameServicesController.IMediaFrameServicesController
    {
        /// <summary>
        /// COM clients get these events because each name matches a method of the source interface,
        /// so renaming an event breaks its link to COM subscribers.
        /// </summary>
        public event InitStatusChanged_EventHandler InitStatusChanged;

        public event InitError_EventHandler InitError;

        public event InitComplete_EventHandler InitComplete;

        public event ServerAddressChanged_EventHandler ServerAddressChanged;

        public event UrnChanged_EventHandler UrnChanged;

        public event ActiveTransferJobsCountChanged_EventHandler ActiveTransferJobsCountChanged;

        public MediaFrameServicesController()
        {
            // Every handler and forwarding method uses coreHelper, so it must be assigned before
            // the subscriptions below.
            coreHelper = MediaFrameServicesHelper.GetInstance();

            coreHelper.OnInitStatusChanged += new InitStatusChanged_EventHandler(coreHelper_OnInitStatusChanged);
            coreHelper.OnInitError += new InitError_EventHandler(coreHelper_OnInitError);
            coreHelper.OnInitComplete += new InitComplete_EventHandler(coreHelper_OnInitComplete);
            coreHelper.OnServerAddressChanged += new ServerAddressChanged_EventHandler(coreHelper_OnServerAddressChanged);
            // The "2" variants deliver sender and argument objects; their handlers unpack the
            // arguments so the COM events carry only simple values.
            coreHelper.OnUrnChanged2 += new UrnChanged2_EventHandler(coreHelper_OnUrnChanged2);
            coreHelper.OnActiveTransferJobsCountChanged2 += new ActiveTransferJobsCountChanged2_EventHandler(coreHelper_OnActiveTransferJobsCountChanged2);
        }        

        private void coreHelper_OnInitComplete()
        {
            // Each relay first checks for subscribers; with no client subscribed, the helper's
            // notification is dropped.
            if (null != InitComplete)
                InitComplete();
        }

        private void coreHelper_OnInitError(MediaFrame_Service service, string description)
        {
            if (null != InitError)            
                InitError(service, description);          
        }

        private void coreHelper_OnInitStatusChanged(string status)
        {
            if (null != InitStatusChanged)
                InitStatusChanged(status);
        }

        private void coreHelper_OnServerAddressChanged(string serverAddress)
        {
            if (null != ServerAddressChanged)
                ServerAddressChanged(serverAddress);
        }

        private void coreHelper_OnUrnChanged2(object sender, UrnChangedArgs e)
        {
            // The sender is ignored; only the type and URN string reach the client, in that order.
            if (null != UrnChanged)
                UrnChanged(e.Type, e.UrnString);
        }

        private void coreHelper_OnActiveTransferJobsCountChanged2(object sender, TransferJobsCountChangedArgs e)
        {
            // Only the count from the arguments object is forwarded.
            if (null != ActiveTransferJobsCountChanged)
                ActiveTransferJobsCountChanged(e.Count);
        }

        public CheckAddress_Result CheckServerAddress(string serverAddress)
        {
            return coreHelper.CheckServerAddress(serverAddress);
        }

        public bool IsControllerInitialized()
        {
            return coreHelper.IsControllerInitialized();
        }

        public SetAddress_Result SetServerAddress(string address, bool bVerifyBeforeSetting)
        {
            // The verify flag passes through unchanged; what verification does is left to the
            // helper.
            return coreHelper.SetServerAddress(address, bVerifyBeforeSetting);
        }

        public SetAddress_Result SetServerAddress(string address, bool bVerifyBeforeSetting, int millisecondsTimeout)
        {
            // Same as the overload above, with a timeout in milliseconds handed to the helper.
            return coreHelper.SetServerAddress(address, bVerifyBeforeSetting, millisecondsTimeout);
        }

        public string GetServerAddress()
        {
            return coreHelper.GetServerAddress();
        }

        public void SetUnlicensedRoles(MediaFrame_Role[] unlicensedRoles)
        {
            coreHelper.SetUnlicensedRoles(unlicensedRoles);
        }

        public Initialize_Result InitializeServices()
        {
            return coreHelper.InitializeServices();
        }

        public void Cleanup()
        {
            coreHelper.Cleanup();
        }

        public bool IsMediaFrameServerAddressSet()
        {
            return coreHelper.IsMediaFrameServerAddressSet();
        }

        public void ShowMediaFrameStatusDialog()
        {
            coreHelper.ShowMediaFrameStatusDialog();
        }

        public void ShowTransferOptionsDialog()
        {
            coreHelper.ShowTransferOptionsDialog();
        }

        public int GetCurrentUserActiveTransferJobCount()
        {
            return coreHelper.GetCurrentUserActiveTransferJobCount();
        }

        public int GetAllActiveTransferJobCount()
        {
            return coreHelper.GetAllActiveTransferJobCount();
        }

        public Subscribe_Result AddUrnNotificationsSubscription(string strUri)        
        {
            return coreHelper.AddUrnNotificationsSubscription(strUri);
        }

        public Unsubscribe_Result RemoveUrnNotificationsSubscription(string strUrn)        
        {
            return coreHelper.RemoveUrnNotificationsSubscription(strUrn);
        }

        public bool GetUrnNotificationsSubscriptions(out string[] urnCollection)
        {
            // Both the return value and the out array come straight from the helper.
            return coreHelper.GetUrnNotificationsSubscriptions(out urnCollection);
        }

        public void ClearUrnNotificationsSubscriptions()
        {
            coreHelper.ClearUrnNotificationsSubscriptions();
        }

        public MediaFrame_Role[] GetUserAssignedRoles()
        {
            return coreHelper.GetUserAssignedRoles();
        }         

        public MediaFrame_Role[] GetUserAssignedLicensedRoles()
        {
            return coreHelper.GetUserAssignedLicensedRoles();
        }

        /// <summary>
        /// Assigned only in the constructor and never replaced, so every call on this instance goes
        /// to the same helper.
        /// </summary>
        private MediaFrameServicesHelper coreHelper;
    }
}
