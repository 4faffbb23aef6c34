namespace JalvaTec.tormeTro.Host.Tools.QuotaRefresh.QuotasHelper {
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// SOAP proxy of the quotas web service (QuotasData.asmx). Its address is the wsQuotas setting
    /// (tormeTro_Host_Tools_QuotaRefresh_wsQuotas_QuotasData), which the exe's config can override.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SyncQuotasSoap", Namespace="http://api-quotas.tormetro.example/QuotasWS/")]
    public class SyncQuotas : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public SyncQuotas() {
            this.Url = global::JalvaTec.tormeTro.Host.Tools.QuotaRefresh.Properties.Settings.Default.tormeTro_Host_Tools_QuotaRefresh_wsQuotas_QuotasData;
        }
        
        /// <summary>
        /// The balances of one user of the enterprise, asked with an administrator's credentials;
        /// the answer is a <see cref="BalanceList"/> as JSON.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api-quotas.tormetro.example/QuotasWS/GetBalances", RequestNamespace="http://api-quotas.tormetro.example/QuotasWS/", ResponseNamespace="http://api-quotas.tormetro.example/QuotasWS/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetBalances(string enterpriseName, string enterpriseKey, string adminDomain, string adminLogon, string adminPassword, string userDomain, string userLogon) {
            object[] results = this.Invoke("GetBalances", new object[] {
                        enterpriseName,
                        enterpriseKey,
                        adminDomain,
                        adminLogon,
                        adminPassword,
                        userDomain,
                        userLogon});
            return ((string)(results[0]));
        }
    }
}
