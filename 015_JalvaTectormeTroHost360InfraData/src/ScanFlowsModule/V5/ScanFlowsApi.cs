/*
 * Reads scan-flow configuration from the server's sync-host OData v5 endpoints: flows, SharePoint
 * settings, FTP settings and paged flow members. The constructor fixes the base address and an
 * EnterpriseKey header on one CustomWebClient that every call reuses. Each call then overwrites
 * the Authorization header with the given bearer token, issues GETs and deserializes a
 * SyncHostODataCollectionResponseModel, whose Items become ChangedItems of a
 * ServerChangesReportModel. Every method maps an HTTP 401 carried by a WebException to
 * IdentityUnauthorizedException, and routes any other failure through
 * WebExceptionHandler.GetHandledApiException, tagged with the class and method name.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5
{
    public class ScanFlowsApi
    {
        /// <summary>
        /// Endpoint paths are appended to this base with no separator, so it must end with a slash:
        /// a base ending in '/' plus 'sync-host-api/odata/v5/scan-flows' gives a valid path, while
        /// a base without the slash runs host and path together.
        /// </summary>
        private readonly string _serverDC;
        /// <summary>
        /// Headers set on this client persist across calls, which is why each method reassigns
        /// Authorization before it sends its request.
        /// </summary>
        private readonly CustomWebClient _webClient;
        public ScanFlowsApi(string serverAddress, string enterpriseKey)
        {
            this._serverDC = serverAddress;
            this._webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        public virtual ServerChangesReportModel<ScanFlowModel> GetScanFlows(string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
            try
            {
                var url = _serverDC + "sync-host-api/odata/v5/scan-flows";
                var result = _webClient.ExecuteGETOperation(url.ToString());
                // Scan-flow JSON holds interface-typed members, so each listed model is handed to
                // the deserializer as the concrete class for its part of the tree; this list is
                // built anew on every call.
                var converters = new List<ConcreteTypeConverter> { new ConcreteTypeConverter<StepModel>(),
                    new ConcreteTypeConverter<TagModel>(), new ConcreteTypeConverter<DestinationModel>(),
                    new ConcreteTypeConverter<ScanPropertiesModel>(), new ConcreteTypeConverter<IntegrationBehaviorModel>(),
                    new ConcreteTypeConverter<DigitalizationFileSettingsModel>(), new ConcreteTypeConverter<SharePointDestinationModel>() };
                var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ScanFlowModel>>(result, converters);
                // One unfiltered request returns the whole set, and SyncDateTime is left unset,
                // unlike the paged members call.
                return new ServerChangesReportModel<ScanFlowModel>{ChangedItems = response.Items};
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    //identity has been revoked
                    var response = (((WebException)ex).Response as HttpWebResponse);
                    // Only a 401 carried in the exception's response counts as a revoked identity.
                    // Timeouts or connection failures have no HttpWebResponse and fall through to
                    // the generic handler.
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV5", "GetScanFlows");
            }
        }

        public virtual ServerChangesReportModel<ScanFlowSharePointSettingsModel> GetScanFlowSharePointSettings(string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
            try
            {
                var url = _serverDC + "sync-host-api/odata/v5/scan-flow-sharepoint-settings";
                var result = _webClient.ExecuteGETOperation(url.ToString());
                var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ScanFlowSharePointSettingsModel>>(result);
                return new ServerChangesReportModel<ScanFlowSharePointSettingsModel> { ChangedItems = response.Items };
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    //identity has been revoked
                    var response = (((WebException)ex).Response as HttpWebResponse);
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV5", "GetScanFlowSharePointSettings");
            }
        }

        /// <summary>
        /// Pulls only members whose UpdatedDate is strictly after lastSyncDateTime, page by page,
        /// and sets the report's SyncDateTime from the Date header of the last response.
        /// </summary>
        public virtual ServerChangesReportModel<ScanFlowMemberModel> GetScanFlowMembers(DateTime lastSyncDateTime,
            int pageSize, string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
            var report = new ServerChangesReportModel<ScanFlowMemberModel>();
            int skip = 0;
            int itemCount = 0;
            try
            {
                do
                {
                    var url = new StringBuilder(_serverDC + "sync-host-api/odata/v5/scan-flows-members");
                    // The time gets no UTC conversion and a literal Z is appended, so
                    // lastSyncDateTime must already be UTC; 'gt' excludes rows stamped exactly at
                    // that instant.
                    url.Append("?$filter=UpdatedDate gt " + lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
                    url.Append(string.Format("&$skip={0}", skip));
                    url.Append(string.Format("&$top={0}", pageSize));
                    var result = _webClient.ExecuteGETOperation(url.ToString());
                    var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ScanFlowMemberModel>>(result);
                    report.ChangedItems.AddRange(response.Items);
                    skip = skip + pageSize;
                    // The loop ends on the first page shorter than pageSize. With pageSize 100 and
                    // 250 matches it fetches 100, 100, then 50 and stops; with exactly 200 matches
                    // it needs a third request that returns 0.
                    itemCount = response.Items.Count;
                } while (pageSize == itemCount);

                // ResponseHeaders reflects the final page's response, so this stamp comes from the
                // last request of the loop.
                var headerDate = _webClient.ResponseHeaders["Date"];
                DateTime parsedHeaderDate;
                if (!string.IsNullOrWhiteSpace(headerDate) && DateTime.TryParse(headerDate, out parsedHeaderDate))
                {
                    report.SyncDateTime = parsedHeaderDate;
                }
                else
                {
                    // Thrown inside the try, so the catch below takes it and passes it through
                    // GetHandledApiException like any other failure that is not a WebException.
                    throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
                }
                return report;
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    //identity has been revoked
                    var response = (((WebException)ex).Response as HttpWebResponse);
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(
                    ex, "ScanFlowsApiV5", "GetScanFlowMembers");
            }
        }

        public virtual ServerChangesReportModel<ScanFlowFtpSettingsModel> GetScanFlowFtpSettings(
            string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
            try
            {
                var url = _serverDC + "sync-host-api/odata/v5/scan-flow-ftp-settings";
                var result = _webClient.ExecuteGETOperation(url.ToString());
                // One request, with no paging and no converters; SyncDateTime stays unset.
                var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ScanFlowFtpSettingsModel>>(result);
                return new ServerChangesReportModel<ScanFlowFtpSettingsModel> { ChangedItems = response.Items };
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    //identity has been revoked
                    var response = (((WebException)ex).Response as HttpWebResponse);
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV5", "GetScanFlowFtpSettings");
            }
        }
    }
}
