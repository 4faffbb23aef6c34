/*
 * Reads the monitoring brand settings for one host key from the DC server as a single model. The
 * constructor stores the key-specific route; the fetch prefixes the server address, downloads JSON
 * through the instance's CustomWebClient and deserializes it, rethrowing any error as
 * MpsServerMonitoringDcApiException with the cause attached.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class MonitoringBrandsApi
    {
        private readonly string _monitoringBrandRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public MonitoringBrandsApi(string serverAddress, string hostKey)
        {
            _monitoringBrandRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "monitoring-brands/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        public MonitoringBrandsModel GetMonitoringBrands()
        {
            // With server address S and key K the request goes to
            // S/PrintHosts/api/print-hosts/K/monitoring-brands/.
            var route = _serverDC + _monitoringBrandRoute;

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<MonitoringBrandsModel>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetMonitoringBrands: " + ex.Message, ex);
            }
        }
    }
}
