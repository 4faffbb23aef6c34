/*
 * Retrieves the SNMP community list configured for one host key on the DC server. The route is
 * fixed in the constructor; the fetch joins it to the server address, downloads JSON through the
 * instance's CustomWebClient and deserializes it into a list, rethrowing any failure as
 * MpsServerMonitoringDcApiException with the original inside.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class SnmpCommunitiesApi
    {
        private readonly string _snmpCommunitiesRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public SnmpCommunitiesApi(string serverAddress, string hostKey)
        {
            _snmpCommunitiesRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "snmp-communities/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        /// <summary>
        /// Virtual so a subclass can substitute the list; server address S and key K give
        /// S/PrintHosts/api/print-hosts/K/snmp-communities/.
        /// </summary>
        public virtual List<SnmpCommunityModel> GetSnmpCommunities()
        {
            var route = _serverDC + _snmpCommunitiesRoute;

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<List<SnmpCommunityModel>>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetSnmpCommunities: " + ex.Message, ex);
            }
        }
    }
}
