/*
 * Obtains the generic event list configured for one host key on the DC server. The route is fixed
 * when the object is built; the fetch adds the server address in front, downloads the JSON reply
 * through the instance's CustomWebClient and deserializes it, and any failure is rethrown as
 * MpsServerMonitoringDcApiException.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class GenericEventsApi
    {
        private readonly string _genericEventsRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public GenericEventsApi(string serverAddress, string hostKey)
        {
            _genericEventsRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "generic-events/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        public List<GenericEventModel> GetGenericEvents()
        {
            // For server address S and key K this reads
            // S/PrintHosts/api/print-hosts/K/generic-events/.
            var route = _serverDC + _genericEventsRoute;

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<List<GenericEventModel>>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetGenericEvents: " + ex.Message, ex);
            }
        }
    }
}
