namespace Minerex.NewsBrowse.LicenseManager.Proxy {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LicenseManagerWebInterfaceSoap", Namespace="http://minerex.net/LicenseManager")]
    public class LicenseManagerWebInterface : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback LeaseRolesOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeaseRolesExcludeOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeaseLicensesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DropLeaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExtendLeaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLeaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetActiveLeasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCheckoutInfoFromRolesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCheckoutInfoFromLeaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCheckoutInfoFromLicenseOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllLicenseKeysOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLicenseServerInterfaceVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListRolesOperationCompleted;

        public LicenseManagerWebInterface() {
            this.Url = "http://license-server.example/LicenseManager/LicenseManagerWebInterface.asmx";
        }
        
        public event LeaseRolesCompletedEventHandler LeaseRolesCompleted;
        
        public event LeaseRolesExcludeCompletedEventHandler LeaseRolesExcludeCompleted;
        
        public event LeaseLicensesCompletedEventHandler LeaseLicensesCompleted;
        
        public event DropLeaseCompletedEventHandler DropLeaseCompleted;
        
        public event ExtendLeaseCompletedEventHandler ExtendLeaseCompleted;
        
        public event GetLeaseCompletedEventHandler GetLeaseCompleted;
        
        public event GetActiveLeasesCompletedEventHandler GetActiveLeasesCompleted;
        
        public event GetCheckoutInfoFromRolesCompletedEventHandler GetCheckoutInfoFromRolesCompleted;
        
        public event GetCheckoutInfoFromLeaseCompletedEventHandler GetCheckoutInfoFromLeaseCompleted;
        
        public event GetCheckoutInfoFromLicenseCompletedEventHandler GetCheckoutInfoFromLicenseCompleted;
        
        public event GetAllLicenseKeysCompletedEventHandler GetAllLicenseKeysCompleted;
        
        public event GetLicenseServerInterfaceVersionCompletedEventHandler GetLicenseServerInterfaceVersionCompleted;
        
