namespace tormeTro360.Common.Sync.Domain.QuotasModule.Models
{
    /// <summary>
    /// What happens when a quota runs out; ReleaseMessageOnly has no host counterpart.
    /// </summary>
    public enum QuotaBehaviorType
    {
        Blocking = 1,
        NonBlocking = 2,
        Disabled = 4,
        ReleaseMessageOnly = 8
    }
}
