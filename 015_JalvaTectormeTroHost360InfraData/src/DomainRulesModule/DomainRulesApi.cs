/*
 * Fetches the full list of domain rules from the v2 OData endpoint in one request and wraps it in
 * a ServerChangesReportModel. There is no paging or date filter. SyncDateTime is left at its
 * default, because no response header is read. Token, 401 and generic error handling match the
 * other API classes.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainRulesModule.V2.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System.Net;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainRulesModule
{
    public class DomainRulesApi
    {
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public DomainRulesApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        public virtual ServerChangesReportModel<V2.Models.DomainRuleModel> GetDomainRules(string identityToken)
        {
            //Inclui o token no cabeçalho da requisição
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
            try
            {
                // No $skip or $top is sent, so the server decides how many rules one response
                // holds.
                var uri = _serverDC + "sync-host-api/odata/v2/domain-rules";

                var response = _webClient.ExecuteGETOperation(uri.ToString());

                var queryResult = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<V2.Models.DomainRuleModel>>(response);

                // The deserialized list replaces the empty one created by the constructor rather
                // than being copied into it.
                var reportModel = new ServerChangesReportModel<V2.Models.DomainRuleModel>
                {
                    ChangedItems = queryResult.Items
                };

                return reportModel;
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    var response = (ex as WebException).Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                // Reached for any failure other than a 401 reply, including deserialization
                // errors.
                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "DomainRulesApi", "GetDomainRules");
            }
        }
    }
}
