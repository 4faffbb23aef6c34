/*
 * Probes the DC server without a host key, under /PrintHosts/api/status/: IsWorking reads a JSON
 * boolean and GetVersion reads the body as an integer. Each method builds its route per call from
 * the stored prefix and uses the instance's CustomWebClient.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using System;
using System.Net;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class StatusApi
    {
        private readonly string _statusRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public StatusApi(string serverAddress)
        {
            _statusRoute = BaseApi.GetApiBaseAddress() + "status/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        public bool IsWorking()
        {
            var route = _serverDC + _statusRoute + "is-working";

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                // The body must deserialize as a JSON true or false.
                return JsonHelper.Deserialize<bool>(result);
            }
            catch (WebException webEx)
            {
                HttpWebResponse response = webEx.Response as HttpWebResponse;
                // A 404 counts as not working instead of an error; any other HTTP status, or a
                // missing reply, is wrapped and thrown.
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    return false;
                }
                throw new MpsServerMonitoringDcApiException("Error in DcAPI IsWorking: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI IsWorking: " + ex.Message, ex);
            }
        }

        public int GetVersion()
        {
            var route = _serverDC + _statusRoute + "version";

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                // The raw body is parsed directly, so "12" gives 12, while a quoted or non-numeric
                // body throws and is wrapped below.
                return Convert.ToInt32(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI version: " + ex.Message, ex);
            }
        }
    }
}
