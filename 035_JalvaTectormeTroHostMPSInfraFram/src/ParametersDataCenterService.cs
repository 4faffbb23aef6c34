/*
 * Loads the host's parameter list from the MPS server through ConfigurationsApi and converts it to
 * host form, using MPSParameterManager for each entry. The two single-value getters each read one
 * server key and parse it as a boolean. GetParameters drops two agent identity keys, combines the
 * send-time pair into one host parameter, then maps the rest, logging and skipping any key the
 * manager does not know.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper
{
    public class ParametersDataCenterService : IParametersDataCenterService
    {
        private TraceHelper _logger;
        private readonly ConfigurationsApi _parametersApi;

        public ParametersDataCenterService(ConfigurationsApi parametersApi)
        {
            _parametersApi = parametersApi;
            _logger = new TraceHelper("MPSParametersSyncService");
        }

        public HostMonitoringConfigurationMode GetHostMonitoringConfigurationMode()
        {
            // bool.Parse throws FormatException if the stored value is neither "true" nor "false".
            if (bool.Parse(_parametersApi.GetConfiguration("USE_CLOUD_CONFIG").PrintHostConfigurationValue))
            {
                return HostMonitoringConfigurationMode.Cloud;
            }
            else
            {
                return HostMonitoringConfigurationMode.Local;
            }
        }

        public bool GetHostMigrateToCloudConfig()
        {
            return bool.Parse(_parametersApi.GetConfiguration("MIGRATE_TO_CLOUD_CONFIG").PrintHostConfigurationValue);
        }

        public List<Parameter> GetParameters()
        {
            List<Parameter> parameters = new List<Parameter>();
            List<ConfigurationModel> configurations;

            configurations = _parametersApi.GetConfigurations();
            // Find returns null when a key is absent, and Remove then returns false without
            // changing the list, so either identity key may be missing.
            configurations.Remove(configurations.Find(o => o.PrintHostConfigurationKey.Equals("DALVALIN_AGENT_ORGANIZATION_ID", StringComparison.InvariantCultureIgnoreCase)));
            configurations.Remove(configurations.Find(o => o.PrintHostConfigurationKey.Equals("DALVALIN_AGENT_TENANT_ID", StringComparison.InvariantCultureIgnoreCase)));
            ConfigurationModel sendTime = configurations.Find(p => p.PrintHostConfigurationKey.Equals("SEND_DATA_TIME_VALUE", StringComparison.InvariantCultureIgnoreCase));
            ConfigurationModel sendOption = configurations.Find(p => p.PrintHostConfigurationKey.Equals("USE_FIXED_TIME", StringComparison.InvariantCultureIgnoreCase));

            // Both send-time keys are required because they combine into one host parameter; if
            // either is missing, the whole load stops instead of logging it.
            if (sendTime == null)
            {
                throw new ParameterNotFoundException("SEND_DATA_TIME_VALUE parameter not received from MPS server.");
            }
            if (sendOption == null)
            {
                throw new ParameterNotFoundException("USE_FIXED_TIME parameter not received from MPS server.");
            }

            // With a fixed time, the value keeps its date and time in the pattern yyyy/MM/dd
            // HH:mm; otherwise only the time of day is kept as the interval. DateTime.Parse uses
            // the current culture and throws FormatException on unreadable text.
            if (bool.Parse(sendOption.PrintHostConfigurationValue))
            {
                parameters.Add(new Parameter() { Name = "SendSpecificHour", Value = DateTime.Parse(sendTime.PrintHostConfigurationValue).ToString("yyyy/MM/dd HH:mm") });
            }
            else
            {
                parameters.Add(new Parameter() { Name = "SendInterval", Value = DateTime.Parse(sendTime.PrintHostConfigurationValue).ToString("HH:mm", CultureInfo.InvariantCulture) });
            }

            // Removed so the loop does not map them again: USE_FIXED_TIME would add a SendTimeType
            // parameter, and SEND_DATA_TIME_VALUE has no case in GetHostParameter. Only the first
            // entry with each key is removed.
            configurations.Remove(sendTime);
            configurations.Remove(sendOption);

            foreach (ConfigurationModel param in configurations)
            {
                try
                {
                    parameters.Add(MPSParameterManager.GetHostParameter(param.PrintHostConfigurationKey, param.PrintHostConfigurationValue));
                }
                catch (ParameterNotFoundException e)
                {
                    _logger.Write(e.Message);
                }
            }

            return parameters;
        }
    }
}
