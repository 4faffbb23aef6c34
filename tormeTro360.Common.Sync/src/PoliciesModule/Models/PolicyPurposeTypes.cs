namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// Whom jobs under a policy are billed to; both may be set.
    /// </summary>
    [System.Flags]
    public enum PolicyPurposeTypes
    {
        User = 1,
        PrintAccount = 2
    }
}
