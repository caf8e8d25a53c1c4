namespace Minerex.MediaFrame.WebApi.Proxy {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Net;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("proxyGen", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Asset.AssetInfo[]))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.MDI_Identity))]
    [System.Web.Services.WebServiceBindingAttribute(Name="AssetWebInterface", Namespace="http://minerex.com/MediaFrame/")]
    public class AssetWebInterface : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AssetWebInterface(string serverName) {
            this.SetUrl(serverName);
            this.Credentials = CredentialCache.DefaultCredentials;
        }

        public void SetUrl(string url) {
            this.Url = "http://" + url + "/MediaFrameWebApi/AssetWebInterface.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/Rename", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Rename(URI oldUri, URI newUri) {
            this.Invoke("Rename", new object[] {
                        oldUri,
                        newUri});
        }
        
        protected System.IAsyncResult BeginRename(URI oldUri, URI newUri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Rename", new object[] {
                        oldUri,
                        newUri}, callback, asyncState);
        }
        
        protected void EndRename(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CanDelete", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CanDelete(URI uri) {
            object[] results = this.Invoke("CanDelete", new object[] {
                        uri});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginCanDelete(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CanDelete", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected bool EndCanDelete(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/Delete", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Delete(URI uri) {
            this.Invoke("Delete", new object[] {
                        uri});
        }
        
        protected System.IAsyncResult BeginDelete(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Delete", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected void EndDelete(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/InitExplore", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Asset.ExploreToken InitExplore(URI uriToExplore, RegisteredType[] registeredTypeFilter, bool recursive) {
            object[] results = this.Invoke("InitExplore", new object[] {
                        uriToExplore,
                        registeredTypeFilter,
                        recursive});
            return ((Minerex.MediaFrame.Asset.ExploreToken)(results[0]));
        }
        
        protected System.IAsyncResult BeginInitExplore(URI uriToExplore, RegisteredType[] registeredTypeFilter, bool recursive, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InitExplore", new object[] {
                        uriToExplore,
                        registeredTypeFilter,
                        recursive}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Asset.ExploreToken EndInitExplore(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Asset.ExploreToken)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ExploreNext", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ExploreNext(Minerex.MediaFrame.Asset.ExploreToken activeExploreToken, uint maxResults, out Minerex.MediaFrame.Asset.AssetInfo[] assetInfos) {
            object[] results = this.Invoke("ExploreNext", new object[] {
                        activeExploreToken,
                        maxResults});
            assetInfos = ((Minerex.MediaFrame.Asset.AssetInfo[])(results[1]));
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginExploreNext(Minerex.MediaFrame.Asset.ExploreToken activeExploreToken, uint maxResults, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ExploreNext", new object[] {
                        activeExploreToken,
                        maxResults}, callback, asyncState);
        }
        
        protected bool EndExploreNext(System.IAsyncResult asyncResult, out Minerex.MediaFrame.Asset.AssetInfo[] assetInfos) {
            object[] results = this.EndInvoke(asyncResult);
            assetInfos = ((Minerex.MediaFrame.Asset.AssetInfo[])(results[1]));
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/EndExplore", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndExplore(Minerex.MediaFrame.Asset.ExploreToken exploreToken) {
            this.Invoke("EndExplore", new object[] {
                        exploreToken});
        }
        
        protected System.IAsyncResult BeginEndExplore(Minerex.MediaFrame.Asset.ExploreToken exploreToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EndExplore", new object[] {
                        exploreToken}, callback, asyncState);
        }
        
        protected void EndEndExplore(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CreateContainer", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI CreateContainer(URI parentUri, string containerName) {
            object[] results = this.Invoke("CreateContainer", new object[] {
                        parentUri,
                        containerName});
            return ((URI)(results[0]));
        }
        
        protected System.IAsyncResult BeginCreateContainer(URI parentURI, string containerName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateContainer", new object[] {
                        parentURI,
                        containerName}, callback, asyncState);
        }
        
        protected URI EndCreateContainer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CanCreateContainer", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CanCreateContainer(URI parentUri) {
            object[] results = this.Invoke("CanCreateContainer", new object[] {
                        parentUri});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginCanCreateContainer(URI parentUri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CanCreateContainer", new object[] {
                        parentUri}, callback, asyncState);
        }
        
        protected bool EndCanCreateContainer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AssetExists", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AssetExists(URI uri) {
            object[] results = this.Invoke("AssetExists", new object[] {
                        uri});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginAssetExists(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AssetExists", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected bool EndAssetExists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AssetsExist", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool[] AssetsExist(URI[] uris) {
            object[] results = this.Invoke("AssetsExist", new object[] {
                        uris});
            return ((bool[])(results[0]));
        }
        
        protected System.IAsyncResult BeginAssetsExist(URI[] uris, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AssetsExist", new object[] {
                        uris}, callback, asyncState);
        }
        
        protected bool[] EndAssetsExist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetProperties", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.PropertyList GetProperties(Token propertyFilterToken, URI uri) {
            object[] results = this.Invoke("GetProperties", new object[] {
                        propertyFilterToken,
                        uri});
            return ((Minerex.MediaFrame.Metadata.PropertyList)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetProperties(Token propertyFilterToken, URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProperties", new object[] {
                        propertyFilterToken,
                        uri}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.PropertyList EndGetProperties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.PropertyList)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/SetProperties", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetProperties(URI uri, Minerex.MediaFrame.Metadata.PropertyList properties) {
            this.Invoke("SetProperties", new object[] {
                        uri,
                        properties});
        }
        
        protected System.IAsyncResult BeginSetProperties(URI uri, Minerex.MediaFrame.Metadata.PropertyList properties, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetProperties", new object[] {
                        uri,
                        properties}, callback, asyncState);
        }
        
        protected void EndSetProperties(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CanCreateObjectInContainer", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CanCreateObjectInContainer(URI containerUri, out string exceptionMessage) {
            object[] results = this.Invoke("CanCreateObjectInContainer", new object[] {
                        containerUri});
            exceptionMessage = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginCanCreateObjectInContainer(URI containerURI, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CanCreateObjectInContainer", new object[] {
                        containerURI}, callback, asyncState);
        }
        
        protected bool EndCanCreateObjectInContainer(System.IAsyncResult asyncResult, out string exceptionMessage) {
            object[] results = this.EndInvoke(asyncResult);
            exceptionMessage = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetAssetProviders", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity[] GetAssetProviders(URI domain) {
            object[] results = this.Invoke("GetAssetProviders", new object[] {
                        domain});
            return ((Identity[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetAssetProviders(URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAssetProviders", new object[] {
                        domain}, callback, asyncState);
        }
        
        protected Identity[] EndGetAssetProviders(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetPropertyDescriptionsByProvider", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Asset.PropertyDescription[] GetPropertyDescriptionsByProvider(URI device) {
            object[] results = this.Invoke("GetPropertyDescriptionsByProvider", new object[] {
                        device});
            return ((Minerex.MediaFrame.Asset.PropertyDescription[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetPropertyDescriptionsByProvider(URI device, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPropertyDescriptionsByProvider", new object[] {
                        device}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Asset.PropertyDescription[] EndGetPropertyDescriptionsByProvider(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Asset.PropertyDescription[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/InitPropertyFilterByProvider", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Token InitPropertyFilterByProvider(URI device) {
            object[] results = this.Invoke("InitPropertyFilterByProvider", new object[] {
                        device});
            return ((Token)(results[0]));
        }
        
        protected System.IAsyncResult BeginInitPropertyFilterByProvider(URI device, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InitPropertyFilterByProvider", new object[] {
                        device}, callback, asyncState);
        }
        
        protected Token EndInitPropertyFilterByProvider(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Token)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/EndPropertyFilterByProvider", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndPropertyFilterByProvider(URI device, Token propertyFilterToken) {
            this.Invoke("EndPropertyFilterByProvider", new object[] {
                        device,
                        propertyFilterToken});
        }
        
        protected System.IAsyncResult BeginEndPropertyFilterByProvider(URI device, Token propertyFilterToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EndPropertyFilterByProvider", new object[] {
                        device,
                        propertyFilterToken}, callback, asyncState);
        }
        
        protected void EndEndPropertyFilterByProvider(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/SetDesiredPropertiesByProvider", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetDesiredPropertiesByProvider(URI device, Token activeToken, Minerex.MediaFrame.Asset.PropertyDescription[] properties) {
            this.Invoke("SetDesiredPropertiesByProvider", new object[] {
                        device,
                        activeToken,
                        properties});
        }
        
        protected System.IAsyncResult BeginSetDesiredPropertiesByProvider(URI device, Token activeToken, Minerex.MediaFrame.Asset.PropertyDescription[] properties, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetDesiredPropertiesByProvider", new object[] {
                        device,
                        activeToken,
                        properties}, callback, asyncState);
        }
        
        protected void EndSetDesiredPropertiesByProvider(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/DeleteAsset", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteAsset(URN urn) {
            this.Invoke("DeleteAsset", new object[] {
                        urn});
        }
        
        protected System.IAsyncResult BeginDeleteAsset(URN urn, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteAsset", new object[] {
                        urn}, callback, asyncState);
        }
        
        protected void EndDeleteAsset(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/DeleteOnlineMaterial", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteOnlineMaterial(URN urn) {
            this.Invoke("DeleteOnlineMaterial", new object[] {
                        urn});
        }
        
        protected System.IAsyncResult BeginDeleteOnlineMaterial(URN urn, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteOnlineMaterial", new object[] {
                        urn}, callback, asyncState);
        }
        
        protected void EndDeleteOnlineMaterial(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/DeleteProxy", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteProxy(URN urn) {
            this.Invoke("DeleteProxy", new object[] {
                        urn});
        }
        
        protected System.IAsyncResult BeginDeleteProxy(URN urn, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteProxy", new object[] {
                        urn}, callback, asyncState);
        }
        
        protected void EndDeleteProxy(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetEditableMediaCapabilities", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetEditableMediaCapabilities(URI mdiUri) {
            object[] results = this.Invoke("GetEditableMediaCapabilities", new object[] {
                        mdiUri});
            return ((int)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetEditableMediaCapabilities(URI mdiUri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetEditableMediaCapabilities", new object[] {
                        mdiUri}, callback, asyncState);
        }
        
        protected int EndGetEditableMediaCapabilities(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/Consolidate", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Consolidate(URI uriAsset, bool bMaintainIdentity) {
            this.Invoke("Consolidate", new object[] {
                        uriAsset,
                        bMaintainIdentity});
        }
        
        protected System.IAsyncResult BeginConsolidate(URI uriAsset, bool bMaintainIdentity, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Consolidate", new object[] {
                        uriAsset,
                        bMaintainIdentity}, callback, asyncState);
        }
        
        protected void EndConsolidate(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CreateReferencingObject", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI CreateReferencingObject(URI uriOriginalAsset, string location, string newName, TemporalSegment MarkedArea, bool bRename) {
            object[] results = this.Invoke("CreateReferencingObject", new object[] {
                        uriOriginalAsset,
                        location,
                        newName,
                        MarkedArea,
                        bRename});
            return ((URI)(results[0]));
        }
        
        protected System.IAsyncResult BeginCreateReferencingObject(URI uriOriginalAsset, string location, string newName, TemporalSegment MarkedArea, bool bRename, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateReferencingObject", new object[] {
                        uriOriginalAsset,
                        location,
                        newName,
                        MarkedArea,
                        bRename}, callback, asyncState);
        }
        
        protected URI EndCreateReferencingObject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/SetMarkIn", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetMarkIn(URI uriAsset, TemporalPoint MarkIn) {
            this.Invoke("SetMarkIn", new object[] {
                        uriAsset,
                        MarkIn});
        }
        
        protected System.IAsyncResult BeginSetMarkIn(URI uriAsset, TemporalPoint MarkIn, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetMarkIn", new object[] {
                        uriAsset,
                        MarkIn}, callback, asyncState);
        }
        
        protected void EndSetMarkIn(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/SetMarkOut", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetMarkOut(URI uriAsset, TemporalPoint MarkOut) {
            this.Invoke("SetMarkOut", new object[] {
                        uriAsset,
                        MarkOut});
        }
        
        protected System.IAsyncResult BeginSetMarkOut(URI uriAsset, TemporalPoint MarkOut, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetMarkOut", new object[] {
                        uriAsset,
                        MarkOut}, callback, asyncState);
        }
        
        protected void EndSetMarkOut(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/SetMarks", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetMarks(URI uriAsset, TemporalSegment MarkedArea) {
            this.Invoke("SetMarks", new object[] {
                        uriAsset,
                        MarkedArea});
        }
        
        protected System.IAsyncResult BeginSetMarks(URI uriAsset, TemporalSegment MarkedArea, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetMarks", new object[] {
                        uriAsset,
                        MarkedArea}, callback, asyncState);
        }
        
        protected void EndSetMarks(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetSharedLocations", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI[] GetSharedLocations(URI domain) {
            object[] results = this.Invoke("GetSharedLocations", new object[] {
                        domain});
            return ((URI[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetSharedLocations(URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSharedLocations", new object[] {
                        domain}, callback, asyncState);
        }
        
        protected URI[] EndGetSharedLocations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetRelatedMaterial", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TemporalURI[] GetRelatedMaterial(URI forUri) {
            object[] results = this.Invoke("GetRelatedMaterial", new object[] {
                        forUri});
            return ((TemporalURI[])(results[0]));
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

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/InvalidIdCharacters", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public char[] InvalidIdCharacters(URI uri) {
            object[] results = this.Invoke("InvalidIdCharacters", new object[] {
                        uri});
            return ((char[])(results[0]));
        }
    }
}
