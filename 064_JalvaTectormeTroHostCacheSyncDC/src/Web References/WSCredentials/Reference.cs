namespace JalvaTec.tormeTro.Host.Cache.Sync.DC.WSCredentials
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CredentialsSoap", Namespace="http://wscontrol.example/nCWS_5/")]
    public class Credentials : Microsoft.Web.Services2.WebServicesClientProtocol {
        private bool useDefaultCredentialsSetExplicitly;
        
        public Credentials() {
            this.Url = global::JalvaTec.tormeTro.Host.Cache.Sync.DC.Properties.Settings.Default.tormeTro_Host_Cache_Sync_DC_WSCredentials_Credentials;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetAccountsData", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccountsData(string enterpriseKey) {
            object[] results = this.Invoke("GetAccountsData", new object[] {
                        enterpriseKey});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetAccountsData_v520", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccountsData_v520(string enterpriseKey, int controlCredentialId) {
            object[] results = this.Invoke("GetAccountsData_v520", new object[] {
                        enterpriseKey,
                        controlCredentialId});
            return ((string)(results[0]));
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
