using JalvaTec.tormeTro.Host.Business;
using System;
using System.Net;
using System.Net.Security;

namespace JalvaTec.tormeTro.Host.Cache.Sync.DC
{
    public class SyncReleaserLicenses
    {
        private wsReleaser.Releaser _wsReleaser;

        #region Constructor
        public SyncReleaserLicenses()
        {
            JalvaTec.Core.Globalization.GlobalizationSettings.InitializeCulture();
            _wsReleaser = new wsReleaser.Releaser();
            _wsReleaser.Timeout = JalvaTec.tormeTro.Host.Cache.Business.Settings.Timeout;
            if (JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.UseProxy)
            {
                _wsReleaser.Proxy = GetProxy();
            }

            string urlPrinterDataService = String.Empty;
            switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
            {
                case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
                    urlPrinterDataService = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";
                    if (JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
                    {
                        urlPrinterDataService += JalvaTec.tormeTro.Host.Business.ServerSettings.URlsDatacenterJalvaTec.Control_JalvaTec_Server + "/nCWS_5/Releaser.asmx";
                    }
                    else
                    {
                        urlPrinterDataService += JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.OtherAddressCloud + "/nCWS_5/Releaser.asmx";
                    }
                    break;
                case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
                    urlPrinterDataService = JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseHTTPS360 ? "https://" : "http://";
                    urlPrinterDataService += JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.OtherAddress360 + "/nCWS_5/Releaser.asmx";
                    break;
                case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
                    urlPrinterDataService = JalvaTec.tormeTro.Host.Business.ServerSettings.LocalTormetro.UseHTTPS ? "https://" : "http://";
                    urlPrinterDataService += JalvaTec.tormeTro.Host.Business.ServerSettings.LocalTormetro.ServerAddress + "/nCWS_5/Releaser.asmx";
                    break;
            }
            _wsReleaser.Url = urlPrinterDataService;

            if (JalvaTec.tormeTro.Host.Business.AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication)
            {
                _wsReleaser.Credentials = JalvaTec.tormeTro.Host.Business.AdvancedSettings.WindowsAuthentication.NetworkCredentials;
            }
        }
        #endregion

        public bool SendReleaserPrintersData(System.String enterpriseKey, System.Int32 hostID, System.String strongName, System.String serverName, System.Int32 amount, System.String dateCollected)
        {
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(OnValidationCallback);
            bool lblnRetorno = _wsReleaser.PrinterData(enterpriseKey, hostID, strongName, serverName, amount, dateCollected);
            try
            {
                JalvaTec.tormeTro.Host.Business.Settings.LastCommunication360 = DateTime.Now;
            }
            catch { }

            return lblnRetorno;
        }

        protected WebProxy GetProxy()
        {
            WebProxy proxy = new WebProxy(JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.ProxyServer, true);
            if (JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.UseCredentials)
            {
                proxy.Credentials = new NetworkCredential(JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.ProxyUser,
                    JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.ProxyPassword,
                    JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.ProxyDomain);
            }
            return proxy;
        }

        private bool OnValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

    }

}
namespace JalvaTec.tormeTro.Host.Cache.Sync.DC.wsReleaser
{ 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ReleaserSoap", Namespace="http://wscontrol.example/nCWS_5/")]
    public class Releaser : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback PrinterDataOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
        
        public Releaser() {
            this.Url = global::JalvaTec.tormeTro.Host.Cache.Sync.DC.Properties.Settings.Default.tormeTro_Host_Cache_Sync_DC_wsReleaser_Releaser;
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
        
        public event PrinterDataCompletedEventHandler PrinterDataCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wscontrol.example/nCWS_5/PrinterData", RequestNamespace="http://wscontrol.example/nCWS_5/", ResponseNamespace="http://wscontrol.example/nCWS_5/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PrinterData(string enterpriseKey, int hostID, string strongName, string serverName, int amount, string dateCollected) {
            object[] results = this.Invoke("PrinterData", new object[] {
                        enterpriseKey,
                        hostID,
                        strongName,
                        serverName,
                        amount,
                        dateCollected});
            return ((bool)(results[0]));
        }
        
        public void PrinterDataAsync(string enterpriseKey, int hostID, string strongName, string serverName, int amount, string dateCollected) {
            this.PrinterDataAsync(enterpriseKey, hostID, strongName, serverName, amount, dateCollected, null);
        }
        
        public void PrinterDataAsync(string enterpriseKey, int hostID, string strongName, string serverName, int amount, string dateCollected, object userState) {
            if ((this.PrinterDataOperationCompleted == null)) {
                this.PrinterDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPrinterDataOperationCompleted);
            }
            this.InvokeAsync("PrinterData", new object[] {
                        enterpriseKey,
                        hostID,
                        strongName,
                        serverName,
                        amount,
                        dateCollected}, this.PrinterDataOperationCompleted, userState);
        }
        
        private void OnPrinterDataOperationCompleted(object arg) {
            if ((this.PrinterDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PrinterDataCompleted(this, new PrinterDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PrinterDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PrinterDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
