namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.WSMobile
{
    /// <summary>
    /// SOAP client of the data center's mobile web service (nMWS_5/Mobile.asmx); WsMobile sets the
    /// Url from the server settings before each use.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MobileSoap", Namespace="http://wscontrol.example/nMWS_5/")]
    public class Mobile : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public Mobile() {
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nMWS_5/GetInfo", RequestNamespace="http://wscontrol.example/nMWS_5/", ResponseNamespace="http://wscontrol.example/nMWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetInfo(string enterpriseKey, string pathdomainLogon, string serialMobileDevice) {
            object[] results = this.Invoke("GetInfo", new object[] {
                        enterpriseKey,
                        pathdomainLogon,
                        serialMobileDevice});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nMWS_5/GetQuotasHistory", RequestNamespace="http://wscontrol.example/nMWS_5/", ResponseNamespace="http://wscontrol.example/nMWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetQuotasHistory(string enterpriseKey, string pathdomainLogon, System.DateTime initialTime, bool isCorporative) {
            object[] results = this.Invoke("GetQuotasHistory", new object[] {
                        enterpriseKey,
                        pathdomainLogon,
                        initialTime,
                        isCorporative});
            return ((string)(results[0]));
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal GetInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetQuotasHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal GetQuotasHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IsItWorkingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal IsItWorkingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
