/*
 * Fetches the full list of print applications from the sync-host OData endpoint with a bearer
 * token and wraps it as a change report. The one client built in the constructor carries the
 * EnterpriseKey header on every request, and each call overwrites its Authorization header. A 401
 * reply becomes IdentityUnauthorizedException, so callers can tell a rejected token from other
 * failures. Every other error goes through WebExceptionHandler.
 */
using System;
using System.Net;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.JobsModule.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JsonHelper = JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization.JsonHelper;


namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.JobsModule
{
    public class PrintApplicationsApi
    {
        #region - Constructors -

        private readonly string _serverDC;

        private readonly CustomWebClient _webClient;

        public PrintApplicationsApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }
        #endregion

        public virtual ServerChangesReportModel<PrintApplicationModel> GetPrintApplications(string identityToken)
        {
            // Set before the try and replaces any token from a previous call, because the indexer
            // assigns the header rather than adding a second one.
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            try
            {
                var urlBuilder = _serverDC +
                       "sync-host-api/odata/v1/print-applications";

                var responsePrintApplications = _webClient.ExecuteGETOperation(urlBuilder.ToString());

                // IdentificationCriterias is declared as an interface collection, so the
                // deserializer is given this converter, which names the concrete model to build.
                var printAppTypeConverter = new ConcreteTypeConverter<PrintApplicationIdentificationCriteriaModel>();

                var printApplicationsTypeConverters = new System.Collections.Generic.List<ConcreteTypeConverter>
                    {
                        printAppTypeConverter
                    };

                var printApplicationsModel = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<PrintApplicationModel>>(responsePrintApplications, printApplicationsTypeConverters);

                // No filter is sent and SyncDateTime is left at its default, so every call reports
                // all print applications as changed.
                return new ServerChangesReportModel<PrintApplicationModel> { ChangedItems = printApplicationsModel.Items };
            }
            catch (Exception e)
            {
                // Only a WebException whose response is an HTTP 401 is mapped here. A WebException
                // with no response, such as a timeout, falls through to the handler.
                if (e is WebException)
                {
                    var response = ((WebException)e).Response as HttpWebResponse;
                    if (response != null &&
                        response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(e, "PrintApplicationsApi", "GetPrintApplications");
            }
        }
    }
}
