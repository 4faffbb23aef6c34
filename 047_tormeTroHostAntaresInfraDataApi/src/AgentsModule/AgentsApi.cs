/*
 * Fetches an organization's agent configuration from a remote service: GetKeys builds a route from
 * the server address and enterprise key, sends a GET through CustomWebClient and deserializes the
 * JSON reply into AgentsConfigurationModel.
 */
using JalvaTec.tormeTro.Host.Antares.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using tormeTro.Host.Antares.Infra.Data.Api.AgentsModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace tormeTro.Host.Antares.Infra.Data.Api.AgentsModule
{
    public class AgentsApi
    {
        #region ATTRIBUTES
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;
        #endregion

        #region CONSTRUCTOR
        public AgentsApi(string serverAddress)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }
        #endregion

        #region LOAD
        public virtual AgentsConfigurationModel GetKeys(string enterpriseKey)
        {
            try
            {
                // The server address is prefixed as is, so it must end with a slash: "srv/" with
                // key "abc" gives "srv/integration-tool/api/Organizations/abc".
                string route = _serverDC + $"integration-tool/api/Organizations/{enterpriseKey}";
                return JsonHelper.Deserialize<AgentsConfigurationModel>(_webClient.ExecuteGETOperation(route.ToString()), null, false);
            }
            catch (System.Exception e)
            {
                // Any failure, whether in the request or in deserialization, is passed to
                // WebExceptionHandler with the class and method names, and the exception it
                // returns is thrown.
                throw WebExceptionHandler.GetHandledApiException<AntaresApiException>(e, nameof(AgentsApi), nameof(GetKeys));
            }
        }
        #endregion
    }
}
