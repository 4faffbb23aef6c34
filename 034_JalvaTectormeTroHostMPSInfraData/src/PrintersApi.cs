/*
 * Talks to the DC server's printer endpoints for one host key: it reads printers for a given last
 * synchronization ID, marks the start and end of a synchronization, and posts the printer set. The
 * class holds no state beyond its route and client, so it does not enforce any order among these
 * calls; that is left to the caller. Failures are wrapped in MpsServerMonitoringDcApiException,
 * except one server validation reply that becomes its own exception type.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;
using System.Globalization;
using System.IO;
using System.Net;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class PrintersApi
    {
        private readonly string _printersRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public PrintersApi(string serverAddress, string hostKey)
        {
            _printersRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "printers/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        public virtual PrintersMonitorationModel GetPrinters(int lastSynchronizationID)
        {
            // The ID becomes the last path segment: 42 with key K gives
            // S/PrintHosts/api/print-hosts/K/printers/42.
            var route = _serverDC + _printersRoute + lastSynchronizationID.ToString();

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<PrintersMonitorationModel>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetPrinters: " + ex.Message, ex);
            }
        }

        public virtual bool StartPrintersSynchronization()
        {
            var route = _serverDC + _printersRoute + "start-synchronization";

            try
            {
                // These markers post an empty body and return only the server's Result flag.
                var result = _webClient.ExecutePOSTOperation(route, String.Empty);
                return JsonHelper.Deserialize<OperationResultModel>(result).Result;
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI StartPrintersSynchronization: " + ex.Message, ex);
            }
        }

        public virtual bool EndPrintersSynchronization()
        {
            var route = _serverDC + _printersRoute + "end-synchronization";

            try
            {
                var result = _webClient.ExecutePOSTOperation(route, String.Empty);
                return JsonHelper.Deserialize<OperationResultModel>(result).Result;
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI EndPrintersSynchronization: " + ex.Message, ex);
            }
        }

        public virtual bool SynchronizePrinters(UpdatePrintersCommand updatePrintersCommand)
        {
            var route = _serverDC + _printersRoute + "set";
            var serializedCommand = string.Empty;

            try
            {
                serializedCommand = JsonHelper.Serialize(updatePrintersCommand, CultureInfo.InvariantCulture, true, false);
                var result = _webClient.ExecutePOSTOperation(route, serializedCommand);
                return JsonHelper.Deserialize<OperationResultModel>(result).Result;
            }
            catch (WebException webEx)
            {
                // The cast gives null when there is no reply, so only an actual HTTP 400 is
                // inspected below.
                HttpWebResponse response = webEx.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.BadRequest)
                {
                    string input = new StreamReader(response.GetResponseStream()).ReadToEnd();
                    // The reply text is lower-cased before the search so the match ignores case; a
                    // 400 about a required addressmac field becomes
                    // MPSPrintersMacAddressValidationException, and any other 400 falls through to
                    // the generic wrap.
                    if (input.ToLower().Contains("the addressmac field is required"))
                    {
                        // Thrown from inside a catch block, so the sibling catch (Exception) below
                        // does not rewrap it and it reaches the caller as is.
                        throw new MPSPrintersMacAddressValidationException("Versão do Servidor MPS não suporta impressoras com MacAddress vazio.");
                    }
                }
                throw new MpsServerMonitoringDcApiException("Error in DcAPI SynchronizePrinters: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI SynchronizePrinters: " + ex.Message, ex);
            }
        }
    }
}
