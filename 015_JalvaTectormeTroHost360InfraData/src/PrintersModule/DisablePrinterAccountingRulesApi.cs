using tormeTro360.Common.Sync.Domain.PrintersModule.Models;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System;
using System.Net;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule
{
	/// <summary>
	/// Reads rules that turn off print accounting; the whole list is returned every time, without
	/// paging or a date filter.
	/// </summary>
	public class DisablePrinterAccountingRulesApi
	{
		#region Attributes

		private readonly string _serverDC;
		private readonly CustomWebClient _webClient;

		#endregion
		#region Constructors
		public DisablePrinterAccountingRulesApi(string serverAddress, string enterpriseKey)
		{
			this._serverDC = serverAddress;
			this._webClient = new CustomWebClient();
			this._webClient.Headers.Add("EnterpriseKey", enterpriseKey);
		}

		#endregion
		#region Methods
		public virtual ServerChangesReportModel<DisablePrinterAccountingRuleModel> GetDisablePrinterAccountingRuleModels(string identityToken)
		{
			_webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

			try
			{
				string endpointUrl = _serverDC + "sync-host-api/odata/v1/printer-billing-rules";
				string responseText = _webClient.ExecuteGETOperation(endpointUrl.ToString());
				var recievedData = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<DisablePrinterAccountingRuleModel>>(responseText);
				// SyncDateTime is left unset, as no change window is tracked for this list.
				ServerChangesReportModel<DisablePrinterAccountingRuleModel> changedDisablePrinterAccountingRulesReport = new ServerChangesReportModel<DisablePrinterAccountingRuleModel>()
				{
					ChangedItems = recievedData.Items
				};
				return changedDisablePrinterAccountingRulesReport;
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
				throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, nameof(DisablePrinterAccountingRulesApi), nameof(GetDisablePrinterAccountingRuleModels));
			}
		}

		#endregion
	}
}
