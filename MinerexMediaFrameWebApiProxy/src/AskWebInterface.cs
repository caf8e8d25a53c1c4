namespace Minerex.MediaFrame.WebApi.Proxy {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("proxyGen", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AskWebInterface", Namespace="http://minerex.com/MediaFrame/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MDI_Identity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DomainIdentity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceIdentity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Asset.AssetInfo[]))]
    public class AskWebInterface : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AskWebInterface(string serverName) {
            this.SetUrl(serverName);
            this.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }
        
        public void SetUrl(string url) {
            this.Url = ("http://" + url + "/MediaFrameWebApi/AskWebInterface.asmx");
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetCoreServicesList", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity[] GetCoreServicesList() {
            object[] results = this.Invoke("GetCoreServicesList", new object[0]);
            return ((Identity[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetCoreServicesList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCoreServicesList", new object[0], callback, asyncState);
        }
        
        protected Identity[] EndGetCoreServicesList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetCoreService", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity GetCoreService(RegisteredType type) {
            object[] results = this.Invoke("GetCoreService", new object[] {
                        type});
            return ((Identity)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetCoreService(RegisteredType type, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCoreService", new object[] {
                        type}, callback, asyncState);
        }
        
        protected Identity EndGetCoreService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetDomainList", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity[] GetDomainList() {
            object[] results = this.Invoke("GetDomainList", new object[0]);
            return ((Identity[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetDomainList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDomainList", new object[0], callback, asyncState);
        }
        
        protected Identity[] EndGetDomainList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetMdiList", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity[] GetMdiList() {
            object[] results = this.Invoke("GetMdiList", new object[0]);
            return ((Identity[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetMdiList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMdiList", new object[0], callback, asyncState);
        }
        
        protected Identity[] EndGetMdiList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetMdisOfType", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity[] GetMdisOfType(RegisteredType deviceType) {
            object[] results = this.Invoke("GetMdisOfType", new object[] {
                        deviceType});
            return ((Identity[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetMdisOfType(RegisteredType deviceType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMdisOfType", new object[] {
                        deviceType}, callback, asyncState);
        }
        
        protected Identity[] EndGetMdisOfType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetMdiForDevice", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI[] GetMdiForDevice(string hostname) {
            object[] results = this.Invoke("GetMdiForDevice", new object[] {
                        hostname});
            return ((URI[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetMdi", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity GetMdi(URI name, string serviceType) {
            object[] results = this.Invoke("GetMdi", new object[] {
                        name, 
                        serviceType});
            return ((Identity)(results[0]));
        }

        protected System.IAsyncResult BeginGetMdi(URI name, string serviceType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMdi", new object[] {
                        name, 
                        serviceType}, callback, asyncState);
        }

        protected Identity EndGetMdi(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetDomainName", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity GetDomainName() {
            object[] results = this.Invoke("GetDomainName", new object[0]);
            return ((Identity)(results[0]));
        }

        protected System.IAsyncResult BeginGetDomainName(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDomainName", new object[0], callback, asyncState);
        }

        protected Identity EndGetDomainName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/DiscoverProviders", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity[] DiscoverProviders(string serviceType) {
            object[] results = this.Invoke("DiscoverProviders", new object[] {
                        serviceType});
            return ((Identity[])(results[0]));
        }
        
        protected System.IAsyncResult BeginDiscoverProviders(string serviceType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DiscoverProviders", new object[] {
                        serviceType}, callback, asyncState);
        }
        
        protected Identity[] EndDiscoverProviders(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetDeviceHostNames", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetDeviceHostNames(URI mdi) {
            object[] results = this.Invoke("GetDeviceHostNames", new object[] {
                        mdi});
            return ((string[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetDeviceHostNames(URI mdi, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDeviceHostNames", new object[] {
                        mdi}, callback, asyncState);
        }
        
        protected string[] EndGetDeviceHostNames(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AddRegisteredType", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddRegisteredType(RegisteredTypeDescriptor regTypeDescriptor) {
            object[] results = this.Invoke("AddRegisteredType", new object[] {
                        regTypeDescriptor});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginAddRegisteredType(RegisteredTypeDescriptor regTypeDescriptor, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddRegisteredType", new object[] {
                        regTypeDescriptor}, callback, asyncState);
        }
        
        protected bool EndAddRegisteredType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetRegisteredTypeDescriptor", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RegisteredTypeDescriptor GetRegisteredTypeDescriptor(string registeredType) {
            object[] results = this.Invoke("GetRegisteredTypeDescriptor", new object[] {
                        registeredType});
            return ((RegisteredTypeDescriptor)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetRegisteredTypeDescriptor(string registeredType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRegisteredTypeDescriptor", new object[] {
                        registeredType}, callback, asyncState);
        }
        
        protected RegisteredTypeDescriptor EndGetRegisteredTypeDescriptor(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RegisteredTypeDescriptor)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveRegisteredType", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RemoveRegisteredType(string registeredType) {
            object[] results = this.Invoke("RemoveRegisteredType", new object[] {
                        registeredType});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginRemoveRegisteredType(string registeredType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveRegisteredType", new object[] {
                        registeredType}, callback, asyncState);
        }
        
        protected bool EndRemoveRegisteredType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ModifyRegisteredTypeDescriptor", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ModifyRegisteredTypeDescriptor(string registeredType, RegisteredTypeDescriptor newDescriptor) {
            object[] results = this.Invoke("ModifyRegisteredTypeDescriptor", new object[] {
                        registeredType,
                        newDescriptor});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginModifyRegisteredTypeDescriptor(string registeredType, RegisteredTypeDescriptor newDescriptor, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ModifyRegisteredTypeDescriptor", new object[] {
                        registeredType,
                        newDescriptor}, callback, asyncState);
        }
        
        protected bool EndModifyRegisteredTypeDescriptor(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetRegisteredTypeDescriptors", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RegisteredTypeDescriptor[] GetRegisteredTypeDescriptors() {
            object[] results = this.Invoke("GetRegisteredTypeDescriptors", new object[0]);
            return ((RegisteredTypeDescriptor[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetRegisteredTypeDescriptors(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRegisteredTypeDescriptors", new object[0], callback, asyncState);
        }
        
        protected RegisteredTypeDescriptor[] EndGetRegisteredTypeDescriptors(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RegisteredTypeDescriptor[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetInstalledVersion", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetInstalledVersion() {
            object[] results = this.Invoke("GetInstalledVersion", new object[0]);
            return ((string)(results[0]));
        }

        protected System.IAsyncResult BeginGetInstalledVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetInstalledVersion", new object[0], callback, asyncState);
        }

        protected string EndGetInstalledVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// The GetRegisteredTypeDescriptorTimeStamp method returns the timestamp of when the registered types
        /// were last changed / updated.
        /// </summary>
        /// <returns>A timestamp indicating when the registered type descriptors were last changed / updated.</returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetRegisteredTypeDescriptorTimeStamp", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime GetRegisteredTypeDescriptorTimeStamp() {
            object[] results = this.Invoke("GetRegisteredTypeDescriptorTimeStamp", new object[0]);
            return ((System.DateTime)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetRegisteredTypeDescriptorTimeStamp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRegisteredTypeDescriptorTimeStamp", new object[0], callback, asyncState);
        }
        
        protected System.DateTime EndGetRegisteredTypeDescriptorTimeStamp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.DateTime)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetState", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ServiceState GetState() {
            object[] results = this.Invoke("GetState", new object[0]);
            return ((ServiceState)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetState(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetState", new object[0], callback, asyncState);
        }
        
        protected ServiceState EndGetState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ServiceState)(results[0]));
        }
    }
}
