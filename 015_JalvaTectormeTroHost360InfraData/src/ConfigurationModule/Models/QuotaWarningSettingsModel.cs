/*
 * Warning settings for a quota, holding the threshold value as an IBalanceUnit and the texts for
 * the popup, warning and block messages.
 */
using tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models;
using tormeTro360.Common.Sync.Domain.QuotasModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule.Models
{
    public class QuotaWarningSettingsModel : IQuotaWarningSettings
    {
        public bool Enabled { get; set; }

        public IBalanceUnit WarningValue { get; set; }

        public string WarningPopupMessage { get; set; }

        public string BlockMessage { get; set; }

        public string WarningMessage { get; set; }
    }
}
