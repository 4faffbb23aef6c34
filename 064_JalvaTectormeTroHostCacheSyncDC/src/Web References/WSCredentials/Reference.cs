namespace JalvaTec.tormeTro.Host.Cache.Sync.DC.WSCredentials
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CredentialsSoap", Namespace="http://wscontrol.example/nCWS_5/")]
    public class Credentials : Microsoft.Web.Services2.WebServicesClientProtocol {
        private System.Threading.SendOrPostCallback GetAccountsDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccountsData_v520OperationCompleted;
        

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
        
        public event GetAccountsDataCompletedEventHandler GetAccountsDataCompleted;
        
        public event GetAccountsData_v520CompletedEventHandler GetAccountsData_v520Completed;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetAccountsData", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccountsData(string enterpriseKey) {
            object[] results = this.Invoke("GetAccountsData", new object[] {
                        enterpriseKey});
            return ((string)(results[0]));
        }
        
        public void GetAccountsDataAsync(string enterpriseKey) {
            this.GetAccountsDataAsync(enterpriseKey, null);
        }
        
        public void GetAccountsDataAsync(string enterpriseKey, object userState) {
            if ((this.GetAccountsDataOperationCompleted == null)) {
                this.GetAccountsDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccountsDataOperationCompleted);
            }
            this.InvokeAsync("GetAccountsData", new object[] {
                        enterpriseKey}, this.GetAccountsDataOperationCompleted, userState);
        }
        
        private void OnGetAccountsDataOperationCompleted(object arg) {
            if ((this.GetAccountsDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccountsDataCompleted(this, new GetAccountsDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetAccountsData_v520", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccountsData_v520(string enterpriseKey, int controlCredentialId) {
            object[] results = this.Invoke("GetAccountsData_v520", new object[] {
                        enterpriseKey,
                        controlCredentialId});
            return ((string)(results[0]));
        }
        
        public void GetAccountsData_v520Async(string enterpriseKey, int controlCredentialId) {
            this.GetAccountsData_v520Async(enterpriseKey, controlCredentialId, null);
        }
        
        public void GetAccountsData_v520Async(string enterpriseKey, int controlCredentialId, object userState) {
            if ((this.GetAccountsData_v520OperationCompleted == null)) {
                this.GetAccountsData_v520OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccountsData_v520OperationCompleted);
            }
            this.InvokeAsync("GetAccountsData_v520", new object[] {
                        enterpriseKey,
                        controlCredentialId}, this.GetAccountsData_v520OperationCompleted, userState);
        }
        
        private void OnGetAccountsData_v520OperationCompleted(object arg) {
            if ((this.GetAccountsData_v520Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccountsData_v520Completed(this, new GetAccountsData_v520CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetAccountsDataCompletedEventHandler(object sender, GetAccountsDataCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetAccountsDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAccountsDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetAccountsData_v520CompletedEventHandler(object sender, GetAccountsData_v520CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetAccountsData_v520CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAccountsData_v520CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
