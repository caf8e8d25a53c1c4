namespace Minerex.NewsBrowse.SettingsManager.Proxy {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SettingsManagerWebInterfaceSoap", Namespace="http://minerex.net/SettingsManager")]
    public class SettingsManagerWebInterface : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/SettingsManager/RetrieveUserSettings", RequestNamespace="http://minerex.net/SettingsManager", ResponseNamespace="http://minerex.net/SettingsManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RetrieveUserSettings(ref Setting settings) {
            object[] results = this.Invoke("RetrieveUserSettings", new object[] {
                        settings});
            settings = ((Setting)(results[1]));
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/SettingsManager/RetrieveGlobalSettings", RequestNamespace="http://minerex.net/SettingsManager", ResponseNamespace="http://minerex.net/SettingsManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RetrieveGlobalSettings(ref Setting settings) {
            object[] results = this.Invoke("RetrieveGlobalSettings", new object[] {
                        settings});
            settings = ((Setting)(results[1]));
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/SettingsManager/StoreUserSettings", RequestNamespace="http://minerex.net/SettingsManager", ResponseNamespace="http://minerex.net/SettingsManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StoreUserSettings(Setting settings) {
            this.Invoke("StoreUserSettings", new object[] {
                        settings});
        }
        
        public System.IAsyncResult BeginStoreUserSettings(Setting settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StoreUserSettings", new object[] {
                        settings}, callback, asyncState);
        }
        
        public void EndStoreUserSettings(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://minerex.net/SettingsManager/StoreGlobalSettings", RequestNamespace="http://minerex.net/SettingsManager", ResponseNamespace="http://minerex.net/SettingsManager", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StoreGlobalSettings(Setting settings) {
            this.Invoke("StoreGlobalSettings", new object[] {
                        settings});
        }
        
        public System.IAsyncResult BeginStoreGlobalSettings(Setting settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StoreGlobalSettings", new object[] {
                        settings}, callback, asyncState);
        }
        
        public void EndStoreGlobalSettings(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

		public SettingsManagerWebInterface(string url)
		{
			this.Url = "http://" + url + "/SettingsManager/SettingsManagerWebInterface.asmx";
			this.Credentials = System.Net.CredentialCache.DefaultCredentials;
		}
    }
}
