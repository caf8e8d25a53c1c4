#pragma warning disable 1591

namespace Minerex.MediaFrame.WebApi.Proxy {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("proxyGen", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="ProxyWebInterface", Namespace="http://minerex.com/MediaFrame/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Asset.AssetInfo[]))]
    public class ProxyWebInterface : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="serverName">Instantiate the interface by specifying the server name.</param>
        public ProxyWebInterface(string serverName) {
            SetUrl(serverName);
            this.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }

        /// <summary>
        ///    Sets the Url of the proxy web service on the given server name.
        /// </summary>
        public void SetUrl(string url) {
            this.Url = "http://" + url + "/MediaFrameWebApi/ProxyWebInterface.asmx";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetProxyRootFolderPaths", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetProxyRootFolderPaths()    {
            object[] results = this.Invoke("GetProxyRootFolderPaths", new object[0]);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginGetProxyRootFolderPaths(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProxyRootFolderPaths", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        protected string[] EndGetProxyRootFolderPaths(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CreateProxyFolder", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateProxyFolder(string proxyRootFolder, string suggestedProxyFolderName)    {
            object[] results = this.Invoke("CreateProxyFolder", new object[] {
                proxyRootFolder,
                suggestedProxyFolderName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginCreateProxyFolder(string proxyRootFolder, string suggestedProxyFolderName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateProxyFolder", new object[] {
                        proxyRootFolder,
                        suggestedProxyFolderName}, callback, asyncState);
        }
        
        /// <remarks/>
        protected string EndCreateProxyFolder(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/DeleteProxyFolder", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteProxyFolder(string proxyFolderPath)    {
            this.Invoke("DeleteProxyFolder", new object[] {
                        proxyFolderPath});
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginDeleteProxyFolder(string proxyFolderPath, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteProxyFolder", new object[] {
                        proxyFolderPath}, callback, asyncState);
        }
        
        /// <remarks/>
        protected void EndDeleteProxyFolder(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ScheduleProxyObjectGeneration", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ScheduleProxyObjectGeneration(URI uriSource)
        {
            this.Invoke("ScheduleProxyObjectGeneration", new object[] {
                        uriSource});
        }

        /// <remarks/>
        protected System.IAsyncResult BeginScheduleProxyObjectGeneration(URI uriSource, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ScheduleProxyObjectGeneration", new object[] {
                        uriSource}, callback, asyncState);
        }

        /// <remarks/>
        protected void EndScheduleProxyObjectGeneration(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ScheduleMultipleProxyObjectGeneration", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ScheduleMultipleProxyObjectGeneration(URI[] uriList)
        {
            this.Invoke("ScheduleMultipleProxyObjectGeneration", new object[] {
                        uriList});
        }

        /// <remarks/>
        protected System.IAsyncResult BeginScheduleMultipleProxyObjectGeneration(URI[] uriList, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ScheduleMultipleProxyObjectGeneration", new object[] {
                        uriList}, callback, asyncState);
        }
        
        /// <remarks/>
        protected void EndScheduleMultipleProxyObjectGeneration(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ScheduleImageGeneration", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI ScheduleImageGeneration(URI uriSource, int iFrameNumber) {
            object[] results = this.Invoke("ScheduleImageGeneration", new object[] {
                        uriSource,
                        iFrameNumber});
            return ((URI)(results[0]));
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginScheduleImageGeneration(URI uriSource, int iFrameNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ScheduleImageGeneration", new object[] {
                        uriSource,
                        iFrameNumber}, callback, asyncState);
        }
        
