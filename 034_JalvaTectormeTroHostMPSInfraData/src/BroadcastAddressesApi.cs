/*
 * Fetches the broadcast address settings for one host key from the DC server as a single JSON
 * object. The route is built once in the constructor; each call prefixes the server address, runs
 * a GET through the instance's CustomWebClient and deserializes the body, wrapping any error with
 * the cause kept inside.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class BroadcastAddressesApi
    {
        private readonly string _broadcastAddressesRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public BroadcastAddressesApi(string serverAddress, string hostKey)
        {
            _broadcastAddressesRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "broadcast-addresses/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        /// <summary>
        /// Virtual, so a subclass can replace the lookup; for server address S and key K the route
        /// is S/PrintHosts/api/print-hosts/K/broadcast-addresses/.
        /// </summary>
        public virtual BroadcastAddressModel GetBroadcastAddresses()
        {
            var route = _serverDC + _broadcastAddressesRoute;

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<BroadcastAddressModel>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetBroadcastAddresses: " + ex.Message, ex);
            }
        }
    }
}
