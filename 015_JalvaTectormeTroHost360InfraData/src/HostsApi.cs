/*
 * Asks the 360 quotas API for the numeric host ID that matches a GetHostIDCommand. The command is
 * serialized to JSON and POSTed with the EnterpriseKey header, which is set once in the
 * constructor. The response body is read as a JSON integer. WebExceptionHandler converts failures
 * of the request or of reading the result into a Portal360ServerApiException.
 */
using System;

using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api
{
    public class HostsApi
    {
        private readonly string _serverDC;

        private readonly CustomWebClient _webClient;

        public HostsApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            // The header stays on this client, so every later call of this instance sends it.
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        public virtual int GetHostID(GetHostIDCommand getHostIDCommand)
        {
            // Serialization runs before the try, so its exceptions reach the caller without
            // conversion.
            string commandSerialized = JsonHelper.Serialize(getHostIDCommand);

            string url = _serverDC + "quotas-api/api/hosts/id/";
            try
            {
                string result = _webClient.ExecutePOSTOperation(url, commandSerialized);

                return JsonHelper.Deserialize<int>(result);
            }
            catch (Exception ex)
            {
                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "HostsApi", "GetHostID");
            }
        }
    }
}
