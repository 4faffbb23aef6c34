using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.ReleaserStorageQuotasModule.Models;

namespace tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IServerConfiguration
    {
        IEnumerable<IQuotaConfiguration> QuotaConfiguration { get; set; }
        IReleaserStorageQuota ReleaserStorageQuotaConfiguration { get; set; }
        ISelectableAccountsConfiguration SelectableAccountsConfiguration { get; set; }
        PolicyConfigurationType PolicyConfigurationType { get; set; }
        ScanFlowConfigurationType ScanFlowConfigurationType { get; set; }
        bool DifferentDatesBetweenSqlServerAndApplication { get; set; }
        ISaveTonerConfiguration SaveTonerSettings { get; set; }
        bool AllowedMultiPhysicalAccess { get; set; }
    }
}
