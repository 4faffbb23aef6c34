/*
 * Root object deserialized from the server-configuration endpoint, grouping the quota, releaser
 * storage, selectable account, policy, scan flow and toner saving settings.
 */
using tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models;
using tormeTro360.Common.Sync.Domain.ReleaserStorageQuotasModule.Models;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule.Models
{
    public class ServerConfigurationModel : IServerConfiguration
    {
        public IEnumerable<IQuotaConfiguration> QuotaConfiguration { get; set; }

        /// <summary>
        /// Interface-typed properties in this graph are each matched by a concrete type in
        /// ServerConfigurationsApi's converter list.
        /// </summary>
        public IReleaserStorageQuota ReleaserStorageQuotaConfiguration { get; set; }

        public ISelectableAccountsConfiguration SelectableAccountsConfiguration { get; set; }

        public PolicyConfigurationType PolicyConfigurationType { get; set; }

        public ScanFlowConfigurationType ScanFlowConfigurationType { get; set; }

        public bool DifferentDatesBetweenSqlServerAndApplication { get; set; }

        public ISaveTonerConfiguration SaveTonerSettings { get; set; }

        public bool AllowedMultiPhysicalAccess { get; set; }
    }
}
