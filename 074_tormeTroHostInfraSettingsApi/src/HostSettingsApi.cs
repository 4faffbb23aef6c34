/*
 * Fetches a host's install settings by sending a GET to a fixed route on the given host address
 * and deserializing the JSON reply into HostInstallSettingsModel. Any failure, in the request or
 * in deserialization, is rethrown as the exception that WebExceptionHandler builds for
 * HostApiException.
 */
using System;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using tormeTro.Host.Infra.Settings.Api.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace tormeTro.Host.Infra.Settings.Api
{
    public class HostSettingsApi
    {
        private readonly string _hostAddress;

        /// <summary>
        /// One client is created per instance and reused for each call.
        /// </summary>
        private readonly CustomWebClient _webClient;

        private const string _hostSettingsRoute = "JalvaTec/tormeTro/Host/Settings";

        public HostSettingsApi(string hostAddres)
        {
            _hostAddress = hostAddres;
            _webClient = new CustomWebClient();
        }

        public HostInstallSettingsModel GetHostSettings()
        {
            try
            {
                var route = $"http://{this._hostAddress}:56562/JalvaTec/tormeTro/Host/Settings/HostInstallSettings";

                return JsonHelper.Deserialize<HostInstallSettingsModel>(this._webClient.ExecuteGETOperation(route), null, false);
            }
            catch (Exception exception)
            {
                throw WebExceptionHandler.GetHandledApiException<HostApiException>(exception, nameof(HostSettingsApi), "HostInstallSettings");
            }
        }
    }
}
