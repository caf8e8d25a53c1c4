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
    [System.Web.Services.WebServiceBindingAttribute(Name="MetadataWebInterface", Namespace="http://minerex.com/MediaFrame/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Asset.AssetInfo[]))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Metadata.SearchCriteria))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.MDI_Identity))]
    public class MetadataWebInterface : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public MetadataWebInterface(string serverName) {

            SetUrl(serverName);
            this.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }

        public void SetUrl(string url)
        {

            this.Url = "http://" + url + "/MediaFrameWebApi/MetadataWebInterface.asmx";
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/Create", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI Create(URN urn) {
            object[] results = this.Invoke("Create", new object[] {
                        urn});
            return ((URI)(results[0]));
        }
        
        protected System.IAsyncResult BeginCreate(URN urn, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Create", new object[] {
                        urn}, callback, asyncState);
        }
        
        protected URI EndCreate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/Delete", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Delete(URI uri) {
            this.Invoke("Delete", new object[] {
                        uri});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AddField", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddField(string fieldName, Minerex.MediaFrame.Metadata.MetadataFieldType fieldType) {
            this.Invoke("AddField", new object[] {
                        fieldName,
                        fieldType});
        }
        
        protected System.IAsyncResult BeginAddField(string fieldName, Minerex.MediaFrame.Metadata.MetadataFieldType fieldType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddField", new object[] {
                        fieldName,
                        fieldType}, callback, asyncState);
        }
        
        protected void EndAddField(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RenameField", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RenameField(string oldFieldName, string newFieldName) {
            this.Invoke("RenameField", new object[] {
                        oldFieldName,
                        newFieldName});
        }
        
        protected System.IAsyncResult BeginRenameField(string oldFieldName, string newFieldName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RenameField", new object[] {
                        oldFieldName,
                        newFieldName}, callback, asyncState);
        }
        
        protected void EndRenameField(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveField", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveField(string fieldName) {
            this.Invoke("RemoveField", new object[] {
                        fieldName});
        }
        
        protected System.IAsyncResult BeginRemoveField(string fieldName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveField", new object[] {
                        fieldName}, callback, asyncState);
        }
        
        protected void EndRemoveField(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AddFieldOption", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddFieldOption(string fieldName, object option) {
            this.Invoke("AddFieldOption", new object[] {
                        fieldName,
                        option});
        }
        
        protected System.IAsyncResult BeginAddFieldOption(string fieldName, object option, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddFieldOption", new object[] {
                        fieldName,
                        option}, callback, asyncState);
        }
        
        protected void EndAddFieldOption(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveFieldOption", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveFieldOption(string fieldName, object option) {
            this.Invoke("RemoveFieldOption", new object[] {
                        fieldName,
                        option});
        }
        
        protected System.IAsyncResult BeginRemoveFieldOption(string fieldName, object option, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveFieldOption", new object[] {
                        fieldName,
                        option}, callback, asyncState);
        }
        
        protected void EndRemoveFieldOption(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveAllFieldOptions", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveAllFieldOptions(string fieldName) {
            this.Invoke("RemoveAllFieldOptions", new object[] {
                        fieldName});
        }
        
        protected System.IAsyncResult BeginRemoveAllFieldOptions(string fieldName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveAllFieldOptions", new object[] {
                        fieldName}, callback, asyncState);
        }
        
        protected void EndRemoveAllFieldOptions(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetFieldDescriptions", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.FieldDescription[] GetFieldDescriptions(URI domain, Minerex.MediaFrame.Metadata.MetadataFieldProperties properties) {
            object[] results = this.Invoke("GetFieldDescriptions", new object[] {
                        domain,
                        properties});
            return ((Minerex.MediaFrame.Metadata.FieldDescription[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetFieldDescriptions(URI domain, Minerex.MediaFrame.Metadata.MetadataFieldProperties properties, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFieldDescriptions", new object[] {
                        domain,
                        properties}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.FieldDescription[] EndGetFieldDescriptions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.FieldDescription[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetAllFieldDescriptions", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.FieldDescription[] GetAllFieldDescriptions(URI domain) {
            object[] results = this.Invoke("GetAllFieldDescriptions", new object[] {
                        domain});
            return ((Minerex.MediaFrame.Metadata.FieldDescription[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetAllFieldDescriptions(URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllFieldDescriptions", new object[] {
                        domain}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.FieldDescription[] EndGetAllFieldDescriptions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.FieldDescription[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetFieldOptions", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.FieldOption[] GetFieldOptions(string fieldName) {
            object[] results = this.Invoke("GetFieldOptions", new object[] {
                        fieldName});
            return ((Minerex.MediaFrame.Metadata.FieldOption[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetFieldOptions(string fieldName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFieldOptions", new object[] {
                        fieldName}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.FieldOption[] EndGetFieldOptions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.FieldOption[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/Find", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.MetadataEntry[] Find(Minerex.MediaFrame.Metadata.SearchCriteria searchCriteria, URI domain) {
            object[] results = this.Invoke("Find", new object[] {
                        searchCriteria,
                        domain});
            return ((Minerex.MediaFrame.Metadata.MetadataEntry[])(results[0]));
        }
        
        protected System.IAsyncResult BeginFind(Minerex.MediaFrame.Metadata.SearchCriteria searchCriteria, URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Find", new object[] {
                        searchCriteria,
                        domain}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.MetadataEntry[] EndFind(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.MetadataEntry[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/FindAssets", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.LogicalAsset[] FindAssets(Minerex.MediaFrame.Metadata.SearchCriteria searchCriteria, URI domain) {
            object[] results = this.Invoke("FindAssets", new object[] {
                        searchCriteria,
                        domain});
            return ((Minerex.MediaFrame.Metadata.LogicalAsset[])(results[0]));
        }
        
        protected System.IAsyncResult BeginFindAssets(Minerex.MediaFrame.Metadata.SearchCriteria searchCriteria, URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FindAssets", new object[] {
                        searchCriteria,
                        domain}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.LogicalAsset[] EndFindAssets(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.LogicalAsset[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetUriListOfExpiredAssets", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI[] GetUriListOfExpiredAssets(System.DateTime expirationDate) {
            object[] results = this.Invoke("GetUriListOfExpiredAssets", new object[] {
                        expirationDate});
            return ((URI[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetUriListOfExpiredAssets(System.DateTime expirationDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUriListOfExpiredAssets", new object[] {
                        expirationDate}, callback, asyncState);
        }
        
        protected URI[] EndGetUriListOfExpiredAssets(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetMetadata", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.MetadataEntry GetMetadata(URI uri) {
            object[] results = this.Invoke("GetMetadata", new object[] {
                        uri});
            return ((Minerex.MediaFrame.Metadata.MetadataEntry)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetMetadata(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMetadata", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.MetadataEntry EndGetMetadata(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.MetadataEntry)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetAsset", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.LogicalAsset GetAsset(URI uri) {
            object[] results = this.Invoke("GetAsset", new object[] {
                        uri});
            return ((Minerex.MediaFrame.Metadata.LogicalAsset)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetAsset(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAsset", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.LogicalAsset EndGetAsset(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.LogicalAsset)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateMetadata", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateMetadata(Minerex.MediaFrame.Metadata.MetadataEntry entry) {
            this.Invoke("UpdateMetadata", new object[] {
                        entry});
        }
        
        protected System.IAsyncResult BeginUpdateMetadata(Minerex.MediaFrame.Metadata.MetadataEntry entry, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateMetadata", new object[] {
                        entry}, callback, asyncState);
        }
        
        protected void EndUpdateMetadata(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetFields", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.PropertyList GetFields(URI uri) {
            object[] results = this.Invoke("GetFields", new object[] {
                        uri});
            return ((Minerex.MediaFrame.Metadata.PropertyList)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetFields(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFields", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.PropertyList EndGetFields(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.PropertyList)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetFieldsForUris", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("PropertyList")]
        public Minerex.MediaFrame.Metadata.PropertyList[] GetFieldsForUris(URI[] uriList) {
            object[] results = this.Invoke("GetFieldsForUris", new object[] {
                        uriList});
            return ((Minerex.MediaFrame.Metadata.PropertyList[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetFieldsForUris(URI[] uriList, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFieldsForUris", new object[] {
                        uriList}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.PropertyList[] EndGetFieldsForUris(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.PropertyList[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetFieldValue", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public object GetFieldValue(URI uri, Minerex.MediaFrame.Metadata.FieldDescription field) {
            object[] results = this.Invoke("GetFieldValue", new object[] {
                        uri,
                        field});
            return ((object)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetFieldValue(URI uri, Minerex.MediaFrame.Metadata.FieldDescription field, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFieldValue", new object[] {
                        uri,
                        field}, callback, asyncState);
        }
        
        protected object EndGetFieldValue(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetFieldValues", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public object[] GetFieldValues(URI[] uriList, Minerex.MediaFrame.Metadata.FieldDescription field) {
            object[] results = this.Invoke("GetFieldValues", new object[] {
                        uriList,
                        field});
            return ((object[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetFieldValues(URI[] uriList, Minerex.MediaFrame.Metadata.FieldDescription field, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFieldValues", new object[] {
                        uriList,
                        field}, callback, asyncState);
        }
        
        protected object[] EndGetFieldValues(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateFieldValue", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateFieldValue(URI uri, string fieldName, object fieldValue) {
            this.Invoke("UpdateFieldValue", new object[] {
                        uri,
                        fieldName,
                        fieldValue});
        }
        
        protected System.IAsyncResult BeginUpdateFieldValue(URI uri, string fieldName, object fieldValue, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateFieldValue", new object[] {
                        uri,
                        fieldName,
                        fieldValue}, callback, asyncState);
        }
        
        protected void EndUpdateFieldValue(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetKeywords", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.Keyword[] GetKeywords(URI uri) {
            object[] results = this.Invoke("GetKeywords", new object[] {
                        uri});
            return ((Minerex.MediaFrame.Metadata.Keyword[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetKeywords(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetKeywords", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.Keyword[] EndGetKeywords(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.Keyword[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetKeywordsForUris", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfKeyword")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        public Minerex.MediaFrame.Metadata.Keyword[][] GetKeywordsForUris(URI[] uriList) {
            object[] results = this.Invoke("GetKeywordsForUris", new object[] {
                        uriList});
            return ((Minerex.MediaFrame.Metadata.Keyword[][])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetKeywordsForUris(URI[] uriList, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetKeywordsForUris", new object[] {
                        uriList}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.Keyword[][] EndGetKeywordsForUris(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.Keyword[][])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AddKeyword", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid AddKeyword(URI uri, Minerex.MediaFrame.Metadata.Keyword keyword) {
            object[] results = this.Invoke("AddKeyword", new object[] {
                        uri,
                        keyword});
            return ((System.Guid)(results[0]));
        }
        
        protected System.IAsyncResult BeginAddKeyword(URI uri, Minerex.MediaFrame.Metadata.Keyword keyword, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddKeyword", new object[] {
                        uri,
                        keyword}, callback, asyncState);
        }
        
        protected System.Guid EndAddKeyword(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ModifyKeyword", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ModifyKeyword(System.Guid keywordId, Minerex.MediaFrame.Metadata.Keyword keyword) {
            this.Invoke("ModifyKeyword", new object[] {
                        keywordId,
                        keyword});
        }
        
        protected System.IAsyncResult BeginModifyKeyword(System.Guid keywordId, Minerex.MediaFrame.Metadata.Keyword keyword, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ModifyKeyword", new object[] {
                        keywordId,
                        keyword}, callback, asyncState);
        }
        
        protected void EndModifyKeyword(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveKeyword", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveKeyword(System.Guid keywordID) {
            this.Invoke("RemoveKeyword", new object[] {
                        keywordID});
        }
        
        protected System.IAsyncResult BeginRemoveKeyword(System.Guid keywordID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveKeyword", new object[] {
                        keywordID}, callback, asyncState);
        }
        
        protected void EndRemoveKeyword(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveAllKeywords", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveAllKeywords(URI uri) {
            this.Invoke("RemoveAllKeywords", new object[] {
                        uri});
        }
        
        protected System.IAsyncResult BeginRemoveAllKeywords(URI uri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveAllKeywords", new object[] {
                        uri}, callback, asyncState);
        }
        
        protected void EndRemoveAllKeywords(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RegisterForeignMetadataSchema", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RegisterForeignMetadataSchema(RegisteredType regTypeForeignMetadata, string foreignMetadataSchemaXSD, bool bCreateStore) {
            object[] results = this.Invoke("RegisterForeignMetadataSchema", new object[] {
                        regTypeForeignMetadata,
                        foreignMetadataSchemaXSD,
                        bCreateStore});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginRegisterForeignMetadataSchema(RegisteredType regTypeForeignMetadata, string foreignMetadataSchemaXSD, bool bCreateStore, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RegisterForeignMetadataSchema", new object[] {
                        regTypeForeignMetadata,
                        foreignMetadataSchemaXSD,
                        bCreateStore}, callback, asyncState);
        }
        
        protected bool EndRegisterForeignMetadataSchema(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UnregisterForeignMetadataSchema", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UnregisterForeignMetadataSchema(RegisteredType regTypeForeignMetadata) {
            object[] results = this.Invoke("UnregisterForeignMetadataSchema", new object[] {
                        regTypeForeignMetadata});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginUnregisterForeignMetadataSchema(RegisteredType regTypeForeignMetadata, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UnregisterForeignMetadataSchema", new object[] {
                        regTypeForeignMetadata}, callback, asyncState);
        }
        
        protected bool EndUnregisterForeignMetadataSchema(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/DeleteAllForeignMetadataRecords", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteAllForeignMetadataRecords(RegisteredType regTypeForeignMetadata) {
            this.Invoke("DeleteAllForeignMetadataRecords", new object[] {
                        regTypeForeignMetadata});
        }
        
        protected System.IAsyncResult BeginDeleteAllForeignMetadataRecords(RegisteredType regTypeForeignMetadata, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteAllForeignMetadataRecords", new object[] {
                        regTypeForeignMetadata}, callback, asyncState);
        }
        
        protected void EndDeleteAllForeignMetadataRecords(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetQueryProviders", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity[] GetQueryProviders(URI domain) {
            object[] results = this.Invoke("GetQueryProviders", new object[] {
                        domain});
            return ((Identity[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetQueryProviders(URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetQueryProviders", new object[] {
                        domain}, callback, asyncState);
        }
        
        protected Identity[] EndGetQueryProviders(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetSearchablePropertyDescriptions", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Asset.PropertyDescription[] GetSearchablePropertyDescriptions(URI queryProvider) {
            object[] results = this.Invoke("GetSearchablePropertyDescriptions", new object[] {
                        queryProvider});
            return ((Minerex.MediaFrame.Asset.PropertyDescription[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetSearchablePropertyDescriptions(URI queryProvider, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSearchablePropertyDescriptions", new object[] {
                        queryProvider}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Asset.PropertyDescription[] EndGetSearchablePropertyDescriptions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Asset.PropertyDescription[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/InitFindMdiMetadata", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Token InitFindMdiMetadata(URI queryProvider, Minerex.MediaFrame.Metadata.SearchCriteriaBase searchCriteria, Minerex.MediaFrame.Asset.PropertyDescription[] propertiesToReturn, int nMaxItemsPerPart) {
            object[] results = this.Invoke("InitFindMdiMetadata", new object[] {
                        queryProvider,
                        searchCriteria,
                        propertiesToReturn,
                        nMaxItemsPerPart});
            return ((Token)(results[0]));
        }
        
        protected System.IAsyncResult BeginInitFindMdiMetadata(URI queryProvider, Minerex.MediaFrame.Metadata.SearchCriteriaBase searchCriteria, Minerex.MediaFrame.Asset.PropertyDescription[] propertiesToReturn, int nMaxItemsPerPart, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InitFindMdiMetadata", new object[] {
                        queryProvider,
                        searchCriteria,
                        propertiesToReturn,
                        nMaxItemsPerPart}, callback, asyncState);
        }
        
        protected Token EndInitFindMdiMetadata(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Token)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/FindMdiMetadataNext", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Asset.AssetInfo[] FindMdiMetadataNext(Token token, out bool more) {
            object[] results = this.Invoke("FindMdiMetadataNext", new object[] {
                        token});
            more = ((bool)(results[1]));
            return ((Minerex.MediaFrame.Asset.AssetInfo[])(results[0]));
        }
        
        protected System.IAsyncResult BeginFindMdiMetadataNext(Token token, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FindMdiMetadataNext", new object[] {
                        token}, callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Asset.AssetInfo[] EndFindMdiMetadataNext(System.IAsyncResult asyncResult, out bool more) {
            object[] results = this.EndInvoke(asyncResult);
            more = ((bool)(results[1]));
            return ((Minerex.MediaFrame.Asset.AssetInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/EndFindMdiMetadata", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndFindMdiMetadata(Token t) {
            this.Invoke("EndFindMdiMetadata", new object[] {
                        t});
        }
        
        protected System.IAsyncResult BeginEndFindMdiMetadata(Token t, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EndFindMdiMetadata", new object[] {
                        t}, callback, asyncState);
        }
        
        protected void EndEndFindMdiMetadata(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ImportMetadata", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI ImportMetadata(URI uriMetadata, RegisteredType regTypeSourceData, string xmlSourceData) {
            object[] results = this.Invoke("ImportMetadata", new object[] {
                        uriMetadata,
                        regTypeSourceData,
                        xmlSourceData});
            return ((URI)(results[0]));
        }
        
        protected System.IAsyncResult BeginImportMetadata(URI uriMetadata, RegisteredType regTypeSourceData, string xmlSourceData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ImportMetadata", new object[] {
                        uriMetadata,
                        regTypeSourceData,
                        xmlSourceData}, callback, asyncState);
        }
        
        protected URI EndImportMetadata(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((URI)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetImportTransformTypes", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.MetadataTransform[] GetImportTransformTypes() {
            object[] results = this.Invoke("GetImportTransformTypes", new object[0]);
            return ((Minerex.MediaFrame.Metadata.MetadataTransform[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetImportTransformTypes(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetImportTransformTypes", new object[0], callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.MetadataTransform[] EndGetImportTransformTypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.MetadataTransform[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetMetadataSchemaXsd", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMetadataSchemaXsd(RegisteredType regType, URI domain) {
            object[] results = this.Invoke("GetMetadataSchemaXsd", new object[] {
                        regType,
                        domain});
            return ((string)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetMetadataSchemaXsd(RegisteredType regType, URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMetadataSchemaXsd", new object[] {
                        regType,
                        domain}, callback, asyncState);
        }
        
        protected string EndGetMetadataSchemaXsd(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetSearchableMetadataSchemaXSD", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSearchableMetadataSchemaXSD(RegisteredType type) {
            object[] results = this.Invoke("GetSearchableMetadataSchemaXSD", new object[] {
                        type});
            return ((string)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetSearchableMetadataSchemaXSD(RegisteredType type, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSearchableMetadataSchemaXSD", new object[] {
                        type}, callback, asyncState);
        }
        
        protected string EndGetSearchableMetadataSchemaXSD(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetMetadataXml", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMetadataXml(RegisteredType outputFormat, URI asset) {
            object[] results = this.Invoke("GetMetadataXml", new object[] {
                        outputFormat,
                        asset});
            return ((string)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetMetadataXml(RegisteredType outputFormat, URI asset, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMetadataXml", new object[] {
                        outputFormat,
                        asset}, callback, asyncState);
        }
        
        protected string EndGetMetadataXml(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetExportTransformTypes", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Minerex.MediaFrame.Metadata.MetadataTransform[] GetExportTransformTypes() {
            object[] results = this.Invoke("GetExportTransformTypes", new object[0]);
            return ((Minerex.MediaFrame.Metadata.MetadataTransform[])(results[0]));
        }
        
        protected System.IAsyncResult BeginGetExportTransformTypes(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetExportTransformTypes", new object[0], callback, asyncState);
        }
        
        protected Minerex.MediaFrame.Metadata.MetadataTransform[] EndGetExportTransformTypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Minerex.MediaFrame.Metadata.MetadataTransform[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransform", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTransform(RegisteredType input, RegisteredType output) {
            object[] results = this.Invoke("GetTransform", new object[] {
                        input,
                        output});
            return ((string)(results[0]));
        }
        
        protected System.IAsyncResult BeginGetTransform(RegisteredType input, RegisteredType output, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransform", new object[] {
                        input,
                        output}, callback, asyncState);
        }
        
        protected string EndGetTransform(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RegisterTransform", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RegisterTransform(Minerex.MediaFrame.Metadata.MetadataTransform transform, bool import) {
            object[] results = this.Invoke("RegisterTransform", new object[] {
                        transform,
                        import});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginRegisterTransform(Minerex.MediaFrame.Metadata.MetadataTransform transform, bool import, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RegisterTransform", new object[] {
                        transform,
                        import}, callback, asyncState);
        }
        
        protected bool EndRegisterTransform(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UnregisterTransform", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UnregisterTransform(RegisteredType input, RegisteredType output) {
            object[] results = this.Invoke("UnregisterTransform", new object[] {
                        input,
                        output});
            return ((bool)(results[0]));
        }
        
        protected System.IAsyncResult BeginUnregisterTransform(RegisteredType input, RegisteredType output, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UnregisterTransform", new object[] {
                        input,
                        output}, callback, asyncState);
        }
        
        protected bool EndUnregisterTransform(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/XmlFind", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] XmlFind(Minerex.MediaFrame.Metadata.SearchCriteria searchCriteria, URI domain) {
            object[] results = this.Invoke("XmlFind", new object[] {
                        searchCriteria,
                        domain});
            return ((string[])(results[0]));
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CreateAsset", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URI CreateAsset(URN urn, Minerex.MediaFrame.Metadata.PropertyList fields) {
            object[] results = this.Invoke("CreateAsset", new object[] {
                        urn,
                        fields});
            return ((URI)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateFields", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateFields(URI uri, Minerex.MediaFrame.Metadata.PropertyList list) {
            this.Invoke("UpdateFields", new object[] {
                        uri,
                        list});
        }
    }
}
