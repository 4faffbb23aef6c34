/*
 * Reads scan-flow data from the server's sync-host OData v1 endpoints through one web client that
 * keeps the enterprise key header set at construction. Each method writes the caller's bearer
 * token into that client's Authorization header, sends GET requests and deserializes the OData
 * collection into the V1 models. GetScanFlows returns the whole list from one request;
 * GetScanFlowMembers pages through members updated after a given time and stamps the result with
 * the server's Date header. A 401 becomes IdentityUnauthorizedException and every other failure
 * goes through WebExceptionHandler.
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
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1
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
			_webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

			try
			{
				var requestUrl = new StringBuilder($"{_serverDC}sync-host-api/odata/v1/scan-flows");
				var jsonResult = _webClient.ExecuteGETOperation(requestUrl.ToString());

				// Concrete classes the deserializer uses for the interface-typed properties of
				// ScanFlowModel and its nested models.
				var typeInfoResolvers = new List<ConcreteTypeConverter>
				{
					new ConcreteTypeConverter<StepModel>(),
					new ConcreteTypeConverter<TagModel>(),
					new ConcreteTypeConverter<DestinationModel>(),
					new ConcreteTypeConverter<ScanPropertiesModel>(),
					new ConcreteTypeConverter<IntegrationBehaviorModel>(),
					new ConcreteTypeConverter<DigitalizationFileSettingsModel>()
				};

				var response = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<ScanFlowModel>>(jsonResult, typeInfoResolvers);

				return new ServerChangesReportModel<ScanFlowModel>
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

				throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV1", nameof(GetScanFlows));
			}
		}

		public virtual ServerChangesReportModel<ScanFlowMemberModel> GetScanFlowMembers(DateTime lastSyncDateTime, int pageSize, string identityToken)
		{
			_webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;
			var result = new ServerChangesReportModel<ScanFlowMemberModel>();

			// With pageSize 100 and 230 changed members, requests use skip 0, 100 and 200 and
			// return 100, 100 and 30 items; the short last page ends the loop.
			var skip = 0;
			try
			{
				int itemsCountOnPage;
				do
				{
					var requestUrl = new StringBuilder($"{_serverDC}sync-host-api/odata/v1/scan-flows-members");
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

				// Read after the loop, so this is the server time of the final page request.
				string responseDate = _webClient.ResponseHeaders["Date"];
				if (!string.IsNullOrWhiteSpace(responseDate) && DateTime.TryParse(responseDate, out DateTime syncDateTime))
				{
					result.SyncDateTime = syncDateTime;
				}
				else
				{
					// Thrown inside the try, so the catch below passes it through
					// WebExceptionHandler and the members already gathered are dropped.
					throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
				}

				return result;
			}
			catch (Exception ex)
			{
				if (ex is WebException)
				{
					var httpResponse = (ex as WebException).Response as HttpWebResponse;
					if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.Unauthorized)
						throw new IdentityUnauthorizedException();
				}

				throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ScanFlowsApiV1", nameof(GetScanFlowMembers));
			}
		}
    }
}
