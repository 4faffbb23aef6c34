/*
 * Pulls user groups changed since a given time from the server's sync-host OData v1 endpoint, page
 * by page. One CustomWebClient, created with the EnterpriseKey header, is reused for every
 * request. GetUserGroups sets the bearer token, loops $skip/$top requests until a short page
 * arrives, gathers every page into one report, then stamps the report with the server's Date
 * header. A 401 becomes IdentityUnauthorizedException, and all other errors go through
 * GetHandledApiException.
 */
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule
{
    public class UserGroupsApi
    {
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;
        public UserGroupsApi(string serverAddress, string enterpriseKey)
        {
            this._serverDC = serverAddress;
            this._webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }
        public virtual ServerChangesReportModel<UserGroupModel> GetUserGroups(DateTime lastSyncDateTime, int pageSize, string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
            var report = new ServerChangesReportModel<UserGroupModel>();
            int skip = 0;
            int itemCount = 0;
            // Built once outside the loop and reused for every page; it maps each group's
            // interface-typed members onto UserGroupMemberModel.
            var converters = new List<ConcreteTypeConverter> { new ConcreteTypeConverter<UserGroupMemberModel>() };
            try
            {
                do
                {
                    var url = new StringBuilder(_serverDC + "sync-host-api/odata/v1/users-groups");
                    // No UTC conversion is applied before the literal Z, so lastSyncDateTime must
                    // already be UTC; the strict 'gt' skips groups updated exactly at that time.
                    url.Append("?$filter=UpdatedDate gt " + lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
                    url.Append(string.Format("&$skip={0}", skip));
                    url.Append(string.Format("&$top={0}", pageSize));
                    var result = _webClient.ExecuteGETOperation(url.ToString());
                    var response =
                        JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<UserGroupModel>>(result, converters);
                    report.ChangedItems.AddRange(response.Items);
                    skip = skip + pageSize;
                    // A full page triggers another request: pageSize 50 with 120 groups gives
                    // pages of 50, 50 and 20, and the loop stops after three calls.
                    itemCount = response.Items.Count;
                } while (pageSize == itemCount);
                
                // Read after the loop, so this is the Date of the last page's response. If it is
                // missing or unparseable, the InvalidSyncDateTime exception below is caught by the
                // same catch and handled there.
                var headerDate = _webClient.ResponseHeaders["Date"];
                DateTime parsedHeaderDate;
                if (!string.IsNullOrWhiteSpace(headerDate) && DateTime.TryParse(headerDate, out parsedHeaderDate))
                {
                    report.SyncDateTime = parsedHeaderDate;
                }
                else
                {
                    throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
                }
                return report;
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    //identity has been revoked
                    var response = (((WebException) ex).Response as HttpWebResponse);
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "UserGroupsApi", "GetUserGroups");
            }
        }
    }
}
