/*
 * Fetches the full domain list from either the v1 or v2 OData endpoint and wraps it in a
 * ServerChangesReportModel. The two methods are identical except for the URL path and the model
 * type, which implement the v1 and v2 IDomain interfaces respectively. Neither method pages,
 * filters by date or sets SyncDateTime. A 401 becomes IdentityUnauthorizedException, and other
 * exceptions go to WebExceptionHandler tagged with the method name.
 */
using System;
using System.Net;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainsModule.V1.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainsModule.V2.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainsModule
{
    public class DomainsApi
    {
        private readonly string _serverDC;
        /// <summary>
        /// Shared by both methods, so the Authorization header is rewritten at the start of each
        /// call.
        /// </summary>
        private readonly CustomWebClient _webClient;

        public DomainsApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        public virtual ServerChangesReportModel<V1.Models.DomainModel> GetDomainsV1(string identityToken)
        {
            //Inclui o token no cabeçalho da requisição
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            try
            {
                // Single unpaged request with no date filter, so the whole domain list is returned
                // each time.
                var uri = _serverDC + "sync-host-api/odata/v1/domains";

                var response = _webClient.ExecuteGETOperation(uri.ToString());

                var queryResult = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<V1.Models.DomainModel>>(response);

                // Assigns the deserialized list directly, and SyncDateTime stays at its default.
                var reportModel = new ServerChangesReportModel<V1.Models.DomainModel>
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

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "DomainsApi", "GetDomainsV1");
            }
        }


        /// <summary>
        /// Mirrors GetDomainsV1 against the v2 path, producing the v2 model type.
        /// </summary>
        public virtual ServerChangesReportModel<V2.Models.DomainModel> GetDomainsV2(string identityToken)
        {
            //Inclui o token no cabeçalho da requisição
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;


            try
            {
                // Only this path and the model type differ from the v1 method.
                var uri = _serverDC + "sync-host-api/odata/v2/domains";

                var response = _webClient.ExecuteGETOperation(uri.ToString());

                var queryResult = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<V2.Models.DomainModel>>(response);

                var reportModel = new ServerChangesReportModel<V2.Models.DomainModel>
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

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "DomainsApi", "GetDomainsV2");
            }
        }

    }
}
