namespace tormeTro360.Common.Sync.Domain.DomainsModule.Models
{
    /// <summary>
    /// Where a user domain comes from: a directory, or the application itself (system domain).
    /// </summary>
    public enum DomainType
    {
        Ldap = 1,
        Application = 2
    }
}
