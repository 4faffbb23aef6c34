/*
 * Pulls users changed since a given time from the server's sync-host OData v1 users endpoint in
 * pages, following the same pattern as the group and member syncs. A shared CustomWebClient
 * carries the EnterpriseKey from the constructor and the bearer token set on each call. Every
 * page's Items are appended to one report, whose SyncDateTime comes from the final response's Date
 * header. A 401 becomes IdentityUnauthorizedException; other failures, including a bad Date
 * header, go through GetHandledApiException.
 */
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ReleaserStorageModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule
{
    public class UsersApi
    {
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public UsersApi(string serverAddress, string enterpriseKey)
        {
            this._serverDC = serverAddress;
            this._webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);

        }
        public virtual ServerChangesReportModel<UserModel> GetUsers(DateTime lastSyncDateTime, int pageSize, string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
            var report = new ServerChangesReportModel<UserModel>();
            int skip = 0;
            int itemCount = 0;
            // The nested account, credential and storage-quota objects are interface-typed on
            // UserModel, so each gets a concrete class; every page shares this list.
            var converters = new List<ConcreteTypeConverter> { new ConcreteTypeConverter<AccountModel>(), new ConcreteTypeConverter<CredentialModel>(), new ConcreteTypeConverter<ReleaserStorageQuotaModel>() };
            try
            {
                do
                {
                    var url = new StringBuilder(_serverDC + "sync-host-api/odata/v1/users");
                    // The value is formatted with a literal Z and no conversion, so callers must
                    // pass UTC; 'gt' excludes users updated exactly at lastSyncDateTime.
                    url.Append("?$filter=UpdatedDate gt " + lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
                    url.Append(string.Format("&$skip={0}", skip));
                    url.Append(string.Format("&$top={0}", pageSize));
                    var result = _webClient.ExecuteGETOperation(url.ToString());
                    var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<UserModel>>(result, converters);
                    report.ChangedItems.AddRange(response.Items);
                    skip = skip + pageSize;
                    // Loop exit test: with pageSize 200 and 400 matches, pages of 200, 200 and 0
                    // arrive, so an exact multiple costs one extra empty request.
                    itemCount = response.Items.Count;
                }
                while (pageSize == itemCount);
                
                var headerDate = _webClient.ResponseHeaders["Date"];
                DateTime parsedHeaderDate;
                // The stamp comes from the server's Date header rather than the local clock, so it
                // reflects the server's time.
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
                    var response = (((WebException)ex).Response as HttpWebResponse);
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "UsersApi", "GetUsers");
            }
        }
    }
}
