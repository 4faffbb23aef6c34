/*
 * Retrieves print host configurations from the DC server for one host key, either the full list or
 * one entry by its configuration key. Both methods share the route built in the constructor and
 * one CustomWebClient, so a setting changed on that client carries over between calls. Any failure
 * becomes MpsServerMonitoringDcApiException.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class ConfigurationsApi
    {
        private readonly string _configurationsRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public ConfigurationsApi(string serverAddress, string hostKey)
        {
            _configurationsRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "configurations/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        public virtual List<ConfigurationModel> GetConfigurations()
        {
            var route = _serverDC + _configurationsRoute;

            try
            {
                // The client keeps UTF-8 after this, so a later GetConfiguration on the same
                // instance also decodes as UTF-8, while one called first uses the encoding set in
                // the CustomWebClient constructor.
                _webClient.Encoding = Encoding.UTF8;
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<List<ConfigurationModel>>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetConfigurations: " + ex.Message, ex);
            }
        }

        public virtual ConfigurationModel GetConfiguration(string printHostConfigurationKey)
        {
            // The key is appended with no trailing slash, so key C gives .../K/configurations/C; a
            // null key leaves the list route.
            var route = _serverDC + _configurationsRoute + printHostConfigurationKey;

            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<ConfigurationModel>(result);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI GetConfiguration: " + ex.Message, ex);
            }
        }
    }
}
