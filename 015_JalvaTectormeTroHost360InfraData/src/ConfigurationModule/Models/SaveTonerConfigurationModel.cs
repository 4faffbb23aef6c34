/*
 * Server setting for toner saving, with an optional default saving percentage and a configuration
 * type.
 */
using tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule.Models
{
    public class SaveTonerConfigurationModel : ISaveTonerConfiguration
    {
        public bool HasDefaultSavingPercentage { get; set; }

        public int DefaultSavingPercentage { get; set; }

        public SaveTonerConfigurationType ConfigurationType { get; set; }
    }
}
