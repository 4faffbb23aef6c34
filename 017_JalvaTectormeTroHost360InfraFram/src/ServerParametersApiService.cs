/*
 * Reads the server parameters from the 360 portal with the caller's identity token and converts
 * each returned model into a domain ServerParameter holding its name and value.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ServerParametersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ServerParametersModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class ServerParametersApiService : IServerParametersApiService
    {
        #region Atributos

        private readonly ServerParametersApi _serverParametersApi;
        private readonly Logger _logger;

        #endregion

        #region Construtores

        public ServerParametersApiService(ServerParametersApi serverParametersApi)
        {
            _serverParametersApi = serverParametersApi;
            _logger = Logger.GetLogger(LogType.Host360);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Walks ChangedItems in order and maps each item through GetServerParameter, logging after
        /// each one, so an empty response gives an empty list. The count is taken with LINQ Count()
        /// for the log before the loop starts.
        /// </summary>
        public List<ServerParameter> GetServerParameters(string identityToken)
        {
            _logger.Debug("Buscando parâmetros do servidor no portal 360.");

            var serverParameters = _serverParametersApi.GetServerParameters(identityToken);

            _logger.DebugFormat("Número de parâmetros do servidor encontrados: {0}.", serverParameters.ChangedItems.Count());

            var serverParametersList = new List<ServerParameter>();

            foreach (var paremeter in serverParameters.ChangedItems)
            {
                serverParametersList.Add(GetServerParameter(paremeter));

                _logger.Debug("Parse do parâmetro do servidor realizado com sucesso.");
            }

            return serverParametersList;
        }

        /// <summary>
        /// Name and Value are copied unchanged. Both are also written to the debug log, so every
        /// parameter value reaches that log.
        /// </summary>
        private ServerParameter GetServerParameter(ServerParameterModel serverParameterModel)
        {
            _logger.Debug("Name: " + serverParameterModel.Name);
            _logger.Debug("Value: " + serverParameterModel.Value);

            return new ServerParameter
            {
                Name = serverParameterModel.Name,
                Value = serverParameterModel.Value
            };
        }

        #endregion
    }
}
