/*
 * Reads the host's brand supply monitoring entries from the DC server. The constructor fixes a
 * key-specific route, and the fetch joins it to the server address, downloads JSON with the
 * instance's own CustomWebClient and deserializes it into a list. A failure surfaces as
 * MpsServerMonitoringDcApiException with the original exception kept inside.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class BrandsSuppliesMonitoringApi
    {
        private readonly string _brandsSuppliesMonitoringRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public BrandsSuppliesMonitoringApi(string serverAddress, string hostKey)
        {
            _brandsSuppliesMonitoringRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "brands-supplies-monitoring/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        public List<BrandsSuppliesMonitoringModel> GetBrandsSuppliesMonitoring()
        {
            // With server address S and host key K the route becomes
            // S/PrintHosts/api/print-hosts/K/brands-supplies-monitoring/.
            var route = _serverDC + _brandsSuppliesMonitoringRoute;

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<List<BrandsSuppliesMonitoringModel>>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetBrandsSuppliesMonitoring: " + ex.Message, ex);
            }
        }
    }
}
