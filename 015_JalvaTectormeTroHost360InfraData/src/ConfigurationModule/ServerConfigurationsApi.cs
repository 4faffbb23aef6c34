/*
 * Reads the whole server configuration in one GET and deserializes it into
 * ServerConfigurationModel. Many of its properties are declared as interfaces, so a list of
 * concrete-type converters goes with the call. Its token handling and error path match the other
 * API classes: a 401 becomes IdentityUnauthorizedException, and anything else goes to
 * WebExceptionHandler.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System.Net;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ReleaserStorageModule.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.QuotasModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule
{
    public class ServerConfigurationsApi
    {
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public ServerConfigurationsApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        public virtual ServerConfigurationModel GetServerConfiguration(string identityToken)
        {
            //Inclui o token no cabeçalho da requisição
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            try
            {
                // A single unpaged request with no date filter, so each call returns the full
                // configuration.
                var uri = _serverDC + "sync-host-api/api/v1/server-configuration";

                var response = _webClient.ExecuteGETOperation(uri.ToString());

                // The result is returned as deserialized, and SyncDateTime handling does not apply
                // here.
                return JsonHelper.Deserialize<ServerConfigurationModel>(response, GetJsonConverters());
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    var response = (ex as WebException).Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "ServerConfigurationsApi", "GetServerConfiguration");
            }
        }

        /// <summary>
        /// Gives a concrete class for each interface-typed property shown in the configuration
        /// models: quota entries, releaser storage quota, selectable accounts, warning settings,
        /// balance units, prepaid card and toner saving settings. A new interface-typed property
        /// would need its own entry here. A fresh list is built on every call.
        /// </summary>
        private List<ConcreteTypeConverter> GetJsonConverters()
        {
            return new List<ConcreteTypeConverter>() 
                  { 
                    new ConcreteTypeConverter<QuotaConfigurationModel>(),
                    new ConcreteTypeConverter<ReleaserStorageQuotaModel>(),
                    new ConcreteTypeConverter<SelectableAccountsConfigurationModel>(),
                    new ConcreteTypeConverter<QuotaWarningSettingsModel>(),
                    new ConcreteTypeConverter<BalanceUnitModel>(),
                    new ConcreteTypeConverter<PrepaidCardSettingsModel>(),
                    new ConcreteTypeConverter<SaveTonerConfigurationModel>()
                  };
        }


    }
}
