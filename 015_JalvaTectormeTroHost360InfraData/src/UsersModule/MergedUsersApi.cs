/*
 * Fetches merged users from the 360 sync-host API using a bearer identity token. GetMergedUsers
 * sets the Authorization header and GETs the OData merged-users endpoint. It returns the
 * response's Items as the ChangedItems of a ServerChangesReportModel. A 401 response becomes
 * IdentityUnauthorizedException, which separates a rejected token from other failures; those go
 * through WebExceptionHandler.
 */
using System;
using System.Net;

using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule
{
    /// <summary>
    /// Executes Users GET requests to the 360 server
    /// </summary>
    public class MergedUsersApi
    {

        private readonly string _serverDC;

        private readonly CustomWebClient _webClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="MergedUsersApi"/> class.
        /// </summary>
        /// <param name="serverAddress">The server address.</param>
        /// <param name="enterpriseKey">The customer key.</param>
        public MergedUsersApi(string serverAddress, string enterpriseKey)
        {
            this._serverDC = serverAddress;
            this._webClient = new CustomWebClient();
            // EnterpriseKey is sent on every request made by this instance.
            this._webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        /// <summary>
        /// Gets the Merged Users
        /// </summary>
        /// <returns>Merged users.</returns>      
        public virtual ServerChangesReportModel<MergedUsersModel> GetMergedUsers(string identityToken)
        {
            // The header is set before the try and stays on the shared client, so it keeps the
            // last token until the next call replaces it.
            this._webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            try
            {
                var changedMergedUsersUrl = this._serverDC + "sync-host-api/odata/v1/merged-users";

                // The request carries no paging parameters; a single response supplies every item
                // this method returns.
                string result = _webClient.ExecuteGETOperation(changedMergedUsersUrl.ToString());

                var odata = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<MergedUsersModel>>(result);

                // Only ChangedItems is set here.
                var mergedUsers = new ServerChangesReportModel<MergedUsersModel>
                {
                    ChangedItems = odata.Items,
                };
                return mergedUsers;
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    HttpWebResponse errorResponse = ((WebException)ex).Response as HttpWebResponse;
                    // This check runs before the general handler, so a 401 becomes
                    // IdentityUnauthorizedException rather than a Portal360ServerApiException.
                    if (errorResponse != null && errorResponse.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "MergedUsersApi", "GetMergedUsers");
            }
        }
    }
}
