/*
 * One quota configuration entry of the server configuration, covering its type, unit, behavior,
 * warnings, prepaid card settings and default balances.
 */
using tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models;
using tormeTro360.Common.Sync.Domain.QuotasModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule.Models
{
    public class QuotaConfigurationModel : IQuotaConfiguration
    {
        public QuotaTypes Type { get; set; }

        public QuotaUnitType Unit { get; set; }

        public QuotaBehaviorType Behavior { get; set; }

        /// <summary>
        /// The interface-typed properties here are filled through the concrete-type converters
        /// listed in ServerConfigurationsApi.GetJsonConverters.
        /// </summary>
        public IQuotaWarningSettings WarningSettings { get; set; }

        public IPrepaidCardSettings PrepaidCardSettings { get; set; }

        public IBalanceUnit CorporativeDefaultBalance { get; set; }

        public IBalanceUnit PrivateDefaultBalance { get; set; }
    }
}
