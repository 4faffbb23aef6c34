using tormeTro360.Common.Sync.Domain.QuotasModule.Models;

namespace tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IQuotaConfiguration
    {
        QuotaTypes Type { get; set; }
        QuotaUnitType Unit { get; set; }
        QuotaBehaviorType Behavior { get; set; }
        IQuotaWarningSettings WarningSettings { get; set; }
        IPrepaidCardSettings PrepaidCardSettings { get; set; }
        IBalanceUnit CorporativeDefaultBalance { get; set; }
        IBalanceUnit PrivateDefaultBalance { get; set; }
    }
}
