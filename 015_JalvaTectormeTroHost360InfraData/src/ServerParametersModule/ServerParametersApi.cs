/*
 * Fetches policy parameters as name/value pairs from the server's sync-host OData v1 endpoint. The
 * constructor binds the base address and the EnterpriseKey header to one CustomWebClient.
 * GetServerParameters sets the bearer token, makes one unpaged, unfiltered GET and wraps the
 * deserialized Items as ChangedItems.
 */
using System;
using System.Net;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ServerParametersModule.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ServerParametersModule
{
    public class ServerParametersApi
    {
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;
        public ServerParametersApi(string serverAddress, string enterpriseKey)
        {
            this._serverDC = serverAddress;
            this._webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        public virtual ServerChangesReportModel<ServerParameterModel> GetServerParameters(string identityToken)
        {
            // The Authorization header persists on the shared client, so each call overwrites it
            // with the current token.
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
            try
            {
                var url = _serverDC + "sync-host-api/odata/v1/policies-parameters";
                var result = _webClient.ExecuteGETOperation(url.ToString());
                var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ServerParameterModel>>(result);
                // SyncDateTime is not set; the report carries only the full list.
                return new ServerChangesReportModel<ServerParameterModel>
                {
                    ChangedItems = response.Items
                };
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    //identity has been revoked
                    var response = (((WebException)ex).Response as HttpWebResponse);
                    // A 401 becomes IdentityUnauthorizedException; any other error, including
                    // errors that are not web errors, goes to GetHandledApiException.
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ServerParametersApi", "GetServerParameters");
            }
        }
    }
}
