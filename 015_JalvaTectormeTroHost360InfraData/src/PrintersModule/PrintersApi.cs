using tormeTro360.Common.Sync.Domain.PrintersModule.Models;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule
{
	/// <summary>
	/// Reads printers, paged by change date, and merged printers from the portal.
	/// </summary>
	public class PrintersApi
	{
		#region Attributes

		private readonly CustomWebClient _webClient;
		private readonly string _serverDC;

		#endregion
		public PrintersApi(string serverAddress, string enterpriseKey)
		{
			this._serverDC = serverAddress;
			this._webClient = new CustomWebClient();
			this._webClient.Headers.Add("EnterpriseKey", enterpriseKey);
		}

		#region Methods
		/// <summary>
		/// Returns printers updated after lastSyncDateTime, including removed ones, plus the server
		/// time to use as the next lastSyncDateTime.
		/// </summary>
		public virtual ServerChangesReportModel<PrinterModel> GetPrinters(DateTime lastSyncDateTime, int pageSize, string identityToken)
		{
			this._webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

			ServerChangesReportModel<PrinterModel> changedPrintersReport = new ServerChangesReportModel<PrinterModel>();
			int skip = 0;
			int recievedItems = 0;

			try
			{
				do
				{
					StringBuilder endpointUrl = new StringBuilder(this._serverDC + "sync-host-api/odata/v1/printers");
					// The filter is strictly greater than, so an item updated exactly at the
					// stored sync time is not fetched again.
					endpointUrl.Append(string.Concat("?$filter=UpdatedDate gt ", lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")));
					endpointUrl.Append($"&$skip={skip}");
					endpointUrl.Append($"&$top={pageSize}");
					string responseText = this._webClient.ExecuteGETOperation(endpointUrl.ToString());
					var recievedData = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<PrinterModel>>(responseText);
					changedPrintersReport.ChangedItems.AddRange(recievedData.Items);
					// Uses offset paging, so a printer changed on the server between pages can be
					// skipped or repeated.
					skip += pageSize;
					recievedItems = recievedData.Items.Count;
				}
				while (pageSize == recievedItems);

				//o servidor poderá devolver como resposta a data e hora de quando foi efetuado o pedido. Se assim for, iremos guardar este valor como o momento em que foi realizada a última sincronização.
				string serverResponseDateTime = this._webClient.ResponseHeaders["Date"];
				// Fails when the Date header is missing or unparsable, because a local clock could
				// leave gaps or overlaps in the next change window.
				if (!string.IsNullOrWhiteSpace(serverResponseDateTime) && DateTime.TryParse(serverResponseDateTime, out DateTime syncDateTime))
				{
					changedPrintersReport.SyncDateTime = syncDateTime;
				}
				else
				{
					// caso o servidor não nos indique explicitamente o instante do servidor em que a nossa resposta foi processada, iremos lançar uma excepção. 
					// É importante que os dados do servidor estejam sincronizados *dentro do intervalo* de recolha e resposta, sendo que por este motivo não podemos inferir a hora do servidor.
					// por exemplo ter em atenção os problemas de servidor ter uma hora X e o da entidade ter uma hora diferente. 
					throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
				}

				return changedPrintersReport;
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
				throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, nameof(PrintersApi), nameof(GetPrinters));
			}
		}

		/// <summary>
		/// Returns the full list of merged printers each call, without paging or a sync time.
		/// </summary>
		public virtual ServerChangesReportModel<PrinterConsolidationModel> GetPrinterConsolidations(string identityToken)
		{
			this._webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

			try
			{
				// definir qual endpoint iremos efetuar o pedido e efetuar o pedido propriamente dito
				string endpointUrl = this._serverDC + "sync-host-api/odata/v1/consolidated-printers";
				string responseText = this._webClient.ExecuteGETOperation(endpointUrl);

				// interpretar a resposta à nossa questão e a colocar na variável "printerConsolidations";
				var printerConsolidations = new ServerChangesReportModel<PrinterConsolidationModel>();
				var recievedData = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<PrinterConsolidationModel>>(responseText);
				printerConsolidations.ChangedItems.AddRange(recievedData.Items);

				// retornar o resultado
				return printerConsolidations;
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
				throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "PrintersAPI", "GetConsolidatedPrinters");
			}
		}

		#endregion
	}
}
