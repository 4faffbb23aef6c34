/*
 * Reads policies and policy memberships from the sync-host OData API with a bearer token, through
 * one client whose EnterpriseKey header is set in the constructor. GetPolicies fetches every
 * policy in a single request. GetPolicyMembers pages through the members changed since a given
 * time and stamps the result with the server's Date header. A 401 reply in either method becomes
 * IdentityUnauthorizedException. Every other failure, including errors raised inside the try, is
 * passed to WebExceptionHandler.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PoliciesModule.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JsonHelper = JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization.JsonHelper;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PoliciesModule
{
    public class PoliciesApi
    {
        #region - Constructors -

        private readonly string _serverDC;

        private readonly CustomWebClient _webClient;

        public PoliciesApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }
        #endregion

        public virtual ServerChangesReportModel<PolicyModel> GetPolicies(string identityToken)
        {
            // Replaces the Authorization header on the shared client, so the token from the latest
            // call is the one sent.
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            try
            {
                var urlBuilder = _serverDC +
                       "sync-host-api/odata/v1/policies";

                var responsePolicies = _webClient.ExecuteGETOperation(urlBuilder.ToString());

                // Behaviors and Filters are interface collections on PolicyModel. These converters
                // give the deserializer PolicyBehaviorModel and PolicyFilterModel to build.
                var policyTypeConverters = new List<ConcreteTypeConverter>
                    {
                        new ConcreteTypeConverter<PolicyBehaviorModel>(),
                        new ConcreteTypeConverter<PolicyFilterModel>()
                    };

                var policiesModel = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<PolicyModel>>(responsePolicies, policyTypeConverters);

                return new ServerChangesReportModel<PolicyModel> { ChangedItems = policiesModel.Items };
            }
            catch (Exception e)
            {
                if (e is WebException)
                {
                    var response = ((WebException)e).Response as HttpWebResponse;
                    if (response != null &&
                        response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(e, "PoliciesApi", "GetPolicies");
            }
        }

        public virtual ServerChangesReportModel<PolicyMemberModel> GetPolicyMembers(DateTime lastSyncDateTime, int pageSize, string identityToken)
        {
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            // AddRange below relies on a new report already holding a ChangedItems list.
            var policyMembersModel = new ServerChangesReportModel<PolicyMemberModel>();

            int currentSkipSize = 0;
            int policiesMembersCount = 0;

            try
            {
                do
                {
                    // Builds ?$filter=UpdatedDate gt <time>&$skip=<n>&$top=<pageSize>. The format
                    // writes T and Z as literal characters and converts nothing, so
                    // lastSyncDateTime has to be UTC for the Z to be true.
                    StringBuilder filter = new StringBuilder("?$filter=UpdatedDate gt " + lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
                    filter.Append(string.Format("&$skip={0}", currentSkipSize));
                    filter.Append(string.Format("&$top={0}", pageSize));

                    var urlBuilder = _serverDC + "sync-host-api/odata/v1/policies-members" + filter;

                    var responsePolicyMembers = _webClient.ExecuteGETOperation(urlBuilder.ToString());
                    var serverPolicyMembers = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<PolicyMemberModel>>(responsePolicyMembers);

                    policyMembersModel.ChangedItems.AddRange(serverPolicyMembers.Items);

                    // Paging stops at the first page that is shorter than pageSize. With pageSize
                    // 100 and 237 changed members, pages of 100, 100 and 37 are read at skip 0,
                    // 100 and 200. With exactly 200 members, a third request returns 0 items and
                    // ends the loop.
                    currentSkipSize += pageSize;
                    policiesMembersCount = serverPolicyMembers.Items.Count;

                } while (pageSize == policiesMembersCount);

                // Read after the loop, so the time comes from the last page's response. It becomes
                // the report's SyncDateTime.
                var responseDateTime = _webClient.ResponseHeaders["Date"];
                DateTime responseDateTimeResult;

                if (!string.IsNullOrWhiteSpace(responseDateTime) && DateTime.TryParse(responseDateTime, out responseDateTimeResult))
                {
                    policyMembersModel.SyncDateTime = responseDateTimeResult;
                }
                else
                {
                    // Thrown inside the try, so the catch below hands it to WebExceptionHandler
                    // too instead of letting it escape directly.
                    throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
                }

                return policyMembersModel;
            }
            catch (Exception e)
            {
                // A 401 on any page discards the members gathered so far.
                if (e is WebException)
                {
                    var response = ((WebException)e).Response as HttpWebResponse;
                    if (response != null &&
                        response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new IdentityUnauthorizedException();
                    }
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(e, "PoliciesApi", "GetPolicyMembers");
            }
        }
    }
}