        public event ListRolesCompletedEventHandler ListRolesCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/LeaseRoles", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Lease LeaseRoles(string appName, string appVersion, ulong processId) {
            object[] results = this.Invoke("LeaseRoles", new object[] {
                        appName,
                        appVersion,
                        processId});
            return ((Lease)(results[0]));
        }
        
        public System.IAsyncResult BeginLeaseRoles(string appName, string appVersion, ulong processId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LeaseRoles", new object[] {
                        appName,
                        appVersion,
                        processId}, callback, asyncState);
        }
        
        public Lease EndLeaseRoles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Lease)(results[0]));
        }
        
        public void LeaseRolesAsync(string appName, string appVersion, ulong processId) {
            this.LeaseRolesAsync(appName, appVersion, processId, null);
        }
        
        public void LeaseRolesAsync(string appName, string appVersion, ulong processId, object userState) {
            if ((this.LeaseRolesOperationCompleted == null)) {
                this.LeaseRolesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLeaseRolesOperationCompleted);
            }
            this.InvokeAsync("LeaseRoles", new object[] {
                        appName,
                        appVersion,
                        processId}, this.LeaseRolesOperationCompleted, userState);
        }
        
        private void OnLeaseRolesOperationCompleted(object arg) {
            if ((this.LeaseRolesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LeaseRolesCompleted(this, new LeaseRolesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/LeaseRolesExclude", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Lease LeaseRolesExclude(string appName, string appVersion, ulong processId, Role[] excludeRoles) {
            object[] results = this.Invoke("LeaseRolesExclude", new object[] {
                        appName,
                        appVersion,
                        processId,
                        excludeRoles});
            return ((Lease)(results[0]));
        }
        
        public System.IAsyncResult BeginLeaseRolesExclude(string appName, string appVersion, ulong processId, Role[] excludeRoles, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LeaseRolesExclude", new object[] {
                        appName,
                        appVersion,
                        processId,
                        excludeRoles}, callback, asyncState);
        }
        
        public Lease EndLeaseRolesExclude(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Lease)(results[0]));
        }
        
        public void LeaseRolesExcludeAsync(string appName, string appVersion, ulong processId, Role[] excludeRoles) {
            this.LeaseRolesExcludeAsync(appName, appVersion, processId, excludeRoles, null);
        }
        
        public void LeaseRolesExcludeAsync(string appName, string appVersion, ulong processId, Role[] excludeRoles, object userState) {
            if ((this.LeaseRolesExcludeOperationCompleted == null)) {
                this.LeaseRolesExcludeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLeaseRolesExcludeOperationCompleted);
            }
            this.InvokeAsync("LeaseRolesExclude", new object[] {
                        appName,
                        appVersion,
                        processId,
                        excludeRoles}, this.LeaseRolesExcludeOperationCompleted, userState);
        }
        
        private void OnLeaseRolesExcludeOperationCompleted(object arg) {
            if ((this.LeaseRolesExcludeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LeaseRolesExcludeCompleted(this, new LeaseRolesExcludeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/LeaseLicenses", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Lease LeaseLicenses(Role[] roles, string appName, string appVersion, ulong processId) {
            object[] results = this.Invoke("LeaseLicenses", new object[] {
                        roles,
                        appName,
                        appVersion,
                        processId});
            return ((Lease)(results[0]));
        }
        
        public System.IAsyncResult BeginLeaseLicenses(Role[] roles, string appName, string appVersion, ulong processId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LeaseLicenses", new object[] {
                        roles,
                        appName,
                        appVersion,
                        processId}, callback, asyncState);
        }
        
        public Lease EndLeaseLicenses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Lease)(results[0]));
        }
        
        public void LeaseLicensesAsync(Role[] roles, string appName, string appVersion, ulong processId) {
            this.LeaseLicensesAsync(roles, appName, appVersion, processId, null);
        }
        
        public void LeaseLicensesAsync(Role[] roles, string appName, string appVersion, ulong processId, object userState) {
            if ((this.LeaseLicensesOperationCompleted == null)) {
                this.LeaseLicensesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLeaseLicensesOperationCompleted);
            }
            this.InvokeAsync("LeaseLicenses", new object[] {
                        roles,
                        appName,
                        appVersion,
                        processId}, this.LeaseLicensesOperationCompleted, userState);
        }
        
        private void OnLeaseLicensesOperationCompleted(object arg) {
            if ((this.LeaseLicensesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LeaseLicensesCompleted(this, new LeaseLicensesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/DropLease", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DropLease(System.Guid leaseToken) {
            object[] results = this.Invoke("DropLease", new object[] {
                        leaseToken});
        }
        
        public System.IAsyncResult BeginDropLease(System.Guid leaseToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DropLease", new object[] {
                        leaseToken}, callback, asyncState);
        }
        
        public void EndDropLease(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void DropLeaseAsync(System.Guid leaseToken) {
            this.DropLeaseAsync(leaseToken, null);
        }
        
        public void DropLeaseAsync(System.Guid leaseToken, object userState) {
            if ((this.DropLeaseOperationCompleted == null)) {
                this.DropLeaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDropLeaseOperationCompleted);
            }
            this.InvokeAsync("DropLease", new object[] {
                        leaseToken}, this.DropLeaseOperationCompleted, userState);
        }
        
        private void OnDropLeaseOperationCompleted(object arg) {
            if ((this.DropLeaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DropLeaseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/ExtendLease", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Lease ExtendLease(System.Guid leaseToken, string timeSpan) {
            object[] results = this.Invoke("ExtendLease", new object[] {
                        leaseToken,
                        timeSpan});
            return ((Lease)(results[0]));
        }
        
        public System.IAsyncResult BeginExtendLease(System.Guid leaseToken, string timeSpan, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ExtendLease", new object[] {
                        leaseToken,
                        timeSpan}, callback, asyncState);
        }
        
        public Lease EndExtendLease(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Lease)(results[0]));
        }
        
        public void ExtendLeaseAsync(System.Guid leaseToken, string timeSpan) {
            this.ExtendLeaseAsync(leaseToken, timeSpan, null);
        }
        
        public void ExtendLeaseAsync(System.Guid leaseToken, string timeSpan, object userState) {
            if ((this.ExtendLeaseOperationCompleted == null)) {
                this.ExtendLeaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExtendLeaseOperationCompleted);
            }
            this.InvokeAsync("ExtendLease", new object[] {
                        leaseToken,
                        timeSpan}, this.ExtendLeaseOperationCompleted, userState);
        }
        
        private void OnExtendLeaseOperationCompleted(object arg) {
            if ((this.ExtendLeaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExtendLeaseCompleted(this, new ExtendLeaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/GetLease", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Lease GetLease(System.Guid leaseToken) {
            object[] results = this.Invoke("GetLease", new object[] {
                        leaseToken});
            return ((Lease)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLease(System.Guid leaseToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLease", new object[] {
                        leaseToken}, callback, asyncState);
        }
        
        public Lease EndGetLease(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Lease)(results[0]));
        }
        
        public void GetLeaseAsync(System.Guid leaseToken) {
            this.GetLeaseAsync(leaseToken, null);
        }
        
        public void GetLeaseAsync(System.Guid leaseToken, object userState) {
            if ((this.GetLeaseOperationCompleted == null)) {
                this.GetLeaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLeaseOperationCompleted);
            }
            this.InvokeAsync("GetLease", new object[] {
                        leaseToken}, this.GetLeaseOperationCompleted, userState);
        }
        
        private void OnGetLeaseOperationCompleted(object arg) {
            if ((this.GetLeaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLeaseCompleted(this, new GetLeaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/GetActiveLeases", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Lease[] GetActiveLeases() {
            object[] results = this.Invoke("GetActiveLeases", new object[0]);
            return ((Lease[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetActiveLeases(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActiveLeases", new object[0], callback, asyncState);
        }
        
        public Lease[] EndGetActiveLeases(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Lease[])(results[0]));
        }
        
        public void GetActiveLeasesAsync() {
            this.GetActiveLeasesAsync(null);
        }
        
        public void GetActiveLeasesAsync(object userState) {
            if ((this.GetActiveLeasesOperationCompleted == null)) {
                this.GetActiveLeasesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActiveLeasesOperationCompleted);
            }
            this.InvokeAsync("GetActiveLeases", new object[0], this.GetActiveLeasesOperationCompleted, userState);
        }
        
        private void OnGetActiveLeasesOperationCompleted(object arg) {
            if ((this.GetActiveLeasesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetActiveLeasesCompleted(this, new GetActiveLeasesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/GetCheckoutInfoFromRoles", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CheckoutRecord[] GetCheckoutInfoFromRoles(string userName, Role[] roles) {
            object[] results = this.Invoke("GetCheckoutInfoFromRoles", new object[] {
                        userName,
                        roles});
            return ((CheckoutRecord[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetCheckoutInfoFromRoles(string userName, Role[] roles, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCheckoutInfoFromRoles", new object[] {
                        userName,
                        roles}, callback, asyncState);
        }
        
        public CheckoutRecord[] EndGetCheckoutInfoFromRoles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CheckoutRecord[])(results[0]));
        }
        
        public void GetCheckoutInfoFromRolesAsync(string userName, Role[] roles) {
            this.GetCheckoutInfoFromRolesAsync(userName, roles, null);
        }
        
        public void GetCheckoutInfoFromRolesAsync(string userName, Role[] roles, object userState) {
            if ((this.GetCheckoutInfoFromRolesOperationCompleted == null)) {
                this.GetCheckoutInfoFromRolesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCheckoutInfoFromRolesOperationCompleted);
            }
            this.InvokeAsync("GetCheckoutInfoFromRoles", new object[] {
                        userName,
                        roles}, this.GetCheckoutInfoFromRolesOperationCompleted, userState);
        }
        
        private void OnGetCheckoutInfoFromRolesOperationCompleted(object arg) {
            if ((this.GetCheckoutInfoFromRolesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCheckoutInfoFromRolesCompleted(this, new GetCheckoutInfoFromRolesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/GetCheckoutInfoFromLease", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CheckoutRecord[] GetCheckoutInfoFromLease(System.Guid leaseToken) {
            object[] results = this.Invoke("GetCheckoutInfoFromLease", new object[] {
                        leaseToken});
            return ((CheckoutRecord[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetCheckoutInfoFromLease(System.Guid leaseToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCheckoutInfoFromLease", new object[] {
                        leaseToken}, callback, asyncState);
        }
        
        public CheckoutRecord[] EndGetCheckoutInfoFromLease(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CheckoutRecord[])(results[0]));
        }
        
        public void GetCheckoutInfoFromLeaseAsync(System.Guid leaseToken) {
            this.GetCheckoutInfoFromLeaseAsync(leaseToken, null);
        }
        
        public void GetCheckoutInfoFromLeaseAsync(System.Guid leaseToken, object userState) {
            if ((this.GetCheckoutInfoFromLeaseOperationCompleted == null)) {
                this.GetCheckoutInfoFromLeaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCheckoutInfoFromLeaseOperationCompleted);
            }
            this.InvokeAsync("GetCheckoutInfoFromLease", new object[] {
                        leaseToken}, this.GetCheckoutInfoFromLeaseOperationCompleted, userState);
        }
        
        private void OnGetCheckoutInfoFromLeaseOperationCompleted(object arg) {
            if ((this.GetCheckoutInfoFromLeaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCheckoutInfoFromLeaseCompleted(this, new GetCheckoutInfoFromLeaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/GetCheckoutInfoFromLicense", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CheckoutRecord[] GetCheckoutInfoFromLicense(System.Guid licenseId) {
            object[] results = this.Invoke("GetCheckoutInfoFromLicense", new object[] {
                        licenseId});
            return ((CheckoutRecord[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetCheckoutInfoFromLicense(System.Guid licenseId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCheckoutInfoFromLicense", new object[] {
                        licenseId}, callback, asyncState);
        }
        
        public CheckoutRecord[] EndGetCheckoutInfoFromLicense(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CheckoutRecord[])(results[0]));
        }
        
        public void GetCheckoutInfoFromLicenseAsync(System.Guid licenseId) {
            this.GetCheckoutInfoFromLicenseAsync(licenseId, null);
        }
        
        public void GetCheckoutInfoFromLicenseAsync(System.Guid licenseId, object userState) {
            if ((this.GetCheckoutInfoFromLicenseOperationCompleted == null)) {
                this.GetCheckoutInfoFromLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCheckoutInfoFromLicenseOperationCompleted);
            }
            this.InvokeAsync("GetCheckoutInfoFromLicense", new object[] {
                        licenseId}, this.GetCheckoutInfoFromLicenseOperationCompleted, userState);
        }
        
        private void OnGetCheckoutInfoFromLicenseOperationCompleted(object arg) {
            if ((this.GetCheckoutInfoFromLicenseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCheckoutInfoFromLicenseCompleted(this, new GetCheckoutInfoFromLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/GetAllLicenseKeys", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LicenseInfo[] GetAllLicenseKeys() {
            object[] results = this.Invoke("GetAllLicenseKeys", new object[0]);
            return ((LicenseInfo[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllLicenseKeys(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllLicenseKeys", new object[0], callback, asyncState);
        }
        
        public LicenseInfo[] EndGetAllLicenseKeys(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LicenseInfo[])(results[0]));
        }
        
        public void GetAllLicenseKeysAsync() {
            this.GetAllLicenseKeysAsync(null);
        }
        
        public void GetAllLicenseKeysAsync(object userState) {
            if ((this.GetAllLicenseKeysOperationCompleted == null)) {
                this.GetAllLicenseKeysOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllLicenseKeysOperationCompleted);
            }
            this.InvokeAsync("GetAllLicenseKeys", new object[0], this.GetAllLicenseKeysOperationCompleted, userState);
        }
        
        private void OnGetAllLicenseKeysOperationCompleted(object arg) {
            if ((this.GetAllLicenseKeysCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllLicenseKeysCompleted(this, new GetAllLicenseKeysCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/GetLicenseServerInterfaceVersion", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public uint GetLicenseServerInterfaceVersion() {
            object[] results = this.Invoke("GetLicenseServerInterfaceVersion", new object[0]);
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLicenseServerInterfaceVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLicenseServerInterfaceVersion", new object[0], callback, asyncState);
        }
        
        public uint EndGetLicenseServerInterfaceVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }
        
        public void GetLicenseServerInterfaceVersionAsync() {
            this.GetLicenseServerInterfaceVersionAsync(null);
        }
        
        public void GetLicenseServerInterfaceVersionAsync(object userState) {
            if ((this.GetLicenseServerInterfaceVersionOperationCompleted == null)) {
                this.GetLicenseServerInterfaceVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseServerInterfaceVersionOperationCompleted);
            }
            this.InvokeAsync("GetLicenseServerInterfaceVersion", new object[0], this.GetLicenseServerInterfaceVersionOperationCompleted, userState);
        }
        
        private void OnGetLicenseServerInterfaceVersionOperationCompleted(object arg) {
            if ((this.GetLicenseServerInterfaceVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenseServerInterfaceVersionCompleted(this, new GetLicenseServerInterfaceVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/LicenseManager/ListRoles", RequestNamespace="http://minerex.net/LicenseManager", ResponseNamespace="http://minerex.net/LicenseManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Role[] ListRoles() {
            object[] results = this.Invoke("ListRoles", new object[0]);
            return ((Role[])(results[0]));
        }
        
        public System.IAsyncResult BeginListRoles(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListRoles", new object[0], callback, asyncState);
        }
        
        public Role[] EndListRoles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Role[])(results[0]));
        }
        
        public void ListRolesAsync() {
            this.ListRolesAsync(null);
        }
        
        public void ListRolesAsync(object userState) {
            if ((this.ListRolesOperationCompleted == null)) {
                this.ListRolesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListRolesOperationCompleted);
            }
            this.InvokeAsync("ListRoles", new object[0], this.ListRolesOperationCompleted, userState);
        }
        
        private void OnListRolesOperationCompleted(object arg) {
            if ((this.ListRolesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListRolesCompleted(this, new ListRolesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

		public LicenseManagerWebInterface(string url)
		{
			this.Url = "http://" + url + "/LicenseManager/LicenseManagerWebInterface.asmx";
			this.Credentials = System.Net.CredentialCache.DefaultCredentials;
		}
    }
}
