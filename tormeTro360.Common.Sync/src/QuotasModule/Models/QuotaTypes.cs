namespace tormeTro360.Common.Sync.Domain.QuotasModule.Models
{
    /// <summary>
    /// What a quota configuration applies to; same names and numbers as the host's QuotasType.
    /// </summary>
    public enum QuotaTypes
    {
        Printer = 1,
        User = 2,
        Account = 4
    }
}
