namespace Minerex.MediaFrame.WebApi.Proxy {
    using Minerex.MediaFrame;
    using Minerex.MediaFrame.Asset;
    using Minerex.MediaFrame.Transfer;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("proxyGen", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TransferWebInterface", Namespace="http://minerex.com/MediaFrame/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MDI_Identity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AssetInfo[]))]
    public class TransferWebInterface : SoapHttpClientProtocol {
        
        public TransferWebInterface(string serverName) {
            this.SetUrl(serverName);
            this.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }
        
        public void SetUrl(string url) 
        {
            this.Url = "http://" + url + "/MediaFrameWebApi/TransferWebInterface.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/Transfer", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferToken[] Transfer(TransferItem[] transferItems, string transferInitiator) {
            object[] results = this.Invoke("Transfer", new object[] {
                        transferItems,
                        transferInitiator});
            return ((TransferToken[])(results[0]));
        }
        
        public System.IAsyncResult BeginTransfer(TransferItem[] transferItems, string transferInitiator, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Transfer", new object[] {
                        transferItems,
                        transferInitiator}, callback, asyncState);
        }
        
        public TransferToken[] EndTransfer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferToken[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransferStatusByTokens", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferStatus[] GetTransferStatusByTokens(TransferToken[] transferTokens) {
            object[] results = this.Invoke("GetTransferStatusByTokens", new object[] {
                        transferTokens});
            return ((TransferStatus[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetTransferStatusByTokens(TransferToken[] transferTokens, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransferStatusByTokens", new object[] {
                        transferTokens}, callback, asyncState);
        }
        
        public TransferStatus[] EndGetTransferStatusByTokens(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferStatus[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransferStatusByInitiator", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferStatus[] GetTransferStatusByInitiator(string transferInitiator) {
            object[] results = this.Invoke("GetTransferStatusByInitiator", new object[] {
                        transferInitiator});
            return ((TransferStatus[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetTransferStatusByInitiator(string transferInitiator, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransferStatusByInitiator", new object[] {
                        transferInitiator}, callback, asyncState);
        }
        
        public TransferStatus[] EndGetTransferStatusByInitiator(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferStatus[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransferStatus", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferStatus[] GetTransferStatus() {
            object[] results = this.Invoke("GetTransferStatus", new object[0]);
            return ((TransferStatus[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetTransferStatus(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransferStatus", new object[0], callback, asyncState);
        }
        
        public TransferStatus[] EndGetTransferStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferStatus[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CancelTransfer", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CancelTransfer(TransferToken[] transferTokens) {
            this.Invoke("CancelTransfer", new object[] {
                        transferTokens});
        }
        
        public System.IAsyncResult BeginCancelTransfer(TransferToken[] transferTokens, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelTransfer", new object[] {
                        transferTokens}, callback, asyncState);
        }
        
        public void EndCancelTransfer(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/PauseTransfer", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PauseTransfer(TransferToken[] transferTokens) {
            this.Invoke("PauseTransfer", new object[] {
                        transferTokens});
        }
        
        public System.IAsyncResult BeginPauseTransfer(TransferToken[] transferTokens, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PauseTransfer", new object[] {
                        transferTokens}, callback, asyncState);
        }
        
        public void EndPauseTransfer(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/ResumeTransfer", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResumeTransfer(TransferToken[] transferTokens) {
            this.Invoke("ResumeTransfer", new object[] {
                        transferTokens});
        }
        
        public System.IAsyncResult BeginResumeTransfer(TransferToken[] transferTokens, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ResumeTransfer", new object[] {
                        transferTokens}, callback, asyncState);
        }
        
        public void EndResumeTransfer(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransferOptions", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferOption[] GetTransferOptions(TransferGoal transferGoal) {
            object[] results = this.Invoke("GetTransferOptions", new object[] {
                        transferGoal});

            TransferOption[] options = (TransferOption[])results[0];
            foreach(TransferOption opt in options)
            {
                if(opt.Name.Equals("Priority"))
                {
                    opt.Value = (PriorityEnum)opt.Value;
                }
            }
            return options;
        }
        
        public System.IAsyncResult BeginGetTransferOptions(TransferGoal transferGoal, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransferOptions", new object[] {
                        transferGoal}, callback, asyncState);
        }
        
        public TransferOption[] EndGetTransferOptions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferOption[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransferOptionsAndChoices", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferOption[] GetTransferOptionsAndChoices(TransferGoal transferGoal, out TransferOptionChoices[] transferOptionChoices) {
            object[] results = this.Invoke("GetTransferOptionsAndChoices", new object[] {
                        transferGoal});
            transferOptionChoices = ((TransferOptionChoices[])(results[1]));
            return ((TransferOption[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetTransferOptionsAndChoices(TransferGoal transferGoal, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransferOptionsAndChoices", new object[] {
                        transferGoal}, callback, asyncState);
        }
        
        public TransferOption[] EndGetTransferOptionsAndChoices(System.IAsyncResult asyncResult, out TransferOptionChoices[] transferOptionChoices) {
            object[] results = this.EndInvoke(asyncResult);
            transferOptionChoices = ((TransferOptionChoices[])(results[1]));
            return ((TransferOption[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransferOptionChoices", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferOptionChoices GetTransferOptionChoices(TransferOption transferOption) {
            object[] results = this.Invoke("GetTransferOptionChoices", new object[] {
                        transferOption});
            return ((TransferOptionChoices)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTransferOptionChoices(TransferOption transferOption, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransferOptionChoices", new object[] {
                        transferOption}, callback, asyncState);
        }
        
        public TransferOptionChoices EndGetTransferOptionChoices(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferOptionChoices)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateTransferOptions", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateTransferOptions(TransferToken transferToken, TransferOption transferOption) {
            this.Invoke("UpdateTransferOptions", new object[] {
                        transferToken,
                        transferOption});
        }
        
        public System.IAsyncResult BeginUpdateTransferOptions(TransferToken transferToken, TransferOption transferOption, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateTransferOptions", new object[] {
                        transferToken,
                        transferOption}, callback, asyncState);
        }
        
        public void EndUpdateTransferOptions(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransferProviders", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Identity[] GetTransferProviders(URI domain) {
            object[] results = this.Invoke("GetTransferProviders", new object[] {
                        domain});
            return ((Identity[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetTransferProviders(URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransferProviders", new object[] {
                        domain}, callback, asyncState);
        }
        
        public Identity[] EndGetTransferProviders(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Identity[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetCompatibleTypesByProvider", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferCompatibleType[] GetCompatibleTypesByProvider(URI transferProvider) {
            object[] results = this.Invoke("GetCompatibleTypesByProvider", new object[] {
                        transferProvider});
            return ((TransferCompatibleType[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetCompatibleTypesByProvider(URI transferProvider, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCompatibleTypesByProvider", new object[] {
                        transferProvider}, callback, asyncState);
        }
        
        public TransferCompatibleType[] EndGetCompatibleTypesByProvider(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferCompatibleType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransferServersByProvider", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferServer[] GetTransferServersByProvider(URI transferProvider) {
            object[] results = this.Invoke("GetTransferServersByProvider", new object[] {
                        transferProvider});
            return ((TransferServer[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetTransferServersByProvider(URI transferProvider, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransferServersByProvider", new object[] {
                        transferProvider}, callback, asyncState);
        }
        
        public TransferServer[] EndGetTransferServersByProvider(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferServer[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetTransferStatusByProvider", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferStatus[] GetTransferStatusByProvider(URI transferProvider, string initiator) {
            object[] results = this.Invoke("GetTransferStatusByProvider", new object[] {
                        transferProvider,
                        initiator});
            return ((TransferStatus[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetTransferStatusByProvider(URI transferProvider, string initiator, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransferStatusByProvider", new object[] {
                        transferProvider,
                        initiator}, callback, asyncState);
        }
        
        public TransferStatus[] EndGetTransferStatusByProvider(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferStatus[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/InitTransferHistoryEnum", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Token InitTransferHistoryEnum(TransferStatusFilter filter, URI domain) {
            object[] results = this.Invoke("InitTransferHistoryEnum", new object[] {
                        filter,
                        domain});
            return ((Token)(results[0]));
        }
        
        public System.IAsyncResult BeginInitTransferHistoryEnum(TransferStatusFilter filter, URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InitTransferHistoryEnum", new object[] {
                        filter,
                        domain}, callback, asyncState);
        }
        
        public Token EndInitTransferHistoryEnum(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Token)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/TransferHistoryEnumNext", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferStatus[] TransferHistoryEnumNext(Token token, URI domain, int iStartIndex, int nItemsToRetrieve, out bool bMoreRemaining) {
            object[] results = this.Invoke("TransferHistoryEnumNext", new object[] {
                        token,
                        domain,
                        iStartIndex,
                        nItemsToRetrieve});
            bMoreRemaining = ((bool)(results[1]));
            return ((TransferStatus[])(results[0]));
        }
        
        public System.IAsyncResult BeginTransferHistoryEnumNext(Token token, URI domain, int iStartIndex, int nItemsToRetrieve, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TransferHistoryEnumNext", new object[] {
                        token,
                        domain,
                        iStartIndex,
                        nItemsToRetrieve}, callback, asyncState);
        }
        
        public TransferStatus[] EndTransferHistoryEnumNext(System.IAsyncResult asyncResult, out bool bMoreRemaining) {
            object[] results = this.EndInvoke(asyncResult);
            bMoreRemaining = ((bool)(results[1]));
            return ((TransferStatus[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/EndTransferHistoryEnum", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndTransferHistoryEnum(Token token, URI domain) {
            this.Invoke("EndTransferHistoryEnum", new object[] {
                        token,
                        domain});
        }
        
        public System.IAsyncResult BeginEndTransferHistoryEnum(Token token, URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EndTransferHistoryEnum", new object[] {
                        token,
                        domain}, callback, asyncState);
        }
        
        public void EndEndTransferHistoryEnum(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetExternalTransferProviders", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetExternalTransferProviders() {
            object[] results = this.Invoke("GetExternalTransferProviders", new object[0]);
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetExternalTransferProviders(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetExternalTransferProviders", new object[0], callback, asyncState);
        }
        
        public string[] EndGetExternalTransferProviders(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/AddExternalTransferProvider", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddExternalTransferProvider(string externalTransferProviderName) {
            this.Invoke("AddExternalTransferProvider", new object[] {
                        externalTransferProviderName});
        }
        
        public System.IAsyncResult BeginAddExternalTransferProvider(string externalTransferProviderName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddExternalTransferProvider", new object[] {
                        externalTransferProviderName}, callback, asyncState);
        }
        
        public void EndAddExternalTransferProvider(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveExternalTransferProvider", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveExternalTransferProvider(string externalTransferProviderName) {
            this.Invoke("RemoveExternalTransferProvider", new object[] {
                        externalTransferProviderName});
        }
        
        public System.IAsyncResult BeginRemoveExternalTransferProvider(string externalTransferProviderName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveExternalTransferProvider", new object[] {
                        externalTransferProviderName}, callback, asyncState);
        }
        
        public void EndRemoveExternalTransferProvider(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/CreateExternalTransferToken", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferToken CreateExternalTransferToken(string externalTransferProviderName) {
            object[] results = this.Invoke("CreateExternalTransferToken", new object[] {
                        externalTransferProviderName});
            return ((TransferToken)(results[0]));
        }
        
        public System.IAsyncResult BeginCreateExternalTransferToken(string externalTransferProviderName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateExternalTransferToken", new object[] {
                        externalTransferProviderName}, callback, asyncState);
        }
        
        public TransferToken EndCreateExternalTransferToken(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferToken)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveExternalTransferToken", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveExternalTransferToken(TransferToken t) {
            this.Invoke("RemoveExternalTransferToken", new object[] {
                        t});
        }
        
        public System.IAsyncResult BeginRemoveExternalTransferToken(TransferToken t, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveExternalTransferToken", new object[] {
                        t}, callback, asyncState);
        }
        
        public void EndRemoveExternalTransferToken(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/RemoveAllExternalTransferTokens", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveAllExternalTransferTokens(string externalTransferProviderName) {
            this.Invoke("RemoveAllExternalTransferTokens", new object[] {
                        externalTransferProviderName});
        }
        
        public System.IAsyncResult BeginRemoveAllExternalTransferTokens(string externalTransferProviderName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveAllExternalTransferTokens", new object[] {
                        externalTransferProviderName}, callback, asyncState);
        }
        
        public void EndRemoveAllExternalTransferTokens(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetAllExternalTransferTokens", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TransferToken[] GetAllExternalTransferTokens(string externalTransferProviderName) {
            object[] results = this.Invoke("GetAllExternalTransferTokens", new object[] {
                        externalTransferProviderName});
            return ((TransferToken[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllExternalTransferTokens(string externalTransferProviderName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllExternalTransferTokens", new object[] {
                        externalTransferProviderName}, callback, asyncState);
        }
        
        public TransferToken[] EndGetAllExternalTransferTokens(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferToken[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/UpdateExternalTransferStatus", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateExternalTransferStatus(TransferStatus s) {
            this.Invoke("UpdateExternalTransferStatus", new object[] {
                        s});
        }
        
        public System.IAsyncResult BeginUpdateExternalTransferStatus(TransferStatus s, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateExternalTransferStatus", new object[] {
                        s}, callback, asyncState);
        }
        
        public void EndUpdateExternalTransferStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.com/MediaFrame/GetAllTransferSubmitters", RequestNamespace="http://minerex.com/MediaFrame/", ResponseNamespace="http://minerex.com/MediaFrame/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetAllTransferSubmitters(URI domain) {
            object[] results = this.Invoke("GetAllTransferSubmitters", new object[] {
                        domain});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllTransferSubmitters(URI domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllTransferSubmitters", new object[] {
                        domain}, callback, asyncState);
        }
        
        public string[] EndGetAllTransferSubmitters(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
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
    }
}
