namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// Kind of job a policy applies to.
    /// </summary>
    public enum PolicyJobType
    {
        Print = 1,
        Copy = 2,
        SendTo = 4,
        Fax = 8
    }
}
