using tormeTro360.Common.Sync.Domain.QuotasModule.Models;

namespace tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IQuotaWarningSettings
    {
        bool Enabled { get; set; }
        IBalanceUnit WarningValue { get; set; }
        string WarningPopupMessage { get; set; }
        string BlockMessage { get; set; }
        string WarningMessage { get; set; }
    }
}
