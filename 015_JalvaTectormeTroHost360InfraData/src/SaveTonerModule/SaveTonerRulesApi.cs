using tormeTro360.Common.Sync.Domain.SaveTonerModule.Models;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SaveTonerModule.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SaveTonerModule
{
	/// <summary>
	/// Reads toner-saving rules and their printer and manufacturer-filter members from the portal,
	/// authenticating with the enterprise key and a per-call bearer token.
	/// </summary>
	public class SaveTonerRulesApi
	{
		#region Attributes

		private readonly string _serverDC;
		private readonly CustomWebClient _webClient;

		#endregion
		#region Constructors
		/// <summary>
		/// The enterprise key header is set once here, and the one web client is reused by every
		/// call, so one instance should not serve concurrent requests.
		/// </summary>
		public SaveTonerRulesApi(string serverAddress, string enterpriseKey)
		{
			this._serverDC = serverAddress;
			this._webClient = new CustomWebClient();
			this._webClient.Headers.Add("EnterpriseKey", enterpriseKey);
		}

		#endregion
		#region Methods
		/// <summary>
		/// Returns every rule in one request, with no paging and no change filter, so the result is
		/// the full current set.
		/// </summary>
		public virtual List<SaveTonerRuleModel> GetRules(string identityToken)
		{
			// The authorization header is overwritten on each call so a refreshed token replaces
			// the previous one.
			_webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

			try
			{
				string endpointUrl = _serverDC + "sync-host-api/odata/v1/save-toner-rules";
				string responseText = _webClient.ExecuteGETOperation(endpointUrl);
				return JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<SaveTonerRuleModel>>(responseText).Items;
			}
			catch (Exception ex)
			{
				if (ex is WebException)
				{
					var response = (ex as WebException).Response as HttpWebResponse;
					if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
					{
						// se for o erro de autorização, ou seja, o token que utilizamos para autenticar o pedido deixou de ser válido e precisamos pedir a recolha de um novo, lançamos uma excepção específica.
						throw new IdentityUnauthorizedException();
					}
				}

				// qualquer outro erro de rede, realibidade ou específico de API, será corretamente processado e lançado com  este exception handler
				throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, nameof(SaveTonerRulesApi), nameof(GetRules));
			}
		}

		/// <summary>
		/// Collects printer members changed after lastSyncDateTime, page by page, and stamps the
		/// report with the server's own time.
		/// </summary>
		public virtual ServerChangesReportModel<SaveTonerRulePrinterMemberModel> GetSaveTonerRulePrinterMembers(DateTime lastSyncDateTime, int pageSize, string identityToken)
		{
			this._webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

			ServerChangesReportModel<SaveTonerRulePrinterMemberModel> changedSaveTonerRulePrinterMembersReport = new ServerChangesReportModel<SaveTonerRulePrinterMemberModel>();
			// Skip advances by pageSize per page; with pageSize 50 the requests use skip 0, 50,
			// 100, and so on.
			int skip = 0;
			int recievedItems = 0;

			try
			{
				do
				{
					StringBuilder endpointUrl = new StringBuilder(this._serverDC + "sync-host-api/odata/v1/save-toner-rules-members-printers");
					// The date is formatted with a literal Z and is not converted, so
					// lastSyncDateTime must already be in UTC or the filter window shifts.
					endpointUrl.Append(string.Concat("?$filter=UpdatedDate gt ", lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")));
					endpointUrl.Append($"&$skip={skip}");
					endpointUrl.Append($"&$top={pageSize}");
					string responseText = this._webClient.ExecuteGETOperation(endpointUrl.ToString());
					var recievedData = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<SaveTonerRulePrinterMemberModel>>(responseText);
					changedSaveTonerRulePrinterMembersReport.ChangedItems.AddRange(recievedData.Items);
					skip += pageSize;
					// A page shorter than pageSize ends the loop; a full last page costs one extra
					// request that returns nothing. A pageSize of zero makes a single request.
					recievedItems = recievedData.Items.Count;
				}
				while (pageSize == recievedItems);

				//o servidor poderá devolver como resposta a data e hora de quando foi efetuado o pedido. Se assim for, iremos guardar este valor como o momento em que foi realizada a última sincronização.
				string serverResponseDateTime = this._webClient.ResponseHeaders["Date"];
				// The Date header of the last page is used as the next sync point, so the next
				// filter is based on server time and not on the local clock.
				if (!string.IsNullOrWhiteSpace(serverResponseDateTime) && DateTime.TryParse(serverResponseDateTime, out DateTime syncDateTime))
				{
					changedSaveTonerRulePrinterMembersReport.SyncDateTime = syncDateTime;
				}
				else
				{
					// caso o servidor não nos indique explicitamente o instante do servidor em que a nossa resposta foi processada, iremos lançar uma excepção. 
					// É importante que os dados do servidor estejam sincronizados *dentro do intervalo* de recolha e resposta, sendo que por este motivo não podemos inferir a hora do servidor.
					// por exemplo ter em atenção os problemas de servidor ter uma hora X e o da entidade ter uma hora diferente. 
					throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
				}

				return changedSaveTonerRulePrinterMembersReport;
			}
			catch (Exception ex)
			{
				if (ex is WebException)
				{
					var response = (ex as WebException).Response as HttpWebResponse;
					if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
					{
						// se for o erro de autorização, ou seja, o token que utilizamos para autenticar o pedido deixou de ser válido e precisamos pedir a recolha de um novo, lançamos uma excepção específica.
						throw new IdentityUnauthorizedException();
					}
				}
				// qualquer outro erro de rede, realibidade ou específico de API, será corretamente processado e lançado com  este exception handler
				throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, nameof(SaveTonerRulesApi), nameof(GetSaveTonerRulePrinterMembers));
			}
		}

		/// <summary>
		/// Same paging as the printer members, but each item carries an interface-typed filter that
		/// needs a concrete type to deserialize.
		/// </summary>
		public virtual ServerChangesReportModel<SaveTonerRuleManufacturerFilterMemberModel> GetSaveTonerRuleManufacturerFilterMembers(DateTime lastSyncDateTime, int pageSize, string identityToken)
		{
			//sempre que efetuamos um pedido, temos que definir o token de autenticação do utilizador
			this._webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

			ServerChangesReportModel<SaveTonerRuleManufacturerFilterMemberModel> changedSaveTonerRuleManufacturerFilterMembersReport = new ServerChangesReportModel<SaveTonerRuleManufacturerFilterMemberModel>();
			int skip = 0;
			int recievedItems = 0;

			try
			{
				do
				{
					StringBuilder endpointUrl = new StringBuilder(this._serverDC + "sync-host-api/odata/v1/save-toner-rules-members-filters");
					endpointUrl.Append(string.Concat("?$filter=UpdatedDate gt ", lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")));
					endpointUrl.Append($"&$skip={skip}");
					endpointUrl.Append($"&$top={pageSize}");
					string responseText = this._webClient.ExecuteGETOperation(endpointUrl.ToString());

					// configurar conversões de tipos
					var jsonConverters = new List<ConcreteTypeConverter>
					{
						new ConcreteTypeConverter<ManufacturerFilterModel>()
					};

					// deserializar a resposta do pedido
					var recievedData = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<SaveTonerRuleManufacturerFilterMemberModel>>(responseText, jsonConverters);

					changedSaveTonerRuleManufacturerFilterMembersReport.ChangedItems.AddRange(recievedData.Items);
					skip += pageSize;
					recievedItems = recievedData.Items.Count;
				}
				while (pageSize == recievedItems);

				//o servidor poderá devolver como resposta a data e hora de quando foi efetuado o pedido. Se assim for, iremos guardar este valor como o momento em que foi realizada a última sincronização.
				string serverResponseDateTime = this._webClient.ResponseHeaders["Date"];
				if (!string.IsNullOrWhiteSpace(serverResponseDateTime) && DateTime.TryParse(serverResponseDateTime, out DateTime syncDateTime))
				{
					changedSaveTonerRuleManufacturerFilterMembersReport.SyncDateTime = syncDateTime;
				}
				else
				{
					// caso o servidor não nos indique explicitamente o instante do servidor em que a nossa resposta foi processada, iremos lançar uma excepção. 
					// É importante que os dados do servidor estejam sincronizados *dentro do intervalo* de recolha e resposta, sendo que por este motivo não podemos inferir a hora do servidor.
					// por exemplo ter em atenção os problemas de servidor ter uma hora X e o da entidade ter uma hora diferente. 
					throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
				}

				return changedSaveTonerRuleManufacturerFilterMembersReport;
			}
			catch (Exception ex)
			{
				// A 401 becomes IdentityUnauthorizedException so the caller can fetch a new token
				// and retry; every other failure goes through the shared handler.
				if (ex is WebException)
				{
					var response = (ex as WebException).Response as HttpWebResponse;
					if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
					{
						// se for o erro de autorização, ou seja, o token que utilizamos para autenticar o pedido deixou de ser válido e precisamos pedir a recolha de um novo, lançamos uma excepção específica.
						throw new IdentityUnauthorizedException();
					}
				}
				// qualquer outro erro de rede, realibidade ou específico de API, será corretamente processado e lançado com  este exception handler
				throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, nameof(SaveTonerRulesApi), nameof(GetSaveTonerRuleManufacturerFilterMembers));
			}
		}

		#endregion
	}
}
