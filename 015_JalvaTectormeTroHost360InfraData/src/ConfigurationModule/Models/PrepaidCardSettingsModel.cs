/*
 * Deserialized prepaid card settings, holding an enabled flag and a purpose, nested inside a quota
 * configuration.
 */
using tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models;
using tormeTro360.Common.Sync.Domain.JobsModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule.Models
{
    public class PrepaidCardSettingsModel : IPrepaidCardSettings
    {
        public bool Enabled { get; set; }

        public PurposeType Purpose { get; set; }
    }
}
