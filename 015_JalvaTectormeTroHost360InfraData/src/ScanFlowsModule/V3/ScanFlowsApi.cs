/*
 * Calls the sync host HTTP API for V3 scan flows: it reads scan flows, paged memberships and FTP
 * settings, and posts device lists. Each method puts a bearer token on one shared CustomWebClient
 * and requests a path under the server address. It turns the JSON reply into a
 * ServerChangesReportModel through JsonHelper. Only the membership call filters by time, pages and
 * records the server's Date header. A 401 becomes IdentityUnauthorizedException, and any other
 * failure goes to WebExceptionHandler with the method's name.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using ScanFlowMemberModel = JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models.ScanFlowMemberModel;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3
{
    public class ScanFlowsApi
    {
        /// <summary>
        /// Base address; every method appends its path straight onto it with no separator, so it
        /// needs a trailing slash.
        /// </summary>
        private readonly string _serverDC;
        /// <summary>
        /// Lives as long as the instance: the EnterpriseKey header set in the constructor goes on
        /// every request, while each call overwrites the Authorization header.
        /// </summary>
        private readonly CustomWebClient _webClient;

        public ScanFlowsApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        /// <summary>
        /// Fetches all scan flows in one unfiltered, unpaged request, and leaves SyncDateTime unset
        /// on the report.
        /// </summary>
        public virtual ServerChangesReportModel<ScanFlowModel> GetScanFlows(string identityToken)
        {
            _webClient.
                Headers
                [HttpRequestHeader.Authorization] = $"Bearer {identityToken}";

            try
            {
                var ScanflowsUri =
                    _serverDC + "sync-host-api/odata/v3/scan-flows";

                var scanFlowsResponse = _webClient.ExecuteGETOperation(
                                ScanflowsUri.ToString());

                // Steps, Tags, Destination, ScanProperties and the nested integration and
                // file-name settings are interface-typed. This list names the V3 model to create
                // for each of them.
                var converters = new List<ConcreteTypeConverter>
                {
                    new ConcreteTypeConverter<StepModel>(),
                    new ConcreteTypeConverter<TagModel>(),
                    new ConcreteTypeConverter<DestinationModel>(),
                    new ConcreteTypeConverter<ScanPropertiesModel>(),
                    new ConcreteTypeConverter<IntegrationBehaviorModel>(),
                    new ConcreteTypeConverter<DigitalizationFileSettingsModel>(),
                };

                var deserializeResult =
                    JsonHelper.
                        Deserialize
                            <SyncHostODataCollectionResponseModel<ScanFlowModel>>(
                                scanFlowsResponse,
                                converters);

                var serverChangesReport = new ServerChangesReportModel<ScanFlowModel>
                {
                    ChangedItems = deserializeResult.Items
                };

                return serverChangesReport;
            }
            catch (Exception ex)
            {
                // A 401 response is split out so that callers can handle a rejected token on its
                // own; any other WebException or error falls through to the handler.
                if (ex is WebException webException)
                {
                    if (webException.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                // The handler gets the exception together with the class and method name, and the
                // exception it returns is what gets thrown.
                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV3", "GetScanFlows");
            }
        }

        /// <summary>
        /// Collects membership rows updated after lastSyncDateTime, one page at a time, then sets
        /// the report's SyncDateTime from the server's Date header, so the time comes from the
        /// server's clock.
        /// </summary>
        public virtual ServerChangesReportModel<ScanFlowMemberModel> GetScanFlowMembers(DateTime lastSyncDateTime, int pageSize, string identityToken)
        {
            _webClient.
                Headers
                [HttpRequestHeader.Authorization] = $"Bearer {identityToken}";

            var serverChangesReport = new ServerChangesReportModel<ScanFlowMemberModel>();
            // Offset into the server's result set; it grows by pageSize after each page.
            var skip = 0;

            try
            {
                int itemsTotal;
                do
                {
                    var uri = new StringBuilder(_serverDC + "sync-host-api/odata/v3/scan-flows-members");

                    // Invariant culture keeps the digits and separators of the OData date literal
                    // the same on any host locale.
                    uri.Append("?$filter=UpdatedDate gt " + lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture));
                    uri.Append($"&$skip={skip}");
                    uri.Append($"&$top={pageSize}");

                    var response =
                        _webClient.
                            ExecuteGETOperation(
                                uri.ToString());

                    var deserializeResult =
                        JsonHelper.
                            Deserialize
                                <SyncHostODataCollectionResponseModel<ScanFlowMemberModel>>(
                                    response);

                    serverChangesReport.
                        ChangedItems.
                        AddRange(
                            deserializeResult.Items);

                    skip += pageSize;
                    // The loop stops at the first page shorter than pageSize. Example: with
                    // pageSize 100 and 237 rows, the pages hold 100, 100 and 37 rows at skip 0,
                    // 100 and 200. With exactly 200 rows, a third request returns 0 rows and ends
                    // the loop.
                    itemsTotal = deserializeResult.Items.Count;
                } while (pageSize == itemsTotal);

                // These headers belong to the last page request, so the Date comes from the final
                // response.
                var serverDateTime = _webClient.ResponseHeaders["Date"];

                if (!string.IsNullOrWhiteSpace(serverDateTime) && DateTime.TryParse(serverDateTime, out var dateTimeSyncUpdateList))
                {
                    serverChangesReport.SyncDateTime = dateTimeSyncUpdateList;
                }
                else
                {
                    // A missing or unparseable Date fails the whole call; this throw sits inside
                    // the try, so it also passes through the catch below.
                    throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
                }

                return serverChangesReport;
            }
            catch (Exception ex)
            {
                if (ex is WebException webException)
                {
                    if (webException.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV3", "GetScanFlowMembers");
            }
        }

        /// <summary>
        /// Posts the whole device list as one serialized body and discards whatever the POST
        /// returns.
        /// </summary>
        public virtual void SendLicenseDevices(string identityToken, List<DeviceModel> deviceModels)
        {
            try
            {
                _webClient.
                    Headers
                    [HttpRequestHeader.Authorization] = $"Bearer {identityToken}";

                var uriBase = _serverDC + "sync-host-api/api/v3/scan-flow-device";

                var serialized = JsonHelper.Serialize(deviceModels);

                _webClient.ExecutePOSTOperation(uriBase, serialized);
            }
            catch (Exception ex)
            {
                if (ex is WebException webException)
                {
                    if (webException.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV3", "SendLicenseDevices");
            }
        }

        /// <summary>
        /// Fetches every FTP setting record in one request; like GetScanFlows, it neither pages nor
        /// sets SyncDateTime.
        /// </summary>
        public virtual ServerChangesReportModel<ScanFlowFtpSettingsModel> GetScanFlowFtpSettings(string identityToken)
        {
            _webClient.
                Headers
                [HttpRequestHeader.Authorization] = $"Bearer {identityToken}";

            try
            {
                var uri = _serverDC + "sync-host-api/odata/v3/scan-flow-ftp-settings";

                var response =
                    _webClient.
                        ExecuteGETOperation(
                            uri.ToString());

                var deserializeResult =
                    JsonHelper.
                        Deserialize
                            <SyncHostODataCollectionResponseModel<ScanFlowFtpSettingsModel>>(
                                response);

                var serverChangesReport = new ServerChangesReportModel<ScanFlowFtpSettingsModel>
                {
                    ChangedItems = deserializeResult.Items
                };

                return serverChangesReport;
            }
            catch (Exception ex)
            {
                if (ex is WebException webException)
                {
                    if (webException.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV3", "GetScanFlowFtpSettings");
            }
        }
    }
}
