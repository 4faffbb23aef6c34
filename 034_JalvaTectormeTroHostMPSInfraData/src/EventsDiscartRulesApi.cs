/*
 * Downloads the event discard rules for one host key from the DC server and returns them as a
 * list. The constructor fixes the route; the fetch prefixes the server address, runs a JSON GET on
 * the instance's CustomWebClient and deserializes, turning any failure into
 * MpsServerMonitoringDcApiException with the cause kept inside.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class EventsDiscartRulesApi
    {
        private readonly string _eventsDiscartRulesRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public EventsDiscartRulesApi(string serverAddress, string hostKey)
        {
            _eventsDiscartRulesRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "events-discart-rules/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        public List<EventsDiscartRuleModel> GetDiscartRules()
        {
            // With server address S and key K the route is
            // S/PrintHosts/api/print-hosts/K/events-discart-rules/.
            var route = _serverDC + _eventsDiscartRulesRoute;

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<List<EventsDiscartRuleModel>>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetDiscartRules: " + ex.Message, ex);
            }
        }
    }
}
