namespace Minerex.MediaFrame.WebApi.Proxy {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("proxyGen", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ResolverWebInterface", Namespace="http://minerex.com/MediaFrame/")]
    [XmlInclude(typeof(Minerex.MediaFrame.Asset.AssetInfo[]))]
    public class ResolverWebInterface : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public ResolverWebInterface(string serverName) {
            this.SetUrl(serverName);
            this.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }
        
        public void SetUrl(string url) {
            this.Url = "http://" + url + "/MediaFrameWebApi/ResolverWebInterface.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/NewUrn", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URN NewUrn() {
            object[] results = this.Invoke("NewUrn", new object[0]);
            return ((URN)(results[0]));
        }
        
        protected System.IAsyncResult BeginNewUrn(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("NewUrn", new object[0], callback, asyncState);
        }
        
        protected URN EndNewUrn(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URN)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CreateUrn", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URN CreateUrn(URI uri, TemporalSegment uriSegment) {
            object[] results = this.Invoke("CreateUrn", new object[] {
                        uri,
                        uriSegment});
            return ((URN)(results[0]));
        }
        
        protected System.IAsyncResult BeginCreateUrn(URI uri, TemporalSegment uriSegment, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateUrn", new object[] {
                        uri,
                        uriSegment}, callback, asyncState);
        }
        
        protected URN EndCreateUrn(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URN)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AssociateUriToUri", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URN[] AssociateUriToUri(URI existingURI, URI newURI, bool includeExistingTemporalSegment) {
            object[] results = this.Invoke("AssociateUriToUri", new object[] {
                        existingURI,
                        newURI,
                        includeExistingTemporalSegment});
            return ((URN[])(results[0]));
        }
        
        protected System.IAsyncResult BeginAssociateUriToUri(URI existingURI, URI newURI, bool includeExistingTemporalSegment, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AssociateUriToUri", new object[] {
                        existingURI,
                        newURI,
                        includeExistingTemporalSegment}, callback, asyncState);
        }
        
        protected URN[] EndAssociateUriToUri(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URN[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/Associate", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URN[] Associate(URI existingURI, URI newURI, TemporalSpan absoluteStartOffsetOfNewURI, TemporalSpan materialOffsetOfNewURI, TemporalSpan durationOfNewAsset) {
            object[] results = this.Invoke("Associate", new object[] {
                        existingURI,
                        newURI,
                        absoluteStartOffsetOfNewURI,
                        materialOffsetOfNewURI,
                        durationOfNewAsset});
            return ((URN[])(results[0]));
        }
        
        protected System.IAsyncResult BeginAssociate(URI existingURI, URI newURI, TemporalSpan absoluteStartOffsetOfNewURI, TemporalSpan materialOffsetOfNewURI, TemporalSpan durationOfNewAsset, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Associate", new object[] {
                        existingURI,
                        newURI,
                        absoluteStartOffsetOfNewURI,
                        materialOffsetOfNewURI,
                        durationOfNewAsset}, callback, asyncState);
        }
        
        protected URN[] EndAssociate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URN[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AssociateUrnToUri", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AssociateUrnToUri(URN urn, URI uri, TemporalSegment uriSegment) {
            this.Invoke("AssociateUrnToUri", new object[] {
                        urn,
                        uri,
                        uriSegment});
        }
        
        protected System.IAsyncResult BeginAssociateUrnToUri(URN urn, URI uri, TemporalSegment uriSegment, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AssociateUrnToUri", new object[] {
                        urn,
                        uri,
                        uriSegment}, callback, asyncState);
        }
        
        protected void EndAssociateUrnToUri(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/DisassociateUri", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DisassociateUri(URN urn, URI uri) {
            this.Invoke("DisassociateUri", new object[] {
                        urn,
                        uri});
        }
        
        protected System.IAsyncResult BeginDisassociateUri(URN urn, URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DisassociateUri", new object[] {
                        urn,
                        uri}, callback, asyncState);
        }
        
        protected void EndDisassociateUri(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/DisassociateAllUris", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DisassociateAllUris(URN urn) {
            this.Invoke("DisassociateAllUris", new object[] {
                        urn});
        }
        
        protected System.IAsyncResult BeginDisassociateAllUris(URN urn, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DisassociateAllUris", new object[] {
                        urn}, callback, asyncState);
        }
        
        protected void EndDisassociateAllUris(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/Remove", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Remove(URI uri) {
            this.Invoke("Remove", new object[] {
                        uri});
        }
        
        protected System.IAsyncResult BeginRemove(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Remove", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected void EndRemove(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RenameUri", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RenameUri(URI oldUri, URI newUri) {
            this.Invoke("RenameUri", new object[] {
                        oldUri,
                        newUri});
        }
        
        protected System.IAsyncResult BeginRenameUri(URI oldUri, URI newUri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RenameUri", new object[] {
                        oldUri,
                        newUri}, callback, asyncState);
        }
        
        protected void EndRenameUri(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetUrnListFromUri", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URN[] GetUrnListFromUri(URI uri) {
            object[] results = this.Invoke("GetUrnListFromUri", new object[] {
                        uri});
            return ((URN[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetUrnListFromUri(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUrnListFromUri", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected URN[] EndGetUrnListFromUri(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URN[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetUriListFromUrn", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI[] GetUriListFromUrn(URN urn, URI domain) {
            object[] results = this.Invoke("GetUriListFromUrn", new object[] {
                        urn,
                        domain});
            return ((URI[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetUriListFromUrn(URN urn, URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUriListFromUrn", new object[] {
                        urn,
                        domain}, callback, asyncState);
        }
        
        protected URI[] EndGetUriListFromUrn(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetUriListsFromUrns", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: XmlArrayItemAttribute("ArrayOfURI")]
        [return: XmlArrayItemAttribute(NestingLevel=1)]
        public URI[][] GetUriListsFromUrns(URN[] urnArray) {
            object[] results = this.Invoke("GetUriListsFromUrns", new object[] {
                        urnArray});
            return ((URI[][])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetUriListsFromUrns(URN[] urnArray, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUriListsFromUrns", new object[] {
                        urnArray}, callback, asyncState);
        }
        
        protected URI[][] EndGetUriListsFromUrns(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI[][])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetUriListFromUri", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI[] GetUriListFromUri(URI uri) {
            object[] results = this.Invoke("GetUriListFromUri", new object[] {
                        uri});
            return ((URI[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetUriListFromUri(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUriListFromUri", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected URI[] EndGetUriListFromUri(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetUriListByType", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI[] GetUriListByType(URN urn, RegisteredType registeredType, URI domain) {
            object[] results = this.Invoke("GetUriListByType", new object[] {
                        urn,
                        registeredType,
                        domain});
            return ((URI[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetUriListByType(URN urn, RegisteredType registeredType, URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUriListByType", new object[] {
                        urn,
                        registeredType,
                        domain}, callback, asyncState);
        }
        
        protected URI[] EndGetUriListByType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTemporalUriListFromUrn", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TemporalURI[] GetTemporalUriListFromUrn(URN urn, URI domain) {
            object[] results = this.Invoke("GetTemporalUriListFromUrn", new object[] {
                        urn,
                        domain});
            return ((TemporalURI[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetTemporalUriListFromUrn(URN urn, URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTemporalUriListFromUrn", new object[] {
                        urn,
                        domain}, callback, asyncState);
        }
        
        protected TemporalURI[] EndGetTemporalUriListFromUrn(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TemporalURI[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTemporalUriListFromUrnList", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: XmlArrayItemAttribute("ArrayOfTemporalURI")]
        [return: XmlArrayItemAttribute(NestingLevel=1)]
        public TemporalURI[][] GetTemporalUriListFromUrnList(URN[] urnArray) {
            object[] results = this.Invoke("GetTemporalUriListFromUrnList", new object[] {
                        urnArray});
            return ((TemporalURI[][])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetTemporalUriListFromUrnList(URN[] urnArray, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTemporalUriListFromUrnList", new object[] {
                        urnArray}, callback, asyncState);
        }
        
        protected TemporalURI[][] EndGetTemporalUriListFromUrnList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TemporalURI[][])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTemporalUrisByType", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TemporalURI[] GetTemporalUrisByType(URN urn, RegisteredType registeredType, URI domain) {
            object[] results = this.Invoke("GetTemporalUrisByType", new object[] {
                        urn,
                        registeredType,
                        domain});
            return ((TemporalURI[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetTemporalUrisByType(URN urn, RegisteredType registeredType, URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTemporalUrisByType", new object[] {
                        urn,
                        registeredType,
                        domain}, callback, asyncState);
        }
        
        protected TemporalURI[] EndGetTemporalUrisByType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TemporalURI[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTemporalSegment", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TemporalSegment GetTemporalSegment(URI uri) {
            object[] results = this.Invoke("GetTemporalSegment", new object[] {
                        uri});
            return ((TemporalSegment)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetTemporalSegment(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTemporalSegment", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected TemporalSegment EndGetTemporalSegment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TemporalSegment)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateTemporalSegment", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateTemporalSegment(URI uri, TemporalSegment segment) {
            this.Invoke("UpdateTemporalSegment", new object[] {
                        uri,
                        segment});
        }
        
        protected System.IAsyncResult BeginUpdateTemporalSegment(URI uri, TemporalSegment segment, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateTemporalSegment", new object[] {
                        uri,
                        segment}, callback, asyncState);
        }
        
        protected void EndUpdateTemporalSegment(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateAbsoluteStart", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateAbsoluteStart(URI uri, TemporalPoint start) {
            this.Invoke("UpdateAbsoluteStart", new object[] {
                        uri,
                        start});
        }
        
        protected System.IAsyncResult BeginUpdateAbsoluteStart(URI uri, TemporalPoint start, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateAbsoluteStart", new object[] {
                        uri,
                        start}, callback, asyncState);
        }
        
        protected void EndUpdateAbsoluteStart(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateMaterialOffset", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateMaterialOffset(URI uri, TemporalSpan offset) {
            this.Invoke("UpdateMaterialOffset", new object[] {
                        uri,
                        offset});
        }
        
        protected System.IAsyncResult BeginUpdateMaterialOffset(URI uri, TemporalSpan offset, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateMaterialOffset", new object[] {
                        uri,
                        offset}, callback, asyncState);
        }
        
        protected void EndUpdateMaterialOffset(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateMaterialDuration", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateMaterialDuration(URI uri, TemporalSpan duration) {
            this.Invoke("UpdateMaterialDuration", new object[] {
                        uri,
                        duration});
        }
        
        protected System.IAsyncResult BeginUpdateMaterialDuration(URI uri, TemporalSpan duration, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateMaterialDuration", new object[] {
                        uri,
                        duration}, callback, asyncState);
        }
        
        protected void EndUpdateMaterialDuration(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateMaterialOffsetAndDuration", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateMaterialOffsetAndDuration(URI uri, TemporalSpan offset, TemporalSpan duration) {
            this.Invoke("UpdateMaterialOffsetAndDuration", new object[] {
                        uri,
                        offset,
                        duration});
        }
        
        protected System.IAsyncResult BeginUpdateMaterialOffsetAndDuration(URI uri, TemporalSpan offset, TemporalSpan duration, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateMaterialOffsetAndDuration", new object[] {
                        uri,
                        offset,
                        duration}, callback, asyncState);
        }
        
        protected void EndUpdateMaterialOffsetAndDuration(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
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

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTemporalUrisFromUriByType", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TemporalURI[] GetTemporalUrisFromUriByType(URI uri, RegisteredType type, URI domain) {
            object[] results = this.Invoke("GetTemporalUrisFromUriByType", new object[] {
                        uri,
                        type,
                        domain});
            return ((TemporalURI[])(results[0]));
        }
    }
}
