namespace JalvaTec.tormeTro.Host.Cache.Sync.DC.wsPolicies
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PoliciesSoap", Namespace="http://wscontrol.example/nCWS_5/")]
    public class Policies : Microsoft.Web.Services2.WebServicesClientProtocol {
        private System.Threading.SendOrPostCallback GetChangesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetData_v520OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetData_v530OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCacheAccountsOperationCompleted;
        

        private bool useDefaultCredentialsSetExplicitly;
        
        public Policies() {
            this.Url = global::JalvaTec.tormeTro.Host.Cache.Sync.DC.Properties.Settings.Default.tormeTro_Host_Cache_Sync_DC_wsPolicies_Policies;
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
        
        public event GetChangesCompletedEventHandler GetChangesCompleted;
        
        public event GetData_v520CompletedEventHandler GetData_v520Completed;
        
        public event GetData_v530CompletedEventHandler GetData_v530Completed;
        
        public event GetCacheAccountsCompletedEventHandler GetCacheAccountsCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetChanges", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetChanges(string enterpriseKey, string listaDeIDs) {
            object[] results = this.Invoke("GetChanges", new object[] {
                        enterpriseKey,
                        listaDeIDs});
            return ((string)(results[0]));
        }
        
        public void GetChangesAsync(string enterpriseKey, string listaDeIDs) {
            this.GetChangesAsync(enterpriseKey, listaDeIDs, null);
        }
        
        public void GetChangesAsync(string enterpriseKey, string listaDeIDs, object userState) {
            if ((this.GetChangesOperationCompleted == null)) {
                this.GetChangesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetChangesOperationCompleted);
            }
            this.InvokeAsync("GetChanges", new object[] {
                        enterpriseKey,
                        listaDeIDs}, this.GetChangesOperationCompleted, userState);
        }
        
        private void OnGetChangesOperationCompleted(object arg) {
            if ((this.GetChangesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetChangesCompleted(this, new GetChangesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetData_v520", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetData_v520(string enterpriseKey, int objectId) {
            object[] results = this.Invoke("GetData_v520", new object[] {
                        enterpriseKey,
                        objectId});
            return ((string)(results[0]));
        }
        
        public void GetData_v520Async(string enterpriseKey, int objectId) {
            this.GetData_v520Async(enterpriseKey, objectId, null);
        }
        
        public void GetData_v520Async(string enterpriseKey, int objectId, object userState) {
            if ((this.GetData_v520OperationCompleted == null)) {
                this.GetData_v520OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetData_v520OperationCompleted);
            }
            this.InvokeAsync("GetData_v520", new object[] {
                        enterpriseKey,
                        objectId}, this.GetData_v520OperationCompleted, userState);
        }
        
        private void OnGetData_v520OperationCompleted(object arg) {
            if ((this.GetData_v520Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetData_v520Completed(this, new GetData_v520CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetData_v530", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetData_v530(string enterpriseKey, int objectId) {
            object[] results = this.Invoke("GetData_v530", new object[] {
                        enterpriseKey,
                        objectId});
            return ((string)(results[0]));
        }
        
        public void GetData_v530Async(string enterpriseKey, int objectId) {
            this.GetData_v530Async(enterpriseKey, objectId, null);
        }
        
        public void GetData_v530Async(string enterpriseKey, int objectId, object userState) {
            if ((this.GetData_v530OperationCompleted == null)) {
                this.GetData_v530OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetData_v530OperationCompleted);
            }
            this.InvokeAsync("GetData_v530", new object[] {
                        enterpriseKey,
                        objectId}, this.GetData_v530OperationCompleted, userState);
        }
        
        private void OnGetData_v530OperationCompleted(object arg) {
            if ((this.GetData_v530Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetData_v530Completed(this, new GetData_v530CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetCacheAccounts", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCacheAccounts(string enterpriseKey, int policyControlAccountId) {
            object[] results = this.Invoke("GetCacheAccounts", new object[] {
                        enterpriseKey,
                        policyControlAccountId});
            return ((string)(results[0]));
        }
        
        public void GetCacheAccountsAsync(string enterpriseKey, int policyControlAccountId) {
            this.GetCacheAccountsAsync(enterpriseKey, policyControlAccountId, null);
        }
        
        public void GetCacheAccountsAsync(string enterpriseKey, int policyControlAccountId, object userState) {
            if ((this.GetCacheAccountsOperationCompleted == null)) {
                this.GetCacheAccountsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCacheAccountsOperationCompleted);
            }
            this.InvokeAsync("GetCacheAccounts", new object[] {
                        enterpriseKey,
                        policyControlAccountId}, this.GetCacheAccountsOperationCompleted, userState);
        }
        
        private void OnGetCacheAccountsOperationCompleted(object arg) {
            if ((this.GetCacheAccountsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCacheAccountsCompleted(this, new GetCacheAccountsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    public delegate void GetChangesCompletedEventHandler(object sender, GetChangesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetChangesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetChangesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void GetData_v520CompletedEventHandler(object sender, GetData_v520CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetData_v520CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetData_v520CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void GetData_v530CompletedEventHandler(object sender, GetData_v530CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetData_v530CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetData_v530CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void GetCacheAccountsCompletedEventHandler(object sender, GetCacheAccountsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetCacheAccountsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCacheAccountsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
