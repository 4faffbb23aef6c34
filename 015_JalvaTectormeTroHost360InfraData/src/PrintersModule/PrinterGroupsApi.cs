using tormeTro360.Common.Sync.Domain.PrintersModule.Models;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using System;
using System.Collections.Generic;
using System.Net;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule
{
	/// <summary>
	/// Reads printer cost groups in one unpaged request.
	/// </summary>
	public class PrinterGroupsApi
	{
		#region Attributes

		private readonly string _serverDC;
		private readonly CustomWebClient _webClient;

		#endregion
		#region Constructors
		public PrinterGroupsApi(string serverAddress, string enterpriseKey)
		{
			this._serverDC = serverAddress;
			this._webClient = new CustomWebClient();
			this._webClient.Headers.Add("EnterpriseKey", enterpriseKey);
		}

		#endregion
		#region Methods
		public virtual ServerChangesReportModel<PrinterGroupModel> GetPrinterCostGroupModels(string identityToken)
		{
			_webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

			try
			{
				string endpointUrl = _serverDC + "sync-host-api/odata/v1/printer-groups";
				string responseText = _webClient.ExecuteGETOperation(endpointUrl.ToString());

				//criar uma lista de ConcreteTypeConverter para indicar os tipos concretos que deverão ser utilizados para deserializar as interfaces da nossa estratégia de recolhas e aplicações de custos.
				var jsonConverters = new List<tormeTro.Host.Infra.Framework.DataUtils.Serialization.ConcreteTypeConverter>
				{
					new tormeTro.Host.Infra.Framework.DataUtils.Serialization.ConcreteTypeConverter<MultifunctionalDeviceCostModel>(),
					new tormeTro.Host.Infra.Framework.DataUtils.Serialization.ConcreteTypeConverter<PaperSizeCostModel>(),
					new tormeTro.Host.Infra.Framework.DataUtils.Serialization.ConcreteTypeConverter<List<PaperSizeCostModel>>()
				};

				var recievedData = tormeTro.Host.Infra.Framework.DataUtils.Serialization.JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<PrinterGroupModel>>(responseText, jsonConverters);

				// Holds the full group list; no sync time is recorded.
				var printerGroups = new ServerChangesReportModel<PrinterGroupModel>()
				{
					ChangedItems = recievedData.Items
				};
				return printerGroups;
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
				throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, nameof(PrinterGroupsApi), nameof(GetPrinterCostGroupModels));
			}
		}

		#endregion
	}
}
