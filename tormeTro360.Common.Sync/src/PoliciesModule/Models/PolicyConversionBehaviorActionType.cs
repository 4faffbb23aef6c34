namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// Value of a conversion behaviour: suggest per job, convert and print, or do not convert.
    /// </summary>
    public enum PolicyConversionBehaviorActionType
    {
        Job = 1,
        Print = 2,
        NotPrint = 3
    }
}
