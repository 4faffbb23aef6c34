/*
 * Both methods locate the same ServerSettings parameter row. Saving replaces the whole JSON text,
 * so changing one setting means retrieving the object, modifying it and saving all of it back.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;

namespace JalvaTec.tormeTro.Host._360.Application.ServerSettings
{
    /// <summary>
    /// Reads and writes server settings as one JSON document kept in the ServerSettings parameter
    /// row. Each call opens and disposes its own unit of work.
    /// </summary>
    public class ServerSettingsService : IServerSettingsService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly Logger _logger;

        public ServerSettingsService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _logger = Logger.GetLogger(LogType.Host);
        }

        /// <summary>
        /// Nothing is cached, so each call deserializes the stored JSON and sees any settings
        /// committed since the previous call.
        /// </summary>
        public Domain.SettingsModule.ServerSettings RetrieveServerSettings()
        {

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {

                _logger.Debug("Buscando configurações no banco de dados.");
                Parameter parameter = host360UnitOfWork.Parameters.Retrieve(ParameterType.ServerSettings);

                // The full settings JSON is written to the debug log, both here and after saving.
                _logger.DebugFormat("Deserializando ServerSettings: {0}", parameter.ParameterValue);
                return JsonHelper.Deserialize<Domain.SettingsModule.ServerSettings>(parameter.ParameterValue);

            }

        }

        public void SaveServerSettings(Domain.SettingsModule.ServerSettings serverSettings)
        {

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {

                _logger.Debug("Buscando configurações no banco de dados.");
                // This overwrites the existing parameter row rather than inserting one, so the
                // ServerSettings row must already be seeded.
                Parameter parameter = host360UnitOfWork.Parameters.Retrieve(ParameterType.ServerSettings);

                // The previous JSON is replaced as a whole, not merged with the new values.
                parameter.ParameterValue = JsonHelper.Serialize(serverSettings);
                _logger.DebugFormat("ServerSettings atualizado: {0}", parameter.ParameterValue);

                _logger.Debug("Persistindo configurações no banco de dados.");
                host360UnitOfWork.Parameters.Save(parameter);

                host360UnitOfWork.Commit();

            }

        }

    }

}
