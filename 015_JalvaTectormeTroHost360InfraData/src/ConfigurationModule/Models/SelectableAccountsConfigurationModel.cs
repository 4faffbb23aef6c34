/*
 * Server setting that turns selectable accounts on and says whether selecting one is forced.
 */
using tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule.Models
{
    public class SelectableAccountsConfigurationModel : ISelectableAccountsConfiguration
    {
        public bool Enabled { get; set; }

        public bool ForceAccountSelection { get; set; }
    }
}