        /// <remarks/>
        protected URI EndScheduleImageGeneration(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetUriForNewProxyObject", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUriForNewProxyObject(string proxyFolderPath, RegisteredType newProxyObjectType) {
            object[] results = this.Invoke("GetUriForNewProxyObject", new object[] {
                        proxyFolderPath,
                        newProxyObjectType});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginGetUriForNewProxyObject(string proxyFolderPath, RegisteredType newProxyObjectType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUriForNewProxyObject", new object[] {
                        proxyFolderPath,
                        newProxyObjectType}, callback, asyncState);
        }
        
        /// <remarks/>
        protected string EndGetUriForNewProxyObject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/DeleteProxyObject", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteProxyObject(URI uriProxyObject) {
            this.Invoke("DeleteProxyObject", new object[] {
                        uriProxyObject});
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginDeleteProxyObject(URI uriProxyObject, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteProxyObject", new object[] {
                        uriProxyObject}, callback, asyncState);
        }
        
        /// <remarks/>
        protected void EndDeleteProxyObject(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ImportProxyVideo", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI ImportProxyVideo(string proxyFilePath, RegisteredType proxyType, string timecodeFilePath) {
            object[] results = this.Invoke("ImportProxyVideo", new object[] {
                        proxyFilePath,
                        proxyType,
                        timecodeFilePath});
            return ((URI)(results[0]));
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginImportProxyVideo(string proxyFilePath, RegisteredType proxyType, string timecodeFilePath, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ImportProxyVideo", new object[] {
                        proxyFilePath,
                        proxyType,
                        timecodeFilePath}, callback, asyncState);
        }
        
        /// <remarks/>
        protected URI EndImportProxyVideo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ImportStoryboard", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI ImportStoryboard(string storyboard, URI asset) {
            object[] results = this.Invoke("ImportStoryboard", new object[] {
                        storyboard,
                        asset});
            return ((URI)(results[0]));
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginImportStoryboard(string storyboard, URI asset, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ImportStoryboard", new object[] {
                        storyboard,
                        asset}, callback, asyncState);
        }
        
        /// <remarks/>
        protected URI EndImportStoryboard(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ImportImage", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ImportImage([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] image, int length, URI asset, RegisteredType imageType) {
            object[] results = this.Invoke("ImportImage", new object[] {
                        image,
                        length,
                        asset,
                        imageType});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginImportImage(byte[] image, int length, URI asset, RegisteredType imageType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ImportImage", new object[] {
                        image,
                        length,
                        asset,
                        imageType}, callback, asyncState);
        }
        
        /// <remarks/>
        protected string EndImportImage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/StoryboardExists", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool StoryboardExists(URI uriStoryboard) {
            object[] results = this.Invoke("StoryboardExists", new object[] {
                        uriStoryboard});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginStoryboardExists(URI uriStoryboard, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StoryboardExists", new object[] {
                        uriStoryboard}, callback, asyncState);
        }
        
        /// <remarks/>
        protected bool EndStoryboardExists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CreateStoryboard", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateStoryboard(URI uriStoryboard) {
            this.Invoke("CreateStoryboard", new object[] {
                        uriStoryboard});
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginCreateStoryboard(URI uriStoryboard, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateStoryboard", new object[] {
                        uriStoryboard}, callback, asyncState);
        }
        
        /// <remarks/>
        protected void EndCreateStoryboard(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AddImageToStoryboard", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddImageToStoryboard(URI uriStoryboard, string strImagePath, int iFrameNumber, string tTimecode, 
                bool userMode) {
            this.Invoke("AddImageToStoryboard", new object[] {
                        uriStoryboard,
                        strImagePath,
                        iFrameNumber,
                        tTimecode,
                        userMode});
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginAddImageToStoryboard(URI uriStoryboard, string strImagePath, int iFrameNumber, 
                string tTimecode, bool userMode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddImageToStoryboard", new object[] {
                        uriStoryboard,
                        strImagePath,
                        iFrameNumber,
                        tTimecode,
                        userMode}, callback, asyncState);
        }
        
        /// <remarks/>
        protected void EndAddImageToStoryboard(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveImageFromStoryboard", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveImageFromStoryboard(URI uriStoryboard, int iFrameNumber) {
            this.Invoke("RemoveImageFromStoryboard", new object[] {
                        uriStoryboard,
                        iFrameNumber});
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginRemoveImageFromStoryboard(URI uriStoryboard, int iFrameNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveImageFromStoryboard", new object[] {
                        uriStoryboard,
                        iFrameNumber}, callback, asyncState);
        }
        
        /// <remarks/>
        protected void EndRemoveImageFromStoryboard(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ConsolidateStoryboard", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ConsolidateStoryboard(URI uriStoryboard, int intervalInSeconds) {
            this.Invoke("ConsolidateStoryboard", new object[] {
                        uriStoryboard,
                        intervalInSeconds});
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginConsolidateStoryboard(URI uriStoryboard, int intervalInSeconds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ConsolidateStoryboard", new object[] {
                        uriStoryboard,
                        intervalInSeconds}, callback, asyncState);
        }
        
        /// <remarks/>
        protected void EndConsolidateStoryboard(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetState", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ServiceState GetState() {
            object[] results = this.Invoke("GetState", new object[0]);
            return ((ServiceState)(results[0]));
        }
        
        /// <remarks/>
        protected System.IAsyncResult BeginGetState(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetState", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        protected ServiceState EndGetState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ServiceState)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RevertStoryboard", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RevertStoryboard(URI uriStoryboard) {
            this.Invoke("RevertStoryboard", new object[] {
                        uriStoryboard});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetProxyTranscodeSources", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI[] GetProxyTranscodeSources(URI domain) {
            object[] results = this.Invoke("GetProxyTranscodeSources", new object[] {
                        domain});
            return ((URI[])(results[0]));
        }
    }
}

#pragma warning restore 1591
