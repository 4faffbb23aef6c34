/*
 * Reads scan-flow data from the server's sync-host OData v4 endpoints through one web client that
 * keeps the enterprise key header set at construction. Each method writes the caller's bearer
 * token into that client's Authorization header before its requests, so the header persists
 * between calls and each call replaces it. Scan flows, SharePoint settings and FTP settings each
 * come back from a single unfiltered GET; members are paged by update time and stamped with the
 * server's Date header. Every method maps a 401 response to IdentityUnauthorizedException and
 * routes any other exception to WebExceptionHandler tagged with ScanFlowsApiV4 and the method
 * name.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4
{
    public class ScanFlowsApi
    {
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public ScanFlowsApi(string serverAddress, string enterpriseKey)
        {
            // Joined to endpoint paths with no separator, so the address needs a trailing slash.
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        public virtual ServerChangesReportModel<ScanFlowModel> GetScanFlows(string identityToken)
        {
            // Replaces whatever token an earlier call left on the shared client.
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            try
            {
                var requestUrl = new StringBuilder($"{_serverDC}sync-host-api/odata/v4/scan-flows");
                var jsonResult = _webClient.ExecuteGETOperation(requestUrl.ToString());

                // Concrete classes the deserializer uses for interface-typed properties of
                // ScanFlowModel and the models under it; V4 adds SharePointDestinationModel to the
                // V1 set.
                var typeInfoResolvers = new List<ConcreteTypeConverter>
                {
                    new ConcreteTypeConverter<StepModel>(),
                    new ConcreteTypeConverter<TagModel>(),
                    new ConcreteTypeConverter<DestinationModel>(),
                    new ConcreteTypeConverter<ScanPropertiesModel>(),
                    new ConcreteTypeConverter<IntegrationBehaviorModel>(),
                    new ConcreteTypeConverter<DigitalizationFileSettingsModel>(),
                    new ConcreteTypeConverter<SharePointDestinationModel>()
                };

                var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ScanFlowModel>>(jsonResult, typeInfoResolvers);

                // Only ChangedItems is filled; SyncDateTime keeps its default because this list is
                // fetched whole.
                return new ServerChangesReportModel<ScanFlowModel>
                {
                    ChangedItems = response.Items
                };
            }
            catch (Exception ex)
            {
                // Only a WebException carrying an HTTP response with status 401 becomes
                // IdentityUnauthorizedException; a WebException with no response, such as a
                // connection failure, goes to the handler.
                if (ex is WebException)
                {
                    var httpResponse = (ex as WebException).Response as HttpWebResponse;
                    if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV4", nameof(GetScanFlows));
            }
        }

        public virtual ServerChangesReportModel<ScanFlowSharePointSettingsModel> GetScanFlowSharePointSettings(string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            try
            {
                var requestUrl = new StringBuilder($"{_serverDC}sync-host-api/odata/v4/scan-flow-sharepoint-settings");
                var jsonResult = _webClient.ExecuteGETOperation(requestUrl.ToString());

                // No type list is passed, since this model has only string and int properties.
                var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ScanFlowSharePointSettingsModel>>(jsonResult);

                return new ServerChangesReportModel<ScanFlowSharePointSettingsModel>
                {
                    ChangedItems = response.Items
                };
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    var httpResponse = (ex as WebException).Response as HttpWebResponse;
                    if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV4", nameof(GetScanFlowSharePointSettings));
            }
        }

        public virtual ServerChangesReportModel<ScanFlowMemberModel> GetScanFlowMembers(DateTime lastSyncDateTime, int pageSize, string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
            var result = new ServerChangesReportModel<ScanFlowMemberModel>();

            // skip advances by pageSize after each page; with pageSize 50 and 120 changed rows the
            // requests use skip 0, 50 and 100 and get 50, 50 and 20 rows.
            var skip = 0;
            try
            {
                int itemsCountOnPage;
                do
                {
                    var requestUrl = new StringBuilder($"{_serverDC}sync-host-api/odata/v4/scan-flows-members");
                    // T and Z are literal characters in this format, so the time is written as
                    // stored with no UTC conversion; gt leaves out rows updated exactly at that
                    // time.
                    requestUrl.Append("?$filter=UpdatedDate gt " + lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
                    requestUrl.Append($"&$skip={skip}");
                    requestUrl.Append($"&$top={pageSize}");

                    var jsonResult = _webClient.ExecuteGETOperation(requestUrl.ToString());
                    var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ScanFlowMemberModel>>(jsonResult);
                    result.ChangedItems.AddRange(response.Items);

                    skip += pageSize;
                    itemsCountOnPage = response.Items.Count;
                } while (pageSize == itemsCountOnPage);

                // Read after the loop, so this is the Date header of the last page request.
                string responseDate = _webClient.ResponseHeaders["Date"];
                if (!string.IsNullOrWhiteSpace(responseDate) && DateTime.TryParse(responseDate, out DateTime syncDateTime))
                {
                    result.SyncDateTime = syncDateTime;
                }
                else
                {
                    // Thrown inside the try, so the catch below rewraps it through
                    // WebExceptionHandler, and any rows already fetched are lost.
                    throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
                }

                return result;
            }
            catch (Exception ex)
            {
                // Same 401 mapping as the other methods; the handler receives anything else,
                // including deserialization errors.
                if (ex is WebException)
                {
                    var httpResponse = (ex as WebException).Response as HttpWebResponse;
                    if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV4", nameof(GetScanFlowMembers));
            }
        }

        public virtual ServerChangesReportModel<ScanFlowFtpSettingsModel> GetScanFlowFtpSettings(string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            try
            {
                var requestUrl = new StringBuilder($"{_serverDC}sync-host-api/odata/v4/scan-flow-ftp-settings");
                var jsonResult = _webClient.ExecuteGETOperation(requestUrl.ToString());

                // Deserialized without a type list, since the FTP settings model has no
                // interface-typed properties.
                var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ScanFlowFtpSettingsModel>>(jsonResult);

                return new ServerChangesReportModel<ScanFlowFtpSettingsModel>
                {
                    ChangedItems = response.Items
                };
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    var httpResponse = (ex as WebException).Response as HttpWebResponse;
                    if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV4", nameof(GetScanFlowFtpSettings));
            }
        }
    }
}
