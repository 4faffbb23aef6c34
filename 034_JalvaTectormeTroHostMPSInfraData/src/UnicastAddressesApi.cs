/*
 * Fetches the unicast address settings for one host key from the DC server as one model. The
 * constructor builds the route once; the fetch adds the server address, runs a JSON GET through
 * the instance's CustomWebClient and deserializes the reply, wrapping any error in
 * MpsServerMonitoringDcApiException.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class UnicastAddressesApi
    {
        private readonly string _unicastAddressesRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public UnicastAddressesApi(string serverAddress, string hostKey)
        {
            _unicastAddressesRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "unicast-addresses/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        /// <summary>
        /// Virtual, so a subclass can supply the model; key K with server address S gives
        /// S/PrintHosts/api/print-hosts/K/unicast-addresses/.
        /// </summary>
        public virtual UnicastAddressModel GetUnicastAddresses()
        {
            var route = _serverDC + _unicastAddressesRoute;

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<UnicastAddressModel>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetUnicastAddresses: " + ex.Message, ex);
            }
        }
    }
}
