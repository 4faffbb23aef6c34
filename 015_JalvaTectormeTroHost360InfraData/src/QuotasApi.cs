/*
 * Works with the 360 quotas API for one enterprise key. It reads printer quota balances page by
 * page, posts debit updates and debits, and registers printers. All calls share one
 * CustomWebClient that carries the EnterpriseKey header, and all commands are serialized with
 * JsonHelper. Failures become Portal360ServerApiException, mostly through WebExceptionHandler.
 * SendDebits also maps marker strings in the server's error body to typed exception kinds.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api
{
    public class QuotasApi
    {
        private readonly string _serverDC;

        private readonly CustomWebClient _webClient;

        public QuotasApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        public virtual List<PrinterBalanceModel> GetQuotasBalances(int hostID, int pageSize)
        {
            List<PrinterBalanceModel> balances = new List<PrinterBalanceModel>();

            // skip is the OData offset; it grows by pageSize after each request.
            int skip = 0;
            int resultCount = 0;
            try
            {
                do
                {
                    // Paging uses OData $skip and $top; for example hostID 7, pageSize 50 and skip
                    // 100 request ...quotas-printers-balances?hostId=7&$skip=100&$top=50.
                    string url = string.Format("{0}quotas-api/odata/quotas-printers-balances?hostId={1}&$skip={2}&$top={3}", _serverDC, hostID, skip, pageSize);

                    string result = _webClient.ExecuteGETOperation(url);
                    var odata = JsonHelper.Deserialize<PrinterQuotasODataCollectionResponseModel<PrinterBalanceModel>>(result);

                    resultCount = odata.Value.Count;

                    balances.AddRange(odata.Value);

                    // A full page means more may follow. With pageSize 100 and 250 balances the
                    // loop fetches 100, 100 and 50, then stops; with exactly 200 it makes a third
                    // request that returns 0.
                    skip = skip + pageSize;

                } while (pageSize == resultCount);

                return balances;
            }
            catch (Exception ex)
            {
                // A failure on any page discards the balances already gathered, because nothing is
                // returned.
                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "QuotasAPI", "GetQuotasBalances");
            }
        }

        public virtual List<PrinterBalanceModel> UpdateDebit(UpdateDebitCommand updateDebitCommand)
        {
            // This runs before the try, so a serialization error is not converted by
            // WebExceptionHandler.
            string commandSerialized = JsonHelper.Serialize(updateDebitCommand);

            string url = _serverDC + "quotas-api/api/quotas/printers/update-debit/";
            try
            {
                string result = _webClient.ExecutePOSTOperation(url, commandSerialized);

                // The server's response is parsed as the list of resulting printer balances.
                return JsonHelper.Deserialize<List<PrinterBalanceModel>>(result);
            }
            catch (Exception ex)
            {
                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "QuotasAPI", "UpdateDebit");
            }
        }

        public virtual void SendDebits(List<DebitCommand> debitsCommand)
        {

            try
            {
                string commandSerialized = JsonHelper.Serialize(debitsCommand);
                _webClient.Encoding = System.Text.Encoding.UTF8;
                // The response body is ignored; success means only that no exception was raised.
                _webClient.ExecutePOSTOperation(_serverDC + "quotas-api/api/quotas/printers/debits", commandSerialized);
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    string responseContent = new System.IO.StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();
                    if (!string.IsNullOrWhiteSpace(responseContent))
                    {
                        // Marker strings in the error body select typed exceptions: the
                        // object-type marker gives QuotaObjectTypeHasChanged and the behavior-type
                        // marker gives QuotasDisabled; any other non-blank body is appended to the
                        // message.
                        if (responseContent.Contains("@@360InvalidQuotasObjectType"))
                            throw new Portal360ServerApiException(Portal360ServerApiExceptionType.QuotaObjectTypeHasChanged);

                        if (responseContent.Contains("@@360InvalidQuotasBehaviorType"))
                            throw new Portal360ServerApiException(Portal360ServerApiExceptionType.QuotasDisabled);

                        throw new Portal360ServerApiException("Error in QuotasAPI SendDebits: " + webEx.Message + "\r\n Server response: " + responseContent, webEx);
                    }
                }

                // Reached when there is no response or its body is blank.
                throw new Portal360ServerApiException("Error in QuotasAPI SendDebits: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the WebException handler above do not reach this
                // clause; it sees only non-web failures, such as serialization errors.
                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "QuotasAPI", "SendDebits");
            }
        }

        public virtual List<RegisteredPrinterModel> SendUnsynchronizedPrinters(List<CreatePrinterCommand> createPrintersCommand)
        {
            try
            {
                string commandSerialized = JsonHelper.Serialize(createPrintersCommand);

                string result = _webClient.ExecutePOSTOperation(_serverDC + "quotas-api/api/quotas/printers/", commandSerialized);

                // The server replies with the printers it registered, parsed as
                // RegisteredPrinterModel items.
                return JsonHelper.Deserialize<List<RegisteredPrinterModel>>(result);
            }
            catch (Exception ex)
            {
                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "QuotasAPI", "SendUnsynchronizedPrinters");
            }
        }
    }
}
