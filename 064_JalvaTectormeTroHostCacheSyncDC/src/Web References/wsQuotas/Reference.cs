namespace JalvaTec.tormeTro.Host.Cache.Sync.DC.wsQuotas
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QuotasSoap", Namespace="http://wscontrol.example/nCWS_5/")]
    public class Quotas : Microsoft.Web.Services2.WebServicesClientProtocol {
        private System.Threading.SendOrPostCallback GetHostIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendDebitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBalancesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInformationOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertCredit_v510OperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeDebitValueOperationCompleted;
        

        private bool useDefaultCredentialsSetExplicitly;
        
        public Quotas() {
            this.Url = global::JalvaTec.tormeTro.Host.Cache.Sync.DC.Properties.Settings.Default.tormeTro_Host_Cache_Sync_DC_wsQuotas_Quotas;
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
        
        public event GetHostIDCompletedEventHandler GetHostIDCompleted;
        
        public event SendDebitsCompletedEventHandler SendDebitsCompleted;
        
        public event GetBalancesCompletedEventHandler GetBalancesCompleted;
        
        public event GetInformationCompletedEventHandler GetInformationCompleted;
        
        public event InsertCredit_v510CompletedEventHandler InsertCredit_v510Completed;
        
        public event ChangeDebitValueCompletedEventHandler ChangeDebitValueCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetHostID", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetHostID(string enterpriseKey, string strongName) {
            object[] results = this.Invoke("GetHostID", new object[] {
                        enterpriseKey,
                        strongName});
            return ((string)(results[0]));
        }
        
        public void GetHostIDAsync(string enterpriseKey, string strongName) {
            this.GetHostIDAsync(enterpriseKey, strongName, null);
        }
        
        public void GetHostIDAsync(string enterpriseKey, string strongName, object userState) {
            if ((this.GetHostIDOperationCompleted == null)) {
                this.GetHostIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetHostIDOperationCompleted);
            }
            this.InvokeAsync("GetHostID", new object[] {
                        enterpriseKey,
                        strongName}, this.GetHostIDOperationCompleted, userState);
        }
        
        private void OnGetHostIDOperationCompleted(object arg) {
            if ((this.GetHostIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetHostIDCompleted(this, new GetHostIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/SendDebits", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendDebits(string enterpriseKey) {
            object[] results = this.Invoke("SendDebits", new object[] {
                        enterpriseKey});
            return ((string)(results[0]));
        }
        
        public void SendDebitsAsync(string enterpriseKey) {
            this.SendDebitsAsync(enterpriseKey, null);
        }
        
        public void SendDebitsAsync(string enterpriseKey, object userState) {
            if ((this.SendDebitsOperationCompleted == null)) {
                this.SendDebitsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendDebitsOperationCompleted);
            }
            this.InvokeAsync("SendDebits", new object[] {
                        enterpriseKey}, this.SendDebitsOperationCompleted, userState);
        }
        
        private void OnSendDebitsOperationCompleted(object arg) {
            if ((this.SendDebitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendDebitsCompleted(this, new SendDebitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetBalances", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetBalances(string enterpriseKey) {
            object[] results = this.Invoke("GetBalances", new object[] {
                        enterpriseKey});
            return ((string)(results[0]));
        }
        
        public void GetBalancesAsync(string enterpriseKey) {
            this.GetBalancesAsync(enterpriseKey, null);
        }
        
        public void GetBalancesAsync(string enterpriseKey, object userState) {
            if ((this.GetBalancesOperationCompleted == null)) {
                this.GetBalancesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBalancesOperationCompleted);
            }
            this.InvokeAsync("GetBalances", new object[] {
                        enterpriseKey}, this.GetBalancesOperationCompleted, userState);
        }
        
        private void OnGetBalancesOperationCompleted(object arg) {
            if ((this.GetBalancesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBalancesCompleted(this, new GetBalancesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/GetInformation", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetInformation(string enterpriseKey) {
            object[] results = this.Invoke("GetInformation", new object[] {
                        enterpriseKey});
            return ((string)(results[0]));
        }
        
        public void GetInformationAsync(string enterpriseKey) {
            this.GetInformationAsync(enterpriseKey, null);
        }
        
        public void GetInformationAsync(string enterpriseKey, object userState) {
            if ((this.GetInformationOperationCompleted == null)) {
                this.GetInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetInformationOperationCompleted);
            }
            this.InvokeAsync("GetInformation", new object[] {
                        enterpriseKey}, this.GetInformationOperationCompleted, userState);
        }
        
        private void OnGetInformationOperationCompleted(object arg) {
            if ((this.GetInformationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetInformationCompleted(this, new GetInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/InsertCredit_v510", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertCredit_v510(string enterpriseKey, string cardData, string userCredential) {
            object[] results = this.Invoke("InsertCredit_v510", new object[] {
                        enterpriseKey,
                        cardData,
                        userCredential});
            return ((string)(results[0]));
        }
        
        public void InsertCredit_v510Async(string enterpriseKey, string cardData, string userCredential) {
            this.InsertCredit_v510Async(enterpriseKey, cardData, userCredential, null);
        }
        
        public void InsertCredit_v510Async(string enterpriseKey, string cardData, string userCredential, object userState) {
            if ((this.InsertCredit_v510OperationCompleted == null)) {
                this.InsertCredit_v510OperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsertCredit_v510OperationCompleted);
            }
            this.InvokeAsync("InsertCredit_v510", new object[] {
                        enterpriseKey,
                        cardData,
                        userCredential}, this.InsertCredit_v510OperationCompleted, userState);
        }
        
        private void OnInsertCredit_v510OperationCompleted(object arg) {
            if ((this.InsertCredit_v510Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InsertCredit_v510Completed(this, new InsertCredit_v510CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/ChangeDebitValue", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ChangeDebitValue(string enterpriseKey, int quotaType, long quotaDebitHostID, string newDebitValue) {
            object[] results = this.Invoke("ChangeDebitValue", new object[] {
                        enterpriseKey,
                        quotaType,
                        quotaDebitHostID,
                        newDebitValue});
            return ((string)(results[0]));
        }
        
        public void ChangeDebitValueAsync(string enterpriseKey, int quotaType, long quotaDebitHostID, string newDebitValue) {
            this.ChangeDebitValueAsync(enterpriseKey, quotaType, quotaDebitHostID, newDebitValue, null);
        }
        
        public void ChangeDebitValueAsync(string enterpriseKey, int quotaType, long quotaDebitHostID, string newDebitValue, object userState) {
            if ((this.ChangeDebitValueOperationCompleted == null)) {
                this.ChangeDebitValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeDebitValueOperationCompleted);
            }
            this.InvokeAsync("ChangeDebitValue", new object[] {
                        enterpriseKey,
                        quotaType,
                        quotaDebitHostID,
                        newDebitValue}, this.ChangeDebitValueOperationCompleted, userState);
        }
        
        private void OnChangeDebitValueOperationCompleted(object arg) {
            if ((this.ChangeDebitValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeDebitValueCompleted(this, new ChangeDebitValueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    public delegate void GetHostIDCompletedEventHandler(object sender, GetHostIDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetHostIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetHostIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void SendDebitsCompletedEventHandler(object sender, SendDebitsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SendDebitsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SendDebitsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void GetBalancesCompletedEventHandler(object sender, GetBalancesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetBalancesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetBalancesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void GetInformationCompletedEventHandler(object sender, GetInformationCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetInformationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetInformationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void InsertCredit_v510CompletedEventHandler(object sender, InsertCredit_v510CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InsertCredit_v510CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InsertCredit_v510CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void ChangeDebitValueCompletedEventHandler(object sender, ChangeDebitValueCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChangeDebitValueCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeDebitValueCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
