/*
 * Loads the HTTP authentication entries stored for one host key on the DC server. The constructor
 * computes the key-specific route once, and the fetch prepends the server address, performs a JSON
 * GET with the instance's CustomWebClient and turns the body into a list, wrapping network or
 * parsing errors in MpsServerMonitoringDcApiException.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class HttpAuthenticationsApi
    {
        private readonly string _httpAuthenticationsRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public HttpAuthenticationsApi(string serverAddress, string hostKey)
        {
            _httpAuthenticationsRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "http-authentications/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        /// <summary>
        /// Virtual, so a subclass may override the fetch; key K with server address S gives
        /// S/PrintHosts/api/print-hosts/K/http-authentications/.
        /// </summary>
        public virtual List<HttpAuthenticationModel> GetHttpAuthentications()
        {
            var route = _serverDC + _httpAuthenticationsRoute;

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<List<HttpAuthenticationModel>>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetHttpAuthentications: " + ex.Message, ex);
            }
        }
    }
}
